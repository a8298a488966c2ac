using System;
using System.IO;
using System.Linq;
using ZalriLio.CommandLine.Common;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLPackager.CommandLine;
using ZalriLio.SQLPackager.Common;
using Xunit;
using Project = ZalriLio.SQLPackager.Common.Project;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// On the PostgreSQL stand-in (stubs/postgres/pg start): a source database with the tables items and
// other, and an empty one for the package to upgrade.
public sealed class PackagerDatabases : StandInDatabases
{
	public string Source { get { return Name1; } }
	public string Target { get { return Name2; } }

	public PackagerDatabases() : base("zl_pk")
	{
		Execute(Source, "CREATE TABLE items (id integer PRIMARY KEY, name varchar(20))");
		Execute(Source, "CREATE TABLE other (id integer PRIMARY KEY)");
	}
}

public class CommandLineTests : IClassFixture<PackagerDatabases>, IDisposable
{
	readonly PackagerDatabases databases;
	readonly string location = Path.Combine(Path.GetTempPath(), "zl_pkc_" + Guid.NewGuid().ToString("N"));

	public CommandLineTests(PackagerDatabases databases)
	{
		this.databases = databases;
		Directory.CreateDirectory(location);
	}

	public void Dispose()
	{
		Directory.Delete(location, true);
	}

	ConnectionProperties Connection(string database)
	{
		return new ConnectionProperties { ServerName = "localhost", DatabaseName = database, UserName = "zalrilio", Password = "zalrilio" };
	}

	string[] Both(params string[] more)
	{
		return new[] { "/server1:localhost", "/database1:" + databases.Source, "/username1:zalrilio", "/password1:zalrilio",
			"/server2:localhost", "/database2:" + databases.Target, "/username2:zalrilio", "/password2:zalrilio" }.Concat(more).ToArray();
	}

	// Runs the program's Main; gives the process's exit code and what it printed.
	static ExitCodes Run(string[] args, out string output)
	{
		TextWriter oldOut = Console.Out, oldError = Console.Error;
		StringWriter writer = new StringWriter();
		ExitCode.Value = ExitCodes.OK;
		Console.SetOut(writer);
		Console.SetError(writer);
		try
		{
			Startup.Main(args);
			output = writer.ToString();
			return (ExitCodes)Environment.ExitCode;
		}
		finally
		{
			Console.SetOut(oldOut);
			Console.SetError(oldError);
			ExitCode.Value = ExitCodes.OK;
		}
	}

	// An upgrade of the target to the source as a C# project, with only the table items.
	string SaveProject(Action<Project> change)
	{
		Project project = new Project();
		project.FileName = Path.Combine(location, "shop.spp");
		project.ConnectionProperties1 = Connection(databases.Source);
		project.ConnectionProperties2 = Connection(databases.Target);
		project.UpgradeExistingDatabase = true;
		project.PackageType = PackageType.DotNetCSharpLibrary;
		project.CSharpProjectName = "Shop";
		project.CSharpProjectLocation = location;
		project.PackageInfoNewCollation = "Latin1_General_CI_AS";
		project.PackageInfoNewRecoveryMode = "BULK_LOGGED";
		project.DatabaseObjects.Add(new DatabaseObject(ObjectType.Table, "[public].[items]", ZalriLio.SQLPackager.Common.DifferenceType.Create) { IncludeInPackage = true });
		project.DatabaseObjects.Add(new DatabaseObject(ObjectType.Table, "[public].[other]", ZalriLio.SQLPackager.Common.DifferenceType.Create));
		change(project);
		project.SaveToDisk();
		return project.FileName;
	}

	[Fact]
	public void AProjectFileDrivesTheBuild()
	{
		string output;
		Assert.Equal(ExitCodes.OK, Run(new[] { "/project:" + SaveProject(p => { }) }, out output));
		string folder = Path.Combine(location, "Shop");
		Assert.True(File.Exists(Path.Combine(folder, "Shop.csproj")), output);
		string schema;
		using (Stream file = File.OpenRead(Path.Combine(folder, "Schema.sql.zlib")))
			schema = PackagerEngineTests.Unzip(file);
		Assert.Contains("CREATE TABLE [public].[items]", schema);
		Assert.DoesNotContain("[other]", schema);
		string program = File.ReadAllText(Path.Combine(folder, "Package.cs"));
		Assert.Contains("PACKAGE_UPGRADE_DATABASE = \"True\";", program);
		Assert.Contains("PACKAGE_NEW_COLLATION = \"Latin1_General_CI_AS\";", program);
		Assert.Contains("PACKAGE_NEW_RECOVERY_MODE = \"BULK_LOGGED\";", program);
	}

	[Fact]
	public void AProjectForANewDatabaseBuildsAPackageThatCreatesIt()
	{
		string output;
		Assert.Equal(ExitCodes.OK, Run(new[] { "/project:" + SaveProject(p => p.UpgradeExistingDatabase = false) }, out output));
		string folder = Path.Combine(location, "Shop");
		using (Stream file = File.OpenRead(Path.Combine(folder, "Schema.sql.zlib")))
			Assert.Contains("CREATE TABLE [public].[items]", PackagerEngineTests.Unzip(file));
		Assert.Contains("PACKAGE_UPGRADE_DATABASE = \"False\";", File.ReadAllText(Path.Combine(folder, "Package.cs")));
	}

	[Fact]
	public void AMissingProjectIsNoInput()
	{
		string output;
		Assert.Equal(ExitCodes.NoInput, Run(new[] { "/project:" + Path.Combine(location, "none.spp") }, out output));
		Assert.Contains("none.spp was not found", output);
	}

	[Fact]
	public void ABrokenProjectIsADataError()
	{
		string file = Path.Combine(location, "broken.spp");
		File.WriteAllText(file, "<sqlPackagerProject");
		string output;
		Assert.Equal(ExitCodes.DataError, Run(new[] { "/project:" + file }, out output));
		Assert.Contains("Cannot load the project " + file, output);
	}

	[Fact]
	public void AProjectOfAnUnknownPackageTypeIsAConfigurationError()
	{
		string file = SaveProject(p => { });
		File.WriteAllText(file, File.ReadAllText(file).Replace("packageType=\"DotNetCSharpLibrary\"", "packageType=\"7\""));
		string output;
		Assert.Equal(ExitCodes.Configuration, Run(new[] { "/project:" + file }, out output));
		Assert.Contains("package type 7 cannot be built", output);
	}

	[Theory]
	[InlineData("/location:.", ExitCodes.Usage, "No package name given")]
	[InlineData("/name:Shop", ExitCodes.Usage, "No package location given")]
	public void MissingOutputSwitchesEndWithTheirMessage(string output1, ExitCodes code, string message)
	{
		string output;
		Assert.Equal(code, Run(Both(output1), out output));
		Assert.Contains(message, output);
	}

	[Fact]
	public void OptionsGivenAsAStringArrayHaveTheirDefaultExpanded()
	{
		Parameters parameters = new Parameters();
		foreach (string arg in Both("/name:Shop", "/location:" + location))
		{
			parameters[arg.Substring(1, arg.IndexOf(':') - 1)] = arg.Substring(arg.IndexOf(':') + 1);
		}
		parameters["options"] = new[] { "default" };
		try
		{
			new Runner(parameters).Run();
		}
		finally
		{
			ExitCode.Value = ExitCodes.OK;
		}
		Assert.Contains("IgnoreWhitespace", ((System.Collections.IList)parameters["options"]).Cast<string>());
		Assert.True(File.Exists(Path.Combine(location, "Shop", "Shop.csproj")));
	}
}
