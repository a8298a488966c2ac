using System;

namespace ZalriLio.SQL.Grids
{
	/// <summary>
	/// FixedGrid extends BaseGrid. It is constructed with a column collection and the number of rows. This is a more flexible implementation than BaseGrid in that the grid cells can be set to different column and row indexes. Often a derived grid will create and use a FixedGrid, such as TableGrid.
	/// </summary>
	public class FixedGrid : BaseGrid, ISortable
	{
        
		GridCell[,] m_GridCells;
		int[] m_ColumnIndex;
		int[] m_RowIndex;

		/// <summary>
		/// Constructor that takes a column collection and the number of rows
		/// </summary>
		/// <param name="columns"></param>
		/// <param name="rowCount"></param>
		public FixedGrid(ColumnCollection columns, int rowCount) : base(columns, rowCount)
		{
			// Initialize the grid cell array
			InitCells();

			// Create the index maps
			CreateIndexes();
		}

		/// <summary>
		/// Initialize the two-dimensional array of grid cells
		/// </summary>
		private void InitCells()
		{
			// Cells start as null; any cell not set through SetGridCell stays null, and sorting or
			// painting it will fail.
			m_GridCells = new GridCell[ColumnCount, RowCount];
		}

		/// <summary>
		/// Initialize the one-dimensional arrays of columns and rows. Used to map columns and rows to different indexes
		/// </summary>
		private void CreateIndexes()
		{
			// Both maps start as identity, so logical index n maps to storage slot n until a sort
			// changes the rows.
			m_ColumnIndex = new int[ColumnCount];
			for (int column = 0; column < m_ColumnIndex.Length; column++)
			{
				m_ColumnIndex[column] = column;
			}

			m_RowIndex = new int[RowCount];
			for (int row = 0; row < m_RowIndex.Length; row++)
			{
				m_RowIndex[row] = row;
			}
		}

		/// <summary>
		/// Method to associate a grid cell with a specified column and row index
		/// </summary>
		/// <param name="column"></param>
		/// <param name="row"></param>
		/// <param name="gridCell"></param>
		public void SetGridCell(int column, int row, GridCell gridCell)
		{
			// Writes go through the index maps, so after sorting a cell set at row r lands at the
			// row currently shown as r.
			m_GridCells[m_ColumnIndex[column], m_RowIndex[row]] = gridCell;
		}

		/// <summary>
		/// Method to retrieve a grid cell based on its column and row location
		/// </summary>
		public override GridCell this[int column, int row]
		{

			get
			{
				return m_GridCells[m_ColumnIndex[column], m_RowIndex[row]];
			}

		}
    

		/// <summary>
		/// Provides a way to pass a custom sort delegate
		/// </summary>
		/// <param name="sortingObject"></param>
		public void Sort(SortingObject sortingObject)
		{
			// Don't do anything if the sorting object or grid is empty
			if (sortingObject.Count == 0)
			{
				return;
			}

			// With zero rows the right index would be -1, so sorting stops here.
			if (this.RowCount == 0) 
			{
				return;
			}

			this.QuickSort(sortingObject);
		}

		/// <summary>
		/// Shell of the quick sorting algorithm
		/// </summary>
		/// <param name="sortingObject"></param>
		private void QuickSort(SortingObject sortingObject)
		{
			// Call the private function with both indexes
            QuickSort(sortingObject, 0, RowCount - 1);
		}

	    /// <summary>
	    /// Returns -1, 0 or 1 for row i against the pivot values, column by column in sort order;
	    /// later columns only break ties.
	    /// </summary>
	    private int Compare(int i, object[] baseObjects, SortingObject sortingObject)
	    {
	        SortItem firstSelectedItem = sortingObject.First;
	        
		    for (int j = 0; j < sortingObject.Count; j++)
		    {
		        SortItem item = sortingObject[j];
		        int column = item.Column;
		        
                object subObject = this[column, i].ComparisonObject;
                object baseObject = baseObjects[j];

		        // Values that are not IComparable are compared by their text; a null value counts
		        // as empty text.
		        if (subObject is IComparable == false)
		            subObject = Convert.ToString(subObject);
		        if (baseObject is IComparable == false)
                    baseObject = Convert.ToString(baseObject);
		        
		        // Types differ, do a string comparison instead
                if(subObject.GetType() != baseObject.GetType())
                {
                    // Mixed types, such as an int against a string, fall back to comparing their
                    // text.
                    subObject = subObject.ToString();
                    baseObject = baseObject.ToString();
                }

		        switch (item.Direction)
				{
					case SortDirection.Ascending:
					    int ascCompare = ((IComparable) subObject).CompareTo(baseObject);
					    if (ascCompare > 0)
					        return 1;
					    else if (ascCompare < 0)
					        return -1;
					    else
					        break;
					case SortDirection.Descending:
                        int descCompare = ((IComparable)subObject).CompareTo(baseObject);
                        // Descending reverses the sign so larger values come first.
                        if (descCompare < 0)
                            return 1;
                        else if (descCompare > 0)
                            return -1;
                        else
                            break;
				} // End of switch

		        // The objects must be the same, so move onto comparing with the next column in the sorting object
		    } // End of for

		    // Objects are equal
		    return 0;
	    }

        
		/// <summary>
		/// Recursive method that actually sorts the rows in the grid
		/// </summary>
		/// <param name="sortingObject"></param>
		/// <param name="left"></param>
		/// <param name="right"></param>
		private void QuickSort(SortingObject sortingObject, int left, int right)
		{
			// Assign small names to the arguments
			int i = left;
			int j = right;

            // X is the item being sorted against
            int row_X = (left + right) / 2;

		    // Create the bass object for the row we want to divide the grid up with
            // i.e. we want to move all items that are greater to one side of this row, and items that are less to the other
		    object[] baseObject = new object[sortingObject.Count];
            for (int z = 0; z < baseObject.Length; z++)
			{
			    int sortColumn = sortingObject[z].Column;
                baseObject[z] = this[sortColumn, row_X].ComparisonObject;
			}

            while(true)
            {
                // Find row to put on left
                while(i < right && Compare(i, baseObject, sortingObject) < 0)
                    i++;

                // Find row to put on the right
                while (j > left && Compare(j, baseObject, sortingObject) > 0)
                    j--;

                if (i <= j)
                {
                    if(i < j)
                    {
                        // Swap
                        int temp = m_RowIndex[i];
                        // Only the row map is swapped; the cells stay where they are in storage.
                        int row_Z = m_RowIndex[j];
                        m_RowIndex[i] = row_Z;
                        m_RowIndex[j] = temp;
                    }
                    
                    // Move onto the next row
                    ++i;
                    // Both indexes move past a swapped pair, so equal rows still split and the
                    // loop ends.
                    --j;

                } // End of if(i <= j)
                
                
                if(i > j)
                    break;
            } // End of while
            

			// Recursive calls
			if (left < j)
			{
				// Recursion goes as deep as the partitions, which grows with the row count on
				// already ordered data.
				QuickSort(sortingObject, left, j);
			}
			
			if (i < right)
			{
			    QuickSort(sortingObject, i, right);
			}

		}

	}
}
