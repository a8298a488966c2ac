using System;
using System.Data.Common;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLDataCompare.Engine;

// Two databases on the PostgreSQL stand-in that .ci/run starts (stubs/postgres/pg start), each with
// the table items (key, text, binary and date columns) holding identical, changed and one-side rows,
// the table other with one changed row and one the same, and the table nokey without a primary key.
public sealed class Databases : IDisposable
{
	public const string Server = "localhost";
	public const string Login = "zalrilio";
	public const string Password = "zalrilio";
	public readonly string Name1 = "zl_dc1_" + Guid.NewGuid().ToString("N");
	public readonly string Name2 = "zl_dc2_" + Guid.NewGuid().ToString("N");
	public static readonly DateTime Created = new DateTime(2024, 1, 2, 3, 4, 5, 123);

	public Databases()
	{
		foreach (string name in new string[] { Name1, Name2 })
		{
			Execute(null, "CREATE DATABASE " + Quote(name));
			Execute(name, "CREATE TABLE items (id serial PRIMARY KEY, name text, data bytea, created timestamp)");
			Execute(name, "CREATE TABLE other (id integer PRIMARY KEY, v text)");
			Execute(name, "CREATE TABLE nokey (a integer)");
			Execute(name, "INSERT INTO nokey VALUES (1)");
			Execute(name, "INSERT INTO other VALUES (1, @p0), (10, 'ten')", name == Name1 ? "x" : "y");
			Insert(name, 1, "b", new byte[] { 1, 2 }, Created);
			Insert(name, 5, "c", new byte[0], Created);
			Insert(name, 6, "a", new byte[] { 1, 2 }, Created);
		}
		Insert(Name1, 2, "changed O'Brien", new byte[] { 0xFF }, Created);
		Insert(Name2, 2, "old", new byte[] { 0 }, Created);
		Insert(Name1, 3, "only in 1", null, null);
		Insert(Name2, 4, "only in 2", new byte[] { 0xAB }, Created);
	}

	public SqlConnectionProperties Connection1
	{
		get { return new SqlConnectionProperties(Server, Name1, Login, Password); }
	}

	public SqlConnectionProperties Connection2
	{
		get { return new SqlConnectionProperties(Server, Name2, Login, Password); }
	}

	public ComparisonSession Compare()
	{
		ComparisonSession session = new ComparisonSession(Connection1, Connection2);
		session.Compare();
		return session;
	}

	static string Quote(string name)
	{
		return SqlConnections.Factory.CreateCommandBuilder().QuoteIdentifier(name);
	}

	static void Insert(string database, int id, string name, byte[] data, object created)
	{
		Execute(database, "INSERT INTO items VALUES (@p0, @p1, @p2, @p3)", id, name, data, created);
	}

	static void Execute(string database, string sql, params object[] values)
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
				if (values[i] == null)
				{
					parameter.DbType = i == 2 ? System.Data.DbType.Binary : System.Data.DbType.DateTime;
				}
				command.Parameters.Add(parameter);
			}
			command.ExecuteNonQuery();
		}
	}

	public void Dispose()
	{
		Execute(null, "DROP DATABASE " + Quote(Name1) + " WITH (FORCE)");
		Execute(null, "DROP DATABASE " + Quote(Name2) + " WITH (FORCE)");
	}
}
