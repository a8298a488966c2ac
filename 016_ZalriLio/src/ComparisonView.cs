/*
 * Shows two lists of named SQL regions side by side, pairs regions by name and marks where their
 * text differs. ShowComparison drives the flow. LayoutPanes sizes the two text panes and the
 * middle gutter. BuildComparison merges the region lists into one sequence of header and body
 * lines, with a line range per region. The loop then fills both panes with the same number of
 * lines and colours the differing words that FindWordDifferences finds. The comparisons field is
 * shared with OnArrowsPaint, which draws a marker for each visible row in the gutter. Scroll,
 * collapse and expand events from either pane are copied onto the other so the two stay aligned.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;
using ComparisonStrings = ZalriLio.SQL.Shared.DiffHelper.ComparisonStrings;
using ComparisonString = ZalriLio.SQL.Shared.DiffHelper.ComparisonString;
using Region = ZalriLio.SQLCompare.Engine.Region;

internal class ComparisonView : UserControl {
    /// <summary>
    /// Header line that opens each region's block. ShowComparison and OnArrowsPaint tell headers
    /// apart from body lines by testing for this type. Different reports the stored flag, so the
    /// two-argument constructor gives a header that is never different.
    /// </summary>
    internal class DiffLine : ComparisonString
    {
        #region private fields
        private bool different = false;
        #endregion

        #region public properties
        public override bool Different
        {
            get { return this.different; }
        }
        #endregion

        #region public members
        public DiffLine(string leftString, string rightString):
                            base(leftString, rightString)
        {
        }
        public DiffLine(string leftString, string rightString, bool different):
                base(leftString, rightString)
        {
            this.different = different;
        }
        #endregion
    }
    private DiffTextBox rightText;  // Right text
    private DiffTextBox leftText;  // Left text
    private PictureBox arrowsPicture;
    /// <summary>
    /// Merged line sequence from the last ShowComparison call. It is null until then, and while it
    /// is null OnArrowsPaint draws nothing.
    /// </summary>
    private ComparisonStrings comparisons;

    private IContainer components = null;
    /// <summary>
    /// True between BeginUpdate and EndUpdate; OnArrowsPaint skips painting while it is set.
    /// </summary>
    private bool updating = false;
    /// <summary>
    /// Set by ShowComparison when any merged line differs or has text on one side only.
    /// </summary>
    private bool differences = false;
    private bool readOnly;
    /// <summary>
    /// Stays true until SetValue gets a non-null state or the user collapses or expands a region;
    /// while it is true, GetValue returns null.
    /// </summary>
    private bool noValue = true;

    /// <summary>
    /// Allocated in ShowComparison with one entry per character of the built left and right texts.
    /// </summary>
    internal bool[] LeftDiffMarks;
    internal bool[] RightDiffMarks;

    public ComparisonView()
    {
        this.InitializeComponent();
    }

    internal bool HasDifferences() {
        return differences;
    }

    internal bool IsReadOnly() {
        return this.readOnly;
    }

    internal void SetReadOnly(bool value) {
        this.readOnly = value;
        this.leftText.SetRegionsEnabled(value);
        this.rightText.SetRegionsEnabled(value);
    }

    /// <summary>
    /// Must be paired with EndUpdate, which clears updating and repaints the gutter.
    /// </summary>
    public void BeginUpdate() {
        this.leftText.BeginUpdate();
        this.rightText.BeginUpdate();
        this.updating = true;
    }

    public void EndUpdate() {
        this.leftText.EndUpdate();
        this.rightText.EndUpdate();
        this.updating = false;
        // The gutter is repainted here because its paints were skipped while updating was set.
        this.arrowsPicture.Refresh();
    }

    /// <summary>
    /// Only the left pane's state is read; the collapse and expand handlers keep the right pane
    /// matching it.
    /// </summary>
    public object GetValue() {
        if (this.noValue)
            return null;
        return this.leftText.CollapsedState();
    }

    public void SetValue(object value) {
        // A null value leaves noValue set, so GetValue keeps returning null until the user changes
        // a region.
        this.noValue = value == null;
        this.leftText.SetCollapsedState(value);
        this.rightText.SetCollapsedState(value);
    }

    /// <summary>
    /// Copies from whichever pane has focus; nothing happens when neither pane has it.
    /// </summary>
    public void CopyFocused() {
        if (this.rightText.Focused)
            this.rightText.Copy();
        if (this.leftText.Focused)
            this.leftText.Copy();
    }


    public void SelectAllFocused() {
        if (this.rightText.Focused)
            this.rightText.SelectAll();
        if (this.leftText.Focused)
            this.leftText.SelectAll();
    }
    /// <summary>
    /// Span of merged lines for one region, from its header line to its last body line, together
    /// with the region name used to mark the region in both panes.
    /// </summary>
    internal struct LineRange
    {
        public int StartLine;
        public int EndLine;
        public string Name;

        public LineRange(int startLine, int endLine, string name)
        {
            this.StartLine = startLine;
            this.EndLine = endLine;
            this.Name = name;
        }
    }

    /// <summary>
    /// Pairs regions by name in one forward pass, then expands each pair into a header and diffed
    /// body lines. Take left [A,B,C] and right [A,C,D]. A pairs with A. B does not occur later on
    /// the right, but C occurs later on the left, so B gets a null partner. C then pairs with C,
    /// and D is left over. The result is (A,A), (B,null), (C,C), (null,D).
    /// </summary>
    internal static ComparisonStrings BuildComparison(Regions leftRegions, Regions rightRegions, out ArrayList ranges) {
        ComparisonStrings result = new ComparisonStrings();

        ArrayList leftList = new ArrayList();
        ArrayList rightList = new ArrayList();
        ranges = new ArrayList();

        int i = 0;
        int j = 0;

        while (i < leftRegions.Count && j < rightRegions.Count)
        {
            if (leftRegions[i].Name == rightRegions[j].Name)
            {
                leftList.Add(leftRegions[i]);
                rightList.Add(rightRegions[j]);
                i++;
                j++;
            }
            else
            {
                bool found = false;

                // First look ahead on the right for the current left name; the right regions
                // skipped over are emitted with no left partner.
                for (int k = j + 1; k < rightRegions.Count; k++)
                {
                    if (leftRegions[i].Name == rightRegions[k].Name)
                    {
                        for (int l = j; l < k; l++)
                        {
                            rightList.Add(rightRegions[l]);
                            leftList.Add(null);
                        }
                        j = k;
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    // Otherwise look ahead on the left for the current right name, emitting the
                    // skipped left regions alone.
                    for (int k = i + 1; k < leftRegions.Count; k++)
                    {
                        if (leftRegions[k].Name == rightRegions[j].Name)
                        {
                            for (int l = i; l < k; l++)
                            {
                                leftList.Add(leftRegions[l]);
                                rightList.Add(null);
                            }
                            i = k;
                            found = true;
                            break;
                        }
                    }
                }

                // Neither name occurs later on the other side, so both become separate one-sided
                // rows instead of a pair.
                if (!found)
                {
                    leftList.Add(leftRegions[i]);
                    rightList.Add(null);
                    leftList.Add(null);
                    rightList.Add(rightRegions[j]);
                    i++;
                    j++;
                }
            }
        }

        // Whatever remains on either side after the other list runs out is emitted one-sided.
        for (int k = i; k < leftRegions.Count; k++)
        {
            leftList.Add(leftRegions[k]);
            rightList.Add(null);
        }

        for (int k = j; k < rightRegions.Count; k++)
        {
            leftList.Add(null);
            rightList.Add(rightRegions[k]);
        }


        result = new ComparisonStrings();

        for (int k = 0; k < leftList.Count; k++)
        {
            int start = result.Count;

            Region leftRegion = (Region)leftList[k];
            Region rightRegion = (Region)rightList[k];

            string leftSql = null;
            string rightSql = null;
            string comparisonName = null;
            if (leftRegion != null)
            {
                leftSql = leftRegion.ToString();
                comparisonName = leftRegion.Name;
            }

            // When both regions are present they were paired by name, so taking the right name
            // gives the same value.
            if (rightRegion != null)
            {
                rightSql = rightRegion.ToString();
                comparisonName = rightRegion.Name;
            }

            bool firstSetting = true;
            bool secondSetting = true;

            ComparisonStrings regionComparison = DiffHelper.CompareStrings(leftSql, rightSql, firstSetting, secondSetting);

            // The header is marked different only if at least one body line from CompareStrings
            // is.
            bool different = false;
            foreach (ComparisonString line in regionComparison)
            {
                if (line.Different)
                {
                    different = true;
                    break;
                }
            }

            // One-sided headers use the two-argument constructor and pass null for the missing
            // side. ShowComparison counts them as differences because a side is missing, not
            // because of the flag.
            if (leftRegion != null)
            {
                if (rightRegion == null)
                {
                    result.Add(new DiffLine("-- " + leftRegion.Name, null));
                }
                else if (!different)
                {
                    result.Add(new DiffLine("-- " + leftRegion.Name, "-- " + rightRegion.Name, false));
                }
                else
                {
                    result.Add(new DiffLine("-- " + leftRegion.Name, "-- " + rightRegion.Name, true));
                }
            }
            else
            {
                result.Add(new DiffLine(null, "-- " + rightRegion.Name));
            }

            result.Append(regionComparison);

            // start was taken before the header was added, so the range covers the header plus all
            // the appended body lines.
            int end = result.Count - 1;
            if (end < start)
            {
                end = start;
            }
            ranges.Add(new LineRange(start, end, comparisonName));
        }

        return result;
    }

    public void ShowComparison(Regions leftRegions, Regions rightRegions)
    {
        // Panes are sized and their colours and scroll positions reset before the new text goes
        // in.
        this.LayoutPanes();

        this.leftText.InitBackColours();
        this.rightText.InitBackColours();
        this.leftText.SetScrollBarsToTopLeft();
        this.rightText.SetScrollBarsToTopLeft();

        ArrayList startLines;
        this.comparisons = BuildComparison(leftRegions, rightRegions, out startLines);

        StringBuilder leftBuilder = new StringBuilder();
        StringBuilder rightBuilder = new StringBuilder();

        // Each merged line adds exactly one line to each builder, with an empty line for a missing
        // side, so line n in the left pane faces line n in the right pane.
        for (int index = 0; index < this.comparisons.Count; index++)
        {
            ComparisonString line = this.comparisons[index];
            if (line.LeftStringPresent && line.RightStringPresent)
            {
                if (line.Different)
                {
                    this.differences = true;
                }
                leftBuilder.Append(line.LeftString + '\n');
                rightBuilder.Append(line.RightString + '\n');
            }
            else if (line.LeftStringPresent)
            {
                this.differences = true;
                leftBuilder.Append(line.LeftString + '\n');
                rightBuilder.Append('\n');
            }
            else
            {
                this.differences = true;
                leftBuilder.Append('\n');
                rightBuilder.Append(line.RightString + '\n');
            }
        }

        this.leftText.Text = leftBuilder.ToString();
        this.rightText.Text = rightBuilder.ToString();

        long leftLength = leftBuilder.Length;
        long rightLength = rightBuilder.Length;
        this.LeftDiffMarks = new bool[leftLength];
        this.RightDiffMarks = new bool[rightLength];
        // Starting character offset of each merged line in each pane; these are handed to the
        // panes as visibleLineOffsets.
        long[] leftStarts = new long[this.comparisons.Count];
        long[] rightStarts = new long[this.comparisons.Count];

        long leftPos = 0;
        long rightPos = 0;
        for (int index = 0; index < this.comparisons.Count; index++)
        {
            leftStarts[index] = leftPos;
            rightStarts[index] = rightPos;
            ComparisonString line = this.comparisons[index];
            if (line is DiffLine)
            {
                leftPos += line.LeftStringPresent ? line.LeftString.Length + 1 : 2;
                rightPos += line.RightStringPresent ? line.RightString.Length + 1 : 2;
            }
            else
            {
                // Only body lines present on both sides and marked different get word colouring.
                if (line.LeftStringPresent && line.RightStringPresent && line.Different)
                {
                    bool[][] diffPos = this.FindWordDifferences(line.LeftString, line.RightString, leftPos, rightPos);
                    {
                        // Words are split from the same trimmed text that FindWordDifferences
                        // compared, so pos starts after the characters trimmed from the front.
                        string leftLine = this.comparisons[index].LeftString;
                        long pos = leftPos + leftLine.Length - leftLine.TrimStart(' ', ',', '\r', '\n').Length;

                        string[] left = leftLine.Trim(' ', ',', '\r', '\n').Split(' ');
                        // Word n starts at pos + n because Split removed one space before every
                        // word after the first, while pos advances by word lengths only. For
                        // example, "  a bb c" at leftPos 10 gives pos 12, so a sits at 12 and bb
                        // at 13 + 1 = 14 and 15.
                        for (int n = 0; n < left.Length; n++)
                        {
                            if ((diffPos[0].Length > n) && (diffPos[0][n]))
                            {
                                int delta = 0;
                                // When the next word is also marked, delta stretches the run by
                                // one character over the separating space, so adjacent changed
                                // words colour as one block.
                                if ((diffPos[0].Length > n + 1) && (diffPos[0][n + 1]))
                                {
                                    delta = 1;
                                }
                                for (long c = pos + n; c < pos + n + delta + left[n].Trim(' ', '\r', '\n').Length; c++)
                                {
                                    this.leftText.SetBackColour(c, 1);
                                }
                            }
                            pos += left[n].Length;
                        }

                        string rightLine = this.comparisons[index].RightString;
                        pos = rightPos + rightLine.Length - rightLine.TrimStart(' ', ',', '\r', '\n').Length;
                        // Same walk for the right text, using the right-hand flags in diffPos[1].
                        string[] right = rightLine.Trim(' ', ',', '\r', '\n').Split(' ');
                        for (int n = 0; n < right.Length; n++)
                        {
                            if ((diffPos[1].Length > n) && (diffPos[1][n]))
                            {
                                int delta = 0;
                                if ((diffPos[1].Length > n + 1) && (diffPos[1][n + 1]))
                                {
                                    delta = 1;
                                }
                                for (long c = pos + n; c < pos + n + delta + right[n].Trim(' ', '\r', '\n').Length; c++)
                                {
                                    this.rightText.SetBackColour(c, 1);
                                }
                            }
                            pos += right[n].Length;
                        }
                    }
                }


                // Compared lines advance by their length plus one, as appended to the builders.
                leftPos += line.LeftStringPresent ? line.LeftString.Length + 1 : 0;
                rightPos += line.RightStringPresent ? line.RightString.Length + 1 : 0;
            }

        }

        this.leftText.visibleLineOffsets = leftStarts;
        this.rightText.visibleLineOffsets = rightStarts;
        // Each region range is marked in both panes under the same name, which is how the collapse
        // and expand handlers find the matching region on the other side.
        foreach (LineRange range in startLines)
        {
            this.leftText.MarkRegionStart(range.StartLine, range.Name);
            this.leftText.MarkRegionEnd(range.EndLine);
            this.rightText.MarkRegionStart(range.StartLine, range.Name);
            this.rightText.MarkRegionEnd(range.EndLine);
        }
        this.leftText.UpdateLayout();
        this.rightText.UpdateLayout();
        this.Refresh();
    }

    #region private members
    // returns true/false for each word in the two strings
    // depending on whether they are the same or different
    private bool[][] FindWordDifferences(string left, string right, long leftOffset, long rightOffset)
    {
        // Aligns the two word lists by global alignment scoring: a match scores 1, a mismatch -5
        // and a gap -1. A mismatch is never the best move because two gaps cost only -2. So every
        // word without an equal partner is aligned against a gap and marked true.
        string e1 = left.Trim(' ', ',', '\r', '\n');
        string[] words1 = e1.Split(' ');

        string e2 = right.Trim(' ', ',', '\r', '\n');
        string[] words2 = e2.Split(' ');

        // lcs[i,j] holds the best score for the first i left words against the first j right
        // words. Row and column zero hold the all-gap scores -i and -j.
        int[,] lcs = new int[words1.Length + 1, words2.Length + 1];
        bool[][] result = new bool[2][];
        int gapPenalty = -1;

        result[0] = new bool[words1.Length];
        result[1] = new bool[words2.Length];

        for (int i = 0; i < words1.Length + 1; i++)
        {
            lcs[i, 0] = (-i);
        }
        for (int j = 1; j < words2.Length + 1; j++)
        {
            lcs[0, j] = (-j);
        }

        for (int i = 1; i < words1.Length + 1; i++)
        {
            for (int j = 1; j < words2.Length + 1; j++)
            {
                int m = (words1[i - 1] == words2[j - 1]) ? 1 : -5;
                lcs[i, j] = Math.Max(lcs[i - 1, j - 1] + m,
                            Math.Max(lcs[i - 1, j] + gapPenalty, lcs[i, j - 1] + gapPenalty));
            }
        }

        // The walk goes back from the bottom-right cell, preferring a diagonal move, then a right
        // gap, then a left gap. Every cell equals one of these three, so some branch always
        // applies. For [a,b] against [a,c], lcs[2,2] = -1 equals lcs[2,1] - 1, which marks c. Then
        // lcs[2,1] = 0 equals lcs[1,1] - 1, which marks b. Finally a pairs with a diagonally,
        // giving left [false,true] and right [false,true].
        int posleft = words1.Length;
        int posright = words2.Length;

        while (posleft > 0 && posright > 0)
        {
            int m = (words1[posleft - 1] == words2[posright - 1]) ? 1 : -5;

            if (lcs[posleft, posright] == lcs[posleft - 1, posright - 1] + m)
            {
                posleft--;
                posright--;
            }
            else if (lcs[posleft, posright] == lcs[posleft, posright - 1] + gapPenalty)
            {
                result[1][posright - 1] = true;
                posright--;
            }
            else if (lcs[posleft, posright] == lcs[posleft - 1, posright] + gapPenalty)
            {
                result[0][posleft - 1] = true;
                posleft--;
            }
        }

        // Once one list is used up, the remaining words on the other side have no partner and are
        // all marked.
        if (posright > 0)
        {
            while (posright > 0)
            {
                result[1][posright - 1] = true;
                posright--;
            }
        }
        else if (posleft > 0)
        {
            while (posleft > 0)
            {
                result[0][posleft - 1] = true;
                posleft--;
            }
        }

        return result;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && this.components != null)
        {
            this.components.Dispose();
        }
        base.Dispose(disposing);
    }

    /// <summary>
    /// The fixed sizes and locations set here are replaced by LayoutPanes on every Layout event and
    /// in ShowComparison.
    /// </summary>
    private void InitializeComponent()
    {
        this.rightText = new DiffTextBox();
        this.leftText = new DiffTextBox();
        this.arrowsPicture = new PictureBox();
        this.SuspendLayout();
        this.rightText.BackColor = SystemColors.Window;
        this.rightText.Cursor = Cursors.Arrow;
        this.rightText.Font = new Font("Lucida Console", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.rightText.Location = new Point(224, 0);
        this.rightText.Name = "rtfRight";
        this.rightText.Size = new Size(96, 480);
        this.rightText.TabIndex = 4;
        this.rightText.TabWidth = 4;
        this.rightText.TopLeftCharacterPosition = new Point(0, 0);
        this.rightText.RegionCollapsed += new DiffTextBox.LineAddedHandler(this.OnRightLineAdded);
        this.rightText.RegionExpanded += new DiffTextBox.LineRemovedHandler(this.OnRightLineRemoved);
        this.rightText.Scrolled += new System.EventHandler(this.OnRightScrolled);
        this.leftText.BackColor = SystemColors.Window;
        this.leftText.Cursor = Cursors.Arrow;
        this.leftText.Font = new Font("Lucida Console", 9.75f, FontStyle.Regular, GraphicsUnit.Point, 0);
        this.leftText.Location = new Point(0, 0);
        this.leftText.Name = "rtfLeft";
        this.leftText.Size = new Size(152, 480);
        this.leftText.TabIndex = 3;
        this.leftText.TabWidth = 4;
        this.leftText.TopLeftCharacterPosition = new Point(0, 0);
        this.leftText.RegionCollapsed += new DiffTextBox.LineAddedHandler(this.OnLeftLineAdded);
        this.leftText.RegionExpanded += new DiffTextBox.LineRemovedHandler(this.OnLeftLineRemoved);
        this.leftText.Scrolled += new System.EventHandler(this.OnLeftScrolled);
        this.arrowsPicture.BackColor = SystemColors.Window;
        this.arrowsPicture.Location = new Point(152, 0);
        this.arrowsPicture.Name = "picArrows";
        this.arrowsPicture.Size = new Size(64, 480);
        this.arrowsPicture.TabIndex = 5;
        this.arrowsPicture.TabStop = false;
        this.arrowsPicture.Paint += new PaintEventHandler(this.OnArrowsPaint);
        this.Controls.Add(this.rightText);
        this.Controls.Add(this.leftText);
        this.Controls.Add(this.arrowsPicture);
        this.Name = "TextComparison";
        this.Size = new Size(320, 480);
        this.Layout += new LayoutEventHandler(this.OnViewLayout);
        this.ResumeLayout(false);
    }

    private void LayoutPanes()
    {
        // Each pane takes half the width less 32, so the two panes and the 64-pixel gutter fill
        // the control. A width of 320 gives panes 128 wide at x 0 and 192, with the gutter at 128.
        // No pane gets narrower than 64.
        int paneWidth = this.ClientSize.Width / 2 - 32;
        if (paneWidth < 64)
        {
            paneWidth = 64;
        }
        this.leftText.Size = new Size(paneWidth, this.ClientSize.Height);
        this.rightText.Bounds = new Rectangle(paneWidth + 64, 0, paneWidth, this.ClientSize.Height);
        this.arrowsPicture.Bounds = new Rectangle(paneWidth, 0, 64, this.ClientSize.Height);
    }

    private void OnViewLayout(object sender, LayoutEventArgs e)
    {
        this.LayoutPanes();
    }

    private void OnArrowsPaint(object sender, PaintEventArgs e)
    {
        if (this.updating)
        {
            return;
        }

        Graphics graphics = e.Graphics;
        Font font = this.leftText.Font;
        // Each gutter row is taken to be one text line high, measured from a single character in
        // the left pane's font.
        int lineHeight = (int)graphics.MeasureString("A", font).Height;
        // Centres a 16-pixel icon in the row and shifts it down by 2; a 20-pixel row gives (20 -
        // 16) / 2 + 2 = 4.
        int iconOffset = (lineHeight - 16) / 2 + 2;
        int y = 0;
        // Rows are walked from the left pane's top visible line; the scroll handlers keep the
        // right pane on the same line.
        int i = this.leftText.TopLeftCharacterPosition.Y;

        if (this.comparisons == null)
            return;

        while (y < this.arrowsPicture.Height)
        {
            if (i >= 0 && i < this.leftText.TotalLineCount())
            {
                Image image;
                image = ImageCatalog.GetImage("NotEquals16");

                // The displayed line is mapped back to its merged line index, because collapsed
                // regions hide lines.
                int index = this.leftText.GetSourceLineIndex(i);

                if (index < this.comparisons.Count)
                {
                    bool drawIcon = true;
                    ComparisonString line = this.comparisons[index];
                    // NotEquals16 is the default; only a body line present on both sides and not
                    // different gets the Equals image and is not drawn.
                    if (line.LeftStringPresent)
                    {
                        if (line.RightStringPresent)
                        {
                            if (line.Different)
                            {
                                image = ImageCatalog.GetImage("NotEquals16");
                            }
                            else
                            {
                                image = ImageCatalog.GetImage("Equals");
                                drawIcon = false;
                            }
                        }
                        else
                        {
                            image = ImageCatalog.GetImage("NotEquals16");
                        }
                    }
                    else
                    {
                        image = ImageCatalog.GetImage("NotEquals16");
                    }

                    // Header lines are drawn at the top of the row without the offset, including
                    // the Equals image when the region matches. Body lines are drawn only when
                    // drawIcon holds.
                    if (line is DiffLine)
                    {
                        graphics.DrawImage(image,
                            24,
                            y,
                            image.Width,
                            image.Height
                            );
                    }
                    else
                    {
                        if (drawIcon)
                        {
                            graphics.DrawImage(image,
                                24,
                                y + iconOffset,
                                image.Width,
                                image.Height
                                );
                        }
                    }
                }
            }
            i++;
            y += lineHeight;
        }
    }

    private void OnLeftScrolled(object sender, System.EventArgs e)
    {
        // Copying the position keeps both panes on the same line, which the gutter painting relies
        // on.
        this.rightText.TopLeftCharacterPosition = this.leftText.TopLeftCharacterPosition;
        this.arrowsPicture.Refresh();
    }

    private void OnRightScrolled(object sender, System.EventArgs e)
    {
        this.leftText.TopLeftCharacterPosition = this.rightText.TopLeftCharacterPosition;
        this.arrowsPicture.Refresh();
    }

    private void OnLeftLineRemoved(object sender, DiffTextBox.LineChangedEventArgs e)
    {
        // Each collapse or expand handler repeats the change by region name on the other pane and
        // clears noValue so that GetValue reports the state.
        this.noValue = false;
        this.rightText.ExpandRegion(e.RegionName());
        this.arrowsPicture.Refresh();
    }

    private void OnLeftLineAdded(object sender, DiffTextBox.LineChangedEventArgs e)
    {
        this.noValue = false;
        this.rightText.CollapseRegion(e.RegionName());
        this.arrowsPicture.Refresh();
    }

    private void OnRightLineRemoved(object sender, DiffTextBox.LineChangedEventArgs e)
    {
        this.noValue = false;
        this.leftText.ExpandRegion(e.RegionName());
        this.arrowsPicture.Refresh();
    }

    private void OnRightLineAdded(object sender, DiffTextBox.LineChangedEventArgs e)
    {
        this.noValue = false;
        this.leftText.CollapseRegion(e.RegionName());
        this.arrowsPicture.Refresh();
    }
    #endregion
}
