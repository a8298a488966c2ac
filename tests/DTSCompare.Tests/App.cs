using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using DevExpress.XtraTreeList.Nodes;
using ZalriLio.SQLTools.UI.MyComparisonProjects;
using Xunit;

// The program's hub is static and its windows live on one thread, so the tests run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The package folder of App.WritePackages, deleted after each test.
public abstract class PackageTests : IDisposable
{
	protected readonly string folder = App.WritePackages();

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	// Compares a project of the folder in the main window; gives the project file.
	protected string Compare()
	{
		string file = App.SaveProject(folder);
		App.OpenAndCompare(file);
		return file;
	}
}

/// <summary>
/// Starts the program as its Main does, up to the licence check and the message loop, on a thread
/// of its own that runs the loop; tests run their steps on that thread.
/// </summary>
internal static class App
{
	private static MainForm form;

	public static MainForm Form
	{
		get
		{
			if (form == null)
			{
				Start();
			}
			return form;
		}
	}

	private static void Set(string field, object value)
	{
		typeof(ComparisonApp).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	private static void Start()
	{
		ManualResetEvent ready = new ManualResetEvent(false);
		Thread thread = new Thread(delegate()
		{
			Set("resources", new ResourceManager(ComparisonApp.GetResourceName("DtsCompare_Resources"), ComparisonApp.GetAssembly()));
			Set("versionInfo", FileVersionInfo.GetVersionInfo(ComparisonApp.GetAssembly().Location));
			SnapshotStatistics host = new SnapshotStatistics();
			Set("activityLog", host);
			Set("themeResources", new ThemeResources());
			Set("uiThread", Thread.CurrentThread);
			host.Initialize();
			NewUser.RemoveAtExit();
			MainForm main = new MainForm();
			IntPtr handle = main.Handle;
			host.SetTargetControl(main);
			Set("mainForm", main);
			form = main;
			ready.Set();
			Application.Run();
		});
		thread.IsBackground = true;
		thread.Start();
		ready.WaitOne();
	}

	/// <summary>
	/// Runs the step on the program's thread.
	/// </summary>
	public static T Do<T>(Func<T> step)
	{
		return (T)Form.Invoke(step);
	}

	public static void Do(MethodInvoker step)
	{
		Form.Invoke(step);
	}

	/// <summary>
	/// Waits (up to a minute) until the condition, asked on the program's thread, holds.
	/// </summary>
	public static void WaitFor(Func<bool> condition)
	{
		DateTime end = DateTime.Now.AddMinutes(1);
		while (!Do(condition))
		{
			Assert.True(DateTime.Now < end, "timed out");
			Thread.Sleep(100);
		}
	}

	/// <summary>
	/// A folder with two sub-folders of package files of the DTS stand-in: "Load" differs (a step
	/// changed, one added, a task's SQL changed, one removed), "Same" does not, "OnlyLeft" is on the
	/// left only.
	/// </summary>
	public static string WritePackages()
	{
		string folder = Path.Combine(Path.GetTempPath(), "dtscompare-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Path.Combine(folder, "left"));
		Directory.CreateDirectory(Path.Combine(folder, "right"));
		Guid load = Guid.NewGuid(), same = Guid.NewGuid();
		string connection = "<Connection Name=\"C1\"><Property Name=\"DataSource\" Value=\"srv\" /></Connection>";
		Write(folder, "left/load.dts", Package("Load", load, "2020-01-02T03:04:05", Step("S1", "first") + Task("T1", "select a,&#10;  b&#10;from t&#10;where x = 1") + Task("T2", "select 2") + connection));
		Write(folder, "right/load.dts", Package("Load", load, "2020-02-02T03:04:05", Step("S1", "changed") + Step("S2", "new") + Task("T1", "select a,&#10;  b, c&#10;from t&#10;where x = 2") + connection));
		Write(folder, "left/same.dts", Package("Same", same, "2020-01-02T03:04:05", Step("S1", "one") + connection));
		Write(folder, "right/same.dts", Package("Same", same, "2020-01-03T03:04:05", Step("S1", "one") + connection));
		Write(folder, "left/old.dts", Package("OnlyLeft", Guid.NewGuid(), "2019-01-02T03:04:05", Step("X", "x")));
		return folder;
	}

	private static void Write(string folder, string name, string package)
	{
		File.WriteAllText(Path.Combine(folder, name), "<DtsPackageFile>" + package + "</DtsPackageFile>", Encoding.UTF8);
	}

	private static string Package(string name, Guid id, string saved, string content)
	{
		return string.Format("<Package Name=\"{0}\" ID=\"{1:B}\" Description=\"{0} package\" Owner=\"sa\" CreationDate=\"2020-01-01T00:00:00\"><Version ID=\"{2:B}\" SaveDate=\"{3}\">{4}</Version></Package>", name, id, Guid.NewGuid(), saved, content);
	}

	private static string Step(string name, string description)
	{
		return string.Format("<Step Name=\"{0}\"><Property Name=\"Description\" Value=\"{1}\" /></Step>", name, description);
	}

	private static string Task(string name, string sql)
	{
		return string.Format("<Task Name=\"{0}\" Type=\"ExecuteSQLTask\"><Property Name=\"SQLStatement\" Value=\"{1}\" /></Task>", name, sql);
	}

	/// <summary>
	/// A project of the two package folders, saved in the folder.
	/// </summary>
	public static string SaveProject(string folder)
	{
		DataSource left = new DataSource(DataSourceType.FileSystem);
		left.Paths.Add(Path.Combine(folder, "left"));
		return SaveProject(folder, left, "test");
	}

	// A project of left and the folder's right packages, saved as folder/name.dtscproj.
	public static string SaveProject(string folder, DataSource left, string name)
	{
		ComparisonProject project = new ComparisonProject();
		DataSource right = new DataSource(DataSourceType.FileSystem);
		right.Paths.Add(Path.Combine(folder, "right"));
		project.LeftSource = left;
		project.RightSource = right;
		string file = Path.Combine(folder, name + ".dtscproj");
		Do(delegate { project.SaveToDisk(file); });
		return file;
	}

	/// <summary>
	/// Opens the project file in the main window and compares it; returns when every pair is compared.
	/// </summary>
	public static void OpenAndCompare(string projectFile)
	{
		Compare(delegate
		{
			Form.OpenProjectFile(projectFile);
			Form.OnCompare(null, EventArgs.Empty);
		});
	}

	// Runs the step; returns when the comparison it starts is completed.
	public static void Compare(MethodInvoker step)
	{
		bool completed = false;
		EventHandler done = delegate { completed = true; };
		Do(delegate
		{
			ComparisonApp.AddComparisonCompleted(done);
			step();
		});
		WaitFor(delegate { return completed; });
		Do(delegate { ComparisonApp.RemoveComparisonCompleted(done); });
	}

	// Selects the pair as a click on it does (on the program's thread).
	public static void Select(ComparisonItem pair)
	{
		ComparisonApp.SelectionState state = ComparisonApp.SaveSelectionState();
		ComparisonApp.SetLeftPackage(pair);
		ComparisonApp.SetRightPackage(pair);
		ComparisonApp.ResetLeftSelection();
		ComparisonApp.EndSelectionChange(state);
	}

	// Selects the pair and waits until it is compared.
	public static void Show(ComparisonItem pair)
	{
		Do(delegate { Select(pair); });
		WaitFor(delegate { return ComparisonApp.GetSelectedResult() != null; });
	}

	// Runs the step; whenever the loop is idle (as in a dialog) look sees each open window.
	public static void WhileIdle(Action<Form> look, MethodInvoker step)
	{
		EventHandler idle = delegate
		{
			foreach (Form open in new System.Collections.ArrayList(Application.OpenForms))
			{
				look(open);
			}
		};
		Do(delegate { Application.Idle += idle; });
		try
		{
			Do(step);
		}
		finally
		{
			Do(delegate { Application.Idle -= idle; });
		}
	}

	// A private field of the owner, declared by its class or by one it derives from.
	public static object Field(object owner, string name)
	{
		Type type = owner.GetType();
		while (type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance) == null)
		{
			type = type.BaseType;
		}
		return type.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}

	// Calls the event handler as its event would.
	public static void Click(object owner, string handler)
	{
		owner.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(owner, new object[] { null, EventArgs.Empty });
	}

	public static TreeListNode Find(TreeListNodes nodes, string text)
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

	public static ComparisonItem Pair(string name)
	{
		return Do(delegate
		{
			foreach (ComparisonItem item in ComparisonApp.GetCurrentResult())
			{
				if (item.Name == name)
				{
					return item;
				}
			}
			return (ComparisonItem)null;
		});
	}
}
