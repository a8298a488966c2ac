using System;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.SQLTools.UI.MyComparisonProjects;
using Xunit;

public class ProgramTests : PackageTests
{
	[Fact]
	public void ANewProjectOfAFolderAndASnapshotIsSavedAndOpenedAgain()
	{
		string file = Path.Combine(folder, "new.dtscproj");
		string snapshot = Path.Combine(folder, "a.snp");
		App.Do(delegate
		{
			ComparisonProject project = new ComparisonProject();
			project.LeftSource = (DataSource)ComparisonApp.GetDataSourceFactory().CreateDataSource(DataSourceType.FileSystem);
			project.LeftSource.Paths.Add(Path.Combine(folder, "left"));
			project.RightSource = (DataSource)ComparisonApp.GetDataSourceFactory().CreateDataSource(DataSourceType.Snapshot);
			project.RightSource.Location = snapshot;
			project.CaptureFilterXml();
			project.SaveToDisk(file);
		});

		ComparisonProject opened = App.Do(delegate
		{
			ProjectCollectionBase list = new ProjectCollectionBase();
			((ComparisonProjectFactory)ComparisonApp.GetProjectFactory()).OpenProject(file, (ComparisonDataSourceFactory)ComparisonApp.GetDataSourceFactory(), list);
			return (ComparisonProject)list.Current;
		});

		Assert.True(opened.LeftSource.IsFileSystem);
		Assert.Equal(new object[] { Path.Combine(folder, "left") }, opened.LeftSource.Paths);
		Assert.True(opened.RightSource.IsSnapshot);
		Assert.Equal(snapshot, opened.RightSource.Location);
		// The engine's filters come back from the project file.
		Assert.StartsWith("<FilterConfiguration>", opened.FilterXml);
	}

	[Fact]
	public void CompareListsThePairsWithTheirStatesAndShowsTheSelectedPairsDifferences()
	{
		Compare();

		Assert.Equal(3, App.Do(delegate { return ComparisonApp.GetCurrentResult().Count; }));
		Assert.Equal(PackageState.Different, App.Pair("Load").GetState());
		Assert.Equal(PackageState.Identical, App.Pair("Same").GetState());
		Assert.Equal(PackageState.OnlyIn1, App.Pair("OnlyLeft").GetState());
		Assert.Equal("different", App.Pair("Load").CompareType.Display.Text);

		// Selecting the pair loads both versions through the loader process and compares them.
		ComparisonItem load = App.Pair("Load");
		App.Show(load);

		PackageContentsView contents = App.Form.GetPackageView().GetPackageContents();
		ComparisonTreeView mainTree = (ComparisonTreeView)App.Field(contents, "mainTree");
		ComparisonTreeView detailsTree = (ComparisonTreeView)App.Field(contents, "detailsTree");
		TreeList objects = (TreeList)App.Field(mainTree, "tree");
		App.WaitFor(delegate { return App.Find(objects.Nodes, "T1") != null; });
		Converter<string, string> state = delegate(string name) { return App.Do(delegate { return (string)App.Find(objects.Nodes, name).GetValue(1); }); };
		Assert.Equal("different", state("T1"));
		Assert.Equal("only in 1", state("T2"));
		Assert.Equal("only in 2", state("S2"));

		// The task's properties show in the details, its SQL text side by side.
		App.Do(delegate { objects.FocusedNode = App.Find(objects.Nodes, "T1"); });
		TreeList properties = (TreeList)App.Field(detailsTree, "tree");
		TreeListNode sql = App.Do(delegate { return App.Find(properties.Nodes, "SQLStatement"); });
		Assert.NotNull(sql);
		Assert.Equal("select a, ...", App.Do(delegate { return (string)sql.GetValue(1); }));
		bool shown = App.Do(delegate
		{
			using (Form window = new Form())
			{
				ComparisonTreeView view = new ComparisonTreeView();
				view.ColumnMode = 3;
				view.Dock = DockStyle.Fill;
				window.Controls.Add(view);
				window.Show();
				view.Result = detailsTree.Result;
				TreeList rows = (TreeList)App.Field(view, "tree");
				rows.FocusedNode = App.Find(rows.Nodes, "SQLStatement");
				return ((Control)App.Field(view, "textView")).Visible;
			}
		});
		Assert.True(shown);
	}

	[Fact]
	public void RecompareAllComparesEveryPairAgainAndResetDropsTheComparison()
	{
		Compare();
		IComparisonResult first = App.Pair("Load").GetCachedResult();

		App.Compare(delegate { App.Form.OnRecompareAll(null, EventArgs.Empty); });

		Assert.NotSame(first, App.Pair("Load").GetCachedResult());
		Assert.Equal(PackageState.Different, App.Pair("Load").GetState());

		App.Do(delegate { App.Form.OnReset(null, EventArgs.Empty); });

		Assert.Null(App.Do(delegate { return ComparisonApp.GetCurrentResult(); }));
		Assert.NotNull(App.Do(delegate { return ComparisonApp.GetCurrentProject(); }));
	}
}
