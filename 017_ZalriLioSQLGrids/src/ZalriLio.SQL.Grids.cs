/*
 * Provides grid cells that draw a centered image or underlined link text, a logging hook kept only
 * in DEBUG builds, a column/row pair for the selected cell, and multi-column sort bookkeeping in
 * which the most recently added column is the primary sort.
 */
namespace ZalriLio.SQL.Grids
{
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using System.Diagnostics;

	public class ImageGridCell : GridCell
	{
		private Image m_Image;

		public Image Image
		{
			get {return m_Image;}
		}

		public ImageGridCell (Image image, string sortText) : base (sortText)
		{
			m_Image = image;
		}

		public override void Paint(Graphics graphics, Rectangle rect)
		{
			// Half the spare width goes on each side, so a 20-pixel cell and a 10-pixel image give
			// a padding of 5.
			int horizontalCenteringPadding = ((rect.Width/2) - (m_Image.Width/2));
			// An image wider than the cell gives negative padding, and then nothing is drawn at
			// all.
			if (horizontalCenteringPadding < 0)
			{
				return;
			}
			// The image is drawn one pixel below the cell's top edge.
			graphics.DrawImage(Image,
				horizontalCenteringPadding + rect.X,
				rect.Y + 1);
		}

	}
}

namespace ZalriLio.SQL.Grids
{
	using System.Drawing;
	using System.Collections;
	using System.Windows.Forms;
	using System.Diagnostics;

	public class LinkCell : GridCell
	{
		private bool		m_Visited = false;
		private Color		m_LinkColor = Color.FromArgb(0,0,255);
		private Color		m_VisitedLinkColor = Color.FromArgb(128,0,128);
		public string LinkText
		{
			get {return DisplayText;}
		}

		/// <summary>
		/// Selecting the cell marks the link as visited.
		/// </summary>
		public override void Selected()
		{
			m_Visited = true;
		}
		public bool Visited
		{
			get {return m_Visited;}
		}

		public LinkCell(string linkText) : base (linkText)
		{
			// Builds an underlined font from the cell's current font.
			Font = new Font(Font, FontStyle.Underline);
		}

		public LinkCell(object content, string displayText) : base (content, displayText)
		{
			Font = new Font(Font, FontStyle.Underline);
		}
	}
}

namespace ZalriLio.SQL.Grids
{
	using System.Diagnostics;

public class Log
{
	/// <summary>
	/// Because of Conditional("DEBUG"), calls to this method, including their argument evaluation,
	/// are dropped from builds where DEBUG is not defined.
	/// </summary>
	[Conditional("DEBUG")]
	public static void WriteLine(string format, params object[] args)
	{
		string text = string.Format (format, args);
	}
}
}

namespace ZalriLio.SQL.Grids
{
	public struct SelectedCell
	{
		private readonly int m_Column;
		private readonly int m_Row;
		/// <summary>
		/// Both coordinates set to -1 mean no selection, and IsEmpty checks for exactly that pair.
		/// </summary>
		internal static SelectedCell Empty
		{
			get {return new SelectedCell(-1,-1);}
		}
		internal bool IsEmpty
		{
			get {return Column == -1 && Row == -1;}
		}
		public int Column
		{
			get {return m_Column;}
		}
		public int Row
		{
			get {return m_Row;}
		}
		public SelectedCell(int column, int row)
		{
			m_Column = column;
			m_Row = row;
		}
	}
}

namespace ZalriLio.SQL.Grids
{
	using System.Collections;

	public struct SortItem
	{
		public int Column;
		public SortDirection Direction;

		public SortItem (int column)
		{
			Column = column;
			Direction = SortDirection.Ascending;
		}

		public SortItem (int column, SortDirection direction)
		{
			Column = column;
			Direction = direction;
		}
	}

	public class SortingObject
	{
		/// <summary>
		/// Entries are kept oldest first, so the last element is the primary sort.
		/// </summary>
		private ArrayList	m_Entries = new ArrayList();
		public int Count {get {return m_Entries.Count;}}
		/// <summary>
		/// The index is reversed so that 0 is the primary: with entries [2, 5], this[0] is column
		/// 5.
		/// </summary>
		public SortItem this[int index] {get {return (SortItem)m_Entries[m_Entries.Count -index -1];}}
		public SortItem First
		{
			get
			{
				if (m_Entries.Count == 0)
				{
					// An empty list yields column -1, ascending, instead of throwing.
					return new SortItem(-1);
				}
				return (SortItem)m_Entries[m_Entries.Count - 1];
			}
			set
			{
				if (m_Entries.Count == 0)
				{
					m_Entries.Add(value);
				}
				else
				{
					m_Entries[m_Entries.Count - 1] = value;
				}
			}
		}

		public void Add(SortItem sortItem)
		{
			if (m_Entries.Count == 0)
			{
				m_Entries.Add(sortItem);
			}
			else
			{
				// Adding the primary column again toggles its direction and ignores
				// sortItem.Direction, so [2, 5 ascending] plus 5 gives [2, 5 descending].
				if (First.Column == sortItem.Column)
				{
					if (First.Direction == SortDirection.Ascending)
					{
						First = new SortItem(sortItem.Column, SortDirection.Descending);
					}
					else
					{
						First = new SortItem(sortItem.Column, SortDirection.Ascending);
					}
				}
				else
				{
					// Any other column is taken out of its old place and appended as the new
					// primary with its given direction, so [2, 5] plus 2 gives [5, 2].
					for (int index = 0; index < m_Entries.Count; index++)
					{
						if (((SortItem)m_Entries[index]).Column == sortItem.Column)
						{
							m_Entries.RemoveAt(index);
							break;
						}
					}
					m_Entries.Add(sortItem);
				}
			}
		}
	}
}

namespace ZalriLio.SQL.Grids
{

	public class SortState
	{
		public int SortColumnn = -1;
		public bool Ascending = true;
	}
}
