using System;
using System.Drawing.Printing;
using System.Drawing;
using System.Windows.Forms;
using ZalriLio.SQLCompare.Engine;
using System.Collections;

namespace ZalriLio.SQLCompare.UI
{
	/// <summary>
	/// Encapsulates drawing to print a list view of differences.
	/// </summary>
	internal class ResultsPrinter
	{
		/// <summary>
		/// Reset to 0 after the last page, so one instance can run several print jobs, such as a
		/// preview followed by a real print.
		/// </summary>
		private int pageCount=0; // Count pages, needed to finish off each page
		private Font headerFont;	// Main font
		private Font cellFont;		// Small font
		private int lineheight;		// Output h of one line of main font
		private int smallLineHeight;	// Output h of one line of small font
		
		private SolidBrush myBrush;
		private StringFormat rightTab;
		private StringFormat leftTab;

		/// <summary>
		/// Offsets are relative to the left margin and are filled by CalculateColumnPositions on
		/// the first page only.
		/// </summary>
		private int[] rcColumns; // X positions of clms in output
		private ZalriLio.SQL.Grids.FixedGrid results;
		/// <summary>
		/// Index of the next grid row to print. It carries across PrintPage calls and goes back to
		/// 0 when the last page is done.
		/// </summary>
		private int rowsPrinted=0; // Which row to print up to

		/// <summary>
		/// Constructor
		/// </summary>
		internal ResultsPrinter()
		{
			this.pageCount = 0;	
			
			//Load fonts
			HeaderFont = new Font("Arial", 14);
			CellFont = Control.DefaultFont;
		
			myBrush = new SolidBrush(Color.Black);
			rightTab = new StringFormat();
			leftTab = new StringFormat();
			rightTab.Alignment = StringAlignment.Center;
			leftTab.Alignment = StringAlignment.Near;

			//Create our table
			ZalriLio.SQL.Grids.ColumnCollection xtraSqlReport_Clms = new ZalriLio.SQL.Grids.ColumnCollection();
			// Column order sets the grid indexes: 0 is Type, 1 is Name, 2 is Status. The rows
			// filled below depend on this order.
			ZalriLio.SQL.Grids.Column rcColumn2 = new ZalriLio.SQL.Grids.Column(ResourceStrings.Get(RESOURCES.COLUMN_TYPE), 100);
			// MeasureColumnWidth matches on these tag strings. Any other tag is sized from its
			// caption alone.
			rcColumn2.Tag = "Type";
			xtraSqlReport_Clms.Add(rcColumn2);
			rcColumn2 = new ZalriLio.SQL.Grids.Column(ResourceStrings.Get(RESOURCES.COLUMN_NAME), 100);
			rcColumn2.Tag = "Name";
			xtraSqlReport_Clms.Add(rcColumn2);
			rcColumn2 = new ZalriLio.SQL.Grids.Column(ResourceStrings.Get(RESOURCES.COLUMN_STATUS), 100);
			rcColumn2.Tag = "Status";
			xtraSqlReport_Clms.Add(rcColumn2);

			ArrayList differences = UiHelper.GetFilteredDifferences(CompareSession.Instance.Differences);
			results = new ZalriLio.SQL.Grids.FixedGrid(xtraSqlReport_Clms, differences.Count);
			
			Difference difference;
			// The row count comes from the same filtered list, so every index i1 is within the
			// bounds of differences.
			for (int i1 = 0; i1 < results.RowCount; i1++)
			{				
				difference = (Difference) differences[i1];
				results.SetGridCell(1, i1, new ZalriLio.SQL.Grids.GridCell(difference.Name));
				results.SetGridCell(0, i1, new ZalriLio.SQL.Grids.GridCell(UiHelper.GetObjectTypeName(difference.DatabaseObjectType)));
				results.SetGridCell(2, i1, new ZalriLio.SQL.Grids.GridCell(GetDifferenceTypeText(difference.Type)));
			}

			// X position of each clm along the page
			rcColumns = new int[results.ColumnCount];
			this.rowsPrinted = 0;
		}

		/// <summary>
		/// Prints a list of differences to the specified graphics context.
		/// </summary>
		internal void PrintPage(PrintPageEventArgs e)
		{
			Graphics g = e.Graphics;
			// Heights are measured again on each page because they depend on the Graphics of the
			// page being printed.
			CalculateLineHeights(g); // Local calcs

			// Before we start thinking about results for this page,
			// set up clm pos on the first page
			if (this.pageCount == 0)
			{
				// Widths are measured once on the first page, so every page lines its columns up
				// the same way.
				CalculateColumnPositions(g);
			}

			// Do the top banner stuff for every page	
			int yPos = e.MarginBounds.Top;
			Rectangle prnArea = new Rectangle(e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, e.MarginBounds.Height);
			yPos += DrawHeader(yPos, prnArea, g);
			yPos += lineheight;

			// Print database details on the first page
			// Assume connections exist
			ConnectionProperties sourceConnection = CompareSession.Instance.ConnectionProperties1;
			ConnectionProperties destinationConnection = CompareSession.Instance.ConnectionProperties2;
			if (this.pageCount == 0)
			{
				ResourceStrings.Get(RESOURCES.PRINT_COMPARISON, sourceConnection.ServerName, sourceConnection.DatabaseName, destinationConnection.ServerName, destinationConnection.DatabaseName);
				yPos += DrawWrappedText(ResourceStrings.Get(RESOURCES.PRINT_COMPARED), headerFont, yPos, prnArea, g, leftTab);
				yPos += this.smallLineHeight;

				String date1 = ResourceStrings.Get(RESOURCES.PRINT_DATABASE1, UiHelper.DescribeDatabase(CompareSession.Instance.Database1), CompareSession.Instance.Database1.DateScripted);
				yPos += DrawWrappedText(date1, headerFont, yPos, prnArea, g, leftTab);

				String date2 = ResourceStrings.Get(RESOURCES.PRINT_DATABASE2, UiHelper.DescribeDatabase(CompareSession.Instance.Database2), CompareSession.Instance.Database2.DateScripted);
				yPos += DrawWrappedText(date2, headerFont, yPos, prnArea, g, leftTab);

				yPos += this.smallLineHeight;
			}

			// Column titles
			for (int i = 0; i < results.ColumnCount; i++)
			{
				ZalriLio.SQL.Grids.Column rcColumn = results.Columns[i];
				g.DrawString(rcColumn.Text, headerFont, myBrush, prnArea.Left+rcColumns[i], yPos, leftTab);
			}
			yPos += lineheight;

			//Print details, leaving room for page num at bot
			int howmanyrows = results.RowCount;
			// This is the number of cell rows that fit below the titles. For example, a bottom of
			// 1000, a yPos of 400 and a line height of 20 give 30 rows.
			int howmanylines = (prnArea.Bottom - yPos)/this.smallLineHeight;
			int print_whichrows = 0;
			// The last page prints only the rows that are left, never more than fit.
			if (howmanylines >= howmanyrows-this.rowsPrinted)
			{
				print_whichrows = howmanyrows-this.rowsPrinted;
			}
			else
			{
				print_whichrows = howmanylines;
			}
			// Cells are drawn one column at a time. yPos goes back to this row after each column
			// so the columns line up side by side.
			int temp_y = yPos;
			for (int i = 0; i < results.ColumnCount; i++)
			{
				for (int j = this.rowsPrinted; (j < print_whichrows+this.rowsPrinted); j++)
				{
					String stuff = results[i,j].ToString();
					g.DrawString(stuff, cellFont, myBrush, prnArea.Left+rcColumns[i], yPos, leftTab);
					yPos += this.smallLineHeight;
				}
				yPos = temp_y;
			}
			this.rowsPrinted += print_whichrows;

			// Print page number
			String msg_page = ResourceStrings.Get(RESOURCES.PRINT_PAGE,this.pageCount + 1); 
			StringFormat strFormat = new StringFormat();
			strFormat.LineAlignment = StringAlignment.Near;
			// The page number sits at the right margin, halfway between the bottom margin and the
			// paper edge.
			g.DrawString(msg_page, cellFont, myBrush, e.MarginBounds.Right, ((e.MarginBounds.Bottom + e.PageBounds.Bottom)/2), strFormat);
			
			// Finish off
			if (this.rowsPrinted == results.RowCount)
			{
				// Setting HasMorePages to false ends the job. Resetting the counters lets the next
				// job start again from row 0 and page 1.
				e.HasMorePages = false;
				this.rowsPrinted = 0;
				this.pageCount = 0;
			}
			else
			{
				// The print framework calls PrintPage again for the next page, carrying on from
				// rowsPrinted.
				e.HasMorePages = true;
				this.pageCount = this.pageCount + 1;
			}

		}

		/// <summary>
		/// Draw page header lines
		/// </summary>
		private int DrawHeader(int y, Rectangle bounds, Graphics gfx)
		{						
			string title = ProductInfo.ReportTitle;
			int height = DrawWrappedText(title, headerFont, y, bounds, gfx, rightTab);
			return height;
		}

		/// <summary>
		/// Uses the argument font to draw into the argument area. Returns the height.
		/// </summary>
		private int DrawWrappedText(string lineToWrite, Font shouldFont, int y, Rectangle bounds, Graphics gfx, StringFormat rightTab)
		{
			// measure width and height of string
			SizeF stringSize = gfx.MeasureString(lineToWrite, shouldFont);
			int stringWidth = (int)stringSize.Width; // maximum width of the string

			// height should = number of rows printed
			int fontHeight = 1 + (int)shouldFont.GetHeight(gfx);
			// integer division & mult is needed, can't be done in one go
			int height = (stringWidth / bounds.Width + 1) * fontHeight;
			// The rectangle is given that estimated height so DrawString wraps the text inside it.
			// The returned height moves the caller's y position down.
			RectangleF rectFromBounds = new RectangleF(bounds.Left, y, bounds.Width, height);
			gfx.DrawString(lineToWrite, shouldFont, myBrush, rectFromBounds, rightTab);
			return height; 
		}

		/// <summary>
		/// Determines clm x offsets into page less easy to adjust for diff strings
		/// </summary>
		private void CalculateColumnPositions(Graphics gfx)
		{
			int colX = 0;
			
			for (int i = 0; i < results.ColumnCount; i++)
			{
				rcColumns[i] = colX;
			
				ZalriLio.SQL.Grids.Column column = results.Columns[i];

				// Find the width of the clm depending on its contents
				column.Width = MeasureColumnWidth(gfx, column.Tag.ToString(), column.Text);

				// Each column starts where the previous one ends, so column i starts at the sum of
				// the widths of the columns before it.
				colX = colX + column.Width;
			}
		}

		/// <summary>
		/// Measures the widest of the clm title and its contents.
		/// </summary>
		private int MeasureColumnWidth(Graphics graphics, string clm_type, string clm_caption)
		{
			// First measure clm title string
			SizeF stringToPrintSizeF = graphics.MeasureString(clm_caption, headerFont);
			int string_w = (int)stringToPrintSizeF.Width;

			// Then each instance of contents for clm, remember first arg of function
			//  is the clm type string, second is the title
			ArrayList differences = UiHelper.GetFilteredDifferences(CompareSession.Instance.Differences);
			// Cells are measured from the same filtered differences and the same text the
			// constructor puts in the grid. This keeps every cell within its column.
			if (clm_type == "Name")
			{
				for (int i = 0; i < differences.Count; i++)
				{
					string cell_str = ((ZalriLio.SQLCompare.Engine.Difference)differences[i]).Name;
					stringToPrintSizeF = graphics.MeasureString(cell_str, cellFont);
					int cell_w = (int)stringToPrintSizeF.Width;
					if (cell_w > string_w)
					{
						string_w = cell_w;
					}
				}
			}
			else if (clm_type == "Type")
			{
				for (int i = 0; i < differences.Count; i++)
				{
					ObjectType odt_type = ((Difference) differences[i]).DatabaseObjectType;

					string csObjectType = UiHelper.GetObjectTypeName(odt_type);

					stringToPrintSizeF = graphics.MeasureString(csObjectType, cellFont);
					int cell_w = (int)stringToPrintSizeF.Width;
					if (cell_w > string_w)
					{
						string_w = cell_w;
					}
				}
			}
			else if (clm_type == "Status")
			{
				for (int i = 0; i < differences.Count; i++)
				{
					String cell_str = GetDifferenceTypeText(((ZalriLio.SQLCompare.Engine.Difference)differences[i]).Type);
					stringToPrintSizeF = graphics.MeasureString(cell_str, cellFont);
					int cell_w = (int)stringToPrintSizeF.Width;
					if (cell_w > string_w)
					{
						string_w = cell_w;
					}
				}
			}

			// Finish off - gives clm width in pixels
			return string_w+16;
		}


		private String GetDifferenceTypeText(DifferenceType difftype)
		{  
			switch (difftype)
			{
				case DifferenceType.Equal:
					return ResourceStrings.Get(RESOURCES.PRINT_IDENTICAL);
				case DifferenceType.Different:
					return ResourceStrings.Get(RESOURCES.PRINT_DIFFERENT);
				case DifferenceType.OnlyIn1:
					return ResourceStrings.Get(RESOURCES.PRINT_ONLY_IN_1);
				case DifferenceType.OnlyIn2:
					return ResourceStrings.Get(RESOURCES.PRINT_ONLY_IN_2);
				default:
					return string.Empty;
			}
 		}

		/// <summary>
		/// Main font
		/// </summary>
		public Font HeaderFont
		{
			get
			{
				return headerFont;
			}
			set
			{
				// The old font is disposed when it is replaced, so it must not be used anywhere
				// else after that.
				if (this.headerFont!=null) 
				{
					this.headerFont.Dispose();
				}
				this.headerFont = value;
			}
		}

		/// <summary>
		/// Small font
		/// </summary>
		public Font CellFont
		{
			get
			{
				return cellFont;
			}
			set
			{
				if (this.cellFont!=null) 
				{
					this.cellFont.Dispose();
				}
				this.cellFont = value;
			}
		}

		/// <summary>
		/// Sets smallLineHeight and lineheight
		/// </summary>
		private void CalculateLineHeights(Graphics g)
		{
			// Lines are spaced at 1.5 times the font height to leave room between rows.
			lineheight = (int)(headerFont.GetHeight(g)*1.5); // Including space
			this.smallLineHeight = (int)(cellFont.GetHeight(g)*1.5); // Including space
		}
	}
}
