using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using ZalriLio.SQL.Grids;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLCompare.UI;
using Xunit;

// The jobs of the SQL Compare window, through its own classes, under Xvfb and against the PostgreSQL
// stand-in. The notices that close themselves are turned off except where a test is about them.
public class ProgramTests : IClassFixture<Databases>
{
	readonly Databases databases;

	public ProgramTests(Databases databases)
	{
		this.databases = databases;
		CompareSession.Instance.ShowComparedSuccesfullyDialog = false;
		CompareSession.Instance.ShowOptionsChangedDialog = false;
	}

	static T Field<T>(object owner, string name)
	{
		return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	static object Call(object owner, string name, params object[] args)
	{
		try
		{
			return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
		}
		catch (TargetInvocationException e)
		{
			throw e.InnerException;
		}
	}

	static ComparisonGrid Grid(MainForm form)
	{
		return Field<ComparisonGrid>(form, "comparisonGrid");
	}

	MainForm Compare(bool snapshots)
	{
		CompareSession.Instance.Project = databases.Project(snapshots);
		MainForm form = CompareSession.CreateMainForm();
		form.Show();
		Assert.Equal(DialogResult.OK, form.Compare());
		return form;
	}

	static List<Difference> Rows(ComparisonGrid grid)
	{
		List<Difference> rows = new List<Difference>();
		for (int r = 0; r < grid.Grid.RowCount; r++)
		{
			rows.Add((Difference)grid.Grid[0, r].Tag);
		}
		return rows;
	}

	static Difference Find(string name)
	{
		foreach (Difference difference in CompareSession.Instance.Differences)
		{
			if (difference.Name == name)
			{
				return difference;
			}
		}
		return null;
	}

	// Pixels of the left SQL pane in the colour that marks a changed word.
	static int HighlightedPixels(MainForm form)
	{
		ComparisonView view = Field<ComparisonView>(form, "comparisonView");
		Control pane = view.Controls["rtfLeft"];
		int count = 0;
		using (Bitmap bitmap = new Bitmap(pane.Width, pane.Height))
		{
			pane.DrawToBitmap(bitmap, new Rectangle(0, 0, pane.Width, pane.Height));
			for (int y = 0; y < bitmap.Height; y++)
				for (int x = 0; x < bitmap.Width; x++)
					if (bitmap.GetPixel(x, y).ToArgb() == Color.LightSteelBlue.ToArgb())
						count++;
		}
		return count;
	}

	[Fact]
	public void StartOpensTheComparisonsFileGivenAsArgument()
	{
		string file = Path.GetTempFileName();
		databases.Project(true).SaveToDisk(file);
		CompareSession.GetMruList();
		CompareSession.Instance.LoadScriptOptions();
		MainForm form = CompareSession.CreateMainForm();
		form.AddComparisonsFromFile(file);
		form.Show();
		form.LoadComparisons(CompareSession.GetSession());
		Assert.Equal(databases.Snapshot2, form.GetProject().Database2FileName);
		Assert.NotNull(Find("[public].[only2]"));
		form.Close();
		File.Delete(file);
	}

	[Fact]
	public void AnOpenedProjectLeavesEachSidesPasswordAndDatabaseListUsable()
	{
		string file = Path.GetTempFileName();
		databases.Project(false).SaveToDisk(file);
		MainForm form = CompareSession.CreateMainForm();
		form.AddComparisonsFromFile(file);
		foreach (string side in new string[] { "database1Control", "database2Control" })
		{
			SelectDatabaseControl control = Field<SelectDatabaseControl>(form, side);
			Assert.True(control.Controls["txtPassword1"].Enabled);
			Assert.True(control.Controls["cboDatabase1"].Enabled);
		}
		form.Dispose();
		File.Delete(file);
	}

	[Fact]
	public void LiveComparisonListsEachObjectSortedByNameWithItsStatusAndFilter()
	{
		MainForm form = Compare(false);
		List<Difference> rows = Rows(Grid(form));
		Assert.Equal(new string[] { "[public].[customers]", "[public].[only1]", "[public].[only2]", "[public].[orders]", "[public]" },
			rows.ConvertAll(d => d.Name).ToArray());
		Assert.Equal(new DifferenceType[] { DifferenceType.Different, DifferenceType.OnlyIn1, DifferenceType.OnlyIn2, DifferenceType.Equal, DifferenceType.Equal },
			rows.ConvertAll(d => d.Type).ToArray());
		CompareSession.Instance.SetShown(DifferenceType.Equal, false);
		Grid(form).LoadDifferences(CompareSession.Instance.Differences);
		CompareSession.Instance.SetShown(DifferenceType.Equal, true);
		Assert.Equal(3, Rows(Grid(form)).Count);
		form.Close();
	}

	[Fact]
	public void AnObjectTypeFilterOnAListThatScrollsKeepsTheGridDrawn()
	{
		MainForm form = Compare(false);
		ComparisonGrid grid = Grid(form);
		grid.Height = 60;
		Application.DoEvents();
		Exception painting = null;
		System.Threading.ThreadExceptionEventHandler record = (sender, e) => painting = e.Exception;
		Application.ThreadException += record;
		CompareSession.Instance.SetShown(ObjectType.Table, false);
		grid.LoadDifferences(CompareSession.Instance.Differences);
		CompareSession.Instance.SetShown(ObjectType.Table, true);
		Application.ThreadException -= record;
		Assert.Null(painting);
		form.Close();
	}

	[Fact]
	public void AClickedRowTakesTheFocusSoThatTheMenuShortcutsReachTheWindow()
	{
		MainForm form = Compare(false);
		ComparisonGrid grid = Grid(form);
		// The left button goes down on the first row, as Windows Forms hands it to the grid.
		Call(grid, "WndProc", System.Windows.Forms.Message.Create(grid.Handle, 0x201, (IntPtr)1, (IntPtr)(30 << 16 | 200)));
		Assert.True(grid.Focused);
		form.Close();
	}

	[Fact]
	public void ACancelledRegistrationReturnsCancel()
	{
		ComparisonRunner runner = new ComparisonRunner(databases.Project(false));
		Database database1 = Field<Database>(runner, "_database1");
		database1.Status += (sender, e) => database1.CancelOperation();
		Assert.Equal(DialogResult.Cancel, runner.Run());
		Assert.Null(runner.Result.Differences);
	}

	static Button FindButton(Control parent, string text)
	{
		foreach (Control control in parent.Controls)
		{
			Button button = control as Button ?? FindButton(control, text);
			if (button != null && button.Text == text)
			{
				return button;
			}
		}
		return null;
	}

	// Once a window shows what find looks for, does act on it (once).
	static void WhenShown<T>(Func<Form, T> find, Action<T> act) where T : class
	{
		Timer timer = new Timer();
		timer.Interval = 200;
		timer.Tick += delegate
		{
			foreach (Form open in Application.OpenForms)
			{
				T found = find(open);
				if (found != null)
				{
					timer.Stop();
					act(found);
					return;
				}
			}
		};
		timer.Start();
	}

	[Fact]
	public void AComparisonThatCannotLogInEndsWithAbortOnceItsErrorIsClosed()
	{
		Project project = databases.Project(false);
		project.ConnectionProperties2.Password = "wrong";
		WhenShown(open => FindButton(open, "Close"), button => button.PerformClick());
		Assert.Equal(DialogResult.Abort, new ComparisonRunner(project).Run());
	}

	[Fact]
	public void SaveProjectWritesTheWindowsTwoSidesToTheFileChosen()
	{
		MainForm form = Compare(true);
		string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".scp");
		CompareSession.Instance.Project.FileName = file;
		WhenShown(open => FindButton(open, "Save"), button => button.PerformClick());
		Call(form, "saveProjectItem_Click", null, EventArgs.Empty);
		Assert.Equal(databases.Snapshot2, Project.LoadFromDisk(file).Database2FileName);
		File.Delete(file);
		form.Close();
	}

	[Fact]
	public void SelectNoneUnticksEveryObjectAndCopyGivesTheGridAsCsv()
	{
		MainForm form = Compare(true);
		Grid(form).UncheckAll();
		Assert.False(Find("[public].[only1]").Selected);
		Assert.False(CompareSession.Instance.IsDatabaseObjectSelected("[public].[customers]"));
		Grid(form).CheckAll();
		Assert.True(Find("[public].[only1]").Selected);
		Grid(form).CopyToClipboard();
		Assert.Contains("[public].[only2]", Clipboard.GetText());
		form.Close();
	}

	[Fact]
	public void AComparedSideSavedAsASnapshotIsReadBackAsThatSide()
	{
		MainForm form = Compare(false);
		string file = Path.GetTempFileName();
		form.SaveSnapshot(2, file);
		form.Close();
		CompareSession.Instance.Project = databases.Project(false);
		CompareSession.Instance.Project.Database2FileName = file;
		form = CompareSession.CreateMainForm();
		form.Show();
		Assert.Equal(DialogResult.OK, form.Compare());
		Assert.Equal(DifferenceType.OnlyIn2, Find("[public].[only2]").Type);
		form.Close();
		File.Delete(file);
	}

	[Fact]
	public void TheSelectedObjectsSqlIsShownSideBySideWithItsDifferencesMarked()
	{
		MainForm form = Compare(true);
		form.ShowDifference(Find("[public].[customers]"));
		Assert.True(HighlightedPixels(form) > 0);
		form.ShowDifference(Find("[public].[orders]"));
		Assert.Equal(0, HighlightedPixels(form));
		form.Close();
	}

	[Fact]
	public void TheReportWizardWritesTheReportThroughTheTemplate()
	{
		MainForm form = Compare(true);
		ExportReportWizard wizard = new ExportReportWizard();
		wizard.LoadDifferences();
		string file = Path.GetTempFileName() + ".html";
		Assert.True((bool)Call(wizard, "SaveReport", file));
		string html = File.ReadAllText(file);
		Assert.Contains("[public].[customers]", html);
		Assert.Contains("varchar(80)", html);
		Assert.Contains("Only in database 1", html);
		Assert.DoesNotContain("OnlyIn1", html);
		File.Delete(file);
		wizard.Dispose();
		form.Close();
	}

	[Fact]
	public void TheRtfReportStopsAtTheWordReportsLicenceCheck()
	{
		MainForm form = Compare(true);
		ExportReportWizard wizard = new ExportReportWizard();
		wizard.LoadDifferences();
		Assert.Throws<Brilezo.WordReports.LicenseException>(() => Call(wizard, "SaveFormattedReport", Path.GetTempFileName() + ".rtf"));
		wizard.Dispose();
		form.Close();
	}

	[Fact]
	public void PrintingDrawsTheDifferencesListOnOnePage()
	{
		MainForm form = Compare(true);
		Assert.Single(form.DrawPages());
		form.Close();
	}

	[Fact]
	public void TheOptionsChangedMessageIsNotShownAgainOnceTheUserSaysSo()
	{
		CompareSession.Instance.ShowOptionsChangedDialog = true;
		WhenShown(open => open as MessageDialog, dialog =>
		{
			dialog.DoNotShowAgain = true;
			dialog.Close();
		});
		UiHelper.ShowOptionsChanged();
		Assert.False(CompareSession.Instance.ShowOptionsChangedDialog);
		Assert.False(DialogSettings.Load(CompareSession.RegistryKey + "\\Dialogs").ShowOptionsChangedDialog);
	}

	[Fact]
	public void AMessageClosesItselfAfterItsTimeout()
	{
		MessageDialog dialog = new MessageDialog();
		dialog.AutoCloseTimeout = 1;
		Stopwatch watch = Stopwatch.StartNew();
		Assert.Equal(DialogResult.OK, dialog.ShowDialog());
		Assert.InRange(watch.Elapsed.TotalSeconds, 0.5, 10);
		dialog.Dispose();
	}

	[Fact]
	public void ARecentSnapshotFileIsOfferedAgainAfterARestart()
	{
		CompareSession.GetMruList().MoveToFront(databases.Snapshot1);
		CompareSession.Instance.Save();
		List<string> files = new List<string>();
		foreach (string file in RecentFilesList.LoadFromRegistry(CompareSession.RegistryKey + "\\RecentFiles"))
		{
			files.Add(file);
		}
		Assert.Equal(databases.Snapshot1, files[0]);
		Assert.True(Field<ComboBox>(new ScriptFromFileControl(), "m_FileNameTextBox").Items.Contains(databases.Snapshot1));
	}

	[Fact]
	public void TheRecentSnapshotListGivesItsEntriesTheHeightTheirFontNeeds()
	{
		ComboBox files = Field<ComboBox>(new ScriptFromFileControl(), "m_FileNameTextBox");
		ComboBox plain = new ComboBox();
		plain.Font = files.Font;
		// Mono draws no text in an entry lower than this.
		Assert.True(files.ItemHeight >= plain.ItemHeight);
	}

	[Fact]
	public void TheWindowLayoutIsKeptBetweenRuns()
	{
		MainForm form = CompareSession.CreateMainForm();
		form.Show();
		form.WindowState = FormWindowState.Normal;
		form.Bounds = new Rectangle(30, 40, 900, 700);
		form.Close();
		MainForm again = CompareSession.CreateMainForm();
		Assert.Equal(new Rectangle(30, 40, 900, 700), again.Bounds);
		again.Dispose();
	}
}
