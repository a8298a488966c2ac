using System.Drawing;
using System.Drawing.Text;

namespace ZalriLio.SQL.Grids
{
	/// <summary>
	/// Summary description for Column.
	/// </summary>
	public class Column
	{
		// Image that is drawn in the column heading
		private Image m_Image;
		// Text that is drawn in the column's header
		private string m_Text;
		// Width of the column
		private int m_Width = 0;
		// The paint state of the header border
		internal ColumnPaintState PaintState = ColumnPaintState.Up;
		// The tooltip text the column header
		private string m_ToolTipText = "";
		// Horizontal postion that the image is drawn
		private int m_ImageOffsetX = 0;
		// Horizontal postion that the text is drawn
		private int m_TextOffsetX = 0;
		// Is the image visible, depends on Width
		private bool m_ImageVisible = true;
		// Is the text visible, depends on Width
		private bool m_TextVisible = true;
		// Is the sort image visible, depends on Width
		private bool m_SortImageVisible = true;
		// Horizontal postion that the sorting image is drawn
		private int m_SortImageOffsetX = 0;
		// User defined data,
		private object m_Tag;
		// Has the layout of the header been calculated
		private bool m_LayoutCalculated = false;
		// Font that the text is drawn with
		private Font m_Font = new Font("Tahoma", 8.25f);

		// String format used to draw the column header text
		private StringFormat m_StringFormat;
		// is the grid currently sorting on this column
		internal bool Sorting = false;


		// The number of pixels to seperate each item of the header
		private int m_Padding = 3;

		/// <summary>
		/// Constructor that takes some text, an image and a width
		/// </summary>
		/// <param name="text"></param>
		/// <param name="image"></param>
		/// <param name="width"></param>
		public Column(string text, Image image, int width)
		{
			m_Text = text;
			m_Image = image;
			// The Width setter is used, not the field, so the layout is marked for recalculation.
			this.Width = width;

			this.CreateStringFormat();
		}

		/// <summary>
		/// Constructor that takes an image and a width
		/// </summary>
		/// <param name="image"></param>
		/// <param name="width"></param>
		public Column(Image image, int width)
		{
			// A null text means the header shows no text and takes no room for it in layout.
			m_Text = null;
			m_Image = image;
			this.Width = width;
			this.CreateStringFormat();
		}

		/// <summary>
		/// Constructor that takes some text and a width
		/// </summary>
		/// <param name="text"></param>
		/// <param name="width"></param>
		public Column(string text, int width)
		{
			m_Text = text;
			m_Image = null;
			this.Width = width;
			this.CreateStringFormat();
		}

		private void CreateStringFormat()
		{
			m_StringFormat = new StringFormat();
			m_StringFormat.LineAlignment = StringAlignment.Center;
			// NoClip lets header text draw past its rectangle, so the layout pass is what decides
			// whether text shows.
			m_StringFormat.FormatFlags |= StringFormatFlags.NoClip;
		}

		/// <summary>
		/// Paints the column header's text
		/// </summary>
		/// <param name="g"></param>
		/// <param name="bounds"></param>
		public virtual void PaintText(Graphics g, Rectangle bounds)
		{
			// The text rectangle starts at the offset from CalculateLayout and narrows by the same
			// amount.
			RectangleF textRect = new RectangleF(bounds.X + m_TextOffsetX, bounds.Y, bounds.Width - m_TextOffsetX, bounds.Height);
			g.DrawString(this.Text, m_Font, SystemBrushes.WindowText, textRect, m_StringFormat);
		}

		/// <summary>
		/// Paints the column header's image
		/// </summary>
		/// <param name="g"></param>
		/// <param name="bounds"></param>
		public virtual void PaintImage(Graphics g, Rectangle bounds)
		{
			if (m_ImageVisible)
			{
				// The image is drawn at its natural size, one pixel below the header top.
				g.DrawImage(this.Image, bounds.X + m_ImageOffsetX, bounds.Y + 1);
			}
		}
        
		/// <summary>
		/// Paints the column header including its text, image and border
		/// </summary>
		/// <param name="g"></param>
		/// <param name="rectangle">The bounds of the header to paint inside</param>
		internal void PaintColumnHeader(Graphics g, Rectangle rectangle)
		{
			// Layout is computed lazily because measuring text needs a Graphics, which is only
			// available at paint time.
			if (! m_LayoutCalculated)
			{
				CalculateLayout(g);
			}
            
			DrawBorder(g, rectangle);

			if (m_ImageVisible)
			{
				PaintImage(g, rectangle);
			}
            
			if (m_TextVisible)
			{
				PaintText(g, rectangle);
			}

		}

		/// <summary>
		/// Padding between the border and images and text of the column header.
		/// Defines the left egde of the images and text, not the far end.
		/// </summary>
		public int Padding
		{
			get {return m_Padding;}
			set {m_Padding = value;}
		}

		/// <summary>
		/// Draws the column header's border
		/// </summary>
		/// <param name="g"></param>
		/// <param name="bounds"></param>
		private void DrawBorder(Graphics g, Rectangle bounds)
		{
			// Paint states other than Up and Down draw no border.
			switch(this.PaintState)
			{
				case ColumnPaintState.Up:
					this.DrawBorderUp(g, bounds);
					break;
                
				case ColumnPaintState.Down:
					this.DrawBorderDown(g, bounds);
					break;
			}
		}

		/// <summary>
		/// Draws the border for the header that are not sorting in a descending fashion
		/// </summary>
		/// <param name="g"></param>
		/// <param name="bounds"></param>
		private void DrawBorderUp(Graphics g, Rectangle bounds)
		{
			g.DrawLine(System.Drawing.SystemPens.ControlLightLight, bounds.X, bounds.Y, bounds.X + bounds.Width - 1, bounds.Y);
			g.DrawLine(System.Drawing.SystemPens.ControlLightLight, bounds.X, bounds.Y, bounds.X, bounds.Y + bounds.Height - 1);
			g.DrawLine(System.Drawing.SystemPens.ControlDarkDark, bounds.X, bounds.Y + bounds.Height - 1, bounds.X + bounds.Width - 1, bounds.Y + bounds.Height - 1);
			g.DrawLine(System.Drawing.SystemPens.ControlDarkDark, bounds.X + bounds.Width - 1, bounds.Y, bounds.X + bounds.Width - 1, bounds.Y + bounds.Height - 1);
		}

		/// <summary>
		/// Draws the border for the header that are sorting in a descending fashion
		/// </summary>
		/// <param name="g"></param>
		/// <param name="bounds"></param>
		private void DrawBorderDown(Graphics g, Rectangle bounds)
		{
			g.DrawLine(System.Drawing.SystemPens.ControlDark, bounds.X, bounds.Y, bounds.X + bounds.Width - 1, bounds.Y);
			g.DrawLine(System.Drawing.SystemPens.ControlDark, bounds.X, bounds.Y, bounds.X, bounds.Y + bounds.Height - 1);
			g.DrawLine(System.Drawing.SystemPens.ControlLightLight, bounds.X, bounds.Y + bounds.Height - 1, bounds.X + bounds.Width - 1, bounds.Y + bounds.Height - 1);
			g.DrawLine(System.Drawing.SystemPens.ControlLightLight, bounds.X + bounds.Width - 1, bounds.Y, bounds.X + bounds.Width - 1, bounds.Y + bounds.Height - 1);
		}

		/// <summary>
		/// Paints the sorting image when the header is the current sorting column
		/// </summary>
		/// <param name="g"></param>
		/// <param name="bounds"></param>
		/// <param name="direction"></param>
		public void PaintSortingImage(Graphics g, Rectangle bounds, SortDirection direction)
		{
			if (! m_SortImageVisible)
			{
				// Don't paint anything
				return;
			}
            
			// The arrow is centred 4 pixels right of its slot start and 9 pixels below the header
			// top, drawn 8 pixels wide and 6 tall.
			int offsetX = m_SortImageOffsetX + 4;
			Point point = new Point(bounds.X + offsetX, bounds.Y + 9);
            
			switch (direction)
			{
				case SortDirection.Ascending:
					g.DrawLine(System.Drawing.SystemPens.ControlLightLight, point.X, point.Y - 3, point.X + 4, point.Y + 3);
					g.DrawLine(System.Drawing.SystemPens.ControlLightLight, point.X + 4, point.Y + 3, point.X - 4, point.Y + 3);
					g.DrawLine(System.Drawing.SystemPens.ControlDark, point.X - 4, point.Y + 3, point.X, point.Y - 3);
					break;
                    
				case SortDirection.Descending:
					g.DrawLine(System.Drawing.SystemPens.ControlDark, point.X - 4, point.Y - 3, point.X + 4, point.Y - 3);
					g.DrawLine(System.Drawing.SystemPens.ControlLightLight, point.X + 4, point.Y - 3, point.X, point.Y + 3);
					g.DrawLine(System.Drawing.SystemPens.ControlDark, point.X, point.Y + 3, point.X - 4, point.Y - 3);
					break;
			}
		}

		/// <summary>
		/// MEthod that calculates the layout of the column header
		/// </summary>
		/// <param name="g"></param>
		private void CalculateLayout(Graphics g)
		{
			// Left bound of the next element in the column header
			int leftBound = 0;
			
			// Reset all of the element's visible boolean
			m_ImageVisible = false;
			m_TextVisible = false;
			m_SortImageVisible = false;

			// Check to see if the image will show
			if (m_Image != null)
			{
				// The image shows only if padding plus its width fits, e.g. padding 3 and a 16
				// pixel image need a width of at least 19.
				if ((m_Padding + m_Image.Size.Width) <= this.Width)
				{
					m_ImageVisible = true;
					m_ImageOffsetX = m_Padding;
					leftBound += m_Padding + m_Image.Size.Width;
				}
			}
            
			// Check to see if the text will show
			int textWidth;
			if (m_Text != null)
			{
				// Measure the width of the text
				textWidth = (int)g.MeasureString(m_Text, m_Font).Width;
                
				// Only the start of the text has to fit; its measured width is not checked, so
				// long text can overrun the header.
				if ((leftBound + m_Padding) <= this.Width)
				{
					m_TextVisible = true;
					m_TextOffsetX = leftBound + m_Padding;
					leftBound += m_Padding + textWidth;
				}
			}
            
			// Check to see if the sorting image will show
			// The sorting image is always eitehr 16 wide or 0 wide
			if ((leftBound + m_Padding + 16) <= this.Width)
			{
				m_SortImageVisible = true;
				m_SortImageOffsetX = leftBound + m_Padding;
			}

			// Don't recalculate the layout until it has been invalidated
			m_LayoutCalculated = true;
		}

		/// <summary>
		/// MEthod that changes the paint state of the header. Use this to switch between sorting ascending and descending
		/// </summary>
		private void TogglePaintState()
		{
			if (this.PaintState == ColumnPaintState.Up)
			{
				this.PaintState = ColumnPaintState.Down;
			}
			else
			{
				this.PaintState = ColumnPaintState.Up;
			}
		}

		/// <summary>
		/// Method that calculates the width required to draw the column header (no size restrictions)
		/// Used for auto sizing columns
		/// </summary>
		/// <param name="g"></param>
		/// <returns></returns>
		internal int GetRequiredWidth(Graphics g)
		{
			// The result assumes every part is shown, e.g. padding 3, a 16 pixel image and 50
			// pixel text give 3+16 + 3+50 + 16+3 = 91.
			int requiredWidth = 0;

			if (m_Image != null)
			{
				requiredWidth += m_Padding + this.Image.Width;
			}

			if (m_Text != null)
			{
				requiredWidth += m_Padding + ((int) g.MeasureString(this.Text, m_Font).Width);
			}

			// The sorting image is always either 0 or 16 pixels wide
			requiredWidth += 16 + m_Padding;
			
			return requiredWidth;
		}
		
		/// <summary>
		/// Gets the text of the column header
		/// </summary>
		public string Text
		{
			get
			{
				return m_Text;
			}
		}

		/// <summary>
		/// Gets and sets the image of the column header
		/// </summary>
		public Image Image
		{
			get
			{
				return m_Image;
			}
			set
			{
				m_Image = value;
				m_LayoutCalculated = false;
			}
		}

		/// <summary>
		/// Gets and sets the width of the column
		/// </summary>
		public int Width
		{
			get
			{
				return m_Width;
			}
			set
			{
				m_Width = value;
				m_LayoutCalculated = false;
			}
		}

		/// <summary>
		/// Gets and sets the tool tip text of the column header
		/// </summary>
		public string ToolTipText
		{
			get { return m_ToolTipText; }
			set { m_ToolTipText = value; }
		}

		/// <summary>
		/// Gets and sets the column with user defined data
		/// </summary>
		public object Tag
		{
			get {return m_Tag;}
			set {m_Tag = value;}
		}
	}
}
