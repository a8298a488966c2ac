using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ZalriLio.SQL.Grids
{
	/// <summary>
	/// Displays a grid with scrolling, sorting, column resizing and cell selection.
	/// </summary>
	public partial class GridControl : UserControl
	{
		//***** STATES AND FIELDS *****************************************
		internal enum HitState {ColumnIntersection, Column, Cell, OutsideCanvas}
		
		/// <summary>
		/// Holds the result of a hit test made from the mouse events
		/// </summary>
		internal class Hit
		{
			public Hit()
			{
				X = -1;
				Y = -1;
				this.m_HitState = HitState.OutsideCanvas;
				Data = null;
			}

			public Hit (int x, int y, HitState hitState, object data)
			{
				X = x;
				Y = y;
				this.m_HitState = hitState;
				Data = data;
			}

			public int X;
			public int Y;
			public object Data;

			private HitState m_HitState;
			public HitState State
			{
				get {return m_HitState;}
			}
		}

		private HScrollBar m_HScrollBar;
		private VScrollBar m_VScrollBar;

		private Grid m_Grid;

		// Grid size is the full scrollable size of the grid. CanvasSize is the size that's currently visible	
		private Size m_VirtualGridSize;
		private Size m_ClientGridSize;
		private Size m_CanvasSize;
		
		private ColumnResizer m_ColumnResizer;
		private SelectedCell m_SelectedCell;
		
		private Hit m_Hit;

		private int m_ColumnHeaderHeight;	// Col header height in pixels
		private int m_RowHeight;			// Row height in pixels
        
		// Indicates the range of visible columns and rows to the nearest whole row and column
		private int m_FirstVisibleColumn;	// First whole column visible within the grid canvas
		private int m_LastVisibleColumn;	// Last whole column visible within the grid canvas
		private int m_FirstVisibleRow;
		private int m_LastVisibleRow;
		private int[] m_ColumnPositions;
		private bool m_LastColumnOverlap;
		private bool m_LastRowOverlap;
		
		// Header fields
		private int m_SelectedColumn;	// Holds the column selected when the mouse button is down over a header

		private SortingObject m_SortingObject;

		private System.Windows.Forms.ToolTip toolTip1;
		private System.ComponentModel.IContainer components;

		private bool vScrollBarVisible;
		private bool hScrollBarVisible;
		
		#region Events
		public event EventHandler GridCellSelected;

		#endregion 
				
		#region Constructors/initializers
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}


		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.m_HScrollBar = new System.Windows.Forms.HScrollBar();
			this.m_VScrollBar = new System.Windows.Forms.VScrollBar();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// m_HScrollBar
			// 
			this.m_HScrollBar.Location = new System.Drawing.Point(0, 280);
			this.m_HScrollBar.Name = "m_HScrollBar";
			this.m_HScrollBar.Size = new System.Drawing.Size(344, 17);
			this.m_HScrollBar.TabIndex = 0;
			this.m_HScrollBar.ValueChanged += new System.EventHandler(this.m_HScrollBar_ValueChanged);
			this.m_HScrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.m_HScrollBar_Scroll);
			// 
			// m_VScrollBar
			// 
			this.m_VScrollBar.Location = new System.Drawing.Point(344, 0);
			this.m_VScrollBar.Name = "m_VScrollBar";
			this.m_VScrollBar.Size = new System.Drawing.Size(17, 280);
			this.m_VScrollBar.TabIndex = 1;
			this.m_VScrollBar.ValueChanged += new System.EventHandler(this.m_VScrollBar_ValueChanged);
			// 
			// Grid
			// 
			this.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.m_VScrollBar,
																		  this.m_HScrollBar});
			this.Name = "GridControl";
			this.Size = new System.Drawing.Size(360, 296);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.GridControl_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion

		#endregion
        
		#region Size overrides
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			
			// Don't do anything while the form is drawing for the first time but not finsihed - otherwise we'll get split screens
			if((Width > 0) & (Height > 0))
			{
				CalculateScrollBars();
			}
			// The first row and column are corrected using the overlap flags from the previous
			// layout, before CalculateLayout recomputes those flags.
			CalculateFirstRowAndColumn();
			CalculateLayout();
			CalculateControlCellSizes();
			
			// Don't do anything while the form is drawing for the first time but not finsihed - otherwise we'll get split screens
			if((Width > 0) & (Height > 0))
			{
				CalculateScrollBarIncrements();
			}
		}
		#endregion
		
		#region Protected Methods

		/// <summary>
		/// When we hit particular keys, the grid is in dialog mode
		/// </summary>
		protected override bool ProcessDialogKey(Keys keyData)
		{
			bool handledKey = false;
			
			switch (keyData)
			{
				case Keys.Left:
				case Keys.Right:
				case Keys.Up:
				case Keys.Down:
				case Keys.Home:
				case Keys.End:
				case Keys.PageUp:
				case Keys.PageDown:
					HandleDialogKey(keyData);
					handledKey = true;
					break;
			}
			
			if (handledKey) return true;

			return base.ProcessDialogKey(keyData);
		}

		protected override void OnDoubleClick(EventArgs e)
		{
			if (m_ColumnResizer.Active)
			{
				// This erases the XOR lines drawn by the mouse down on the same intersection
				// before the auto-size runs.
				DrawColumnResizingLines();
				ResizeColumn(m_ColumnResizer.ColumnIndex);
				m_ColumnResizer.Active = false;
			}
		}

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			if (!m_VScrollBar.Visible) return;
				
			if (e.Delta > 0 && m_VScrollBar.Value >= m_VScrollBar.SmallChange)
			{
				m_VScrollBar.Value -= m_VScrollBar.SmallChange;
			}
			// The wheel does not go past Maximum - LargeChange. Scrolling up is skipped when a
			// full SmallChange step would take the value below zero.
			if (e.Delta < 0 && m_VScrollBar.Value < m_VScrollBar.Maximum - m_VScrollBar.LargeChange)
			{
				m_VScrollBar.Value += m_VScrollBar.SmallChange;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);

			CalculateHit(e.X, e.Y);
			
			switch (e.Button)
			{
				case  MouseButtons.Left:
					// A left click gives the grid the focus, as Windows does; Mono does not always,
					// and the keys then reach no menu shortcut.
					Focus();
					OnLeftMouseDown();
					break;
				case MouseButtons.Right:
					OnRightMouseDown();
					break;
				default:
					break;
			}
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			
			CalculateHit(e.X, e.Y);
			
			switch (e.Button)
			{
				case  MouseButtons.Left:
					OnLeftMouseUp();
					break;
				case MouseButtons.Right:
					OnRightMouseUp();
					break;
				default:
					break;
			}
		}
		
		protected override void OnMouseLeave(EventArgs e)
		{
			Cursor = Cursors.Default;
			base.OnMouseLeave (e);
		}
		
		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			
			if (m_ColumnResizer.Active)
			{
				// Reversible lines are XOR-drawn. Drawing the same lines again erases them, so the
				// old pair is erased before the move and the new pair is drawn after it.
				DrawColumnResizingLines();
				m_ColumnResizer.MouseMove(e.X);
				DrawColumnResizingLines();
				return;
			}
			
			CalculateHit(e.X, e.Y);
			
			switch(m_Hit.State)
			{
				case HitState.Cell:
					toolTip1.SetToolTip(this, "");
					
					Point SelectedPoint = (Point)m_Hit.Data;
					
					if ((SelectedPoint.X < 0) | (SelectedPoint.Y < 0))
					{
						Cursor = Cursors.Default;
						return;
					}
					
					GridCell TempGridCell = Grid[SelectedPoint.X, SelectedPoint.Y];
					if (TempGridCell is LinkCell)
					{
						Cursor = Cursors.Hand;
					}
					else
					{
						Cursor = Cursors.Default;
					}
					break;
				case HitState.ColumnIntersection:
					Cursor = Cursors.SizeWE;
					break;
				case HitState.Column:
					Cursor = Cursors.Default;
					
					int SelectedColumn = (int)m_Hit.Data;
					string NewText = Grid.Columns[SelectedColumn].ToolTipText;
					if(NewText != toolTip1.GetToolTip(this))
					{
						toolTip1.SetToolTip(this, NewText);
					}
				break;
				default:
					Cursor = Cursors.Default;
					break;
			}
		}
		#endregion
		
		#region On{MouseDown|MouseUp}
		private void OnLeftMouseUp()
		{
			if (m_ColumnResizer.Active)
			{
				DrawColumnResizingLines();
				ResizeColumn(m_ColumnResizer.ColumnIndex, m_ColumnResizer.Width);
				m_ColumnResizer.Active = false;
			}
			else
			{
				switch (m_Hit.State)
				{
					case (HitState.Column):
						//An ordinary column (not the end of a column)
						int SelectedIndex = (int)m_Hit.Data;
						// A sort happens only when the button is released over the same header it
						// was pressed on, so dragging off a header cancels the sort.
						if(m_SelectedColumn == SelectedIndex)
						{
							ColumnSelected(SelectedIndex);
							Invalidate();
						}
						break;
						
					case (HitState.ColumnIntersection):
						// The very end of a column
						int[] intersectionData = (int[])m_Hit.Data;
						// This compares against the column under the pointer, not the column whose
						// edge was hit, and a press outside any header, which leaves -1, never
						// sorts.
						if ((m_SelectedColumn == intersectionData[1]) & (m_SelectedColumn != -1))
						{
							ColumnSelected(intersectionData[1]);
							Invalidate();
						}
						break;
					case (HitState.Cell):
						break;
					case (HitState.OutsideCanvas):
						break;

				}
				
				// The pressed header is always drawn back up and the press state cleared, whatever
				// was under the pointer on release.
				if (m_SelectedColumn != -1)
				{
					m_Grid.Columns[m_SelectedColumn].PaintState = ColumnPaintState.Up;
					m_SelectedColumn = -1;
					Invalidate();
				}
			}
		}
		
		private void OnRightMouseUp()
		{
			Cursor = Cursors.Default;
		}

		private void OnRightMouseDown()
		{
			Cursor = Cursors.Default;
			// A right-click moves the selection to the cell under the mouse (for its context menu)
			// without selecting it as a click does: a check box is not flipped.
			if (m_Hit.State == HitState.Cell)
			{
				DeselectSelectedCell();
				m_SelectedCell = new SelectedCell(((Point)m_Hit.Data).X, ((Point)m_Hit.Data).Y);
				Invalidate();
			}
		}

		private void OnLeftMouseDown()
		{
			// Check if we are at a column intersection, a column, a cell or outside the canvas
			switch (m_Hit.State)
			{
				case(HitState.OutsideCanvas):
					DeselectSelectedCell();
					break;
				case (HitState.ColumnIntersection):
					
					int[] intersection_data = (int[])m_Hit.Data;
					int column_number = intersection_data[0];
					
					// The resizer gets the column's left and right edges in canvas pixels,
					// scrolled by FirstColumnOffset, to match the reversible lines drawn on
					// screen.
					m_ColumnResizer.Activate(m_ColumnPositions[column_number]-FirstColumnOffset, m_ColumnPositions[column_number+1]-FirstColumnOffset, column_number);
					DrawColumnResizingLines();
					
					DeselectSelectedCell();
					break;
				case (HitState.Column):

					// Not at a column intersection, so we seem to be somewhere in the grid control
					// Therefor, see if we're in a column selection area
					int column = (int)m_Hit.Data;
					m_SelectedColumn = column;
					// Much easier and less repeat work to do this in the control than to get the grid to raise an
					// event, lets the control interface actually get its control elements involved with the painting,
					// and back to the grid. Not how I planned it, but I think it's a good choice
					m_Grid.Columns[column].PaintState = ColumnPaintState.Down;
					DeselectSelectedCell();
					Invalidate();
					break;

				case (HitState.Cell):
					
					// Not clicking on a column separator, not clicking on a column header, so we must be a on a cell
					Point point = (Point)m_Hit.Data;
					this.SelectedCell = new SelectedCell(point.X, point.Y);
					Invalidate();
					break;
			}
		}
		#endregion
		
		public virtual void OnGridCellSelected(GridCellSelectedEventArgs e)
		{
			
			if (GridCellSelected != null) 
				GridCellSelected(this, e);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			
			Graphics g = e.Graphics;

			// Nothing to paint without rows
			if (this.Grid.RowCount == 0) return;

			PaintCanvas(g);
			PaintGridLines(g);
			PaintColumns(g);
			PaintCells(g);
			PaintSelectedCell(g);
			PaintBorder(g);
		}

		#region Paint functions
		private void PaintCanvas(Graphics graphics)
		{
			// Background the Canvas
			graphics.FillRectangle(SystemBrushes.Window, new Rectangle(new Point(0, 0), m_CanvasSize));
			
			// Backfill the column header section of the canvas, we've hidden it behind a scroll bar
			graphics.FillRectangle(SystemBrushes.Control, new Rectangle(0, 0, m_CanvasSize.Width, m_ColumnHeaderHeight));
		}
		
		private void PaintGridLines(Graphics graphics)
		{	
			// Add gridlines around the cells
			int x = -1; // -1 starts us back one pixel which we add back immediately, but the calculation is
						// now the same for each cell.  Small price to pay for codemaking neatness
			int y = m_ColumnHeaderHeight;
			
			for(int i = m_FirstVisibleColumn; i <= m_LastVisibleColumn; i++)
			{
				Column column = m_Grid.Columns[i];
				x = x + (column.Width);
				graphics.DrawLine(SystemPens.Control, x, y, x, y + (m_CanvasSize.Height - 1 - m_ColumnHeaderHeight));
			}
			
			y = m_ColumnHeaderHeight - 1;
			
			// Each line is the bottom edge of a row, starting one pixel above the row boundary so
			// it shares the pixel with the next row's top.
			for(int rowCounter = 0; rowCounter < VisibleRowCount; rowCounter++)
			{
				y = y + m_RowHeight;
				graphics.DrawLine(SystemPens.Control, 0, y, m_CanvasSize.Width - 1, y);
			}
		}
		
		private void PaintColumns(Graphics graphics)
		{		
			int x = 0;
			
			SortItem current_sort_column = m_SortingObject.First;
			
			for (int i = m_FirstVisibleColumn; i <= m_LastVisibleColumn; i++)
			{
				Column column = m_Grid.Columns[i];

				// Column headers need to be painted opaquely otherwise they show through when the grid scrolls horiztonally
				Rectangle column_header_area = new Rectangle(x, 0, column.Width, m_ColumnHeaderHeight); 
				column.PaintColumnHeader(graphics, column_header_area);
				
				// Only the first sort item gets an arrow image.
				if (current_sort_column.Column == i)
				{
					column.PaintSortingImage(graphics, column_header_area, current_sort_column.Direction);
				}
				
				x += column.Width;
			}
		}
		
		private void PaintCells(Graphics graphics)
		{
			int x = 0;
			int y = m_ColumnHeaderHeight;
			
			for(int columnCounter = m_FirstVisibleColumn; columnCounter <= m_LastVisibleColumn; columnCounter++)
			{
				Column column = m_Grid.Columns[columnCounter];
				
				for(int rowCounter = m_FirstVisibleRow; rowCounter <= m_LastVisibleRow; rowCounter++)
				{
					GridCell gridCell = m_Grid[columnCounter, rowCounter];

					FormatCellEventArgs formatting = new FormatCellEventArgs(gridCell, columnCounter, rowCounter);
					// The formatting hook runs just before each visible cell is painted, so its
					// result depends on the current paint pass.
					m_Grid.GetFormatting(formatting);
					
					gridCell.Paint(graphics, new Rectangle(x, y, column.Width, m_RowHeight));
					
					y += m_RowHeight;
				}
				x += column.Width;
				y = m_ColumnHeaderHeight;
			}
		}
		
		private void PaintSelectedCell(Graphics graphics)
		{			
			if (!SelectedCellVisble) return;

			int x = m_ColumnPositions[m_SelectedCell.Column] - FirstColumnOffset;
			// The selection is placed by the column start, scrolled by FirstColumnOffset, and the
			// row offset from the first visible row.
			int y = m_ColumnHeaderHeight + ((m_SelectedCell.Row - m_FirstVisibleRow) * m_RowHeight);

			int width = m_Grid.Columns[m_SelectedCell.Column].Width - 2;

			// gridlines point is off by one going in the x direction, need to think more about this
			graphics.DrawLine(SystemPens.WindowFrame, x, y, x + (width), y);
			graphics.DrawLine(SystemPens.WindowFrame, x + (width), y, x + (width), y + m_RowHeight - 2);
			graphics.DrawLine(SystemPens.WindowFrame, x, y + m_RowHeight - 2, x + (width), y + m_RowHeight - 2);
			graphics.DrawLine(SystemPens.WindowFrame, x, y, x, y + m_RowHeight - 2);
		}

		private bool SelectedCellVisble
		{
			get
			{
				return 
					m_SelectedCell.Column >= m_FirstVisibleColumn &
					m_SelectedCell.Column <= m_LastVisibleColumn &
					m_SelectedCell.Row >= m_FirstVisibleRow &
					m_SelectedCell.Row <= m_LastVisibleRow;
			}
		}

		private void PaintBorder(System.Drawing.Graphics graphics)
		{
			// Frame the grid
			graphics.DrawLine(SystemPens.WindowFrame, 0, m_CanvasSize.Height, m_CanvasSize.Width, m_CanvasSize.Height);
			graphics.DrawLine(SystemPens.WindowFrame, m_CanvasSize.Width, 0, m_CanvasSize.Width, m_CanvasSize.Height);
			
			// If there's both scroll bars, fill in the corner so your not looking at an unfilled hole
			if(m_VScrollBar.Visible && m_HScrollBar.Visible)
			{
				graphics.FillRectangle(
					SystemBrushes.Control,
					Width - (m_VScrollBar.Width),
					Height - (m_HScrollBar.Height),
					m_VScrollBar.Width,
					m_HScrollBar.Height);
			}
		}
		#endregion
		
		private void CalculateVirtualSize()
		{
			// Calculate the virtual grid size and column positions. This is the entire size of the scrollable 
			// grid, and work out where the cumulative width is in the form of position. This might be able
			// to be moved into the column itself, or into a seperate control. It's used in two places
			// (here and in the hit state calc) but it does act as a good accessor to the columns themselves
			// since the right side of a column is the width plus the position of it. It's also just better
			// to have the data required to find which column something is inside.

			// Column Positions holds the left hand side of the required column number. As such
			// it has elements to the number of columns plus one in total, since there's an extra
			// one on the right hand side of the last column. This can hold useful data if you
			// get it in it's index of ColumnPositions.count-1
			
			m_ColumnPositions = new int[m_Grid.ColumnCount + 1];
			// Add the first zero pixel column position
			m_ColumnPositions[0] = 0;

			int PositionCounter = 0;
			for (int index = 0; index < m_Grid.ColumnCount; index++)
			{
				Column column = m_Grid.Columns[index];
				PositionCounter += column.Width;
				m_ColumnPositions[index + 1] = PositionCounter;
			}
			
			m_VirtualGridSize.Width = PositionCounter;
			// The virtual height counts the header once plus every row, and it is used only to
			// decide whether the vertical bar is needed.
			m_VirtualGridSize.Height = (m_RowHeight * m_Grid.RowCount) + m_ColumnHeaderHeight;
		}

		private void CalculateLayout()
		{
			// Scroll bars now directly change the size of the canvas width or height
			// We want to draw the headers nicely at the top, and cross the entire width, then draw the cells below it
			// Lastly, the headers need to stay in position
			//
			// Calculate the range of visible rows and columns to the nearest whole row and colun
			// The canvas size needs to be available for painting the grid, we don't need to take into account
			// the scrollbars here since if they're not in place we just don't draw any over them.
			// This is A Good Thing as it allows us to draw the edges of the grid exactly
			m_LastColumnOverlap = false;
			int columnsToTheMaxPixel = 0;
			int index = m_FirstVisibleColumn;
			// Columns are added from the first visible column until they pass the client width.
			// The column that crosses the edge still counts as visible and sets the overlap flag.
			// Painting and hit testing read m_LastVisibleColumn as inclusive.
			for (; index < m_Grid.ColumnCount; index++)
			{
				columnsToTheMaxPixel += m_Grid.Columns[index].Width;
				if (columnsToTheMaxPixel > m_ClientGridSize.Width)
				{
					m_LastColumnOverlap = true;
					index++;
					break;
				}
			}
			// If the loop runs out of columns without crossing the edge, index is ColumnCount
			// here, so the last column is ColumnCount - 1 with no overlap.
			m_LastVisibleColumn = index - 1;
			// The canvas is only as wide as the visible columns, even when that is narrower than
			// the client area. CalculateHit uses this width to treat clicks to the right of the
			// last column as outside.
			m_CanvasSize.Width = columnsToTheMaxPixel;
			
			m_LastRowOverlap = false;
			int rowsToTheMaxPixel = 0;
			index = m_FirstVisibleRow;
			for (; index < m_Grid.RowCount; index++)
			{
				rowsToTheMaxPixel += m_RowHeight;
				// This test uses the live client size and not m_ClientGridSize, because the scroll
				// bar state may have changed since the cache was last written.
				if ((rowsToTheMaxPixel) > ClientSizeExcludingScrolls.Height - m_ColumnHeaderHeight)
				{
					m_LastRowOverlap = true;
					index++;
					break;
				}
			}
			m_LastVisibleRow = index - 1;
			// The canvas height includes the header band, so rows start at m_ColumnHeaderHeight.
			m_CanvasSize.Height = rowsToTheMaxPixel + m_ColumnHeaderHeight;
		}

		private void CalculateControlCellSizes()
		{
			int x = 0;
			int y = m_ColumnHeaderHeight;

			for(int columnCounter = m_FirstVisibleColumn; columnCounter <= m_LastVisibleColumn; columnCounter++)
			{
				Column column = m_Grid.Columns[columnCounter];
				
				for(int rowCounter = m_FirstVisibleRow; rowCounter <= m_LastVisibleRow; rowCounter++)
				{
					GridCell gridCell = m_Grid[columnCounter,rowCounter];

					gridCell.SizeChanged(column.Width, m_RowHeight);
					gridCell.PositionChanged(x, y);
					y += m_RowHeight;
				}
				x += column.Width;
				y = m_ColumnHeaderHeight;
			}

			if (this.SelectedCell.IsEmpty) return;

			GridCell GridCell = null;
			
			try
			{
				GridCell = m_Grid[this.SelectedCell.Column, this.SelectedCell.Row];
			}
			catch
			{
				// Returning here allows us to select something, and whilst doing so the grid becomes empty and we don't
				// care if it's not being drawn anyway...
				return;
			}

			// Nothing special here, but we only really want to resize
			ControlGridCell ControlGridCell = GridCell as ControlGridCell;

			// If the selected cell is visible, and we have a control cell ...
			if(this.SelectedCell.Row <= m_LastVisibleRow && this.SelectedCell.Row >= m_FirstVisibleRow &&
				this.SelectedCell.Column >= m_FirstVisibleColumn && this.SelectedCell.Column <= m_LastVisibleColumn)
			{
				if (ControlGridCell != null)
				{
					ControlGridCell.Control.Show();
				}
			}
			else
			{
				if (ControlGridCell != null)
				{
					ControlGridCell.Control.Hide();
				}
			}
			
		}
		
		private void CalculateHit(int x, int y)
		{
			// Bascially a big "if clicked x then do y". The drawing code does most of this stuff over again, but you can't really have b without a and those
			// checks are done a priori. These calculations have less things than the drawing since you can only see one line, or one rectangle with a 
			// cell at any one time...
            
			
			// Check we're actually clicking inside the grid
			if(x >= m_CanvasSize.Width + 4 | y >= m_CanvasSize.Height | x < 0 | y < 0)
			{		
				m_Hit = new Hit(x, y, HitState.OutsideCanvas, null);
				return;
			}
			
			// Check we've not clicked over the scroll bar
			if(x >= m_CanvasSize.Width && y >= m_ColumnHeaderHeight)
			{
				m_Hit = new Hit(x, y, HitState.OutsideCanvas, null);
				return;
			}
			
			// If we've clicked onto the grid, figure out what we've clicked on; a cell or a column header
			if ( y >= m_ColumnHeaderHeight )
			{
				// Work out which cell we're clicking over since we're in Data() rows now
				int currCol = CurrentColumn(x);
				// Rows all share one height, so the row index comes straight from the offset below
				// the header. The column must come from the stored cumulative positions because
				// column widths differ.
				int currRow = m_FirstVisibleRow + ((y - m_ColumnHeaderHeight) / m_RowHeight);
				m_Hit = new Hit(x, y, HitState.Cell, new Point(currCol, currRow));
			}
			else if (y < m_ColumnHeaderHeight)
			{
				// Work out which header cell we're clicking over

				// The first thing we need to clak out is whether we're inside 4 pixles of a visual column terminator
				// - this determines if we're doing column adjustments versus sorts and the like
				int virtColumn = -1;
				if (AtColumnIntersection(x, y, out virtColumn))
				{
					// Check if we're at a column header intersection to the nearest 3 pixles
					m_Hit = new Hit(x, y, HitState.ColumnIntersection, new int[2] {virtColumn, CurrentColumn(x)} );
				}
				else
				{
					// We're in a column, not a column intersection, so a sort needs to be on the cards
					m_Hit = new Hit(x, y, HitState.Column, CurrentColumn(x));
				}
			}			
		}

		
		private void OnGridChanged()
		{
			InitProps();

			OnGridModified();
		}
		
		private void OnGridModified()
		{
			// If the grid modifies, we need to adjust everything - virtual size, everything else, rebuilds, revisible -that's easy -repaints
			
			CalculateVirtualSize();
			CalculateScrollBars();
			CalculateLayout();
			CalculateControlCellSizes();
			CalculateScrollBarIncrements();
			
			// If we've emptied the grid, eg all the rows are deleted, the horizontal scroll
			// bar doesn't respond properly, so we just hide it. The other option is to
			// second guess the behaviour of the scroll bars which we can't do in a consistent
			// fashion across all platforms
			if (this.Grid.RowCount == 0)
			{
				m_HScrollBar.Visible = false;
				// With no rows, the selection is dropped without calling Deselected on the old
				// cell.
				m_SelectedCell = ZalriLio.SQL.Grids.SelectedCell.Empty;
			}
			
			Invalidate();
		}
		
		#region Key Handlers
		private void HandleDialogKey(Keys keyData)
		{
			if (this.Grid.RowCount == 0 | this.Grid.ColumnCount  == 0) return;
	
			bool selectionChanged = false;
			int selectedColumn = 0;
			int selectedRow = 0;
			
			if (!m_SelectedCell.IsEmpty)
			{
				selectedColumn = m_SelectedCell.Column;
				selectedRow = m_SelectedCell.Row;
			}

			switch (keyData)
			{
				case Keys.Right:
					if (selectedColumn < (m_Grid.ColumnCount - 1))
					{
						// inc selected column
						selectedColumn++;
						
						//Chk if we are moving off grid to right
						if ((((selectedColumn == (m_LastVisibleColumn)) && m_LastColumnOverlap) ||
							((selectedColumn == (m_LastVisibleColumn + 1)) && !m_LastColumnOverlap)) &&
							m_HScrollBar.Visible)
						{
							// get size of new column
							int widthLeft = m_Grid.Columns[selectedColumn].Width;
							int index = m_FirstVisibleColumn;
							int scrollChange = 0;
							// This scrolls right by whole leading columns until their combined
							// width covers the new column's width, so the new column comes fully
							// into view.
							while ((widthLeft > 0) & (index < m_Grid.ColumnCount))
							{
								widthLeft -= m_Grid.Columns[index].Width;
								scrollChange += m_Grid.Columns[index].Width;
								index++;
							}
							
							m_HScrollBar.Value += scrollChange;
						}
						// set values
						selectionChanged = true;
					}
					break;
				case Keys.Left:
					if (selectedColumn != 0)
					{
						// dec selected column
						selectedColumn--;
						
						//Chk if we are moving off grid to left
						if (selectedColumn < (m_FirstVisibleColumn) && m_HScrollBar.Visible)
						{
							// Stepping left past the first visible column scrolls back by exactly
							// that previous column's width, which keeps the bar on a column
							// boundary.
							m_HScrollBar.Value -= m_Grid.Columns[m_FirstVisibleColumn - 1].Width;
						}
						
						// set values
						selectionChanged = true;
					}
					break;
				case Keys.Up:
					if (selectedRow != 0)
					{
						// decrement row
						selectedRow--;
						
						//Chk if we are moving off grid to up
						if (selectedRow < m_FirstVisibleRow && m_VScrollBar.Visible)
						{
							m_VScrollBar.Value -= m_RowHeight;
						}
						
						// set values
						selectionChanged = true;
					}
					break;
				case Keys.Down:
					if (selectedRow < (m_Grid.RowCount - 1))
					{
						// inc selected row
						selectedRow++;
						
						// we are moving off the grid to down
						if ((selectedRow == m_LastVisibleRow) && m_LastRowOverlap && m_VScrollBar.Visible)
						{
							// we need to add increment to the vertical scroll bar
							m_VScrollBar.Value += m_RowHeight;
						}
						// set values
						selectionChanged = true;
					}
					break;
				case Keys.PageDown:
					if (vScrollBarVisible)
					{
						// A page moves one row less than the visible count so that one row stays
						// in view. It is limited by the rows left below the current view.
						int rowChange = VisibleRowCount - 1;
						int nextFirstRow = (m_Grid.RowCount - m_FirstVisibleRow) - VisibleRowCount;
						if (nextFirstRow < rowChange) rowChange = nextFirstRow;
						if (rowChange != 0)
						{
							m_VScrollBar.Value = m_VScrollBar.Value + (rowChange * RowHeight);
							selectedRow += rowChange;
							selectionChanged = true;
						}
						else
						{
							// At the end of the data, a clipped last row is scrolled by one more
							// row so it can be shown in full before the last row is selected.
							if (m_LastRowOverlap)
							{
								m_VScrollBar.Value = m_VScrollBar.Value + RowHeight;
							}
							selectedRow = (m_Grid.RowCount - 1);
							selectionChanged = true;

						}
					}
					else
					{
						selectedRow = m_Grid.RowCount -1;
						selectionChanged = true;
					}
					
					break;
				case Keys.PageUp:
					if (vScrollBarVisible)
					{
						int rowChangeMax = VisibleRowCount - 1;
						int rowMax = m_FirstVisibleRow;
						// A page up moves no further than the rows above the current view.
						if (rowMax < rowChangeMax) rowChangeMax = rowMax;
						if (rowChangeMax != 0)
						{
							m_VScrollBar.Value = m_VScrollBar.Value - (rowChangeMax * RowHeight);
							selectedRow -= (rowChangeMax);
							if (selectedRow < 0) selectedRow = 0;
							selectionChanged = true;
						}
						else
						{
							selectedRow = 0;
							selectionChanged = true;
						}
					}
					else
					{
						selectedRow = 0;
						selectionChanged = true;
					}
					
					break;
				case Keys.Home:
					selectedColumn = 0;
					m_FirstVisibleColumn = 0;
					CalculateLayout();
					m_HScrollBar.Value = 0;
					selectionChanged = true;
					break;
				case Keys.End:
					if (hScrollBarVisible)
					{

						// This is the greatest Value the bar can reach, so the last page of
						// columns is shown. The column it gives is replaced by the last column a
						// few lines below.
						int newFirstColumnPosition = (m_HScrollBar.Maximum - m_HScrollBar.LargeChange) + 1;
						selectedColumn = CalculateFirstColumn(newFirstColumnPosition);
						CalculateLayout();
					
						m_HScrollBar.Value = newFirstColumnPosition;
					}
					selectedColumn = m_Grid.ColumnCount - 1;
					selectionChanged = true;
					break;
				default:
					break;
			};
					  

			if (selectionChanged)
			{
				this.SelectedCell = new SelectedCell(selectedColumn, selectedRow);
			}
		}
		#endregion
        
		#region Scroll bar calculations
		/// <summary>
		/// Calculates whether the scroll bars need to be visible, then shows or hides them
		/// This isn't called from the scroll bar itself, else when we're updating the scroll bars the size
		/// would change, and then the panel would redraw again, changing the size of the bars...
		/// </summary>
		private void CalculateScrollBars()
		{
			// If the client size is less than the total height of the grid, show the vertical scroll bar
			if(ClientSize.Height < m_VirtualGridSize.Height)
			{
				vScrollBarVisible = true;
			}
			else
			{
				vScrollBarVisible = false;
			}
			
			// If the client size of the width is less than the width of the grid, show the horizontal scroll bar
			int width = ClientSize.Width;
			if(vScrollBarVisible)
			{
				width = width - m_VScrollBar.Width;
			}
			
			if(width < m_VirtualGridSize.Width)
			{
				hScrollBarVisible = true;
				// Showing the horizontal bar takes height away, which can make vertical scrolling
				// needed even when the first test did not require it.
				if(ClientSize.Height - m_HScrollBar.Height < m_VirtualGridSize.Height)
				{
					vScrollBarVisible = true;
				}
			}
			else
			{
				hScrollBarVisible = false;
			}

			// Now we have readjusted the size and position of the scroll bars and display them
			// according to whether the grid is trying to use it or not
			if (vScrollBarVisible)
			{
				m_VScrollBar.Location = new Point(ClientSize.Width - m_VScrollBar.Width, 0);
				m_VScrollBar.Height = ClientSize.Height;
				if (hScrollBarVisible) m_VScrollBar.Height -= m_HScrollBar.Height;
				m_VScrollBar.Show();
			}
			else
			{
				m_VScrollBar.Value = 0;
				m_VScrollBar.Hide();
			}
			
			if (hScrollBarVisible)
			{
				m_HScrollBar.Location = new Point(0, ClientSize.Height - m_HScrollBar.Height);
				m_HScrollBar.Width = ClientSize.Width;
				if (vScrollBarVisible) m_HScrollBar.Width -= m_VScrollBar.Width;
				m_HScrollBar.Show();
			}
			else
			{
				m_HScrollBar.Value = 0;
				m_HScrollBar.Hide();
			}   
			
			// Cache the client size.  This saves the appropriate calls within the Item[,] calls since the
			// grid rebuilds every time you want a cell.  Caching is very nice
			m_ClientGridSize = ClientSizeExcludingScrolls;
		}
        
		/// <summary>
		/// Calculates how much to increment / decrement the scroll bar values
		/// by when the scroll bars are in use.
		/// </summary>
		private void CalculateScrollBarIncrements()
		{					
			m_ClientGridSize = ClientSizeExcludingScrolls;

			if (vScrollBarVisible & m_ClientGridSize.Height > m_ColumnHeaderHeight)
			{
				m_VScrollBar.Maximum = m_RowHeight * m_Grid.RowCount;

				// This next chuck of code makes sure we don't 'page' more than the amount of rows we've got visible. Also, it ensures the line thickness
				// of the canvas when the scroll bars are visisble stays constant no matter what values are returned inside the canvas size adjustment stuff.
				// Unfortunately that second goal isn't achieved yet.
				int largeChange = m_RowHeight * ((m_ClientGridSize.Height / m_RowHeight) - 1);
				// The result is zero or negative when no more than one row fits, and that value is
				// not written to the bar.
				if (largeChange > 0)
				{
					m_VScrollBar.LargeChange = largeChange;
				}
				
				m_VScrollBar.SmallChange = m_RowHeight;
			}
						
			if (hScrollBarVisible & m_ClientGridSize.Width > 0)
			{
				int virtualSize = m_VirtualGridSize.Width;
				// Free space is the room left after the last column and every earlier column that
				// still fits whole. It is added to Maximum so the bar can scroll far enough to put
				// the last column at the left edge with blank space after it. For example, a
				// client width of 300 and trailing widths 120 and 100 leave 80.
				int freeSpace = m_ClientGridSize.Width - m_Grid.Columns[m_Grid.ColumnCount - 1].Width;
				if (freeSpace >= 0)
				{
					for (int i = (m_Grid.ColumnCount - 2); (i >= 0) && (freeSpace >= m_Grid.Columns[i].Width); i--)
					{
						freeSpace -= m_Grid.Columns[i].Width;
					}
				}

				// Maximum is inclusive and LargeChange is the client width, so the greatest
				// reachable Value is Maximum - LargeChange + 1.
				m_HScrollBar.Maximum = virtualSize + freeSpace - 1;
				m_HScrollBar.LargeChange = m_ClientGridSize.Width;
				m_HScrollBar.SmallChange = 100;
			}

		}
		
		/// <summary>
		/// Retrieves the size of the client window excluding any scroll bars
		/// </summary>
		private Size ClientSizeExcludingScrolls
		{
			get
			{
				Size client = ClientSize;
				if (hScrollBarVisible) client.Height -= m_HScrollBar.Height;
				if (vScrollBarVisible) client.Width -= m_VScrollBar.Width;
				return client;
			}
		}
		#endregion
		
		private bool AtColumnIntersection(int x, int y, out int virtColumn)
		{
			virtColumn = - 1;
			
			bool result = false;
			
			// No point in doing calcs if it's not in the top row
			if(y >= m_ColumnHeaderHeight)
			{
				return false;
			}
			
			for (int counter = 0; counter < m_Grid.ColumnCount; counter++)
			{
				// A point within 3 pixels either side of a column's right edge counts as that
				// edge. The first match in column order wins when edges are closer together than
				// that.
				if (Math.Abs(m_ColumnPositions[counter+1] - FirstColumnOffset - x) < 4)
				{
					virtColumn = counter;
					return true;
				}
			}
			
			return result;
		}
		
		public void ResizeColumns()
		{
			Graphics graphics = CreateGraphics();

			for (int counter = 0; counter < m_Grid.ColumnCount; counter++)
			{
				int width = GetResizedColumnWidth(counter, graphics);
				m_Grid.Columns[counter].Width = width;
			}
			OnGridModified();
		}

		public void ResizeColumn(int column)
		{
			Graphics graphics = CreateGraphics();

			int width = GetResizedColumnWidth(column, graphics);
			ResizeColumn(column, width);
		}

		private int GetResizedColumnWidth(int column, Graphics g)
		{
			int columnWidth = 0;
			int resizedWidth;
			
			resizedWidth = m_Grid.Columns[column].GetRequiredWidth(g);	

			// Only up to 100 rows either side of the visible range are measured, so auto-sizing
			// stays bounded on large grids. lastRow is exclusive.
			int firstRow = m_FirstVisibleRow - 100;
			if (firstRow < 0) firstRow = 0;
			int lastRow = m_LastVisibleRow + 100;
			if (lastRow > m_Grid.RowCount) lastRow =  Grid.RowCount;

			for	(int rowCounter = firstRow; rowCounter < lastRow; rowCounter++)
			{
				GridCell TempGridCell = m_Grid[column, rowCounter];
				columnWidth = (int)g.MeasureString(TempGridCell.DisplayText, DefaultFont).Width;

				if (columnWidth > resizedWidth)
				{
					resizedWidth = columnWidth;
				}					
			}

			// Ten pixels are added beyond the widest measured text of the header or the cells.
			resizedWidth += 10;	// add "padding" for text reading in columns
			return resizedWidth;
		}

		private int CurrentColumn(int x)
		{
			if (x < 0 | x >= m_CanvasSize.Width) return -1;

			// x is the window area x value. It gets converted over in size to cope
			// with hscrolling. This size is then used with the positions data
			// of the column, which can then return which column it's in in the
			// grid array...
			
			for (int counter = 0; counter < m_Grid.ColumnCount; counter++)
			{
				// Each column position holds the left hand position for that
				// column. By adding one we can get the right side position of that
				if (x < m_ColumnPositions[counter+1] - FirstColumnOffset)
				{
					return counter;
				}
			}
			return -1;
		}
		
		private void ResizeColumn(int column, int newWidth)
		{
			// Resizes a column without doing a query on the size for the column
			// Useful for user resizing
			
			m_Grid.Columns[column].Width = newWidth;
			
			OnGridModified();
		}
		
		private void ColumnSelected(int column)
		{
			m_SortingObject.Add(new SortItem(column));
			Sort();
			Invalidate();
		}

		private void Sort()
		{
			// Cursor.Current is set and restored in finally, so an exception thrown while sorting
			// still restores the default cursor.
			Cursor.Current = Cursors.WaitCursor;
			try
			{
				ISortable sortable = m_Grid as ISortable;
				if (sortable != null)
				{
					sortable.Sort(m_SortingObject);
				}

				CalculateControlCellSizes();
				// Sorting reorders rows, so the stored selection position no longer points at the
				// same data and is cleared without calling Deselected.
				m_SelectedCell = ZalriLio.SQL.Grids.SelectedCell.Empty;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
			}
		}
		
		protected override void AdjustFormScrollbars(bool displayScrollbars)
		{
			// Needed to stop the form bottom-right snapping to full scroll whenever it's moved, stops
			// flickering and odd behaviour.
		}

		private void DrawColumnResizingLines()
		{
			// Only draw as high as the canvas height
			int height = m_CanvasSize.Height;
			if (ClientSizeExcludingScrolls.Height < height) height = ClientSizeExcludingScrolls.Height;

			System.Drawing.Point point1 = new System.Drawing.Point(m_ColumnResizer.Left, 0);
			System.Drawing.Point point2 = new System.Drawing.Point(m_ColumnResizer.Left, height);
			
			ControlPaint.DrawReversibleLine(PointToScreen(point1), PointToScreen(point2), System.Drawing.Color.White);

			System.Drawing.Point point3 = new System.Drawing.Point(m_ColumnResizer.Right, 0);
			System.Drawing.Point point4 = new System.Drawing.Point(m_ColumnResizer.Right, height);
			
			ControlPaint.DrawReversibleLine(PointToScreen(point3), PointToScreen(point4), System.Drawing.Color.White);
		}

		#region Scroll bar event overrides
		private void m_HScrollBar_Scroll(object sender, ScrollEventArgs e)
		{
			switch (e.Type)
			{
				case ScrollEventType.SmallIncrement:
					e.NewValue = m_HScrollBar.Value;
					if (CanScrollAcross())
					{
						// A small step right moves by the width of the first visible column, not
						// by the bar's SmallChange of 100. ValueChanged then snaps the result to a
						// column start.
						e.NewValue += m_Grid.Columns[m_FirstVisibleColumn].Width;
					}
					break;
				case ScrollEventType.SmallDecrement:
					e.NewValue = m_HScrollBar.Value;
					if (m_FirstVisibleColumn != 0)
					{
						// A small step left moves back by the width of the column before the first
						// visible one.
						e.NewValue -= m_Grid.Columns[m_FirstVisibleColumn - 1].Width;
					}
					break;
			}
		}

		public int VerticalScrollBarValue
		{
			get
			{
				return m_VScrollBar.Value;
			}
			set
			{
				if (!vScrollBarVisible) return;

				// This clamps to the greatest value the bar can reach, Maximum - LargeChange + 1,
				// so setting a larger value shows the last page and does not go past it.
				value = Math.Min(value, m_VScrollBar.Maximum - m_VScrollBar.LargeChange + 1);
				m_VScrollBar.Value = value;
			}
		}

		public int HorizontalScrollBarValue
		{
			get
			{
				return m_HScrollBar.Value;
			}
			set
			{
				m_HScrollBar.Value = value;
			}
		}
		private void m_VScrollBar_ValueChanged(object sender, EventArgs e)
		{
			// Integer division gives the row whose top edge is at or above the bar position. For
			// example, a value of 45 with rows of 20 makes row 2 the first visible row.
			int firstRow = m_VScrollBar.Value / m_RowHeight;
			
			if (m_FirstVisibleRow != firstRow)
			{
				m_FirstVisibleRow = firstRow;
				CalculateLayout();
				CalculateControlCellSizes();
				Invalidate();
			}
		}
		
		private void m_HScrollBar_ValueChanged(object sender, EventArgs e)
		{
			// This comment is important:  m_HScrollBar.Value is the actual position of the handle!  Why, who knows!  Ish!
			int firstColumn = CalculateFirstColumn(m_HScrollBar.Value);
			
			// align the scroll bar to the start of a column
			m_HScrollBar.Value = m_ColumnPositions[firstColumn];
			// The snap above rewrites the bar value to the column's left edge, so horizontal
			// scrolling always lands on a whole column. For example, with widths 100 and 80, a
			// value of 130 becomes 100 and column 1 becomes the first visible one.
			if (m_FirstVisibleColumn != firstColumn)
			{
				m_FirstVisibleColumn = firstColumn;
				CalculateLayout();
				CalculateControlCellSizes();
				Invalidate();
			}
		}
		
		private void CalculateFirstRowAndColumn()
		{
			// if we resized the grid bigger so the rows fitted back in, need to shift down one
			// for all rows just shoud test this once.  So: am I on the last visible row and
			// the last row isnt overlapped and the last row is the same number as all rows and
			// my first visible row is not "0"?

			// Work out what the sizing difference was, and do the appropriate correction
			if (!m_LastRowOverlap &
				(m_LastVisibleRow == (m_Grid.RowCount - 1)) &
				(m_FirstVisibleRow != 0))
			{
				int heightLeft = m_ClientGridSize.Height - m_ColumnHeaderHeight;
				int rows = heightLeft/m_RowHeight;
				// When the grid grows so all rows up to the last one fit, the first row is pulled
				// back so the bottom of the data lines up with the bottom of the canvas. For
				// example, a height of 200 with rows of 20 gives 10 rows, so the first row is last
				// - 9.
				m_FirstVisibleRow = m_LastVisibleRow - rows + 1;
			}

			// if we resized the grid bigger so the columns fitted back in, need to shift across
			// for all columns just shoud test this once.  So: am I on the last visible column and
			// the last column isnt overlapped and the last column is the same number as all columns and
			// my first visible column is not "0"?
			if ((m_ClientGridSize.Width > m_Grid.Columns[m_LastVisibleColumn].Width) &
				(!m_LastColumnOverlap) &
				(m_LastVisibleColumn == (m_Grid.ColumnCount - 1)) &
				(m_FirstVisibleColumn != 0))
			{
				int widthLeft = m_ClientGridSize.Width;

				int index = m_LastVisibleColumn;
				// This walks left from the last column while the remaining width still holds each
				// column whole. The first column that does not fit whole becomes the one before
				// the new first column.
				for(; index >= 0 ; index--)
				{
					if (widthLeft <= m_Grid.Columns[index].Width)
					{
						break;
					}
					widthLeft = widthLeft -= m_Grid.Columns[index].Width;
				}

				m_FirstVisibleColumn = index + 1;
			}
		}
		
		private int CalculateFirstColumn(int x)
		{
			// Iterate across the columns to find out what the first visible column is
			
			int columnWidth = 0;
			
			for (int counter = 0; counter < m_Grid.ColumnCount; counter++)
			{
				columnWidth += m_Grid.Columns[counter].Width;
				
				if (x < columnWidth)
				{
					return counter;
				}
			}
			return m_Grid.ColumnCount -1;
		}
		
		private bool CanScrollAcross()
		{
			// The final column sits at index Length - 2, because the positions array has
			// ColumnCount + 1 entries.
			if (m_LastVisibleColumn != m_ColumnPositions.Length - 2)
			{
				return true;
			}
			// At the final column, scrolling right is allowed only if that column is clipped and
			// it is not the only column shown.
			if ((m_LastVisibleColumn == m_ColumnPositions.Length - 2) & m_LastColumnOverlap & VisibleColumnCount != 1)
			{
				return true;
			}
			return false;
		}
		#endregion
		
		protected override void OnLeave(EventArgs e)
		{
			base.OnLeave (e);
			DeselectSelectedCell();
		}
		
		private void SelectedCellChanging()
		{
			if (!this.SelectedCell.IsEmpty)
			{
				GridCell GridCell = m_Grid[this.SelectedCell.Column, this.SelectedCell.Row];

				GridCell.Deselected();
				
				if (GridCell is ControlGridCell)
				{
					ControlGridCell ControlGridCell = (ControlGridCell)GridCell;
					Controls.Remove(ControlGridCell.Control);
				}	
			}
		}
		
		private void DeselectSelectedCell()
		{
			SelectedCellChanging();
		}

		#region Non paint member layouts and calculations
		private int FirstColumnOffset
		{
			get
			{
				return m_ColumnPositions[m_FirstVisibleColumn];
			}
		}

		private int VisibleColumnCount
		{
			get
			{
				return m_LastVisibleColumn - m_FirstVisibleColumn + 1;
			}
		}

		private int VisibleRowCount
		{
			get
			{
				return m_LastVisibleRow - m_FirstVisibleRow + 1;
			}
		}
		#endregion 

		#region Public Properties

		public int ColumnHeaderHeight
		{
			get
			{
				return m_ColumnHeaderHeight;
			}
			set
			{
				m_ColumnHeaderHeight = value;
				OnGridModified();
			}
		}

		public int RowHeight
		{
			get
			{
				return m_RowHeight;
			}
			set
			{
				m_RowHeight = value;
				OnGridModified();
			}
		}

		public Grid Grid
		{
			get
			{
				return m_Grid;
			}
			
			set
			{
				m_Grid = value;
				OnGridChanged();
			}
		}
		
		public SelectedCell SelectedCell
		{
			get
			{
				return m_SelectedCell;
			}
			set
			{
				// The cell is read before anything is compared. The new cell's control is added,
				// the cell is selected and the event is raised before the old cell is deselected
				// below.
				GridCell gridCell = m_Grid[value.Column, value.Row];

				if (gridCell is ControlGridCell)
				{
					ControlGridCell controlGridCell = (ControlGridCell)gridCell;
					Controls.Add(controlGridCell.Control);
				}

				gridCell.Selected();
				OnGridCellSelected(new GridCellSelectedEventArgs(gridCell, value.Column, value.Row));
				
				// The old cell is deselected and its control removed only when the position
				// actually changes. Selecting the same cell again just raises the event again.
				if(m_SelectedCell.Row != value.Row | m_SelectedCell.Column != value.Column)
				{
					SelectedCellChanging();
					Invalidate();
				}
				m_SelectedCell = value;

				bool redraw = SelectedCellVisble;
			}
		}

		public SortingObject SortingObject
		{
			get
			{
				return m_SortingObject;
			}
			set
			{
				m_SortingObject = value;
				Sort();
			}
		}
		#endregion

		private void GridControl_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Space)
			{
				// Space selects the cell again in place. It does not go through the SelectedCell
				// setter, so no event is raised and the hosted control is not added.
				if (this.SelectedCell.Column != -1)
				{
					m_Grid[this.SelectedCell.Column, this.SelectedCell.Row].Selected();
					Invalidate();
				}
			}
		}
	}
}
