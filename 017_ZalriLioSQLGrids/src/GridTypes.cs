/*
 * Declares the grid's shared small types: paint and cell-layout enums, the cell-format event
 * delegate, the sortable contract and the sort direction.
 */
namespace ZalriLio.SQL.Grids
{
	internal enum ColumnPaintState
	{
		Up,
		Down
	}
}

namespace ZalriLio.SQL.Grids
{

	public enum ControlGridCellStyle
	{
		ControlOnTop,
		ControlOneLineBelow
	}
}

namespace ZalriLio.SQL.Grids
{

	public delegate void FormatCellEventHandler(object sender, FormatCellEventArgs e);
}

namespace ZalriLio.SQL.Grids
{
	public interface ISortable
	{
		void Sort (SortingObject sortingObject);
	}
}

namespace ZalriLio.SQL.Grids
{

	public enum SortDirection
	{
		Descending,
		Ascending
	}
}
