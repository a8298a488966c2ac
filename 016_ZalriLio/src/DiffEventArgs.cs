/*
 * Event data holding a line number and a character position, plus a colour field that the
 * constructor sets to white.
 */
using System;
using System.Drawing;

/// <exclude/>
[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
internal class DiffEventArgs : EventArgs
{
	internal int LineNumber;
	internal long CharNumber;
	internal Color Colour;

	internal DiffEventArgs(int lineNumber, long charNumber)
	{
		Colour = Color.White;
		this.LineNumber = lineNumber;
		CharNumber = charNumber;
	}
}
