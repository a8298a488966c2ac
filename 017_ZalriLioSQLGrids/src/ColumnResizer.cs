/*
 * Holds the state of one column resize drag: Activate sets the edges and the column index,
 * MouseMove tracks the pointer, and Width gives the span.
 */
namespace ZalriLio.SQL.Grids
{
	/// <summary>
	/// Summary description for ColumnResizer.
	/// </summary>
	internal class ColumnResizer
	{

		internal int Left;
		internal int Right;
		internal int ColumnIndex;

		private bool m_Active;

		internal ColumnResizer()
		{
			Active = false;

		}

		internal void Activate(int left, int right, int columnIndex)
		{
			Active = true;
			Right = right;
			Left = left;
			ColumnIndex = columnIndex;
		}

		internal void MouseMove(int x)
		{
			// Right is clamped to at least Left + 4, e.g. Left 100 and x 102 give Right 104 and
			// Width 4.
			if (x > Left + 4)
			{
				Right = x;
			}
			else
			{
				Right = Left + 4;
			}
		}

		internal int Width
		{
			get
			{
				return Right - Left;
			}
		}

		internal bool Active
		{
			get
			{
				return m_Active;
			}

			set
			{
				m_Active = value;
			}
		}
	}
}
