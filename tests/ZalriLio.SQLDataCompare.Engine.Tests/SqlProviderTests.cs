using System;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLDataCompare.Engine;
using Xunit;

public class SqlProviderTests : IClassFixture<Databases>
{
	readonly Databases databases;

	public SqlProviderTests(Databases databases)
	{
		this.databases = databases;
	}

	public const string ItemsScript =
		"SET NUMERIC_ROUNDABORT OFF\r\nSET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON\r\nGO\r\n" +
		"SET XACT_ABORT ON\r\nBEGIN TRANSACTION\r\nGO\r\n" +
		"ALTER TABLE [public].[items] NOCHECK CONSTRAINT ALL\r\n" +
		"ALTER TABLE [public].[items] DISABLE TRIGGER ALL\r\n" +
		"DELETE FROM [public].[items] WHERE [id] = 4\r\n" +
		"UPDATE [public].[items] SET [name] = N'changed O''Brien', [data] = 0xFF WHERE [id] = 2\r\n" +
		"SET IDENTITY_INSERT [public].[items] ON\r\n" +
		"INSERT INTO [public].[items] ([id], [name], [data], [created]) VALUES (3, N'only in 1', NULL, NULL)\r\n" +
		"SET IDENTITY_INSERT [public].[items] OFF\r\n" +
		"ALTER TABLE [public].[items] ENABLE TRIGGER ALL\r\n" +
		"ALTER TABLE [public].[items] CHECK CONSTRAINT ALL\r\nGO\r\n" +
		"COMMIT TRANSACTION\r\nGO\r\n";

	[Fact]
	public void GetMigrationSQLScriptsTheSelectedTablesOnly()
	{
		ComparisonSession session = databases.Compare();
		session.TableDifferences["[public].[other]"].Selected = false;

		using (ExecutionBlock block = new SqlProvider().GetMigrationSQL(session, true))
		{
			Assert.Equal(ItemsScript, block.ToString());
		}
	}

	[Fact]
	public void GetMigrationSQLTheOtherWayScriptsDatabase1()
	{
		ComparisonSession session = databases.Compare();
		session.TableDifferences["[public].[items]"].Selected = false;
		SqlProvider provider = new SqlProvider();
		provider.Options = SqlOptions.RunAtClientSide;

		using (ExecutionBlock block = provider.GetMigrationSQL(session, false))
		{
			Assert.Equal("SET NUMERIC_ROUNDABORT OFF\r\nSET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON\r\nGO\r\n" +
				"UPDATE [public].[other] SET [v] = N'y' WHERE [id] = 1\r\nGO\r\n", block.ToString());
		}
	}

	[Fact]
	public void LiteralsAreWrittenSoThatSqlServerTakesThem()
	{
		DateTime date = new DateTime(2024, 12, 31, 23, 59, 58, 997);
		Assert.Equal("NULL", SqlProvider.Literal(null, SqlType.NVarChar));
		Assert.Equal("N'it''s'", SqlProvider.Literal("it's", SqlType.VarChar));
		Assert.Equal("0x00FF10", SqlProvider.Literal(new Blob(new byte[] { 0, 0xFF, 0x10 }), SqlType.VarBinary));
		Assert.Equal("0x", SqlProvider.Literal(new Blob(new byte[0]), SqlType.Image));
		Assert.Equal("'2024-12-31T23:59:58.997'", SqlProvider.Literal(date, SqlType.DateTime));
		Assert.Equal("'2024-12-31T23:59:58.9970000'", SqlProvider.Literal(date, SqlType.DateTime2));
		Assert.Equal("'20241231'", SqlProvider.Literal(date.Date, SqlType.Date));
		Assert.Equal("1", SqlProvider.Literal(true, SqlType.Bit));
		Assert.Equal("1.5", SqlProvider.Literal(1.5m, SqlType.Decimal));
		Assert.Equal("1E+20", SqlProvider.Literal(1e20, SqlType.Float));
	}
}
