/*
 * Prints the current comparison's table summary as a paged report, driven one page at a time
 * through PrintPageEventArgs. The constructor copies each table's name, comparison key, column
 * list and the counts enabled in the session settings into a FixedGrid. PrintPage measures column
 * offsets on the first page and prints the title, a connection header and the table count there,
 * then draws as many grid rows as fit. _rownr and _pagenr carry progress between calls and are
 * reset to zero after the last page, so the same instance can print again.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;
using ZalriLio.SQL.Grids;
using ZalriLio.SQLDataCompare.Engine;
using ZalriLio.SQLDataCompare.UI;
using Column = ZalriLio.SQL.Grids.Column;
using ColumnCollection = ZalriLio.SQL.Grids.ColumnCollection;

internal class TableDifferencesPrinter {
    private int _pagenr;
    private Font _printFont1;
    private Font _printFont2;
    /// <summary>
    /// Vertical step after header-font lines, while _titlespacing is the step per data row in the
    /// row font; both are refreshed for each page by CalculateSpacing.
    /// </summary>
    private int _linespacing;
    private int _titlespacing;
    private SolidBrush _brush;
    private StringFormat _rightAlign;
    private StringFormat _leftAlign;
    /// <summary>
    /// Left offset of each grid column from the margin, filled on the first page and reused on
    /// later pages.
    /// </summary>
    private int[] _columnPos;
    private FixedGrid _objGrid;
    /// <summary>
    /// Index of the first grid row not yet printed.
    /// </summary>
    private int _rownr;

    internal TableDifferencesPrinter() {
        _pagenr = 0;
        _brush = new System.Drawing.SolidBrush(Color.Black);
        _rightAlign = new System.Drawing.StringFormat();
        _leftAlign = new System.Drawing.StringFormat();

        _printFont1 = new System.Drawing.Font("Arial", 14);
        _printFont2 = (Font)Control.DefaultFont.Clone();
        // _rightAlign is given Center alignment, so the title drawn with it is centered across the
        // margin width.
        _rightAlign.Alignment = System.Drawing.StringAlignment.Center;
        _leftAlign.Alignment = System.Drawing.StringAlignment.Near;

        ColumnCollection cs = new ColumnCollection();

        //alter the following line if you change the columns
        Column newCol;
        newCol = new Column(ResourceStrings.GetText(RESOURCES.COLUMN_TABLE), 0);
        // GetColumnWidth switches on the Tag, not on the localized header text, so tags must match
        // its case labels.
        newCol.Tag = "Table";
        cs.Add(newCol);
        newCol = new Column(ResourceStrings.GetText(RESOURCES.COLUMN_NAME), 0);
        newCol.Tag = "Name";
        cs.Add(newCol);
        newCol = new Column(ResourceStrings.GetText(RESOURCES.COLUMN_KEY), 0);
        newCol.Tag = "Comparison key";
        cs.Add(newCol);
        newCol = new Column(ResourceStrings.GetText(RESOURCES.COLUMN_COLUMNS), 0);
        newCol.Tag = "Columns";
        cs.Add(newCol);

        newCol = new Column(ResourceStrings.GetText(RESOURCES.OBJECT_IDENTICAL), 0);
        newCol.Tag = "Identical";
        // Each count column is added only when its flag is set; the row loop below tests the same
        // flags in the same order so cell indices match the columns actually present.
        if ((ComparisonContext.GetCurrent().SessionSettings & ComparisonOptions.Identical) != 0)
            cs.Add(newCol);

        newCol = new Column(ResourceStrings.GetText(RESOURCES.OBJECT_DIFFERENT), 0);
        newCol.Tag = "Different";
        if ((ComparisonContext.GetCurrent().SessionSettings & ComparisonOptions.Different) != 0)
            cs.Add(newCol);

        newCol = new Column(ResourceStrings.GetText(RESOURCES.OBJECT_MISSING), 0);
        newCol.Tag = "Missing";
        if ((ComparisonContext.GetCurrent().SessionSettings & ComparisonOptions.Missing) != 0)
            cs.Add(newCol);

        newCol = new Column(ResourceStrings.GetText(RESOURCES.OBJECT_ADDITIONAL), 0);
        newCol.Tag = "Additional";
        if ((ComparisonContext.GetCurrent().SessionSettings & ComparisonOptions.Additional) != 0)
            cs.Add(newCol);


        TableDifferences tableDifference = ComparisonContext.GetCurrent().ComparisonSession.TableDifferences;
        // Cell values are copied here, so the printed figures reflect the session as it was when
        // the printer was built.
        _objGrid = new FixedGrid(cs, tableDifference.Count);

        for (int row = 0; row < this._objGrid.RowCount; row++) {
            TableDifference difference = tableDifference[row];
            // Column 0 holds a 1-based row number rather than table data.
            _objGrid.SetGridCell(0, row, new GridCell(row + 1));
            _objGrid.SetGridCell(1, row, new GridCell(difference.Name));
            _objGrid.SetGridCell(2, row, new GridCell(difference.TableComparisonSetting.Tag));
            _objGrid.SetGridCell(3, row, new GridCell(ComparisonContext.GetColumnList(row)));

            // count is the next free column after the four fixed ones; e.g. with only Different
            // and Additional enabled, DifferentCount goes to column 4 and In2Count to column 5.
            int count = 4;
            if ((ComparisonContext.GetCurrent().SessionSettings & ComparisonOptions.Identical) != 0) {
                _objGrid.SetGridCell(count, row, new GridCell(difference.SameCount));
                count++;
            }
            if ((ComparisonContext.GetCurrent().SessionSettings & ComparisonOptions.Different) != 0) {
                _objGrid.SetGridCell(count, row, new GridCell(difference.DifferentCount));
                count++;
            }
            if ((ComparisonContext.GetCurrent().SessionSettings & ComparisonOptions.Missing) != 0) {
                _objGrid.SetGridCell(count, row, new GridCell(difference.In1Count));
                count++;
            }
            if ((ComparisonContext.GetCurrent().SessionSettings & ComparisonOptions.Additional) != 0) {
                _objGrid.SetGridCell(count, row, new GridCell(difference.In2Count));
                count++;
            }
        }

        _columnPos = new int[_objGrid.ColumnCount];
        _rownr = 0;
    }

    internal void PrintPage(PrintPageEventArgs e) {
        Graphics g = e.Graphics;
        // Spacing is recomputed on every page from that page's Graphics, so line heights follow
        // the printer's resolution.
        CalculateSpacing(g);

        // Column offsets are measured only on the first page, and later pages reuse _columnPos so
        // the columns stay aligned across pages.
        if (_pagenr == 0) {
            // ColumnWidthStuff
            CalculateColumnWidths(g);
        }
        int top = e.MarginBounds.Top;
        Rectangle r = new Rectangle(e.MarginBounds.Left, e.MarginBounds.Top, e.MarginBounds.Width, e.MarginBounds.Height);

        top += PrintTitle(top, r, g);
        top += _linespacing;


        SqlConnectionProperties cp1 = (SqlConnectionProperties)ComparisonContext.GetCurrent().ConnectionProperties1;
        SqlConnectionProperties cp2 = (SqlConnectionProperties)ComparisonContext.GetCurrent().ConnectionProperties2;

        // The connection header and table count appear only on the first page; later pages start
        // their column headers directly under the title.
        if (_pagenr == 0) {
            string head = ResourceStrings.GetText(RESOURCES.PRINT_HEADER, cp1.ServerName, cp1.DatabaseName, cp2.ServerName, cp2.DatabaseName);
            top += DrawWrappedText(head, _printFont1, top, r, g, _leftAlign);
            top += _linespacing;

            string info = ResourceStrings.GetText(RESOURCES.TABLE_COUNT, _objGrid.RowCount);
            top += DrawWrappedText(info, _printFont1, top, r, g, _leftAlign);
            top += _linespacing;
        }


        Column curCol;

        //print column headers
        for (int i = 0; i < _objGrid.ColumnCount; i++) {
            curCol = _objGrid.Columns[i];

            g.DrawString(curCol.Text, _printFont1, _brush, r.Left + _columnPos[i], top, _leftAlign);
        }
        top += _linespacing;

        TableDifferences tableDifference = ComparisonContext.GetCurrent().ComparisonSession.TableDifferences;
        int nrofrows = _objGrid.RowCount;
        // Rows that fit between the current top and the bottom margin; e.g. bottom 1000, top 300,
        // row step 20 gives 35 rows.
        int linesPerPage = (r.Bottom - top) / _titlespacing;

        //determine number of lines to print on this page
        int subresult = 0;
        // Prints whichever is smaller, the rows that fit or the rows left; e.g. 35 fit and 50
        // remain, so 35 are printed and 15 carry over.
        if (linesPerPage >= (nrofrows - _rownr)) {
            subresult = nrofrows - _rownr;
        } else {
            subresult = linesPerPage;
        }

        //print rows ...
        int origtop = top;
        // Drawing runs column by column: each column's cells go down the page, then top returns to
        // the first row position for the next column.
        for (int i = 0; i < _objGrid.ColumnCount; i++) {
            for (int j = _rownr; j < subresult + _rownr; j++) {
                string cell = _objGrid[i, j].ToString();
                g.DrawString(cell, _printFont2, _brush, r.Left + _columnPos[i], top, _leftAlign);
                top += _titlespacing;
            }
            top = origtop;
        }
        _rownr += subresult;

        String pageout = ResourceStrings.GetText(RESOURCES.PAGE_NUMBER, _pagenr + 1);
        StringFormat rightAlign = new StringFormat();
        rightAlign.LineAlignment = StringAlignment.Near;
        // The page number sits vertically halfway between the bottom margin and the page edge;
        // e.g. margin bottom 1000 and page bottom 1100 give 1050.
        g.DrawString(pageout, _printFont2, _brush, e.MarginBounds.Right, (e.MarginBounds.Bottom + e.PageBounds.Bottom) / 2, rightAlign);

        // After the last row, counters are reset so a later print job starts again from page 0 and
        // row 0.
        if (_rownr == _objGrid.RowCount) {
            e.HasMorePages = false;
            _rownr = 0;
            _pagenr = 0;
            return;
        }
        e.HasMorePages = true;
        _pagenr++;
    }

    private int PrintTitle(int top, Rectangle r, Graphics g) {
        String text = ProductStrings.ReportText;
        int height = DrawWrappedText(text, _printFont1, top, r, g, _rightAlign);
        return height;
    }

    /// <summary>
    /// The height is estimated rather than measured with wrapping: whole widths of text plus one,
    /// times the line height; e.g. text 1300 wide in a 600-wide area, line height 19, gives (2 + 1)
    /// × 19 = 57. Callers add the result to top.
    /// </summary>
    private int DrawWrappedText(string text, Font font, int top, Rectangle r, Graphics g, StringFormat _alignment) {
        int textWidth = (int)g.MeasureString(text, font).Width;
        int lineHeight = 1 + (int)font.GetHeight(g);

        int height = ((textWidth / r.Width) + 1) * (lineHeight);

        System.Drawing.RectangleF rect = new RectangleF(r.Left, top, r.Width, height);

        g.DrawString(text, font, _brush, rect, _alignment);

        return height;
    }

    private void CalculateColumnWidths(Graphics g) {
        TableDifferences tableDifference = ComparisonContext.GetCurrent().ComparisonSession.TableDifferences;

        int totalWidth = 0;
        // Offsets accumulate the widths of earlier columns; e.g. widths 60 and 120 give offsets 0,
        // 60 and 180.
        for (int i = 0; i < _objGrid.ColumnCount; i++) {
            _columnPos[i] = totalWidth;
            Column curCol = _objGrid.Columns[i];
            curCol.Width = GetColumnWidth(g, curCol.Tag.ToString(), curCol.Text);
            totalWidth += curCol.Width;
        }
    }

    private int GetColumnWidth(Graphics gr, string s, string headertext) {
        // The header width, in the header font, is the minimum, so a column is never narrower than
        // its own title.
        int maxWidth = (int)gr.MeasureString(headertext, _printFont1).Width; // avoid idiot mistakes

        TableDifferences tableDifference = ComparisonContext.GetCurrent().ComparisonSession.TableDifferences;
        switch (s) {
            case "Name":
                for (int i = 0; i < tableDifference.Count; i++) {
                    string tablename = tableDifference[i].Name;
                    int tableNameWidth = (int)gr.MeasureString(tablename, _printFont2).Width;
                    if (tableNameWidth > maxWidth)
                        maxWidth = tableNameWidth;
                }
                break;
            case "Comparison key":
                for (int i = 0; i < tableDifference.Count; i++) {
                    string key = (string)tableDifference[i].TableComparisonSetting.Tag;
                    int keyWidth = (int)gr.MeasureString(key, _printFont2).Width;
                    if (keyWidth > maxWidth)
                        maxWidth = keyWidth;
                }
                break;
            case "Columns":
                for (int i = 0; i < tableDifference.Count; i++) {
                    string tableFields = ComparisonContext.GetColumnList(i);
                    int tablesFieldsWidth = (int)gr.MeasureString(tableFields, _printFont2).Width;
                    if (tablesFieldsWidth > maxWidth)
                        maxWidth = tablesFieldsWidth;
                }
                break;
            // The row-number and count columns are sized from their header text alone.
            default:
                break;
        }

        // The extra 16 units leave a gap before the next column.
        return maxWidth + 16;
    }
    public Font HeaderFont {
        get { return _printFont1; }
        // The previous font is disposed, so an assigned font becomes owned by the printer, and one
        // obtained from the getter must not be used after it has been replaced.
        set {
            if (_printFont1 != null) {
                _printFont1.Dispose();
            }
            _printFont1 = value;
        }
    }


    public Font RowFont {
        get { return _printFont2; }
        set {
            // This font starts out as a copy of Control.DefaultFont, which this setter disposes when a new
            // font is assigned.
            if (_printFont2 != null) {
                _printFont2.Dispose();
            }
            _printFont2 = value;
        }
    }

    private void CalculateSpacing(Graphics g) {
        // Each step is one and a half times the font height; e.g. a height of 22.4 gives 33 after
        // truncation.
        _linespacing = (int)(_printFont1.GetHeight(g) * 1.5);
        _titlespacing = (int)(_printFont2.GetHeight(g) * 1.5);
    }
}
