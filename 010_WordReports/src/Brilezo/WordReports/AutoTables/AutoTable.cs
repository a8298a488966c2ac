using System;
using Brilezo.WordReports.ReportDom;

namespace Brilezo.WordReports.AutoTables 
{
	/// <summary>
	/// Abstract ancestor for all auto-generated tables.
	/// </summary>
	/// <remarks> 
	/// AutoTables are tables with prearranged look and design. There are tables
	/// containing header and footer rows with special coloring (e.g. <see cref="List4"/>)
	/// or tables with fixed coloring and alternating rows color etc.
	/// </remarks>
	public abstract class AutoTable
	{
		/// <summary>
		/// Fills table basic appearance data (e.g. cell borders etc), according to cell location within the table.
		/// </summary>
		/// <param name="style">Cell styling properties - BorderSize, Type, BorderColor and BackColor are initialized.</param>
		/// <param name="isFirstRow">Specifies that the cell resides in the first table row.</param>
		/// <param name="isLastRow">Specifies that the cell resides in the last table row.</param>
		/// <param name="isFirstColumn">Specifies that the cell resides in the first column.</param>
		/// <param name="isLastColumn">Specifies that the cell resides in the last column.</param>
		protected abstract void GetCellStyle(ref Cell style, bool isFirstRow, bool isLastRow, bool isFirstColumn, bool isLastColumn);

		/// <summary>
		/// These four flags default to true, so the first-row highlight applies unless the caller
		/// turns it off. GetCellStyle overrides read them through the public properties.
		/// </summary>
		private bool _FirstRow = true;
		private bool _LastRow = true;
		private bool _FirstColumn = true;
		private bool _LastColumn = true;

		/// <summary>
		/// These alternate per row and per column while the constructor runs, and are reset to
		/// false afterwards.
		/// </summary>
		private bool _NextRowColor = false;
		private bool _NextColumnColor = false;

		/// <summary>
		/// Holds each cell's content collection, indexed [row, column], so Cell(row, column) does
		/// not have to walk the table's rows.
		/// </summary>
		private DomElements[,] _Cells = null;
		private Table _Table = null;

		/// <summary>
		/// Creates a table with prearranged look and design. AutoTables are initialized with
		/// basic table cell appearance information (cell borders and colors).
		/// </summary>
		/// <remarks>Use <see cref="Cell"/> method to add content.</remarks>
		/// <param name="widths">Array of widths for all columns in table (1/1440 of inch).</param>
		/// <param name="rows">Number of rows in the table.</param>
		public AutoTable(int[] widths, int rows)
		{
			// The table is created with no owning collection. The caller adds it to a document
			// through the Table property.
			_Table = new Table(null, widths);
			for (int sz=0; sz < rows; sz++)
				_Table.AddRow();

			// Dimensions come from the rows argument and widths.Length. For example, widths {2000,
			// 3000} with rows 3 gives a 3 x 2 grid. An index outside either range throws
			// IndexOutOfRangeException in Cell.
			_Cells = new DomElements[rows,widths.Length];

			// This calls the abstract GetCellStyle from the base constructor, so it runs before
			// any field initialisers or constructor body in a derived class. Any state an override
			// reads must already be set at declaration.
			AutoInitialize();
		}

		/// <summary>
		/// Cell content.
		/// </summary>
		/// <param name="row">Row index.</param>
		/// <param name="column">Column index.</param>
		/// <returns>A <see cref="DomElements"/> collection that holds the cell content (text, images etc).</returns>
		public DomElements Cell(int row, int column)
		{
			return _Cells[row,column];
		}

		/// <summary>
		/// Auto table underlying table element.
		/// </summary>
		public Table Table
		{
			get
			{
				return _Table;
			}
		}
		/// <summary>
		/// Called by AutoTable constructor.
		/// </summary>
		private void AutoInitialize()
		{
			// Row and column counts come from the built table rather than the constructor
			// arguments, so both sources must agree.
			int rows = _Table.Count;
			int cols = _Table.Columns;

			// Both alternation flags start at true for the first row and first column, then flip
			// after every cell or row. Row 0 sees true, row 1 false, and so on.
			_NextRowColor = true;
			for (int m = 0; m < rows; m++)
			{
				bool firstRow = (m == 0);
				bool lastRow = (m == (rows-1));

				_NextColumnColor = true;
				for (int n = 0; n < cols; n++)
				{
					bool firstColumn = (n == 0);
					bool lastColumn = (n == (cols-1));

					Cell cell = _Table[m][n];

					// The style is applied once here. Changing FirstRow, LastRow, FirstColumn or
					// LastColumn after construction does not restyle cells that already exist.
					GetCellStyle(ref cell, firstRow,lastRow,firstColumn,lastColumn);

					// The content collection is stored after styling, and Cell(row, column)
					// returns this same collection.
					_Cells[m,n] = cell.Content;

					_NextColumnColor = !_NextColumnColor;
				}
				_NextRowColor = !_NextRowColor;
			}
			// The flags are cleared so they hold no position once construction ends.
			_NextRowColor = false;
			_NextColumnColor = false;
		}
		/// <summary>
		/// Indicates that the rows in the first table row will be colored.
		/// </summary>
		public bool FirstRow
		{
			// This only changes later reads of the flag. Cells were already styled in the
			// constructor.
			set
			{
				_FirstRow = value;
			}
			get
			{
				return _FirstRow;
			}
		}
		/// <summary>
		/// Indicates that the rows in the last table row will be colored.
		/// </summary>
		public bool LastRow
		{
			set
			{
				_LastRow = value;
			}
			get
			{
				return _LastRow;
			}
		}
		/// <summary>
		/// Indicates that the columns in the first table column will be colored.
		/// </summary>
		public bool FirstColumn
		{
			set
			{
				_FirstColumn = value;
			}
			get
			{
				return _FirstColumn;
			}
		}
		/// <summary>
		/// Indicates that the columns in the last table column will be colored.
		/// </summary>
		public bool LastColumn
		{
			set
			{
				_LastColumn = value;
			}
			get
			{
				return _LastColumn;
			}
		}
	}
}
