using System.Drawing;
using System.Drawing.Text;

namespace ZalriLio.SQL.Grids
{
	/// <summary>
	/// Summary description for GridCell.
	/// </summary>
	public class GridCell
	{
		private static Color m_TextColor = SystemColors.WindowText;
		/// <summary>
		/// This font is shared by every cell that has no font of its own, so changing it here
		/// changes them all.
		/// </summary>
		private static Font m_Font = new Font("Tahoma", 8.25f);
		private static string m_NullText = "<NULL>";
        
		private static StringFormat m_StringFormat;

		
		/// <summary>
		/// The string format is built once and shared, centred vertically, left aligned and
		/// unclipped, so long text may draw past the cell edge.
		/// </summary>
		static GridCell()
		{
			m_StringFormat = new StringFormat();
			m_StringFormat.LineAlignment = StringAlignment.Center;
			m_StringFormat.Alignment = StringAlignment.Near;
			m_StringFormat.FormatFlags |= StringFormatFlags.NoClip;
		}
		
	    private System.IComparable m_CustomComparisonObject = null;
		
		// The content of the cell
		private object m_Content = null;
		// Some text that to be displayed. If left with a value of null, the string returned from m_Content.ToString() is used
		private string m_DisplayText = null;
		// Some user defined content associated with the cell
		private object m_Tag = null;
		// Is the cell being highlighted. Set by the grid when a cell is dragged over
		private bool m_Highlighted = false;
		// A cell specific text color
		private Color m_CellTextColor = Color.Empty;
		// A cell specific font
		private Font m_CellFont = null;

		/// <summary>
		/// Constructor that sets the content to null
		/// </summary>
		public GridCell()
		{
			m_Content = null;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="content"></param>
		/// <param name="displayText"></param>
		public GridCell(object content, string displayText)
		{
			m_Content = content;
			m_DisplayText = displayText;
		}

		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="content"></param>
		public GridCell(object content)
		{
			m_Content = content;
		}

		/// <summary>
		/// Provides read only access to the content of the cell
		/// </summary>
		public object Content
		{
			get {return m_Content;}
		}

		/// <summary>
		/// Sets the content of the cell. Do not use this as the content is read only. This method is for inherited cells 
		/// that can update their content internally.
		/// </summary>
		/// <param name="content"></param>
		public void SetContent(object content)
		{
			m_Content = content;
		}

		/// <summary>
		/// Method that paints the cell
		/// </summary>
		/// <param name="graphics"></param>
		/// <param name="rect"></param>
		public virtual void Paint(Graphics graphics, Rectangle rect)
		{

			RectangleF textRect = new RectangleF(rect.X, rect.Y, rect.Width, rect.Height);

			graphics.DrawString(this.DisplayText, this.Font, this.TextBrush, textRect, m_StringFormat);
		
		}

		/// <summary>
		/// Method that is called when the cells paint area is clicked with the left mouse button
		/// </summary>
		public virtual void LeftMouseDown()
		{
		}

		/// <summary>
		/// Method that is called when the size of the grid control is adjusted. Allows derived cells to relayout their graphics.
		/// </summary>
		/// <param name="width"></param>
		/// <param name="height"></param>
		public virtual void SizeChanged(int width, int height)
		{
			
		}

		/// <summary>
		/// Method that is called when the scroll bars on the grid are adjusted changing the display position of the cell.
		/// </summary>
		/// <param name="x"></param>
		/// <param name="y"></param>
		public virtual void PositionChanged(int x, int y)
		{
		}
            
		/// <summary>
		/// Method that is called when the cell is selected.
		/// </summary>
		public virtual void Selected()
		{
		}

		/// <summary>
		/// Method that is called when the cell is deselected
		/// </summary>
		public virtual void Deselected()
		{
		}

		/// <summary>
		/// Returns the text of the cell if ToString() is called
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// Like DisplayText, null content gives the null text.
			return m_Content != null ? m_Content.ToString() : m_NullText;
		}

		/// <summary>
		/// Font that the cells text will be drawn with. If the cell does not have an instance specific font, 
		/// the static one is returned for all cells
		/// </summary>
		public Font Font
		{
			get
			{
				// Have we got a cell specific font?
				if (m_CellFont != null)
				{
					// Yes
					return m_CellFont;
				}
				else
				{
					// No, use the static one
					return m_Font;
				}
			}
			set
			{
				// Set the cell specific font
				m_CellFont = value;
			}
		}

		/// <summary>
		/// Highlight the cell
		/// </summary>
		public bool Highlighted
		{
			get {return m_Highlighted;}
			set {m_Highlighted = value;}
		}
		
		/// <summary>
		/// The text of the cell, either m_DisplayText or m_Content.ToString()
		/// </summary>
		public string DisplayText
		{
			get
			{
				// If the display text is not null return it
				if (m_DisplayText != null)
				{
					// Return the display text
					return m_DisplayText;
				}
				else
				{
					// Is the content null?
					if (m_Content != null)
					{
						// Return m_Content.ToString()
						return m_Content.ToString();
					}
					else
					{
						// Return the null text
						return m_NullText;
					}
				}
			}
		}

		/// <summary>
		/// Color to draw the cell text with
		/// </summary>
		public Color TextColor
		{
			get
			{
				// Have we got a cell specific text color?
				if (!m_CellTextColor.Equals(Color.Empty))
				{
					// Yes
					return m_CellTextColor;
				}
				else
				{
					// No, use the static one
					return m_TextColor;
				}
			}
			set
			{
				// Set the cell specific text color
				m_CellTextColor = value;
			}
		}

		/// <summary>
		/// Retrieves a text brush derived from the text color property
		/// </summary>
		protected virtual Brush TextBrush
		{
			get
			{
				// A new brush is made on every read and is not disposed here.
				return new SolidBrush(this.TextColor);
			}
		}

		/// <summary>
		/// Property provided for user defined storage
		/// </summary>
		public object Tag
		{
			get {return m_Tag;}
			set {m_Tag = value;}
		}

		/// <summary>
		/// An object that will be used to compare this cell to another one during a sorting operation. This is an alternative way to compare to object, instead of the actual content of the cell. This object must support the IComparable interface
		/// </summary>
		public System.IComparable CustomComparisonObject
		{
			get {return m_CustomComparisonObject;}
			set {m_CustomComparisonObject = value;}
		}
		
		/// <summary>
		/// Returns either the contents of the cell or the custom comparison object, whichever is not null
		/// Will always return null if both are null
		/// </summary>
		internal object ComparisonObject
		{
			get
			{
				// A custom comparison object takes priority over the content; both null gives
				// null, which sorting code must cope with.
				if (m_CustomComparisonObject != null)
					return m_CustomComparisonObject;
				
				return this.Content;
			}
		}
	}
}
