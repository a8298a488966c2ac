using System;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLDataCompare.Engine;

// Two databases on the PostgreSQL stand-in that .ci/run starts (stubs/postgres/pg start), each with
// the table items (key, text, binary and date columns) holding identical, changed and one-side rows,
// the table other with one changed row and one the same, and the table nokey without a primary key.
public sealed class Databases : StandInDatabases
{
	public static readonly DateTime Created = new DateTime(2024, 1, 2, 3, 4, 5, 123);

	public Databases() : base("zl_dc")
	{
		foreach (string name in new string[] { Name1, Name2 })
		{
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

	static void Insert(string database, int id, string name, byte[] data, object created)
	{
		Execute(database, "INSERT INTO items VALUES (@p0, @p1, @p2, @p3)", id, name, data, created);
	}
}
