/*
 * Carries one cell and its column and row to FormatCell handlers; Grid.GetFormatting passes such
 * an object to the event, and all three values are set only by the constructor.
 */
using System;

namespace ZalriLio.SQL.Grids
{
	/// <summary>
	/// Summary description for FormatCellEventArgs.
	/// </summary>
	public class FormatCellEventArgs : EventArgs
	{
		GridCell m_GridCell;
		int m_Column;
		int m_Row;

        public FormatCellEventArgs(GridCell gridCell, int column, int row)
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
