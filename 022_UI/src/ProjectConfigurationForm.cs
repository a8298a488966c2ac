/*
 * Hosts a ProjectConfigurationControl that edits an IProject, with a row of buttons docked below
 * it. Save and Compare Now both persist through TrySaveProject and close the form only when that
 * succeeds, returning Yes or OK so the caller can tell them apart, while Cancel closes with
 * DialogResult.Cancel. Script-info requests raised by the control are relayed to handlers
 * registered on this form.
 */
using ZalriLio.SQLTools.UI.MyComparisonProjects;

internal class ProjectConfigurationForm : ZalriLio.SQLTools.UI.BaseForm
{
    private ProjectConfigurationControl m_projectConfiguration;
    private DevExpress.XtraEditors.PanelControl m_panelControl;
    private DevExpress.XtraEditors.SimpleButton m_btnCancel;
    private DevExpress.XtraEditors.SimpleButton m_btnCompareNow;
    private DevExpress.XtraEditors.SimpleButton m_btnOptions;
    private DevExpress.XtraEditors.SimpleButton m_btnSave;
    private IProject m_project;
    private GetScriptInfoEventHandler m_getScriptInfo;
    private System.ComponentModel.Container components = null;
    /// <summary>
    /// Tries to save the edited control state, ignores whether that succeeded, and returns the same
    /// instance passed to the constructor.
    /// </summary>
    internal IProject GetProject()
    {
        m_projectConfiguration.TrySaveProject();
        return m_project;
    }
    public ProjectConfigurationForm(IProject p, IDataSourceFactory dataSourceFactory)
    {
        m_project = p;
        this.InitializeComponent();
        this.LoadStrings();
        // The Options button stays visible only for projects whose cast in OnOptionsClick
        // succeeds.
        if (!(m_project is IProjectOptions))
        {
            m_btnOptions.Visible = false;
        }
        // InitializeComponent sets the factory to null, so the real factory is installed here,
        // before the project is loaded.
        m_projectConfiguration.SetDataSourceFactory(dataSourceFactory);
        m_projectConfiguration.LoadProject(p);
        m_projectConfiguration.AddGetScriptInfoHandler(new GetScriptInfoEventHandler(this.OnGetScriptInfo));
    }
    protected virtual void LoadStrings()
    {
        this.m_btnSave.Text = Resources.GetString("ProjectConfigForm.btnSave.Text");
        m_btnOptions.Text = Resources.GetString("ProjectConfigForm.btnOptions.Text");
        m_btnCompareNow.Text = Resources.GetString("btnCompareNow.Text");
        this.Text = Resources.GetString("ProjectConfigForm.Caption");
        m_btnCancel.Text = Resources.GetString("btnCancel.Text");
    }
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
    /// <summary>
    /// Synchronized locks on the form instance, so concurrent add and remove calls update the
    /// combined delegate one at a time.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddScriptInfoHandler(GetScriptInfoEventHandler e)
    {
        this.m_getScriptInfo += e;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveScriptInfoHandler(GetScriptInfoEventHandler e)
    {
        this.m_getScriptInfo -= e;
    }
    private void InitializeComponent()
    {
        m_projectConfiguration = new ProjectConfigurationControl();
        m_panelControl = new DevExpress.XtraEditors.PanelControl();
        this.m_btnSave = new DevExpress.XtraEditors.SimpleButton();
        m_btnOptions = new DevExpress.XtraEditors.SimpleButton();
        m_btnCompareNow = new DevExpress.XtraEditors.SimpleButton();
        m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
        ((System.ComponentModel.ISupportInitialize)(m_panelControl)).BeginInit();
        m_panelControl.SuspendLayout();
        this.SuspendLayout();
        // 
        // projectConfiguration1
        // 
        m_projectConfiguration.SetDataSourceFactory(null);
        m_projectConfiguration.Dock = System.Windows.Forms.DockStyle.Fill;
        m_projectConfiguration.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
        m_projectConfiguration.Location = new System.Drawing.Point(0, 0);
        m_projectConfiguration.Name = "projectConfiguration1";
        m_projectConfiguration.Size = new System.Drawing.Size(666, 344);
        m_projectConfiguration.TabIndex = 0;
        // 
        // panelControl1
        // 
        m_panelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        m_panelControl.Controls.Add(this.m_btnSave);
        m_panelControl.Controls.Add(m_btnOptions);
        m_panelControl.Controls.Add(m_btnCompareNow);
        m_panelControl.Controls.Add(m_btnCancel);
        m_panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
        m_panelControl.Location = new System.Drawing.Point(0, 344);
        m_panelControl.Name = "panelControl1";
        m_panelControl.Size = new System.Drawing.Size(666, 40);
        m_panelControl.TabIndex = 1;
        m_panelControl.Text = "panelControl1";
        // 
        // m_btnSave
        // 
        this.m_btnSave.Location = new System.Drawing.Point(400, 8);
        this.m_btnSave.Name = "m_btnSave";
        this.m_btnSave.Size = new System.Drawing.Size(64, 24);
        this.m_btnSave.TabIndex = 3;
        this.m_btnSave.Text = "btnSave.Text";
        this.m_btnSave.Click += new System.EventHandler(this.OnSaveClick);
        // 
        // m_btnOptions
        // 
        m_btnOptions.Location = new System.Drawing.Point(8, 8);
        m_btnOptions.Name = "m_btnOptions";
        m_btnOptions.Size = new System.Drawing.Size(96, 24);
        m_btnOptions.TabIndex = 2;
        m_btnOptions.Text = "btnOptions.Text";
        m_btnOptions.Click += new System.EventHandler(this.OnOptionsClick);
        // 
        // m_btnCompareNow
        // 
        m_btnCompareNow.Location = new System.Drawing.Point(472, 8);
        m_btnCompareNow.Name = "m_btnCompareNow";
        m_btnCompareNow.Size = new System.Drawing.Size(96, 24);
        m_btnCompareNow.TabIndex = 1;
        m_btnCompareNow.Text = "btnCompareNow";
        m_btnCompareNow.Click += new System.EventHandler(this.OnCompareNowClick);
        // 
        // m_btnCancel
        // 
        m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        m_btnCancel.Location = new System.Drawing.Point(576, 8);
        m_btnCancel.Name = "m_btnCancel";
        m_btnCancel.Size = new System.Drawing.Size(75, 24);
        m_btnCancel.TabIndex = 0;
        m_btnCancel.Text = "btnCancel.Text";
        // 
        // ProjectConfigurationForm
        // 
        this.AcceptButton = m_btnCompareNow;
        this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
        this.CancelButton = m_btnCancel;
        this.ClientSize = new System.Drawing.Size(666, 384);
        this.ControlBox = false;
        this.Controls.Add(m_projectConfiguration);
        this.Controls.Add(m_panelControl);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "ProjectConfigurationForm";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.Text = "ProjectConfigForm.Caption";
        ((System.ComponentModel.ISupportInitialize)(m_panelControl)).EndInit();
        m_panelControl.ResumeLayout(false);
        this.ResumeLayout(false);
    }
    private void OnOptionsClick(object e, System.EventArgs i)
    {
        using (OptionsForm o = new OptionsForm())
        {
            IProjectOptions p = this.m_project as IProjectOptions;
            // With no options on the project, the click does nothing.
            if (p.ProjectOptions != null)
            {
                o.Options = p.ProjectOptions;
                o.ShowDialog(this);
            }
        }
    }

    private void OnSaveClick(object e, System.EventArgs i)
    {
        // A failed save leaves the form open, so the user can correct the input.
        if (!m_projectConfiguration.TrySaveProject())
        {
            return;
        }
        this.DialogResult = System.Windows.Forms.DialogResult.Yes;
        this.Close();
    }

    private void OnCompareNowClick(object e, System.EventArgs i)
    {
        if (!m_projectConfiguration.TrySaveProject())
        {
            return;
        }
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.Close();
    }

    /// <summary>
    /// Forwards the control's request with this form as sender and the same arguments.
    /// </summary>
    private void OnGetScriptInfo(object e, GetScriptInfoEventArgs i)
    {
        if (this.m_getScriptInfo != null)
        {
            this.m_getScriptInfo(this, i);
        }
    }
}
