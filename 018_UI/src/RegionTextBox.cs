/*
 * Shows script text split into rows with collapsible named regions in a left gutter. The Text
 * setter splits the input into rows and resets per-row state; StartRegion and EndRegion then put
 * markers on rows, and SetLineBackColor tints rows. RefreshDisplay then builds a display buffer
 * through AddChar, where each character gets a colour code and each newline records where the next
 * display line starts. Painting, colouring, copying and gutter clicks all go through chartolineMap
 * to get from a display line back to its source row. BeginUpdate and EndUpdate stop painting and
 * refreshes so that a batch of changes is drawn only once.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZalriLio.SQL.Controls;
using ZalriLio.SQLCompare.Engine;

/// <summary>
/// An editor which can be used to preview a script.
/// </summary>
internal partial class RegionTextBox : BaseTextBox
{
    public delegate void RegionExpandedHandler(object sender, RegionEventArgs e);
    public delegate void RegionCollapsedHandler(object sender, RegionEventArgs e);

    /// <summary>
    /// Carries the name of the region that was toggled by a gutter click.
    /// </summary>
    internal class RegionEventArgs : EventArgs
    {
        private string regionname = "";

        public RegionEventArgs(string regionName)
        {
            this.regionname = regionName;
        }

        public string RegionName
        {
            get { return regionname; }
        }
    }

    /// <summary>
    /// Cached brushes owned by the control; GetTextBrush hands them out by matching colour, so the
    /// brush colours must stay distinct from each other.
    /// </summary>
    private System.Drawing.SolidBrush redtextBrush = new System.Drawing.SolidBrush(System.Drawing.Color.OrangeRed);
    private System.Drawing.SolidBrush greentextBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Green);
    private System.Drawing.SolidBrush bluetextBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Blue);

    private System.Drawing.SolidBrush redbackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(192, 255, 192));
    private System.Drawing.SolidBrush whitebackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(192, 192, 255));
    private System.Drawing.SolidBrush blackbackBrush = new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(255, 192, 192));

    /// <summary>
    /// One colour code (0 to 3) for each character appended to text, at the same index; it starts
    /// at 65536 bytes and AddChar doubles it when full.
    /// </summary>
    private byte[] chars = null;
    private System.Text.StringBuilder text = null;
    private int numOfChars = 0;
    private byte curColour = 0;
    /// <summary>
    /// Character offset at which each display line starts in text; it always begins with 0, and
    /// each newline adds one entry.
    /// </summary>
    private System.Collections.ArrayList lines;
    private int maxLineLength = 0;
    /// <summary>
    /// Counts tab characters as TabWidth columns, so maxLineLength is a width in columns, not in
    /// characters.
    /// </summary>
    private int curLineLength = 0;
    private int numOfLines = 0;
    /// <summary>
    /// rowHighlighted, mregions and allRows are indexed by source row, and chartolineMap maps a
    /// display line to its source row; the Text setter gives all four the same length.
    /// </summary>
    private System.Drawing.Color[] rowHighlighted;
    private int[] chartolineMap;
    private RegionMarker[] mregions;
    private string[] allRows;
    /// <summary>
    /// While true, OnPaint draws no gutter and region or text changes skip RefreshDisplay; only
    /// EndUpdate clears it.
    /// </summary>
    private bool initialised = false;
    /// <summary>
    /// Keys are region names; OnMouseDown adds and removes names here, and the setter of
    /// ExpandedRegions stores the caller's Hashtable itself rather than a copy.
    /// </summary>
    private System.Collections.Hashtable expandedRegions = new System.Collections.Hashtable();

    public event RegionExpandedHandler RegionExpanded;
    public event RegionCollapsedHandler RegionCollapsed;

    public RegionTextBox()
    {
        ResetBuffers();
        CalculateLayout();
        SetupScrollBars();
    }


    protected void OnRegionCollapsed(RegionEventArgs e)
    {
        if (RegionCollapsed != null)
        {
            RegionCollapsed(this, e);
        }
    }

    protected void OnRegionExpanded(RegionEventArgs e)
    {
        if (RegionExpanded != null)
        {
            RegionExpanded(this, e);
        }
    }

    /// <summary>
    /// Clears only the display buffer (text, colour codes and line starts); rows, region markers
    /// and highlights set by Text are kept.
    /// </summary>
    public void ResetBuffers()
    {
        text = new StringBuilder();
        numOfChars = 0;
        curColour = 0;
        chars = new byte[65536];
        lines = new System.Collections.ArrayList();
        maxLineLength = 0;
        curLineLength = 0;
        numOfLines = 0;
        lines = new System.Collections.ArrayList();
        lines.Add(0);
    }

    protected override void CopyToClipBoard(long fromCharIndex, long toCharIndex, int fromLineIndex, int toLineIndex)
    {
        // An empty or reversed selection copies nothing and leaves the clipboard as it was.
        if (toCharIndex <= fromCharIndex)
        {
            return;
        }

        if (fromLineIndex == toLineIndex)
        {
            string text = this.GetLineText(fromLineIndex);
            long startIndex = this.GetStartIndexOfLine(fromLineIndex);

            int offset = (int)(fromCharIndex - startIndex);
            // The length is clamped to the line, so a selection ending past the line's end stops
            // at its last character.
            string subText = text.Substring(offset, Math.Min((int)(toCharIndex - fromCharIndex), text.Length - offset));
            Clipboard.SetDataObject(subText, false);

            return;
        }

        StringBuilder selectedText = new StringBuilder((int)(toCharIndex - fromCharIndex + 1));

        string text1 = GetLineText(fromLineIndex);
        long startIndex1 = GetStartIndexOfLine(fromLineIndex);

        selectedText.Append(text1.Substring((int)(fromCharIndex - startIndex1)));

        selectedText.Append("\n");

        int startLine = chartolineMap[fromLineIndex];

        for (int lineNo = fromLineIndex + 1; lineNo <= toLineIndex; lineNo++)
        {
            int endLine = this.chartolineMap[lineNo];

            for (int i = startLine + 1; i <= endLine; i++)
            {
                if (lineNo == toLineIndex && i == endLine)
                {
                    //deal with the final line
                    string lineText = GetLineText(toLineIndex);
                    long lineIndex = GetStartIndexOfLine(toLineIndex);
                    int endIndex = (int)(toCharIndex - lineIndex);

                    if (endIndex > lineText.Length)
                    {
                        endIndex = lineText.Length;
                    }

                    if (endIndex > 0)
                    {
                        selectedText.Append(lineText.Substring(0, endIndex));
                    }
                }
                else
                {
                    selectedText.Append(allRows[i] + "\n");
                }
            }

            startLine = endLine;
        }

        System.Windows.Forms.Clipboard.SetDataObject(this.GetClipboardDataFromStringBuilder(selectedText), false);
    }

    /// <summary>
    /// Make sure every instance of "\n" is preceded with "\r"
    /// so the text can be pasted into other controls
    /// </summary>
    /// <param name="builderText"></param>
    /// <returns></returns>
    private string GetClipboardDataFromStringBuilder(StringBuilder builderText)
    {
        // A lone "\n" or a lone "\r" becomes "\r\n", and an existing "\r\n" pair is copied
        // unchanged; doubling the capacity covers the worst case, where every character is a
        // newline.
        StringBuilder cleanText = new StringBuilder(builderText.Length * 2);

        for(var i = 0; i < builderText.Length; i++)
        {
            var c = builderText[i];

            if(i > 0 && c == '\n' && builderText[i - 1] != '\r')
            {
                cleanText.Append("\r\n");
            }
            else if(i < builderText.Length - 1 && c == '\r' && builderText[i + 1] != '\n')
            {
                cleanText.Append("\r\n");
            }
            else
            {
                cleanText.Append(c);
            }
        }


        return cleanText.ToString();
    }

    public void BeginUpdate()
    {
        initialised = true;
    }

    public void EndUpdate()
    {
        initialised = false;
        this.RefreshDisplay();
    }

    /// <summary>
    /// charIndex is used as a row index into mregions, so Text must be set first; a second call on
    /// the same row replaces the earlier marker.
    /// </summary>
    public void StartRegion(int charIndex, System.String regName)
    {
        RegionMarker reg = new RegionMarker(true, false);
        reg.Name = regName;
        mregions[charIndex] = reg;
    }

    public void EndRegion(int charIndex)
    {
        RegionMarker reg;
        reg = mregions[charIndex];

        // When a start marker already sits on this row, it is replaced by one that is both start
        // and end and keeps the name, so a region that opens and closes on one row can still be
        // toggled.
        if (reg != null)
        {
            //add a marker that the thing ahead of time was an end
            //region, but set the main addition to be a start region
            //in case there are no lines in between
            mregions[charIndex] = new RegionMarker(true, true) { Name = reg.Name };
            return;
        }

        mregions[charIndex] = new RegionMarker(false, true);
    }

    /// <summary>
    /// Setting this collapses every marker, then expands each marker whose name is a key of the
    /// given Hashtable. A null value leaves all regions collapsed and keeps the old table, and a
    /// value that is not a Hashtable throws on the cast.
    /// </summary>
    public object ExpandedRegions
    {
        get
        {
            return expandedRegions;
        }
        set
        {
            if (mregions == null)
            {
                return;
            }

            foreach (RegionMarker mR in mregions)
            {
                if (mR != null)
                {
                    mR.IsExpanded = false;
                }
            }

            if (value != null)
            {
                expandedRegions = (System.Collections.Hashtable)value;

                foreach (System.Collections.DictionaryEntry region in expandedRegions)
                {
                    string regionName = (string)region.Key;

                    foreach (RegionMarker mR in mregions)
                    {
                        if (mR != null && mR.Name == regionName)
                        {
                            mR.IsExpanded = true;
                        }
                    }
                }
            }


            if (!initialised)
            {
                RefreshDisplay();
            }
        }
    }

    /// <summary>
    /// Expands every marker with this name, but neither changes expandedRegions nor raises
    /// RegionExpanded; only gutter clicks do both.
    /// </summary>
    public void ExpandRegion(string regionName)
    {
        foreach (RegionMarker mR in mregions)
        {
            if (mR != null && mR.Name == regionName)
            {
                mR.IsExpanded = true;
            }
        }

        if (!initialised)
        {
            RefreshDisplay();
        }
    }

    public void CollapseRegion(string regionName)
    {
        foreach (RegionMarker mR in mregions)
        {
            if (mR != null && mR.Name == regionName)
            {
                mR.IsExpanded = false;
            }
        }

        if (!initialised)
        {
            RefreshDisplay();
        }
    }

    public int LineTotal
    {
        get { return LineCount; }
    }

    /// <summary>
    /// Returns the source row shown on the given display line.
    /// </summary>
    public int GetRegionOfLine(int lineIndex)
    {
        return chartolineMap[lineIndex];
    }

    override public string Text
    {
        set
        {
            // Carriage returns are removed before splitting, so "a\r\nb" gives the rows "a" and
            // "b", and an empty string gives one empty row. Each set replaces all region markers
            // and resets every row highlight to BackColor.
            string text = value;
            text = StripCarriageReturns(text);
            this.allRows = text.Split('\n');
            rowHighlighted = new System.Drawing.Color[allRows.Length];
            mregions = new RegionMarker[allRows.Length];
            chartolineMap = new int[allRows.Length];

            for (int Y = 0; Y < allRows.Length; Y++)
            {
                rowHighlighted[Y] = this.BackColor;
            }

            if (!initialised)
            {
                RefreshDisplay();
            }
        }
    }

    /// <summary>
    /// Y is a source row index; the new colour shows only on the next repaint.
    /// </summary>
    public void SetLineBackColor(int Y, System.Drawing.Color colour)
    {
        rowHighlighted[Y] = colour;
    }

    private void AddString(System.String str)
    {
        if (str == null)
        {
            return;
        }

        foreach (char ch in str)
        {
            AddChar(ch);
        }
    }

    /// <summary>
    /// Maps a colour to the codes read back by GetColourOfCharacter; a colour that matches none of
    /// them leaves curColour unchanged.
    /// </summary>
    private void SetByteForColour(System.Drawing.Color iColour)
    {
        if (iColour == System.Drawing.Color.Black)
        {
            curColour = 0;
            return;
        }

        if (iColour == redtextBrush.Color)
        {
            curColour = 1;
        }

        if (iColour == System.Drawing.Color.Green)
        {
            curColour = 2;
        }

        if (iColour == System.Drawing.Color.Blue)
        {
            curColour = 3;
        }
    }

    /// <summary>
    /// BuildDisplayText must run before the layout and scroll-bar steps, since those read the line
    /// count and width that the buffer rebuild produces.
    /// </summary>
    private void RefreshDisplay()
    {
        BuildDisplayText();
        CalculateLayout();
        SetupScrollBars();
        Refresh();
    }

    /// <summary>
    /// Width of the gutter: the region boxes are drawn from x 2 to 10, and OnMouseDown treats
    /// clicks left of 13 as region toggles.
    /// </summary>
    protected override int LeftMargin
    {
        get { return 13; }
    }

    protected override void OnPaint(PaintEventArgs e)
    {
        base.OnPaint(e);

        if (chartolineMap == null || initialised)
        {
            return;
        }

        // Pads the repaint range by one line on each side and clamps it. For example, with
        // LineHeight 20 and a clip covering virtual y 40 to 100, fromY is 1 and toY is 6; the loop
        // stops before toY.
        int fromY = ScreenToVirtualY(e.ClipRectangle.Top) / LineHeight - 1;
        int toY = ScreenToVirtualY(e.ClipRectangle.Bottom) / LineHeight + 1;

        if (fromY < 0)
        {
            fromY = 0;
        }

        if (toY > LineCount - 1)
        {
            toY = LineCount - 1;
        }

        System.Drawing.Pen p = new System.Drawing.Pen(System.Drawing.Color.Gray);
        System.Drawing.SolidBrush b = new System.Drawing.SolidBrush(BackColor);

        for (int Y = fromY; Y < toY; Y++)
        {
            int charIndex = chartolineMap[Y];
            RegionMarker mR = this.mregions[charIndex];

            if (mR != null && mR.IsStart)
            {
                // Expanded regions get a filled box with a plus sign (two lines), and collapsed
                // ones an empty box with only the horizontal line.
                if (mR.IsExpanded)
                {
                    int yPos = VirtualToScreenY(Y * LineHeight);
                    e.Graphics.FillRectangle(b, 2, yPos + 3, 8, 8);
                    e.Graphics.DrawRectangle(p, 2, yPos + 3, 8, 8);
                    e.Graphics.DrawLine(p, 2 + 2, yPos + 3 + 4, 2 + 6, yPos + 3 + 4);
                    e.Graphics.DrawLine(p, 2 + 4, yPos + 3 + 2, 2 + 4, yPos + 3 + 6);
                }
                else
                {
                    int yPos = VirtualToScreenY(Y * LineHeight);
                    e.Graphics.DrawRectangle(p, 2, yPos + 3, 8, 8);
                    e.Graphics.DrawLine(p, 2 + 2, yPos + 3 + 4, 2 + 6, yPos + 3 + 4);
                }
            }
        }

        p.Dispose();
        b.Dispose();
    }

    protected override int MaxLineLength
    {
        get { return maxLineLength; }
    }

    protected override int LineCount
    {
        get { return numOfLines; }
    }

    protected override string GetLineText(int lineIndex)
    {
        int textStart = (int)GetStartIndexOfLine(lineIndex);
        int textEnd = (int)GetStartIndexOfLine(lineIndex + 1) - 1;

        if (textEnd <= textStart)
        {
            return "";
        }


        return text.ToString(textStart, textEnd - textStart);
    }

    protected override long GetStartIndexOfLine(int lineIndex)
    {
        if (lineIndex < 0)
        {
            return 0;
        }

        // Past the last recorded line, this returns one beyond the text end, so that GetLineText's
        // "minus one" still reaches the final character.
        if (lineIndex >= lines.Count)
        {
            return text.Length + 1;
        }

        return (int)lines[lineIndex];
    }

    protected override System.Drawing.Color GetBackColourOfCharacter(long charIndex, int lineIndex)
    {
        if (rowHighlighted == null || lineIndex >= chartolineMap.Length)
        {
            return this.BackColor;
        }

        // The highlight follows the source row, so every character on a display line shares its
        // row's colour.
        return rowHighlighted[chartolineMap[lineIndex]];
    }

    protected override System.Drawing.Color GetColourOfCharacter(long charIndex)
    {
        if (charIndex < 0 || charIndex >= chars.Length)
        {
            return System.Drawing.Color.Black;
        }


        switch (chars[charIndex])
        {
            case 0:
                return System.Drawing.Color.Black;
            case 1:
                return redtextBrush.Color;
            case 2:
                return System.Drawing.Color.Green;
            case 3:
                return System.Drawing.Color.Blue;
            default:
                return System.Drawing.Color.Black;
        }
    }

    protected override System.Drawing.Brush GetTextBrush(System.Drawing.Color color)
    {
        // Returns null when no cached brush has exactly this colour.
        if (color == redtextBrush.Color)
        {
            return redtextBrush;
        }

        if (color == bluetextBrush.Color)
        {
            return bluetextBrush;
        }

        if (color == greentextBrush.Color)
        {
            return greentextBrush;
        }

        if (color == redbackBrush.Color)
        {
            return redbackBrush;
        }

        if (color == blackbackBrush.Color)
        {
            return blackbackBrush;
        }

        if (color == whitebackBrush.Color)
        {
            return whitebackBrush;
        }

        return null;
    }

    private void AddChar(char iChar)
    {
        text.Append(iChar);

        // Grows the colour array before this character's code is written at index numOfChars.
        if (numOfChars >= chars.Length)
        {
            byte[] newchars = new byte[chars.Length * 2];
            System.Array.Copy(chars, newchars, chars.Length);
            chars = newchars;
        }

        if (iChar == '\n')
        {
            if (curLineLength > maxLineLength)
            {
                maxLineLength = curLineLength;
            }

            // The next line starts just after this newline, at offset numOfChars + 1.
            lines.Add(numOfChars + 1);

            curLineLength = 0;
            numOfLines++;
        }
        else if (iChar == '\t')
        {
            curLineLength += TabWidth;
        }
        else
        {
            curLineLength++;
        }

        chars[numOfChars] = curColour;
        ++numOfChars;
    }

    /// <summary>
    /// The last line has no closing newline, so its width is counted here; call this after the last
    /// AddChar.
    /// </summary>
    public void CompleteAppend()
    {
        if (curLineLength > maxLineLength)
        {
            maxLineLength = curLineLength;
        }

        CalculateLayout();
        SetupScrollBars();
        if (!initialised)
        {
            Refresh();
        }
    }

    protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
    {
        // Clicks in the gutter never reach the base handler, so they toggle a region and do not
        // start a selection.
        if (e.X >= LeftMargin)
        {
            base.OnMouseDown(e);
        }
        else
        {
            int index = (ScreenToVirtualY(e.Y) / LineHeight);

            if (index < 0 || index >= chartolineMap.Length || index >= lines.Count)
            {
                return;
            }

            int charIndex = chartolineMap[index];

            RegionMarker mR = mregions[charIndex];

            if (mR != null && mR.IsStart)
            {
                mR.IsExpanded = !mR.IsExpanded;
                RefreshDisplay();

                // The name is added before RegionExpanded is raised but removed only after
                // RegionCollapsed, so handlers of either event still find it in ExpandedRegions.
                if (mR.IsExpanded)
                {
                    if (!expandedRegions.ContainsKey(mR.Name))
                    {
                        expandedRegions.Add(mR.Name, mR.Name);
                    }

                    OnRegionExpanded(new RegionEventArgs(mR.Name));
                }
                else
                {
                    OnRegionCollapsed(new RegionEventArgs(mR.Name));

                    if (expandedRegions.ContainsKey(mR.Name))
                    {
                        expandedRegions.Remove(mR.Name);
                    }
                }
            }
        }
    }

    private string StripCarriageReturns(string iTxt)
    {
        StringBuilder buffer = new StringBuilder(iTxt.Length);

        for (int i = 0; i < iTxt.Length; ++i)
        {
            char ch = iTxt[i];

            if (ch != '\r')
            {
                buffer.Append(ch);
            }
        }

        return buffer.ToString();
    }

    /// <summary>
    /// Region marker for a single row: a region start, a region end, or both when a region opens
    /// and closes on the same row.
    /// </summary>
    private class RegionMarker
    {
        public bool IsStart;
        public bool IsEnd;
        public bool IsExpanded;
        public string Name = "";

        public RegionMarker(bool start, bool end)
        {
            this.IsStart = start;
            this.IsEnd = end;

            IsExpanded = false;
        }
    }
}
