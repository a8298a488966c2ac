/*
 * A modal dialog that edits a Project's package settings: notes, an optional default database name
 * and, when the project creates a new database rather than upgrading one, that database's size,
 * file locations, collation and recovery mode. The constructor copies project values into the
 * controls, turning server strings into the strings the combo boxes show. buttonOK_Click
 * validates, writes the values back in server form and closes with DialogResult.OK. Cancel writes
 * nothing to the project. F1 opens the help topic.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZalriLio.SQLPackager.Common;
using ZalriLio.SQLPackager.UI;

internal class PackageInfoForm : Form
{
	private System.Windows.Forms.Button buttonOK;
	private System.Windows.Forms.Button buttonCancel;
	private CheckBox checkBoxDefaultDatabaseName;
	private TextBox textBoxDefaultDatabaseName;
	private GroupBox groupBoxCreateDatabase;
	private TextBox textBoxDatabaseSize;
	private TextBox textBoxDatabaseLocation;
	private TextBox textBoxLogLocation;
	private ComboBox comboBoxCollation;
	private ComboBox comboBoxRecoveryMode;
	private Label labelNewDatabaseSize;
	private Label labelNewDatabaseLocation;
	private Label labelNewLogLocation;
	private Label labelNewCollation;
	private Label labelNewRecoveryMode;
	private ActiproSoftware.TabStripPanel.FitTabStripPanel fitTabStripPanelExtra;
	private Panel panelPackageInfo;
	private TextBox textBoxNotes;
	private Label labelNotes;
	private Label labelExplanation;
	private Panel panelDatabaseProperties;

	// Required designer variable.
	private System.ComponentModel.Container components = null;
	/// <summary>
	/// The project being edited; only buttonOK_Click writes to it.
	/// </summary>
	private Project m_Project = null;

	public PackageInfoForm(Project project)
	{
		// Required for Windows Form Designer support
		InitializeComponent();
	
		fitTabStripPanelExtra.Items[0].Text = Localizer.GetString(RESOURCES.TAB_PACKAGEINFO);
		fitTabStripPanelExtra.Items[1].Text = Localizer.GetString(RESOURCES.TAB_DATABASEPROPERTIES);

		m_Project = project;

		textBoxNotes.Text = m_Project.PackageInfoNotes;
		// The check box is set before UpdateDefaultDatabaseName so the text box is enabled to
		// match, and the stored name is then written over whatever that call filled in.
		checkBoxDefaultDatabaseName.Checked = m_Project.PackageInfoDefaultDatabaseName != String.Empty;
		UpdateDefaultDatabaseName();
		textBoxDefaultDatabaseName.Text = m_Project.PackageInfoDefaultDatabaseName;
		// When upgrading, the group stays disabled and its fields keep their designer values;
		// buttonOK_Click then skips them, so the project's new-database settings are left
		// unchanged.
		groupBoxCreateDatabase.Enabled = !m_Project.UpgradeExistingDatabase;

		if (groupBoxCreateDatabase.Enabled)
		{
			textBoxDatabaseSize.Text = m_Project.PackageInfoNewDatabaseSize;
			textBoxDatabaseLocation.Text = m_Project.PackageInfoNewDatabaseLocation;
			textBoxLogLocation.Text = m_Project.PackageInfoNewLogLocation;
			comboBoxCollation.Text = CollationFromServer(m_Project.PackageInfoNewCollation);
			comboBoxRecoveryMode.Text = RecoveryModeFromServer(m_Project.PackageInfoNewRecoveryMode);
		}
		fitTabStripPanelExtra.SelectedIndex = 0;
	}

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing && (components != null) )
		{
			components.Dispose();
		}
		base.Dispose( disposing );
	}

	#region Windows Form Designer generated code
	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PackageInfoForm));
		this.buttonOK = new System.Windows.Forms.Button();
		this.buttonCancel = new System.Windows.Forms.Button();
		this.checkBoxDefaultDatabaseName = new System.Windows.Forms.CheckBox();
		this.textBoxDefaultDatabaseName = new System.Windows.Forms.TextBox();
		this.groupBoxCreateDatabase = new System.Windows.Forms.GroupBox();
		this.labelNewRecoveryMode = new System.Windows.Forms.Label();
		this.labelNewCollation = new System.Windows.Forms.Label();
		this.labelNewLogLocation = new System.Windows.Forms.Label();
		this.labelNewDatabaseLocation = new System.Windows.Forms.Label();
		this.labelNewDatabaseSize = new System.Windows.Forms.Label();
		this.comboBoxRecoveryMode = new System.Windows.Forms.ComboBox();
		this.comboBoxCollation = new System.Windows.Forms.ComboBox();
		this.textBoxLogLocation = new System.Windows.Forms.TextBox();
		this.textBoxDatabaseLocation = new System.Windows.Forms.TextBox();
		this.textBoxDatabaseSize = new System.Windows.Forms.TextBox();
		this.fitTabStripPanelExtra = new ActiproSoftware.TabStripPanel.FitTabStripPanel();
		this.panelPackageInfo = new System.Windows.Forms.Panel();
		this.labelNotes = new System.Windows.Forms.Label();
		this.labelExplanation = new System.Windows.Forms.Label();
		this.textBoxNotes = new System.Windows.Forms.TextBox();
		this.panelDatabaseProperties = new System.Windows.Forms.Panel();
		this.groupBoxCreateDatabase.SuspendLayout();
		this.panelPackageInfo.SuspendLayout();
		this.panelDatabaseProperties.SuspendLayout();
		this.SuspendLayout();
		// 
		// buttonOK
		// 
		this.buttonOK.AccessibleDescription = resources.GetString("buttonOK.AccessibleDescription");
		this.buttonOK.AccessibleName = resources.GetString("buttonOK.AccessibleName");
		this.buttonOK.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonOK.Anchor")));
		this.buttonOK.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonOK.BackgroundImage")));
		this.buttonOK.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonOK.Dock")));
		this.buttonOK.Enabled = ((bool)(resources.GetObject("buttonOK.Enabled")));
		this.buttonOK.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonOK.FlatStyle")));
		this.buttonOK.Font = ((System.Drawing.Font)(resources.GetObject("buttonOK.Font")));
		this.buttonOK.Image = ((System.Drawing.Image)(resources.GetObject("buttonOK.Image")));
		this.buttonOK.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.ImageAlign")));
		this.buttonOK.ImageIndex = ((int)(resources.GetObject("buttonOK.ImageIndex")));
		this.buttonOK.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonOK.ImeMode")));
		this.buttonOK.Location = ((System.Drawing.Point)(resources.GetObject("buttonOK.Location")));
		this.buttonOK.Name = "buttonOK";
		this.buttonOK.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonOK.RightToLeft")));
		this.buttonOK.Size = ((System.Drawing.Size)(resources.GetObject("buttonOK.Size")));
		this.buttonOK.TabIndex = ((int)(resources.GetObject("buttonOK.TabIndex")));
		this.buttonOK.Text = resources.GetString("buttonOK.Text");
		this.buttonOK.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonOK.TextAlign")));
		this.buttonOK.Visible = ((bool)(resources.GetObject("buttonOK.Visible")));
		this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
		// 
		// buttonCancel
		// 
		this.buttonCancel.AccessibleDescription = resources.GetString("buttonCancel.AccessibleDescription");
		this.buttonCancel.AccessibleName = resources.GetString("buttonCancel.AccessibleName");
		this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("buttonCancel.Anchor")));
		this.buttonCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("buttonCancel.BackgroundImage")));
		this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.buttonCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("buttonCancel.Dock")));
		this.buttonCancel.Enabled = ((bool)(resources.GetObject("buttonCancel.Enabled")));
		this.buttonCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("buttonCancel.FlatStyle")));
		this.buttonCancel.Font = ((System.Drawing.Font)(resources.GetObject("buttonCancel.Font")));
		this.buttonCancel.Image = ((System.Drawing.Image)(resources.GetObject("buttonCancel.Image")));
		this.buttonCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.ImageAlign")));
		this.buttonCancel.ImageIndex = ((int)(resources.GetObject("buttonCancel.ImageIndex")));
		this.buttonCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("buttonCancel.ImeMode")));
		this.buttonCancel.Location = ((System.Drawing.Point)(resources.GetObject("buttonCancel.Location")));
		this.buttonCancel.Name = "buttonCancel";
		this.buttonCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("buttonCancel.RightToLeft")));
		this.buttonCancel.Size = ((System.Drawing.Size)(resources.GetObject("buttonCancel.Size")));
		this.buttonCancel.TabIndex = ((int)(resources.GetObject("buttonCancel.TabIndex")));
		this.buttonCancel.Text = resources.GetString("buttonCancel.Text");
		this.buttonCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("buttonCancel.TextAlign")));
		this.buttonCancel.Visible = ((bool)(resources.GetObject("buttonCancel.Visible")));
		// 
		// checkBoxDefaultDatabaseName
		// 
		this.checkBoxDefaultDatabaseName.AccessibleDescription = resources.GetString("checkBoxDefaultDatabaseName.AccessibleDescription");
		this.checkBoxDefaultDatabaseName.AccessibleName = resources.GetString("checkBoxDefaultDatabaseName.AccessibleName");
		this.checkBoxDefaultDatabaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("checkBoxDefaultDatabaseName.Anchor")));
		this.checkBoxDefaultDatabaseName.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("checkBoxDefaultDatabaseName.Appearance")));
		this.checkBoxDefaultDatabaseName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("checkBoxDefaultDatabaseName.BackgroundImage")));
		this.checkBoxDefaultDatabaseName.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefaultDatabaseName.CheckAlign")));
		this.checkBoxDefaultDatabaseName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("checkBoxDefaultDatabaseName.Dock")));
		this.checkBoxDefaultDatabaseName.Enabled = ((bool)(resources.GetObject("checkBoxDefaultDatabaseName.Enabled")));
		this.checkBoxDefaultDatabaseName.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("checkBoxDefaultDatabaseName.FlatStyle")));
		this.checkBoxDefaultDatabaseName.Font = ((System.Drawing.Font)(resources.GetObject("checkBoxDefaultDatabaseName.Font")));
		this.checkBoxDefaultDatabaseName.Image = ((System.Drawing.Image)(resources.GetObject("checkBoxDefaultDatabaseName.Image")));
		this.checkBoxDefaultDatabaseName.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefaultDatabaseName.ImageAlign")));
		this.checkBoxDefaultDatabaseName.ImageIndex = ((int)(resources.GetObject("checkBoxDefaultDatabaseName.ImageIndex")));
		this.checkBoxDefaultDatabaseName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("checkBoxDefaultDatabaseName.ImeMode")));
		this.checkBoxDefaultDatabaseName.Location = ((System.Drawing.Point)(resources.GetObject("checkBoxDefaultDatabaseName.Location")));
		this.checkBoxDefaultDatabaseName.Name = "checkBoxDefaultDatabaseName";
		this.checkBoxDefaultDatabaseName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("checkBoxDefaultDatabaseName.RightToLeft")));
		this.checkBoxDefaultDatabaseName.Size = ((System.Drawing.Size)(resources.GetObject("checkBoxDefaultDatabaseName.Size")));
		this.checkBoxDefaultDatabaseName.TabIndex = ((int)(resources.GetObject("checkBoxDefaultDatabaseName.TabIndex")));
		this.checkBoxDefaultDatabaseName.Text = resources.GetString("checkBoxDefaultDatabaseName.Text");
		this.checkBoxDefaultDatabaseName.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("checkBoxDefaultDatabaseName.TextAlign")));
		this.checkBoxDefaultDatabaseName.Visible = ((bool)(resources.GetObject("checkBoxDefaultDatabaseName.Visible")));
		this.checkBoxDefaultDatabaseName.CheckedChanged += new System.EventHandler(this.checkBoxDefaultDatabaseName_CheckedChanged);
		// 
		// textBoxDefaultDatabaseName
		// 
		this.textBoxDefaultDatabaseName.AccessibleDescription = resources.GetString("textBoxDefaultDatabaseName.AccessibleDescription");
		this.textBoxDefaultDatabaseName.AccessibleName = resources.GetString("textBoxDefaultDatabaseName.AccessibleName");
		this.textBoxDefaultDatabaseName.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxDefaultDatabaseName.Anchor")));
		this.textBoxDefaultDatabaseName.AutoSize = ((bool)(resources.GetObject("textBoxDefaultDatabaseName.AutoSize")));
		this.textBoxDefaultDatabaseName.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxDefaultDatabaseName.BackgroundImage")));
		this.textBoxDefaultDatabaseName.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxDefaultDatabaseName.Dock")));
		this.textBoxDefaultDatabaseName.Enabled = ((bool)(resources.GetObject("textBoxDefaultDatabaseName.Enabled")));
		this.textBoxDefaultDatabaseName.Font = ((System.Drawing.Font)(resources.GetObject("textBoxDefaultDatabaseName.Font")));
		this.textBoxDefaultDatabaseName.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxDefaultDatabaseName.ImeMode")));
		this.textBoxDefaultDatabaseName.Location = ((System.Drawing.Point)(resources.GetObject("textBoxDefaultDatabaseName.Location")));
		this.textBoxDefaultDatabaseName.MaxLength = ((int)(resources.GetObject("textBoxDefaultDatabaseName.MaxLength")));
		this.textBoxDefaultDatabaseName.Multiline = ((bool)(resources.GetObject("textBoxDefaultDatabaseName.Multiline")));
		this.textBoxDefaultDatabaseName.Name = "textBoxDefaultDatabaseName";
		this.textBoxDefaultDatabaseName.PasswordChar = ((char)(resources.GetObject("textBoxDefaultDatabaseName.PasswordChar")));
		this.textBoxDefaultDatabaseName.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxDefaultDatabaseName.RightToLeft")));
		this.textBoxDefaultDatabaseName.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxDefaultDatabaseName.ScrollBars")));
		this.textBoxDefaultDatabaseName.Size = ((System.Drawing.Size)(resources.GetObject("textBoxDefaultDatabaseName.Size")));
		this.textBoxDefaultDatabaseName.TabIndex = ((int)(resources.GetObject("textBoxDefaultDatabaseName.TabIndex")));
		this.textBoxDefaultDatabaseName.Text = resources.GetString("textBoxDefaultDatabaseName.Text");
		this.textBoxDefaultDatabaseName.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxDefaultDatabaseName.TextAlign")));
		this.textBoxDefaultDatabaseName.Visible = ((bool)(resources.GetObject("textBoxDefaultDatabaseName.Visible")));
		this.textBoxDefaultDatabaseName.WordWrap = ((bool)(resources.GetObject("textBoxDefaultDatabaseName.WordWrap")));
		// 
		// groupBoxCreateDatabase
		// 
		this.groupBoxCreateDatabase.AccessibleDescription = resources.GetString("groupBoxCreateDatabase.AccessibleDescription");
		this.groupBoxCreateDatabase.AccessibleName = resources.GetString("groupBoxCreateDatabase.AccessibleName");
		this.groupBoxCreateDatabase.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("groupBoxCreateDatabase.Anchor")));
		this.groupBoxCreateDatabase.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("groupBoxCreateDatabase.BackgroundImage")));
		this.groupBoxCreateDatabase.Controls.Add(this.labelNewRecoveryMode);
		this.groupBoxCreateDatabase.Controls.Add(this.labelNewCollation);
		this.groupBoxCreateDatabase.Controls.Add(this.labelNewLogLocation);
		this.groupBoxCreateDatabase.Controls.Add(this.labelNewDatabaseLocation);
		this.groupBoxCreateDatabase.Controls.Add(this.labelNewDatabaseSize);
		this.groupBoxCreateDatabase.Controls.Add(this.comboBoxRecoveryMode);
		this.groupBoxCreateDatabase.Controls.Add(this.comboBoxCollation);
		this.groupBoxCreateDatabase.Controls.Add(this.textBoxLogLocation);
		this.groupBoxCreateDatabase.Controls.Add(this.textBoxDatabaseLocation);
		this.groupBoxCreateDatabase.Controls.Add(this.textBoxDatabaseSize);
		this.groupBoxCreateDatabase.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("groupBoxCreateDatabase.Dock")));
		this.groupBoxCreateDatabase.Enabled = ((bool)(resources.GetObject("groupBoxCreateDatabase.Enabled")));
		this.groupBoxCreateDatabase.Font = ((System.Drawing.Font)(resources.GetObject("groupBoxCreateDatabase.Font")));
		this.groupBoxCreateDatabase.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("groupBoxCreateDatabase.ImeMode")));
		this.groupBoxCreateDatabase.Location = ((System.Drawing.Point)(resources.GetObject("groupBoxCreateDatabase.Location")));
		this.groupBoxCreateDatabase.Name = "groupBoxCreateDatabase";
		this.groupBoxCreateDatabase.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("groupBoxCreateDatabase.RightToLeft")));
		this.groupBoxCreateDatabase.Size = ((System.Drawing.Size)(resources.GetObject("groupBoxCreateDatabase.Size")));
		this.groupBoxCreateDatabase.TabIndex = ((int)(resources.GetObject("groupBoxCreateDatabase.TabIndex")));
		this.groupBoxCreateDatabase.TabStop = false;
		this.groupBoxCreateDatabase.Text = resources.GetString("groupBoxCreateDatabase.Text");
		this.groupBoxCreateDatabase.Visible = ((bool)(resources.GetObject("groupBoxCreateDatabase.Visible")));
		// 
		// labelNewRecoveryMode
		// 
		this.labelNewRecoveryMode.AccessibleDescription = resources.GetString("labelNewRecoveryMode.AccessibleDescription");
		this.labelNewRecoveryMode.AccessibleName = resources.GetString("labelNewRecoveryMode.AccessibleName");
		this.labelNewRecoveryMode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNewRecoveryMode.Anchor")));
		this.labelNewRecoveryMode.AutoSize = ((bool)(resources.GetObject("labelNewRecoveryMode.AutoSize")));
		this.labelNewRecoveryMode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNewRecoveryMode.Dock")));
		this.labelNewRecoveryMode.Enabled = ((bool)(resources.GetObject("labelNewRecoveryMode.Enabled")));
		this.labelNewRecoveryMode.Font = ((System.Drawing.Font)(resources.GetObject("labelNewRecoveryMode.Font")));
		this.labelNewRecoveryMode.Image = ((System.Drawing.Image)(resources.GetObject("labelNewRecoveryMode.Image")));
		this.labelNewRecoveryMode.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewRecoveryMode.ImageAlign")));
		this.labelNewRecoveryMode.ImageIndex = ((int)(resources.GetObject("labelNewRecoveryMode.ImageIndex")));
		this.labelNewRecoveryMode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNewRecoveryMode.ImeMode")));
		this.labelNewRecoveryMode.Location = ((System.Drawing.Point)(resources.GetObject("labelNewRecoveryMode.Location")));
		this.labelNewRecoveryMode.Name = "labelNewRecoveryMode";
		this.labelNewRecoveryMode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNewRecoveryMode.RightToLeft")));
		this.labelNewRecoveryMode.Size = ((System.Drawing.Size)(resources.GetObject("labelNewRecoveryMode.Size")));
		this.labelNewRecoveryMode.TabIndex = ((int)(resources.GetObject("labelNewRecoveryMode.TabIndex")));
		this.labelNewRecoveryMode.Text = resources.GetString("labelNewRecoveryMode.Text");
		this.labelNewRecoveryMode.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewRecoveryMode.TextAlign")));
		this.labelNewRecoveryMode.Visible = ((bool)(resources.GetObject("labelNewRecoveryMode.Visible")));
		// 
		// labelNewCollation
		// 
		this.labelNewCollation.AccessibleDescription = resources.GetString("labelNewCollation.AccessibleDescription");
		this.labelNewCollation.AccessibleName = resources.GetString("labelNewCollation.AccessibleName");
		this.labelNewCollation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNewCollation.Anchor")));
		this.labelNewCollation.AutoSize = ((bool)(resources.GetObject("labelNewCollation.AutoSize")));
		this.labelNewCollation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNewCollation.Dock")));
		this.labelNewCollation.Enabled = ((bool)(resources.GetObject("labelNewCollation.Enabled")));
		this.labelNewCollation.Font = ((System.Drawing.Font)(resources.GetObject("labelNewCollation.Font")));
		this.labelNewCollation.Image = ((System.Drawing.Image)(resources.GetObject("labelNewCollation.Image")));
		this.labelNewCollation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewCollation.ImageAlign")));
		this.labelNewCollation.ImageIndex = ((int)(resources.GetObject("labelNewCollation.ImageIndex")));
		this.labelNewCollation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNewCollation.ImeMode")));
		this.labelNewCollation.Location = ((System.Drawing.Point)(resources.GetObject("labelNewCollation.Location")));
		this.labelNewCollation.Name = "labelNewCollation";
		this.labelNewCollation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNewCollation.RightToLeft")));
		this.labelNewCollation.Size = ((System.Drawing.Size)(resources.GetObject("labelNewCollation.Size")));
		this.labelNewCollation.TabIndex = ((int)(resources.GetObject("labelNewCollation.TabIndex")));
		this.labelNewCollation.Text = resources.GetString("labelNewCollation.Text");
		this.labelNewCollation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewCollation.TextAlign")));
		this.labelNewCollation.Visible = ((bool)(resources.GetObject("labelNewCollation.Visible")));
		// 
		// labelNewLogLocation
		// 
		this.labelNewLogLocation.AccessibleDescription = resources.GetString("labelNewLogLocation.AccessibleDescription");
		this.labelNewLogLocation.AccessibleName = resources.GetString("labelNewLogLocation.AccessibleName");
		this.labelNewLogLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNewLogLocation.Anchor")));
		this.labelNewLogLocation.AutoSize = ((bool)(resources.GetObject("labelNewLogLocation.AutoSize")));
		this.labelNewLogLocation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNewLogLocation.Dock")));
		this.labelNewLogLocation.Enabled = ((bool)(resources.GetObject("labelNewLogLocation.Enabled")));
		this.labelNewLogLocation.Font = ((System.Drawing.Font)(resources.GetObject("labelNewLogLocation.Font")));
		this.labelNewLogLocation.Image = ((System.Drawing.Image)(resources.GetObject("labelNewLogLocation.Image")));
		this.labelNewLogLocation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewLogLocation.ImageAlign")));
		this.labelNewLogLocation.ImageIndex = ((int)(resources.GetObject("labelNewLogLocation.ImageIndex")));
		this.labelNewLogLocation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNewLogLocation.ImeMode")));
		this.labelNewLogLocation.Location = ((System.Drawing.Point)(resources.GetObject("labelNewLogLocation.Location")));
		this.labelNewLogLocation.Name = "labelNewLogLocation";
		this.labelNewLogLocation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNewLogLocation.RightToLeft")));
		this.labelNewLogLocation.Size = ((System.Drawing.Size)(resources.GetObject("labelNewLogLocation.Size")));
		this.labelNewLogLocation.TabIndex = ((int)(resources.GetObject("labelNewLogLocation.TabIndex")));
		this.labelNewLogLocation.Text = resources.GetString("labelNewLogLocation.Text");
		this.labelNewLogLocation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewLogLocation.TextAlign")));
		this.labelNewLogLocation.Visible = ((bool)(resources.GetObject("labelNewLogLocation.Visible")));
		// 
		// labelNewDatabaseLocation
		// 
		this.labelNewDatabaseLocation.AccessibleDescription = resources.GetString("labelNewDatabaseLocation.AccessibleDescription");
		this.labelNewDatabaseLocation.AccessibleName = resources.GetString("labelNewDatabaseLocation.AccessibleName");
		this.labelNewDatabaseLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNewDatabaseLocation.Anchor")));
		this.labelNewDatabaseLocation.AutoSize = ((bool)(resources.GetObject("labelNewDatabaseLocation.AutoSize")));
		this.labelNewDatabaseLocation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNewDatabaseLocation.Dock")));
		this.labelNewDatabaseLocation.Enabled = ((bool)(resources.GetObject("labelNewDatabaseLocation.Enabled")));
		this.labelNewDatabaseLocation.Font = ((System.Drawing.Font)(resources.GetObject("labelNewDatabaseLocation.Font")));
		this.labelNewDatabaseLocation.Image = ((System.Drawing.Image)(resources.GetObject("labelNewDatabaseLocation.Image")));
		this.labelNewDatabaseLocation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewDatabaseLocation.ImageAlign")));
		this.labelNewDatabaseLocation.ImageIndex = ((int)(resources.GetObject("labelNewDatabaseLocation.ImageIndex")));
		this.labelNewDatabaseLocation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNewDatabaseLocation.ImeMode")));
		this.labelNewDatabaseLocation.Location = ((System.Drawing.Point)(resources.GetObject("labelNewDatabaseLocation.Location")));
		this.labelNewDatabaseLocation.Name = "labelNewDatabaseLocation";
		this.labelNewDatabaseLocation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNewDatabaseLocation.RightToLeft")));
		this.labelNewDatabaseLocation.Size = ((System.Drawing.Size)(resources.GetObject("labelNewDatabaseLocation.Size")));
		this.labelNewDatabaseLocation.TabIndex = ((int)(resources.GetObject("labelNewDatabaseLocation.TabIndex")));
		this.labelNewDatabaseLocation.Text = resources.GetString("labelNewDatabaseLocation.Text");
		this.labelNewDatabaseLocation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewDatabaseLocation.TextAlign")));
		this.labelNewDatabaseLocation.Visible = ((bool)(resources.GetObject("labelNewDatabaseLocation.Visible")));
		// 
		// labelNewDatabaseSize
		// 
		this.labelNewDatabaseSize.AccessibleDescription = resources.GetString("labelNewDatabaseSize.AccessibleDescription");
		this.labelNewDatabaseSize.AccessibleName = resources.GetString("labelNewDatabaseSize.AccessibleName");
		this.labelNewDatabaseSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNewDatabaseSize.Anchor")));
		this.labelNewDatabaseSize.AutoSize = ((bool)(resources.GetObject("labelNewDatabaseSize.AutoSize")));
		this.labelNewDatabaseSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNewDatabaseSize.Dock")));
		this.labelNewDatabaseSize.Enabled = ((bool)(resources.GetObject("labelNewDatabaseSize.Enabled")));
		this.labelNewDatabaseSize.Font = ((System.Drawing.Font)(resources.GetObject("labelNewDatabaseSize.Font")));
		this.labelNewDatabaseSize.Image = ((System.Drawing.Image)(resources.GetObject("labelNewDatabaseSize.Image")));
		this.labelNewDatabaseSize.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewDatabaseSize.ImageAlign")));
		this.labelNewDatabaseSize.ImageIndex = ((int)(resources.GetObject("labelNewDatabaseSize.ImageIndex")));
		this.labelNewDatabaseSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNewDatabaseSize.ImeMode")));
		this.labelNewDatabaseSize.Location = ((System.Drawing.Point)(resources.GetObject("labelNewDatabaseSize.Location")));
		this.labelNewDatabaseSize.Name = "labelNewDatabaseSize";
		this.labelNewDatabaseSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNewDatabaseSize.RightToLeft")));
		this.labelNewDatabaseSize.Size = ((System.Drawing.Size)(resources.GetObject("labelNewDatabaseSize.Size")));
		this.labelNewDatabaseSize.TabIndex = ((int)(resources.GetObject("labelNewDatabaseSize.TabIndex")));
		this.labelNewDatabaseSize.Text = resources.GetString("labelNewDatabaseSize.Text");
		this.labelNewDatabaseSize.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNewDatabaseSize.TextAlign")));
		this.labelNewDatabaseSize.Visible = ((bool)(resources.GetObject("labelNewDatabaseSize.Visible")));
		// 
		// comboBoxRecoveryMode
		// 
		this.comboBoxRecoveryMode.AccessibleDescription = resources.GetString("comboBoxRecoveryMode.AccessibleDescription");
		this.comboBoxRecoveryMode.AccessibleName = resources.GetString("comboBoxRecoveryMode.AccessibleName");
		this.comboBoxRecoveryMode.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxRecoveryMode.Anchor")));
		this.comboBoxRecoveryMode.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxRecoveryMode.BackgroundImage")));
		this.comboBoxRecoveryMode.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxRecoveryMode.Dock")));
		this.comboBoxRecoveryMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxRecoveryMode.Enabled = ((bool)(resources.GetObject("comboBoxRecoveryMode.Enabled")));
		this.comboBoxRecoveryMode.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxRecoveryMode.Font")));
		this.comboBoxRecoveryMode.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxRecoveryMode.ImeMode")));
		this.comboBoxRecoveryMode.IntegralHeight = ((bool)(resources.GetObject("comboBoxRecoveryMode.IntegralHeight")));
		this.comboBoxRecoveryMode.ItemHeight = ((int)(resources.GetObject("comboBoxRecoveryMode.ItemHeight")));
		this.comboBoxRecoveryMode.Items.AddRange(new object[] {
                                                resources.GetString("comboBoxRecoveryMode.Items"),
                                                resources.GetString("comboBoxRecoveryMode.Items1"),
                                                resources.GetString("comboBoxRecoveryMode.Items2")});
		this.comboBoxRecoveryMode.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxRecoveryMode.Location")));
		this.comboBoxRecoveryMode.MaxDropDownItems = ((int)(resources.GetObject("comboBoxRecoveryMode.MaxDropDownItems")));
		this.comboBoxRecoveryMode.MaxLength = ((int)(resources.GetObject("comboBoxRecoveryMode.MaxLength")));
		this.comboBoxRecoveryMode.Name = "comboBoxRecoveryMode";
		this.comboBoxRecoveryMode.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxRecoveryMode.RightToLeft")));
		this.comboBoxRecoveryMode.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxRecoveryMode.Size")));
		this.comboBoxRecoveryMode.TabIndex = ((int)(resources.GetObject("comboBoxRecoveryMode.TabIndex")));
		this.comboBoxRecoveryMode.Text = resources.GetString("comboBoxRecoveryMode.Text");
		this.comboBoxRecoveryMode.Visible = ((bool)(resources.GetObject("comboBoxRecoveryMode.Visible")));
		// 
		// comboBoxCollation
		// 
		this.comboBoxCollation.AccessibleDescription = resources.GetString("comboBoxCollation.AccessibleDescription");
		this.comboBoxCollation.AccessibleName = resources.GetString("comboBoxCollation.AccessibleName");
		this.comboBoxCollation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("comboBoxCollation.Anchor")));
		this.comboBoxCollation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("comboBoxCollation.BackgroundImage")));
		this.comboBoxCollation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("comboBoxCollation.Dock")));
		this.comboBoxCollation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
		this.comboBoxCollation.Enabled = ((bool)(resources.GetObject("comboBoxCollation.Enabled")));
		this.comboBoxCollation.Font = ((System.Drawing.Font)(resources.GetObject("comboBoxCollation.Font")));
		this.comboBoxCollation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("comboBoxCollation.ImeMode")));
		this.comboBoxCollation.IntegralHeight = ((bool)(resources.GetObject("comboBoxCollation.IntegralHeight")));
		this.comboBoxCollation.ItemHeight = ((int)(resources.GetObject("comboBoxCollation.ItemHeight")));
		this.comboBoxCollation.Items.AddRange(new object[] {
												resources.GetString("comboBoxCollation.Items"),
												resources.GetString("comboBoxCollation.Items1"),
												resources.GetString("comboBoxCollation.Items2"),
												resources.GetString("comboBoxCollation.Items3"),
												resources.GetString("comboBoxCollation.Items4"),
												resources.GetString("comboBoxCollation.Items5"),
												resources.GetString("comboBoxCollation.Items6"),
												resources.GetString("comboBoxCollation.Items7"),
												resources.GetString("comboBoxCollation.Items8"),
												resources.GetString("comboBoxCollation.Items9"),
												resources.GetString("comboBoxCollation.Items10"),
												resources.GetString("comboBoxCollation.Items11"),
												resources.GetString("comboBoxCollation.Items12"),
												resources.GetString("comboBoxCollation.Items13"),
												resources.GetString("comboBoxCollation.Items14"),
												resources.GetString("comboBoxCollation.Items15"),
												resources.GetString("comboBoxCollation.Items16"),
												resources.GetString("comboBoxCollation.Items17"),
												resources.GetString("comboBoxCollation.Items18"),
												resources.GetString("comboBoxCollation.Items19"),
												resources.GetString("comboBoxCollation.Items20"),
												resources.GetString("comboBoxCollation.Items21"),
												resources.GetString("comboBoxCollation.Items22"),
												resources.GetString("comboBoxCollation.Items23"),
												resources.GetString("comboBoxCollation.Items24"),
												resources.GetString("comboBoxCollation.Items25"),
												resources.GetString("comboBoxCollation.Items26"),
												resources.GetString("comboBoxCollation.Items27"),
												resources.GetString("comboBoxCollation.Items28"),
												resources.GetString("comboBoxCollation.Items29"),
												resources.GetString("comboBoxCollation.Items30"),
												resources.GetString("comboBoxCollation.Items31"),
												resources.GetString("comboBoxCollation.Items32"),
												resources.GetString("comboBoxCollation.Items33"),
												resources.GetString("comboBoxCollation.Items34"),
												resources.GetString("comboBoxCollation.Items35"),
												resources.GetString("comboBoxCollation.Items36"),
												resources.GetString("comboBoxCollation.Items37"),
												resources.GetString("comboBoxCollation.Items38"),
												resources.GetString("comboBoxCollation.Items39"),
												resources.GetString("comboBoxCollation.Items40"),
												resources.GetString("comboBoxCollation.Items41"),
												resources.GetString("comboBoxCollation.Items42"),
												resources.GetString("comboBoxCollation.Items43"),
												resources.GetString("comboBoxCollation.Items44"),
												resources.GetString("comboBoxCollation.Items45"),
												resources.GetString("comboBoxCollation.Items46"),
												resources.GetString("comboBoxCollation.Items47"),
												resources.GetString("comboBoxCollation.Items48"),
												resources.GetString("comboBoxCollation.Items49"),
												resources.GetString("comboBoxCollation.Items50"),
												resources.GetString("comboBoxCollation.Items51"),
												resources.GetString("comboBoxCollation.Items52"),
												resources.GetString("comboBoxCollation.Items53"),
												resources.GetString("comboBoxCollation.Items54"),
												resources.GetString("comboBoxCollation.Items55"),
												resources.GetString("comboBoxCollation.Items56"),
												resources.GetString("comboBoxCollation.Items57"),
												resources.GetString("comboBoxCollation.Items58"),
												resources.GetString("comboBoxCollation.Items59"),
												resources.GetString("comboBoxCollation.Items60"),
												resources.GetString("comboBoxCollation.Items61"),
												resources.GetString("comboBoxCollation.Items62"),
												resources.GetString("comboBoxCollation.Items63"),
												resources.GetString("comboBoxCollation.Items64"),
												resources.GetString("comboBoxCollation.Items65"),
												resources.GetString("comboBoxCollation.Items66"),
												resources.GetString("comboBoxCollation.Items67"),
												resources.GetString("comboBoxCollation.Items68"),
												resources.GetString("comboBoxCollation.Items69"),
												resources.GetString("comboBoxCollation.Items70"),
												resources.GetString("comboBoxCollation.Items71"),
												resources.GetString("comboBoxCollation.Items72"),
												resources.GetString("comboBoxCollation.Items73"),
												resources.GetString("comboBoxCollation.Items74"),
												resources.GetString("comboBoxCollation.Items75"),
												resources.GetString("comboBoxCollation.Items76"),
												resources.GetString("comboBoxCollation.Items77"),
												resources.GetString("comboBoxCollation.Items78"),
												resources.GetString("comboBoxCollation.Items79"),
												resources.GetString("comboBoxCollation.Items80"),
												resources.GetString("comboBoxCollation.Items81"),
												resources.GetString("comboBoxCollation.Items82"),
												resources.GetString("comboBoxCollation.Items83"),
												resources.GetString("comboBoxCollation.Items84"),
												resources.GetString("comboBoxCollation.Items85"),
												resources.GetString("comboBoxCollation.Items86"),
												resources.GetString("comboBoxCollation.Items87"),
												resources.GetString("comboBoxCollation.Items88"),
												resources.GetString("comboBoxCollation.Items89"),
												resources.GetString("comboBoxCollation.Items90"),
												resources.GetString("comboBoxCollation.Items91"),
												resources.GetString("comboBoxCollation.Items92"),
												resources.GetString("comboBoxCollation.Items93"),
												resources.GetString("comboBoxCollation.Items94"),
												resources.GetString("comboBoxCollation.Items95"),
												resources.GetString("comboBoxCollation.Items96"),
												resources.GetString("comboBoxCollation.Items97"),
												resources.GetString("comboBoxCollation.Items98"),
												resources.GetString("comboBoxCollation.Items99"),
												resources.GetString("comboBoxCollation.Items100"),
												resources.GetString("comboBoxCollation.Items101"),
												resources.GetString("comboBoxCollation.Items102"),
												resources.GetString("comboBoxCollation.Items103"),
												resources.GetString("comboBoxCollation.Items104"),
												resources.GetString("comboBoxCollation.Items105"),
												resources.GetString("comboBoxCollation.Items106"),
												resources.GetString("comboBoxCollation.Items107"),
												resources.GetString("comboBoxCollation.Items108"),
												resources.GetString("comboBoxCollation.Items109"),
												resources.GetString("comboBoxCollation.Items110"),
												resources.GetString("comboBoxCollation.Items111"),
												resources.GetString("comboBoxCollation.Items112"),
												resources.GetString("comboBoxCollation.Items113"),
												resources.GetString("comboBoxCollation.Items114"),
												resources.GetString("comboBoxCollation.Items115"),
												resources.GetString("comboBoxCollation.Items116"),
												resources.GetString("comboBoxCollation.Items117"),
												resources.GetString("comboBoxCollation.Items118"),
												resources.GetString("comboBoxCollation.Items119"),
												resources.GetString("comboBoxCollation.Items120"),
												resources.GetString("comboBoxCollation.Items121"),
												resources.GetString("comboBoxCollation.Items122"),
												resources.GetString("comboBoxCollation.Items123"),
												resources.GetString("comboBoxCollation.Items124"),
												resources.GetString("comboBoxCollation.Items125"),
												resources.GetString("comboBoxCollation.Items126"),
												resources.GetString("comboBoxCollation.Items127"),
												resources.GetString("comboBoxCollation.Items128"),
												resources.GetString("comboBoxCollation.Items129"),
												resources.GetString("comboBoxCollation.Items130"),
												resources.GetString("comboBoxCollation.Items131"),
												resources.GetString("comboBoxCollation.Items132"),
												resources.GetString("comboBoxCollation.Items133"),
												resources.GetString("comboBoxCollation.Items134"),
												resources.GetString("comboBoxCollation.Items135"),
												resources.GetString("comboBoxCollation.Items136"),
												resources.GetString("comboBoxCollation.Items137"),
												resources.GetString("comboBoxCollation.Items138"),
												resources.GetString("comboBoxCollation.Items139"),
												resources.GetString("comboBoxCollation.Items140"),
												resources.GetString("comboBoxCollation.Items141"),
												resources.GetString("comboBoxCollation.Items142"),
												resources.GetString("comboBoxCollation.Items143"),
												resources.GetString("comboBoxCollation.Items144"),
												resources.GetString("comboBoxCollation.Items145"),
												resources.GetString("comboBoxCollation.Items146"),
												resources.GetString("comboBoxCollation.Items147"),
												resources.GetString("comboBoxCollation.Items148"),
												resources.GetString("comboBoxCollation.Items149"),
												resources.GetString("comboBoxCollation.Items150"),
												resources.GetString("comboBoxCollation.Items151"),
												resources.GetString("comboBoxCollation.Items152"),
												resources.GetString("comboBoxCollation.Items153"),
												resources.GetString("comboBoxCollation.Items154"),
												resources.GetString("comboBoxCollation.Items155"),
												resources.GetString("comboBoxCollation.Items156"),
												resources.GetString("comboBoxCollation.Items157"),
												resources.GetString("comboBoxCollation.Items158"),
												resources.GetString("comboBoxCollation.Items159"),
												resources.GetString("comboBoxCollation.Items160"),
												resources.GetString("comboBoxCollation.Items161"),
												resources.GetString("comboBoxCollation.Items162"),
												resources.GetString("comboBoxCollation.Items163"),
												resources.GetString("comboBoxCollation.Items164"),
												resources.GetString("comboBoxCollation.Items165"),
												resources.GetString("comboBoxCollation.Items166"),
												resources.GetString("comboBoxCollation.Items167"),
												resources.GetString("comboBoxCollation.Items168"),
												resources.GetString("comboBoxCollation.Items169"),
												resources.GetString("comboBoxCollation.Items170"),
												resources.GetString("comboBoxCollation.Items171"),
												resources.GetString("comboBoxCollation.Items172"),
												resources.GetString("comboBoxCollation.Items173"),
												resources.GetString("comboBoxCollation.Items174"),
												resources.GetString("comboBoxCollation.Items175"),
												resources.GetString("comboBoxCollation.Items176"),
												resources.GetString("comboBoxCollation.Items177"),
												resources.GetString("comboBoxCollation.Items178"),
												resources.GetString("comboBoxCollation.Items179"),
												resources.GetString("comboBoxCollation.Items180"),
												resources.GetString("comboBoxCollation.Items181"),
												resources.GetString("comboBoxCollation.Items182"),
												resources.GetString("comboBoxCollation.Items183"),
												resources.GetString("comboBoxCollation.Items184"),
												resources.GetString("comboBoxCollation.Items185"),
												resources.GetString("comboBoxCollation.Items186"),
												resources.GetString("comboBoxCollation.Items187"),
												resources.GetString("comboBoxCollation.Items188"),
												resources.GetString("comboBoxCollation.Items189"),
												resources.GetString("comboBoxCollation.Items190"),
												resources.GetString("comboBoxCollation.Items191"),
												resources.GetString("comboBoxCollation.Items192"),
												resources.GetString("comboBoxCollation.Items193"),
												resources.GetString("comboBoxCollation.Items194"),
												resources.GetString("comboBoxCollation.Items195"),
												resources.GetString("comboBoxCollation.Items196"),
												resources.GetString("comboBoxCollation.Items197"),
												resources.GetString("comboBoxCollation.Items198"),
												resources.GetString("comboBoxCollation.Items199"),
												resources.GetString("comboBoxCollation.Items200"),
												resources.GetString("comboBoxCollation.Items201"),
												resources.GetString("comboBoxCollation.Items202"),
												resources.GetString("comboBoxCollation.Items203"),
												resources.GetString("comboBoxCollation.Items204"),
												resources.GetString("comboBoxCollation.Items205"),
												resources.GetString("comboBoxCollation.Items206"),
												resources.GetString("comboBoxCollation.Items207"),
												resources.GetString("comboBoxCollation.Items208"),
												resources.GetString("comboBoxCollation.Items209"),
												resources.GetString("comboBoxCollation.Items210"),
												resources.GetString("comboBoxCollation.Items211"),
												resources.GetString("comboBoxCollation.Items212"),
												resources.GetString("comboBoxCollation.Items213"),
												resources.GetString("comboBoxCollation.Items214"),
												resources.GetString("comboBoxCollation.Items215"),
												resources.GetString("comboBoxCollation.Items216"),
												resources.GetString("comboBoxCollation.Items217"),
												resources.GetString("comboBoxCollation.Items218"),
												resources.GetString("comboBoxCollation.Items219"),
												resources.GetString("comboBoxCollation.Items220"),
												resources.GetString("comboBoxCollation.Items221"),
												resources.GetString("comboBoxCollation.Items222"),
												resources.GetString("comboBoxCollation.Items223"),
												resources.GetString("comboBoxCollation.Items224"),
												resources.GetString("comboBoxCollation.Items225"),
												resources.GetString("comboBoxCollation.Items226"),
												resources.GetString("comboBoxCollation.Items227"),
												resources.GetString("comboBoxCollation.Items228"),
												resources.GetString("comboBoxCollation.Items229"),
												resources.GetString("comboBoxCollation.Items230"),
												resources.GetString("comboBoxCollation.Items231"),
												resources.GetString("comboBoxCollation.Items232"),
												resources.GetString("comboBoxCollation.Items233"),
												resources.GetString("comboBoxCollation.Items234"),
												resources.GetString("comboBoxCollation.Items235"),
												resources.GetString("comboBoxCollation.Items236"),
												resources.GetString("comboBoxCollation.Items237"),
												resources.GetString("comboBoxCollation.Items238"),
												resources.GetString("comboBoxCollation.Items239"),
												resources.GetString("comboBoxCollation.Items240"),
												resources.GetString("comboBoxCollation.Items241"),
												resources.GetString("comboBoxCollation.Items242"),
												resources.GetString("comboBoxCollation.Items243"),
												resources.GetString("comboBoxCollation.Items244"),
												resources.GetString("comboBoxCollation.Items245"),
												resources.GetString("comboBoxCollation.Items246"),
												resources.GetString("comboBoxCollation.Items247"),
												resources.GetString("comboBoxCollation.Items248"),
												resources.GetString("comboBoxCollation.Items249"),
												resources.GetString("comboBoxCollation.Items250"),
												resources.GetString("comboBoxCollation.Items251"),
												resources.GetString("comboBoxCollation.Items252"),
												resources.GetString("comboBoxCollation.Items253"),
												resources.GetString("comboBoxCollation.Items254"),
												resources.GetString("comboBoxCollation.Items255"),
												resources.GetString("comboBoxCollation.Items256"),
												resources.GetString("comboBoxCollation.Items257"),
												resources.GetString("comboBoxCollation.Items258"),
												resources.GetString("comboBoxCollation.Items259"),
												resources.GetString("comboBoxCollation.Items260"),
												resources.GetString("comboBoxCollation.Items261"),
												resources.GetString("comboBoxCollation.Items262"),
												resources.GetString("comboBoxCollation.Items263"),
												resources.GetString("comboBoxCollation.Items264"),
												resources.GetString("comboBoxCollation.Items265"),
												resources.GetString("comboBoxCollation.Items266"),
												resources.GetString("comboBoxCollation.Items267"),
												resources.GetString("comboBoxCollation.Items268"),
												resources.GetString("comboBoxCollation.Items269"),
												resources.GetString("comboBoxCollation.Items270"),
												resources.GetString("comboBoxCollation.Items271"),
												resources.GetString("comboBoxCollation.Items272"),
												resources.GetString("comboBoxCollation.Items273"),
												resources.GetString("comboBoxCollation.Items274"),
												resources.GetString("comboBoxCollation.Items275"),
												resources.GetString("comboBoxCollation.Items276"),
												resources.GetString("comboBoxCollation.Items277"),
												resources.GetString("comboBoxCollation.Items278"),
												resources.GetString("comboBoxCollation.Items279"),
												resources.GetString("comboBoxCollation.Items280"),
												resources.GetString("comboBoxCollation.Items281"),
												resources.GetString("comboBoxCollation.Items282"),
												resources.GetString("comboBoxCollation.Items283"),
												resources.GetString("comboBoxCollation.Items284"),
												resources.GetString("comboBoxCollation.Items285"),
												resources.GetString("comboBoxCollation.Items286"),
												resources.GetString("comboBoxCollation.Items287"),
												resources.GetString("comboBoxCollation.Items288"),
												resources.GetString("comboBoxCollation.Items289"),
												resources.GetString("comboBoxCollation.Items290"),
												resources.GetString("comboBoxCollation.Items291"),
												resources.GetString("comboBoxCollation.Items292"),
												resources.GetString("comboBoxCollation.Items293"),
												resources.GetString("comboBoxCollation.Items294"),
												resources.GetString("comboBoxCollation.Items295"),
												resources.GetString("comboBoxCollation.Items296"),
												resources.GetString("comboBoxCollation.Items297"),
												resources.GetString("comboBoxCollation.Items298"),
												resources.GetString("comboBoxCollation.Items299"),
												resources.GetString("comboBoxCollation.Items300"),
												resources.GetString("comboBoxCollation.Items301"),
												resources.GetString("comboBoxCollation.Items302"),
												resources.GetString("comboBoxCollation.Items303"),
												resources.GetString("comboBoxCollation.Items304"),
												resources.GetString("comboBoxCollation.Items305"),
												resources.GetString("comboBoxCollation.Items306"),
												resources.GetString("comboBoxCollation.Items307"),
												resources.GetString("comboBoxCollation.Items308"),
												resources.GetString("comboBoxCollation.Items309"),
												resources.GetString("comboBoxCollation.Items310"),
												resources.GetString("comboBoxCollation.Items311"),
												resources.GetString("comboBoxCollation.Items312"),
												resources.GetString("comboBoxCollation.Items313"),
												resources.GetString("comboBoxCollation.Items314"),
												resources.GetString("comboBoxCollation.Items315"),
												resources.GetString("comboBoxCollation.Items316"),
												resources.GetString("comboBoxCollation.Items317"),
												resources.GetString("comboBoxCollation.Items318"),
												resources.GetString("comboBoxCollation.Items319"),
												resources.GetString("comboBoxCollation.Items320"),
												resources.GetString("comboBoxCollation.Items321"),
												resources.GetString("comboBoxCollation.Items322"),
												resources.GetString("comboBoxCollation.Items323"),
												resources.GetString("comboBoxCollation.Items324"),
												resources.GetString("comboBoxCollation.Items325"),
												resources.GetString("comboBoxCollation.Items326"),
												resources.GetString("comboBoxCollation.Items327"),
												resources.GetString("comboBoxCollation.Items328"),
												resources.GetString("comboBoxCollation.Items329"),
												resources.GetString("comboBoxCollation.Items330"),
												resources.GetString("comboBoxCollation.Items331"),
												resources.GetString("comboBoxCollation.Items332"),
												resources.GetString("comboBoxCollation.Items333"),
												resources.GetString("comboBoxCollation.Items334"),
												resources.GetString("comboBoxCollation.Items335"),
												resources.GetString("comboBoxCollation.Items336"),
												resources.GetString("comboBoxCollation.Items337"),
												resources.GetString("comboBoxCollation.Items338"),
												resources.GetString("comboBoxCollation.Items339"),
												resources.GetString("comboBoxCollation.Items340"),
												resources.GetString("comboBoxCollation.Items341"),
												resources.GetString("comboBoxCollation.Items342"),
												resources.GetString("comboBoxCollation.Items343"),
												resources.GetString("comboBoxCollation.Items344"),
												resources.GetString("comboBoxCollation.Items345"),
												resources.GetString("comboBoxCollation.Items346"),
												resources.GetString("comboBoxCollation.Items347"),
												resources.GetString("comboBoxCollation.Items348"),
												resources.GetString("comboBoxCollation.Items349"),
												resources.GetString("comboBoxCollation.Items350"),
												resources.GetString("comboBoxCollation.Items351"),
												resources.GetString("comboBoxCollation.Items352"),
												resources.GetString("comboBoxCollation.Items353"),
												resources.GetString("comboBoxCollation.Items354"),
												resources.GetString("comboBoxCollation.Items355"),
												resources.GetString("comboBoxCollation.Items356"),
												resources.GetString("comboBoxCollation.Items357"),
												resources.GetString("comboBoxCollation.Items358"),
												resources.GetString("comboBoxCollation.Items359"),
												resources.GetString("comboBoxCollation.Items360"),
												resources.GetString("comboBoxCollation.Items361"),
												resources.GetString("comboBoxCollation.Items362"),
												resources.GetString("comboBoxCollation.Items363"),
												resources.GetString("comboBoxCollation.Items364"),
												resources.GetString("comboBoxCollation.Items365"),
												resources.GetString("comboBoxCollation.Items366"),
												resources.GetString("comboBoxCollation.Items367"),
												resources.GetString("comboBoxCollation.Items368"),
												resources.GetString("comboBoxCollation.Items369"),
												resources.GetString("comboBoxCollation.Items370"),
												resources.GetString("comboBoxCollation.Items371"),
												resources.GetString("comboBoxCollation.Items372"),
												resources.GetString("comboBoxCollation.Items373"),
												resources.GetString("comboBoxCollation.Items374"),
												resources.GetString("comboBoxCollation.Items375"),
												resources.GetString("comboBoxCollation.Items376"),
												resources.GetString("comboBoxCollation.Items377"),
												resources.GetString("comboBoxCollation.Items378"),
												resources.GetString("comboBoxCollation.Items379"),
												resources.GetString("comboBoxCollation.Items380"),
												resources.GetString("comboBoxCollation.Items381"),
												resources.GetString("comboBoxCollation.Items382"),
												resources.GetString("comboBoxCollation.Items383"),
												resources.GetString("comboBoxCollation.Items384"),
												resources.GetString("comboBoxCollation.Items385"),
												resources.GetString("comboBoxCollation.Items386"),
												resources.GetString("comboBoxCollation.Items387"),
												resources.GetString("comboBoxCollation.Items388"),
												resources.GetString("comboBoxCollation.Items389"),
												resources.GetString("comboBoxCollation.Items390"),
												resources.GetString("comboBoxCollation.Items391"),
												resources.GetString("comboBoxCollation.Items392"),
												resources.GetString("comboBoxCollation.Items393"),
												resources.GetString("comboBoxCollation.Items394"),
												resources.GetString("comboBoxCollation.Items395"),
												resources.GetString("comboBoxCollation.Items396"),
												resources.GetString("comboBoxCollation.Items397"),
												resources.GetString("comboBoxCollation.Items398"),
												resources.GetString("comboBoxCollation.Items399"),
												resources.GetString("comboBoxCollation.Items400"),
												resources.GetString("comboBoxCollation.Items401"),
												resources.GetString("comboBoxCollation.Items402"),
												resources.GetString("comboBoxCollation.Items403"),
												resources.GetString("comboBoxCollation.Items404"),
												resources.GetString("comboBoxCollation.Items405"),
												resources.GetString("comboBoxCollation.Items406"),
												resources.GetString("comboBoxCollation.Items407"),
												resources.GetString("comboBoxCollation.Items408"),
												resources.GetString("comboBoxCollation.Items409"),
												resources.GetString("comboBoxCollation.Items410"),
												resources.GetString("comboBoxCollation.Items411"),
												resources.GetString("comboBoxCollation.Items412"),
												resources.GetString("comboBoxCollation.Items413"),
												resources.GetString("comboBoxCollation.Items414"),
												resources.GetString("comboBoxCollation.Items415"),
												resources.GetString("comboBoxCollation.Items416"),
												resources.GetString("comboBoxCollation.Items417"),
												resources.GetString("comboBoxCollation.Items418"),
												resources.GetString("comboBoxCollation.Items419"),
												resources.GetString("comboBoxCollation.Items420"),
												resources.GetString("comboBoxCollation.Items421"),
												resources.GetString("comboBoxCollation.Items422"),
												resources.GetString("comboBoxCollation.Items423"),
												resources.GetString("comboBoxCollation.Items424"),
												resources.GetString("comboBoxCollation.Items425"),
												resources.GetString("comboBoxCollation.Items426"),
												resources.GetString("comboBoxCollation.Items427"),
												resources.GetString("comboBoxCollation.Items428"),
												resources.GetString("comboBoxCollation.Items429"),
												resources.GetString("comboBoxCollation.Items430"),
												resources.GetString("comboBoxCollation.Items431"),
												resources.GetString("comboBoxCollation.Items432"),
												resources.GetString("comboBoxCollation.Items433"),
												resources.GetString("comboBoxCollation.Items434"),
												resources.GetString("comboBoxCollation.Items435"),
												resources.GetString("comboBoxCollation.Items436"),
												resources.GetString("comboBoxCollation.Items437"),
												resources.GetString("comboBoxCollation.Items438"),
												resources.GetString("comboBoxCollation.Items439"),
												resources.GetString("comboBoxCollation.Items440"),
												resources.GetString("comboBoxCollation.Items441"),
												resources.GetString("comboBoxCollation.Items442"),
												resources.GetString("comboBoxCollation.Items443"),
												resources.GetString("comboBoxCollation.Items444"),
												resources.GetString("comboBoxCollation.Items445"),
												resources.GetString("comboBoxCollation.Items446"),
												resources.GetString("comboBoxCollation.Items447"),
												resources.GetString("comboBoxCollation.Items448"),
												resources.GetString("comboBoxCollation.Items449"),
												resources.GetString("comboBoxCollation.Items450"),
												resources.GetString("comboBoxCollation.Items451"),
												resources.GetString("comboBoxCollation.Items452"),
												resources.GetString("comboBoxCollation.Items453"),
												resources.GetString("comboBoxCollation.Items454"),
												resources.GetString("comboBoxCollation.Items455"),
												resources.GetString("comboBoxCollation.Items456"),
												resources.GetString("comboBoxCollation.Items457"),
												resources.GetString("comboBoxCollation.Items458"),
												resources.GetString("comboBoxCollation.Items459"),
												resources.GetString("comboBoxCollation.Items460"),
												resources.GetString("comboBoxCollation.Items461"),
												resources.GetString("comboBoxCollation.Items462"),
												resources.GetString("comboBoxCollation.Items463"),
												resources.GetString("comboBoxCollation.Items464"),
												resources.GetString("comboBoxCollation.Items465"),
												resources.GetString("comboBoxCollation.Items466"),
												resources.GetString("comboBoxCollation.Items467"),
												resources.GetString("comboBoxCollation.Items468"),
												resources.GetString("comboBoxCollation.Items469"),
												resources.GetString("comboBoxCollation.Items470"),
												resources.GetString("comboBoxCollation.Items471"),
												resources.GetString("comboBoxCollation.Items472"),
												resources.GetString("comboBoxCollation.Items473"),
												resources.GetString("comboBoxCollation.Items474"),
												resources.GetString("comboBoxCollation.Items475"),
												resources.GetString("comboBoxCollation.Items476"),
												resources.GetString("comboBoxCollation.Items477"),
												resources.GetString("comboBoxCollation.Items478"),
												resources.GetString("comboBoxCollation.Items479"),
												resources.GetString("comboBoxCollation.Items480"),
												resources.GetString("comboBoxCollation.Items481"),
												resources.GetString("comboBoxCollation.Items482"),
												resources.GetString("comboBoxCollation.Items483"),
												resources.GetString("comboBoxCollation.Items484"),
												resources.GetString("comboBoxCollation.Items485"),
												resources.GetString("comboBoxCollation.Items486"),
												resources.GetString("comboBoxCollation.Items487"),
												resources.GetString("comboBoxCollation.Items488"),
												resources.GetString("comboBoxCollation.Items489"),
												resources.GetString("comboBoxCollation.Items490"),
												resources.GetString("comboBoxCollation.Items491"),
												resources.GetString("comboBoxCollation.Items492"),
												resources.GetString("comboBoxCollation.Items493"),
												resources.GetString("comboBoxCollation.Items494"),
												resources.GetString("comboBoxCollation.Items495"),
												resources.GetString("comboBoxCollation.Items496"),
												resources.GetString("comboBoxCollation.Items497"),
												resources.GetString("comboBoxCollation.Items498"),
												resources.GetString("comboBoxCollation.Items499"),
												resources.GetString("comboBoxCollation.Items500"),
												resources.GetString("comboBoxCollation.Items501"),
												resources.GetString("comboBoxCollation.Items502"),
												resources.GetString("comboBoxCollation.Items503"),
												resources.GetString("comboBoxCollation.Items504"),
												resources.GetString("comboBoxCollation.Items505"),
												resources.GetString("comboBoxCollation.Items506"),
												resources.GetString("comboBoxCollation.Items507"),
												resources.GetString("comboBoxCollation.Items508"),
												resources.GetString("comboBoxCollation.Items509"),
												resources.GetString("comboBoxCollation.Items510"),
												resources.GetString("comboBoxCollation.Items511"),
												resources.GetString("comboBoxCollation.Items512"),
												resources.GetString("comboBoxCollation.Items513"),
												resources.GetString("comboBoxCollation.Items514"),
												resources.GetString("comboBoxCollation.Items515"),
												resources.GetString("comboBoxCollation.Items516"),
												resources.GetString("comboBoxCollation.Items517"),
												resources.GetString("comboBoxCollation.Items518"),
												resources.GetString("comboBoxCollation.Items519"),
												resources.GetString("comboBoxCollation.Items520"),
												resources.GetString("comboBoxCollation.Items521"),
												resources.GetString("comboBoxCollation.Items522"),
												resources.GetString("comboBoxCollation.Items523"),
												resources.GetString("comboBoxCollation.Items524"),
												resources.GetString("comboBoxCollation.Items525"),
												resources.GetString("comboBoxCollation.Items526"),
												resources.GetString("comboBoxCollation.Items527"),
												resources.GetString("comboBoxCollation.Items528"),
												resources.GetString("comboBoxCollation.Items529"),
												resources.GetString("comboBoxCollation.Items530"),
												resources.GetString("comboBoxCollation.Items531"),
												resources.GetString("comboBoxCollation.Items532"),
												resources.GetString("comboBoxCollation.Items533"),
												resources.GetString("comboBoxCollation.Items534"),
												resources.GetString("comboBoxCollation.Items535"),
												resources.GetString("comboBoxCollation.Items536"),
												resources.GetString("comboBoxCollation.Items537"),
												resources.GetString("comboBoxCollation.Items538"),
												resources.GetString("comboBoxCollation.Items539"),
												resources.GetString("comboBoxCollation.Items540"),
												resources.GetString("comboBoxCollation.Items541"),
												resources.GetString("comboBoxCollation.Items542"),
												resources.GetString("comboBoxCollation.Items543"),
												resources.GetString("comboBoxCollation.Items544"),
												resources.GetString("comboBoxCollation.Items545"),
												resources.GetString("comboBoxCollation.Items546"),
												resources.GetString("comboBoxCollation.Items547"),
												resources.GetString("comboBoxCollation.Items548"),
												resources.GetString("comboBoxCollation.Items549"),
												resources.GetString("comboBoxCollation.Items550"),
												resources.GetString("comboBoxCollation.Items551"),
												resources.GetString("comboBoxCollation.Items552"),
												resources.GetString("comboBoxCollation.Items553"),
												resources.GetString("comboBoxCollation.Items554"),
												resources.GetString("comboBoxCollation.Items555"),
												resources.GetString("comboBoxCollation.Items556"),
												resources.GetString("comboBoxCollation.Items557"),
												resources.GetString("comboBoxCollation.Items558"),
												resources.GetString("comboBoxCollation.Items559"),
												resources.GetString("comboBoxCollation.Items560"),
												resources.GetString("comboBoxCollation.Items561"),
												resources.GetString("comboBoxCollation.Items562"),
												resources.GetString("comboBoxCollation.Items563"),
												resources.GetString("comboBoxCollation.Items564"),
												resources.GetString("comboBoxCollation.Items565"),
												resources.GetString("comboBoxCollation.Items566"),
												resources.GetString("comboBoxCollation.Items567"),
												resources.GetString("comboBoxCollation.Items568"),
												resources.GetString("comboBoxCollation.Items569"),
												resources.GetString("comboBoxCollation.Items570"),
												resources.GetString("comboBoxCollation.Items571"),
												resources.GetString("comboBoxCollation.Items572"),
												resources.GetString("comboBoxCollation.Items573"),
												resources.GetString("comboBoxCollation.Items574"),
												resources.GetString("comboBoxCollation.Items575"),
												resources.GetString("comboBoxCollation.Items576"),
												resources.GetString("comboBoxCollation.Items577"),
												resources.GetString("comboBoxCollation.Items578"),
												resources.GetString("comboBoxCollation.Items579"),
												resources.GetString("comboBoxCollation.Items580"),
												resources.GetString("comboBoxCollation.Items581"),
												resources.GetString("comboBoxCollation.Items582"),
												resources.GetString("comboBoxCollation.Items583"),
												resources.GetString("comboBoxCollation.Items584"),
												resources.GetString("comboBoxCollation.Items585"),
												resources.GetString("comboBoxCollation.Items586"),
												resources.GetString("comboBoxCollation.Items587"),
												resources.GetString("comboBoxCollation.Items588"),
												resources.GetString("comboBoxCollation.Items589"),
												resources.GetString("comboBoxCollation.Items590"),
												resources.GetString("comboBoxCollation.Items591"),
												resources.GetString("comboBoxCollation.Items592"),
												resources.GetString("comboBoxCollation.Items593"),
												resources.GetString("comboBoxCollation.Items594"),
												resources.GetString("comboBoxCollation.Items595"),
												resources.GetString("comboBoxCollation.Items596"),
												resources.GetString("comboBoxCollation.Items597"),
												resources.GetString("comboBoxCollation.Items598"),
												resources.GetString("comboBoxCollation.Items599"),
												resources.GetString("comboBoxCollation.Items600"),
												resources.GetString("comboBoxCollation.Items601"),
												resources.GetString("comboBoxCollation.Items602"),
												resources.GetString("comboBoxCollation.Items603"),
												resources.GetString("comboBoxCollation.Items604"),
												resources.GetString("comboBoxCollation.Items605"),
												resources.GetString("comboBoxCollation.Items606"),
												resources.GetString("comboBoxCollation.Items607"),
												resources.GetString("comboBoxCollation.Items608"),
												resources.GetString("comboBoxCollation.Items609"),
												resources.GetString("comboBoxCollation.Items610"),
												resources.GetString("comboBoxCollation.Items611"),
												resources.GetString("comboBoxCollation.Items612"),
												resources.GetString("comboBoxCollation.Items613"),
												resources.GetString("comboBoxCollation.Items614"),
												resources.GetString("comboBoxCollation.Items615"),
												resources.GetString("comboBoxCollation.Items616"),
												resources.GetString("comboBoxCollation.Items617"),
												resources.GetString("comboBoxCollation.Items618"),
												resources.GetString("comboBoxCollation.Items619"),
												resources.GetString("comboBoxCollation.Items620"),
												resources.GetString("comboBoxCollation.Items621"),
												resources.GetString("comboBoxCollation.Items622"),
												resources.GetString("comboBoxCollation.Items623"),
												resources.GetString("comboBoxCollation.Items624"),
												resources.GetString("comboBoxCollation.Items625"),
												resources.GetString("comboBoxCollation.Items626"),
												resources.GetString("comboBoxCollation.Items627"),
												resources.GetString("comboBoxCollation.Items628"),
												resources.GetString("comboBoxCollation.Items629"),
												resources.GetString("comboBoxCollation.Items630"),
												resources.GetString("comboBoxCollation.Items631"),
												resources.GetString("comboBoxCollation.Items632"),
												resources.GetString("comboBoxCollation.Items633"),
												resources.GetString("comboBoxCollation.Items634"),
												resources.GetString("comboBoxCollation.Items635"),
												resources.GetString("comboBoxCollation.Items636"),
												resources.GetString("comboBoxCollation.Items637"),
												resources.GetString("comboBoxCollation.Items638"),
												resources.GetString("comboBoxCollation.Items639"),
												resources.GetString("comboBoxCollation.Items640"),
												resources.GetString("comboBoxCollation.Items641"),
												resources.GetString("comboBoxCollation.Items642"),
												resources.GetString("comboBoxCollation.Items643"),
												resources.GetString("comboBoxCollation.Items644"),
												resources.GetString("comboBoxCollation.Items645"),
												resources.GetString("comboBoxCollation.Items646"),
												resources.GetString("comboBoxCollation.Items647"),
												resources.GetString("comboBoxCollation.Items648"),
												resources.GetString("comboBoxCollation.Items649"),
												resources.GetString("comboBoxCollation.Items650"),
												resources.GetString("comboBoxCollation.Items651"),
												resources.GetString("comboBoxCollation.Items652"),
												resources.GetString("comboBoxCollation.Items653"),
												resources.GetString("comboBoxCollation.Items654"),
												resources.GetString("comboBoxCollation.Items655"),
												resources.GetString("comboBoxCollation.Items656"),
												resources.GetString("comboBoxCollation.Items657"),
												resources.GetString("comboBoxCollation.Items658"),
												resources.GetString("comboBoxCollation.Items659"),
												resources.GetString("comboBoxCollation.Items660"),
												resources.GetString("comboBoxCollation.Items661"),
												resources.GetString("comboBoxCollation.Items662"),
												resources.GetString("comboBoxCollation.Items663"),
												resources.GetString("comboBoxCollation.Items664"),
												resources.GetString("comboBoxCollation.Items665"),
												resources.GetString("comboBoxCollation.Items666"),
												resources.GetString("comboBoxCollation.Items667"),
												resources.GetString("comboBoxCollation.Items668"),
												resources.GetString("comboBoxCollation.Items669"),
												resources.GetString("comboBoxCollation.Items670"),
												resources.GetString("comboBoxCollation.Items671"),
												resources.GetString("comboBoxCollation.Items672"),
												resources.GetString("comboBoxCollation.Items673"),
												resources.GetString("comboBoxCollation.Items674"),
												resources.GetString("comboBoxCollation.Items675"),
												resources.GetString("comboBoxCollation.Items676"),
												resources.GetString("comboBoxCollation.Items677"),
												resources.GetString("comboBoxCollation.Items678"),
												resources.GetString("comboBoxCollation.Items679"),
												resources.GetString("comboBoxCollation.Items680"),
												resources.GetString("comboBoxCollation.Items681"),
												resources.GetString("comboBoxCollation.Items682"),
												resources.GetString("comboBoxCollation.Items683"),
												resources.GetString("comboBoxCollation.Items684"),
												resources.GetString("comboBoxCollation.Items685"),
												resources.GetString("comboBoxCollation.Items686"),
												resources.GetString("comboBoxCollation.Items687"),
												resources.GetString("comboBoxCollation.Items688"),
												resources.GetString("comboBoxCollation.Items689"),
												resources.GetString("comboBoxCollation.Items690"),
												resources.GetString("comboBoxCollation.Items691"),
												resources.GetString("comboBoxCollation.Items692"),
												resources.GetString("comboBoxCollation.Items693"),
												resources.GetString("comboBoxCollation.Items694"),
												resources.GetString("comboBoxCollation.Items695"),
												resources.GetString("comboBoxCollation.Items696"),
												resources.GetString("comboBoxCollation.Items697"),
												resources.GetString("comboBoxCollation.Items698"),
												resources.GetString("comboBoxCollation.Items699"),
												resources.GetString("comboBoxCollation.Items700"),
												resources.GetString("comboBoxCollation.Items701"),
												resources.GetString("comboBoxCollation.Items702"),
												resources.GetString("comboBoxCollation.Items703"),
												resources.GetString("comboBoxCollation.Items704"),
												resources.GetString("comboBoxCollation.Items705"),
												resources.GetString("comboBoxCollation.Items706"),
												resources.GetString("comboBoxCollation.Items707"),
												resources.GetString("comboBoxCollation.Items708"),
												resources.GetString("comboBoxCollation.Items709"),
												resources.GetString("comboBoxCollation.Items710"),
												resources.GetString("comboBoxCollation.Items711"),
												resources.GetString("comboBoxCollation.Items712"),
												resources.GetString("comboBoxCollation.Items713"),
												resources.GetString("comboBoxCollation.Items714"),
												resources.GetString("comboBoxCollation.Items715"),
												resources.GetString("comboBoxCollation.Items716"),
												resources.GetString("comboBoxCollation.Items717"),
												resources.GetString("comboBoxCollation.Items718"),
												resources.GetString("comboBoxCollation.Items719"),
												resources.GetString("comboBoxCollation.Items720"),
												resources.GetString("comboBoxCollation.Items721"),
												resources.GetString("comboBoxCollation.Items722"),
												resources.GetString("comboBoxCollation.Items723"),
												resources.GetString("comboBoxCollation.Items724"),
												resources.GetString("comboBoxCollation.Items725"),
												resources.GetString("comboBoxCollation.Items726"),
												resources.GetString("comboBoxCollation.Items727"),
												resources.GetString("comboBoxCollation.Items728"),
												resources.GetString("comboBoxCollation.Items729"),
												resources.GetString("comboBoxCollation.Items730"),
												resources.GetString("comboBoxCollation.Items731"),
												resources.GetString("comboBoxCollation.Items732"),
												resources.GetString("comboBoxCollation.Items733"),
												resources.GetString("comboBoxCollation.Items734"),
												resources.GetString("comboBoxCollation.Items735"),
												resources.GetString("comboBoxCollation.Items736"),
												resources.GetString("comboBoxCollation.Items737"),
												resources.GetString("comboBoxCollation.Items738"),
												resources.GetString("comboBoxCollation.Items739"),
												resources.GetString("comboBoxCollation.Items740"),
												resources.GetString("comboBoxCollation.Items741"),
												resources.GetString("comboBoxCollation.Items742"),
												resources.GetString("comboBoxCollation.Items743"),
												resources.GetString("comboBoxCollation.Items744"),
												resources.GetString("comboBoxCollation.Items745"),
												resources.GetString("comboBoxCollation.Items746"),
												resources.GetString("comboBoxCollation.Items747"),
												resources.GetString("comboBoxCollation.Items748"),
												resources.GetString("comboBoxCollation.Items749"),
												resources.GetString("comboBoxCollation.Items750"),
												resources.GetString("comboBoxCollation.Items751"),
												resources.GetString("comboBoxCollation.Items752"),
												resources.GetString("comboBoxCollation.Items753")});
		this.comboBoxCollation.Location = ((System.Drawing.Point)(resources.GetObject("comboBoxCollation.Location")));
		this.comboBoxCollation.MaxDropDownItems = ((int)(resources.GetObject("comboBoxCollation.MaxDropDownItems")));
		this.comboBoxCollation.MaxLength = ((int)(resources.GetObject("comboBoxCollation.MaxLength")));
		this.comboBoxCollation.Name = "comboBoxCollation";
		this.comboBoxCollation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("comboBoxCollation.RightToLeft")));
		this.comboBoxCollation.Size = ((System.Drawing.Size)(resources.GetObject("comboBoxCollation.Size")));
		this.comboBoxCollation.TabIndex = ((int)(resources.GetObject("comboBoxCollation.TabIndex")));
		this.comboBoxCollation.Text = resources.GetString("comboBoxCollation.Text");
		this.comboBoxCollation.Visible = ((bool)(resources.GetObject("comboBoxCollation.Visible")));
		// 
		// textBoxLogLocation
		// 
		this.textBoxLogLocation.AccessibleDescription = resources.GetString("textBoxLogLocation.AccessibleDescription");
		this.textBoxLogLocation.AccessibleName = resources.GetString("textBoxLogLocation.AccessibleName");
		this.textBoxLogLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxLogLocation.Anchor")));
		this.textBoxLogLocation.AutoSize = ((bool)(resources.GetObject("textBoxLogLocation.AutoSize")));
		this.textBoxLogLocation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxLogLocation.BackgroundImage")));
		this.textBoxLogLocation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxLogLocation.Dock")));
		this.textBoxLogLocation.Enabled = ((bool)(resources.GetObject("textBoxLogLocation.Enabled")));
		this.textBoxLogLocation.Font = ((System.Drawing.Font)(resources.GetObject("textBoxLogLocation.Font")));
		this.textBoxLogLocation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxLogLocation.ImeMode")));
		this.textBoxLogLocation.Location = ((System.Drawing.Point)(resources.GetObject("textBoxLogLocation.Location")));
		this.textBoxLogLocation.MaxLength = ((int)(resources.GetObject("textBoxLogLocation.MaxLength")));
		this.textBoxLogLocation.Multiline = ((bool)(resources.GetObject("textBoxLogLocation.Multiline")));
		this.textBoxLogLocation.Name = "textBoxLogLocation";
		this.textBoxLogLocation.PasswordChar = ((char)(resources.GetObject("textBoxLogLocation.PasswordChar")));
		this.textBoxLogLocation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxLogLocation.RightToLeft")));
		this.textBoxLogLocation.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxLogLocation.ScrollBars")));
		this.textBoxLogLocation.Size = ((System.Drawing.Size)(resources.GetObject("textBoxLogLocation.Size")));
		this.textBoxLogLocation.TabIndex = ((int)(resources.GetObject("textBoxLogLocation.TabIndex")));
		this.textBoxLogLocation.Text = resources.GetString("textBoxLogLocation.Text");
		this.textBoxLogLocation.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxLogLocation.TextAlign")));
		this.textBoxLogLocation.Visible = ((bool)(resources.GetObject("textBoxLogLocation.Visible")));
		this.textBoxLogLocation.WordWrap = ((bool)(resources.GetObject("textBoxLogLocation.WordWrap")));
		// 
		// textBoxDatabaseLocation
		// 
		this.textBoxDatabaseLocation.AccessibleDescription = resources.GetString("textBoxDatabaseLocation.AccessibleDescription");
		this.textBoxDatabaseLocation.AccessibleName = resources.GetString("textBoxDatabaseLocation.AccessibleName");
		this.textBoxDatabaseLocation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxDatabaseLocation.Anchor")));
		this.textBoxDatabaseLocation.AutoSize = ((bool)(resources.GetObject("textBoxDatabaseLocation.AutoSize")));
		this.textBoxDatabaseLocation.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxDatabaseLocation.BackgroundImage")));
		this.textBoxDatabaseLocation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxDatabaseLocation.Dock")));
		this.textBoxDatabaseLocation.Enabled = ((bool)(resources.GetObject("textBoxDatabaseLocation.Enabled")));
		this.textBoxDatabaseLocation.Font = ((System.Drawing.Font)(resources.GetObject("textBoxDatabaseLocation.Font")));
		this.textBoxDatabaseLocation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxDatabaseLocation.ImeMode")));
		this.textBoxDatabaseLocation.Location = ((System.Drawing.Point)(resources.GetObject("textBoxDatabaseLocation.Location")));
		this.textBoxDatabaseLocation.MaxLength = ((int)(resources.GetObject("textBoxDatabaseLocation.MaxLength")));
		this.textBoxDatabaseLocation.Multiline = ((bool)(resources.GetObject("textBoxDatabaseLocation.Multiline")));
		this.textBoxDatabaseLocation.Name = "textBoxDatabaseLocation";
		this.textBoxDatabaseLocation.PasswordChar = ((char)(resources.GetObject("textBoxDatabaseLocation.PasswordChar")));
		this.textBoxDatabaseLocation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxDatabaseLocation.RightToLeft")));
		this.textBoxDatabaseLocation.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxDatabaseLocation.ScrollBars")));
		this.textBoxDatabaseLocation.Size = ((System.Drawing.Size)(resources.GetObject("textBoxDatabaseLocation.Size")));
		this.textBoxDatabaseLocation.TabIndex = ((int)(resources.GetObject("textBoxDatabaseLocation.TabIndex")));
		this.textBoxDatabaseLocation.Text = resources.GetString("textBoxDatabaseLocation.Text");
		this.textBoxDatabaseLocation.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxDatabaseLocation.TextAlign")));
		this.textBoxDatabaseLocation.Visible = ((bool)(resources.GetObject("textBoxDatabaseLocation.Visible")));
		this.textBoxDatabaseLocation.WordWrap = ((bool)(resources.GetObject("textBoxDatabaseLocation.WordWrap")));
		// 
		// textBoxDatabaseSize
		// 
		this.textBoxDatabaseSize.AccessibleDescription = resources.GetString("textBoxDatabaseSize.AccessibleDescription");
		this.textBoxDatabaseSize.AccessibleName = resources.GetString("textBoxDatabaseSize.AccessibleName");
		this.textBoxDatabaseSize.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxDatabaseSize.Anchor")));
		this.textBoxDatabaseSize.AutoSize = ((bool)(resources.GetObject("textBoxDatabaseSize.AutoSize")));
		this.textBoxDatabaseSize.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxDatabaseSize.BackgroundImage")));
		this.textBoxDatabaseSize.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxDatabaseSize.Dock")));
		this.textBoxDatabaseSize.Enabled = ((bool)(resources.GetObject("textBoxDatabaseSize.Enabled")));
		this.textBoxDatabaseSize.Font = ((System.Drawing.Font)(resources.GetObject("textBoxDatabaseSize.Font")));
		this.textBoxDatabaseSize.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxDatabaseSize.ImeMode")));
		this.textBoxDatabaseSize.Location = ((System.Drawing.Point)(resources.GetObject("textBoxDatabaseSize.Location")));
		this.textBoxDatabaseSize.MaxLength = ((int)(resources.GetObject("textBoxDatabaseSize.MaxLength")));
		this.textBoxDatabaseSize.Multiline = ((bool)(resources.GetObject("textBoxDatabaseSize.Multiline")));
		this.textBoxDatabaseSize.Name = "textBoxDatabaseSize";
		this.textBoxDatabaseSize.PasswordChar = ((char)(resources.GetObject("textBoxDatabaseSize.PasswordChar")));
		this.textBoxDatabaseSize.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxDatabaseSize.RightToLeft")));
		this.textBoxDatabaseSize.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxDatabaseSize.ScrollBars")));
		this.textBoxDatabaseSize.Size = ((System.Drawing.Size)(resources.GetObject("textBoxDatabaseSize.Size")));
		this.textBoxDatabaseSize.TabIndex = ((int)(resources.GetObject("textBoxDatabaseSize.TabIndex")));
		this.textBoxDatabaseSize.Text = resources.GetString("textBoxDatabaseSize.Text");
		this.textBoxDatabaseSize.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxDatabaseSize.TextAlign")));
		this.textBoxDatabaseSize.Visible = ((bool)(resources.GetObject("textBoxDatabaseSize.Visible")));
		this.textBoxDatabaseSize.WordWrap = ((bool)(resources.GetObject("textBoxDatabaseSize.WordWrap")));
		// 
		// fitTabStripPanelExtra
		// 
		this.fitTabStripPanelExtra.AccessibleDescription = resources.GetString("fitTabStripPanelExtra.AccessibleDescription");
		this.fitTabStripPanelExtra.AccessibleName = resources.GetString("fitTabStripPanelExtra.AccessibleName");
		this.fitTabStripPanelExtra.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("fitTabStripPanelExtra.Anchor")));
		this.fitTabStripPanelExtra.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("fitTabStripPanelExtra.BackgroundImage")));
		this.fitTabStripPanelExtra.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("fitTabStripPanelExtra.Dock")));
		this.fitTabStripPanelExtra.Enabled = ((bool)(resources.GetObject("fitTabStripPanelExtra.Enabled")));
		this.fitTabStripPanelExtra.Font = ((System.Drawing.Font)(resources.GetObject("fitTabStripPanelExtra.Font")));
		this.fitTabStripPanelExtra.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("fitTabStripPanelExtra.ImeMode")));
		this.fitTabStripPanelExtra.Items.AddRange(new ActiproSoftware.TabStripPanel.TabStripPanelItem[] {
                                                                                         new ActiproSoftware.TabStripPanel.TabStripPanelItem("Package info", -1, null, this.panelPackageInfo),
                                                                                         new ActiproSoftware.TabStripPanel.TabStripPanelItem("Database properties", -1, null, this.panelDatabaseProperties)});
		this.fitTabStripPanelExtra.Location = ((System.Drawing.Point)(resources.GetObject("fitTabStripPanelExtra.Location")));
		this.fitTabStripPanelExtra.Name = "fitTabStripPanelExtra";
		this.fitTabStripPanelExtra.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("fitTabStripPanelExtra.RightToLeft")));
		this.fitTabStripPanelExtra.Size = ((System.Drawing.Size)(resources.GetObject("fitTabStripPanelExtra.Size")));
		this.fitTabStripPanelExtra.TabIndex = ((int)(resources.GetObject("fitTabStripPanelExtra.TabIndex")));
		this.fitTabStripPanelExtra.TabStop = false;
		this.fitTabStripPanelExtra.Visible = ((bool)(resources.GetObject("fitTabStripPanelExtra.Visible")));
		// 
		// panelPackageInfo
		// 
		this.panelPackageInfo.AccessibleDescription = resources.GetString("panelPackageInfo.AccessibleDescription");
		this.panelPackageInfo.AccessibleName = resources.GetString("panelPackageInfo.AccessibleName");
		this.panelPackageInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelPackageInfo.Anchor")));
		this.panelPackageInfo.AutoScroll = ((bool)(resources.GetObject("panelPackageInfo.AutoScroll")));
		this.panelPackageInfo.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelPackageInfo.AutoScrollMargin")));
		this.panelPackageInfo.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelPackageInfo.AutoScrollMinSize")));
		this.panelPackageInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelPackageInfo.BackgroundImage")));
		this.panelPackageInfo.Controls.Add(this.labelNotes);
		this.panelPackageInfo.Controls.Add(this.labelExplanation);
		this.panelPackageInfo.Controls.Add(this.textBoxNotes);
		this.panelPackageInfo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelPackageInfo.Dock")));
		this.panelPackageInfo.Enabled = ((bool)(resources.GetObject("panelPackageInfo.Enabled")));
		this.panelPackageInfo.Font = ((System.Drawing.Font)(resources.GetObject("panelPackageInfo.Font")));
		this.panelPackageInfo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelPackageInfo.ImeMode")));
		this.panelPackageInfo.Location = ((System.Drawing.Point)(resources.GetObject("panelPackageInfo.Location")));
		this.panelPackageInfo.Name = "panelPackageInfo";
		this.panelPackageInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelPackageInfo.RightToLeft")));
		this.panelPackageInfo.Size = ((System.Drawing.Size)(resources.GetObject("panelPackageInfo.Size")));
		this.panelPackageInfo.TabIndex = ((int)(resources.GetObject("panelPackageInfo.TabIndex")));
		this.panelPackageInfo.Text = resources.GetString("panelPackageInfo.Text");
		this.panelPackageInfo.Visible = ((bool)(resources.GetObject("panelPackageInfo.Visible")));
		// 
		// labelNotes
		// 
		this.labelNotes.AccessibleDescription = resources.GetString("labelNotes.AccessibleDescription");
		this.labelNotes.AccessibleName = resources.GetString("labelNotes.AccessibleName");
		this.labelNotes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelNotes.Anchor")));
		this.labelNotes.AutoSize = ((bool)(resources.GetObject("labelNotes.AutoSize")));
		this.labelNotes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelNotes.Dock")));
		this.labelNotes.Enabled = ((bool)(resources.GetObject("labelNotes.Enabled")));
		this.labelNotes.Font = ((System.Drawing.Font)(resources.GetObject("labelNotes.Font")));
		this.labelNotes.Image = ((System.Drawing.Image)(resources.GetObject("labelNotes.Image")));
		this.labelNotes.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNotes.ImageAlign")));
		this.labelNotes.ImageIndex = ((int)(resources.GetObject("labelNotes.ImageIndex")));
		this.labelNotes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelNotes.ImeMode")));
		this.labelNotes.Location = ((System.Drawing.Point)(resources.GetObject("labelNotes.Location")));
		this.labelNotes.Name = "labelNotes";
		this.labelNotes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelNotes.RightToLeft")));
		this.labelNotes.Size = ((System.Drawing.Size)(resources.GetObject("labelNotes.Size")));
		this.labelNotes.TabIndex = ((int)(resources.GetObject("labelNotes.TabIndex")));
		this.labelNotes.Text = resources.GetString("labelNotes.Text");
		this.labelNotes.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelNotes.TextAlign")));
		this.labelNotes.Visible = ((bool)(resources.GetObject("labelNotes.Visible")));
		// 
		// labelExplanation
		// 
		this.labelExplanation.AccessibleDescription = resources.GetString("labelExplanation.AccessibleDescription");
		this.labelExplanation.AccessibleName = resources.GetString("labelExplanation.AccessibleName");
		this.labelExplanation.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("labelExplanation.Anchor")));
		this.labelExplanation.AutoSize = ((bool)(resources.GetObject("labelExplanation.AutoSize")));
		this.labelExplanation.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("labelExplanation.Dock")));
		this.labelExplanation.Enabled = ((bool)(resources.GetObject("labelExplanation.Enabled")));
		this.labelExplanation.Font = ((System.Drawing.Font)(resources.GetObject("labelExplanation.Font")));
		this.labelExplanation.Image = ((System.Drawing.Image)(resources.GetObject("labelExplanation.Image")));
		this.labelExplanation.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelExplanation.ImageAlign")));
		this.labelExplanation.ImageIndex = ((int)(resources.GetObject("labelExplanation.ImageIndex")));
		this.labelExplanation.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("labelExplanation.ImeMode")));
		this.labelExplanation.Location = ((System.Drawing.Point)(resources.GetObject("labelExplanation.Location")));
		this.labelExplanation.Name = "labelExplanation";
		this.labelExplanation.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("labelExplanation.RightToLeft")));
		this.labelExplanation.Size = ((System.Drawing.Size)(resources.GetObject("labelExplanation.Size")));
		this.labelExplanation.TabIndex = ((int)(resources.GetObject("labelExplanation.TabIndex")));
		this.labelExplanation.Text = resources.GetString("labelExplanation.Text");
		this.labelExplanation.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("labelExplanation.TextAlign")));
		this.labelExplanation.Visible = ((bool)(resources.GetObject("labelExplanation.Visible")));
		// 
		// textBoxNotes
		// 
		this.textBoxNotes.AcceptsReturn = true;
		this.textBoxNotes.AccessibleDescription = resources.GetString("textBoxNotes.AccessibleDescription");
		this.textBoxNotes.AccessibleName = resources.GetString("textBoxNotes.AccessibleName");
		this.textBoxNotes.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("textBoxNotes.Anchor")));
		this.textBoxNotes.AutoSize = ((bool)(resources.GetObject("textBoxNotes.AutoSize")));
		this.textBoxNotes.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("textBoxNotes.BackgroundImage")));
		this.textBoxNotes.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("textBoxNotes.Dock")));
		this.textBoxNotes.Enabled = ((bool)(resources.GetObject("textBoxNotes.Enabled")));
		this.textBoxNotes.Font = ((System.Drawing.Font)(resources.GetObject("textBoxNotes.Font")));
		this.textBoxNotes.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("textBoxNotes.ImeMode")));
		this.textBoxNotes.Location = ((System.Drawing.Point)(resources.GetObject("textBoxNotes.Location")));
		this.textBoxNotes.MaxLength = ((int)(resources.GetObject("textBoxNotes.MaxLength")));
		this.textBoxNotes.Multiline = ((bool)(resources.GetObject("textBoxNotes.Multiline")));
		this.textBoxNotes.Name = "textBoxNotes";
		this.textBoxNotes.PasswordChar = ((char)(resources.GetObject("textBoxNotes.PasswordChar")));
		this.textBoxNotes.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("textBoxNotes.RightToLeft")));
		this.textBoxNotes.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("textBoxNotes.ScrollBars")));
		this.textBoxNotes.Size = ((System.Drawing.Size)(resources.GetObject("textBoxNotes.Size")));
		this.textBoxNotes.TabIndex = ((int)(resources.GetObject("textBoxNotes.TabIndex")));
		this.textBoxNotes.Text = resources.GetString("textBoxNotes.Text");
		this.textBoxNotes.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("textBoxNotes.TextAlign")));
		this.textBoxNotes.Visible = ((bool)(resources.GetObject("textBoxNotes.Visible")));
		this.textBoxNotes.WordWrap = ((bool)(resources.GetObject("textBoxNotes.WordWrap")));
		// 
		// panelDatabaseProperties
		// 
		this.panelDatabaseProperties.AccessibleDescription = resources.GetString("panelDatabaseProperties.AccessibleDescription");
		this.panelDatabaseProperties.AccessibleName = resources.GetString("panelDatabaseProperties.AccessibleName");
		this.panelDatabaseProperties.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panelDatabaseProperties.Anchor")));
		this.panelDatabaseProperties.AutoScroll = ((bool)(resources.GetObject("panelDatabaseProperties.AutoScroll")));
		this.panelDatabaseProperties.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panelDatabaseProperties.AutoScrollMargin")));
		this.panelDatabaseProperties.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panelDatabaseProperties.AutoScrollMinSize")));
		this.panelDatabaseProperties.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panelDatabaseProperties.BackgroundImage")));
		this.panelDatabaseProperties.Controls.Add(this.checkBoxDefaultDatabaseName);
		this.panelDatabaseProperties.Controls.Add(this.textBoxDefaultDatabaseName);
		this.panelDatabaseProperties.Controls.Add(this.groupBoxCreateDatabase);
		this.panelDatabaseProperties.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panelDatabaseProperties.Dock")));
		this.panelDatabaseProperties.Enabled = ((bool)(resources.GetObject("panelDatabaseProperties.Enabled")));
		this.panelDatabaseProperties.Font = ((System.Drawing.Font)(resources.GetObject("panelDatabaseProperties.Font")));
		this.panelDatabaseProperties.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panelDatabaseProperties.ImeMode")));
		this.panelDatabaseProperties.Location = ((System.Drawing.Point)(resources.GetObject("panelDatabaseProperties.Location")));
		this.panelDatabaseProperties.Name = "panelDatabaseProperties";
		this.panelDatabaseProperties.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panelDatabaseProperties.RightToLeft")));
		this.panelDatabaseProperties.Size = ((System.Drawing.Size)(resources.GetObject("panelDatabaseProperties.Size")));
		this.panelDatabaseProperties.TabIndex = ((int)(resources.GetObject("panelDatabaseProperties.TabIndex")));
		this.panelDatabaseProperties.Text = resources.GetString("panelDatabaseProperties.Text");
		this.panelDatabaseProperties.Visible = ((bool)(resources.GetObject("panelDatabaseProperties.Visible")));
		// 
		// PackageInfoForm
		// 
		this.AcceptButton = this.buttonOK;
		this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
		this.AccessibleName = resources.GetString("$this.AccessibleName");
		this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
		this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
		this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
		this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
		this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
		this.CancelButton = this.buttonCancel;
		this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
		this.Controls.Add(this.panelDatabaseProperties);
		this.Controls.Add(this.panelPackageInfo);
		this.Controls.Add(this.fitTabStripPanelExtra);
		this.Controls.Add(this.buttonCancel);
		this.Controls.Add(this.buttonOK);
		this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
		this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
		this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
		this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
		this.MaximizeBox = false;
		this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
		this.MinimizeBox = false;
		this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
		this.Name = "PackageInfoForm";
		this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
		this.ShowInTaskbar = false;
		this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
		this.Text = resources.GetString("$this.Text");
		this.groupBoxCreateDatabase.ResumeLayout(false);
		this.panelPackageInfo.ResumeLayout(false);
		this.panelDatabaseProperties.ResumeLayout(false);
		this.ResumeLayout(false);

	}
	#endregion

// +-----------------------------------------------------------------------------
// ¦	EVENT HANDLERS
// +-----------------------------------------------------------------------------

	private void buttonOK_Click(object sender, EventArgs e)
	{
		// Blocks OK when a default name is requested but none is typed.
		if (checkBoxDefaultDatabaseName.Checked && textBoxDefaultDatabaseName.Text == String.Empty)
		{
			HelpUtilities.ShowError(new PackagerExceptionInformation(Localizer.GetString(RESOURCES.NO_DATABASE_NAME)));
			return;
		}

		if (groupBoxCreateDatabase.Enabled)
		{
			// An empty size is allowed and stored as empty. Otherwise it must be digits only, so
			// signs and decimal points fail. At most six digits keeps Convert.ToInt32 within range
			// (999999 at most). It must also be above zero, so "000" is rejected while "0050"
			// passes.
			string size = textBoxDatabaseSize.Text.Trim();

			if (size.Length > 0)
			{
				foreach (char character in size)
				{
					if (character < '0' || character > '9')
					{
						HelpUtilities.ShowError(new PackagerExceptionWarning(Localizer.GetString(RESOURCES.INVALID_NUMBER)));
						return;
					}
				}

				if (size.Length > 6)
				{
					HelpUtilities.ShowError(new PackagerExceptionWarning(Localizer.GetString(RESOURCES.DATABASE_TOO_BIG)));
					return;
				}

				if (Convert.ToInt32(size) <= 0)
				{
					HelpUtilities.ShowError(new PackagerExceptionWarning(Localizer.GetString(RESOURCES.INVALID_SIZE)));
					return;
				}
			}

			// The trimmed text is stored as typed, not the parsed number, so "0050" stays "0050".
			m_Project.PackageInfoNewDatabaseSize = textBoxDatabaseSize.Text.Trim();
			m_Project.PackageInfoNewDatabaseLocation = textBoxDatabaseLocation.Text.Trim();
			m_Project.PackageInfoNewLogLocation = textBoxLogLocation.Text.Trim();
			m_Project.PackageInfoNewCollation = CollationToServer(comboBoxCollation.Text.Trim());
			m_Project.PackageInfoNewRecoveryMode = RecoveryModeToServer(comboBoxRecoveryMode.Text.Trim());
		}

		m_Project.PackageInfoNotes = textBoxNotes.Text;

		m_Project.PackageInfoDefaultDatabaseName = textBoxDefaultDatabaseName.Text.Trim();

		DialogResult = DialogResult.OK;
		Close();
	}

	/// <summary>
	/// When the box is checked and a new database is being created, the name is prefilled from the
	/// first connection's database name. When upgrading, the current text is kept. When the box is
	/// unchecked, the name is cleared and disabled, so OK stores an empty name.
	/// </summary>
	private void UpdateDefaultDatabaseName()
	{
		if (checkBoxDefaultDatabaseName.Checked)
		{
			if (!m_Project.UpgradeExistingDatabase)
			{
				textBoxDefaultDatabaseName.Text = m_Project.ConnectionProperties1.DatabaseName;
			}

			textBoxDefaultDatabaseName.Enabled = true;
		}
		else
		{
			textBoxDefaultDatabaseName.Text = String.Empty;
			textBoxDefaultDatabaseName.Enabled = false;
		}
	}

	private void checkBoxDefaultDatabaseName_CheckedChanged(object sender, EventArgs e)
	{
		UpdateDefaultDatabaseName();
	}

	/// <summary>
	/// Converts between the user-friendly and server-unfriendly strings
	/// </summary>
	/// <param name="newMode">[Bulk-Logged|Full|Simple]</param>
	/// <returns>[BULK_LOGGED|FULL|SIMPLE]</returns>
	private static string RecoveryModeToServer(string newMode)
	{
		// Any text not in the three cases, including an empty selection, maps to an empty string.
		switch (newMode)
		{
			case "Bulk-Logged":
			{
				return "BULK_LOGGED";
			}
	
			case "Full":
			{
				return "FULL";
			}

			case "Simple":
			{
				return "SIMPLE";
			}
		}

		return String.Empty;
	}

	/// <summary>
	/// Converts between the server-unfriendly and user-friendly strings
	/// </summary>
	/// <param name="newMode">[BULK_LOGGED|FULL|SIMPLE]</param>
	/// <returns>[Bulk-Logged|Full|Simple]</returns>
	private static string RecoveryModeFromServer(string newMode)
	{
		switch (newMode)
		{
			case "BULK_LOGGED":
			{
				return "Bulk-Logged";
			}
	
			case "FULL":
			{
				return "Full";
			}

			case "SIMPLE":
			{
				return "Simple";
			}
		}

		return String.Empty;
	}

	private static string CollationToServer(string newColl)
	{
		// The display item "(Server default)" becomes an empty string, which CollationFromServer
		// turns back into that item. Every other collation name passes through unchanged.
		switch (newColl)
		{
			case "(Server default)":
				return String.Empty;
		}

		return newColl;
	}

	private static string CollationFromServer(string newColl)
	{
		switch (newColl)
		{
			case "":
				return "(Server default)";
		}

		return newColl;
	}

	protected override bool ProcessDialogKey(Keys keyData) 
	{
		// Shows help and still passes F1 on to the base class.
		if(keyData == Keys.F1)
		{
			HelpUtilities.ShowHelpTopic(HelpTopic.PackageInfo);
		}
		return base.ProcessDialogKey(keyData);
	}
}
