using System.Collections;
using ZalriLio.CommandLine.Common;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLDataCompare.CommandLine;
using Xunit;

public class RunnerTests : IClassFixture<Databases>
{
	readonly Databases databases;

	public RunnerTests(Databases databases)
	{
		this.databases = databases;
	}

	// The first database's switches.
	Parameters Database1()
	{
		Parameters parameters = new Parameters();
		parameters["server1"] = Databases.Server;
		parameters["database1"] = databases.Name1;
		parameters["username1"] = Databases.Login;
		parameters["password1"] = Databases.Password;
		return parameters;
	}

	[Fact]
	public void RunnerFromParametersGivesTheSameExecutionBlock()
	{
		Parameters parameters = Database1();
		parameters["server2"] = Databases.Server;
		parameters["database2"] = databases.Name2;
		parameters["username2"] = Databases.Login;
		parameters["password2"] = Databases.Password;
		parameters["exclude"] = "Table:public\\.other";
		parameters["options"] = new ArrayList { "IgnoreFillFactor", "DisableKeys", "DisableTriggers", "UseTransactions" };

		using (Runner runner = new Runner(parameters) { ForceExecutionBlock = true })
		using (ExecutionBlock block = runner.GetExecutionBlock())
		{
			Assert.Equal(SqlProviderTests.ItemsScript, block.ToString());
		}
	}

	[Fact]
	public void RunnerWithoutASecondDatabaseFailsAsAUserError()
	{
		Parameters parameters = new Parameters();
		parameters["database1"] = databases.Name1;

		using (Runner runner = new Runner(parameters))
		{
			Assert.Throws<FatalExecutionException>(() => runner.GetExecutionBlock());
		}
	}

	[Fact]
	public void WithoutASecondDatabaseTheRowsOfTheTablesNamedAreAllInserted()
	{
		Parameters parameters = Database1();
		parameters["include"] = "other";

		using (Runner runner = new Runner(parameters) { Database2Optional = true })
		using (ExecutionBlock block = runner.GetExecutionBlock())
		{
			Assert.Contains("INSERT INTO [public].[other] ([id], [v]) VALUES (1, N'x')", block.ToString());
			Assert.DoesNotContain("[items]", block.ToString());
		}
	}
}
