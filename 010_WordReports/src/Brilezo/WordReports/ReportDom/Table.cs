using System.Collections;

namespace Brilezo.WordReports.ReportDom
{
	public class Table : DomElement, IEnumerable
	{
		private DomElements			_parent = null;
		private ArrayList			_rows = new ArrayList();
		private int[]				_cellWidths = null;

		public Table(DomElements parent, int[] widths)
		{
			_parent = parent;
			// The widths array is kept by reference, and Widths returns that same array. Changing
			// it after rows exist does not resize them.
			_cellWidths = widths;
			if (widths == null)
			{
				throw new TableException("Expected valid cell widths.");
			}
			int size = widths.Length;
			if (size < 1)
			{
				throw new TableException("Expected valid cell widths.");
			}
			// Every column needs a positive width, so a zero or negative entry throws.
			foreach (int w in widths)
			{
				if (w <= 0)
				{
					throw new TableException("Invalid cell width.");
				}
			}
		}

		/// <summary>
		/// Gets an <see cref="IEnumerator"/> object for this table.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> object.</returns>
		public IEnumerator GetEnumerator()
		{
			return new TableEnumerator(this);
		}

		/// <summary>
		/// Gets the container object that this table object is a member of.
		/// </summary>
		public DomElements Parent
		{
			get { return _parent; }
		}

		/// <summary>
		/// Gets the width (in number of cells) of this table.
		/// </summary>
		public int Columns
		{
			get { return _cellWidths.Length; }
		}

		/// <summary>
		/// Gets the height (in number of cells) of this table.
		/// </summary>
		public int Count
		{
			get	{ return _rows.Count; }
		}

		/// <summary>
		/// Adds a row to the table.
		/// </summary>
		public Row AddRow()
		{
			// A row is created with one empty cell per column and appended at the end.
			Row ret = new Row(this);
			_rows.Add(ret);
			return ret;
		}

		/// <summary>
		/// Gets the row widths.
		/// </summary>
		public int[] Widths
		{
			get { return _cellWidths; }
		}

		/// <summary>Gets a row from a given row index.</summary>
		public Row this[int index]
		{
			get { return (Row) _rows[index]; }
		}
	}
}

/// <summary>
/// This works like RowEnumerator. Current is only valid between a successful MoveNext and the end.
/// </summary>
internal class TableEnumerator : System.Collections.IEnumerator
{
	private int _index = -1;
	private Brilezo.WordReports.ReportDom.Table _table = null;

	public TableEnumerator(Brilezo.WordReports.ReportDom.Table table)
	{
		_table = table;
	}

	public object Current
	{
		get
		{
			return _table[_index];
		}
	}

	public bool MoveNext()
	{
		if (_index >= _table.Count - 1)
		{
			return false;
		}
		++_index;
		return true;
	}

	public void Reset()
	{
		_index = -1;
	}
}
