/*
 * Lets the user choose a script file, either by typing a path or through a Browse dialog.
 * LoadScriptFile stores the name and asks GetScriptInfo subscribers for server and database names,
 * which default to an "Unknown" resource string. It then shows the file's creation time and raises
 * ScriptFileChanged. Both events are private and can only be subscribed through the Add and Remove
 * methods.
 */
using System;
using System.Drawing;
using System.IO;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriLio.SQLTools.UI.MyComparisonProjects;

internal class ScriptFromFileControl : System.Windows.Forms.UserControl {
	private System.Windows.Forms.Button m_Browse;
	private System.Windows.Forms.GroupBox groupBox1;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Label m_LastCompared;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Label m_DatabaseName;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.Label m_lblServerName;
	private System.Windows.Forms.TextBox m_FileNameTextBox;
	private System.Windows.Forms.Label ScriptFileNameLabel;
	private System.ComponentModel.Container components = null;
	/// <summary>
	/// Uses the OpenFileDialog format of description|pattern, and SetFilter replaces it before the
	/// next Browse.
	/// </summary>
	private string m_FileFilter = "All Files|*.*";
	/// <summary>
	/// Holds the last loaded name, while GetScriptFileName reads the text box, so typed edits can
	/// differ from this field.
	/// </summary>
	private string m_FileName = String.Empty;
	private event System.EventHandler ScriptFileChanged;
	private event GetScriptInfoEventHandler GetScriptInfo;

	public void AddFileChanged(System.EventHandler handler) {
		ScriptFileChanged += handler;
	}

	public void RemoveFileChanged(System.EventHandler handler) {
		ScriptFileChanged -= handler;
	}

	public void AddScriptInfoRequested(GetScriptInfoEventHandler handler) {
		GetScriptInfo += handler;
	}

	public void RemoveScriptInfoRequested(GetScriptInfoEventHandler handler) {
		GetScriptInfo -= handler;
	}

	public ScriptFromFileControl() : base() {
		InitializeComponent();
		// This replaces the designer placeholder texts with resource strings, so it must run after
		// InitializeComponent has created the controls.
		LoadStrings();
	}

	/// <summary>
	/// A key that is missing from the resources shows as the key in square brackets rather than
	/// failing.
	/// </summary>
	protected virtual void LoadStrings() {
		// m_Browse
		this.m_Browse.Text = Resources.GetString("ScriptFromFileControl.btnBrowse.Text");
		// m_FileNameTextBox
		this.m_FileNameTextBox.Text = Resources.GetString("ScriptFromFileControl.FileName.Text");
		// groupBox1
		this.groupBox1.Text = Resources.GetString("ScriptFromFileControl.Details.Text");
		// m_LastCompared
		this.m_LastCompared.Text = Resources.GetString("ScriptFromFileControl.LastCompared.Text");
		// m_DatabaseName
		this.m_DatabaseName.Text = Resources.GetString("ScriptFromFileControl.DatabaseName.Text");
		// m_lblServerName
		this.m_lblServerName.Text =  Resources.GetString("ScriptFromFileControl.lblServerName.Text");
		// label3
		this.label3.Text =  Resources.GetString("ScriptFromFileControl.label3.Text");
		// label2
		this.label2.Text =  Resources.GetString("ScriptFromFileControl.label2.Text");
		// label1
		this.label1.Text =  Resources.GetString("ScriptFromFileControl.label1.Text");
		// ScriptFileNameLabel
		this.ScriptFileNameLabel.Text =  Resources.GetString("ScriptFromFileControl.ScriptFileNameLabel.Text");
	}


	protected override void Dispose(bool disposing) {
		if (disposing == true && this.components != null) {
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent() {
		this.m_Browse = new System.Windows.Forms.Button();
		this.groupBox1 = new System.Windows.Forms.GroupBox();
		this.m_lblServerName = new System.Windows.Forms.Label();
		this.label1 = new System.Windows.Forms.Label();
		this.m_LastCompared = new System.Windows.Forms.Label();
		this.m_DatabaseName = new System.Windows.Forms.Label();
		this.label3 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.m_FileNameTextBox = new System.Windows.Forms.TextBox();
		this.ScriptFileNameLabel = new System.Windows.Forms.Label();
		this.groupBox1.SuspendLayout();
		this.SuspendLayout();
		// 
		// m_Browse
		// 
		this.m_Browse.FlatStyle = System.Windows.Forms.FlatStyle.System;
		this.m_Browse.Location = new System.Drawing.Point(8, 64);
		this.m_Browse.Name = "m_Browse";
		this.m_Browse.Size = new System.Drawing.Size(72, 23);
		this.m_Browse.TabIndex = 2;
		this.m_Browse.Text = "btnBrowse.Text";
		this.m_Browse.Click += new System.EventHandler(this.Browse_Click);
		// 
		// groupBox1
		// 
		this.groupBox1.Controls.Add(this.label3);
		this.groupBox1.Controls.Add(this.m_LastCompared);
		this.groupBox1.Location = new System.Drawing.Point(11, 96);
		this.groupBox1.Name = "groupBox1";
		this.groupBox1.Size = new System.Drawing.Size(226, 41);
		this.groupBox1.TabIndex = 3;
		this.groupBox1.TabStop = false;
		this.groupBox1.Text = "Details";
		// 
		// m_lblServerName
		// 
		this.m_lblServerName.BackColor = System.Drawing.SystemColors.Control;
		this.m_lblServerName.Location = new System.Drawing.Point(96, 168);
		this.m_lblServerName.Name = "m_lblServerName";
		this.m_lblServerName.Size = new System.Drawing.Size(136, 18);
		this.m_lblServerName.TabIndex = 3;
		this.m_lblServerName.Text = "lblServerName.Text";
		this.m_lblServerName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.m_lblServerName.Visible = false;
		// 
		// label1
		// 
		this.label1.BackColor = System.Drawing.SystemColors.Control;
		this.label1.Location = new System.Drawing.Point(16, 168);
		this.label1.Name = "label1";
		this.label1.Size = new System.Drawing.Size(100, 18);
		this.label1.TabIndex = 0;
		this.label1.Text = "label1.Text";
		this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.label1.Visible = false;
		// 
		// m_LastCompared
		// 
		this.m_LastCompared.Location = new System.Drawing.Point(108, 11);
		this.m_LastCompared.Name = "m_LastCompared";
		this.m_LastCompared.Size = new System.Drawing.Size(112, 23);
		this.m_LastCompared.TabIndex = 5;
		this.m_LastCompared.Text = "LastCompared.Text";
		this.m_LastCompared.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		// 
		// m_DatabaseName
		// 
		this.m_DatabaseName.Location = new System.Drawing.Point(96, 144);
		this.m_DatabaseName.Name = "m_DatabaseName";
		this.m_DatabaseName.Size = new System.Drawing.Size(136, 23);
		this.m_DatabaseName.TabIndex = 4;
		this.m_DatabaseName.Text = "DatabaseName.Text";
		this.m_DatabaseName.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.m_DatabaseName.Visible = false;
		// 
		// label3
		// 
		this.label3.Location = new System.Drawing.Point(12, 11);
		this.label3.Name = "label3";
		this.label3.TabIndex = 2;
		this.label3.Text = "label3.Text";
		this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		// 
		// label2
		// 
		this.label2.Location = new System.Drawing.Point(16, 144);
		this.label2.Name = "label2";
		this.label2.TabIndex = 1;
		this.label2.Text = "label2.Text";
		this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.label2.Visible = false;
		// 
		// m_FileNameTextBox
		// 
		this.m_FileNameTextBox.Location = new System.Drawing.Point(8, 32);
		this.m_FileNameTextBox.Name = "m_FileNameTextBox";
		this.m_FileNameTextBox.Size = new System.Drawing.Size(232, 20);
		this.m_FileNameTextBox.TabIndex = 6;
		this.m_FileNameTextBox.Text = "FileNameTextBox.Text";
		// 
		// ScriptFileNameLabel
		// 
		this.ScriptFileNameLabel.Location = new System.Drawing.Point(8, 16);
		this.ScriptFileNameLabel.Name = "ScriptFileNameLabel";
		this.ScriptFileNameLabel.Size = new System.Drawing.Size(224, 16);
		this.ScriptFileNameLabel.TabIndex = 7;
		this.ScriptFileNameLabel.Text = "ScriptFileNameLabel.Text";
		// 
		// ScriptFromFileControl
		// 
		this.Controls.Add(this.ScriptFileNameLabel);
		this.Controls.Add(this.m_FileNameTextBox);
		this.Controls.Add(this.groupBox1);
		this.Controls.Add(this.m_Browse);
		this.Controls.Add(this.label2);
		this.Controls.Add(this.m_DatabaseName);
		this.Controls.Add(this.m_lblServerName);
		this.Controls.Add(this.label1);
		this.Name = "ScriptFromFileControl";
		this.Size = new System.Drawing.Size(248, 224);
		this.Load += new System.EventHandler(this.ScriptFromFileControl_Load);
		this.groupBox1.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	public string GetScriptFileName() {
		return this.m_FileNameTextBox.Text;
	}

	public void LoadScriptFile(string fileName) {
		m_FileName = fileName;
		// An empty name leaves the text box showing whatever it held, such as the resource text
		// set in LoadStrings.
		if (m_FileName != String.Empty) {
			m_FileNameTextBox.Text = m_FileName;
		}
		string server = Resources.GetString("ScriptFromFileControl.Unknown"), database = Resources.GetString("ScriptFromFileControl.Unknown");

		if (GetScriptInfo != null) {
			GetScriptInfoEventArgs arg = new GetScriptInfoEventArgs(m_FileName);
			arg.Server = server;
			arg.Database = database;
			// All subscribers share one args object, so each one sees, and can overwrite, the
			// values set by earlier ones.
			GetScriptInfo(this, arg);
			server = arg.Server;
			database = arg.Database;
		}
		this.m_lblServerName.Text = server;
		this.m_DatabaseName.Text = database;

		// File.Exists is false for an empty, invalid or missing path, which shows "Unknown"
		// instead of throwing.
		if (File.Exists(m_FileName)) {
			m_LastCompared.Text = File.GetCreationTime(m_FileName).ToString("dd MMM yyyy hh:mm");
		} else {
			m_LastCompared.Text = Resources.GetString("ScriptFromFileControl.Unknown");
		}
		
		// Raised on every load, even when the name is unchanged or empty.
		OnFileNameChanged();	
	}

	public string GetFilter() {
		return m_FileFilter;
	}

	public void SetFilter(string filter) {
		m_FileFilter = filter;
	}
	
	private void OnFileNameChanged() {
		// With no subscribers the event field is null, so this check is needed.
		if (ScriptFileChanged != null) {
			ScriptFileChanged(this, EventArgs.Empty);
		}
	}

	#region Control Event Handlers
	private void Browse_Click(object sender, System.EventArgs e) {
		Browse();
	}
	#endregion

	private void Browse() {
		OpenFileDialog dlgOpen = new OpenFileDialog();
		dlgOpen.Filter = m_FileFilter;
		dlgOpen.FileName = m_FileNameTextBox.Text;
		try {
			// GetDirectoryName can throw on a malformed path, and the empty catch lets the dialog
			// open with its default folder.
			dlgOpen.InitialDirectory = Path.GetDirectoryName(m_FileNameTextBox.Text);
		} catch {
		}
 
		// Starting from Cancel means that a failure in ShowDialog loads no file.
		DialogResult result = DialogResult.Cancel;
		try {
			result = dlgOpen.ShowDialog();
		} catch(Exception e) {
			UiHelper.ShowError(e.Message);
		}
		if (result == DialogResult.OK) {
			LoadScriptFile(dlgOpen.FileName);
		}
		// Reached on every path, because both exceptions that can occur above are caught.
		dlgOpen.Dispose();
	}

	private void ScriptFromFileControl_Load(object sender, EventArgs e) {
	}
}
