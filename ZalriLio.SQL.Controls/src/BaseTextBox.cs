using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ZalriLio.SQL.Controls
{
	/// <summary>
	/// A read-only, owner-drawn view over text that a subclass holds: the subclass says how many
	/// lines there are, what each line holds and how each character is coloured. Lines are laid out
	/// in a grid of equal character cells (a tab runs to the next multiple of TabWidth), scrolled by
	/// two scroll bars, and a mouse selection goes to the clipboard through Copy.
	/// </summary>
	public abstract class BaseTextBox : UserControl
	{
		private VScrollBar vScrollBar = new VScrollBar();
		private HScrollBar hScrollBar = new HScrollBar();
		private Point topLeft = Point.Empty;		// X = first column shown, Y = first line shown
		private int tabWidth = 4;
		private int lineHeight = 1;
		private int charWidth = 1;
		private bool settingPosition = false;		// scroll bar changes made in code raise no Scrolled
		private Point anchor = Point.Empty;			// selection start: X = char in line, Y = line
		private Point caret = Point.Empty;			// selection end, same units
		private bool selecting = false;

		/// <summary>
		/// Raised when the user scrolls (scroll bars, wheel, keys, dragging a selection); not when
		/// TopLeftCharacterPosition is set in code.
		/// </summary>
		public event EventHandler Scrolled;

		protected BaseTextBox()
		{
			SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer |
				ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			BackColor = SystemColors.Window;
			vScrollBar.ValueChanged += new EventHandler(OnScrollBarChanged);
			hScrollBar.ValueChanged += new EventHandler(OnScrollBarChanged);
			Controls.Add(vScrollBar);
			Controls.Add(hScrollBar);
			CalculateLayout();
		}

		#region Members the subclasses give

		protected abstract int MaxLineLength { get; }

		protected abstract int LineCount { get; }

		protected abstract string GetLineText(int lineIndex);

		protected abstract long GetStartIndexOfLine(int lineIndex);

		protected abstract Color GetColourOfCharacter(long charIndex);

		/// <summary>
		/// The brush for a text colour; null draws in ForeColor.
		/// </summary>
		protected virtual Brush GetTextBrush(Color colour)
		{
			return null;
		}

		/// <summary>
		/// Asked for every character of a line in order, from its first.
		/// </summary>
		protected virtual Color GetBackColourOfCharacter(long charIndex, int lineIndex)
		{
			return BackColor;
		}

		/// <summary>
		/// Pixels left of the text, kept for the subclass to draw in.
		/// </summary>
		protected virtual int LeftMargin
		{
			get { return 0; }
		}

		/// <summary>
		/// When true, the back colour of the character after a line's end fills the rest of the row.
		/// </summary>
		protected virtual bool DrawToEdge
		{
			get { return true; }
		}

		/// <summary>
		/// Puts the text from fromCharIndex up to toCharIndex on the clipboard, lines joined by CRLF.
		/// </summary>
		protected virtual void CopyToClipBoard(long fromCharIndex, long toCharIndex, int fromLineIndex, int toLineIndex)
		{
			StringBuilder result = new StringBuilder();
			for (int lineIndex = fromLineIndex; lineIndex <= toLineIndex; lineIndex++)
			{
				string line = GetLineText(lineIndex);
				long start = GetStartIndexOfLine(lineIndex);
				int from = lineIndex == fromLineIndex ? (int)(fromCharIndex - start) : 0;
				int to = lineIndex == toLineIndex ? (int)(toCharIndex - start) : line.Length;
				from = Math.Max(0, Math.Min(from, line.Length));
				to = Math.Max(from, Math.Min(to, line.Length));
				result.Append(line, from, to - from);
				if (lineIndex < toLineIndex)
				{
					result.Append("\r\n");
				}
			}
			if (result.Length > 0)
			{
				Clipboard.SetDataObject(result.ToString(), true);
			}
		}

		#endregion

		#region Public members

		public int TabWidth
		{
			get { return tabWidth; }
			set { tabWidth = Math.Max(1, value); }
		}

		/// <summary>
		/// X is the first column shown, Y the first line shown.
		/// </summary>
		public Point TopLeftCharacterPosition
		{
			get { return topLeft; }
			set
			{
				topLeft = new Point(Math.Max(0, value.X), Math.Max(0, value.Y));
				SetScrollBarValues();
				Invalidate();
			}
		}

		public void SetScrollBarsToTopLeft()
		{
			TopLeftCharacterPosition = Point.Empty;
		}

		public void SelectAll()
		{
			if (LineCount == 0)
			{
				return;
			}
			anchor = Point.Empty;
			caret = new Point(GetLineText(LineCount - 1).Length, LineCount - 1);
			Invalidate();
		}

		/// <summary>
		/// Copies the selection; nothing happens when nothing is selected.
		/// </summary>
		public void Copy()
		{
			Point from, to;
			if (GetSelection(out from, out to))
			{
				CopyToClipBoard(GetStartIndexOfLine(from.Y) + from.X, GetStartIndexOfLine(to.Y) + to.X, from.Y, to.Y);
			}
		}

		#endregion

		#region Layout and scrolling

		protected int LineHeight
		{
			get { return lineHeight; }
		}

		protected int ScreenToVirtualY(int y)
		{
			return y + topLeft.Y * lineHeight;
		}

		protected int VirtualToScreenY(int y)
		{
			return y - topLeft.Y * lineHeight;
		}

		/// <summary>
		/// Measures a line and a character cell of the current font.
		/// </summary>
		protected void CalculateLayout()
		{
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
			{
				lineHeight = Math.Max(1, (int)graphics.MeasureString("A", Font).Height);
				float width = graphics.MeasureString(new string('M', 20), Font, PointF.Empty, StringFormat.GenericTypographic).Width;
				charWidth = Math.Max(1, (int)Math.Round(width / 20));
			}
		}

		/// <summary>
		/// Shows the scroll bars the text needs and sizes them to the lines and columns in view.
		/// </summary>
		protected void SetupScrollBars()
		{
			Size client = ClientSize;
			int lines = LineCount;
			int textWidth = LeftMargin + (MaxLineLength + 1) * charWidth;
			bool needV = lines * lineHeight > client.Height;
			bool needH = textWidth > client.Width - (needV ? vScrollBar.Width : 0);
			if (needH && !needV)
			{
				needV = lines * lineHeight > client.Height - hScrollBar.Height;
			}
			vScrollBar.Visible = needV;
			hScrollBar.Visible = needH;
			Rectangle area = new Rectangle(0, 0, client.Width - (needV ? vScrollBar.Width : 0), client.Height - (needH ? hScrollBar.Height : 0));
			vScrollBar.Bounds = new Rectangle(area.Right, 0, vScrollBar.Width, area.Height);
			hScrollBar.Bounds = new Rectangle(0, area.Bottom, area.Width, hScrollBar.Height);

			settingPosition = true;
			vScrollBar.Value = 0;
			vScrollBar.Maximum = Math.Max(0, lines - 1);
			vScrollBar.LargeChange = Math.Max(1, area.Height / lineHeight);
			hScrollBar.Value = 0;
			hScrollBar.Maximum = MaxLineLength;
			hScrollBar.LargeChange = Math.Max(1, (area.Width - LeftMargin) / charWidth);
			settingPosition = false;
			topLeft = new Point(Math.Min(topLeft.X, MaxValue(hScrollBar)), Math.Min(topLeft.Y, MaxValue(vScrollBar)));
			SetScrollBarValues();
		}

		private Rectangle TextArea
		{
			get
			{
				Size client = ClientSize;
				return new Rectangle(0, 0, client.Width - (vScrollBar.Visible ? vScrollBar.Width : 0),
					client.Height - (hScrollBar.Visible ? hScrollBar.Height : 0));
			}
		}

		private static int MaxValue(ScrollBar bar)
		{
			return Math.Max(0, bar.Maximum - bar.LargeChange + 1);
		}

		private void SetScrollBarValues()
		{
			settingPosition = true;
			vScrollBar.Value = Math.Min(topLeft.Y, MaxValue(vScrollBar));
			hScrollBar.Value = Math.Min(topLeft.X, MaxValue(hScrollBar));
			settingPosition = false;
		}

		private void ScrollBy(ScrollBar bar, int delta)
		{
			bar.Value = Math.Max(0, Math.Min(bar.Value + delta, MaxValue(bar)));
		}

		private void OnScrollBarChanged(object sender, EventArgs e)
		{
			if (settingPosition)
			{
				return;
			}
			topLeft = new Point(hScrollBar.Value, vScrollBar.Value);
			Invalidate();
			if (Scrolled != null)
			{
				Scrolled(this, EventArgs.Empty);
			}
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			CalculateLayout();
			SetupScrollBars();
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			SetupScrollBars();
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);
			ScrollBy(vScrollBar, -e.Delta / 120 * 3);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
					return true;
			}
			return base.IsInputKey(keyData);
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (e.Control && e.KeyCode == Keys.C)
			{
				Copy();
			}
			else if (e.Control && e.KeyCode == Keys.A)
			{
				SelectAll();
			}
			else if (e.KeyCode == Keys.Up || e.KeyCode == Keys.Down)
			{
				ScrollBy(vScrollBar, e.KeyCode == Keys.Up ? -1 : 1);
			}
			else if (e.KeyCode == Keys.PageUp || e.KeyCode == Keys.PageDown)
			{
				ScrollBy(vScrollBar, e.KeyCode == Keys.PageUp ? -vScrollBar.LargeChange : vScrollBar.LargeChange);
			}
			else if (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)
			{
				ScrollBy(hScrollBar, e.KeyCode == Keys.Left ? -1 : 1);
			}
		}

		#endregion

		#region Selection

		private int NextColumn(char c, int column)
		{
			return c == '\t' ? (column / tabWidth + 1) * tabWidth : column + 1;
		}

		/// <summary>
		/// The position (X = char in line, Y = line) nearest to a point of the control.
		/// </summary>
		private Point HitTest(int x, int y)
		{
			int line = Math.Max(0, Math.Min(ScreenToVirtualY(y) / lineHeight, LineCount - 1));
			int column = (x - LeftMargin + charWidth / 2) / charWidth + topLeft.X;
			string text = GetLineText(line);
			int col = 0;
			for (int k = 0; k < text.Length; k++)
			{
				col = NextColumn(text[k], col);
				if (col > column)
				{
					return new Point(k, line);
				}
			}
			return new Point(text.Length, line);
		}

		/// <summary>
		/// The selection in text order; false when it is empty.
		/// </summary>
		private bool GetSelection(out Point from, out Point to)
		{
			bool anchorFirst = anchor.Y < caret.Y || (anchor.Y == caret.Y && anchor.X <= caret.X);
			from = anchorFirst ? anchor : caret;
			to = anchorFirst ? caret : anchor;
			return from != to && to.Y < LineCount;
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			if (e.Button == MouseButtons.Left && LineCount > 0)
			{
				anchor = caret = HitTest(e.X, e.Y);
				selecting = true;
				Invalidate();
			}
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!selecting)
			{
				return;
			}
			if (e.Y < 0)
			{
				ScrollBy(vScrollBar, -1);
			}
			else if (e.Y > TextArea.Height)
			{
				ScrollBy(vScrollBar, 1);
			}
			caret = HitTest(e.X, e.Y);
			Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			selecting = false;
		}

		#endregion

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			Rectangle area = TextArea;
			using (SolidBrush background = new SolidBrush(BackColor))
			using (SolidBrush foreground = new SolidBrush(ForeColor))
			using (StringFormat format = (StringFormat)StringFormat.GenericTypographic.Clone())
			{
				graphics.FillRectangle(background, ClientRectangle);
				graphics.SetClip(new Rectangle(LeftMargin, 0, Math.Max(0, area.Width - LeftMargin), area.Height));
				Point from, to;
				bool hasSelection = GetSelection(out from, out to);
				int lastLine = Math.Min(LineCount, topLeft.Y + area.Height / lineHeight + 1);
				for (int lineIndex = topLeft.Y; lineIndex < lastLine; lineIndex++)
				{
					int y = (lineIndex - topLeft.Y) * lineHeight;
					string text = GetLineText(lineIndex);
					long start = GetStartIndexOfLine(lineIndex);
					int column = 0;
					for (int k = 0; k < text.Length; k++)
					{
						int next = NextColumn(text[k], column);
						int x = LeftMargin + (column - topLeft.X) * charWidth;
						Rectangle cell = new Rectangle(x, y, (next - column) * charWidth, lineHeight);
						// Asked for every character in order, as GetBackColourOfCharacter promises.
						Color back = GetBackColourOfCharacter(start + k, lineIndex);
						bool selected = hasSelection && (lineIndex > from.Y || (lineIndex == from.Y && k >= from.X)) &&
							(lineIndex < to.Y || (lineIndex == to.Y && k < to.X));
						if (cell.Right > LeftMargin && cell.Left < area.Width)
						{
							if (selected)
							{
								graphics.FillRectangle(SystemBrushes.Highlight, cell);
							}
							else if (back != BackColor)
							{
								using (SolidBrush backBrush = new SolidBrush(back))
								{
									graphics.FillRectangle(backBrush, cell);
								}
							}
							if (!char.IsWhiteSpace(text[k]))
							{
								Brush brush = selected ? SystemBrushes.HighlightText : GetTextBrush(GetColourOfCharacter(start + k));
								graphics.DrawString(text[k].ToString(), Font, brush == null ? foreground : brush, x, y, format);
							}
						}
						column = next;
					}
					if (DrawToEdge)
					{
						Color edge = GetBackColourOfCharacter(start + text.Length, lineIndex);
						if (edge != BackColor)
						{
							int x = Math.Max(LeftMargin, LeftMargin + (column - topLeft.X) * charWidth);
							using (SolidBrush edgeBrush = new SolidBrush(edge))
							{
								graphics.FillRectangle(edgeBrush, x, y, Math.Max(0, area.Width - x), lineHeight);
							}
						}
					}
				}
				graphics.ResetClip();
			}
			base.OnPaint(e);
		}

		#endregion
	}
}
