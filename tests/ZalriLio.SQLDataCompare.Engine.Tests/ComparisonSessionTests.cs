using System;
using System.Linq;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLDataCompare.Engine;
using Xunit;

public class ComparisonSessionTests : IClassFixture<Databases>
{
	readonly Databases databases;

	public ComparisonSessionTests(Databases databases)
	{
		this.databases = databases;
	}

	[Fact]
	public void CompareSortsTheRowsIntoTheFourStoresAndReportsATableWithoutKey()
	{
		ComparisonSession session = databases.Compare();

		TableDifference items = session.TableDifferences["[public].[items]"];
		Assert.Equal(new int[] { 3, 1, 1, 1 }, new int[] { items.SameCount, items.DifferentCount, items.In1Count, items.In2Count });
		Assert.Equal("id", items.TableComparisonSetting.Tag);
		Assert.Equal(new object[] { 3, "only in 1", null, null }, items.In1Records.GetRow(0).Values);
		Assert.Equal(new object[] { 4, "only in 2", new Blob(new byte[] { 0xAB }), Databases.Created }, items.In2Records.GetRow(0).Values);
		// Different rows: the key once, then each other column from database 1 and from database 2.
		ResultsStore different = items.DifferentRecords;
		Assert.Equal(new string[] { "id", "name", "name", "data", "data", "created", "created" }, different.Fields.Select(f => f.Name).ToArray());
		Assert.Equal(new object[] { 2, "changed O'Brien", "old", new Blob(new byte[] { 0xFF }), new Blob(new byte[] { 0 }), Databases.Created, Databases.Created }, different.GetRow(0).Values);
		SqlField data = (SqlField)different.Fields[3].OriginalField;
		Assert.Equal(new object[] { 3, 4, FieldType.image, SqlType.VarBinary }, new object[] { data.OrdinalInResults1, data.OrdinalInResults2, data.BaseType, data.SqlType2 });
		Assert.Equal(0, different.Fields[0].OriginalField.OrdinalInResults2);

		Assert.Null(session.TableDifferences["[public].[nokey]"]);
		Assert.Contains(session.Messages, m => m.Contains("[public].[nokey]"));
		Assert.Equal(2, session.TableDifferences.Count);
	}

	[Fact]
	public void KeysEndingInZeroPairWithTheirOwnRows()
	{
		TableDifference other = databases.Compare().TableDifferences["[public].[other]"];
		Assert.Equal(new int[] { 1, 1, 0, 0 }, new int[] { other.SameCount, other.DifferentCount, other.In1Count, other.In2Count });
	}

	[Fact]
	public void SortOrdersTheDisplayRowsAndMoveFindsABookmark()
	{
		ResultsStore identical = databases.Compare().TableDifferences["[public].[items]"].IdenticalRecords;
		int bookmarkOfA = -1;
		for (int i = 0; i < 3; i++)
		{
			if ((string)identical.GetRow(i).Values[1] == "a")
			{
				bookmarkOfA = (int)identical.GetRow(i).Bookmark;
			}
		}

		identical.Sort(1, true);
		Assert.Equal(new object[] { "a", "b", "c" }, new object[] { identical.GetRow(0).Values[1], identical.GetRow(1).Values[1], identical.GetRow(2).Values[1] });
		identical.Sort(2, false);
		Assert.Equal(new object[] { 1, 6, 5 }, new object[] { identical.GetRow(0).Values[0], identical.GetRow(1).Values[0], identical.GetRow(2).Values[0] });
		identical.Sort((b1, b2, state) => (b1 == (long)state ? 0 : 1) - (b2 == (long)state ? 0 : 1), (long)bookmarkOfA);
		Assert.Equal("a", identical.GetRow(0).Values[1]);

		identical.Sort(1, false);
		Assert.True(identical.Move(bookmarkOfA));
		Assert.Equal(2, identical.Position);
		Assert.False(identical.Move(3));
	}

	[Fact]
	public void CancelStopsTheComparison()
	{
		ComparisonSession session = new ComparisonSession(databases.Connection1, databases.Connection2);
		session.Status = (sender, e) => ((ICancellable)sender).CancelOperation();

		Assert.Throws<OperationCancelledException>(() => session.Compare());
		Assert.Equal(0, session.TableDifferences.Count);
	}

	[Fact]
	public void IdenticalValuesComparesNumbersByValueWhateverTheirTypes()
	{
		Assert.True(ResultsStore.IdenticalValues(2, 2L, null));
		Assert.True(ResultsStore.IdenticalValues(1.5m, 1.5, null));
		Assert.False(ResultsStore.IdenticalValues("a", "A", null));
		Assert.False(ResultsStore.IdenticalValues(null, "", null));
	}
}
