using System;
using System.IO;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;
using Xunit;

// Windows Forms under Mono shares one X connection; windows on parallel threads miss each other's events.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Two databases on the PostgreSQL stand-in that .ci/run starts, and a snapshot file of each: orders is
// the same on both sides, customers has a wider column in 2, only1 and only2 are on one side each.
public sealed class Databases : StandInDatabases
{
	public readonly string Snapshot1 = Path.GetTempFileName();
	public readonly string Snapshot2 = Path.GetTempFileName();

	public Databases() : base("zl_ui")
	{
		Setup(Name1, Snapshot1, "CREATE TABLE customers (id integer PRIMARY KEY, name varchar(50))", "CREATE TABLE only1 (id integer)");
		Setup(Name2, Snapshot2, "CREATE TABLE customers (id integer PRIMARY KEY, name varchar(80))", "CREATE TABLE only2 (id integer)");
	}

	public Project Project(bool snapshots)
	{
		Project project = new Project();
		project.ConnectionProperties1 = Connection(Name1);
		project.ConnectionProperties2 = Connection(Name2);
		project.Database1FileName = snapshots ? Snapshot1 : string.Empty;
		project.Database2FileName = snapshots ? Snapshot2 : string.Empty;
		return project;
	}

	static ConnectionProperties Connection(string database)
	{
		ConnectionProperties properties = new ConnectionProperties();
		properties.ServerName = "localhost";
		properties.DatabaseName = database;
		properties.UserName = "zalrilio";
		properties.Password = "zalrilio";
		return properties;
	}

	static void Setup(string name, string snapshot, params string[] statements)
	{
		Execute(name, "CREATE TABLE orders (id integer, total numeric(10,2))");
		foreach (string sql in statements)
		{
			Execute(name, sql);
		}
		Database database = new Database();
		database.Register(Connection(name), Options.Default);
		database.SaveToDisk(snapshot);
	}

	public override void Dispose()
	{
		base.Dispose();
		File.Delete(Snapshot1);
		File.Delete(Snapshot2);
	}
}
