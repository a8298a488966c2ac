using System.Collections;

namespace Brilezo.WordReports.ReportDom
{
	public class Row : IEnumerable
	{
		private Cell[]				_cells = null;
		private Table				_parent = null;

		public Row(Table parentTable)
		{
			_parent = parentTable;
			// The cell count is fixed when the row is created, from the table's column count at
			// that moment.
			int size = parentTable.Columns;
			if (size <= 0)
			{
				throw new TableException("Invalid row size.");
			}
			_cells = new Cell[size];
			for (int i = 0; i < size; i++)
			{
				_cells[i] = new Cell(this);
			}
		}

		/// <summary>
		/// Gets an <see cref="IEnumerator"/> for this container.
		/// </summary>
		/// <returns>An <see cref="IEnumerator"/> object.</returns>
		public IEnumerator GetEnumerator()
		{
			return new RowEnumerator(this);
		}

		/// <summary>
		/// Gets the number of cells contained in this container.
		/// </summary>
		public int Count
		{
			get { return _cells.Length; }
		}

		/// <summary>
		/// Gets the parent container for this <see cref="Row"/> object.
		/// </summary>
		public Table ParentTable
		{
			get { return _parent; }
		}

		/// <summary>
		/// Gets a <see cref="Cell"/> object contained in this container at a specific index.
		/// </summary>
		public Cell this[int index]
		{
			get { return _cells[index]; }
		}
	}
}

/// <summary>
/// Reading Current before the first MoveNext, or after the end, throws because the index is out of
/// range.
/// </summary>
internal class RowEnumerator : System.Collections.IEnumerator
{
	private int _index = -1;
	private Brilezo.WordReports.ReportDom.Row _row = null;

	public RowEnumerator(Brilezo.WordReports.ReportDom.Row row)
	{
		_row = row;
	}

	public object Current
	{
		get
		{
			return _row[_index];
		}
	}

	public bool MoveNext()
	{
		// The enumerator stops at the last cell. Reset returns it to before the first cell.
		if (_index >= _row.Count - 1)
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
