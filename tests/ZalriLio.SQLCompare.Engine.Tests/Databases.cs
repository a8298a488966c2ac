using System;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;

// Two databases on the PostgreSQL stand-in that .ci/run starts (stubs/postgres/pg start), registered
// once: only1/only2 are tables on one side, changed has an extra and a changed column in 1, v is a
// changed view, p an identical procedure, ws and lower differ only in white space and case, and the
// view a_view (only in 1) reads b_view (only in 1), and the table child (only in 1) refers to only1.
public sealed class Databases : StandInDatabases
{
	public readonly Database Database1 = new Database();
	public readonly Database Database2 = new Database();

	public Databases() : base("zl_sc")
	{
		Setup(Name1, "CREATE TABLE only1 (id integer CONSTRAINT pk_only1 PRIMARY KEY)",
			"CREATE TABLE changed (id integer NOT NULL, name varchar(20), extra integer)",
			"CREATE VIEW v AS SELECT id, name FROM changed",
			"CREATE PROCEDURE ws() LANGUAGE sql AS $$SELECT 1$$",
			"CREATE PROCEDURE lower() LANGUAGE sql AS $$SELECT 1$$",
			"CREATE VIEW b_view AS SELECT id FROM only1",
			"CREATE VIEW a_view AS SELECT id FROM b_view",
			"CREATE TABLE child (id integer, parent integer CONSTRAINT fk_child REFERENCES only1 (id))");
		Setup(Name2, "CREATE TABLE only2 (id integer)",
			"CREATE TABLE changed (id integer NOT NULL, name varchar(10))",
			"CREATE VIEW v AS SELECT id FROM changed",
			"CREATE PROCEDURE ws() LANGUAGE sql AS $$SELECT  1$$",
			"CREATE PROCEDURE lower() LANGUAGE sql AS $$select 1$$");
		Database1.Register(Connection(Name1), Options.Default);
		Database2.Register(Connection(Name2), Options.Default);
	}

	public static ConnectionProperties Connection(string database)
	{
		ConnectionProperties properties = new ConnectionProperties();
		properties.ServerName = Server;
		properties.DatabaseName = database;
		properties.UserName = "zalrilio";
		properties.Password = "zalrilio";
		return properties;
	}

	static void Setup(string name, params string[] statements)
	{
		Execute(name, "CREATE PROCEDURE p() LANGUAGE sql AS $$SELECT 1$$");
		foreach (string sql in statements)
		{
			Execute(name, sql);
		}
	}

}
