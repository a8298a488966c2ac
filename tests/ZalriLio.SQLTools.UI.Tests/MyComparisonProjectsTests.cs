using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using ZalriLio.SQLTools.UI.MyComparisonProjects;
using Xunit;

public class MyComparisonProjectsTests : IDisposable
{
	readonly TestProjectFactory factory = new TestProjectFactory();

	public void Dispose() { Directory.Delete(factory.Folder, true); }

	TestProject Saved(string database, DateTime lastCompared)
	{
		TestProject project = new TestProject();
		project.DataSource1 = TestSourceFactory.Database("alpha", database);
		project.DataSource2 = TestSourceFactory.Database("beta", database);
		project.LastCompared = lastCompared;
		project.FileName = factory.GetNewProjectFileName(project);
		project.SaveToDisk(project.FileName);
		return project;
	}

	// Handles the project configuration dialog: sets the live databases of both sides and saves.
	static Action<Form> ConfigureAndSave(string left, string right)
	{
		return dialog =>
		{
			ProjectConfigurationControl control = Dialogs.Field<ProjectConfigurationControl>(dialog, "m_projectConfiguration");
			Dialogs.Field<SqlConnectionSelectControl>(control, "leftConnectionControl").ApplyConnection("localhost", left, "", "", true);
			Dialogs.Field<SqlConnectionSelectControl>(control, "rightConnectionControl").ApplyConnection("localhost", right, "", "", true);
			Dialogs.Field<SimpleButton>(dialog, "m_btnSave").PerformClick();
		};
	}

	[Fact]
	public void TheDialogListsTheProjectsAndNewEditAndDeleteActOnThem()
	{
		TestProject older = Saved("sales", new DateTime(2025, 1, 1));
		TestProject newer = Saved("stock", new DateTime(2026, 1, 1));
		ProjectCollectionBase projects = new ProjectCollectionBase();
		projects.Add(older);
		projects.Add(newer);
		using (MyComparisonProjectsForm form = new MyComparisonProjectsForm(projects, factory, new TestSourceFactory()))
		{
			form.Show();
			ProjectListView list = Dialogs.Field<ProjectListView>(form, "m_Projects");
			Assert.Same(newer, list.SelectedProject);

			List<string> messages = Dialogs.Run(() => Dialogs.Field<SimpleButton>(form, "m_btnNew").PerformClick(), ConfigureAndSave("orders", "archive"));
			Assert.Empty(messages);
			Assert.Equal(3, projects.Count);
			IProject added = (IProject)projects[2];
			Assert.Equal("archive", ((IDatabaseSource)added.DataSource2).DatabaseName);
			Assert.True(File.Exists(added.FileName));

			list.SelectedValue = older;
			messages = Dialogs.Run(() => Dialogs.Field<SimpleButton>(form, "m_btnEdit").PerformClick(), ConfigureAndSave("sales", "history"));
			Assert.Empty(messages);
			TestProject reloaded = new TestProject();
			reloaded.LoadFromDisk(older.FileName, new TestSourceFactory());
			Assert.Equal("history", ((IDatabaseSource)reloaded.DataSource2).DatabaseName);

			list.SelectedValue = older;
			string deleted = older.FileName;
			Dialogs.Field<SimpleButton>(form, "m_btnDelete").PerformClick();
			Assert.False(projects.Contains(older));
			Assert.False(File.Exists(deleted));
			Assert.Equal(2, Directory.GetFiles(factory.Folder).Length);
		}
	}
}
