using System;
using System.IO;
using ZalriLio.SQLTools.UI.MyComparisonProjects;
using Xunit;

public class ProjectPersistenceTests : IDisposable
{
	readonly TestProjectFactory factory = new TestProjectFactory();

	public ProjectPersistenceTests() { Directory.CreateDirectory(factory.Folder); }

	public void Dispose() { Directory.Delete(factory.Folder, true); }

	TestProject Save(string name, DateTime lastCompared)
	{
		TestProject project = new TestProject();
		project.DataSource1 = TestSourceFactory.Database("alpha", "sales");
		project.DataSource2 = TestSourceFactory.Snapshot("/tmp/sales.snp");
		project.LastCompared = lastCompared;
		project.Options.Backup = true;
		project.SaveToDisk(Path.Combine(factory.Folder, name + ".proj"));
		return project;
	}

	[Fact]
	public void ASavedProjectLoadsBackWithBothSourcesItsDateAndItsOptions()
	{
		Save("one", new DateTime(2026, 3, 4, 5, 6, 7));

		TestProject loaded = new TestProject();
		string file = Path.Combine(factory.Folder, "one.proj");
		loaded.LoadFromDisk(file, new TestSourceFactory());

		Assert.Equal(file, loaded.FileName);
		Assert.False(loaded.IsNewProject);
		Assert.Equal(new DateTime(2026, 3, 4, 5, 6, 7), loaded.LastCompared);
		TestSource left = Assert.IsType<TestSource>(loaded.DataSource1);
		Assert.Equal(DataSourceType.Database, left.Type);
		Assert.Equal("alpha", left.ServerName);
		Assert.Equal("sales", left.DatabaseName);
		TestSource right = Assert.IsType<TestSource>(loaded.DataSource2);
		Assert.Equal(DataSourceType.Snapshot, right.Type);
		Assert.Equal("/tmp/sales.snp", right.FileName);
		Assert.True(loaded.Options.Backup);
	}

	[Fact]
	public void TheFactoryListsTheProjectFolderNewestFirstAndSkipsADamagedFile()
	{
		Save("older", new DateTime(2025, 1, 1));
		Save("newer", new DateTime(2026, 1, 1));
		File.WriteAllText(Path.Combine(factory.Folder, "damaged.proj"), "<project><dataSource index=");
		ProjectCollectionBase projects = new ProjectCollectionBase();

		factory.LoadProjects(projects, new TestSourceFactory());

		Assert.Equal(2, projects.Count);
		Assert.EndsWith("newer.proj", ((IProject)projects[0]).FileName);
		Assert.EndsWith("older.proj", ((IProject)projects[1]).FileName);
	}

	[Fact]
	public void ASourceNoSupportedTypeReadsGivesPersistProjectException()
	{
		string file = Path.Combine(factory.Folder, "other.proj");
		File.WriteAllText(file, "<project version=\"1\"><dataSource index=\"0\"><Backup /></dataSource></project>");

		Assert.Throws<PersistProjectException>(() => new TestProject().LoadFromDisk(file, new TestSourceFactory()));
	}
}
