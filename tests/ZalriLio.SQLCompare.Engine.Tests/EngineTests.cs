using System;
using System.Collections.Generic;
using System.IO;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;
using Xunit;

public class EngineTests : IClassFixture<Databases>
{
	readonly Databases databases;

	public EngineTests(Databases databases)
	{
		this.databases = databases;
	}

	static Dictionary<string, DifferenceType> Types(Differences differences)
	{
		Dictionary<string, DifferenceType> types = new Dictionary<string, DifferenceType>();
		foreach (Difference difference in differences)
		{
			types.Add(difference.DatabaseObjectType + " " + difference.Name, difference.Type);
		}
		return types;
	}

	static Difference Find(Differences differences, string name)
	{
		foreach (Difference difference in differences)
		{
			if (difference.Name == name)
			{
				return difference;
			}
		}
		return null;
	}

	[Fact]
	public void RegisteredDatabasesCompareWithTheRightDifferenceTypes()
	{
		Dictionary<string, DifferenceType> types = Types(databases.Database1.CompareWith(databases.Database2, Options.Default));
		Assert.Equal(DifferenceType.OnlyIn1, types["Table [public].[only1]"]);
		Assert.Equal(DifferenceType.OnlyIn2, types["Table [public].[only2]"]);
		Assert.Equal(DifferenceType.Different, types["Table [public].[changed]"]);
		Assert.Equal(DifferenceType.Different, types["View [public].[v]"]);
		Assert.Equal(DifferenceType.Equal, types["StoredProcedure [public].[p]"]);
		Assert.Equal(DifferenceType.Equal, types["Schema [public]"]);
	}

	[Fact]
	public void ACancelledRegisterStops()
	{
		Database database = new Database();
		database.Status += (sender, e) => database.CancelOperation();
		Assert.Throws<OperationCancelledException>(() => database.Register(Databases.Connection(databases.Name1), Options.Default));
	}

	[Fact]
	public void ASnapshotComparesWithTheLiveDatabaseLikeTheRegisteredOne()
	{
		string file = Path.GetTempFileName();
		try
		{
			databases.Database1.SaveToDisk(file);
			Database snapshot = new Database();
			snapshot.LoadFromDisk(file);
			Assert.Equal(databases.Database1.DateScripted, snapshot.DateScripted);
			Assert.Equal(databases.Name1, snapshot.ConnectionProperties.DatabaseName);
			Options options = Options.Default & ~Options.IgnoreWhiteSpace | Options.CaseSensitiveObjectDefinition;
			Assert.Equal(Types(databases.Database1.CompareWith(databases.Database2, options)), Types(snapshot.CompareWith(databases.Database2, options)));
		}
		finally
		{
			File.Delete(file);
		}
	}

	[Fact]
	public void ScriptObjectGivesNamedRegions()
	{
		Differences differences = databases.Database1.CompareWith(databases.Database2, Options.Default);
		Regions table = new Work().ScriptObject(Find(differences, "[public].[only1]").ObjectIn1, Options.Default);
		Assert.Equal(2, table.Count);
		Assert.Equal("[public].[only1]", table[0].Name);
		Assert.StartsWith("CREATE TABLE [public].[only1]", table[0].SQL);
		Assert.Equal("pk_only1", table[1].Name);
		Assert.Contains("ADD CONSTRAINT [pk_only1] PRIMARY KEY ([id])", table[1].SQL);
		Regions view = new Work().ScriptObject(Find(differences, "[public].[v]").ObjectIn2, Options.Default);
		Assert.Equal("[public].[v]", view[0].Name);
		Assert.StartsWith("CREATE VIEW [public].[v]", view[0].SQL);
		Assert.Equal(0, new Work().ScriptObject(null, Options.Default).Count);
	}

	[Fact]
	public void ARoutineShownWithoutItsCreateIsScriptedWithItsParameters()
	{
		Databases.Execute(databases.Name1, "CREATE FUNCTION total(cid integer, note varchar) RETURNS integer LANGUAGE sql AS $$SELECT cid$$;"
			+ " CREATE PROCEDURE keep(x numeric) LANGUAGE sql AS $$SELECT x$$");
		Database database = new Database();
		database.Register(Databases.Connection(databases.Name1), Options.Default);
		Differences differences = database.CompareWith(databases.Database2, Options.Default);
		Assert.StartsWith("CREATE FUNCTION [public].[total](@cid int, @note varchar)\r\nRETURNS int\r\nAS",
			new Work().ScriptObject(Find(differences, "[public].[total]").ObjectIn1, Options.Default)[0].SQL);
		Assert.StartsWith("CREATE PROCEDURE [public].[keep] @x numeric\r\nAS",
			new Work().ScriptObject(Find(differences, "[public].[keep]").ObjectIn1, Options.Default)[0].SQL);
	}

	[Fact]
	public void BuildFromDifferencesCreatesAltersAndDropsTheSelectedOnly()
	{
		Differences differences = databases.Database1.CompareWith(databases.Database2, Options.Default);
		Find(differences, "[public].[v]").Selected = false;
		Work work = new Work();
		work.BuildFromDifferences(differences, null, false);
		string script = work.ExecutionBlock.ToString();
		Assert.Contains("CREATE TABLE [public].[only1]", script);
		Assert.Contains("ALTER TABLE [public].[changed] ADD [extra] int NULL", script);
		Assert.Contains("ALTER TABLE [public].[changed] ALTER COLUMN [name] varchar(20) NULL", script);
		Assert.Contains("DROP TABLE [public].[only2]", script);
		Assert.DoesNotContain("[public].[v]", script);
		Assert.DoesNotContain("[public].[p]", script);
	}

	[Fact]
	public void BuildFromDifferencesCreatesObjectsAfterThoseTheyNeed()
	{
		Work work = new Work();
		work.BuildFromDifferences(databases.Database1.CompareWith(databases.Database2, Options.Default), null, false);
		string script = work.ExecutionBlock.ToString();
		Assert.True(script.IndexOf("CREATE VIEW [public].[b_view]") < script.IndexOf("CREATE VIEW [public].[a_view]"));
		Assert.True(script.IndexOf("CREATE TABLE [public].[only1]") < script.IndexOf("CREATE VIEW [public].[b_view]"));
		int foreignKey = script.IndexOf("ALTER TABLE [public].[child] ADD CONSTRAINT [fk_child] FOREIGN KEY ([parent]) REFERENCES [public].[only1] ([id])");
		Assert.True(script.IndexOf("CREATE TABLE [public].[only1]") < foreignKey && script.IndexOf("CREATE TABLE [public].[child]") < foreignKey);
	}

	[Fact]
	public void WhiteSpaceAndCaseOptionsDecideEquality()
	{
		Database database1 = databases.Database1;
		Dictionary<string, DifferenceType> types = Types(database1.CompareWith(databases.Database2, Options.Default));
		Assert.Equal(DifferenceType.Equal, types["StoredProcedure [public].[ws]"]);
		Assert.Equal(DifferenceType.Equal, types["StoredProcedure [public].[lower]"]);
		types = Types(database1.CompareWith(databases.Database2, Options.Default & ~Options.IgnoreWhiteSpace | Options.CaseSensitiveObjectDefinition));
		Assert.Equal(DifferenceType.Different, types["StoredProcedure [public].[ws]"]);
		Assert.Equal(DifferenceType.Different, types["StoredProcedure [public].[lower]"]);
	}

	[Fact]
	public void AProjectIsSavedAndLoadedWithBothSidesAndItsOptions()
	{
		Project project = new Project();
		project.ConnectionProperties1 = Databases.Connection("one");
		project.ConnectionProperties2.ServerName = "other";
		project.ConnectionProperties2.IntegratedSecurity = true;
		project.Database2FileName = "two.snapshot";
		project.Options = Options.IgnoreKeys | Options.DontPrompt;
		string file = Path.GetTempFileName();
		try
		{
			project.SaveToDisk(file);
			Project loaded = Project.LoadFromDisk(file);
			Assert.Equal(file, loaded.FileName);
			Assert.Equal(project.Options, loaded.Options);
			Assert.Equal("one", loaded.ConnectionProperties1.DatabaseName);
			Assert.Equal("zalrilio", loaded.ConnectionProperties1.Password);
			Assert.Equal("", loaded.Database1FileName);
			Assert.Equal("other", loaded.ConnectionProperties2.ServerName);
			Assert.True(loaded.ConnectionProperties2.IntegratedSecurity);
			Assert.Equal("two.snapshot", loaded.Database2FileName);
		}
		finally
		{
			File.Delete(file);
		}
	}
}
