using System;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLDataCompare.Engine;
using Xunit;

// Windows Forms under Mono shares one X connection; windows on parallel threads miss each other's events.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Two databases on the PostgreSQL stand-in that .ci/run starts: items has row 1 the same on both sides,
// row 2 with another name and picture, row 3 only in 1 and row 4 only in 2.
public sealed class Databases : StandInDatabases
{
	public Databases() : base("zl_dcui")
	{
		foreach (string name in new string[] { Name1, Name2 })
		{
			Execute(name, "CREATE TABLE items (id integer PRIMARY KEY, name text, data bytea)");
			Execute(name, "INSERT INTO items VALUES (1, 'same', NULL)");
		}
		Execute(Name1, "INSERT INTO items VALUES (2, 'new name', @p0), (3, 'only in 1', NULL)", new byte[] { 1, 2 });
		Execute(Name2, "INSERT INTO items VALUES (2, 'old name', @p0), (4, 'only in 2', NULL)", new byte[] { 1, 3 });
	}

	public SqlConnectionProperties Connection(string database)
	{
		return new SqlConnectionProperties("localhost", database, "zalrilio", "zalrilio");
	}
}
