/*
 * Lets the user choose the two data sources of a comparison project, left and right, and edit each
 * one on its own page. Each side's combo box picks a source type, and the dataSourceEntries table
 * turns that choice into a page of a multi-pane host. LoadProject needs SetDataSourceFactory to
 * have run first, because it asks the factory which types it supports. It fills missing sources
 * with a default, builds the combo items and loads each source's settings into its page.
 * TrySaveProject validates both sides, rebuilds DataSource1 and DataSource2 on project.Clone from
 * the controls, then calls SynchronizeClone on the project.
 */
using ZalriLio.SQLTools.UI.MyComparisonProjects;
using DevExpress.XtraEditors;

internal class ProjectConfigurationControl : System.Windows.Forms.UserControl
{
/// <summary>
/// Data shared for selecting synchronizable data source types.
/// </summary>
private class DataSourceEntry
{
	/// <summary>
	/// Type that this entry stands for; OnLeftSourceChanged and OnRightSourceChanged compare it
	/// with Database to decide whether a database may be picked.
	/// </summary>
	public DataSourceType sourceType;
	/// <summary>
	/// Page index in leftMultiPane and rightMultiPane. Pages.AddRange orders the pages database 0,
	/// backup 1, snapshot 2, script 3, files 4, so Database and Server share page 0.
	/// </summary>
	public int multiPaneId;
	/// <summary>
	/// Resource key whose string FillSourceCombos shows as the combo item for this type.
	/// </summary>
	public string resourceName;
	/// <summary>
	/// Position of this type's item in both combos, set by FillSourceCombos. It is 666 for a type
	/// the factory does not support, so no real selection can match it. It stays 0 until the combos
	/// are filled.
	/// </summary>
	public int comboIndex = 0;

	public DataSourceEntry(DataSourceType typ, int multiPaneID, string resourceName)
	{
		sourceType = typ;
		multiPaneId = multiPaneID;
		this.resourceName = resourceName;
	}
}

private DevExpress.XtraEditors.PanelControl sourcesPanel;
private System.Windows.Forms.ComboBox leftSourceCombo;
private System.Windows.Forms.Label leftBackupLabel;
private System.Windows.Forms.Label leftScriptLabel;
private System.Windows.Forms.ComboBox rightSourceCombo;
private System.Windows.Forms.Label rightBackupLabel;
private System.Windows.Forms.Label rightScriptLabel;
/// <summary>
/// One control serves both the Server and Database choices; AllowSelectDatabase is switched
/// according to the selected type.
/// </summary>
private SqlConnectionSelectControl leftConnectionControl;
private SqlConnectionSelectControl rightConnectionControl;
private ScriptFromFileControl leftSnapshotFileControl;
private ScriptFromFileControl rightSnapshotFileControl;
private DevExpress.XtraEditors.PanelControl gradientPanel;
private DevExpress.XtraEditors.PanelControl leftPanel;
/// <summary>
/// Page order must match DataSourceEntry.multiPaneId, because the selection handlers set
/// SelectedIndex straight from that field.
/// </summary>
private MultiPaneHost leftMultiPane;
private ZalriLio.SQLTools.UI.MultiPanePage leftDatabasePage;
private ZalriLio.SQLTools.UI.MultiPanePage leftBackupPage;
private ZalriLio.SQLTools.UI.MultiPanePage leftSnapshotPage;
private ZalriLio.SQLTools.UI.MultiPanePage leftScriptPage;
private DevExpress.XtraEditors.PanelControl rightPanel;
private MultiPaneHost rightMultiPane;
private ZalriLio.SQLTools.UI.MultiPanePage rightDatabasePage;
private ZalriLio.SQLTools.UI.MultiPanePage rightBackupPage;
private ZalriLio.SQLTools.UI.MultiPanePage rightSnapshotPage;
private ZalriLio.SQLTools.UI.MultiPanePage rightScriptPage;
private DevExpress.XtraEditors.PanelControl leftComboPanel;
private DevExpress.XtraEditors.PanelControl rightComboPanel;
private DevExpress.XtraEditors.PanelControl headerPanel;
private System.Windows.Forms.Label titleLabel;
private System.Windows.Forms.Label descriptionLabel;
private System.Windows.Forms.PictureBox headerPicture;
private System.Windows.Forms.Label sourcesCaptionLabel;
private DevExpress.XtraEditors.PanelControl gradientHostPanel;
private System.Windows.Forms.Label compareLabel;
private DevExpress.XtraEditors.PanelControl linesPanel;
private VerticalLinesControl verticalLines;

/// <summary>
/// Interface to the currently edited project.
/// </summary>
private IProject project;

/// <summary>
/// Interface to the currently supported DataSourceFactory.
/// </summary>
private IDataSourceFactory dataSourceFactory;

/// <summary>
/// Multicast delegate built up by AddGetScriptInfoHandler and RemoveGetScriptInfoHandler. It is
/// null while no handler is attached, which OnGetScriptInfo checks.
/// </summary>
private GetScriptInfoEventHandler getScriptInfo;
private ZalriLio.SQLTools.UI.MultiPanePage leftFilesPage;
private ZalriLio.SQLTools.UI.MultiPanePage rightFilesPage;
/// <summary>
/// Its Items become the Paths of a FilesOrFolders source in SaveSourcesToProject, and LoadProject
/// fills them back from Paths.
/// </summary>
private ZalriLio.SQLTools.UI.SelectFilesFoldersControlBase leftFilesFolders;
private ZalriLio.SQLTools.UI.SelectFilesFoldersControlBase rightFilesFolders;

public void AddGetScriptInfoHandler(GetScriptInfoEventHandler handler)
{
	getScriptInfo += handler;
}

public void RemoveGetScriptInfoHandler(GetScriptInfoEventHandler handler)
{
	getScriptInfo -= handler;
}

public IProject GetProject()
{
	return project;
}

/// <summary>
/// Gets the currently supported DataSourceFactory.
/// </summary>
public IDataSourceFactory GetDataSourceFactory()
{
	return dataSourceFactory;
}

/// <summary>
/// Sets the currently supported DataSourceFactory.
/// </summary>
public void SetDataSourceFactory(IDataSourceFactory value)
{
	// A null factory is stored without touching any dialog filter. LoadProject, FillSourceCombos
	// and the save methods still call into the factory later.
	dataSourceFactory = value;

	// if we support snapshot files, set the file dialog filter
	if (dataSourceFactory != null)
	{
		
		if (dataSourceFactory.SupportDataSource(DataSourceType.Snapshot))
		{
			// The instance is created only to read its FileDialogFilter and is not kept.
			ISnapshotSource snapshotSource = (ISnapshotSource) dataSourceFactory.CreateDataSource(DataSourceType.Snapshot);
			leftSnapshotFileControl.SetFilter(snapshotSource.FileDialogFilter);
			rightSnapshotFileControl.SetFilter(snapshotSource.FileDialogFilter);
		}

		if (dataSourceFactory.SupportDataSource(DataSourceType.FilesOrFolders))
		{
			IFileSystemSource dataSource = (IFileSystemSource) dataSourceFactory.CreateDataSource(DataSourceType.FilesOrFolders);
			leftFilesFolders.Filter = dataSource.FileDialogFilter;
			leftFilesFolders.SupportFiles = dataSource.SupportFiles;
			leftFilesFolders.SupportFolders = dataSource.SupportFolders;

			// The right control copies the left control's values, so both sides offer the same
			// filter and the same file and folder options.
			rightFilesFolders.Filter = leftFilesFolders.Filter;
			rightFilesFolders.SupportFiles = leftFilesFolders.SupportFiles;
			rightFilesFolders.SupportFolders = leftFilesFolders.SupportFolders;
		}
	}
}

/// <summary>
/// Required designer variable.
/// </summary>
private System.ComponentModel.Container components = null;

/// <summary>
/// Data shared between server types for selecting UserControls and
/// displaying the correct labels.
/// </summary>
private DataSourceEntry[] dataSourceEntries = new DataSourceEntry[]{
								new DataSourceEntry(DataSourceType.Database,0,"Combo.LiveDatabase"),
								new DataSourceEntry(DataSourceType.Server,0,"Combo.Server"),
								new DataSourceEntry(DataSourceType.Backup,1,"Combo.Backup"),
								new DataSourceEntry(DataSourceType.Snapshot,2,"Combo.Snapshot"),
								new DataSourceEntry(DataSourceType.Script,3,"Combo.Script"),
								new DataSourceEntry(DataSourceType.FilesOrFolders,4,"Combo.FilesAndFolders")
							};

public ProjectConfigurationControl()
{
	//
	// Required for Windows Form Designer support.
	//
	InitializeComponent();

	// Runs after InitializeComponent so the resource strings replace the placeholder texts the
	// designer set.
	LoadStrings();
	headerPanel.Appearance.BackColor = Visuals.ProjectConfigurationHeaderColor;
	gradientPanel.Appearance.BackColor = Visuals.ProjectConfigurationGradientLeft;
	gradientPanel.Appearance.BackColor2 = Visuals.ProjectConfigurationGradientRight;

	this.headerPicture.Image = Visuals.Images.NewProject;
	// Sizes the picture box to the image from Visuals instead of the designer's 48 by 38.
	this.headerPicture.Width = this.headerPicture.Image.Width;
	this.headerPicture.Height = this.headerPicture.Image.Height;	
	// The handlers are attached after LoadStrings has loaded the default script file names, so
	// those loads happen with no handler attached yet. The handlers use project, which stays null
	// until LoadProject.
	leftSnapshotFileControl.AddFileChanged(new System.EventHandler(this.OnLeftSnapshotFileChanged));
	rightSnapshotFileControl.AddFileChanged(new System.EventHandler(this.OnRightSnapshotFileChanged));
	leftSnapshotFileControl.AddScriptInfoRequested(new ZalriLio.SQLTools.UI.MyComparisonProjects.GetScriptInfoEventHandler(this.OnGetScriptInfo));
	rightSnapshotFileControl.AddScriptInfoRequested(new ZalriLio.SQLTools.UI.MyComparisonProjects.GetScriptInfoEventHandler(this.OnGetScriptInfo));
}

/// <summary>
/// Inserts the resourced strings in the controls.
/// </summary>
protected virtual void LoadStrings()
{
	// Virtual so a derived control can supply other strings. It runs from the constructor, before
	// any project is loaded.
	this.titleLabel.Text=Resources.GetString("ProjectConfiguration.label1.Text");
	this.descriptionLabel.Text=Resources.GetString("ProjectConfiguration.label4.Text");
	this.sourcesCaptionLabel.Text=Resources.GetString("ProjectConfiguration.label7.Text");
	this.compareLabel.Text=Resources.GetString("ProjectConfiguration.label8.Text");
	this.leftSnapshotFileControl.LoadScriptFile(Resources.GetString("ProjectConfiguration.DefaultScriptFileName"));
	this.rightSnapshotFileControl.LoadScriptFile(Resources.GetString("ProjectConfiguration.DefaultScriptFileName"));
	this.leftScriptLabel.Text=Resources.GetString("ProjectConfiguration.label3.Text");
	this.rightScriptLabel.Text=Resources.GetString("ProjectConfiguration.label6.Text");
	this.rightBackupLabel.Text=Resources.GetString("ProjectConfiguration.label5.Text");
}

#region Component Designer generated code
/// <summary>
/// Required method for Designer support - do not modify
/// the contents of this method with the code editor.
/// </summary>
private void InitializeComponent()
{
	System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ProjectConfigurationControl));
	this.leftConnectionControl = new SqlConnectionSelectControl();
	this.leftBackupLabel = new System.Windows.Forms.Label();
	this.leftSnapshotFileControl = new ScriptFromFileControl();
	this.leftScriptLabel = new System.Windows.Forms.Label();
	this.leftSourceCombo = new System.Windows.Forms.ComboBox();
	this.sourcesPanel = new DevExpress.XtraEditors.PanelControl();
	this.linesPanel = new DevExpress.XtraEditors.PanelControl();
	this.verticalLines = new VerticalLinesControl();
	this.rightPanel = new DevExpress.XtraEditors.PanelControl();
	this.rightMultiPane = new MultiPaneHost();
	this.rightFilesPage = new ZalriLio.SQLTools.UI.MultiPanePage();
	this.rightFilesFolders = new ZalriLio.SQLTools.UI.SelectFilesFoldersControlBase();
	this.rightScriptPage = new ZalriLio.SQLTools.UI.MultiPanePage();
	this.rightScriptLabel = new System.Windows.Forms.Label();
	this.rightSnapshotPage = new ZalriLio.SQLTools.UI.MultiPanePage();
	this.rightSnapshotFileControl = new ScriptFromFileControl();
	this.rightBackupPage = new ZalriLio.SQLTools.UI.MultiPanePage();
	this.rightBackupLabel = new System.Windows.Forms.Label();
	this.rightDatabasePage = new ZalriLio.SQLTools.UI.MultiPanePage();
	this.rightConnectionControl = new SqlConnectionSelectControl();
	this.leftPanel = new DevExpress.XtraEditors.PanelControl();
	this.leftMultiPane = new MultiPaneHost();
	this.leftFilesPage = new ZalriLio.SQLTools.UI.MultiPanePage();
	this.leftFilesFolders = new ZalriLio.SQLTools.UI.SelectFilesFoldersControlBase();
	this.leftScriptPage = new ZalriLio.SQLTools.UI.MultiPanePage();
	this.leftSnapshotPage = new ZalriLio.SQLTools.UI.MultiPanePage();
	this.leftBackupPage = new ZalriLio.SQLTools.UI.MultiPanePage();
	this.leftDatabasePage = new ZalriLio.SQLTools.UI.MultiPanePage();
	this.gradientPanel = new DevExpress.XtraEditors.PanelControl();
	this.compareLabel = new System.Windows.Forms.Label();
	this.leftComboPanel = new DevExpress.XtraEditors.PanelControl();
	this.rightComboPanel = new DevExpress.XtraEditors.PanelControl();
	this.rightSourceCombo = new System.Windows.Forms.ComboBox();
	this.sourcesCaptionLabel = new System.Windows.Forms.Label();
	this.headerPanel = new DevExpress.XtraEditors.PanelControl();
	this.descriptionLabel = new System.Windows.Forms.Label();
	this.titleLabel = new System.Windows.Forms.Label();
	this.headerPicture = new System.Windows.Forms.PictureBox();
	this.gradientHostPanel = new DevExpress.XtraEditors.PanelControl();
	((System.ComponentModel.ISupportInitialize)(this.sourcesPanel)).BeginInit();
	this.sourcesPanel.SuspendLayout();
	((System.ComponentModel.ISupportInitialize)(this.linesPanel)).BeginInit();
	this.linesPanel.SuspendLayout();
	((System.ComponentModel.ISupportInitialize)(this.rightPanel)).BeginInit();
	this.rightPanel.SuspendLayout();
	this.rightMultiPane.SuspendLayout();
	this.rightFilesPage.SuspendLayout();
	this.rightScriptPage.SuspendLayout();
	this.rightSnapshotPage.SuspendLayout();
	this.rightBackupPage.SuspendLayout();
	this.rightDatabasePage.SuspendLayout();
	((System.ComponentModel.ISupportInitialize)(this.leftPanel)).BeginInit();
	this.leftPanel.SuspendLayout();
	this.leftMultiPane.SuspendLayout();
	this.leftFilesPage.SuspendLayout();
	this.leftScriptPage.SuspendLayout();
	this.leftSnapshotPage.SuspendLayout();
	this.leftBackupPage.SuspendLayout();
	this.leftDatabasePage.SuspendLayout();
	((System.ComponentModel.ISupportInitialize)(this.gradientPanel)).BeginInit();
	this.gradientPanel.SuspendLayout();
	((System.ComponentModel.ISupportInitialize)(this.leftComboPanel)).BeginInit();
	this.leftComboPanel.SuspendLayout();
	((System.ComponentModel.ISupportInitialize)(this.rightComboPanel)).BeginInit();
	this.rightComboPanel.SuspendLayout();
	((System.ComponentModel.ISupportInitialize)(this.headerPanel)).BeginInit();
	this.headerPanel.SuspendLayout();
	((System.ComponentModel.ISupportInitialize)(this.gradientHostPanel)).BeginInit();
	this.gradientHostPanel.SuspendLayout();
	this.SuspendLayout();
	// 
	// m_selectDatabaseControl1
	// 
	this.leftConnectionControl.AllowSelectDatabase = true;
	this.leftConnectionControl.Dock = System.Windows.Forms.DockStyle.Fill;
	this.leftConnectionControl.Location = new System.Drawing.Point(0, 0);
	this.leftConnectionControl.Name = "m_selectDatabaseControl1";
	this.leftConnectionControl.Size = new System.Drawing.Size(309, 290);
	this.leftConnectionControl.TabIndex = 3;
	// 
	// label2
	// 
	this.leftBackupLabel.Location = new System.Drawing.Point(0, 128);
	this.leftBackupLabel.Name = "label2";
	this.leftBackupLabel.Size = new System.Drawing.Size(232, 23);
	this.leftBackupLabel.TabIndex = 0;
	this.leftBackupLabel.Text = "Backup Configuration Control";
	// 
	// m_scriptFromFileControl1
	// 
	this.leftSnapshotFileControl.Dock = System.Windows.Forms.DockStyle.Fill;
	this.leftSnapshotFileControl.LoadScriptFile("");
	this.leftSnapshotFileControl.SetFilter("All Files|*.*");
	this.leftSnapshotFileControl.Location = new System.Drawing.Point(0, 0);
	this.leftSnapshotFileControl.Name = "m_scriptFromFileControl1";
	this.leftSnapshotFileControl.Size = new System.Drawing.Size(309, 290);
	this.leftSnapshotFileControl.TabIndex = 0;
	// 
	// label3
	// 
	this.leftScriptLabel.Location = new System.Drawing.Point(56, 128);
	this.leftScriptLabel.Name = "label3";
	this.leftScriptLabel.Size = new System.Drawing.Size(208, 23);
	this.leftScriptLabel.TabIndex = 0;
	this.leftScriptLabel.Text = "label3.Text";
	// 
	// comboBox1
	// 
	this.leftSourceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	this.leftSourceCombo.Location = new System.Drawing.Point(88, 8);
	this.leftSourceCombo.Name = "comboBox1";
	this.leftSourceCombo.Size = new System.Drawing.Size(176, 21);
	this.leftSourceCombo.TabIndex = 1;
	this.leftSourceCombo.SelectedIndexChanged += new System.EventHandler(this.OnLeftSourceChanged);
	// 
	// panelControl2
	// 
	this.sourcesPanel.Appearance.BackColor = System.Drawing.SystemColors.Control;
	this.sourcesPanel.Appearance.Options.UseBackColor = true;
	this.sourcesPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
	this.sourcesPanel.Controls.Add(this.linesPanel);
	this.sourcesPanel.Controls.Add(this.rightPanel);
	this.sourcesPanel.Controls.Add(this.leftPanel);
	this.sourcesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
	this.sourcesPanel.Location = new System.Drawing.Point(0, 120);
	this.sourcesPanel.Name = "panelControl2";
	this.sourcesPanel.Size = new System.Drawing.Size(660, 296);
	this.sourcesPanel.TabIndex = 1;
	this.sourcesPanel.Text = "panelControl2";
	// 
	// panelControl9
	// 
	this.linesPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
	this.linesPanel.Controls.Add(this.verticalLines);
	this.linesPanel.Dock = System.Windows.Forms.DockStyle.Fill;
	this.linesPanel.DockPadding.Bottom = 4;
	this.linesPanel.DockPadding.Left = 2;
	this.linesPanel.DockPadding.Right = 2;
	this.linesPanel.DockPadding.Top = 4;
	this.linesPanel.Location = new System.Drawing.Point(312, 1);
	this.linesPanel.Name = "panelControl9";
	this.linesPanel.Size = new System.Drawing.Size(35, 294);
	this.linesPanel.TabIndex = 4;
	this.linesPanel.Text = "panelControl9";
	// 
	// verticalLinesControl1
	// 
	this.verticalLines.Dock = System.Windows.Forms.DockStyle.Fill;
	this.verticalLines.Location = new System.Drawing.Point(2, 4);
	this.verticalLines.Name = "verticalLinesControl1";
	this.verticalLines.Size = new System.Drawing.Size(31, 286);
	this.verticalLines.TabIndex = 0;
	// 
	// panelControl3
	// 
	this.rightPanel.Appearance.BackColor = System.Drawing.SystemColors.Control;
	this.rightPanel.Appearance.Options.UseBackColor = true;
	this.rightPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
	this.rightPanel.Controls.Add(this.rightMultiPane);
	this.rightPanel.Dock = System.Windows.Forms.DockStyle.Right;
	this.rightPanel.DockPadding.Right = 4;
	this.rightPanel.DockPadding.Top = 4;
	this.rightPanel.Location = new System.Drawing.Point(347, 1);
	this.rightPanel.Name = "panelControl3";
	this.rightPanel.Size = new System.Drawing.Size(312, 294);
	this.rightPanel.TabIndex = 3;
	this.rightPanel.TabStop = true;
	this.rightPanel.Text = "panelControl3";
	// 
	// multiPane2
	// 
	this.rightMultiPane.Appearance.BackColor = System.Drawing.SystemColors.Control;
	this.rightMultiPane.Appearance.Options.UseBackColor = true;
	this.rightMultiPane.Controls.Add(this.rightFilesPage);
	this.rightMultiPane.Controls.Add(this.rightScriptPage);
	this.rightMultiPane.Controls.Add(this.rightSnapshotPage);
	this.rightMultiPane.Controls.Add(this.rightBackupPage);
	this.rightMultiPane.Controls.Add(this.rightDatabasePage);
	this.rightMultiPane.Dock = System.Windows.Forms.DockStyle.Fill;
	this.rightMultiPane.Location = new System.Drawing.Point(0, 4);
	this.rightMultiPane.Name = "multiPane2";
	this.rightMultiPane.Pages.AddRange(new ZalriLio.SQLTools.UI.MultiPanePage[] {
		this.rightDatabasePage,
		this.rightBackupPage,
		this.rightSnapshotPage,
		this.rightScriptPage,
		this.rightFilesPage});
	this.rightMultiPane.Size = new System.Drawing.Size(308, 290);
	this.rightMultiPane.TabIndex = 5;
	// 
	// multiPanePage10
	// 
	this.rightFilesPage.Controls.Add(this.rightFilesFolders);
	this.rightFilesPage.Dock = System.Windows.Forms.DockStyle.Fill;
	this.rightFilesPage.Location = new System.Drawing.Point(0, 0);
	this.rightFilesPage.Name = "multiPanePage10";
	this.rightFilesPage.Size = new System.Drawing.Size(308, 290);
	this.rightFilesPage.TabIndex = 7;
	this.rightFilesPage.UserData = null;
	// 
	// selectFilesFolders2
	// 
	this.rightFilesFolders.Dock = System.Windows.Forms.DockStyle.Fill;
	this.rightFilesFolders.Filter = null;
	this.rightFilesFolders.Location = new System.Drawing.Point(0, 0);
	this.rightFilesFolders.Name = "selectFilesFolders2";
	this.rightFilesFolders.Size = new System.Drawing.Size(308, 290);
	this.rightFilesFolders.SupportFiles = true;
	this.rightFilesFolders.SupportFolders = true;
	this.rightFilesFolders.TabIndex = 0;
	// 
	// multiPanePage8
	// 
	this.rightScriptPage.BackColor = System.Drawing.SystemColors.Control;
	this.rightScriptPage.Controls.Add(this.rightScriptLabel);
	this.rightScriptPage.Dock = System.Windows.Forms.DockStyle.Fill;
	this.rightScriptPage.Location = new System.Drawing.Point(0, 0);
	this.rightScriptPage.Name = "multiPanePage8";
	this.rightScriptPage.Size = new System.Drawing.Size(308, 290);
	this.rightScriptPage.TabIndex = 3;
	this.rightScriptPage.UserData = null;
	// 
	// label6
	// 
	this.rightScriptLabel.Location = new System.Drawing.Point(40, 136);
	this.rightScriptLabel.Name = "label6";
	this.rightScriptLabel.Size = new System.Drawing.Size(208, 23);
	this.rightScriptLabel.TabIndex = 1;
	this.rightScriptLabel.Text = "label6.Text";
	// 
	// multiPanePage7
	// 
	this.rightSnapshotPage.Controls.Add(this.rightSnapshotFileControl);
	this.rightSnapshotPage.Dock = System.Windows.Forms.DockStyle.Fill;
	this.rightSnapshotPage.Location = new System.Drawing.Point(0, 0);
	this.rightSnapshotPage.Name = "multiPanePage7";
	this.rightSnapshotPage.Size = new System.Drawing.Size(308, 290);
	this.rightSnapshotPage.TabIndex = 2;
	this.rightSnapshotPage.UserData = null;
	// 
	// m_scriptFromFileControl2
	// 
	this.rightSnapshotFileControl.Dock = System.Windows.Forms.DockStyle.Fill;
	this.rightSnapshotFileControl.LoadScriptFile("");
	this.rightSnapshotFileControl.SetFilter("All Files|*.*");
	this.rightSnapshotFileControl.Location = new System.Drawing.Point(0, 0);
	this.rightSnapshotFileControl.Name = "m_scriptFromFileControl2";
	this.rightSnapshotFileControl.Size = new System.Drawing.Size(308, 290);
	this.rightSnapshotFileControl.TabIndex = 0;
	// 
	// multiPanePage6
	// 
	this.rightBackupPage.Controls.Add(this.rightBackupLabel);
	this.rightBackupPage.Dock = System.Windows.Forms.DockStyle.Fill;
	this.rightBackupPage.Location = new System.Drawing.Point(0, 0);
	this.rightBackupPage.Name = "multiPanePage6";
	this.rightBackupPage.Size = new System.Drawing.Size(308, 290);
	this.rightBackupPage.TabIndex = 1;
	this.rightBackupPage.UserData = null;
	// 
	// label5
	// 
	this.rightBackupLabel.Location = new System.Drawing.Point(32, 192);
	this.rightBackupLabel.Name = "label5";
	this.rightBackupLabel.Size = new System.Drawing.Size(232, 23);
	this.rightBackupLabel.TabIndex = 1;
	this.rightBackupLabel.Text = "label5.Text";
	// 
	// multiPanePage5
	// 
	this.rightDatabasePage.Controls.Add(this.rightConnectionControl);
	this.rightDatabasePage.Dock = System.Windows.Forms.DockStyle.Fill;
	this.rightDatabasePage.Location = new System.Drawing.Point(0, 0);
	this.rightDatabasePage.Name = "multiPanePage5";
	this.rightDatabasePage.Size = new System.Drawing.Size(308, 290);
	this.rightDatabasePage.TabIndex = 6;
	this.rightDatabasePage.UserData = null;
	// 
	// m_selectDatabaseControl2
	// 
	this.rightConnectionControl.AllowSelectDatabase = true;
	this.rightConnectionControl.Dock = System.Windows.Forms.DockStyle.Fill;
	this.rightConnectionControl.Location = new System.Drawing.Point(0, 0);
	this.rightConnectionControl.Name = "m_selectDatabaseControl2";
	this.rightConnectionControl.Size = new System.Drawing.Size(308, 290);
	this.rightConnectionControl.TabIndex = 6;
	// 
	// panelControl4
	// 
	this.leftPanel.Appearance.BackColor = System.Drawing.SystemColors.Control;
	this.leftPanel.Appearance.Options.UseBackColor = true;
	this.leftPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
	this.leftPanel.Controls.Add(this.leftMultiPane);
	this.leftPanel.Dock = System.Windows.Forms.DockStyle.Left;
	this.leftPanel.DockPadding.Left = 2;
	this.leftPanel.DockPadding.Top = 4;
	this.leftPanel.Location = new System.Drawing.Point(1, 1);
	this.leftPanel.Name = "panelControl4";
	this.leftPanel.Size = new System.Drawing.Size(311, 294);
	this.leftPanel.TabIndex = 2;
	this.leftPanel.TabStop = true;
	this.leftPanel.Text = "panelControl4";
	// 
	// multiPane1
	// 
	this.leftMultiPane.Controls.Add(this.leftFilesPage);
	this.leftMultiPane.Controls.Add(this.leftScriptPage);
	this.leftMultiPane.Controls.Add(this.leftSnapshotPage);
	this.leftMultiPane.Controls.Add(this.leftBackupPage);
	this.leftMultiPane.Controls.Add(this.leftDatabasePage);
	this.leftMultiPane.Dock = System.Windows.Forms.DockStyle.Fill;
	this.leftMultiPane.Location = new System.Drawing.Point(2, 4);
	this.leftMultiPane.Name = "multiPane1";
	this.leftMultiPane.Pages.AddRange(new ZalriLio.SQLTools.UI.MultiPanePage[] {
		this.leftDatabasePage,
		this.leftBackupPage,
		this.leftSnapshotPage,
		this.leftScriptPage,
		this.leftFilesPage});
	this.leftMultiPane.Size = new System.Drawing.Size(309, 290);
	this.leftMultiPane.TabIndex = 2;
	// 
	// multiPanePage9
	// 
	this.leftFilesPage.Controls.Add(this.leftFilesFolders);
	this.leftFilesPage.Dock = System.Windows.Forms.DockStyle.Fill;
	this.leftFilesPage.Location = new System.Drawing.Point(0, 0);
	this.leftFilesPage.Name = "multiPanePage9";
	this.leftFilesPage.Size = new System.Drawing.Size(309, 290);
	this.leftFilesPage.TabIndex = 9;
	this.leftFilesPage.UserData = null;
	// 
	// selectFilesFolders1
	// 
	this.leftFilesFolders.Dock = System.Windows.Forms.DockStyle.Fill;
	this.leftFilesFolders.Filter = null;
	this.leftFilesFolders.Location = new System.Drawing.Point(0, 0);
	this.leftFilesFolders.Name = "selectFilesFolders1";
	this.leftFilesFolders.Size = new System.Drawing.Size(309, 290);
	this.leftFilesFolders.SupportFiles = true;
	this.leftFilesFolders.SupportFolders = true;
	this.leftFilesFolders.TabIndex = 0;
	// 
	// multiPanePage4
	// 
	this.leftScriptPage.BackColor = System.Drawing.SystemColors.Control;
	this.leftScriptPage.Controls.Add(this.leftScriptLabel);
	this.leftScriptPage.Dock = System.Windows.Forms.DockStyle.Fill;
	this.leftScriptPage.DockPadding.Left = 4;
	this.leftScriptPage.Location = new System.Drawing.Point(0, 0);
	this.leftScriptPage.Name = "multiPanePage4";
	this.leftScriptPage.Size = new System.Drawing.Size(309, 290);
	this.leftScriptPage.TabIndex = 8;
	this.leftScriptPage.UserData = null;
	// 
	// multiPanePage3
	// 
	this.leftSnapshotPage.Controls.Add(this.leftSnapshotFileControl);
	this.leftSnapshotPage.Dock = System.Windows.Forms.DockStyle.Fill;
	this.leftSnapshotPage.Location = new System.Drawing.Point(0, 0);
	this.leftSnapshotPage.Name = "multiPanePage3";
	this.leftSnapshotPage.Size = new System.Drawing.Size(309, 290);
	this.leftSnapshotPage.TabIndex = 2;
	this.leftSnapshotPage.UserData = null;
	// 
	// multiPanePage2
	// 
	this.leftBackupPage.Controls.Add(this.leftBackupLabel);
	this.leftBackupPage.Dock = System.Windows.Forms.DockStyle.Fill;
	this.leftBackupPage.Location = new System.Drawing.Point(0, 0);
	this.leftBackupPage.Name = "multiPanePage2";
	this.leftBackupPage.Size = new System.Drawing.Size(309, 290);
	this.leftBackupPage.TabIndex = 1;
	this.leftBackupPage.UserData = null;
	// 
	// multiPanePage1
	// 
	this.leftDatabasePage.Controls.Add(this.leftConnectionControl);
	this.leftDatabasePage.Dock = System.Windows.Forms.DockStyle.Fill;
	this.leftDatabasePage.Location = new System.Drawing.Point(0, 0);
	this.leftDatabasePage.Name = "multiPanePage1";
	this.leftDatabasePage.Size = new System.Drawing.Size(309, 290);
	this.leftDatabasePage.TabIndex = 2;
	this.leftDatabasePage.UserData = null;
	// 
	// m_GradientPanel
	// 
	this.gradientPanel.Appearance.BackColor = System.Drawing.Color.White;
	this.gradientPanel.Appearance.BackColor2 = System.Drawing.Color.FromArgb(((System.Byte)(193)), ((System.Byte)(213)), ((System.Byte)(248)));
	this.gradientPanel.Appearance.Options.UseBackColor = true;
	this.gradientPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
	this.gradientPanel.Controls.Add(this.compareLabel);
	this.gradientPanel.Controls.Add(this.leftComboPanel);
	this.gradientPanel.Controls.Add(this.rightComboPanel);
	this.gradientPanel.Controls.Add(this.sourcesCaptionLabel);
	this.gradientPanel.Dock = System.Windows.Forms.DockStyle.Fill;
	this.gradientPanel.DockPadding.Bottom = 4;
	this.gradientPanel.DockPadding.Top = 4;
	this.gradientPanel.Location = new System.Drawing.Point(0, 2);
	this.gradientPanel.Name = "m_GradientPanel";
	this.gradientPanel.Size = new System.Drawing.Size(660, 68);
	this.gradientPanel.TabIndex = 1;
	this.gradientPanel.Text = "panelControl1";
	// 
	// label8
	// 
	this.compareLabel.BackColor = System.Drawing.Color.Transparent;
	this.compareLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold);
	this.compareLabel.Location = new System.Drawing.Point(272, 32);
	this.compareLabel.Name = "label8";
	this.compareLabel.Size = new System.Drawing.Size(112, 24);
	this.compareLabel.TabIndex = 4;
	this.compareLabel.Text = "label8.Text";
	this.compareLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
	// 
	// panelControl5
	// 
	this.leftComboPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
	this.leftComboPanel.Appearance.Options.UseBackColor = true;
	this.leftComboPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
	this.leftComboPanel.Controls.Add(this.leftSourceCombo);
	this.leftComboPanel.Dock = System.Windows.Forms.DockStyle.Left;
	this.leftComboPanel.Location = new System.Drawing.Point(1, 24);
	this.leftComboPanel.Name = "panelControl5";
	this.leftComboPanel.Size = new System.Drawing.Size(322, 39);
	this.leftComboPanel.TabIndex = 0;
	this.leftComboPanel.TabStop = true;
	this.leftComboPanel.Text = "panelControl5";
	// 
	// panelControl6
	// 
	this.rightComboPanel.Appearance.BackColor = System.Drawing.Color.Transparent;
	this.rightComboPanel.Appearance.Options.UseBackColor = true;
	this.rightComboPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
	this.rightComboPanel.Controls.Add(this.rightSourceCombo);
	this.rightComboPanel.Dock = System.Windows.Forms.DockStyle.Right;
	this.rightComboPanel.Location = new System.Drawing.Point(337, 24);
	this.rightComboPanel.Name = "panelControl6";
	this.rightComboPanel.Size = new System.Drawing.Size(322, 39);
	this.rightComboPanel.TabIndex = 2;
	this.rightComboPanel.TabStop = true;
	this.rightComboPanel.Text = "panelControl6";
	// 
	// comboBox2
	// 
	this.rightSourceCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
	this.rightSourceCombo.Location = new System.Drawing.Point(75, 8);
	this.rightSourceCombo.Name = "comboBox2";
	this.rightSourceCombo.Size = new System.Drawing.Size(182, 21);
	this.rightSourceCombo.TabIndex = 4;
	this.rightSourceCombo.SelectedIndexChanged += new System.EventHandler(this.OnRightSourceChanged);
	// 
	// label7
	// 
	this.sourcesCaptionLabel.BackColor = System.Drawing.Color.Transparent;
	this.sourcesCaptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
	this.sourcesCaptionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
	this.sourcesCaptionLabel.Location = new System.Drawing.Point(1, 5);
	this.sourcesCaptionLabel.Name = "label7";
	this.sourcesCaptionLabel.Size = new System.Drawing.Size(658, 19);
	this.sourcesCaptionLabel.TabIndex = 3;
	this.sourcesCaptionLabel.Text = "ProjectConfiguration.label7.Text";
	// 
	// panelControl7
	// 
	this.headerPanel.Appearance.BackColor = System.Drawing.Color.White;
	this.headerPanel.Appearance.Options.UseBackColor = true;
	this.headerPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.Simple;
	this.headerPanel.Controls.Add(this.descriptionLabel);
	this.headerPanel.Controls.Add(this.titleLabel);
	this.headerPanel.Controls.Add(this.headerPicture);
	this.headerPanel.Dock = System.Windows.Forms.DockStyle.Top;
	this.headerPanel.DockPadding.All = 4;
	this.headerPanel.Location = new System.Drawing.Point(0, 0);
	this.headerPanel.Name = "panelControl7";
	this.headerPanel.Size = new System.Drawing.Size(660, 48);
	this.headerPanel.TabIndex = 2;
	this.headerPanel.Text = "panelControl7";
	// 
	// label4
	// 
	this.descriptionLabel.BackColor = System.Drawing.Color.Transparent;
	this.descriptionLabel.Dock = System.Windows.Forms.DockStyle.Top;
	this.descriptionLabel.Font = new System.Drawing.Font("Tahoma", 8.25F);
	this.descriptionLabel.Location = new System.Drawing.Point(5, 19);
	this.descriptionLabel.Name = "label4";
	this.descriptionLabel.Size = new System.Drawing.Size(602, 14);
	this.descriptionLabel.TabIndex = 1;
	this.descriptionLabel.Text = "ProjectConfiguration.label4.Text";
	// 
	// label1
	// 
	this.titleLabel.BackColor = System.Drawing.Color.Transparent;
	this.titleLabel.Dock = System.Windows.Forms.DockStyle.Top;
	this.titleLabel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
	this.titleLabel.Location = new System.Drawing.Point(5, 5);
	this.titleLabel.Name = "label1";
	this.titleLabel.Size = new System.Drawing.Size(602, 14);
	this.titleLabel.TabIndex = 0;
	this.titleLabel.Text = "ProjectConfiguration.label1.Text";
	// 
	// pictureBox1
	// 
	this.headerPicture.Dock = System.Windows.Forms.DockStyle.Right;
	this.headerPicture.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
	this.headerPicture.Location = new System.Drawing.Point(607, 5);
	this.headerPicture.Name = "pictureBox1";
	this.headerPicture.Size = new System.Drawing.Size(48, 38);
	this.headerPicture.TabIndex = 2;
	this.headerPicture.TabStop = false;
	// 
	// panelControl8
	// 
	this.gradientHostPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
	this.gradientHostPanel.Controls.Add(this.gradientPanel);
	this.gradientHostPanel.Dock = System.Windows.Forms.DockStyle.Top;
	this.gradientHostPanel.DockPadding.Bottom = 2;
	this.gradientHostPanel.DockPadding.Top = 2;
	this.gradientHostPanel.Location = new System.Drawing.Point(0, 48);
	this.gradientHostPanel.Name = "panelControl8";
	this.gradientHostPanel.Size = new System.Drawing.Size(660, 72);
	this.gradientHostPanel.TabIndex = 3;
	this.gradientHostPanel.Text = "panelControl8";
	// 
	// ProjectConfiguration
	// 
	this.Controls.Add(this.sourcesPanel);
	this.Controls.Add(this.gradientHostPanel);
	this.Controls.Add(this.headerPanel);
	this.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
	this.Name = "ProjectConfiguration";
	this.Size = new System.Drawing.Size(660, 416);
	((System.ComponentModel.ISupportInitialize)(this.sourcesPanel)).EndInit();
	this.sourcesPanel.ResumeLayout(false);
	((System.ComponentModel.ISupportInitialize)(this.linesPanel)).EndInit();
	this.linesPanel.ResumeLayout(false);
	((System.ComponentModel.ISupportInitialize)(this.rightPanel)).EndInit();
	this.rightPanel.ResumeLayout(false);
	this.rightMultiPane.ResumeLayout(false);
	this.rightFilesPage.ResumeLayout(false);
	this.rightScriptPage.ResumeLayout(false);
	this.rightSnapshotPage.ResumeLayout(false);
	this.rightBackupPage.ResumeLayout(false);
	this.rightDatabasePage.ResumeLayout(false);
	((System.ComponentModel.ISupportInitialize)(this.leftPanel)).EndInit();
	this.leftPanel.ResumeLayout(false);
	this.leftMultiPane.ResumeLayout(false);
	this.leftFilesPage.ResumeLayout(false);
	this.leftScriptPage.ResumeLayout(false);
	this.leftSnapshotPage.ResumeLayout(false);
	this.leftBackupPage.ResumeLayout(false);
	this.leftDatabasePage.ResumeLayout(false);
	((System.ComponentModel.ISupportInitialize)(this.gradientPanel)).EndInit();
	this.gradientPanel.ResumeLayout(false);
	((System.ComponentModel.ISupportInitialize)(this.leftComboPanel)).EndInit();
	this.leftComboPanel.ResumeLayout(false);
	((System.ComponentModel.ISupportInitialize)(this.rightComboPanel)).EndInit();
	this.rightComboPanel.ResumeLayout(false);
	((System.ComponentModel.ISupportInitialize)(this.headerPanel)).EndInit();
	this.headerPanel.ResumeLayout(false);
	((System.ComponentModel.ISupportInitialize)(this.gradientHostPanel)).EndInit();
	this.gradientHostPanel.ResumeLayout(false);
	this.ResumeLayout(false);

}
#endregion

/// <summary>
/// Writes the chosen file into the clone at once: DataSource1 is replaced by a new snapshot source
/// whatever the left combo shows. Any exception, including one from a project or factory not yet
/// set, ends in an error message instead of propagating.
/// </summary>
private void OnLeftSnapshotFileChanged(object sender, System.EventArgs e)
{
	try
	{
		string fileName = this.leftSnapshotFileControl.GetScriptFileName();
		project.Clone.DataSource1 = dataSourceFactory.CreateDataSource(DataSourceType.Snapshot);
		((ISnapshotSource)project.Clone.DataSource1).FileName = fileName;
	}
	catch (System.Exception ex)
	{
		UiHelper.ShowError(string.Format(Resources.GetString("Error.UnableOpenSnapshot"), ex.Message));
	}
}

/// <summary>
/// Same as the left handler, but for DataSource2 and the right snapshot control.
/// </summary>
private void OnRightSnapshotFileChanged(object sender, System.EventArgs e)
{
	try
	{
		string fileName = this.rightSnapshotFileControl.GetScriptFileName();
		project.Clone.DataSource2 = dataSourceFactory.CreateDataSource(DataSourceType.Snapshot);
		((ISnapshotSource)project.Clone.DataSource2).FileName = fileName;
	}
	catch (System.Exception ex)
	{
		UiHelper.ShowError(string.Format(Resources.GetString("Error.UnableOpenSnapshot"), ex.Message));
	}
}

/// <summary>
/// Finds the first entry whose comboIndex equals the left selection. A selection of -1 matches
/// none, and nothing changes. LoadProject calls this with null arguments; neither is read.
/// </summary>
private void OnLeftSourceChanged(object sender, System.EventArgs e)
{
	foreach(DataSourceEntry server in dataSourceEntries)
	{
		if(leftSourceCombo.SelectedIndex == server.comboIndex)
		{
			this.leftConnectionControl.AllowSelectDatabase = (server.sourceType == DataSourceType.Database);
			// An empty or null server name clears the connection control. This check also runs for
			// the right control whenever the left selection changes.
			if(this.leftConnectionControl.ServerName == null || this.leftConnectionControl.ServerName.Length < 1)
				this.leftConnectionControl.ClearConnection();
			if(rightConnectionControl.ServerName == null || rightConnectionControl.ServerName.Length < 1)
				rightConnectionControl.ClearConnection();
			this.leftMultiPane.SelectedIndex = server.multiPaneId;
			return;
		}
	}
}

/// <summary>
/// Same lookup as the left handler, but it clears no connection.
/// </summary>
private void OnRightSourceChanged(object sender, System.EventArgs e)
{
	foreach(DataSourceEntry server in dataSourceEntries)
	{
		if(rightSourceCombo.SelectedIndex == server.comboIndex)
		{
			rightConnectionControl.AllowSelectDatabase = (server.sourceType == DataSourceType.Database);
			rightMultiPane.SelectedIndex = server.multiPaneId;
			return;
		}
	}
}

/// <summary>
/// Clean up any resources being used.
/// </summary>
protected override void Dispose( bool disposing )
{
	if( disposing )
	{
		if(components != null)
		{
			components.Dispose();
		}
	}
	base.Dispose( disposing );
}

/// <summary>
/// Compares against GetComboIndex, so a type the factory does not support (666) is never reported
/// as selected.
/// </summary>
private bool IsLeftSourceSelected(DataSourceType type)
{
	return (leftSourceCombo.SelectedIndex == this.GetComboIndex(type));
}

private bool IsRightSourceSelected(DataSourceType type)
{
	return (rightSourceCombo.SelectedIndex == this.GetComboIndex(type));
}

internal void FocusLeftSource()
{
	// Selects this control first so focus can move into the nested connection control.
	Select();
	leftConnectionControl.Select();
	leftConnectionControl.Focus();
}

/// <summary>
/// Returns a new source of the first supported type in table order: Database, Server, Backup,
/// Snapshot, Script, FilesOrFolders. For example, a factory supporting only Snapshot and Script
/// yields a Snapshot source. Returns null when nothing is supported, and LoadProject then fails on
/// the source's Type.
/// </summary>
protected internal IDataSource CreateDefaultDataSource()
{
	foreach(DataSourceEntry filter in dataSourceEntries)
	{	
		if(dataSourceFactory.SupportDataSource(filter.sourceType))
			return dataSourceFactory.CreateDataSource(filter.sourceType);
	}
	return null;
}

/// <summary>
/// Assigns each entry's comboIndex and adds the item strings to both combos in the same order, so
/// one index means the same type on both sides. Example: a factory that supports Database, Snapshot
/// and Script gives Database 0, Snapshot 1, Script 2, and 666 to Server, Backup and FilesOrFolders.
/// </summary>
private void FillSourceCombos()
{
	System.Collections.ArrayList resourceList = new System.Collections.ArrayList();
	System.Collections.ArrayList serverTypeList = new System.Collections.ArrayList();
	foreach(DataSourceEntry server in dataSourceEntries)
	{
		// have we already seen an instance of this filter?
		bool found = false;
		foreach(DataSourceEntry other in serverTypeList)
		{
			if(other.multiPaneId == server.multiPaneId)
			{
				server.comboIndex = other.comboIndex;
				found = true;
				break;
			}
		}
		if(!found)
		{
			if(dataSourceFactory.SupportDataSource(server.sourceType))
			{
				// The current list count is the position this string will take in the combos.
				server.comboIndex = resourceList.Count;
				resourceList.Add(Resources.GetString(server.resourceName));	
			}
			else
			{
				// ignore this filter
				server.comboIndex = 666;
			}
		}
	}

	// add the items to both combo boxes together
	foreach(string resourceString in resourceList)
	{
		// Items are appended, not replaced.
		this.leftSourceCombo.Items.Add(resourceString);
		this.rightSourceCombo.Items.Add(resourceString);
	}
}

/// <summary>
/// Returns the comboIndex of the first entry with this type, or 666 when no entry has it.
/// </summary>
private int GetComboIndex(DataSourceType type)
{
	foreach(DataSourceEntry entry in dataSourceEntries)
	{
		if (entry.sourceType == type)
			return entry.comboIndex;
	}
	return 666;
}

/// <summary>
/// returns the index of the multipane page to display for a type of data source
/// </summary>
/// <param name="type"></param>
/// <returns></returns>
private int GetMultiPaneIndex(DataSourceType type)
{
	// Returns the page index stored for the type, or -1 when the table has no such type.
	foreach(DataSourceEntry entry in dataSourceEntries)
	{
		if (entry.sourceType == type)
			return entry.multiPaneId;
	}
	return -1;
}

/// <summary>
/// Fills a missing source with CreateDefaultDataSource before building the combos. Each branch sets
/// the combo selection, which may raise the selection handler, and copies the stored settings into
/// that side's page.
/// </summary>
public void LoadProject(IProject project)
{
	// set the project
	this.project = project;

	// show the first project (create it if it's null)
	IDataSource dataSource = project.Clone.DataSource1;
	if(dataSource == null)
	{
		project.Clone.DataSource1 = CreateDefaultDataSource();
		dataSource = project.Clone.DataSource1;
	}

	FillSourceCombos();

	// Only the cast that matches dataSource.Type is used in each branch below; the others may be
	// null.
	IServerSource serverSource = dataSource as IServerSource;
	IDatabaseSource databaseSource = dataSource as IDatabaseSource;
	ISnapshotSource snapshotSource = dataSource as ISnapshotSource;
	IFileSystemSource filesOrFoldersSource = dataSource as IFileSystemSource;
	if(dataSource.Type == DataSourceType.Server)
	{
		// show the combobox
		this.leftSourceCombo.SelectedIndex = this.GetComboIndex(DataSourceType.Server);
		// set the properties of the select db control
		this.leftConnectionControl.SetConnection(serverSource.ServerName,serverSource.UserName,serverSource.Password,serverSource.IntegratedSecurity);
	}
	else if (dataSource.Type == DataSourceType.Database)
	{
		// show the combobox	
		this.leftSourceCombo.SelectedIndex = this.GetComboIndex(DataSourceType.Database);

		// set the properties of the select db control
		this.leftConnectionControl.ApplyConnection(databaseSource.ServerName,databaseSource.DatabaseName,databaseSource.UserName,databaseSource.Password,databaseSource.IntegratedSecurity);
	}
	else if (dataSource.Type == DataSourceType.Snapshot)
	{
		// show the combobox	
		this.leftSourceCombo.SelectedIndex = this.GetComboIndex(DataSourceType.Snapshot);
		
        // set the path of the snapshot
		this.leftSnapshotFileControl.LoadScriptFile(snapshotSource.FileName);
	}
	else if (dataSource.Type == DataSourceType.Backup)
	{
		// show the combobox	
		this.leftSourceCombo.SelectedIndex = this.GetComboIndex(DataSourceType.Backup);
	}
	else if (dataSource.Type == DataSourceType.Script)
	{
		// show the combobox	
		this.leftSourceCombo.SelectedIndex = this.GetComboIndex(DataSourceType.Script);
	}
	else if (dataSource.Type == DataSourceType.FilesOrFolders)
	{
        // show the combobox	
		this.leftSourceCombo.SelectedIndex = this.GetComboIndex(DataSourceType.FilesOrFolders);

		// add the strings
		foreach (string path in filesOrFoldersSource.Paths)
		{
			// Each stored path becomes an entry of the left files and folders list.
			this.leftFilesFolders.Items.Add(path);
		}
	}
	else
	{
		UiHelper.ShowError(string.Format(Resources.GetString("Error.BadProjectType"), dataSource.ToString()));
	}

	// show the second project, create it if it's null
	IDataSource dataSource2 = project.Clone.DataSource2;
	if(dataSource2 == null)
	{
		project.Clone.DataSource2 = CreateDefaultDataSource();
		dataSource2 = project.Clone.DataSource2;
	}

	// and do the same with the combo below
	serverSource = dataSource2 as IServerSource;
	databaseSource = dataSource2 as IDatabaseSource;
	snapshotSource = dataSource2 as ISnapshotSource;
	filesOrFoldersSource = dataSource2 as IFileSystemSource;
	if(dataSource2.Type == DataSourceType.Server)
	{
		// show the combobox
		this.rightSourceCombo.SelectedIndex = this.GetComboIndex(DataSourceType.Server);
		// set the properties of the select db control
		this.rightConnectionControl.SetConnection(serverSource.ServerName,serverSource.UserName,serverSource.Password,serverSource.IntegratedSecurity);
	}
	else if (dataSource2.Type == DataSourceType.Database)
	{
		// show the combobox	
		this.rightSourceCombo.SelectedIndex = this.GetComboIndex(DataSourceType.Database);

		// set the properties of the select db control
		this.rightConnectionControl.ApplyConnection(databaseSource.ServerName,databaseSource.DatabaseName,databaseSource.UserName,databaseSource.Password,databaseSource.IntegratedSecurity);
	}
	else if (dataSource2.Type == DataSourceType.Snapshot)
	{
		// show the combobox	
		this.rightSourceCombo.SelectedIndex = this.GetComboIndex(DataSourceType.Snapshot);
		
		// set the path of the snapshot
		this.rightSnapshotFileControl.LoadScriptFile(snapshotSource.FileName);
	}
	else if (dataSource2.Type == DataSourceType.Backup)
	{
		// show the combobox	
		this.rightSourceCombo.SelectedIndex = this.GetComboIndex(DataSourceType.Backup);
	}
	else if (dataSource2.Type == DataSourceType.Script)
	{
		// show the combobox	
		this.rightSourceCombo.SelectedIndex = this.GetComboIndex(DataSourceType.Script);
	}
	else if (dataSource2.Type == DataSourceType.FilesOrFolders)
	{
		// show the combobox	
		this.rightSourceCombo.SelectedIndex = this.GetComboIndex(DataSourceType.FilesOrFolders);

		// add the strings
		foreach (string path in filesOrFoldersSource.Paths)
		{
			this.rightFilesFolders.Items.Add(path);
		}
	}
	else
	{
		System.Windows.Forms.MessageBox.Show(string.Format(Resources.GetString("Error.BadProjectType"), dataSource2.ToString()));
	}
	
	// Applies page and database-selection state for the final selections again, whether or not
	// setting SelectedIndex above already did it through SelectedIndexChanged.
	OnLeftSourceChanged(null, null);
	OnRightSourceChanged(null, null);

	// A project that does not implement ISynchronizationDirection is shown as From1To2.
	ISynchronizationDirection direction = project as ISynchronizationDirection;
	ProjectSynchronizationDirection syncDir = ProjectSynchronizationDirection.From1To2;
	if(direction!=null)
		syncDir = direction.SynchronizationDirection;

	switch (syncDir)
	{
			// the useless default just pleases the compiler
		default:
		// The default label shares this section, so any other value gets the white-to-blue
		// gradient of From1To2.
		case ProjectSynchronizationDirection.From1To2:
			gradientPanel.Appearance.BackColor = Visuals.ProjectWhite;
			gradientPanel.Appearance.BackColor2 = Visuals.ProjectBlue;
			break;
		case ProjectSynchronizationDirection.From2To1:
			// From2To1 reverses the look: green on the left fading to white.
			this.gradientPanel.Appearance.BackColor = Visuals.ProjectGreen;
			this.gradientPanel.Appearance.BackColor2 = Visuals.ProjectWhite;
			break;
	}
}

/// <summary>
/// errorString is a resource key. The method always returns false, so validation can write return
/// ShowValidationError(...).
/// </summary>
internal bool ShowValidationError(string errorString)
{
	string messageString = Resources.GetString(errorString);
	string captionString = Resources.GetString("ValidationError.Caption");
	System.Windows.Forms.MessageBox.Show(messageString, captionString, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
	return false;
}

internal bool ShowFormattedValidationError(string e, string file)
{
	// The resource string must hold a {0} placeholder, which receives the file name.
	string messageString = string.Format(Resources.GetString(e), file);
	string captionString = Resources.GetString("ValidationError.Caption");
	System.Windows.Forms.MessageBox.Show(messageString, captionString, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
	return false;
}

/// <summary>
/// Checks run in a fixed order and stop at the first failure, so the user sees one message at a
/// time: server names, then logins, then snapshot files, then file lists. Example: left on Snapshot
/// with an empty file name shows Error.Snapshot1 and returns false. Connection states are read for
/// both sides but only count when that side selects Database or Server.
/// </summary>
internal bool ValidateSources()
{
	ZalriLio.SQLTools.UI.ValidState state1 = this.leftConnectionControl.State;
	ZalriLio.SQLTools.UI.ValidState state2 = rightConnectionControl.State;

	// if we're using an external db and the server is not valid, error
	if(state1 == ZalriLio.SQLTools.UI.ValidState.InvalidServerName)
	{
		// With an invalid server name on a side that selects neither Database nor Server, no
		// message is shown and checking goes on.
		if (this.IsLeftSourceSelected(DataSourceType.Database))
			return this.ShowValidationError("Error.NeedServerAndDatabase");
		else if (this.IsLeftSourceSelected(DataSourceType.Server))
			return this.ShowValidationError("Error.NeedServer");
	}

	// if we're using an external db and the server is not valid, error
	if(state2 == ZalriLio.SQLTools.UI.ValidState.InvalidServerName)
	{
		if (this.IsRightSourceSelected(DataSourceType.Database))
			return this.ShowValidationError("Error.NeedServerAndDatabase");
		else if (this.IsRightSourceSelected(DataSourceType.Server))
			return this.ShowValidationError("Error.NeedServer");
	}

	// if we're using an external server and the login fails, error
	if(this.IsLeftSourceSelected(DataSourceType.Database) || this.IsLeftSourceSelected(DataSourceType.Server))
	{
		// the login is invalid
		if(state1 == ZalriLio.SQLTools.UI.ValidState.InvalidUsernamePassword)
			return this.ShowValidationError("Error.Login1");
	}

	// if we're using an external server and the login fails, error
	if(this.IsRightSourceSelected(DataSourceType.Database) || this.IsRightSourceSelected(DataSourceType.Server))
	{
		// the login is invalid
		if(state2 == ZalriLio.SQLTools.UI.ValidState.InvalidUsernamePassword)
			return this.ShowValidationError("Error.Login2");
	}

	// if we're using a snapshot, but no file name is
	// entered then there is a problem
	if(this.IsLeftSourceSelected(DataSourceType.Snapshot))
	{
		// do we have a snapshot with a valid name?
		if((this.leftSnapshotFileControl.GetScriptFileName() == string.Empty))
			return this.ShowValidationError("Error.Snapshot1");
		// Runs only after the empty-name check, so the file name in the message is never empty.
		if (!System.IO.File.Exists(this.leftSnapshotFileControl.GetScriptFileName()))
			return this.ShowFormattedValidationError("Error.SnapshotMissing", this.leftSnapshotFileControl.GetScriptFileName());
	}

	// if we're using a snapshot, but no file name is
	// entered then there is a problem
	if(this.IsRightSourceSelected(DataSourceType.Snapshot))
	{
		// do we have a snapshot with a valid name?
		if((this.rightSnapshotFileControl.GetScriptFileName() == string.Empty))
			return this.ShowValidationError("Error.Snapshot2");
		if (!System.IO.File.Exists(this.rightSnapshotFileControl.GetScriptFileName()))
			return this.ShowFormattedValidationError("Error.SnapshotMissing", this.rightSnapshotFileControl.GetScriptFileName());
	}

	// if we're using files or folders, at least one must be entered
	if(this.IsLeftSourceSelected(DataSourceType.FilesOrFolders))
	{
		// have we entered some stuff
		if(leftFilesFolders.Items.Count < 1)
			return this.ShowValidationError("Error.FilesOrFolders1");
	}

	// if we're using files or folders, at least one must be entered
	if(this.IsRightSourceSelected(DataSourceType.FilesOrFolders))
	{
		// have we entered some stuff
		if(rightFilesFolders.Items.Count < 1)
			return this.ShowValidationError("Error.FilesOrFolders2");
	}

    return true;
}

/// <summary>
/// Replaces each side's source with a new instance from the factory, built from the current
/// controls. A selection that matches no branch, such as -1, leaves that side's source as it was.
/// Backup and Script sources get no settings from their pages.
/// </summary>
public void SaveSourcesToProject()
{
	// setup the data sources
	if(this.leftSourceCombo.SelectedIndex == this.GetComboIndex(DataSourceType.Server))
	{
		// create data source
		project.Clone.DataSource1 = dataSourceFactory.CreateDataSource(DataSourceType.Server);
		// Copies server, login and, for Database, database name from the left connection control.
		this.CopyConnection(project.Clone.DataSource1,leftConnectionControl);
	}
	else if (leftSourceCombo.SelectedIndex == this.GetComboIndex(DataSourceType.Database))
	{
		// create data source
		project.Clone.DataSource1 = dataSourceFactory.CreateDataSource(DataSourceType.Database);
		this.CopyConnection(project.Clone.DataSource1,leftConnectionControl);
	}
	else if (leftSourceCombo.SelectedIndex == this.GetComboIndex(DataSourceType.Backup))
	{
		// create data source
		project.Clone.DataSource1 = dataSourceFactory.CreateDataSource(DataSourceType.Backup);
	}
	else if (leftSourceCombo.SelectedIndex == this.GetComboIndex(DataSourceType.Snapshot))
	{
		// create data source
		project.Clone.DataSource1 = dataSourceFactory.CreateDataSource(DataSourceType.Snapshot);
		((ISnapshotSource)project.Clone.DataSource1).FileName = this.leftSnapshotFileControl.GetScriptFileName();
	}
	else if (leftSourceCombo.SelectedIndex == this.GetComboIndex(DataSourceType.Script))
	{
		// create data source
		project.Clone.DataSource1 = dataSourceFactory.CreateDataSource(DataSourceType.Script);
	}
	else if (leftSourceCombo.SelectedIndex == this.GetComboIndex(DataSourceType.FilesOrFolders))
	{
		// create data source
		IFileSystemSource filesOrFoldersSource
			= (IFileSystemSource) dataSourceFactory.CreateDataSource(DataSourceType.FilesOrFolders);
		// The source is stored before its Paths are filled; the paths are added through the same
		// reference.
		project.Clone.DataSource1 = filesOrFoldersSource;

		// add data
		foreach(string data in leftFilesFolders.Items)
		{
			filesOrFoldersSource.Paths.Add(data);
		}
	}

	// setup the data sources
	if(rightSourceCombo.SelectedIndex == this.GetComboIndex(DataSourceType.Server))
	{
		// create data source
    	project.Clone.DataSource2 = dataSourceFactory.CreateDataSource(DataSourceType.Server);
		this.CopyConnection(project.Clone.DataSource2,rightConnectionControl);
	}
	else if (rightSourceCombo.SelectedIndex == this.GetComboIndex(DataSourceType.Database))
	{
		// create data source
    	project.Clone.DataSource2 = dataSourceFactory.CreateDataSource(DataSourceType.Database);
	    this.CopyConnection(project.Clone.DataSource2,rightConnectionControl);
	}
	else if (rightSourceCombo.SelectedIndex == this.GetComboIndex(DataSourceType.Backup))
	{
		// create data source
	    project.Clone.DataSource2 = dataSourceFactory.CreateDataSource(DataSourceType.Backup);	
	}
	else if (rightSourceCombo.SelectedIndex == this.GetComboIndex(DataSourceType.Snapshot))
	{
		// create data source
		project.Clone.DataSource2 = dataSourceFactory.CreateDataSource(DataSourceType.Snapshot);
		((ISnapshotSource)project.Clone.DataSource2).FileName = this.rightSnapshotFileControl.GetScriptFileName();
	}
	else if (rightSourceCombo.SelectedIndex == this.GetComboIndex(DataSourceType.Script))
	{
		// create data source
		project.Clone.DataSource2 = dataSourceFactory.CreateDataSource(DataSourceType.Script);
	}
	else if (rightSourceCombo.SelectedIndex == this.GetComboIndex(DataSourceType.FilesOrFolders))
	{
		// create data source
		IFileSystemSource filesOrFoldersSource
			= (IFileSystemSource) dataSourceFactory.CreateDataSource(DataSourceType.FilesOrFolders);
		project.Clone.DataSource2 = filesOrFoldersSource;

		// add data
		foreach (string data in rightFilesFolders.Items)
		{
			filesOrFoldersSource.Paths.Add(data);
		}
	}
}

/// <summary>
/// Order matters: validate, write the sources into the clone, then call SynchronizeClone. When
/// validation fails, a message has already been shown, and neither SaveSourcesToProject nor
/// SynchronizeClone runs.
/// </summary>
public bool TrySaveProject()
{	
	// validate configuration, return false if it fails
	if(this.ValidateSources()==false)
	{
		return false;
	}

	// populate the project
	this.SaveSourcesToProject();

	// Synchronize the clone clone up from the project
	project.SynchronizeClone();

	return true;
}

/// <summary>
/// Writes the control's server, integrated-security flag, user name and password into the source.
/// DatabaseName is set only when the source is also an IDatabaseSource. A source that is not an
/// IServerSource raises ArgumentException.
/// </summary>
private void CopyConnection(IDataSource dataSource, SqlConnectionSelectControl selectDB)
{
	IServerSource serverSource = dataSource as IServerSource;
	IDatabaseSource databaseSource = dataSource as IDatabaseSource;
	if(serverSource != null)
	{
		serverSource.ServerName = selectDB.ServerName;
		serverSource.IntegratedSecurity = selectDB.UseIntegratedSecurity;
		serverSource.UserName = selectDB.UserName;
		serverSource.Password = selectDB.Password;
		if(databaseSource != null)
		{
			databaseSource.DatabaseName = selectDB.DatabaseName;
		}
	}
	else
	{
		throw new System.ArgumentException();
	}
}

    /// <summary>
    /// Passes a request from either snapshot control on to this control's handlers, with this
    /// control as sender and the same event arguments, so the handlers fill e.
    /// </summary>
    private void OnGetScriptInfo(object sender, GetScriptInfoEventArgs e)
    {
        if (getScriptInfo != null)
            getScriptInfo(this, e);
    }
}
