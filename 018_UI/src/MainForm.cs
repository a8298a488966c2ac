using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLCompare.UI;

/// <summary>
/// SQL Compare's main window: the two databases to compare (live or snapshot), the results grid,
/// the side-by-side SQL of the selected object, and the menu and tool bar that compare, report,
/// print and show the About box. Its size, place and tool bar are kept between runs.
/// </summary>
internal class MainForm : Form
{
	private const string WindowKey = CompareSession.RegistryKey + "\\Window";

	private MainMenu mainMenu;
	private MenuItem showToolBarItem;
	private ToolBar toolBar;
	private ToolBarButton compareButton;
	private ToolBarButton reportButton;
	private ToolBarButton printButton;
	private ToolBarButton selectAllButton;
	private ToolBarButton selectNoneButton;
	private Panel connectionPanel;
	private SelectDatabaseControl database1Control;
	private SelectDatabaseControl database2Control;
	private ScriptFromFileControl snapshot1Control;
	private ScriptFromFileControl snapshot2Control;
	private ComparisonGrid comparisonGrid;
	private Splitter splitter;
	private ComparisonView comparisonView;
	private StatusBar statusBar;
	private bool compareOnLoad;

	public MainForm()
	{
		this.mainMenu = new MainMenu();
		MenuItem fileMenu = this.mainMenu.MenuItems.Add("&File");
		fileMenu.MenuItems.Add("&Open project...", new EventHandler(this.openProjectItem_Click));
		fileMenu.MenuItems.Add("&Save project...", new EventHandler(this.saveProjectItem_Click));
		fileMenu.MenuItems.Add("Save snapshot of database &1...", new EventHandler(this.saveSnapshotItem_Click)).Tag = 1;
		fileMenu.MenuItems.Add("Save snapshot of database &2...", new EventHandler(this.saveSnapshotItem_Click)).Tag = 2;
		fileMenu.MenuItems.Add("-");
		fileMenu.MenuItems.Add("Print pre&view...", new EventHandler(this.printPreviewItem_Click));
		fileMenu.MenuItems.Add("&Print...", new EventHandler(this.printItem_Click));
		fileMenu.MenuItems.Add("-");
		fileMenu.MenuItems.Add("E&xit", new EventHandler(this.exitItem_Click));
		MenuItem editMenu = this.mainMenu.MenuItems.Add("&Edit");
		editMenu.MenuItems.Add(new MenuItem(ResourceStrings.Get(RESOURCES.MENU_COPY), new EventHandler(this.copyItem_Click), Shortcut.CtrlC));
		editMenu.MenuItems.Add(new MenuItem(ResourceStrings.Get(RESOURCES.MENU_SELECT_ALL), new EventHandler(this.selectAllItem_Click), Shortcut.CtrlA));
		editMenu.MenuItems.Add("Select &none", new EventHandler(this.selectNoneItem_Click));
		MenuItem viewMenu = this.mainMenu.MenuItems.Add("&View");
		foreach (DifferenceType differenceType in Enum.GetValues(typeof(DifferenceType)))
		{
			AddShowItem(viewMenu, UiHelper.GetDifferenceTypeLabel(differenceType), differenceType);
		}
		MenuItem objectTypesMenu = viewMenu.MenuItems.Add("&Object types");
		foreach (ObjectType objectType in Enum.GetValues(typeof(ObjectType)))
		{
			if (objectType >= ObjectType.Database) break;
			AddShowItem(objectTypesMenu, UiHelper.GetObjectTypeDisplayName(objectType), objectType);
		}
		viewMenu.MenuItems.Add("-");
		this.showToolBarItem = viewMenu.MenuItems.Add("&Tool bar", new EventHandler(this.showToolBarItem_Click));
		this.showToolBarItem.Checked = true;
		MenuItem actionsMenu = this.mainMenu.MenuItems.Add("&Actions");
		actionsMenu.MenuItems.Add(new MenuItem("&Compare", new EventHandler(this.compareItem_Click), Shortcut.F5));
		actionsMenu.MenuItems.Add("&Report...", new EventHandler(this.reportItem_Click));
		actionsMenu.MenuItems.Add("-");
		AddOptionItem(actionsMenu, RESOURCES.OPTIONS_IGNOREWHITESPACE_CAPTION, Options.IgnoreWhiteSpace);
		AddOptionItem(actionsMenu, RESOURCES.OPTIONS_CASESENSITIVEOBJECTDEFINITION_CAPTION, Options.CaseSensitiveObjectDefinition);
		MenuItem helpMenu = this.mainMenu.MenuItems.Add("&Help");
		helpMenu.MenuItems.Add("&About SQL Compare", new EventHandler(this.aboutItem_Click));

		this.toolBar = new ToolBar();
		this.compareButton = new ToolBarButton("Compare");
		this.reportButton = new ToolBarButton("Report");
		this.printButton = new ToolBarButton("Print");
		this.selectAllButton = new ToolBarButton("Select all");
		this.selectNoneButton = new ToolBarButton("Select none");
		this.toolBar.Buttons.AddRange(new ToolBarButton[] { this.compareButton, this.reportButton, this.printButton, this.selectAllButton, this.selectNoneButton });
		this.toolBar.Appearance = ToolBarAppearance.Flat;
		this.toolBar.TextAlign = ToolBarTextAlign.Right;
		this.toolBar.ButtonClick += new ToolBarButtonClickEventHandler(this.toolBar_ButtonClick);

		this.connectionPanel = new Panel();
		this.connectionPanel.Dock = DockStyle.Top;
		this.connectionPanel.Height = 280;
		this.database1Control = new SelectDatabaseControl();
		this.database2Control = new SelectDatabaseControl();
		this.snapshot1Control = new ScriptFromFileControl();
		this.snapshot2Control = new ScriptFromFileControl();
		this.connectionPanel.Controls.Add(CreateSideBox("Database 1", 8, this.database1Control, this.snapshot1Control));
		this.connectionPanel.Controls.Add(CreateSideBox("Database 2", 348, this.database2Control, this.snapshot2Control));

		this.comparisonGrid = new ComparisonGrid();
		this.comparisonGrid.Dock = DockStyle.Top;
		this.comparisonGrid.Height = 180;
		this.splitter = new Splitter();
		this.splitter.Dock = DockStyle.Top;
		this.comparisonView = new ComparisonView();
		this.comparisonView.Dock = DockStyle.Fill;
		this.statusBar = new StatusBar();

		this.ClientSize = new Size(1000, 800);
		this.Controls.Add(this.comparisonView);
		this.Controls.Add(this.splitter);
		this.Controls.Add(this.comparisonGrid);
		this.Controls.Add(this.connectionPanel);
		this.Controls.Add(this.toolBar);
		this.Controls.Add(this.statusBar);
		this.Menu = this.mainMenu;
		this.StartPosition = FormStartPosition.Manual;
		this.Text = CompareSession.Licence.Activated ? ProductInfo.ProductName : ProductInfo.TrialTitle;
		this.statusBar.Text = CompareSession.Licence.Activated ? string.Empty : GetTrialText(CompareSession.Licence.DaysLeftInTrial);
		ApplyWindowSettings(WindowSettings.Load(WindowKey));
		LoadProject(CompareSession.Instance.Project);
	}

	private static GroupBox CreateSideBox(string caption, int left, SelectDatabaseControl databaseControl, ScriptFromFileControl snapshotControl)
	{
		GroupBox box = new GroupBox();
		box.Text = caption;
		box.Location = new Point(left, 4);
		box.Size = new Size(330, 270);
		databaseControl.Location = new Point(10, 18);
		snapshotControl.Location = new Point(10, 210);
		box.Controls.Add(databaseControl);
		box.Controls.Add(snapshotControl);
		return box;
	}

	private static string GetTrialText(int daysLeft)
	{
		return daysLeft == 1 ? ResourceStrings.Get(RESOURCES.TRIAL_ONE_DAY) : ResourceStrings.Get(RESOURCES.TRIAL_SOME_DAYS, daysLeft);
	}

	private void AddShowItem(MenuItem parent, string text, object type)
	{
		MenuItem item = parent.MenuItems.Add(text, new EventHandler(this.showItem_Click));
		item.Tag = type;
		item.Checked = type is ObjectType ? CompareSession.Instance.IsShown((ObjectType)type) : CompareSession.Instance.IsShown((DifferenceType)type);
	}

	private void AddOptionItem(MenuItem parent, RESOURCES caption, Options option)
	{
		MenuItem item = parent.MenuItems.Add(ResourceStrings.Get(caption), new EventHandler(this.optionItem_Click));
		item.Tag = option;
		item.Checked = (CompareSession.CurrentOptions & option) != 0;
	}

	/// <summary>
	/// Opens a project file: its two sides fill the window, and LoadComparisons compares them.
	/// </summary>
	public void AddComparisonsFromFile(string fileName)
	{
		Project project = Project.LoadFromDisk(fileName);
		CompareSession.Instance.Project = project;
		LoadProject(project);
		this.compareOnLoad = true;
	}

	/// <summary>
	/// Shows the session's comparison, comparing first when a project file was opened.
	/// </summary>
	public void LoadComparisons(CompareSession session)
	{
		if (this.compareOnLoad)
		{
			this.compareOnLoad = false;
			Compare();
		}
		else if (session.Differences != null)
		{
			this.comparisonGrid.LoadDifferences(session.Differences);
		}
	}

	private void LoadProject(Project project)
	{
		this.database1Control.LoadConnectionProperties(project.ConnectionProperties1);
		this.database2Control.LoadConnectionProperties(project.ConnectionProperties2);
		this.snapshot1Control.UseScriptedDatabase = project.Database1FileName.Length > 0;
		this.snapshot1Control.FileName = project.Database1FileName;
		this.snapshot2Control.UseScriptedDatabase = project.Database2FileName.Length > 0;
		this.snapshot2Control.FileName = project.Database2FileName;
	}

	/// <summary>
	/// The project as the window shows it: a side is a snapshot when its box is ticked.
	/// </summary>
	public Project GetProject()
	{
		Project project = CompareSession.Instance.Project;
		project.ConnectionProperties1 = GetConnectionProperties(this.database1Control);
		project.ConnectionProperties2 = GetConnectionProperties(this.database2Control);
		project.Database1FileName = this.snapshot1Control.UseScriptedDatabase ? this.snapshot1Control.FileName : string.Empty;
		project.Database2FileName = this.snapshot2Control.UseScriptedDatabase ? this.snapshot2Control.FileName : string.Empty;
		return project;
	}

	private static ConnectionProperties GetConnectionProperties(SelectDatabaseControl control)
	{
		ConnectionProperties properties = new ConnectionProperties();
		properties.ServerName = control.ServerName;
		properties.DatabaseName = control.DatabaseName;
		properties.IntegratedSecurity = control.UseIntegratedSecurity;
		properties.UserName = control.UserName;
		properties.Password = control.Password;
		return properties;
	}

	/// <summary>
	/// Compares the two sides behind the progress dialogs and lists the result.
	/// </summary>
	public DialogResult Compare()
	{
		ComparisonRunner runner = new ComparisonRunner(UiHelper.CloneProject(GetProject()));
		DialogResult result = runner.Run();
		if (result == DialogResult.OK)
		{
			CompareSession.Instance.Result = runner.Result;
			this.comparisonGrid.ResetSort();
			this.comparisonGrid.LoadDifferences(CompareSession.Instance.Differences);
			UiHelper.ShowComparisonResult();
		}
		return result;
	}

	/// <summary>
	/// Shows the object's SQL in both databases side by side.
	/// </summary>
	public void ShowDifference(Difference difference)
	{
		if (difference == null)
		{
			return;
		}
		Work work = new Work();
		this.comparisonView.ShowComparison(work.ScriptObject(difference.ObjectIn1, CompareSession.CurrentOptions),
			work.ScriptObject(difference.ObjectIn2, CompareSession.CurrentOptions));
	}

	public void ShowReport()
	{
		if (CompareSession.Instance.Differences == null)
		{
			return;
		}
		ExportReportWizard wizard = new ExportReportWizard();
		wizard.LoadDifferences();
		if (wizard.ShowDialog(this) == DialogResult.OK)
		{
			wizard.OpenReport();
		}
		wizard.Dispose();
	}

	/// <summary>
	/// A document that prints the shown differences through ResultsPrinter.
	/// </summary>
	public PrintDocument CreatePrintDocument()
	{
		ResultsPrinter printer = new ResultsPrinter();
		PrintDocument document = new PrintDocument();
		document.DocumentName = ProductInfo.ReportTitle;
		document.PrintPage += delegate(object sender, PrintPageEventArgs e) { printer.PrintPage(e); };
		return document;
	}

	/// <summary>
	/// The pages ResultsPrinter prints, drawn on bitmaps of a letter-sized page at 100 dots per
	/// inch, so that they can be previewed without a printer.
	/// </summary>
	public Bitmap[] DrawPages()
	{
		ResultsPrinter printer = new ResultsPrinter();
		Rectangle page = new Rectangle(0, 0, 850, 1100);
		ArrayList pages = new ArrayList();
		PrintPageEventArgs e;
		do
		{
			Bitmap bitmap = new Bitmap(page.Width, page.Height);
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				graphics.Clear(Color.White);
				e = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 650, 900), page, null);
				printer.PrintPage(e);
			}
			pages.Add(bitmap);
		}
		while (e.HasMorePages);
		return (Bitmap[])pages.ToArray(typeof(Bitmap));
	}

	private void Print(bool preview)
	{
		if (CompareSession.Instance.Differences == null)
		{
			return;
		}
		try
		{
			if (preview)
			{
				Form dialog = new Form();
				dialog.Text = ProductInfo.ReportTitle;
				dialog.AutoScroll = true;
				dialog.ClientSize = new Size(880, 700);
				int top = 10;
				foreach (Bitmap bitmap in DrawPages())
				{
					PictureBox picture = new PictureBox();
					picture.Image = bitmap;
					picture.SetBounds(10, top, bitmap.Width, bitmap.Height);
					dialog.Controls.Add(picture);
					top += bitmap.Height + 10;
				}
				dialog.ShowDialog(this);
				dialog.Dispose();
			}
			else
			{
				PrintDocument document = CreatePrintDocument();
				PrintDialog dialog = new PrintDialog();
				dialog.Document = document;
				if (dialog.ShowDialog(this) == DialogResult.OK)
				{
					document.Print();
				}
				dialog.Dispose();
			}
		}
		catch (Exception exception)
		{
			UiHelper.ShowError(ResourceStrings.Get(preview ? RESOURCES.PRINT_PREVIEW_FAILED : RESOURCES.PRINT_ERROR, exception.Message));
		}
	}

	private void ApplyWindowSettings(WindowSettings settings)
	{
		if (settings.WindowSize != Size.Empty)
		{
			this.Location = settings.WindowLocation;
			this.Size = settings.WindowSize;
		}
		else
		{
			this.StartPosition = FormStartPosition.WindowsDefaultLocation;
		}
		this.WindowState = settings.WindowState == FormWindowState.Minimized ? FormWindowState.Normal : settings.WindowState;
		this.toolBar.Visible = settings.ObjectToolbar.Visible;
		this.showToolBarItem.Checked = this.toolBar.Visible;
	}

	private WindowSettings GetWindowSettings()
	{
		WindowSettings settings = new WindowSettings();
		Rectangle bounds = this.WindowState == FormWindowState.Normal ? this.Bounds : this.RestoreBounds;
		settings.WindowLocation = bounds.Location;
		settings.WindowSize = bounds.Size;
		settings.WindowState = this.WindowState;
		settings.ObjectToolbar.Visible = this.toolBar.Visible;
		return settings;
	}

	protected override void OnClosed(EventArgs e)
	{
		GetWindowSettings().Save(WindowKey);
		CompareSession.Instance.Save();
		base.OnClosed(e);
	}

	private void toolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
	{
		if (e.Button == this.compareButton)
		{
			Compare();
		}
		else if (e.Button == this.reportButton)
		{
			ShowReport();
		}
		else if (e.Button == this.printButton)
		{
			Print(false);
		}
		else if (e.Button == this.selectAllButton)
		{
			this.comparisonGrid.CheckAll();
		}
		else if (e.Button == this.selectNoneButton)
		{
			this.comparisonGrid.UncheckAll();
		}
	}

	private void openProjectItem_Click(object sender, EventArgs e)
	{
		OpenFileDialog dialog = new OpenFileDialog();
		dialog.Filter = ResourceStrings.Get(RESOURCES.PROJECT_FILENAMES);
		if (dialog.ShowDialog(this) == DialogResult.OK)
		{
			try
			{
				AddComparisonsFromFile(dialog.FileName);
				LoadComparisons(CompareSession.Instance);
			}
			catch (Exception exception)
			{
				UiHelper.ShowError(ResourceStrings.Get(RESOURCES.OPEN_ERROR, exception.Message));
			}
		}
		dialog.Dispose();
	}

	private void saveProjectItem_Click(object sender, EventArgs e)
	{
		SaveFileDialog dialog = new SaveFileDialog();
		dialog.Filter = ResourceStrings.Get(RESOURCES.PROJECT_FILENAMES);
		dialog.FileName = CompareSession.Instance.Project.FileName;
		if (dialog.ShowDialog(this) == DialogResult.OK)
		{
			try
			{
				GetProject().SaveToDisk(dialog.FileName);
			}
			catch (Exception exception)
			{
				UiHelper.ShowError(ResourceStrings.Get(RESOURCES.SAVE_ERROR, exception.Message));
			}
		}
		dialog.Dispose();
	}

	private void saveSnapshotItem_Click(object sender, EventArgs e)
	{
		if (CompareSession.Instance.Differences == null)
		{
			return;
		}
		SaveFileDialog dialog = new SaveFileDialog();
		dialog.Filter = ResourceStrings.Get(RESOURCES.SNAPSHOT_FILESPEC);
		if (dialog.ShowDialog(this) == DialogResult.OK)
		{
			SaveSnapshot((int)((MenuItem)sender).Tag, dialog.FileName);
		}
		dialog.Dispose();
	}

	/// <summary>
	/// Saves side 1 or 2 of the last comparison as a snapshot file, which "Use a snapshot file" reads.
	/// </summary>
	public void SaveSnapshot(int side, string fileName)
	{
		string text = this.statusBar.Text;
		this.statusBar.Text = ResourceStrings.Get(RESOURCES.SAVE_SNAPSHOT);
		this.statusBar.Update();
		try
		{
			(side == 1 ? CompareSession.Instance.Database1 : CompareSession.Instance.Database2).SaveToDisk(fileName);
		}
		catch (Exception exception)
		{
			UiHelper.ShowError(ResourceStrings.Get(RESOURCES.SAVE_SNAPSHOT_ERROR, exception.Message));
		}
		this.statusBar.Text = text;
	}

	private void printPreviewItem_Click(object sender, EventArgs e)
	{
		Print(true);
	}

	private void printItem_Click(object sender, EventArgs e)
	{
		Print(false);
	}

	private void exitItem_Click(object sender, EventArgs e)
	{
		Close();
	}

	private void copyItem_Click(object sender, EventArgs e)
	{
		this.comparisonGrid.CopyToClipboard();
	}

	private void selectAllItem_Click(object sender, EventArgs e)
	{
		this.comparisonGrid.CheckAll();
	}

	private void selectNoneItem_Click(object sender, EventArgs e)
	{
		this.comparisonGrid.UncheckAll();
	}

	private void showItem_Click(object sender, EventArgs e)
	{
		MenuItem item = (MenuItem)sender;
		item.Checked = !item.Checked;
		if (item.Tag is ObjectType)
		{
			CompareSession.Instance.SetShown((ObjectType)item.Tag, item.Checked);
		}
		else
		{
			CompareSession.Instance.SetShown((DifferenceType)item.Tag, item.Checked);
		}
		if (CompareSession.Instance.Differences != null)
		{
			this.comparisonGrid.LoadDifferences(CompareSession.Instance.Differences);
		}
	}

	private void showToolBarItem_Click(object sender, EventArgs e)
	{
		this.toolBar.Visible = !this.toolBar.Visible;
		this.showToolBarItem.Checked = this.toolBar.Visible;
	}

	private void compareItem_Click(object sender, EventArgs e)
	{
		Compare();
	}

	private void reportItem_Click(object sender, EventArgs e)
	{
		ShowReport();
	}

	private void optionItem_Click(object sender, EventArgs e)
	{
		MenuItem item = (MenuItem)sender;
		item.Checked = !item.Checked;
		if (item.Checked)
		{
			CompareSession.CurrentOptions |= (Options)item.Tag;
		}
		else
		{
			CompareSession.CurrentOptions &= ~(Options)item.Tag;
		}
		UiHelper.ShowOptionsChanged();
	}

	private void aboutItem_Click(object sender, EventArgs e)
	{
		AboutForm about = new AboutForm();
		about.ShowDialog(this);
		about.Dispose();
	}
}
