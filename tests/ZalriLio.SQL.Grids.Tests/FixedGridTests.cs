using ZalriLio.SQL.Grids;
using Xunit;

public class FixedGridTests
{
	static FixedGrid MakeGrid(params object[] cells)
	{
		ColumnCollection columns = new ColumnCollection();
		columns.Add(new Column("Name", 100));
		columns.Add(new Column("Size", 60));
		FixedGrid grid = new FixedGrid(columns, cells.Length / 2);
		for (int i = 0; i < cells.Length; i++)
			grid.SetGridCell(i % 2, i / 2, new GridCell(cells[i]));
		return grid;
	}

	static string Rows(Grid grid)
	{
		string text = "";
		for (int row = 0; row < grid.RowCount; row++)
			text += grid[0, row].DisplayText + grid[1, row].DisplayText + " ";
		return text.Trim();
	}

	[Fact]
	public void SortsByOneColumn()
	{
		FixedGrid grid = MakeGrid("c", 3, "a", 1, "d", 4, "b", 2);
		SortingObject sorting = new SortingObject();
		sorting.Add(new SortItem(1, SortDirection.Descending));
		grid.Sort(sorting);
		Assert.Equal("d4 c3 b2 a1", Rows(grid));
	}

	[Fact]
	public void SortsBySeveralColumnsNewestFirst()
	{
		FixedGrid grid = MakeGrid("b", 2, "a", 2, "c", 1, "a", 1, "b", 1);
		SortingObject sorting = new SortingObject();
		sorting.Add(new SortItem(0, SortDirection.Descending));
		sorting.Add(new SortItem(1));
		grid.Sort(sorting);
		Assert.Equal("c1 b1 a1 b2 a2", Rows(grid));
	}

	[Fact]
	public void SortsColumnHoldingNullContent()
	{
		FixedGrid grid = MakeGrid("b", 2, "a", null, "c", 1);
		SortingObject sorting = new SortingObject();
		sorting.Add(new SortItem(1));
		grid.Sort(sorting);
		Assert.Equal("a<NULL> c1 b2", Rows(grid));
	}

	[Fact]
	public void ToCsvStringQuotesEveryField()
	{
		FixedGrid grid = MakeGrid("say \"hi\", all", 1, "x", null);
		Assert.Equal("\"Name\", \"Size\"\r\n\"say \"\"hi\"\", all\", \"1\"\r\n\"x\", \"<NULL>\"", grid.ToCsvString());
	}
}
