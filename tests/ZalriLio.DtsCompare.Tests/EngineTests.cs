using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Xml;
using Xunit;
using ZalriLio.DtsCompare.Caching;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Engine.Sql2000;
using ZalriLio.DtsCompare.Interop.Dts2000;
using ZalriLio.DtsCompare.ObjectModel;

namespace ZalriLio.DtsCompare.Tests
{
	public class EngineTests : IDisposable
	{
		private readonly Packages packages = new Packages();
		private readonly DtsEngine engine = new DtsEngine();

		public EngineTests()
		{
			engine.Initialize();
			engine.Filters.Reset();
		}

		public void Dispose()
		{
			engine.Filters.Reset();
			engine.Dispose();
			packages.Dispose();
		}

		private IStructuredStorageFileSource OpenFolder()
		{
			StructuredStorageFiles files = new StructuredStorageFiles();
			foreach (string name in Directory.GetFiles(packages.Folder, "*.dts"))
			{
				StructuredStorageFile file = new StructuredStorageFile(name);
				file.Examine();
				if (file.IsSuccessfullyExamined)
				{
					files.Add(file);
				}
			}
			IStructuredStorageFileSource source = engine.CreateSqlServer2000StructuredStorageFileSource();
			source.StorageFiles = files;
			source.LoadPackageInformation();
			return source;
		}

		private static IComparisonResult Child(IComparisonResult result, string name)
		{
			foreach (IComparisonResult child in result.Children)
			{
				if (child.Name == name)
				{
					return child;
				}
			}
			return null;
		}

		[Fact]
		public void ExaminingAFolderListsPackagesVersionsAndReportsAFileThatIsNoPackage()
		{
			packages.WriteStandard("a.dts");
			string junk = Path.Combine(packages.Folder, "junk.dts");
			File.WriteAllText(junk, "not a package");

			StructuredStorageFile bad = new StructuredStorageFile(junk);
			bad.Examine();
			Assert.True(bad.IsExamined);
			Assert.False(bad.IsSuccessfullyExamined);
			Assert.IsType<StructuredStorageFileExaminationException>(bad.LastError);

			IPackages listed = OpenFolder().Packages;
			Assert.Equal(2, listed.Count);
			IPackage load = listed["Load"];
			Assert.Equal(3, load.Versions.Count);
			IPackageVersion encrypted = load.Versions[packages.Encrypted];
			Assert.True(encrypted.PackageInfo.IsVersionEncrypted);
			Assert.False(load.Versions[packages.Version1].PackageInfo.IsVersionEncrypted);
			Assert.Equal(new DateTime(2020, 2, 2, 3, 4, 5), load.Versions[packages.Version2].PackageInfo.VersionSaveDate);
			Assert.Equal(packages.Encrypted, load.LatestVersion.VersionId);
		}

		[Fact]
		public void LoadingAVersionGivesItsObjectModelAndAWrongPasswordIsReported()
		{
			packages.WriteStandard("a.dts");
			IPackage load = OpenFolder().Packages["Load"];

			IWrapperObject model = (IWrapperObject)load.Versions[packages.Version1].FullLoad(false);
			Assert.Equal("Load", model.Name);
			IWrapperCollection steps = (IWrapperCollection)model["Steps"];
			Assert.Equal(1, steps.Count);
			Assert.Equal(2, ((IWrapperCollection)model["Tasks"]).Count);
			Assert.Contains("select 2", model.ToXml());

			IPackageVersion encrypted = load.Versions[packages.Encrypted];
			Assert.Throws<IncorrectPackagePasswordException>(() => encrypted.FullLoad(false));
			Assert.True(encrypted.NeedsPassword);
			encrypted.Password = "wrong";
			Assert.False(encrypted.IsPasswordCorrect());
			encrypted.Password = "secret";
			Assert.True(encrypted.IsPasswordCorrect());
			Assert.Contains("hidden", ((IWrapper)encrypted.FullLoad(false)).ToXml());
		}

		private static int RunLoader(string target, string file, Guid packageId, Guid versionId, string password)
		{
			return RunLoader(string.Format("/targetfile:\"{0}\" /packagename:Load /packageid:{1:B} /versionid:{2:B} /source:StorageFile /storagefile:\"{3}\"{4}",
				target, packageId, versionId, file, password == null ? "" : " /packagepassword:" + password));
		}

		private static int RunLoader(string arguments)
		{
			string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(DtsEngine).Assembly.CodeBase).LocalPath), "ZalriLio.DtsCompare.PackageLoader.exe");
			ProcessStartInfo start = new ProcessStartInfo(exe, arguments);
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			using (Process process = Process.Start(start))
			{
				process.StandardOutput.ReadToEnd();
				process.StandardError.ReadToEnd();
				process.WaitForExit();
				return process.ExitCode;
			}
		}

		private static object ReadTarget(string target)
		{
			using (FileStream stream = File.OpenRead(target))
			{
				return new BinaryFormatter().Deserialize(stream);
			}
		}

		[Fact]
		public void TheLoaderRunByHandWritesTheModelOrTheError()
		{
			string file = packages.WriteStandard("a.dts");
			string target = Path.Combine(packages.Folder, "out.bin");

			Assert.Equal(0, RunLoader(target, file, packages.PackageId, packages.Version2, null));
			IWrapperObject model = (IWrapperObject)ReadTarget(target);
			Assert.Equal(2, ((IWrapperCollection)model["Steps"]).Count);

			Assert.NotEqual(0, RunLoader(target, file, packages.PackageId, packages.Encrypted, "wrong"));
			Assert.IsType<IncorrectPackagePasswordException>(ReadTarget(target));
		}

		[Fact]
		public void TheLoaderGivenABadCommandLineExitsWithUsage()
		{
			Assert.Equal(64, RunLoader("/bogus"));
		}

		[Fact]
		public void ComparingVersionsFindsChangedAddedAndRemovedObjects()
		{
			packages.WriteStandard("a.dts");
			IPackage load = OpenFolder().Packages["Load"];
			IPackageVersion v1 = load.Versions[packages.Version1], v2 = load.Versions[packages.Version2];
			ComparisonFactory comparisons = engine.CreateComparisonFactory();

			IComparisonResult package = comparisons.CompareAndExpose(v1, v2);
			Assert.True(package.IsDifferent);
			IComparisonResult steps = Child(package, "Steps");
			Assert.True(steps.IsDifferent);
			Assert.True(Child(steps, "S1").IsDifferent);
			Assert.True(Child(Child(steps, "S1"), "Description").IsDifferent);
			Assert.True(Child(steps, "S2").IsOnlyIn2);
			IComparisonResult tasks = Child(package, "Tasks");
			Assert.True(Child(tasks, "T1").IsOnlyIn1);
			Assert.True(Child(tasks, "T2").IsIdentical);
			Assert.True(Child(package, "GlobalVariables").IsIdentical);
			Assert.Contains("<ComparisonResult Result=\"Different\">", comparisons.Compare(v1, v2).ToXml());

			Assert.True(comparisons.Compare(v1, v1).IsIdentical);
			IComparisonResult quick = comparisons.QuickCompare(v1, v2);
			Assert.True(quick.IsDifferent);
			Assert.Equal(ZalriLio.DtsCompare.Lang.TriState.Unknown, quick.HasChildren);
		}

		[Fact]
		public void FiltersChangeWhatIsComparedAndAreSavedAndReadBack()
		{
			packages.WriteStandard("a.dts");
			IPackage load = OpenFolder().Packages["Load"];
			IPackageVersion v1 = load.Versions[packages.Version1], v2 = load.Versions[packages.Version2];
			ComparisonFactory comparisons = engine.CreateComparisonFactory();
			TypePropertyFilter steps = engine.Filters.GetFilterForType(typeof(Step2));

			steps.SetFilterAction("Description", FilterAction.ShowButDoNotCompare);
			IComparisonResult s1 = Child(Child(comparisons.CompareAndExpose(v1, v2), "Steps"), "S1");
			Assert.True(Child(s1, "Description").IsIgnored);
			Assert.True(s1.IsIdentical);

			steps.SetFilterAction("Description", FilterAction.AlwaysHide);
			s1 = Child(Child(comparisons.CompareAndExpose(v1, v2), "Steps"), "S1");
			Assert.Null(Child(s1, "Description"));

			// Setting never-load keeps the loaded data; the caches are cleared to load again.
			steps.SetFilterAction("Description", FilterAction.NeverLoad);
			engine.ClearAllCaches();
			IWrapperObject step = (IWrapperObject)((IWrapperCollection)((IWrapperObject)v1.FullLoad(true))["Steps"]).GetEnumerator().Current0();
			Assert.False(step.Contains("Description"));

			FilterManager copy;
			using (XmlReader reader = new XmlTextReader(new StringReader(engine.Filters.ToXml())))
			{
				copy = new FilterManager(reader);
			}
			Assert.Equal(FilterAction.NeverLoad, copy.GetFilterForType(typeof(Step2)).GetFilterAction("Description"));
			Assert.Equal(FilterAction.AlwaysShow, copy.GetFilterForType(typeof(Step2)).GetFilterAction("Name"));

			// A reset loads the description again.
			engine.Filters.Reset();
			step = (IWrapperObject)((IWrapperCollection)((IWrapperObject)v1.FullLoad(true))["Steps"]).GetEnumerator().Current0();
			Assert.True(step.Contains("Description"));
		}

		[Fact]
		public void ASnapshotOfAServerIsCreatedOpenedAndComparedAndCanBeCancelled()
		{
			string servers = packages.Folder;
			packages.WriteStandard("srv.dts");
			string local = packages.WriteStandard("files.dts");
			Environment.SetEnvironmentVariable("DTS2000_STANDIN_SERVERS", servers);
			try
			{
				Sql2000Server server = (Sql2000Server)engine.CreateSqlServer2000Source();
				server.ConnectionProperties = new ConnectionProperties("srv", "msdb", "sa", "pw");
				server.LoadMetaDataServicesPackages = false;
				server.LoadPackageInformation();
				Assert.Equal(4, server.Packages["Load"].Versions.Count + server.Packages["Other"].Versions.Count);
				Assert.Equal("sa", server.Packages["Load"].LatestVersion.PackageInfo.Owner);

				string snapshotFile = Path.Combine(packages.Folder, "srv.snp");
				Sql2000Snapshot cancelled = engine.CreateSqlServer2000Snapshot(snapshotFile);
				cancelled.Status = delegate { cancelled.CancelOperation(); };
				Assert.Throws<ZalriLio.SQL.Shared.OperationCancelledException>(() => cancelled.Create(engine, server));
				Assert.False(File.Exists(snapshotFile));

				engine.CreateSqlServer2000Snapshot(snapshotFile).Create(engine, server);

				Sql2000Snapshot snapshot = engine.CreateSqlServer2000Snapshot(snapshotFile);
				snapshot.LoadPackageInformation();
				Assert.Equal("srv", snapshot.ConnectionProperties.Server);
				Assert.Empty(snapshot.ConnectionProperties.Password ?? "");
				IPackageVersion fromSnapshot = snapshot.Packages["Load"].Versions[packages.Version2];
				IPackageVersion fromFile = OpenFolder().Packages["Load"].Versions[packages.Version2];
				Assert.True(engine.CreateComparisonFactory().Compare(fromSnapshot, fromFile).IsIdentical);
				Assert.True(engine.CreateComparisonFactory().Compare(snapshot.Packages["Load"].Versions[packages.Version1], fromFile).IsDifferent);

				// An opened snapshot is refreshed from the server it was made from.
				packages.Write("srv.dts", Packages.Package("Load", packages.PackageId, Packages.Version(Guid.NewGuid(), "2022-01-01T00:00:00", null, "")));
				snapshot.Create(engine);
				Sql2000Snapshot refreshed = engine.CreateSqlServer2000Snapshot(snapshotFile);
				refreshed.LoadPackageInformation();
				Assert.Equal(1, refreshed.Packages.Count);
			}
			finally
			{
				Environment.SetEnvironmentVariable("DTS2000_STANDIN_SERVERS", null);
			}
		}

		[Fact]
		public void OptionsAreSavedAndReadBackAndCachesClear()
		{
			long timeout = engine.Options.PackageLoadTimeoutSeconds;
			try
			{
				engine.Options.PackageLoadTimeoutSeconds = 77;
				engine.Options.SaveSettings();
				Assert.Equal(77, new DtsEngineOptions().PackageLoadTimeoutSeconds);
			}
			finally
			{
				engine.Options.PackageLoadTimeoutSeconds = timeout;
				engine.Options.SaveSettings();
			}

			packages.WriteStandard("a.dts");
			IPackageVersion v1 = OpenFolder().Packages["Load"].Versions[packages.Version1];
			v1.FullLoad(false);
			using (CacheManager cache = new CacheManager(engine.Options))
			{
				Assert.NotNull(cache.Get(v1));
				engine.ClearAllCaches();
				Assert.Null(cache.Get(v1));
			}
		}

		[Fact]
		public void AServerThatCannotBeReachedIsReported()
		{
			ConnectionProperties unreachable = new ConnectionProperties("127.0.0.1,1", "msdb", "sa", "pw");
			Assert.ThrowsAny<System.Data.Common.DbException>(() => engine.CreateSqlServerSource(unreachable));
			Assert.Equal(SqlServerVersion.Unknown, unreachable.ServerVersion);

			Sql2000Server server = (Sql2000Server)engine.CreateSqlServer2000Source();
			server.ConnectionProperties = unreachable;
			Assert.ThrowsAny<ServerException>(() => server.LoadPackageInformation());
		}
	}

	internal static class EnumeratorExtensions
	{
		internal static object Current0(this System.Collections.IEnumerator items)
		{
			items.MoveNext();
			return items.Current;
		}
	}
}
