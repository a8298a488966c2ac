using System;
using System.Data.Common;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;
using Xunit;

// Windows Forms under Mono shares one X connection; windows on parallel threads miss each other's events.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Two databases on the PostgreSQL stand-in that .ci/run starts. The source has customers (rows 1-3),
// orders and the view big_orders; the database to upgrade has customers only, with row 2 named
// otherwise and no row 3.
public sealed class Databases : IDisposable
{
	public readonly string Source = "zl_pk_src_" + Guid.NewGuid().ToString("N");
	public readonly string Target = "zl_pk_dst_" + Guid.NewGuid().ToString("N");

	public Databases()
	{
		foreach (string name in new string[] { Source, Target })
		{
			Execute(null, "CREATE DATABASE " + Quote(name));
			Execute(name, "CREATE TABLE customers (id integer PRIMARY KEY, name varchar(50))");
			Execute(name, "INSERT INTO customers VALUES (1, 'Ann')");
		}
		Execute(Source, "INSERT INTO customers VALUES (2, 'Bob'), (3, 'Cy')");
		Execute(Source, "CREATE TABLE orders (id integer PRIMARY KEY, customer_id integer)");
		Execute(Source, "CREATE VIEW big_orders AS SELECT * FROM orders WHERE id > 5");
		Execute(Target, "INSERT INTO customers VALUES (2, 'Robert')");
	}

	public ConnectionProperties Connection(string database)
	{
		ConnectionProperties properties = new ConnectionProperties();
		properties.ServerName = "localhost";
		properties.DatabaseName = database;
		properties.UserName = "zalrilio";
		properties.Password = "zalrilio";
		return properties;
	}

	static string Quote(string name)
	{
		return SqlConnections.Factory.CreateCommandBuilder().QuoteIdentifier(name);
	}

	static void Execute(string database, string sql)
	{
		using (DbConnection connection = SqlConnections.OpenConnection("localhost", database, false, "zalrilio", "zalrilio"))
		using (DbCommand command = connection.CreateCommand())
		{
			command.CommandText = sql;
			command.ExecuteNonQuery();
		}
	}

	public void Dispose()
	{
		Execute(null, "DROP DATABASE " + Quote(Source) + " WITH (FORCE)");
		Execute(null, "DROP DATABASE " + Quote(Target) + " WITH (FORCE)");
	}
}
