namespace ZalriLio.SQL.Grids
{
	/// <summary>
	/// A simple grid implementation that stores the contents in a two dimensional array. All columns are stored in the column collection.
	/// </summary>
	public class BaseGrid : Grid
	{

		private ColumnCollection m_ColumnCollection = new ColumnCollection();
		private int m_RowCount = 0;

		/// <summary>
		/// Constructor that takes the number of columns and number of rows in the grid. Column text will be of the form Column 0, Column 1 etc
		/// </summary>
		/// <param name="columns"></param>
		/// <param name="rows"></param>
		public BaseGrid(int columns, int rows)
		{
			for (int i=0; i<columns; i++)
			{
				// Generated headers count from zero, e.g. three columns give "Column 0", "Column
				// 1", "Column 2", each 100 pixels wide.
				m_ColumnCollection.Add(new Column("Column " + i, 100));
			}
            
			m_RowCount = rows;
		}

		/// <summary>
		/// Constructor that takes a number of rows in the grid and a prefilled list of columns
		/// </summary>
		/// <param name="columns"></param>
		/// <param name="rows"></param>
		public BaseGrid(ColumnCollection columns, int rows)
		{
			// The collection passed in is kept as is, so later changes to it change this grid's
			// columns too.
			m_ColumnCollection = columns;
			m_RowCount = rows;
		}

		/// <summary>
		/// Provides a method to retrieve a grid cell at a specific column and row index
		/// </summary>
		public override GridCell this[int column, int row]
		{
			get
			{
				// Every read builds a new cell, so changes made to a returned cell are not kept
				// between reads.
				string text = string.Format("Cell ({0}, {1})", column, row);
				return new GridCell(text);
			}
		}

		/// <summary>
		/// Returns the columns collection of the grid
		/// </summary>
		public override ColumnCollection Columns
		{
			get {return m_ColumnCollection;}
		}

		/// <summary>
		/// Returns the number of columns in the grid
		/// </summary>
		public override int ColumnCount
		{
			get {return m_ColumnCollection.Count;}
		}

		/// <summary>
		/// Returns the number of rows in the grid
		/// </summary>
		public override int RowCount
		{
			get {return m_RowCount;}
		}
	}
}
