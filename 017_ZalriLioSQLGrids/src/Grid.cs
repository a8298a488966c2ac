using System;
using System.Text;

namespace ZalriLio.SQL.Grids
{
	/// <summary>
	/// This is the base abstract class for all grid objects. It cannot be instantiated, but serves as the base class for all instantiable grid objects.
	/// </summary>
	public abstract class Grid
	{
		
		/// <summary>
		/// Event raised when a grid cell is about to be drawn to the screen
		/// </summary>
		public event FormatCellEventHandler FormatCell;
		
		/// <summary>
		/// Method to return the grid cell at a particular column and row location
		/// </summary>
		/// <param name="column"></param>
		/// <param name="row"></param>
		/// <returns></returns>
		public abstract GridCell this[int column, int row] {get;}
		
		/// <summary>
		/// The number of rows in the grid
		/// </summary>
		public abstract int RowCount {get;}
		
		/// <summary>
		/// The number of columns in the grid
		/// </summary>
		public abstract int ColumnCount {get;}
		
		/// <summary>
		/// The columns collection of the grid
		/// </summary>
		public abstract ColumnCollection Columns {get;}

		/// <summary>
		/// Raise event that signals to number of a requested cell.
		/// </summary>
		/// <param name="e"></param>
        protected virtual void OnFormatCell(FormatCellEventArgs e)
		{
		    // The null check keeps the call from failing when no handler is attached; with none,
		    // the cell is drawn unchanged.
		    if (FormatCell != null)
			{
			    FormatCell(this, e);
			}
		}

		/// <summary>
		/// Raise event that signals to number of a requested cell.
		/// </summary>
		/// <param name="e"></param>
		internal void GetFormatting(FormatCellEventArgs e)
		{
			// Internal entry point so grid code can raise the event without handlers seeing a
			// public raise method.
			OnFormatCell(e);    
		}
	    
		/// <summary>
		/// Creates a CSV (Comma Separated Values) string representation of the grid.  Commas in the cell contents are escaped.
		/// </summary>
		/// <returns>A string of comma separated values</returns>
		public virtual string ToCsvString()
		{
			StringBuilder sb = new StringBuilder();
            
			// First the collumn titles
			for(int i = 0; i < this.ColumnCount; i++)
			{
				
				string text = this.Columns[i].Text;
				// Embedded double quotes are doubled so a quoted field stays one field, e.g. say
				// "hi" becomes "say ""hi""".
				text = text.Replace("\"", "\"\"");
				
				// Surround in quotes
				sb.Append("\"" + text + "\"");
				
				// The separator goes only between fields, so a row of three columns has two
				// separators and no trailing one.
				if (i != this.ColumnCount - 1)
				{
					// Append the column marker
					sb.Append(", ");
				}
    
			}
            
			// The header line always ends with a line break, even when there are no rows.
			sb.Append("\r\n");
            
			// Now all the rows
			for(int j = 0; j < this.RowCount; j++)
			{
				for(int i = 0; i < this.ColumnCount; i++)
				{
					// DisplayText is used rather than Content, so a null cell is written as the
					// null text, not as an empty field.
					string cellText = this[i, j].DisplayText;
					
					cellText = cellText.Replace("\"", "\"\"");
					
					// Surround in quotes
					sb.Append("\"" + cellText + "\"");
					
					if (i != this.ColumnCount - 1)
					{
						// Append the column marker
						sb.Append(", ");
					}
				}
				// No line break after the last row, so the output has no trailing empty line.
				if (j != this.RowCount -1)
				{
					sb.Append("\r\n");
				}
			}
			return sb.ToString();
		}
	}
}
