/*
 * An options page that shows engine settings as checkboxes and text boxes. It edits one
 * DtsEngineOptions object, fetched from the activity log when the page is built, and hands it back
 * only when SaveOptions runs. The constructor replaces each designer text with a localised string
 * looked up by control name, then loads and displays the options. Reset redraws the controls from
 * the reset object. Numeric boxes are parsed only on save, and a box that fails to parse leaves
 * its previous value in the object.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using System.Resources;

using ZalriLio.SQLTools.UI.MyComparisonProjects;
using ZalriLio.DtsCompare.Engine;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

internal class EngineOptionsPage : UserOptionsPage
{
    /// <summary>
    /// Created before InitializeComponent. Localise and ShortCaption read strings from it using
    /// keys that match the control names.
    /// </summary>
    private ResourceManager m_rm;

    private CheckBox m_chkAllowPasswordProtectedPackageCaching;
    private CheckBox m_chkInterSessionPackageDataCacheEnabled;
    private TextBox m_txtInterSessionPackageDataCacheSizeLimitMB;
    private Label m_lblInterSessionPackageDataCacheSizeLimitMB;
    private Label m_lblNotProjectSpecific;
    private Label m_lblQuickCacheEntryExpiryTimeDays;
    private TextBox m_txtQuickCacheEntryExpiryTimeDays;
    private CheckBox m_chkUseLocalDataCache;
    private CheckBox m_chkUseCompressedCache;
    private Label m_lblPackageLoadTimeoutSeconds;
    private CheckBox m_chkInterSessionQuickResultsCacheEnabled;
    private TextBox m_txtPackageLoadTimeoutSeconds;


    private System.ComponentModel.Container components = null;
    private Button m_btnReset;

    private GridControl gridControl1;
    private GridView gridView1;

    private Button m_btnHelp;

    /// <summary>
    /// The options object shared by ShowOptions, ResetOptions and SaveOptions; it stays null until
    /// LoadOptions runs in the constructor.
    /// </summary>
    private DtsEngineOptions engineOptions = null;

    public EngineOptionsPage()
    {
        m_rm = ComparisonApp.CreateResourceManager("EngineOptionsPage");


        // This call is required by the Windows.Forms Designer.
        InitializeComponent();


        // Applied after InitializeComponent, with the notice label also given the theme font
        // directly.
        Font = ComparisonApp.GetThemeResources().GetRegularFont();
        m_lblNotProjectSpecific.Font = ComparisonApp.GetThemeResources().GetRegularFont();
        // Must follow InitializeComponent, because the controls it labels are created there.
        Localise();
        LoadOptions();
    }

    private void Localise()
    {
        Caption = m_rm.GetString("Caption");
        m_lblNotProjectSpecific.Text = m_rm.GetString("m_lblNotProjectSpecific");
        m_btnReset.Text = m_rm.GetString("m_btnReset");
        m_btnHelp.Text = m_rm.GetString("m_btnHelp");

        m_chkAllowPasswordProtectedPackageCaching.Text = m_rm.GetString("m_chkAllowPasswordProtectedPackageCaching");

        m_chkInterSessionPackageDataCacheEnabled.Text = m_rm.GetString("m_chkInterSessionPackageDataCacheEnabled");
        m_lblInterSessionPackageDataCacheSizeLimitMB.Text = m_rm.GetString("m_lblInterSessionPackageDataCacheSizeLimitMB");
        m_lblQuickCacheEntryExpiryTimeDays.Text = m_rm.GetString("m_lblQuickCacheEntryExpiryTimeDays");
        m_chkUseLocalDataCache.Text = m_rm.GetString("m_chkUseLocalDataCache");
        m_chkUseCompressedCache.Text = m_rm.GetString("m_chkUseCompressedCache");
        m_lblPackageLoadTimeoutSeconds.Text = m_rm.GetString("m_lblPackageLoadTimeoutSeconds");
        m_chkInterSessionQuickResultsCacheEnabled.Text = m_rm.GetString("m_chkInterSessionQuickResultsCacheEnabled");
    }

    /// <summary>
    /// Fetches a fresh options object and copies it into the controls, overwriting anything typed
    /// but not saved.
    /// </summary>
    public void LoadOptions()
    {
        engineOptions = ComparisonApp.GetActivityLog().GetEngineOptions();
        ShowOptions(engineOptions);
    }



    /// <summary>
    /// Accepts any DtsEngineOptions, not only the held one. Numbers are shown as plain ToString
    /// text, which ensureStrictlyPositiveInt parses back on save.
    /// </summary>
    public void ShowOptions(DtsEngineOptions currentOptions)
    {
        m_chkAllowPasswordProtectedPackageCaching.Checked = currentOptions.AllowPasswordProtectedPackageCaching;

        m_chkInterSessionPackageDataCacheEnabled.Checked = currentOptions.InterSessionPackageDataCacheEnabled;
        m_chkUseLocalDataCache.Checked = currentOptions.UseLocalDataCache;
        m_chkUseCompressedCache.Checked = currentOptions.UseCompressedCache;
        m_chkInterSessionQuickResultsCacheEnabled.Checked = currentOptions.InterSessionQuickResultsCacheEnabled;

        m_txtInterSessionPackageDataCacheSizeLimitMB.Text = currentOptions.InterSessionPackageDataCacheSizeLimitMB.ToString();
        m_txtPackageLoadTimeoutSeconds.Text = currentOptions.PackageLoadTimeoutSeconds.ToString();
        m_txtQuickCacheEntryExpiryTimeDays.Text = currentOptions.QuickCacheEntryExpiryTimeDays.ToString();
    }

    /// <summary>
    /// Resets the held object and redraws the controls; SetEngineOptions is not called here.
    /// </summary>
    public void ResetOptions()
    {
        // Reset to defaults
        engineOptions.Reset();
        ShowOptions(engineOptions);
    }

    private void btnReset_Click(object sender, System.EventArgs e)
    {
        ResetOptions();
    }


    /// <summary>
    /// Checkbox states are copied unconditionally. Each numeric box is parsed in its own try, so
    /// one bad entry does not stop the others. For example, 'abc' in the timeout box makes
    /// Convert.ToInt32 throw FormatException: the old timeout stays in engineOptions, and the two
    /// other numbers still update.
    /// </summary>
    public void SaveOptions()
    {
        engineOptions.AllowPasswordProtectedPackageCaching = m_chkAllowPasswordProtectedPackageCaching.Checked;


        engineOptions.InterSessionPackageDataCacheEnabled = m_chkInterSessionPackageDataCacheEnabled.Checked;
        engineOptions.UseLocalDataCache = m_chkUseLocalDataCache.Checked;
        engineOptions.UseCompressedCache = m_chkUseCompressedCache.Checked;
        engineOptions.InterSessionQuickResultsCacheEnabled = m_chkInterSessionQuickResultsCacheEnabled.Checked;

        try
        {
            engineOptions.InterSessionPackageDataCacheSizeLimitMB = ensureStrictlyPositiveInt(m_txtInterSessionPackageDataCacheSizeLimitMB.Text);
        }
        catch (System.Exception)
        {
            // Ignore
        }
        try
        {
            engineOptions.PackageLoadTimeoutSeconds = ensureStrictlyPositiveInt(m_txtPackageLoadTimeoutSeconds.Text);
        }
        catch (System.Exception)
        {
            // Ignore
        }
        try
        {
            engineOptions.QuickCacheEntryExpiryTimeDays = ensureStrictlyPositiveInt(m_txtQuickCacheEntryExpiryTimeDays.Text);
        }
        catch (System.Exception)
        {
            // Ignore
        }

        // Only this call passes the edited options back to the activity log.
        ComparisonApp.GetActivityLog().SetEngineOptions(engineOptions);
    }


    /// <summary>
    /// Looked up in the resource manager on every read.
    /// </summary>
    public string ShortCaption
    {
        get
        {
            return m_rm.GetString("ShortCaption");
        }
    }

    /// <summary>
    /// Convert.ToInt32 throws FormatException for empty or non-numeric text and OverflowException
    /// beyond the int range. Negative values throw ArgumentException. SaveOptions catches all three
    /// and keeps the old value.
    /// </summary>
    private int ensureStrictlyPositiveInt(string strInt)
    {
        int nInt = System.Convert.ToInt32(strInt);
        if (nInt < 0)
        {
            throw new System.ArgumentException();
        }
        return nInt;
    }

    /// <summary>
    /// Disposes only the designer container; base.Dispose takes care of the child controls.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }

    #region Windows Forms Designer generated code
    /// <summary>
    /// This method is required for Windows Forms designer support.
    /// Do not change the method contents inside the source code editor. The Forms designer might
    /// not be able to load this method if it was changed manually.
    /// </summary>
    private void InitializeComponent()
    {
        this.m_chkAllowPasswordProtectedPackageCaching = new System.Windows.Forms.CheckBox();
        this.m_chkInterSessionPackageDataCacheEnabled = new System.Windows.Forms.CheckBox();
        this.m_chkInterSessionQuickResultsCacheEnabled = new System.Windows.Forms.CheckBox();
        this.m_txtInterSessionPackageDataCacheSizeLimitMB = new System.Windows.Forms.TextBox();
        this.m_lblInterSessionPackageDataCacheSizeLimitMB = new System.Windows.Forms.Label();
        this.m_lblNotProjectSpecific = new System.Windows.Forms.Label();
        this.m_lblQuickCacheEntryExpiryTimeDays = new System.Windows.Forms.Label();
        this.m_txtQuickCacheEntryExpiryTimeDays = new System.Windows.Forms.TextBox();
        this.m_chkUseLocalDataCache = new System.Windows.Forms.CheckBox();
        this.m_chkUseCompressedCache = new System.Windows.Forms.CheckBox();
        this.m_lblPackageLoadTimeoutSeconds = new System.Windows.Forms.Label();
        this.m_txtPackageLoadTimeoutSeconds = new System.Windows.Forms.TextBox();
        this.m_btnReset = new System.Windows.Forms.Button();
        this.gridControl1 = new DevExpress.XtraGrid.GridControl();
        this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.m_btnHelp = new System.Windows.Forms.Button();
        ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
        this.SuspendLayout();
        // 
        // m_chkAllowPasswordProtectedPackageCaching
        // 
        this.m_chkAllowPasswordProtectedPackageCaching.Location = new System.Drawing.Point(16, 304);
        this.m_chkAllowPasswordProtectedPackageCaching.Name = "m_chkAllowPasswordProtectedPackageCaching";
        this.m_chkAllowPasswordProtectedPackageCaching.Size = new System.Drawing.Size(376, 16);
        this.m_chkAllowPasswordProtectedPackageCaching.TabIndex = 2;
        this.m_chkAllowPasswordProtectedPackageCaching.Text = "m_chkAllowPasswordProtectedPackageCaching";
        // 
        // m_chkInterSessionPackageDataCacheEnabled
        // 
        this.m_chkInterSessionPackageDataCacheEnabled.Location = new System.Drawing.Point(16, 152);
        this.m_chkInterSessionPackageDataCacheEnabled.Name = "m_chkInterSessionPackageDataCacheEnabled";
        this.m_chkInterSessionPackageDataCacheEnabled.Size = new System.Drawing.Size(384, 16);
        this.m_chkInterSessionPackageDataCacheEnabled.TabIndex = 3;
        this.m_chkInterSessionPackageDataCacheEnabled.Text = "m_chkInterSessionPackageDataCacheEnabled";
        // 
        // m_chkInterSessionQuickResultsCacheEnabled
        // 
        this.m_chkInterSessionQuickResultsCacheEnabled.Location = new System.Drawing.Point(16, 224);
        this.m_chkInterSessionQuickResultsCacheEnabled.Name = "m_chkInterSessionQuickResultsCacheEnabled";
        this.m_chkInterSessionQuickResultsCacheEnabled.Size = new System.Drawing.Size(376, 16);
        this.m_chkInterSessionQuickResultsCacheEnabled.TabIndex = 4;
        this.m_chkInterSessionQuickResultsCacheEnabled.Text = "m_chkInterSessionQuickResultsCacheEnabled";
        // 
        // m_txtInterSessionPackageDataCacheSizeLimitMB
        // 
        this.m_txtInterSessionPackageDataCacheSizeLimitMB.Location = new System.Drawing.Point(40, 192);
        this.m_txtInterSessionPackageDataCacheSizeLimitMB.Name = "m_txtInterSessionPackageDataCacheSizeLimitMB";
        this.m_txtInterSessionPackageDataCacheSizeLimitMB.Size = new System.Drawing.Size(88, 20);
        this.m_txtInterSessionPackageDataCacheSizeLimitMB.TabIndex = 5;
        this.m_txtInterSessionPackageDataCacheSizeLimitMB.Text = "";
        // 
        // m_lblInterSessionPackageDataCacheSizeLimitMB
        // 
        this.m_lblInterSessionPackageDataCacheSizeLimitMB.Location = new System.Drawing.Point(40, 176);
        this.m_lblInterSessionPackageDataCacheSizeLimitMB.Name = "m_lblInterSessionPackageDataCacheSizeLimitMB";
        this.m_lblInterSessionPackageDataCacheSizeLimitMB.Size = new System.Drawing.Size(360, 16);
        this.m_lblInterSessionPackageDataCacheSizeLimitMB.TabIndex = 6;
        this.m_lblInterSessionPackageDataCacheSizeLimitMB.Text = "m_lblInterSessionPackageDataCacheSizeLimitMB";
        // 
        // m_lblNotProjectSpecific
        // 
        this.m_lblNotProjectSpecific.Location = new System.Drawing.Point(16, 48);
        this.m_lblNotProjectSpecific.Name = "m_lblNotProjectSpecific";
        this.m_lblNotProjectSpecific.Size = new System.Drawing.Size(376, 32);
        this.m_lblNotProjectSpecific.TabIndex = 7;
        this.m_lblNotProjectSpecific.Text = "m_lblNotProjectSpecific";
        // 
        // m_lblQuickCacheEntryExpiryTimeDays
        // 
        this.m_lblQuickCacheEntryExpiryTimeDays.Location = new System.Drawing.Point(40, 248);
        this.m_lblQuickCacheEntryExpiryTimeDays.Name = "m_lblQuickCacheEntryExpiryTimeDays";
        this.m_lblQuickCacheEntryExpiryTimeDays.Size = new System.Drawing.Size(360, 16);
        this.m_lblQuickCacheEntryExpiryTimeDays.TabIndex = 9;
        this.m_lblQuickCacheEntryExpiryTimeDays.Text = "m_lblQuickCacheEntryExpiryTimeDays";
        // 
        // m_txtQuickCacheEntryExpiryTimeDays
        // 
        this.m_txtQuickCacheEntryExpiryTimeDays.Location = new System.Drawing.Point(40, 264);
        this.m_txtQuickCacheEntryExpiryTimeDays.Name = "m_txtQuickCacheEntryExpiryTimeDays";
        this.m_txtQuickCacheEntryExpiryTimeDays.Size = new System.Drawing.Size(88, 20);
        this.m_txtQuickCacheEntryExpiryTimeDays.TabIndex = 8;
        this.m_txtQuickCacheEntryExpiryTimeDays.Text = "";
        // 
        // m_chkUseLocalDataCache
        // 
        this.m_chkUseLocalDataCache.Location = new System.Drawing.Point(16, 88);
        this.m_chkUseLocalDataCache.Name = "m_chkUseLocalDataCache";
        this.m_chkUseLocalDataCache.Size = new System.Drawing.Size(376, 16);
        this.m_chkUseLocalDataCache.TabIndex = 10;
        this.m_chkUseLocalDataCache.Text = "m_chkUseLocalDataCache";
        // 
        // m_chkUseCompressedCache
        // 
        this.m_chkUseCompressedCache.Location = new System.Drawing.Point(40, 112);
        this.m_chkUseCompressedCache.Name = "m_chkUseCompressedCache";
        this.m_chkUseCompressedCache.Size = new System.Drawing.Size(352, 16);
        this.m_chkUseCompressedCache.TabIndex = 11;
        this.m_chkUseCompressedCache.Text = "m_chkUseCompressedCache";
        // 
        // m_lblPackageLoadTimeoutSeconds
        // 
        this.m_lblPackageLoadTimeoutSeconds.Location = new System.Drawing.Point(16, 344);
        this.m_lblPackageLoadTimeoutSeconds.Name = "m_lblPackageLoadTimeoutSeconds";
        this.m_lblPackageLoadTimeoutSeconds.Size = new System.Drawing.Size(376, 16);
        this.m_lblPackageLoadTimeoutSeconds.TabIndex = 13;
        this.m_lblPackageLoadTimeoutSeconds.Text = "m_lblPackageLoadTimeoutSeconds";
        // 
        // m_txtPackageLoadTimeoutSeconds
        // 
        this.m_txtPackageLoadTimeoutSeconds.Location = new System.Drawing.Point(16, 360);
        this.m_txtPackageLoadTimeoutSeconds.Name = "m_txtPackageLoadTimeoutSeconds";
        this.m_txtPackageLoadTimeoutSeconds.TabIndex = 14;
        this.m_txtPackageLoadTimeoutSeconds.Text = "";
        // 
        // m_btnReset
        // 
        this.m_btnReset.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.m_btnReset.Location = new System.Drawing.Point(16, 400);
        this.m_btnReset.Name = "m_btnReset";
        this.m_btnReset.Size = new System.Drawing.Size(104, 23);
        this.m_btnReset.TabIndex = 15;
        this.m_btnReset.Text = "m_btnReset";
        this.m_btnReset.Click += new System.EventHandler(this.btnReset_Click);
        // 
        // gridControl1
        // 
        this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        | System.Windows.Forms.AnchorStyles.Left) 
        | System.Windows.Forms.AnchorStyles.Right));
        // 
        // gridControl1.EmbeddedNavigator
        // 
        this.gridControl1.EmbeddedNavigator.Name = "";
        this.gridControl1.Location = new System.Drawing.Point(0, 34);
        this.gridControl1.MainView = this.gridView1;
        this.gridControl1.Name = "gridControl1";
        this.gridControl1.Size = new System.Drawing.Size(408, 398);
        this.gridControl1.TabIndex = 16;
        this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
        this.gridView1});
        // 
        // gridView1
        // 
        this.gridView1.GridControl = this.gridControl1;
        this.gridView1.Name = "gridView1";
        this.gridView1.OptionsView.ColumnAutoWidth = false;
        this.gridView1.OptionsView.ShowColumnHeaders = false;
        this.gridView1.OptionsView.ShowDetailButtons = false;
        this.gridView1.OptionsView.ShowFilterPanel = false;
        this.gridView1.OptionsView.ShowGroupPanel = false;
        this.gridView1.OptionsView.ShowHorzLines = false;
        this.gridView1.OptionsView.ShowIndicator = false;
        this.gridView1.OptionsView.ShowVertLines = false;
        // 
        // m_btnHelp
        // 
        this.m_btnHelp.BackColor = System.Drawing.SystemColors.Control;
        this.m_btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
        this.m_btnHelp.Location = new System.Drawing.Point(128, 400);
        this.m_btnHelp.Name = "m_btnHelp";
        this.m_btnHelp.Size = new System.Drawing.Size(104, 23);
        this.m_btnHelp.TabIndex = 2;
        this.m_btnHelp.Text = "m_btnHelp";
        this.m_btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
        // 
        // EngineOptionsPage
        // 
        this.BackColor = System.Drawing.SystemColors.Window;
        this.Controls.Add(this.m_btnHelp);
        this.Controls.Add(this.m_btnReset);
        this.Controls.Add(this.m_lblPackageLoadTimeoutSeconds);
        this.Controls.Add(this.m_txtPackageLoadTimeoutSeconds);
        this.Controls.Add(this.m_chkUseCompressedCache);
        this.Controls.Add(this.m_chkUseLocalDataCache);
        this.Controls.Add(this.m_lblQuickCacheEntryExpiryTimeDays);
        this.Controls.Add(this.m_txtQuickCacheEntryExpiryTimeDays);
        this.Controls.Add(this.m_lblNotProjectSpecific);
        this.Controls.Add(this.m_lblInterSessionPackageDataCacheSizeLimitMB);
        this.Controls.Add(this.m_txtInterSessionPackageDataCacheSizeLimitMB);
        this.Controls.Add(this.m_chkInterSessionQuickResultsCacheEnabled);
        this.Controls.Add(this.m_chkInterSessionPackageDataCacheEnabled);
        this.Controls.Add(this.m_chkAllowPasswordProtectedPackageCaching);
        this.Controls.Add(this.gridControl1);
        this.Name = "EngineOptionsPage";
        this.Size = new System.Drawing.Size(408, 432);
        this.Controls.SetChildIndex(this.gridControl1, 0);
        this.Controls.SetChildIndex(this.m_chkAllowPasswordProtectedPackageCaching, 0);
        this.Controls.SetChildIndex(this.m_chkInterSessionPackageDataCacheEnabled, 0);
        this.Controls.SetChildIndex(this.m_chkInterSessionQuickResultsCacheEnabled, 0);
        this.Controls.SetChildIndex(this.m_txtInterSessionPackageDataCacheSizeLimitMB, 0);
        this.Controls.SetChildIndex(this.m_lblInterSessionPackageDataCacheSizeLimitMB, 0);
        this.Controls.SetChildIndex(this.m_lblNotProjectSpecific, 0);
        this.Controls.SetChildIndex(this.m_txtQuickCacheEntryExpiryTimeDays, 0);
        this.Controls.SetChildIndex(this.m_lblQuickCacheEntryExpiryTimeDays, 0);
        this.Controls.SetChildIndex(this.m_chkUseLocalDataCache, 0);
        this.Controls.SetChildIndex(this.m_chkUseCompressedCache, 0);
        this.Controls.SetChildIndex(this.m_txtPackageLoadTimeoutSeconds, 0);
        this.Controls.SetChildIndex(this.m_lblPackageLoadTimeoutSeconds, 0);
        this.Controls.SetChildIndex(this.m_btnReset, 0);
        this.Controls.SetChildIndex(this.m_btnHelp, 0);
        ((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
        this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Wired to the Help button in InitializeComponent.
    /// </summary>
    private void btnHelp_Click(object sender, System.EventArgs e)
    {
        ComparisonApp.ShowHelp(this);
    }
}
