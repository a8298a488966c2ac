using ZalriLio.SQL.Shared;
using Xunit;

public class DiffHelperTests
{
	static string Row(DiffHelper.ComparisonString row)
	{
		return (row.LeftStringPresent ? row.LeftString : "-") + "|" + (row.RightStringPresent ? row.RightString : "-") + (row.Different ? " *" : "");
	}

	[Fact]
	public void CompareStringsPairsEqualChangedAndOneSidedLinesInOrder()
	{
		DiffHelper.ComparisonStrings rows = DiffHelper.CompareStrings(
			"same\r\nold\r\nkeep\r\ngone1\r\ngone2\r\nend\r\n", "same\nnew\nkeep\nend\nextra", true, false);

		string[] expected = { "same|same", "old|new *", "keep|keep", "gone1|- *", "gone2|- *", "end|end", "-|extra *" };
		Assert.Equal(expected.Length, rows.Count);
		for (int i = 0; i < expected.Length; i++)
		{
			Assert.Equal(expected[i], Row(rows[i]));
		}
	}

	[Fact]
	public void CaseAndWhiteSpaceCountOnlyWhenAsked()
	{
		string left = "SELECT  a\tFROM t";
		string right = " select a FROM t";

		Assert.Equal(left + "|" + right, Row(DiffHelper.CompareStrings(left, right, false, true)[0]));
		Assert.True(DiffHelper.CompareStrings(left, right, true, true)[0].Different);
		Assert.True(DiffHelper.CompareStrings(left, right, false, false)[0].Different);
	}

	[Fact]
	public void AMissingTextGivesOneSidedLines()
	{
		DiffHelper.ComparisonStrings rows = DiffHelper.CompareStrings(null, "a\nb", true, true);

		Assert.Equal(2, rows.Count);
		Assert.Equal("-|b *", Row(rows[1]));
	}
}
