/*
 * Packages a selected grid cell with its column and row index for event handlers; the constructor
 * takes column before row, and the read-only properties return the stored values unchanged.
 */
using System;
using System.Windows.Forms;

namespace ZalriLio.SQL.Grids
{
	/// <summary>
	/// Summary description for GridCellSelectedEventArgs.
	/// </summary>
	public class GridCellSelectedEventArgs : EventArgs
	{

		private GridCell m_GridCell;
		private int m_Row;
		private int m_Column;

		public GridCellSelectedEventArgs(GridCell gridCell, int column, int row)
		{
			m_GridCell = gridCell;
			m_Column = column;
			m_Row = row;
		}

		public GridCell GridCell
		{
			get
			{
				return m_GridCell;
			}
		}

		public int Column
		{
			get
			{
				return m_Column;
			}

		}

		public int Row
		{
			get
			{
				return m_Row;
			}

		}
        
	}
}
