using System;
using System.IO;
using System.Reflection;
using Xunit;
using ZalriLio.CommandLine.Common;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.CommandLine;
using ZalriLio.SQLCompare.Engine;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Two databases on the PostgreSQL stand-in (stubs/postgres/pg start): only1 (with a view on it) only
// in 1, only2 only in 2, changed differs, and the procedure lower differs only in the case of its text.
public sealed class Databases : StandInDatabases
{
	public Databases() : base("zl_cl")
	{
		Setup(Name1, "CREATE TABLE only1 (id integer CONSTRAINT pk_only1 PRIMARY KEY)", "CREATE VIEW v1 AS SELECT id FROM only1",
			"CREATE TABLE changed (id integer, name varchar(20))", "CREATE PROCEDURE lower() LANGUAGE sql AS $$SELECT 1$$");
		Setup(Name2, "CREATE TABLE only2 (id integer)",
			"CREATE TABLE changed (id integer, name varchar(10))", "CREATE PROCEDURE lower() LANGUAGE sql AS $$select 1$$");
	}

	static void Setup(string name, params string[] statements)
	{
		foreach (string sql in statements)
		{
			Execute(name, sql);
		}
	}

}

public class CommandLineTests : IClassFixture<Databases>, IDisposable
{
	readonly Databases databases;
	readonly string folder = Path.Combine(Path.GetTempPath(), "zl_cl_" + Guid.NewGuid().ToString("N"));

	public CommandLineTests(Databases databases)
	{
		this.databases = databases;
		Directory.CreateDirectory(folder);
	}

	public void Dispose()
	{
		Directory.Delete(folder, true);
	}

	string[] Live(int index, string database)
	{
		return new[] { "/server" + index + ":localhost", "/database" + index + ":" + database, "/username" + index + ":zalrilio", "/password" + index + ":zalrilio" };
	}

	string[] Both(params string[] more)
	{
		return Live(1, databases.Name1).Concat(Live(2, databases.Name2)).Concat(more);
	}

	// Runs the program's Main; gives its exit code, standard output and error.
	static ExitCodes Run(string[] args, out string output)
	{
		TextWriter oldOut = Console.Out, oldError = Console.Error;
		StringWriter writer = new StringWriter();
		ExitCode.Value = ExitCodes.OK;
		Console.SetOut(writer);
		Console.SetError(writer);
		try
		{
			typeof(CommandProcessor).Assembly.GetType("ZalriLio.SQLCompare.CommandLine.Startup")
				.GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, new object[] { args });
			output = writer.ToString();
			return ExitCode.Value;
		}
		finally
		{
			Console.SetOut(oldOut);
			Console.SetError(oldError);
			ExitCode.Value = ExitCodes.OK;
		}
	}

	string Snapshot(string database)
	{
		Database snapshot = new Database();
		snapshot.Register(new ConnectionProperties { ServerName = "localhost", DatabaseName = database, UserName = "zalrilio", Password = "zalrilio" }, Options.Default);
		string file = Path.Combine(folder, database + ".snp");
		snapshot.SaveToDisk(file);
		return file;
	}

	[Fact]
	public void TwoDatabasesPrintTheirDifferences()
	{
		string output;
		Assert.Equal(ExitCodes.OK, Run(Both(), out output));
		Assert.Matches(@"Table +\[public\]\.\[only1\] +only in database 1", output);
		Assert.Matches(@"Table +\[public\]\.\[only2\] +only in database 2", output);
		Assert.Matches(@"Table +\[public\]\.\[changed\] +different", output);
		Assert.DoesNotContain("[lower]", output);
	}

	[Fact]
	public void VerbosePrintsTheEnginesProgress()
	{
		string output;
		Assert.Equal(ExitCodes.OK, Run(Both("/verbose", "/scriptfile:" + Path.Combine(folder, "sync.sql")), out output));
		Assert.Contains("Reading tables", output);
		Assert.Contains("Script built", output);
	}

	[Fact]
	public void ASnapshotStandsForEitherSide()
	{
		string snapshot1 = Snapshot(databases.Name1);
		string output;
		Assert.Equal(ExitCodes.NoDifferences, Run(new[] { "/snapshot2:" + snapshot1 }.Concat(Live(1, databases.Name1)), out output));
		Assert.Contains("identical", output);
		string[] args = new[] { "/snapshot1:" + snapshot1 }.Concat(Live(2, databases.Name2));
		Assert.Equal(ExitCodes.OK, Run(args, out output));
		Assert.Matches(@"Table +\[public\]\.\[only2\] +only in database 2", output);
	}

	[Fact]
	public void TheScriptFileHoldsOnlyTheIncludedObjects()
	{
		string script = Path.Combine(folder, "sync.sql");
		string output;
		Assert.Equal(ExitCodes.OK, Run(Both("/scriptfile:" + script, "/include:Table", "/include:View", "/exclude:Table:only2"), out output));
		string sql = File.ReadAllText(script);
		Assert.Contains("CREATE TABLE [public].[only1]", sql);
		Assert.Contains("CREATE VIEW", sql);
		Assert.DoesNotContain("only2", sql);
		Assert.DoesNotContain("lower", sql);
	}

	[Fact]
	public void OptionsNameEngineOptions()
	{
		string output;
		Run(Both("/options:default,CaseSensitiveObjectDefinition"), out output);
		Assert.Matches(@"StoredProcedure +\[public\]\.\[lower\] +different", output);
	}

	[Fact]
	public void CaseSensitiveOptionsMatchNamesWithCase()
	{
		string output;
		Run(Both("/options:CaseSensitiveObjectDefinition", "/include:Table:ONLY1", "/include:Table:changed"), out output);
		Assert.Contains("[changed]", output);
		Assert.DoesNotContain("[only1]", output);
	}

	[Fact]
	public void ThePackagerGetsTheScriptOfTheObjectsItsRulesKeep()
	{
		Parameters parameters = new Parameters();
		foreach (string arg in Both())
		{
			parameters[arg.Substring(1, arg.IndexOf(':') - 1)] = arg.Substring(arg.IndexOf(':') + 1);
		}
		DBObjectTypeRuleMatcherFactory matchers = new DBObjectTypeRuleMatcherFactory(false);
		parameters.InitRules(new DBObjectTypeRuleFactory(), matchers);
		foreach (Rule rule in parameters.Rules.RuleFactory.CreateRule(RuleType.Exclude, new System.Collections.ArrayList { "Table", "public.only1" }))
		{
			rule.Matcher = matchers.CreateMatcher(rule);
			parameters.Rules.AddRule(rule);
		}
		using (CommandProcessor processor = new CommandProcessor(parameters) { ForceExecutionBlock = true })
		{
			string sql = processor.GetComparisonExecutionBlock().ToString();
			Assert.Contains("DROP TABLE [public].[only2]", sql);
			Assert.DoesNotContain("CREATE TABLE [public].[only1]", sql);
		}
	}

	[Fact]
	public void ADatabaseThatCannotBeReachedEndsWithUnavailable()
	{
		string output;
		string[] args = Live(1, "zl_missing").Concat(Live(2, databases.Name2));
		Assert.Equal(ExitCodes.Unavailable, Run(args, out output));
		Assert.Contains("Cannot read database 1 (zl_missing)", output);
	}

	[Fact]
	public void AnUnreadableSnapshotEndsWithNoInput()
	{
		string snapshot = Path.Combine(folder, "broken.snp");
		File.WriteAllText(snapshot, "<database");
		string output;
		Assert.Equal(ExitCodes.NoInput, Run(new[] { "/snapshot1:" + snapshot }.Concat(Live(2, databases.Name2)), out output));
		Assert.Contains("Cannot read the snapshot " + snapshot, output);
	}

	[Fact]
	public void AnUnwritableScriptFileEndsWithCantCreate()
	{
		string output;
		Assert.Equal(ExitCodes.CantCreate, Run(Both("/scriptfile:" + Path.Combine(folder, "missing", "sync.sql")), out output));
		Assert.Contains("Cannot write the script file", output);
	}
}

static class ArrayExtensions
{
	public static string[] Concat(this string[] first, string[] second)
	{
		string[] all = new string[first.Length + second.Length];
		first.CopyTo(all, 0);
		second.CopyTo(all, first.Length);
		return all;
	}
}
