using System;
using System.IO;
using System.Text;
using Xunit;

// The engine keeps its options, filters and caches in one isolated store, so the tests run one by one.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalriLio.DtsCompare.Tests
{
	/// <summary>
	/// Writes package files of the DTS stand-in (stubs/Interop/Dts2000) into a fresh folder.
	/// </summary>
	internal sealed class Packages : IDisposable
	{
		internal readonly string Folder = Path.Combine(Path.GetTempPath(), "dtstest-" + Guid.NewGuid().ToString("N"));
		internal readonly Guid PackageId = Guid.NewGuid();
		internal readonly Guid Version1 = Guid.NewGuid();
		internal readonly Guid Version2 = Guid.NewGuid();
		internal readonly Guid Encrypted = Guid.NewGuid();
		internal readonly Guid OtherPackageId = Guid.NewGuid();

		internal Packages()
		{
			Directory.CreateDirectory(Folder);
		}

		/// <summary>
		/// Package "Load" with two versions that differ (a step changed, a step added, a task removed)
		/// and a password-protected third; package "Other" with one version.
		/// </summary>
		internal string WriteStandard(string name)
		{
			return Write(name,
				Package("Load", PackageId,
					Version(Version1, "2020-01-02T03:04:05", null,
						Step("S1", "first") + Task("T1", "select 1") + Task("T2", "select 2")
						+ "<Connection Name=\"C1\"><Property Name=\"DataSource\" Value=\"srv\" /></Connection>"
						+ "<GlobalVariable Name=\"G1\"><Property Name=\"Value\" Type=\"Int32\" Value=\"3\" /></GlobalVariable>")
					+ Version(Version2, "2020-02-02T03:04:05", null,
						Step("S1", "changed") + Step("S2", "new") + Task("T2", "select 2")
						+ "<Connection Name=\"C1\"><Property Name=\"DataSource\" Value=\"srv\" /></Connection>"
						+ "<GlobalVariable Name=\"G1\"><Property Name=\"Value\" Type=\"Int32\" Value=\"3\" /></GlobalVariable>")
					+ Version(Encrypted, "2020-03-02T03:04:05", "secret", Step("S1", "hidden")))
				+ Package("Other", OtherPackageId, Version(Guid.NewGuid(), "2021-01-01T00:00:00", null, Step("X", "x"))));
		}

		internal string Write(string name, string packages)
		{
			string file = Path.Combine(Folder, name);
			File.WriteAllText(file, "<DtsPackageFile>" + packages + "</DtsPackageFile>", Encoding.UTF8);
			return file;
		}

		internal static string Package(string name, Guid id, string versions)
		{
			return string.Format("<Package Name=\"{0}\" ID=\"{1:B}\" Description=\"{0} package\" Owner=\"sa\" CreationDate=\"2020-01-01T00:00:00\">{2}</Package>", name, id, versions);
		}

		internal static string Version(Guid id, string saved, string password, string content)
		{
			return string.Format("<Version ID=\"{0:B}\" SaveDate=\"{1}\"{2}>{3}</Version>", id, saved, password == null ? "" : " Password=\"" + password + "\"", content);
		}

		internal static string Step(string name, string description)
		{
			return string.Format("<Step Name=\"{0}\"><Property Name=\"Description\" Value=\"{1}\" /></Step>", name, description);
		}

		internal static string Task(string name, string sql)
		{
			return string.Format("<Task Name=\"{0}\" Type=\"ExecuteSQLTask\"><Property Name=\"SQLStatement\" Value=\"{1}\" /></Task>", name, sql);
		}

		public void Dispose()
		{
			try
			{
				Directory.Delete(Folder, true);
			}
			catch (IOException)
			{
			}
		}
	}
}
