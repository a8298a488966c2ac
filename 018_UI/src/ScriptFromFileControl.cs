/*
 * Lets the user choose a script file instead of a live database, using a check box, a Browse
 * button and an editable drop-down seeded from the session's MRU list. The check box enables or
 * disables the file controls and raises ScriptToggled on each change of its checked state. A path
 * is committed through the FileName setter, either by pressing Enter in the drop-down or by
 * confirming the file dialog, and each call to that setter raises PathChanged. A file picked in
 * the dialog is also moved to the front of the MRU list.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLCompare.UI;
using System.Resources;
using System.IO;

internal class ScriptFromFileControl : System.Windows.Forms.UserControl
{
    #region events

    public event EventHandler PathChanged;
    public event EventHandler ScriptToggled;

    #endregion events

    #region private member variables

    /// <summary>
    /// Holds the last value passed to the FileName setter; the getter reads the drop-down text
    /// instead, so the two differ once the user types without pressing Enter.
    /// </summary>
    private String m_startingFilename = String.Empty;

    #endregion private member variables

    private System.Windows.Forms.CheckBox m_UseScriptedDatabase;
    private System.Windows.Forms.Button m_Browse;
    private System.Windows.Forms.ComboBox m_FileNameTextBox;
    private System.ComponentModel.Container components = null;

    #region Constructor and Destructor

    /// <summary>
    /// The drop-down is filled from the MRU list only here; later MRU changes made by
    /// DisplayFileBrowser are not added to its items.
    /// </summary>
    public ScriptFromFileControl()
    {
        // This call is required by the Windows.Forms Designer.
        InitializeComponent();

        // Add files names from the MRU list
        foreach (String filename in CompareSession.GetMruList())
            m_FileNameTextBox.Items.Add(filename);
    }

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    #endregion Constructor and Destructor

    #region Component Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ScriptFromFileControl));
        this.m_UseScriptedDatabase = new System.Windows.Forms.CheckBox();
        this.m_Browse = new System.Windows.Forms.Button();
        this.m_FileNameTextBox = new System.Windows.Forms.ComboBox();
        this.SuspendLayout();
        // 
        // m_UseScriptedDatabase
        // 
        this.m_UseScriptedDatabase.AccessibleDescription = ((string)(resources.GetObject("m_UseScriptedDatabase.AccessibleDescription")));
        this.m_UseScriptedDatabase.AccessibleName = ((string)(resources.GetObject("m_UseScriptedDatabase.AccessibleName")));
        this.m_UseScriptedDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_UseScriptedDatabase.Anchor")));
        this.m_UseScriptedDatabase.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("m_UseScriptedDatabase.Appearance")));
        this.m_UseScriptedDatabase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_UseScriptedDatabase.BackgroundImage")));
        this.m_UseScriptedDatabase.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_UseScriptedDatabase.CheckAlign")));
        this.m_UseScriptedDatabase.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_UseScriptedDatabase.Dock")));
        this.m_UseScriptedDatabase.Enabled = ((bool)(resources.GetObject("m_UseScriptedDatabase.Enabled")));
        this.m_UseScriptedDatabase.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_UseScriptedDatabase.FlatStyle")));
        this.m_UseScriptedDatabase.Font = ((System.Drawing.Font)(resources.GetObject("m_UseScriptedDatabase.Font")));
        this.m_UseScriptedDatabase.Image = ((System.Drawing.Image)(resources.GetObject("m_UseScriptedDatabase.Image")));
        this.m_UseScriptedDatabase.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_UseScriptedDatabase.ImageAlign")));
        this.m_UseScriptedDatabase.ImageIndex = ((int)(resources.GetObject("m_UseScriptedDatabase.ImageIndex")));
        this.m_UseScriptedDatabase.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_UseScriptedDatabase.ImeMode")));
        this.m_UseScriptedDatabase.Location = ((System.Drawing.Point)(resources.GetObject("m_UseScriptedDatabase.Location")));
        this.m_UseScriptedDatabase.Name = "m_UseScriptedDatabase";
        this.m_UseScriptedDatabase.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_UseScriptedDatabase.RightToLeft")));
        this.m_UseScriptedDatabase.Size = ((System.Drawing.Size)(resources.GetObject("m_UseScriptedDatabase.Size")));
        this.m_UseScriptedDatabase.TabIndex = ((int)(resources.GetObject("m_UseScriptedDatabase.TabIndex")));
        this.m_UseScriptedDatabase.Text = resources.GetString("m_UseScriptedDatabase.Text");
        this.m_UseScriptedDatabase.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_UseScriptedDatabase.TextAlign")));
        this.m_UseScriptedDatabase.Visible = ((bool)(resources.GetObject("m_UseScriptedDatabase.Visible")));
        this.m_UseScriptedDatabase.CheckedChanged += new System.EventHandler(this.m_UseScriptedDatabase_CheckedChanged);
        // 
        // m_Browse
        // 
        this.m_Browse.AccessibleDescription = ((string)(resources.GetObject("m_Browse.AccessibleDescription")));
        this.m_Browse.AccessibleName = ((string)(resources.GetObject("m_Browse.AccessibleName")));
        this.m_Browse.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_Browse.Anchor")));
        this.m_Browse.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_Browse.BackgroundImage")));
        this.m_Browse.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_Browse.Dock")));
        this.m_Browse.Enabled = ((bool)(resources.GetObject("m_Browse.Enabled")));
        this.m_Browse.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("m_Browse.FlatStyle")));
        this.m_Browse.Font = ((System.Drawing.Font)(resources.GetObject("m_Browse.Font")));
        this.m_Browse.Image = ((System.Drawing.Image)(resources.GetObject("m_Browse.Image")));
        this.m_Browse.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_Browse.ImageAlign")));
        this.m_Browse.ImageIndex = ((int)(resources.GetObject("m_Browse.ImageIndex")));
        this.m_Browse.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_Browse.ImeMode")));
        this.m_Browse.Location = ((System.Drawing.Point)(resources.GetObject("m_Browse.Location")));
        this.m_Browse.Name = "m_Browse";
        this.m_Browse.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_Browse.RightToLeft")));
        this.m_Browse.Size = ((System.Drawing.Size)(resources.GetObject("m_Browse.Size")));
        this.m_Browse.TabIndex = ((int)(resources.GetObject("m_Browse.TabIndex")));
        this.m_Browse.Text = resources.GetString("m_Browse.Text");
        this.m_Browse.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("m_Browse.TextAlign")));
        this.m_Browse.Visible = ((bool)(resources.GetObject("m_Browse.Visible")));
        this.m_Browse.Click += new System.EventHandler(this.BrowseButtonClicked);
        // 
        // m_FileNameTextBox
        // 
        this.m_FileNameTextBox.AccessibleDescription = ((string)(resources.GetObject("m_FileNameTextBox.AccessibleDescription")));
        this.m_FileNameTextBox.AccessibleName = ((string)(resources.GetObject("m_FileNameTextBox.AccessibleName")));
        this.m_FileNameTextBox.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("m_FileNameTextBox.Anchor")));
        this.m_FileNameTextBox.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("m_FileNameTextBox.BackgroundImage")));
        this.m_FileNameTextBox.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("m_FileNameTextBox.Dock")));
        this.m_FileNameTextBox.Enabled = ((bool)(resources.GetObject("m_FileNameTextBox.Enabled")));
        this.m_FileNameTextBox.Font = ((System.Drawing.Font)(resources.GetObject("m_FileNameTextBox.Font")));
        this.m_FileNameTextBox.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("m_FileNameTextBox.ImeMode")));
        this.m_FileNameTextBox.IntegralHeight = ((bool)(resources.GetObject("m_FileNameTextBox.IntegralHeight")));
        this.m_FileNameTextBox.ItemHeight = ((int)(resources.GetObject("m_FileNameTextBox.ItemHeight")));
        this.m_FileNameTextBox.Location = ((System.Drawing.Point)(resources.GetObject("m_FileNameTextBox.Location")));
        this.m_FileNameTextBox.MaxDropDownItems = ((int)(resources.GetObject("m_FileNameTextBox.MaxDropDownItems")));
        this.m_FileNameTextBox.MaxLength = ((int)(resources.GetObject("m_FileNameTextBox.MaxLength")));
        this.m_FileNameTextBox.Name = "m_FileNameTextBox";
        this.m_FileNameTextBox.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("m_FileNameTextBox.RightToLeft")));
        this.m_FileNameTextBox.Size = ((System.Drawing.Size)(resources.GetObject("m_FileNameTextBox.Size")));
        this.m_FileNameTextBox.TabIndex = ((int)(resources.GetObject("m_FileNameTextBox.TabIndex")));
        this.m_FileNameTextBox.Text = resources.GetString("m_FileNameTextBox.Text");
        this.m_FileNameTextBox.Visible = ((bool)(resources.GetObject("m_FileNameTextBox.Visible")));
        this.m_FileNameTextBox.KeyUp += new System.Windows.Forms.KeyEventHandler(this.EventTextBoxKeyUp);
        // 
        // ScriptFromFileControl
        // 
        this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
        this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
        this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
        this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
        this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
        this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
        this.Controls.Add(this.m_FileNameTextBox);
        this.Controls.Add(this.m_Browse);
        this.Controls.Add(this.m_UseScriptedDatabase);
        this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
        this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
        this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
        this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
        this.Name = "ScriptFromFileControl";
        this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
        this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
        this.ResumeLayout(false);

    }
    #endregion Component Designer generated code

    #region public methods and properties

    public bool UseScriptedDatabase
    {
        get
        {
            return m_UseScriptedDatabase.Checked;
        }
        set
        {
            m_UseScriptedDatabase.Checked = value;
        }
    }

    /// <summary>
    /// A non-empty value checks the box, which raises ScriptToggled through
    /// m_UseScriptedDatabase_CheckedChanged if it was unchecked, and then shows the path; an empty
    /// value leaves the controls unchanged. PathChanged is raised in both cases.
    /// </summary>
    public string FileName
    {
        get
        {
            return m_FileNameTextBox.Text;
        }
        set
        {
            m_startingFilename = value;
            if (m_startingFilename != String.Empty)
            {
                // Update UI controls so that they show the selected script file
                m_UseScriptedDatabase.Checked = true;
                m_Browse.Enabled = true;
                m_FileNameTextBox.Enabled = true;

                m_FileNameTextBox.Text = m_startingFilename;
            }
            PerformValueChangeWork();
        }
    }

    #endregion public methods

    #region event handlers

    private void PerformFireEventWork()
    {
        if (ScriptToggled != null)
        {
            ScriptToggled(this, EventArgs.Empty);
        }
    }


    private void BrowseButtonClicked(Object sender, EventArgs e)
    {
        DisplayFileBrowser();
    }

    private void DisplayFileBrowser()
    {
        OpenFileDialog openScriptDlg = new OpenFileDialog();

        openScriptDlg.Filter = ResourceStrings.Get(RESOURCES.SNAPSHOT_FILESPEC);
        openScriptDlg.FileName = m_FileNameTextBox.Text;

        try
        {
            // An exception from GetDirectoryName, for example on a malformed typed path, is
            // swallowed so the dialog still opens in its default folder.
            openScriptDlg.InitialDirectory = Path.GetDirectoryName(m_FileNameTextBox.Text);
        }
        catch { }

        // Starting at Cancel means that if ShowDialog throws, only the error is shown and the file
        // name and MRU list stay unchanged.
        DialogResult result = DialogResult.Cancel;
        try
        {
            result = openScriptDlg.ShowDialog();
        }
        catch (Exception ex)
        {
            UiHelper.ShowError(ex.Message);
        }

        // The FileName setter updates the controls and raises PathChanged before the path is moved
        // to the front of the MRU list.
        if (result == DialogResult.OK)
        {
            // Store filename
            FileName = openScriptDlg.FileName;

            // Add to MRU files list
            CompareSession.GetMruList().MoveToFront(openScriptDlg.FileName);
        }

        openScriptDlg.Dispose();
    }

    private void m_UseScriptedDatabase_CheckedChanged(object sender, EventArgs e)
    {
        // Handle a user toggling the checked state of the option, which in turn
        // enables or disables the file selection interface.
        m_Browse.Enabled = (m_UseScriptedDatabase.Checked == true);
        m_FileNameTextBox.Enabled = (m_UseScriptedDatabase.Checked == true);

        // Fires for every change of the checked state, whether made by the user, the
        // UseScriptedDatabase setter or the FileName setter.
        PerformFireEventWork();
    }

    private void PerformValueChangeWork()
    {
        if (PathChanged != null)
        {
            PathChanged(this, EventArgs.Empty);
        }
    }

    /// <summary>
    /// Only Enter commits typed text: it re-runs the FileName setter so that PathChanged fires.
    /// Other keystrokes change the text without raising any event.
    /// </summary>
    private void EventTextBoxKeyUp(object sender, KeyEventArgs e)
    {
        if (e.KeyCode == Keys.Enter)
        {
            FileName = m_FileNameTextBox.Text;
        }
    }

    #endregion event handlers
}
