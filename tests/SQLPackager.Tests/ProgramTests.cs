using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.Wizard;
using DevExpress.XtraBars;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Grids;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLPackager.Common;
using Xunit;
using Project = ZalriLio.SQLPackager.Common.Project;

// The jobs of the SQL Packager window, through its own classes, under Xvfb and against the
// PostgreSQL stand-in.
public partial class ProgramTests : IClassFixture<Databases>
{
	readonly Databases databases;

	public ProgramTests(Databases databases)
	{
		this.databases = databases;
	}

	static T Field<T>(object owner, string name)
	{
		Type type = owner as Type ?? owner.GetType();
		return (T)type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).GetValue(owner is Type ? null : owner);
	}

	static void Call(object owner, string name, params object[] args)
	{
		try
		{
			owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, args);
		}
		catch (TargetInvocationException e)
		{
			throw e.InnerException;
		}
	}

	// What StartApplication sets up, without its message loop.
	static MainForm Start()
	{
		object application = typeof(CurrentProject).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null).Invoke(null);
		typeof(CurrentProject).GetField("_wizard", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, application);
		MainForm form = new MainForm();
		typeof(CurrentProject).GetField("_wizardForm", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(application, form);
		typeof(CurrentProject).GetField("_myPackage", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(application, new Project());
		return form;
	}

	static Timer messageTimer;

	// Closes the first message box that opens from now on, and gives its text.
	static List<string> CloseMessageBoxes()
	{
		List<string> texts = new List<string>();
		if (messageTimer != null)
			messageTimer.Stop();
		Timer timer = messageTimer = new Timer();
		timer.Interval = 200;
		timer.Tick += delegate
		{
			foreach (Form open in Application.OpenForms)
			{
				if (open.GetType().Name == "MessageBoxForm")
				{
					timer.Stop();
					foreach (Control control in open.Controls)
						texts.Add(control.Text);
					texts.Add(Field<string>(open, "msgbox_text"));
					open.Close();
					return;
				}
			}
		};
		timer.Start();
		return texts;
	}

	static void Click(PackageWizardForm wizard, string text)
	{
		foreach (Control control in wizard.Wizard.Controls)
		{
			if (control is Button && control.Text == text)
			{
				((Button)control).PerformClick();
				Application.DoEvents();
				return;
			}
		}
		throw new InvalidOperationException(text);
	}

	PackageWizardForm ChooseDatabases(bool upgrade)
	{
		Start();
		PackageWizardForm wizard = new PackageWizardForm(true);
		wizard.Show();
		Application.DoEvents();
		Click(wizard, "&Next >");
		Field<ConnectionPanel>(wizard, "sourceConnectionPanel").LoadFrom(databases.Connection(databases.Source));
		Field<CheckBox>(wizard, "includeCheckBox").Checked = upgrade;
		Field<ConnectionPanel>(wizard, "targetConnectionPanel").LoadFrom(databases.Connection(databases.Target));
		Click(wizard, "&Next >");
		return wizard;
	}

	// Starts the program with the project file and closes the wizard, then the main window; gives what
	// look saw of each.
	static List<string> StartAndClose(string file, Func<Form, string> look)
	{
		List<string> seen = new List<string>();
		Timer timer = new Timer();
		timer.Interval = 200;
		timer.Tick += delegate
		{
			foreach (Form open in Application.OpenForms)
			{
				if (open is PackageWizardForm && open.Visible)
				{
					seen.Add(look(open));
					open.Close();
					return;
				}
			}
			if (CurrentProject.Form != null && CurrentProject.Form.Visible)
			{
				timer.Stop();
				seen.Add(look(CurrentProject.Form));
				CurrentProject.Form.Close();
			}
		};
		timer.Start();
		CurrentProject.StartApplication(file);
		return seen;
	}

	static string ExeNameOrTitle(Form form)
	{
		return form is PackageWizardForm ? Field<TextBox>(form, "dotNetExeNameTextBox").Text : form.Text;
	}

	[Fact]
	public void StartShowsTheWizardOnANewProjectThenTheMainWindow()
	{
		List<string> seen = StartAndClose(null, f => f is PackageWizardForm ? f.Text + "|" + ((PackageWizardForm)f).Wizard.SelectedPage.Name : f.Text + "|" + CurrentProject.Project.FileName);
		Assert.Equal(new string[] { "SQL Packager (trial) - SQL Packager (trial)|wizardTrialPage", "SQL Packager|" }, seen);
	}

	[Fact]
	public void ThePackageWizardBuildsAnExecutableThatUpgradesTheChosenDatabase()
	{
		string folder = Path.Combine(Path.GetTempPath(), "zl-pk-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		List<string> errors = CloseMessageBoxes();
		using (PackageWizardForm wizard = ChooseDatabases(true))
		{
			Assert.Equal("wizardPage2", wizard.Wizard.SelectedPage.Name);
			Grid objects = Field<GridControl>(wizard, "objectsGrid").Grid;
			Click(wizard, "&Next >");
			Grid data = Field<GridControl>(wizard, "dataGrid").Grid;
			Assert.Equal("[public].[customers]", data[0, 0].Content);
			Click(wizard, "&Next >");
			Assert.Equal("wizardPage4", wizard.Wizard.SelectedPage.Name);
			string schema = Field<LargeTextBox>(wizard, "previewTextBox").ExecutionBlock.ToString();
			string rows = Field<LargeTextBox>(wizard, "outputTextBox").ExecutionBlock.ToString();
			Click(wizard, "&Next >");
			Click(wizard, "&Next >");
			Assert.Equal("wizardPage6_DotNetExe", wizard.Wizard.SelectedPage.Name);
			Field<TextBox>(wizard, "dotNetExeNameTextBox").Text = "Upgrade";
			Field<ComboBox>(wizard, "dotNetExeLocationComboBox").Text = folder;
			Click(wizard, "&Finish");
			Assert.Empty(errors);
			Assert.True(File.Exists(Path.Combine(folder, "Upgrade.exe")));
			Assert.Equal(2, objects.RowCount);
			Assert.Contains("CREATE TABLE [public].[orders]", schema);
			Assert.Contains("CREATE VIEW [public].[big_orders]", schema);
			Assert.Contains("UPDATE [public].[customers]", rows);
			Assert.Contains("INSERT INTO [public].[customers]", rows);
			Assert.Equal("Upgrade", CurrentProject.Project.DotNetExeName);
			Assert.False(wizard.Visible);
		}
		Directory.Delete(folder, true);
	}

	[Fact]
	public void TheMainWindowKeepsItsSizeFromOneStartToTheNext()
	{
		Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree("Software\\ZalriLio\\SQL Packager 4\\MainFormLayout", false);
		string first = StartAndClose(null, f => f.Size.ToString())[1];
		Assert.Equal(first, StartAndClose(null, f => f.Size.ToString())[1]);
		Assert.Equal(first, CurrentProject.AppLayout.GetSize().ToString());
	}

	[Fact]
	public void AProjectFileGivenAtStartOpensInTheWizardAndTheTitle()
	{
		string file = Path.Combine(Path.GetTempPath(), "zl-pk-" + Guid.NewGuid().ToString("N") + ".sqp");
		Project given = new Project();
		given.DotNetExeName = "Given";
		given.FileName = file;
		given.SaveToDisk();
		List<string> seen = StartAndClose(file, ExeNameOrTitle);
		File.Delete(file);
		Assert.Equal(new string[] { "Given", "SQL Packager - " + Path.GetFileName(file) }, seen);
	}

	[Fact]
	public void AProjectFileThatIsMissingAtStartIsReportedAndANewProjectOpens()
	{
		List<string> message = CloseMessageBoxes();
		string file = Path.Combine(Path.GetTempPath(), "zl-pk-missing-" + Guid.NewGuid().ToString("N") + ".sqp");
		Assert.Equal("Package", StartAndClose(file, ExeNameOrTitle)[0]);
		Assert.Contains("The project " + file + " was not found.", message);
	}

	[Fact]
	public void TheTrialPageShowsTheDaysLeftAndActivationIsRefused()
	{
		Start();
		using (PackageWizardForm wizard = new PackageWizardForm(true))
		{
			wizard.Show();
			CloseMessageBoxes();
			Call(wizard, "OnActivateLicence", null, EventArgs.Empty);
			Assert.Equal("14 days of the trial are left.", Field<Label>(wizard, "trialStatusLabel").Text);
			Assert.Equal("wizardTrialPage", wizard.Wizard.SelectedPage.Name);
		}
	}

	[Fact]
	public void AnExpiredTrialStopsTheWizardOnItsFirstPage()
	{
		string record = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZalriLio", "Licensing", "9-4.0.trial");
		Directory.CreateDirectory(Path.GetDirectoryName(record));
		File.WriteAllText(record, DateTime.Today.AddDays(-20).ToString("yyyy-MM-dd"));
		Start();
		using (PackageWizardForm wizard = new PackageWizardForm(true))
		{
			wizard.Show();
			Application.DoEvents();
			File.Delete(record);
			Assert.Equal("The trial has expired. Activate a licence to go on.", Field<Label>(wizard, "trialStatusLabel").Text);
			Assert.Equal(WizardButtonEnabledDefault.False, Field<WizardWelcomePage>(wizard, "welcomeIntroPage").NextButtonEnabled);
			Assert.False(wizard.Wizard.NextButtonEnabled);
		}
	}

	[Fact]
	public void WithoutADatabaseToUpgradeEveryObjectIsCreatedAndFinishWritesACSharpProject()
	{
		string folder = Path.Combine(Path.GetTempPath(), "zl-pk-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		List<string> errors = CloseMessageBoxes();
		using (PackageWizardForm wizard = ChooseDatabases(false))
		{
			Grid objects = Field<GridControl>(wizard, "objectsGrid").Grid;
			List<object> names = new List<object>();
			for (int r = 0; r < objects.RowCount; r++)
				names.Add(objects[1, r].Content);
			Assert.Contains("[public].[customers]", names);
			Assert.Contains("[public].[orders]", names);
			Assert.Contains("[public].[big_orders]", names);
			Click(wizard, "&Next >");
			Click(wizard, "&Next >");
			Click(wizard, "&Next >");
			Field<RadioButton>(wizard, "csharpProjectRadio").Checked = true;
			Click(wizard, "&Next >");
			Assert.Equal("wizardPage6_CSharpProject", wizard.Wizard.SelectedPage.Name);
			Field<TextBox>(wizard, "csharpProjectNameTextBox").Text = "Install";
			Field<ComboBox>(wizard, "csharpProjectLocationComboBox").Text = folder;
			Click(wizard, "&Finish");
			Assert.Empty(errors);
			Assert.True(File.Exists(Path.Combine(folder, "Install", "Install.csproj")));
			Assert.Equal(PackageType.DotNetCSharpLibrary, CurrentProject.Project.PackageType);
		}
		Directory.Delete(folder, true);
	}

	[Fact]
	public void SavedProjectsOpenAgainAndJoinTheRecentFiles()
	{
		string file = Path.Combine(Path.GetTempPath(), "zl-pk-" + Guid.NewGuid().ToString("N") + ".sqp");
		MainForm form = Start();
		CurrentProject.Project.DotNetExeName = "Saved";
		Call(form, "SaveProjectToFile", file);
		CurrentProject.Project = new Project();
		form.OpenProjectFile(file);
		form.AfterEditorClosed();
		File.Delete(file);
		Assert.Equal("Saved", CurrentProject.Project.DotNetExeName);
		Assert.Equal("SQL Packager - " + Path.GetFileName(file), form.Text);
		Assert.Equal(file, CurrentProject.MyRecentFileList[0]);
		Assert.Contains(file, Field<BarListItem>(form, "barListItemRecentFiles").Strings.Cast<string>());
		form.Dispose();
	}

	[Fact]
	public void OptionsListTheSchemaAndDataOptionsAndDefaultRestoresThem()
	{
		Start();
		using (SettingsForm settings = new SettingsForm())
		{
			CheckedListBox schema = Field<CheckedListBox>(settings, "checkedListBoxSchema");
			Assert.Equal(Database.GetAvailableOptions().Length, schema.Items.Count);
			Assert.Equal(ZalriLio.SQLDataCompare.Engine.SqlProvider.GetAvailableOptions().Length, Field<CheckedListBox>(settings, "checkedListBoxData").Items.Count);
			Assert.Equal("Ignore fill factor", schema.Items[1].ToString());
			for (int i = 0; i < schema.Items.Count; i++)
				schema.SetItemChecked(i, false);
			Call(settings, "buttonOk_Click", null, EventArgs.Empty);
			Assert.Equal(Options.DontPrompt, CurrentProject.SchemaOptions);
		}
		using (SettingsForm settings = new SettingsForm())
		{
			Call(settings, "buttonDefault_Click", null, EventArgs.Empty);
			Call(settings, "buttonOk_Click", null, EventArgs.Empty);
			Assert.Equal((Options)343598039050L | Options.DontPrompt, CurrentProject.SchemaOptions);
		}
	}

	[Fact]
	public void PackageInfoGivesItsValuesToTheProject()
	{
		Project project = new Project();
		using (PackageInfoForm info = new PackageInfoForm(project))
		{
			Field<TextBox>(info, "textBoxNotes").Text = "For the shop";
			// A size that is not a number is refused, and nothing reaches the project.
			Field<TextBox>(info, "textBoxDatabaseSize").Text = "½";
			List<string> message = CloseMessageBoxes();
			Call(info, "buttonOK_Click", null, EventArgs.Empty);
			Assert.NotEmpty(message);
			Assert.NotEqual("For the shop", project.PackageInfoNotes);
			Field<TextBox>(info, "textBoxDatabaseSize").Text = "20";
			Call(info, "buttonOK_Click", null, EventArgs.Empty);
		}
		Assert.Equal("For the shop", project.PackageInfoNotes);
		Assert.Equal("20", project.PackageInfoNewDatabaseSize);
	}
}
