using System.Collections;

namespace ZalriLio.SQL.Grids
{
	/// <summary>
	/// The columns of a grid, in display order.
	/// </summary>
	public class ColumnCollection : CollectionBase
	{
		public Column this[int index]
		{
			get { return ((Column)(List[index])); }
			set { List[index] = value; }
		}

		public int Add(Column value)
		{
			return (List.Add(value));
		}
	}
}
