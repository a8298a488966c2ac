using ZalriLio.SQLTools.UI.MyComparisonProjects;

/// <summary>
/// Dialog that shows a project's options on the options page. OK keeps the ticks as the options'
/// values; Cancel or closing puts the ticks back to the values.
/// </summary>
internal class OptionsForm : ZalriLio.SQLTools.UI.BaseForm
{
    private ProjectOptionsPage m_optionsPage;
    private DevExpress.XtraEditors.PanelControl m_panelControl;
    private DevExpress.XtraEditors.SimpleButton m_btnOK;
    private DevExpress.XtraEditors.SimpleButton m_btnCancel;
    private IOptions m_options;

    public OptionsForm()
    {
        this.InitializeComponent();
        this.Text = Resources.GetString("OptionsForm.Caption");
        m_optionsPage.Caption = Resources.GetString("OptionsForm.Caption");
        m_btnOK.Text = Resources.GetString("btnOK.Text");
        m_btnCancel.Text = Resources.GetString("btnCancel.Text");
    }

    /// <summary>
    /// Setting the options ticks each one as its value.
    /// </summary>
    public IOptions Options
    {
        set
        {
            m_options = value;
            RestoreOptions();
            m_optionsPage.LoadOptions(value);
        }
    }

    private void RestoreOptions()
    {
        foreach (IOption option in m_options)
        {
            option.UnsavedValue = option.Value;
        }
    }

    private void InitializeComponent()
    {
        m_optionsPage = new ProjectOptionsPage();
        m_panelControl = new DevExpress.XtraEditors.PanelControl();
        m_btnOK = new DevExpress.XtraEditors.SimpleButton();
        m_btnCancel = new DevExpress.XtraEditors.SimpleButton();
        m_panelControl.SuspendLayout();
        this.SuspendLayout();
        m_optionsPage.Dock = System.Windows.Forms.DockStyle.Fill;
        m_optionsPage.Name = "m_optionsPage";
        m_optionsPage.TabIndex = 0;
        m_panelControl.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
        m_panelControl.Controls.Add(m_btnOK);
        m_panelControl.Controls.Add(m_btnCancel);
        m_panelControl.Dock = System.Windows.Forms.DockStyle.Bottom;
        m_panelControl.Name = "m_panelControl";
        m_panelControl.Size = new System.Drawing.Size(504, 40);
        m_panelControl.TabIndex = 1;
        m_btnOK.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        m_btnOK.Location = new System.Drawing.Point(334, 8);
        m_btnOK.Name = "m_btnOK";
        m_btnOK.Size = new System.Drawing.Size(75, 24);
        m_btnOK.TabIndex = 0;
        m_btnOK.Click += new System.EventHandler(this.OnOKClick);
        m_btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
        m_btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        m_btnCancel.Location = new System.Drawing.Point(417, 8);
        m_btnCancel.Name = "m_btnCancel";
        m_btnCancel.Size = new System.Drawing.Size(75, 24);
        m_btnCancel.TabIndex = 1;
        this.AcceptButton = m_btnOK;
        this.CancelButton = m_btnCancel;
        this.ClientSize = new System.Drawing.Size(504, 512);
        this.Controls.Add(m_optionsPage);
        this.Controls.Add(m_panelControl);
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "OptionsForm";
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
        this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.OnFormClosed);
        m_panelControl.ResumeLayout(false);
        this.ResumeLayout(false);
    }

    private void OnOKClick(object sender, System.EventArgs e)
    {
        foreach (IOption option in m_options)
        {
            option.Value = option.UnsavedValue;
        }
        this.DialogResult = System.Windows.Forms.DialogResult.OK;
        this.Close();
    }

    private void OnFormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
    {
        if (m_options != null)
        {
            RestoreOptions();
        }
    }
}
