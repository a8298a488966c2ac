using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Engine.Sql2000;
using ZalriLio.SQLTools.UI.MyComparisonProjects;
using ZalriLio.Licensing.Client;
using Xunit;

/// <summary>
/// The screens the main window opens besides comparing: passwords, filters, options, reports,
/// printing, the trial, window settings and the searching pane.
/// </summary>
public partial class ScreenTests : PackageTests
{
	/// <summary>
	/// A package "Secret" on both sides whose versions open only with the password "pw", in a
	/// project compared in the main window; returns the project file.
	/// </summary>
	private string OpenWithSecret()
	{
		foreach (string side in new string[] { "left", "right" })
		{
			File.WriteAllText(Path.Combine(folder, side + "/secret.dts"), "<DtsPackageFile><Package Name=\"Secret\" ID=\"{41111111-1111-1111-1111-111111111111}\" CreationDate=\"2020-01-01T00:00:00\"><Version ID=\"{" + Guid.NewGuid() + "}\" SaveDate=\"2020-01-02T00:00:00\" Password=\"pw\"><Step Name=\"S1\"><Property Name=\"Description\" Value=\"" + side + "\" /></Step></Version></Package></DtsPackageFile>");
		}
		return Compare();
	}

	// Adds the password for every package to the project.
	private static void AddPassword(string text)
	{
		PasswordEntry entry = new PasswordEntry();
		entry.SetPassword(text);
		entry.SetRowAll(true);
		entry.SetServerAll(true);
		entry.SetPackageAll(true);
		entry.SetIdentity(Guid.Empty);
		App.Do(delegate { ComparisonApp.GetCurrentProject().PasswordCollection.Add(entry); });
	}

	[Fact]
	public void AnEncryptedVersionTakesOnlyItsRightPasswordAndTheProjectKeepsItEncrypted()
	{
		string file = OpenWithSecret();
		ComparisonItem secret = App.Pair("Secret");
		IPackageVersion version = App.Do(delegate { return secret.GetLeftVersion(ComparisonMode.None); });
		Func<bool> use = delegate { return ComparisonApp.UsePassword(secret, secret.LeftPackage, version); };

		Assert.False(App.Do(use));
		AddPassword("wrong");
		Assert.False(App.Do(use));
		Assert.Null(version.Password);
		AddPassword("pw");
		Assert.True(App.Do(use));
		Assert.Equal("pw", version.Password);

		// Saved with "save passwords", the passwords come back with the project, not as plain text.
		App.Do(delegate
		{
			ComparisonApp.GetCurrentProject().Options.SavePasswords = true;
			ComparisonApp.GetCurrentProject().SaveToDisk(file);
		});
		string text = File.ReadAllText(file);
		Assert.DoesNotContain(">pw<", text);
		Assert.DoesNotContain(Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("pw")), text);
		App.Do(delegate { App.Form.OpenProjectFile(file); });
		Assert.True(App.Do(delegate { return ComparisonApp.GetCurrentProject().Options.SavePasswords; }));
		Assert.Equal(2, App.Do(delegate { return ComparisonApp.GetCurrentProject().PasswordCollection.Count; }));
	}

	/// <summary>
	/// On the program's thread: a password prompt gets the password and OK; a message box's text is
	/// kept and the box closed.
	/// </summary>
	private static Timer Answer(string password, List<string> messages)
	{
		Timer timer = new Timer();
		timer.Interval = 200;
		timer.Tick += delegate
		{
			foreach (Form open in Application.OpenForms)
			{
				if (open is PackagePasswordForm)
				{
					((ComboBox)App.Field(open, "cboPassword")).Text = password;
					((Button)App.Field(open, "btnOK")).PerformClick();
					return;
				}
				if (open.GetType().Name == "MessageBoxForm")
				{
					messages.Add((string)App.Field(open, "msgbox_text"));
					open.Close();
					return;
				}
			}
		};
		timer.Start();
		return timer;
	}

	[Fact]
	public void ThePasswordPromptRefusesAWrongPasswordAndTheRightOneLoadsThePair()
	{
		OpenWithSecret();
		ComparisonItem secret = App.Pair("Secret");
		List<string> messages = new List<string>();
		foreach (string password in new string[] { "wrong", "pw" })
		{
			App.Do(delegate
			{
				Timer timer = Answer(password, messages);
				App.Select(secret);
				timer.Stop();
			});
			Assert.Equal(new string[] { "The password does not open package Secret." }, messages);
		}
		App.WaitFor(delegate { return ComparisonApp.GetSelectedResult() != null; });
	}

	[Fact]
	public void TheFilterEditorsApplyRecomparesAndIsKeptWithTheProjectRevertRestores()
	{
		Compare();
		FilterListControl filters = App.Form.GetFilterList();
		TreeList tree = (TreeList)App.Field(filters, "treeList");
		PropertyInfo action = App.Do(delegate { return FindMember(tree, "Steps").Tag.GetType().GetProperty("ActionText"); });
		string shown = App.Do(delegate { return (string)action.GetValue(FindMember(tree, "Steps").Tag, null); });

		// Unticking the row hides Steps; Revert puts it back.
		App.Do(delegate
		{
			Untick(filters, tree, "Steps");
			App.Click(filters, "btnRevert_Click");
		});
		Assert.Equal(shown, App.Do(delegate { return (string)action.GetValue(FindMember(tree, "Steps").Tag, null); }));

		// Apply gives the engine the edit and compares again.
		UntickAndApply(filters, tree, "Steps");
		XmlDocument kept = new XmlDocument();
		kept.LoadXml(App.Do(delegate { return ComparisonApp.GetCurrentProject().FilterXml; }));
		Assert.NotNull(kept.SelectSingleNode("//Property[Name='Steps' and FilterAction='AlwaysHide']"));
		// The engine's filters are shared by the tests: Steps is shown again.
		UntickAndApply(filters, tree, "Steps");
	}

	private static void UntickAndApply(FilterListControl filters, TreeList tree, string name)
	{
		App.Compare(delegate
		{
			Untick(filters, tree, name);
			App.Click(filters, "btnApply_Click");
		});
	}

	/// <summary>
	/// What clicking a row's show box does (it toggles between show and hide).
	/// </summary>
	private static void Untick(FilterListControl filters, TreeList tree, string name)
	{
		tree.FocusedNode = FindMember(tree, name);
		App.Click(filters, "repCheckShow_EditValueChanged");
	}

	private static TreeListNode FindMember(TreeList tree, string name)
	{
		foreach (TreeListNode type in tree.Nodes)
		{
			foreach (TreeListNode member in type.Nodes)
			{
				if ((string)member.GetValue(0) == name)
				{
					return member;
				}
			}
		}
		return null;
	}

	[Fact]
	public void TheEngineOptionsPageGivesTheEngineItsOptions()
	{
		bool compressed = App.Do(delegate
		{
			using (EngineOptionsPage page = new EngineOptionsPage())
			{
				CheckBox box = (CheckBox)App.Field(page, "m_chkUseCompressedCache");
				box.Checked = !box.Checked;
				page.SaveOptions();
				return box.Checked;
			}
		});
		Assert.Equal(compressed, ComparisonApp.GetActivityLog().GetEngineOptions().UseCompressedCache);
		bool shown = App.Do(delegate
		{
			using (EngineOptionsPage page = new EngineOptionsPage())
			{
				return ((CheckBox)App.Field(page, "m_chkUseCompressedCache")).Checked;
			}
		});
		Assert.Equal(compressed, shown);
	}

	[Fact]
	public void TheXmlReportsWriteEveryComparisonAndBothSidesPackages()
	{
		Compare();
		string comparisons = Path.Combine(folder, "comparisons.xml");
		string packages = Path.Combine(folder, "packages.xml");
		// The reports run on a worker thread, as the progress dialog runs them.
		Write(ReportWriterBase.ReportScope.AllComparisons, comparisons);
		Write(ReportWriterBase.ReportScope.AllPackages, packages);

		XmlDocument report = new XmlDocument();
		report.Load(comparisons);
		Assert.Equal(3, report.SelectNodes("/report/comparisons/comparison").Count);
		report.Load(packages);
		Assert.Equal(new string[] { Path.Combine(folder, "left"), Path.Combine(folder, "right") }, Locations(report, "Load"));
	}

	private static void Write(ReportWriterBase.ReportScope scope, string file)
	{
		ReportWriterBase writer = ReportWriterBase.CreateReport(ReportWriterBase.ReportFormat.OutputXml, scope, file);
		while (writer.ContinueReporting())
		{
		}
		writer.CloseReport();
	}

	private static string[] Locations(XmlDocument report, string package)
	{
		XmlNodeList nodes = report.SelectNodes("/report/packages/package[*/@Name='" + package + "']/@location");
		string[] locations = new string[nodes.Count];
		for (int i = 0; i < nodes.Count; i++)
		{
			locations[i] = nodes[i].Value;
		}
		return locations;
	}

	[Fact]
	public void TheComparisonAndThePackageListPrintOnPages()
	{
		Compare();
		ComparisonItem load = App.Pair("Load");
		App.Show(load);

		// The comparison prints a line per object and property compared, the list a line per pair.
		Assert.True(App.Do(delegate { return Print(new ComparisonPrinter(load, load, ComparisonApp.GetLeftVersion(), ComparisonApp.GetRightVersion(), ComparisonApp.GetSelectedResult())); }) > 5);
		Assert.Equal(3, App.Do(delegate { return Print(new PackageListPrinter(ComparisonApp.GetCurrentResult())); }));
	}

	/// <summary>
	/// Draws the printer's pages on a bitmap, as a print preview does; returns how many lines it drew.
	/// </summary>
	private static int Print(DocumentPrinter printer)
	{
		MethodInfo printPage = typeof(DocumentPrinter).GetMethod("PrintPage", BindingFlags.NonPublic | BindingFlags.Instance);
		using (Bitmap page = new Bitmap(850, 1100))
		using (Graphics graphics = Graphics.FromImage(page))
		{
			int pages = 0;
			PrintPageEventArgs args;
			do
			{
				args = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), new PageSettings());
				printPage.Invoke(printer, new object[] { args });
				pages++;
			}
			while (args.HasMorePages && pages < 100);
			return (int)App.Field(printer, "linesPrinted");
		}
	}

	[Fact]
	public void TheTrialFormShowsTheDaysLeftAndOnceExpiredOffersOnlyExit()
	{
		Licence licence = Licence.GetLicence(3, "DTS Compare", 2, 0);
		string[] fresh = App.Do(delegate { return TrialTexts(licence); });
		Assert.Equal(new string[] { "14 days left in the trial", "Continue" }, fresh);

		string firstUse = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZalriLio", "Licensing", "3-2.0.trial");
		File.WriteAllText(firstUse, DateTime.Today.AddDays(-30).ToString("yyyy-MM-dd"));
		string[] expired = App.Do(delegate { return TrialTexts(licence); });
		Assert.Equal("Exit", expired[1]);
		File.Delete(firstUse);
	}

	private static string[] TrialTexts(Licence licence)
	{
		using (TrialForm form = new TrialForm())
		{
			form.ActiveLicence = licence;
			return new string[] { ((Control)App.Field(form, "m_TrialDaysLeft")).Text.Replace("\r", "").Replace("\n", " "), ((Control)App.Field(form, "m_ContinueButton")).Text };
		}
	}

	[Fact]
	public void TheWindowComesBackWhereItWasLeft()
	{
		// A window at the screen's left edge comes back too.
		foreach (Rectangle bounds in new Rectangle[] { new Rectangle(30, 40, 900, 600), new Rectangle(0, 40, 900, 600) })
		{
			App.Do(delegate
			{
				App.Form.Bounds = bounds;
				App.Form.KeepWindowSettings();
				ComparisonApp.GetSettings().SaveSettings();
			});
			MainFormSettings next = new MainFormSettings();
			next.LoadSettings();
			Assert.Equal(bounds, new Rectangle(next.MainFormLocation, next.MainFormSize));
		}
	}

	[Fact]
	public void TheSearchingPaneShowsOnlyWhileAPairLoads()
	{
		Compare();
		ComparisonItem load = App.Pair("Load");
		PackageView view = App.Form.GetPackageView();
		Control pane = (Control)App.Field(view, "searchingPane");
		// The main window is not shown in the tests, so its view is shown in a window of its own.
		Form window = App.Do(delegate
		{
			Form shown = new Form();
			shown.Controls.Add(view);
			shown.Show();
			return shown;
		});
		try
		{
			bool searching = App.Do(delegate
			{
				App.Select(load);
				return pane.Visible;
			});
			Assert.True(searching);
			App.WaitFor(delegate { return ComparisonApp.GetSelectedResult() != null; });
			Assert.False(App.Do(delegate { return pane.Visible; }));
		}
		finally
		{
			App.Do(delegate
			{
				App.Form.Controls.Add(view);
				App.Form.Controls.SetChildIndex(view, 0);
				window.Dispose();
			});
		}
	}
	[Fact]
	public void ASnapshotIsMadeWithProgressAndComparedAsASource()
	{
		// No SQL Server answers here, so the left side is the DTS stand-in's server "srv", opened
		// through the engine as the host opens a server source.
		string servers = Path.Combine(folder, "servers");
		Directory.CreateDirectory(servers);
		File.Copy(Path.Combine(folder, "left/load.dts"), Path.Combine(servers, "srv.dts"));
		Environment.SetEnvironmentVariable("DTS2000_STANDIN_SERVERS", servers);
		try
		{
			Compare();
			SnapshotStatistics host = ComparisonApp.GetActivityLog();
			DtsEngine engine = ((EngineHost.EngineState)App.Field(host, "State")).Engine;
			Sql2000Server server = (Sql2000Server)engine.CreateSqlServer2000Source();
			server.ConnectionProperties = new ConnectionProperties("srv", "msdb", "sa", "pw");
			server.LoadPackageInformation();
			typeof(SnapshotStatistics).GetField("leftPackages", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(host, server);

			string snapshot = Path.Combine(folder, "srv.snp");
			SnapshotOperation operation = (SnapshotOperation)typeof(ComparisonApp).GetField("snapshotOperation", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			App.Do(delegate { ComparisonApp.ShowDialogFor(ComparisonApp.GetCurrentProject().LeftSource, snapshot); });
			App.WaitFor(delegate { return App.Field(operation, "m_allFinished") != null; });
			Assert.False(App.Do(delegate { return App.Form.Enabled; }));
			App.Do(delegate { ((Form)App.Field(operation, "m_pd")).Close(); });
			Assert.True(App.Do(delegate { return App.Form.Enabled; }));

			// The snapshot then stands as the left source of a project.
			DataSource left = new DataSource(DataSourceType.Snapshot);
			left.Location = snapshot;
			App.OpenAndCompare(App.SaveProject(folder, left, "snapshot"));
			Assert.Equal(PackageState.Different, App.Pair("Load").GetState());
			Assert.Equal(PackageState.OnlyIn2, App.Pair("Same").GetState());
		}
		finally
		{
			Environment.SetEnvironmentVariable("DTS2000_STANDIN_SERVERS", null);
		}
	}
	[Fact]
	public void AProjectFileGivenOnTheCommandLineOpensInTheMainWindow()
	{
		string file = Path.ChangeExtension(App.SaveProject(folder), ".DTSCPROJ");
		File.Move(Path.ChangeExtension(file, ".dtscproj"), file);
		MethodInfo load = typeof(ComparisonApp).GetMethod("LoadCommandLineProject", BindingFlags.NonPublic | BindingFlags.Static);
		App.Do(delegate
		{
			ComparisonApp.OpenProject(null);
			// The extension is matched whatever its case; the main window opens what Main loaded.
			load.Invoke(null, new object[] { new string[] { "DTSCompare.exe", file } });
			ComparisonApp.OpenProject(ComparisonApp.GetCurrentProject());
		});
		Assert.Equal(Path.Combine(folder, "left"), App.Do(delegate { return (string)ComparisonApp.GetCurrentProject().LeftSource.Paths[0]; }));
		Assert.Contains("test", App.Do(delegate { return App.Form.Text; }));
	}
}
