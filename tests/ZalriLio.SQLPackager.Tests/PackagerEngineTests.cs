using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using ZalriLio.Compression.ZLib;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLPackager.Common;
using ZalriLio.SQLPackager.Engine;
using Xunit;

public class PackagerEngineTests : IDisposable
{
	// The path as the callers write it, with backslashes.
	static readonly string Templates = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SQL Packager Code Templates\\C#");
	readonly string location = Path.Combine(Path.GetTempPath(), "zl_pkg_" + Guid.NewGuid().ToString("N"));

	public PackagerEngineTests()
	{
		Directory.CreateDirectory(location);
	}

	public void Dispose()
	{
		Directory.Delete(location, true);
	}

	internal static ExecutionBlock Block(string sql)
	{
		ExecutionBlock block = new ExecutionBlock();
		block.AddBlock(sql);
		return block;
	}

	internal static string Unzip(Stream stream)
	{
		using (StreamReader reader = new StreamReader(new CompressionStream(stream, false), Encoding.UTF8))
		{
			return reader.ReadToEnd();
		}
	}

	internal static ProcessResult Start(string fileName, string arguments, params string[] unsetVariables)
	{
		ProcessStartInfo start = new ProcessStartInfo(fileName, arguments);
		start.UseShellExecute = false;
		start.RedirectStandardOutput = true;
		start.RedirectStandardError = true;
		foreach (string name in unsetVariables)
		{
			start.EnvironmentVariables.Remove(name);
		}
		using (Process process = Process.Start(start))
		{
			string error = process.StandardError.ReadToEndAsync().Result;
			string output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			return new ProcessResult { ExitCode = process.ExitCode, Output = output, Error = error };
		}
	}

	internal class ProcessResult
	{
		public int ExitCode;
		public string Output;
		public string Error;
	}

	[Fact]
	public void CsProjectHoldsBothScriptsAndTheValuesAndCompiles()
	{
		using (PackagerEngine engine = new PackagerEngine(Templates, location, "Shop", Block("CREATE TABLE [dbo].[t] ([id] int)"), Block("INSERT INTO [dbo].[t] VALUES (1)"), OutputType.CsProject, true))
		{
			engine.AddProperty("PACKAGE_DATABASE_NAME", "ShopDb");
			engine.AddProperty("PACKAGE_NOTES", "Say \"hi\"\r\nC:\\x");
			engine.Package();
		}
		string folder = Path.Combine(location, "Shop");
		using (Stream schema = File.OpenRead(Path.Combine(folder, "Schema.sql.zlib")))
			Assert.Equal("CREATE TABLE [dbo].[t] ([id] int)\r\nGO\r\n", Unzip(schema));
		using (Stream data = File.OpenRead(Path.Combine(folder, "Data.sql.zlib")))
			Assert.Equal("INSERT INTO [dbo].[t] VALUES (1)\r\nGO\r\n", Unzip(data));
		string program = File.ReadAllText(Path.Combine(folder, "Package.cs"));
		Assert.Contains("PACKAGE_DATABASE_NAME = \"ShopDb\";", program);
		Assert.Contains("PACKAGE_NOTES = \"Say \\\"hi\\\"\\u000d\\u000aC:\\\\x\";", program);
		Assert.Contains("PACKAGE_COMPRESSED = \"True\";", program);

		ProcessResult build = Start("dotnet", "build \"" + Path.Combine(folder, "Shop.csproj") + "\" -nologo -v:q -nodeReuse:false -p:UseSharedCompilation=false",
			"MSBuildExtensionsPath", "MSBuildSDKsPath", "MSBUILD_EXE_PATH", "MSBuildLoadMicrosoftTargetsReadOnly", "VSTEST_HOST_DEBUG");
		Assert.True(build.ExitCode == 0, build.Output + build.Error);
		Assert.True(File.Exists(Path.Combine(folder, "bin", "Debug", "net48", "Shop.exe")));
	}

	[Fact]
	public void ExeCarriesTheScriptsAndReportsAServerItCannotReach()
	{
		using (PackagerEngine engine = new PackagerEngine(Templates, location, "Shop", Block("CREATE TABLE [t] ([id] int)"), new ExecutionBlock(), OutputType.Executable, true))
		{
			engine.AddProperty("PACKAGE_DATABASE_NAME", "ShopDb");
			engine.Package();
		}
		string exe = Path.Combine(location, "Shop.exe");
		Assembly package = Assembly.Load(File.ReadAllBytes(exe));
		Assert.Equal("CREATE TABLE [t] ([id] int)\r\nGO\r\n", Unzip(package.GetManifestResourceStream("Schema.sql.zlib")));
		Assert.Equal("", Unzip(package.GetManifestResourceStream("Data.sql.zlib")));

		ProcessResult run = Start("mono", "\"" + exe + "\" /server:127.0.0.1,1 /username:sa /password:x");
		Assert.Equal(2, run.ExitCode);
		Assert.Contains("Cannot connect to the server 127.0.0.1,1", run.Error);
	}

	[Fact]
	public void ABadPackageNameIsRefused()
	{
		using (PackagerEngine engine = new PackagerEngine(Templates, location, "1 Shop", new ExecutionBlock(), new ExecutionBlock(), OutputType.Executable, false))
		{
			Assert.Throws<PackagerException>(() => engine.Package());
		}
		Assert.Empty(Directory.GetFileSystemEntries(location));
	}
}
