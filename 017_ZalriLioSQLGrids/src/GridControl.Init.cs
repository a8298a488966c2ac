using System.Windows.Forms;

namespace ZalriLio.SQL.Grids
{
	public partial class GridControl
	{
		public GridControl()
		{
			// Designer code and size changes lay the grid out before any Grid is set, so the
			// control starts with an empty grid of one column and no rows.
			m_Grid = new BaseGrid(1, 0);
			m_SelectedCell = ZalriLio.SQL.Grids.SelectedCell.Empty;
			m_ColumnHeaderHeight = 20;
			m_RowHeight = 20;

			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.DoubleBuffer | ControlStyles.ResizeRedraw, true);
			InitializeComponent();

			this.Grid = m_Grid;
		}

		/// <summary>
		/// Resets the view for a new grid: scrolled to the top left, nothing selected, pressed or
		/// being resized, no rows shown and no sort.
		/// </summary>
		private void InitProps()
		{
			m_FirstVisibleColumn = 0;
			m_FirstVisibleRow = 0;
			// No rows are shown until the layout is worked out: hiding a scroll bar paints at once
			// (Mono), before OnGridModified has laid out the new grid.
			m_LastVisibleRow = -1;
			m_SelectedCell = ZalriLio.SQL.Grids.SelectedCell.Empty;
			m_SelectedColumn = -1;
			m_Hit = new Hit();
			m_ColumnResizer = new ColumnResizer();
			m_SortingObject = new SortingObject();
			m_VScrollBar.Value = 0;
			m_HScrollBar.Value = 0;
		}
	}
}
