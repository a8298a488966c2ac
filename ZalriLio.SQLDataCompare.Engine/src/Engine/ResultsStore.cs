using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ZalriLio.SQLDataCompare.Engine
{
	/// <summary>
	/// Compares two rows of a store by their bookmarks; the state is what was given to Sort.
	/// </summary>
	public delegate int RowComparison(long bookmark1, long bookmark2, object state);

	/// <summary>
	/// The rows of one class (identical, different, only in 1, only in 2) of one table, in memory.
	/// Rows are read by display row, which a sort reorders, and are known by bookmark, which stays.
	/// </summary>
	public class ResultsStore
	{
		private readonly ReadOnlyCollection<ResultField> fields;
		private readonly List<Row> rows = new List<Row>();
		private int[] order = new int[0];
		private int position = -1;

		internal ResultsStore(IList<ResultField> fields)
		{
			this.fields = new ReadOnlyCollection<ResultField>(fields);
		}

		public ReadOnlyCollection<ResultField> Fields
		{
			get { return fields; }
		}

		public long RowCount
		{
			get { return rows.Count; }
		}

		/// <summary>
		/// The display row Move last went to; -1 before any Move.
		/// </summary>
		public int Position
		{
			get { return position; }
		}

		internal void Add(object[] values)
		{
			rows.Add(new Row(values, rows.Count));
			Array.Resize(ref order, rows.Count);
			order[rows.Count - 1] = rows.Count - 1;
		}

		public Row GetRow(int displayRow)
		{
			return rows[order[displayRow]];
		}

		internal Row GetRowByBookmark(long bookmark)
		{
			return rows[(int)bookmark];
		}

		/// <summary>
		/// Sorts by one field: NULL first, then by value (binary values byte by byte); rows with the
		/// same value keep their bookmark order.
		/// </summary>
		public void Sort(int field, bool ascending)
		{
			Sort(delegate(long bookmark1, long bookmark2, object state)
			{
				int result = CompareValues(rows[(int)bookmark1].Values[field], rows[(int)bookmark2].Values[field]);
				return ascending ? result : -result;
			}, null);
		}

		/// <summary>
		/// Sorts by the given comparison; rows it finds equal keep their bookmark order.
		/// </summary>
		public void Sort(RowComparison comparison, object state)
		{
			Array.Sort(order, delegate(int bookmark1, int bookmark2)
			{
				int result = comparison(bookmark1, bookmark2, state);
				return result != 0 ? result : bookmark1.CompareTo(bookmark2);
			});
		}

		/// <summary>
		/// Makes the row with this bookmark the current one (Position); false when the store has no
		/// such row.
		/// </summary>
		public bool Move(int bookmark)
		{
			int displayRow = Array.IndexOf(order, bookmark);
			if (displayRow < 0)
			{
				return false;
			}
			position = displayRow;
			return true;
		}

		/// <summary>
		/// Whether two values of a field are the same: both NULL, the same bytes, the same text (case
		/// counts), or equal numbers even when the two databases give them in different types.
		/// </summary>
		public static bool IdenticalValues(object value1, object value2, Field field)
		{
			if (value1 == null || value2 == null)
			{
				return value1 == value2;
			}
			if (value1.GetType() != value2.GetType() && IsNumber(value1) && IsNumber(value2))
			{
				if (value1 is double || value1 is float || value2 is double || value2 is float)
				{
					return Convert.ToDouble(value1) == Convert.ToDouble(value2);
				}
				return Convert.ToDecimal(value1) == Convert.ToDecimal(value2);
			}
			return value1.Equals(value2);
		}

		internal static int CompareValues(object value1, object value2)
		{
			if (value1 == null || value2 == null)
			{
				return (value1 == null ? 0 : 1) - (value2 == null ? 0 : 1);
			}
			Blob blob1 = value1 as Blob;
			Blob blob2 = value2 as Blob;
			if (blob1 != null && blob2 != null)
			{
				int length = Math.Min(blob1.Bytes.Length, blob2.Bytes.Length);
				for (int i = 0; i < length; i++)
				{
					if (blob1.Bytes[i] != blob2.Bytes[i])
					{
						return blob1.Bytes[i].CompareTo(blob2.Bytes[i]);
					}
				}
				return blob1.Bytes.Length.CompareTo(blob2.Bytes.Length);
			}
			if (value1 is string && value2 is string)
			{
				return string.CompareOrdinal((string)value1, (string)value2);
			}
			if (value1.GetType() == value2.GetType() && value1 is IComparable)
			{
				return ((IComparable)value1).CompareTo(value2);
			}
			return string.CompareOrdinal(value1.ToString(), value2.ToString());
		}

		internal static bool IsNumber(object value)
		{
			switch (Type.GetTypeCode(value.GetType()))
			{
				case TypeCode.Byte:
				case TypeCode.SByte:
				case TypeCode.Int16:
				case TypeCode.UInt16:
				case TypeCode.Int32:
				case TypeCode.UInt32:
				case TypeCode.Int64:
				case TypeCode.UInt64:
				case TypeCode.Single:
				case TypeCode.Double:
				case TypeCode.Decimal:
					return true;
				default:
					return false;
			}
		}
	}
}
