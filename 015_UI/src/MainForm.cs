using System;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using DevExpress.XtraBars.Docking;
using ZalriLio.SQLTools.UI.MyComparisonProjects;

/// <summary>
/// The main window: a menu and a tool bar over ComparisonApp's operations, the package list and the
/// filters in dock panels beside the package view, and a status bar.
/// </summary>
internal class MainForm : Form
{
	private MenuStrip menu = new MenuStrip();
	private ToolStrip toolBar = new ToolStrip();
	private StatusStrip statusBar = new StatusStrip();
	private ToolStripStatusLabel statusLabel = new ToolStripStatusLabel();
	private DockManager dockManager = new DockManager();
	private CaptionedDockPanel packagesPanel = new CaptionedDockPanel();
	private CaptionedDockPanel filtersPanel = new CaptionedDockPanel();
	private PackageListArea packageListArea = new PackageListArea();
	private FilterListControl filterList = new FilterListControl();
	private PackageView packageView = new PackageView();
	private ResourceManager resources = ComparisonApp.CreateResourceManager("MainForm");
	private ToolStripItem[] projectItems;
	private ToolStripMenuItem filtersItem;
	private ToolStripMenuItem snapshotItem;

	public MainForm()
	{
		Text = ComparisonApp.GetApplicationName();
		Size = new Size(1024, 720);
		StartPosition = FormStartPosition.CenterScreen;
		Icon = ComparisonApp.GetIcons().GetApplicationIcon();

		ToolStripMenuItem file = Menu("Menu.File",
			Item("Menu.File.New", Keys.Control | Keys.N, new EventHandler(OnNewProject)),
			Item("Menu.File.Open", Keys.Control | Keys.O, new EventHandler(OnOpenProject)),
			Item("Menu.File.Save", Keys.Control | Keys.S, new EventHandler(OnSaveProject)),
			Item("Menu.File.Edit", Keys.None, new EventHandler(OnEditProject)),
			new ToolStripSeparator(),
			Item("Menu.File.Exit", Keys.Alt | Keys.F4, new EventHandler(OnExit)));
		ToolStripMenuItem compare = Menu("Menu.Comparison",
			Item("Menu.Comparison.Compare", Keys.F5, new EventHandler(OnCompare)),
			Item("Menu.Comparison.RecompareAll", Keys.Shift | Keys.F5, new EventHandler(OnRecompareAll)),
			Item("Menu.Comparison.Reset", Keys.None, new EventHandler(OnReset)));
		snapshotItem = Item("Menu.Tools.Snapshot", Keys.None, new EventHandler(OnSnapshot));
		filtersItem = Item("Menu.Tools.Filters", Keys.Control | Keys.F, new EventHandler(OnFilters));
		ToolStripMenuItem tools = Menu("Menu.Tools",
			snapshotItem,
			Item("Menu.Tools.Report", Keys.Control | Keys.R, new EventHandler(OnReport)),
			Item("Menu.Tools.Print", Keys.Control | Keys.P, new EventHandler(OnPrint)),
			Item("Menu.Tools.PageSetup", Keys.None, new EventHandler(OnPageSetup)),
			new ToolStripSeparator(),
			filtersItem,
			Item("Menu.Tools.Options", Keys.None, new EventHandler(OnOptions)),
			Item("Menu.Tools.EngineOptions", Keys.None, new EventHandler(OnEngineOptions)));
		ToolStripMenuItem help = Menu("Menu.Help",
			Item("Menu.Help.Contents", Keys.F1, new EventHandler(OnHelp)),
			Item("Menu.Help.Updates", Keys.None, new EventHandler(OnCheckForUpdates)),
			new ToolStripSeparator(),
			Item("Menu.Help.About", Keys.None, new EventHandler(OnAbout)));
		menu.Items.AddRange(new ToolStripItem[] { file, compare, tools, help });

		ThemeResources theme = ComparisonApp.GetThemeResources();
		toolBar.Items.AddRange(new ToolStripItem[] {
			Button("Menu.File.New", theme.ProjectImage, new EventHandler(OnNewProject)),
			Button("Menu.File.Open", theme.FolderOpenImage, new EventHandler(OnOpenProject)),
			Button("Menu.File.Save", theme.DocumentImage, new EventHandler(OnSaveProject)),
			new ToolStripSeparator(),
			Button("Menu.Comparison.Compare", theme.ArrowLeftRightImage, new EventHandler(OnCompare)),
			Button("Menu.Comparison.RecompareAll", theme.RefreshImage, new EventHandler(OnRecompareAll)),
			Button("Menu.Comparison.Reset", theme.StopComparingImage, new EventHandler(OnReset)),
			new ToolStripSeparator(),
			Button("Menu.Tools.Filters", theme.FilterImage, new EventHandler(OnFilters)) });
		projectItems = new ToolStripItem[] { file.DropDownItems[2], file.DropDownItems[3], compare, tools.DropDownItems[1], tools.DropDownItems[2], toolBar.Items[2], toolBar.Items[4], toolBar.Items[5], toolBar.Items[6] };

		statusBar.Items.Add(statusLabel);

		packagesPanel.Text = resources.GetString("Panel.Packages");
		packagesPanel.Dock = DockingStyle.Left;
		packagesPanel.Width = 380;
		packageListArea.Dock = DockStyle.Fill;
		packagesPanel.Controls.Add(packageListArea);
		filtersPanel.Text = resources.GetString("Panel.Filters");
		filtersPanel.Dock = DockingStyle.Right;
		filtersPanel.Width = 380;
		filtersPanel.Visible = false;
		filterList.Dock = DockStyle.Fill;
		filtersPanel.Controls.Add(filterList);
		packageView.Dock = DockStyle.Fill;

		Controls.Add(packageView);
		Controls.Add(filtersPanel);
		Controls.Add(packagesPanel);
		Controls.Add(toolBar);
		Controls.Add(menu);
		Controls.Add(statusBar);
		MainMenuStrip = menu;
		dockManager.Form = this;
		dockManager.RootPanels.AddRange(new DockPanel[] { packagesPanel, filtersPanel });

		ComparisonApp.AddCurrentProjectChanged(new EventHandler(OnStateChanged));
		ComparisonApp.AddDataChanged(new EventHandler(OnStateChanged));
		ComparisonApp.AddComparisonCompleted(new EventHandler(OnComparisonCompleted));
		UpdateState();
	}

	private ToolStripMenuItem Menu(string key, params ToolStripItem[] items)
	{
		ToolStripMenuItem m = new ToolStripMenuItem(resources.GetString(key));
		m.DropDownItems.AddRange(items);
		return m;
	}

	private ToolStripMenuItem Item(string key, Keys keys, EventHandler click)
	{
		ToolStripMenuItem item = new ToolStripMenuItem(resources.GetString(key), null, click);
		item.ShortcutKeys = keys;
		return item;
	}

	private ToolStripButton Button(string key, Image image, EventHandler click)
	{
		ToolStripButton button = new ToolStripButton(resources.GetString(key), image, click);
		button.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
		return button;
	}

	/// <summary>
	/// The trial is checked first; a project given on the command line is opened once the window is.
	/// </summary>
	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		ApplyWindowSettings();
		if (!ComparisonApp.EnsureLicensed(this))
		{
			Close();
			return;
		}
		if (ComparisonApp.GetCurrentProject() != null)
		{
			ComparisonApp.OpenProject(ComparisonApp.GetCurrentProject());
		}
	}

	/// <summary>
	/// The window comes back where and as large as it was when it last closed; the first run keeps
	/// the defaults.
	/// </summary>
	public void ApplyWindowSettings()
	{
		MainFormSettings settings = ComparisonApp.GetSettings();
		try
		{
			Bounds = new Rectangle(settings.MainFormLocation, settings.MainFormSize);
			StartPosition = FormStartPosition.Manual;
			WindowState = settings.MainFormWindowState;
		}
		catch (SettingsNotLoadedException)
		{
		}
	}

	/// <summary>
	/// Keeps the window's place, size and state for the next run (Main saves them).
	/// </summary>
	public void KeepWindowSettings()
	{
		MainFormSettings settings = ComparisonApp.GetSettings();
		Rectangle bounds = WindowState == FormWindowState.Normal ? Bounds : RestoreBounds;
		settings.MainFormLocation = bounds.Location;
		settings.MainFormSize = bounds.Size;
		settings.MainFormWindowState = WindowState;
	}

	protected override void OnFormClosing(FormClosingEventArgs e)
	{
		KeepWindowSettings();
		base.OnFormClosing(e);
	}

	/// <summary>
	/// Shows the project in the title bar.
	/// </summary>
	public void ShowProject(ComparisonProject project)
	{
		Text = project == null ? ComparisonApp.GetApplicationName()
			: string.Format(resources.GetString("Title.Project"), ComparisonApp.GetApplicationName(), Path.GetFileNameWithoutExtension(project.FileName), project.LeftDisplayName, project.RightDisplayName);
		UpdateState();
	}

	public void SetStatus(string text)
	{
		statusLabel.Text = text;
	}

	private void UpdateState()
	{
		ComparisonProject project = ComparisonApp.GetCurrentProject();
		foreach (ToolStripItem item in projectItems)
		{
			item.Enabled = project != null;
		}
		snapshotItem.Enabled = project != null && (project.LeftSource.IsServer || project.RightSource.IsServer);
	}

	private void OnStateChanged(object sender, EventArgs e)
	{
		UpdateState();
		ComparisonProject project = ComparisonApp.GetCurrentProject();
		if (project == null)
		{
			ShowProject(null);
		}
		PackageBindingList result = ComparisonApp.GetCurrentResult();
		if (result != null)
		{
			SetStatus(string.Format(resources.GetString(ComparisonApp.IsComparisonDone() ? "Status.Comparing" : "Status.Packages"), result.Count));
		}
	}

	private void OnComparisonCompleted(object sender, EventArgs e)
	{
		PackageBindingList result = ComparisonApp.GetCurrentResult();
		SetStatus(string.Format(resources.GetString("Status.Compared"), result == null ? 0 : result.Count));
	}

	/// <summary>
	/// Runs an operation with the wait cursor; a failure is shown.
	/// </summary>
	private void Run(MethodInvoker operation)
	{
		ComparisonApp.SetWaitCursor(true);
		try
		{
			operation();
		}
		catch (Exception x)
		{
			ComparisonApp.ShowError(x.Message);
		}
		finally
		{
			ComparisonApp.SetWaitCursor(false);
		}
	}

	private void OnNewProject(object sender, EventArgs e)
	{
		EditProject(new ComparisonProject(), true);
	}

	private void OnEditProject(object sender, EventArgs e)
	{
		if (ComparisonApp.GetCurrentProject() != null)
		{
			EditProject(ComparisonApp.GetCurrentProject(), false);
		}
	}

	/// <summary>
	/// The project dialog; Save keeps the project, Compare Now also compares it.
	/// </summary>
	private void EditProject(ComparisonProject project, bool isNew)
	{
		ProjectConfigurationForm form = new ProjectConfigurationForm(project, ComparisonApp.GetDataSourceFactory());
		DialogResult result = form.ShowDialog(this);
		if (result == DialogResult.Yes || result == DialogResult.OK)
		{
			project = (ComparisonProject)form.GetProject();
			Run(delegate
			{
				project.SaveToNewFile();
				if (isNew)
				{
					ComparisonApp.GetProjects().Add(project);
				}
				ComparisonApp.OpenProject(project);
			});
			if (result == DialogResult.OK)
			{
				OnCompare(this, EventArgs.Empty);
			}
		}
		form.Dispose();
	}

	private void OnOpenProject(object sender, EventArgs e)
	{
		OpenFileDialog dialog = new OpenFileDialog();
		dialog.Filter = string.Format(resources.GetString("ProjectFileFilter"), ((ComparisonProjectFactory)ComparisonApp.GetProjectFactory()).FileExtension);
		if (dialog.ShowDialog(this) == DialogResult.OK)
		{
			OpenProjectFile(dialog.FileName);
		}
		dialog.Dispose();
	}

	public void OpenProjectFile(string fileName)
	{
		Run(delegate
		{
			((ComparisonProjectFactory)ComparisonApp.GetProjectFactory()).OpenProject(fileName, (ComparisonDataSourceFactory)ComparisonApp.GetDataSourceFactory(), ComparisonApp.GetProjects());
			ComparisonApp.OpenProject(ComparisonApp.GetCurrentProject());
		});
	}

	private void OnSaveProject(object sender, EventArgs e)
	{
		ComparisonProject project = ComparisonApp.GetCurrentProject();
		if (project != null)
		{
			Run(delegate
			{
				project.CaptureFilterXml();
				project.SaveToNewFile();
				SetStatus(string.Format(resources.GetString("Status.Saved"), project.FileName));
			});
		}
	}

	/// <summary>
	/// Reads both sources' packages, lists the pairs and compares them in the background.
	/// </summary>
	public void OnCompare(object sender, EventArgs e)
	{
		if (ComparisonApp.GetCurrentProject() == null)
		{
			return;
		}
		Run(delegate
		{
			ComparisonApp.CompareSelectedPackages();
			ComparisonApp.RunComparison();
			ComparisonApp.ApplyComparisonResult();
			ComparisonApp.StartComparison();
		});
	}

	public void OnRecompareAll(object sender, EventArgs e)
	{
		if (ComparisonApp.GetCurrentResult() != null)
		{
			Run(delegate { ComparisonApp.RecompareAll(); });
		}
	}

	/// <summary>
	/// Drops the comparison and its results; the project stays open.
	/// </summary>
	public void OnReset(object sender, EventArgs e)
	{
		if (ComparisonApp.GetCurrentProject() != null)
		{
			Run(delegate { ComparisonApp.ReloadCurrentProject(); });
			SetStatus(string.Empty);
		}
	}

	private void OnSnapshot(object sender, EventArgs e)
	{
		ComparisonProject project = ComparisonApp.GetCurrentProject();
		DataSource source = project.LeftSource.IsServer ? project.LeftSource : project.RightSource;
		SaveFileDialog dialog = new SaveFileDialog();
		dialog.Filter = DataSource.SnapshotFileFilter;
		dialog.FileName = DataSource.SnapshotFileName(source.ToFileNameString());
		if (dialog.ShowDialog(this) == DialogResult.OK)
		{
			ComparisonApp.ShowDialogFor(source, dialog.FileName);
		}
		dialog.Dispose();
	}

	private void OnReport(object sender, EventArgs e)
	{
		GenerateReportForm form = new GenerateReportForm();
		if (form.ShowDialog(this) == DialogResult.OK)
		{
			form.GenerateReport(this);
		}
		form.Dispose();
	}

	/// <summary>
	/// Prints the selected pair's comparison, or the package list when no pair is selected.
	/// </summary>
	private void OnPrint(object sender, EventArgs e)
	{
		if (ComparisonApp.GetSelectedResult() != null)
		{
			DocumentPrinter.PrintComparison(ComparisonApp.GetLeftPackage(), ComparisonApp.GetRightPackage(), ComparisonApp.GetLeftVersion(), ComparisonApp.GetRightVersion(), ComparisonApp.GetSelectedResult(), new PrintSettings(), this);
		}
		else if (ComparisonApp.GetCurrentResult() != null)
		{
			DocumentPrinter.PrintPackage(ComparisonApp.GetCurrentResult(), new PrintSettings(), this);
		}
	}

	private void OnPageSetup(object sender, EventArgs e)
	{
		DocumentPrinter.ShowPageSetup(this);
	}

	private void OnFilters(object sender, EventArgs e)
	{
		filtersPanel.Visible = !filtersPanel.Visible;
		filtersItem.Checked = filtersPanel.Visible;
	}

	private void OnOptions(object sender, EventArgs e)
	{
		ComparisonApp.ShowOptions(this);
	}

	private void OnEngineOptions(object sender, EventArgs e)
	{
		ComparisonApp.ShowEngineOptions(this);
	}

	private void OnHelp(object sender, EventArgs e)
	{
		ComparisonApp.ShowHelp(this);
	}

	private void OnCheckForUpdates(object sender, EventArgs e)
	{
		ComparisonApp.CheckForUpdates();
	}

	private void OnAbout(object sender, EventArgs e)
	{
		MessageBox.Show(this, string.Format("{0}\n{1}\n{2}", ComparisonApp.GetApplicationName(), ComparisonApp.GetVersionText(), ComparisonApp.GetCopyright()), ComparisonApp.GetApplicationName());
	}

	private void OnExit(object sender, EventArgs e)
	{
		Close();
	}

	public PackageListArea GetPackageListArea() { return packageListArea; }
	public PackageView GetPackageView() { return packageView; }
	public FilterListControl GetFilterList() { return filterList; }
}
