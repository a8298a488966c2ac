using System;
using System.Data.Common;
using ZalriLio.SQL.Shared;
using Xunit;

// Against the PostgreSQL stand-in that .ci/run starts (stubs/postgres/pg start).
public class DatabaseTests
{
	const string Server = "localhost";
	const string Login = "zalrilio";
	const string Password = "zalrilio";

	static void Execute(string sqlFormat, string database)
	{
		StandInDatabases.Execute(null, string.Format(sqlFormat, StandInDatabases.Quote(database)));
	}

	[Fact]
	public void GetDatabasesListsTheServersDatabasesAndRefreshesOnRequest()
	{
		string first = "zl_test_" + Guid.NewGuid().ToString("N");
		string second = "zl_test_" + Guid.NewGuid().ToString("N");
		Utils.GetDatabases(Server, false, Login, Password, true);
		Execute("CREATE DATABASE {0}", first);
		try
		{
			Execute("CREATE DATABASE {0}", second);
			try
			{
				Assert.DoesNotContain(first, Utils.GetDatabases(Server, false, Login, Password, false));
				string[] databases = Utils.GetDatabases(Server, false, Login, Password, true);
				Assert.Contains(first, databases);
				Assert.Contains(second, databases);
				Assert.Contains(Login, databases);
			}
			finally
			{
				Execute("DROP DATABASE {0}", second);
			}
		}
		finally
		{
			Execute("DROP DATABASE {0}", first);
		}
	}

	[Fact]
	public void GetDatabasesRefusesAWrongLoginWithTheProvidersError()
	{
		Assert.ThrowsAny<DbException>(() => Utils.GetDatabases(Server, false, Login, "wrong", true));
	}

	[Fact]
	public void LocalWithIntegratedSecurityListsTheDatabasesAndAnUnknownServerThrowsADbException()
	{
		Assert.Contains(Login, Utils.GetDatabases("(local)", true, null, null, true));
		Assert.ThrowsAny<DbException>(() => Utils.GetDatabases("no-such-server", false, Login, Password, true));
	}
}
