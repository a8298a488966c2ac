using System;
using System.Data.Common;
using ZalriLio.SQL.Shared;

// Two new databases on the PostgreSQL stand-in that .ci/run starts (stubs/postgres/pg start), dropped
// when the tests are done. Each test project's fixture (Databases) fills them.
public abstract class StandInDatabases : IDisposable
{
	public const string Server = "localhost";
	public const string Login = "zalrilio";
	public const string Password = "zalrilio";
	public readonly string Name1;
	public readonly string Name2;

	protected StandInDatabases(string prefix)
	{
		Name1 = prefix + "1_" + Guid.NewGuid().ToString("N");
		Name2 = prefix + "2_" + Guid.NewGuid().ToString("N");
		Execute(null, "CREATE DATABASE " + Quote(Name1));
		Execute(null, "CREATE DATABASE " + Quote(Name2));
	}

	public static string Quote(string name)
	{
		return SqlConnections.Factory.CreateCommandBuilder().QuoteIdentifier(name);
	}

	/// <summary>
	/// Runs the SQL in the database (null: the login's own), the values as parameters @p0, @p1, ...
	/// </summary>
	public static void Execute(string database, string sql, params object[] values)
	{
		using (DbConnection connection = SqlConnections.OpenConnection(Server, database, false, Login, Password))
		using (DbCommand command = connection.CreateCommand())
		{
			command.CommandText = sql;
			for (int i = 0; i < values.Length; i++)
			{
				DbParameter parameter = command.CreateParameter();
				parameter.ParameterName = "p" + i;
				parameter.Value = values[i] ?? DBNull.Value;
				command.Parameters.Add(parameter);
			}
			command.ExecuteNonQuery();
		}
	}

	public virtual void Dispose()
	{
		Execute(null, "DROP DATABASE " + Quote(Name1) + " WITH (FORCE)");
		Execute(null, "DROP DATABASE " + Quote(Name2) + " WITH (FORCE)");
	}
}
