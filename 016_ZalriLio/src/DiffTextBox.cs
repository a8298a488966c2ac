/*
 * Shows text in a scrolling control whose lines can belong to nested collapsible regions and whose
 * characters can carry a difference background. Setting Text splits the text into source lines and
 * allocates fresh marker and mapping arrays. MarkRegionStart and MarkRegionEnd then attach markers
 * to source lines, so they belong after Text is set and between BeginUpdate and EndUpdate. Each
 * rebuild copies the visible source lines into one buffer, recording where each displayed line
 * starts and which source line it came from. The overridden line and colour lookups answer from
 * that buffer, while clicks in the left margin toggle regions and raise events.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using ZalriLio.SQL.Controls;

/// <exclude/>
[EditorBrowsable(EditorBrowsableState.Never)]
class DiffTextBox : BaseTextBox
{
	/// <summary>
	/// Carries the name of the region whose state a margin click changed.
	/// </summary>
	internal class LineChangedEventArgs : EventArgs
	{
		string regionName = "";

		public LineChangedEventArgs(string regionName)
		{
			this.regionName = regionName;
		}

		public string RegionName()
		{
			return regionName;
		}
	}

	public delegate void LineRemovedHandler(object sender, LineChangedEventArgs e);
	public delegate void LineAddedHandler(object sender, LineChangedEventArgs e);
	/// <summary>
	/// Raised after a margin click has set a region's IsExpanded flag and the text has been rebuilt
	/// with that region's inner lines hidden.
	/// </summary>
	public event LineRemovedHandler RegionExpanded;
	/// <summary>
	/// Raised after a margin click has cleared IsExpanded and rebuilt the text with the region's
	/// lines shown, before its name is removed from regionsToCollapse.
	/// </summary>
	public event LineAddedHandler RegionCollapsed;

	#region Private Members
		/// <summary>
		/// Marker for one source line, which may start a region, end one, or both. While IsExpanded
		/// is true on a start marker, AddCollapsibleText hides the lines after it up to and
		/// including the matching end line.
		/// </summary>
		private class RegionMarker
		{
			public bool StartsRegion;
			public bool IsExpanded;
			public bool EndsRegion;
			public string Name = "";

			public RegionMarker(bool start, bool end)
			{
				this.StartsRegion = start;
				this.EndsRegion = end;
				IsExpanded = true;
			}
		}
		ArrayList lines;							// holds the start position of each line
		int[] lineArray;							// maps each displayed line to its index in textLines
		RegionMarker[] seqArray;					// region marker for each line of textLines
		string[] textLines;							// all the text split at newline

		SolidBrush keywordColourBrush = new SolidBrush( Color.OrangeRed);
		SolidBrush commentColourBrush = new SolidBrush( Color.Green);
		SolidBrush stringColourBrush  = new SolidBrush( Color.Blue);
		// Used for differences
		SolidBrush whiteSpaceDifferenceBrush = new SolidBrush(Color.FromArgb(192,255,192) );
		SolidBrush commentDifferenceBrush    = new SolidBrush(Color.FromArgb(192,192,255) );
		SolidBrush contentDifferenceBrush    = new SolidBrush(Color.LightSteelBlue);
		SolidBrush textDifferenceBrush       = new SolidBrush(Color.FromArgb(255,192,192) );

		/// <summary>
		/// Holds the codes 0 to 3 written by SetColour and read back by GetColourOfCharacter; Write
		/// grows it in steps of 0x10000 bytes.
		/// </summary>
		byte[] colourList = null;	// colour status for each character
		/// <summary>
		/// Stays null until InitBackColours runs; it is indexed through visibleLineOffsets, and a
		/// value of 1 marks a content difference.
		/// </summary>
		byte[] colourDifferenceList = null;	// difference information for each character
		StringBuilder allText = null;
		int textPos = 0;
		byte currentColour = 0;

		/// <summary>
		/// Widest finished line, in columns; it is updated only when Write sees a newline, so
		/// UpdateLayout folds in the last unterminated line.
		/// </summary>
		int maxLineLength = 0;
		/// <summary>
		/// Width of the line currently being written, where a tab counts TabWidth columns.
		/// </summary>
		int maxLineLengthPos = 0;

		/// <summary>
		/// Counts the newlines written. Every displayed line is appended with a trailing newline,
		/// so this equals the number of displayed lines.
		/// </summary>
		int lineCount = 0;
		bool inhibitRepaint = false;

		/// <summary>
		/// When false, MarkRegionStart and MarkRegionEnd return without adding markers, so no
		/// region boxes appear and nothing can be hidden.
		/// </summary>
		bool canCollapseRegions = true;			// dis/allow the expand and collapse regions functionality

		/// <summary>
		/// Names of regions whose marker has IsExpanded set. It is kept in step by margin clicks
		/// and replaced or refilled by SetCollapsedState.
		/// </summary>
		Hashtable regionsToCollapse = new Hashtable();
		
	#endregion

	// Offset into the difference list for each line of text
	internal long[] visibleLineOffsets = new long[0];

	/// <summary>
	/// Layout runs here before any text exists. lineArray stays null until Text is set, and OnPaint
	/// and OnMouseDown check for that.
	/// </summary>
	public DiffTextBox()
	{
		InitializeComponent();

		ResetBuffers();
		CalculateLayout();
		SetupScrollBars();
	}

	internal bool RegionsEnabled()
	{
		return canCollapseRegions;
	}

	internal void SetRegionsEnabled(bool value)
	{
		canCollapseRegions = value;
	}

	protected void RaiseRegionExpanded(LineChangedEventArgs e)
	{
		if (RegionExpanded != null)
			RegionExpanded(this, e);
	}

	protected void RaiseRegionCollapsed(LineChangedEventArgs e)
	{
		if (RegionCollapsed != null)
			RegionCollapsed(this, e);
	}

	#region Data Manipulation Functions
	public void ResetBuffers()
	{
		allText = new StringBuilder();
		textPos = 0;
		currentColour = 0;
		colourList = new byte[65536];

		lineCount = 0;
		maxLineLength = 0;
		maxLineLengthPos = 0;

		lines = new ArrayList();
		lines.Add(0);		
	}

	/// <summary>
	/// The single-line case takes a substring of one displayed line. The multi-line case walks
	/// source lines through lineArray, so lines hidden inside collapsed regions between the two
	/// displayed lines are copied as well.
	/// </summary>
	protected override void CopyToClipBoard(long fromCharIndex, long toCharIndex, int fromLineIndex, int toLineIndex)
	{
		if (toCharIndex <= fromCharIndex)
		{
			return;
		}

		if (fromLineIndex == toLineIndex)
		{
			string line = GetLineText(fromLineIndex);
			long lineStartCharIndex = GetStartIndexOfLine(fromLineIndex);
			string result = line.Substring((int)(fromCharIndex - lineStartCharIndex), (int)(toCharIndex - fromCharIndex));
			Clipboard.SetDataObject(result, true);
			return;
		}

		
		StringBuilder result2 = new StringBuilder((int)(toCharIndex - fromCharIndex + 1));
		string line2 = GetLineText(fromLineIndex);
		long lineStartCharIndex2 = GetStartIndexOfLine(fromLineIndex);
		result2.Append(line2.Substring((int)(fromCharIndex - lineStartCharIndex2)));
		result2.Append('\n');

		// Source line of the first displayed line; each outer pass copies the source lines after
		// it up to the next displayed line's source line.
		int sourceLineIndex = lineArray[fromLineIndex];

		for (int lineIndex = fromLineIndex + 1; lineIndex <= toLineIndex; lineIndex++)
		{
			int lineEndIndex = lineArray[lineIndex];
			for (int sourceIndex2 = sourceLineIndex + 1; sourceIndex2 <= lineEndIndex; sourceIndex2++)
			{
				// Only the part of the last displayed line before toCharIndex is taken, clamped to
				// that line's length and skipped when it is empty.
				if (lineIndex == toLineIndex && sourceIndex2 == lineEndIndex)
				{
					string lastLine = GetLineText(toLineIndex);
					long lineStartCharIndex2b = GetStartIndexOfLine(toLineIndex);

					int lastBitLength = (int)(toCharIndex - lineStartCharIndex2b);
					if (lastBitLength > lastLine.Length)
					{
						lastBitLength = lastLine.Length;
					}

					if (lastBitLength > 0)
					{
						result2.Append(lastLine.Substring(0, (int)lastBitLength));
					}
				}
				else
				{
					result2.Append(textLines[sourceIndex2]);
					result2.Append('\n');
				}
			}
			sourceLineIndex = lineEndIndex;
		}

		// The buffer holds bare newlines, because StripReturns removed every carriage return, so
		// they are widened before reaching the clipboard.
		Clipboard.SetDataObject(ReplaceNewlines(result2), true);
	}

	/// <summary>
	/// Turns a lone '\n' or '\r' into "\r\n" and keeps existing pairs. A '\n' at index 0 or a '\r'
	/// at the final index is copied unchanged.
	/// </summary>
	private string ReplaceNewlines(StringBuilder buffer)
	{
		StringBuilder result = new StringBuilder(buffer.Length*2);

		for (int index = 0; index < buffer.Length; index++)
		{
			char c = buffer[index];
			if (index > 0 && c == '\n' && buffer[index-1] != '\r')
			{
				result.Append("\r\n");
			}
			else if (index < buffer.Length - 1 && c == '\r' && buffer[index+1] != '\n')
			{
				result.Append("\r\n");
			}
			else
			{
				result.Append(c);
			}
		}

		return result.ToString();
	}

	public override string Text
	{
		set
		{
			// Carriage returns are removed so that splitting on '\n' alone gives one entry per
			// line.
			value = StripReturns(value);

			textLines = value.Split('\n');
			
			// Fresh arrays drop all earlier region markers, so regions must be marked again after
			// each new Text.
			seqArray = new RegionMarker[textLines.Length];
			lineArray = new int[textLines.Length];

			// Under BeginUpdate the rebuild waits for EndUpdate, letting markers be added first.
			if (!inhibitRepaint)
			{
				Rebuild();
			}
		}
	}

	#endregion

	#region ExwAbstractTextBox overrides

	protected override bool DrawToEdge
	{
		get { return false; }
	}


	/// <summary>
	/// A null string adds nothing; otherwise each character goes through Write(char) so line starts
	/// and colours are recorded.
	/// </summary>
	private void Write(string toAdd)
	{
		if (toAdd == null)
		{
			return;
		}
		
		foreach(char c in toAdd)
		{
			Write(c);
		}
	}

	/// <summary>
	/// Maps a colour to the code stored per character: black 0, the keyword colour 1, green 2, blue
	/// 3. Any other colour leaves the current code as it is.
	/// </summary>
	private void SetColour(Color colour)
	{
		if ( Color.Black == colour)
		{
			currentColour = 0;
		}
		else if (keywordColourBrush.Color == colour)
		{
			currentColour = 1;
		}
		if (Color.Green == colour)
		{
			currentColour = 2;
		}
		if (Color.Blue == colour)
		{
			currentColour = 3;
		}
	}

	/// <summary>
	/// The 8-pixel region boxes drawn in OnPaint at x 2 to 10 fit inside this margin, and
	/// OnMouseDown treats clicks left of it as region toggles.
	/// </summary>
	protected override int LeftMargin
	{
		get { return 13; }
	}

	protected override int MaxLineLength
	{
		get { return maxLineLength; }
	}

	protected override int LineCount
	{
		get { return lineCount; }
	}

	protected override string GetLineText(int lineIndex)
	{
		int start = (int)GetStartIndexOfLine(lineIndex);
		int end = (int)GetStartIndexOfLine(lineIndex + 1)-1;

		if (end <= start)
		{
			return "";
		}

		return allText.ToString(start, (int)(end - start));
	}

	/// <summary>
	/// A negative index gives 0, and an index past the last line gives one beyond the text length,
	/// so GetLineText can always look up the next line's start.
	/// </summary>
	protected override long GetStartIndexOfLine(int lineIndex)
	{
		if (lineIndex < 0)
		{
			return 0;
		}
		if (lineIndex >= lines.Count)
		{
			return allText.Length + 1;
		}
		return (int)lines[lineIndex];
	}

	/// <summary>
	/// Caches the source line last looked up and the buffer start of its displayed line, so later
	/// characters on that line are found by offset.
	/// </summary>
	private int lastLineSearched = 0;
	private int lastLineStart;

	/// <summary>
	/// Looks up a character's difference code through visibleLineOffsets, which is indexed by
	/// source line and points into colourDifferenceList; code 1 gives the content-difference colour
	/// and anything else gives white.
	/// </summary>
	protected override Color GetBackColourOfCharacter(long charIndex, int lineIndex)
	{
		long diffArrayIndex = 0;

		// Lines without an offset entry, including every line while visibleLineOffsets is empty,
		// are shown on white.
		if (lineArray.Length <= lineIndex || lineArray[lineIndex] >= visibleLineOffsets.Length)
		{
			return Color.White;
		}

		if (lineArray[lineIndex] == 0)
		{
			lastLineSearched = 0;
			lastLineStart = 0;
		}

		// Example: visibleLineOffsets[5] is 100 and the displayed line starts at character 40, so
		// character 43 maps to entry 103. The first call for a new line returns the entry at the
		// line's offset whatever charIndex is, so results match per character when calls start at
		// the line's first character.
		if (lastLineSearched == lineArray[lineIndex])
		{
			diffArrayIndex = visibleLineOffsets[lineArray[lineIndex]] + (charIndex - lastLineStart);
		}
		else
		{
			lastLineSearched = lineArray[lineIndex];
			diffArrayIndex = visibleLineOffsets[lineArray[lineIndex]];
			lastLineStart = (int)lines[lineIndex];
		}

		if ((diffArrayIndex < 0) || (diffArrayIndex >= colourDifferenceList.Length))
		{
			return Color.White;
		}

		switch (colourDifferenceList[diffArrayIndex])
		{
			case 0:
				return Color.White;
			case 1:
				return contentDifferenceBrush.Color;					
			default:
				return Color.White;
		}
	}

	/// <summary>
	/// Indices outside colourList and unknown codes come out black.
	/// </summary>
	protected override Color GetColourOfCharacter(long charIndex)
	{
		if (charIndex < 0 || charIndex >= colourList.Length)
		{
			return Color.Black;
		}

		switch (colourList[charIndex])
		{
			case 0:
				return Color.Black;
			case 1:
				return keywordColourBrush.Color;
			case 2:
				return Color.Green;
			case 3:
				return Color.Blue;
			default:
				return Color.Black;
		}
	}

	/// <summary>
	/// Returns the matching cached brush, or null for any colour without one here, including black.
	/// </summary>
	protected override Brush GetTextBrush(Color color)
	{
		if (color == keywordColourBrush.Color)
		{
			return keywordColourBrush;
		}
		if (color == stringColourBrush.Color)
		{
			return stringColourBrush;
		}
		if (color == commentColourBrush.Color)
		{
			return commentColourBrush;
		}
		if (color == whiteSpaceDifferenceBrush.Color)
		{
			return whiteSpaceDifferenceBrush;
		}
		if (color == textDifferenceBrush.Color)
		{
			return textDifferenceBrush;
		}
		if (color == commentDifferenceBrush.Color)
		{
			return commentDifferenceBrush;
		}
		if (color == contentDifferenceBrush.Color)
		{
			return contentDifferenceBrush;
		}
		return null;
	}

	/// <summary>
	/// The text is rebuilt before layout and scroll bars are recalculated, because both depend on
	/// the new line count and maximum width.
	/// </summary>
	private void Rebuild()
	{
		AddCollapsibleText();
		CalculateLayout();
		SetupScrollBars();
		this.Refresh();
	}

	/// <summary>
	/// Counts the line still being written toward the maximum width before recalculating layout.
	/// </summary>
	public void UpdateLayout()
	{
		if (maxLineLength < maxLineLengthPos)
		{
			maxLineLength = maxLineLengthPos;
		}

		CalculateLayout();
		SetupScrollBars();
		if (!inhibitRepaint)
		{
			this.Refresh();
		}
	}

	/// <summary>
	/// Clicks right of the margin go to the base control. Clicks in the margin toggle the region
	/// that starts on the clicked displayed line and are ignored on any other line.
	/// </summary>
	protected override void OnMouseDown(MouseEventArgs e)
	{
		if (e.X >= LeftMargin)
		{
			base.OnMouseDown (e);
			return;
		}

		// Converts the click to a displayed line index, which lineArray then maps to the source
		// line holding the marker.
		int lineIndex = ScreenToVirtualY(e.Y) / LineHeight;
		if (lineArray == null || lineIndex < 0 || lineIndex >= LineCount)
		{
			return;
		}

		RegionMarker c = seqArray[lineArray[lineIndex]];
		if (c == null || !c.StartsRegion)
		{
			return;
		}
		
		// toggle state of region
		c.IsExpanded = !c.IsExpanded;
		// The text is rebuilt before the events are raised, so handlers see the new layout.
		Rebuild();
		
		// regionsToCollapse ends up holding exactly the names whose marker was just set, and loses
		// a name when its marker is cleared.
		if (c.IsExpanded)
		{
			// expand region
			if (!regionsToCollapse.ContainsKey(c.Name))
			{
				regionsToCollapse.Add(c.Name, c.Name);
			}

			RaiseRegionExpanded(new LineChangedEventArgs(c.Name));
		}
		else
		{					
			// collapse region
			RaiseRegionCollapsed(new LineChangedEventArgs(c.Name));

			if (regionsToCollapse.ContainsKey(c.Name))
			{
				regionsToCollapse.Remove(c.Name);
			}
				
		}
	}
	#endregion

	#region Designer generated code
	
	/// <summary>
	/// Reads the control's properties from the resource entries named after this class.
	/// </summary>
	private void InitializeComponent()
	{
		System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(DiffTextBox));
		this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
		this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
		this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
		this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
		this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
		this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
		this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
		this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
		this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
		this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
		this.Name = "CollapsibleTextBox";
		this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
		this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
	}
	
	#endregion

	#region Painting

	protected override void OnPaint(PaintEventArgs e)
	{
		base.OnPaint (e);

		// if we haven't had the text data set up then skip it
		if (lineArray == null)
		{
			return;					
		}

		if (inhibitRepaint)
		{
			return;
		}

		int index, refIndex;
		RegionMarker sequence;

		/* Painting optimisation - only paint lines that are visible in the clipped part of the screen */
		int startArrayIndex = ScreenToVirtualY(e.ClipRectangle.Top) / LineHeight - 1;
		int stopArrayIndex = ScreenToVirtualY(e.ClipRectangle.Bottom) / LineHeight + 1;

		// Widening the range by one line on each side covers lines only partly inside the clip
		// rectangle; the clamps keep it within the displayed lines.
		if (startArrayIndex < 0)
		{
			startArrayIndex = 0;
		}
		if (stopArrayIndex > LineCount-1)
		{
			stopArrayIndex = LineCount-1;
		}

		// Paint expansion symbols
		Pen expansionPen = new Pen(Color.Gray);
		SolidBrush backgroundBrush = new SolidBrush (this.BackColor);

		for (index = startArrayIndex; index < stopArrayIndex; index++)				
		{
			refIndex = lineArray[index];
			sequence = seqArray[refIndex];

			if (sequence != null && sequence.StartsRegion)
			{
				// Markers with IsExpanded set, whose region is hidden, get a filled box with a
				// plus sign; the others get an outline box with a minus sign.
				if (sequence.IsExpanded)
				{
					int realY = VirtualToScreenY(index * LineHeight);
				
					e.Graphics.FillRectangle(backgroundBrush, 2, realY + 3, 8, 8);
					e.Graphics.DrawRectangle(expansionPen, 2, realY + 3, 8, 8);
					e.Graphics.DrawLine(expansionPen, 4, realY + 7, 8, realY + 7);
					e.Graphics.DrawLine(expansionPen, 6, realY + 5, 6, realY + 9);
						
				}
				else
				{
					int realY = VirtualToScreenY(index * LineHeight);

					e.Graphics.DrawRectangle(expansionPen, 2, realY + 3, 8, 8);
					e.Graphics.DrawLine(expansionPen, 4, realY + 7, 8, realY + 7);
				}
			}
		}

		// The pen and brush are created for each paint, so they are disposed here.
		expansionPen.Dispose();
		backgroundBrush.Dispose();
	}

	#endregion
	#region Member Functions
	/// <summary>
	/// Adds a single character to the text
	/// </summary>
	private void Write(char c)
	{
		// Appends one character and records its colour code at the same index in colourList.
		allText.Append( c);
		if (textPos >= colourList.Length)
		{
			byte[] newAllText = new byte[colourList.Length + 0x10000];
			colourList.CopyTo(newAllText, 0);
			colourList = newAllText;
		}

		// A newline ends a line: the widest width is updated and the next line's start, one past
		// the newline, is added to lines.
		if (c == '\n')
		{
			if (maxLineLengthPos > maxLineLength)
			{
				maxLineLength = maxLineLengthPos;
			}
			lines.Add(textPos+1);
			maxLineLengthPos = 0;
			lineCount++;
		}
		else if (c == '\t')
		{
			maxLineLengthPos += TabWidth;
		}
		else
		{
			maxLineLengthPos++;
		}

		colourList[textPos] = currentColour;
		textPos++;
	}

	/// <summary>
	/// Example: with a length of 65536, position 200000 grows the list to 200001 entries, while
	/// position 70000 doubles it to 131072.
	/// </summary>
	internal void SetBackColour(long pos, byte colour)
	{
		// sets the difference info for a position, growing the list for long scripts
		if (pos >= colourDifferenceList.Length)
		{
			byte[] larger = new byte[Math.Max(colourDifferenceList.Length * 2, pos + 1)];
			colourDifferenceList.CopyTo(larger, 0);
			colourDifferenceList = larger;
		}
		colourDifferenceList[pos] = colour;
	}
	/// <summary>
	/// Must run before SetBackColour, which indexes this array without a null check.
	/// </summary>
	internal void InitBackColours()
	{
		// allocate space for the difference list to mark differences
		colourDifferenceList = new byte[65536];
	}
	
	/// <summary>
	/// Rebuilds the displayed text from the text lines, leaving out the lines of suppressed regions.
	/// </summary>
	private void AddCollapsibleText()
	{
		int line;
		line = 0;

		ResetBuffers();

		StringBuilder sb = new StringBuilder();
		int levelCount = 0;
		bool suppressText = false;
		int suppressedEndMark = 0;

		for (int i = 0; i < textLines.Length; i++)
		{
			RegionMarker obj = seqArray[i];

			// Visibility is decided before the line's own marker is read, so a start line stays
			// visible and an end line inside a hidden region stays hidden.
			if (!suppressText)
			{
				sb.Append(textLines[i]);
				sb.Append('\n');
				lineArray[line] = i;
				line++;
			}

			if (obj != null)
			{
				// check if this is a start point of a collapsible region
				if (obj.StartsRegion)
				{
					levelCount++;

					// Only the outermost hidden region records its depth; inner starts and ends
					// met while hiding just move levelCount.
					if (obj.IsExpanded && !suppressText)
					{
						suppressText = true;
						suppressedEndMark = levelCount;
					}
				}

				// check if it is an end point
				if (obj.EndsRegion)
				{
					// Hiding stops after the end marker at the depth where it began. A line that
					// both starts and ends a region opens and closes at once, so it hides nothing.
					if (levelCount == suppressedEndMark)
					{
						suppressText = false;
					}

					levelCount--;
				}
			}
		}

		// The whole rebuilt text is written as colour code 0.
		SetColour(Color.Black);
		Write(sb.ToString());
		if (sb[sb.Length-1] != '\n')
		{
			lineCount++;
		}
	}

	/// <summary>
	/// Copies the string without any '\r' characters.
	/// </summary>
	private string StripReturns(string toStrip)
	{
		StringBuilder result = new StringBuilder(toStrip.Length);

		for (int i = 0; i < toStrip.Length; i++)
		{
			char c = toStrip[i];
			if (c != '\r')
			{
				result.Append(c);
			}
		}
		
		return result.ToString();
	}
	#endregion
	#region Exposed Public Functions
	/// <summary>
	/// Sets up the TextBox for real painting.
	/// </summary>
	public void EndUpdate()
	{
		inhibitRepaint = false;
		Rebuild();
	}

	/// <summary>
	/// Stops repaints while updating lines.
	/// </summary>
	public void BeginUpdate()
	{
		// While set, Text, SetCollapsedState, ExpandRegion and CollapseRegion skip their rebuild
		// and OnPaint draws no boxes; EndUpdate clears the flag and rebuilds once.
		inhibitRepaint = true;
	}

	/// <summary>
	/// Marks start of a new collapsible region.
	/// </summary>
	/// <param name="sequenceCounter">the position of the start of the collapsible
	/// text as found by the text parser</param>
	/// <param name="collapsibleName">a string denoting how to label this section</param>
	public void MarkRegionStart(int sequenceCounter, string collapsibleName)
	{
		// sequenceCounter is a source line index, and seqArray exists only once Text has been set.
		if (canCollapseRegions == false)
		{
			return;
		}

		RegionMarker obj = new RegionMarker(true, false);
		obj.Name = collapsibleName;
		// A new region starts with IsExpanded cleared, so its lines are shown.
		obj.IsExpanded = false;
		seqArray[sequenceCounter] = obj;
	}

	/// <summary>
	/// Marks end of collapsible region
	/// </summary>
	/// <param name="sequenceCounter"></param>
	public void MarkRegionEnd(int sequenceCounter)
	{
		if (canCollapseRegions == false)
		{
			return;
		}
		
		// If the line already has a marker, it is replaced by one that both starts and ends a
		// region; the replacement has an empty name and IsExpanded set.
		if (seqArray[sequenceCounter] != null)
		{
			seqArray[sequenceCounter] = new RegionMarker(true, true);
		}
		else
		{
			seqArray[sequenceCounter] = new RegionMarker(false, true);
		}
	}

	/// <summary>
	/// Returns the live table, so later clicks keep changing the object the caller holds.
	/// </summary>
	public object CollapsedState()
	{
		return regionsToCollapse;
	}

	public void SetCollapsedState(object value)
	{
		if (seqArray == null)
		{
			// not ready to accept the collapsible regions yet
			return;
		}

		// All markers are cleared first, so only names present in the new state end up set.
		foreach (RegionMarker c in seqArray)
		{
			if (c != null)
			{
				c.IsExpanded = false;
			}
		}

		if (value != null)
		{
			// The caller's table itself is stored, not a copy, and every marker whose name it
			// contains gets IsExpanded set.
			regionsToCollapse = (Hashtable)value;

			foreach (DictionaryEntry var in regionsToCollapse)
			{
				string regionName = (string)var.Key;

				foreach (RegionMarker c in seqArray)
				{
					if (c != null && c.Name == regionName)
					{
						c.IsExpanded = true;
					}
				}
			}
		}
		else
		{
			// With null, the table is refilled with every named marker's name while those markers
			// are cleared.
			regionsToCollapse.Clear();
			
			foreach (RegionMarker c in seqArray)
			{
				if (c != null && c.Name != string.Empty)
				{
					regionsToCollapse.Add(c.Name, c.Name);
					c.IsExpanded = false;
				}
			}
		}

		if (!inhibitRepaint)
		{
			this.Rebuild();
		}
	}

	/// <summary>
	/// Sets IsExpanded on every marker with this name, which AddCollapsibleText treats as hiding
	/// the lines of that region.
	/// </summary>
	public void ExpandRegion(string name)
	{
		foreach (RegionMarker c in seqArray)
		{
			if (c != null && c.Name == name)
			{
				c.IsExpanded = true;
			}
		}
		if (!inhibitRepaint)
		{
			this.Rebuild();
		}
	}

	/// <summary>
	/// Clears IsExpanded on every marker with this name, so their lines are shown after the
	/// rebuild.
	/// </summary>
	public void CollapseRegion(string name)
	{
		foreach (RegionMarker c in seqArray)
		{
			if (c != null && c.Name == name)
			{
				c.IsExpanded = false;
			}
		}
		if (!inhibitRepaint)
		{
			this.Rebuild();
		}
	}

	public int TotalLineCount()
	{
		return LineCount;
	}

	/// <summary>
	/// Maps a displayed line index to its source line index.
	/// </summary>
	public int GetSourceLineIndex(int lineIndex)
	{
		return lineArray[lineIndex];
	}
	#endregion
}
