using System;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;
using Xunit;

// Windows Forms under Mono shares one X connection; windows on parallel threads miss each other's events.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Two databases on the PostgreSQL stand-in that .ci/run starts. The source has customers (rows 1-3),
// orders and the view big_orders; the database to upgrade has customers only, with row 2 named
// otherwise and no row 3.
public sealed class Databases : StandInDatabases
{
	public string Source { get { return Name1; } }
	public string Target { get { return Name2; } }

	public Databases() : base("zl_pk_ui")
	{
		foreach (string name in new string[] { Source, Target })
		{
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
}
