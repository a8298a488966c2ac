using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.SQLTools.UI.MyComparisonProjects;
using Xunit;

public class ProgramTests : IDisposable
{
	private readonly string folder = App.WritePackages();

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	private static object Field(object owner, string name)
	{
		return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	private static TreeListNode Find(TreeListNodes nodes, string text)
	{
		foreach (TreeListNode node in nodes)
		{
			if ((string)node.GetValue(0) == text)
			{
				return node;
			}
			TreeListNode found = Find(node.Nodes, text);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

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
		App.OpenAndCompare(App.SaveProject(folder));

		Assert.Equal(3, App.Do(delegate { return ComparisonApp.GetCurrentResult().Count; }));
		Assert.Equal(PackageState.Different, App.Pair("Load").GetState());
		Assert.Equal(PackageState.Identical, App.Pair("Same").GetState());
		Assert.Equal(PackageState.OnlyIn1, App.Pair("OnlyLeft").GetState());
		Assert.Equal("different", App.Pair("Load").CompareType.Display.Text);

		// Selecting the pair loads both versions through the loader process and compares them.
		ComparisonItem load = App.Pair("Load");
		App.Do(delegate
		{
			ComparisonApp.SelectionState state = ComparisonApp.SaveSelectionState();
			ComparisonApp.SetLeftPackage(load);
			ComparisonApp.SetRightPackage(load);
			ComparisonApp.ResetLeftSelection();
			ComparisonApp.EndSelectionChange(state);
		});
		App.WaitFor(delegate { return ComparisonApp.GetSelectedResult() != null; });

		PackageContentsView contents = App.Form.GetPackageView().GetPackageContents();
		ComparisonTreeView mainTree = (ComparisonTreeView)Field(contents, "mainTree");
		ComparisonTreeView detailsTree = (ComparisonTreeView)Field(contents, "detailsTree");
		TreeList objects = (TreeList)Field(mainTree, "tree");
		App.WaitFor(delegate { return Find(objects.Nodes, "T1") != null; });
		Assert.Equal("different", App.Do(delegate { return (string)Find(objects.Nodes, "T1").GetValue(1); }));
		Assert.Equal("only in 1", App.Do(delegate { return (string)Find(objects.Nodes, "T2").GetValue(1); }));
		Assert.Equal("only in 2", App.Do(delegate { return (string)Find(objects.Nodes, "S2").GetValue(1); }));

		// The task's properties show in the details, its SQL text side by side.
		App.Do(delegate { objects.FocusedNode = Find(objects.Nodes, "T1"); });
		TreeList properties = (TreeList)Field(detailsTree, "tree");
		TreeListNode sql = App.Do(delegate { return Find(properties.Nodes, "SQLStatement"); });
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
				TreeList rows = (TreeList)Field(view, "tree");
				rows.FocusedNode = Find(rows.Nodes, "SQLStatement");
				return ((Control)Field(view, "textView")).Visible;
			}
		});
		Assert.True(shown);
	}

	[Fact]
	public void RecompareAllComparesEveryPairAgainAndResetDropsTheComparison()
	{
		App.OpenAndCompare(App.SaveProject(folder));
		IComparisonResult first = App.Pair("Load").GetCachedResult();

		bool completed = false;
		EventHandler done = delegate { completed = true; };
		App.Do(delegate
		{
			ComparisonApp.AddComparisonCompleted(done);
			App.Form.OnRecompareAll(null, EventArgs.Empty);
		});
		App.WaitFor(delegate { return completed; });
		App.Do(delegate { ComparisonApp.RemoveComparisonCompleted(done); });

		Assert.NotSame(first, App.Pair("Load").GetCachedResult());
		Assert.Equal(PackageState.Different, App.Pair("Load").GetState());

		App.Do(delegate { App.Form.OnReset(null, EventArgs.Empty); });

		Assert.Null(App.Do(delegate { return ComparisonApp.GetCurrentResult(); }));
		Assert.NotNull(App.Do(delegate { return ComparisonApp.GetCurrentProject(); }));
	}
}
