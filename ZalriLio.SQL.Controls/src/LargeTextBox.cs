using System;
using System.Collections.Generic;
using System.Drawing;
using ZalriLio.SQL.Shared;

namespace ZalriLio.SQL.Controls
{
	/// <summary>
	/// Shows the script of an ExecutionBlock, read-only; a new block is shown from its top left.
	/// </summary>
	public class LargeTextBox : BaseTextBox
	{
		private ExecutionBlock executionBlock;
		private string text = "";
		private List<int> lineStarts = new List<int>();		// char index where each line starts
		private int maxLineLength = 0;

		public ExecutionBlock ExecutionBlock
		{
			get { return executionBlock; }
			set
			{
				executionBlock = value;
				text = value == null ? "" : value.ToString().Replace("\r", "");
				lineStarts.Clear();
				maxLineLength = 0;
				int column = 0;
				for (int i = 0; i < text.Length; i++)
				{
					if (i == 0 || text[i - 1] == '\n')
					{
						lineStarts.Add(i);
					}
					if (text[i] == '\n')
					{
						column = 0;
						continue;
					}
					column = text[i] == '\t' ? (column / TabWidth + 1) * TabWidth : column + 1;
					maxLineLength = Math.Max(maxLineLength, column);
				}
				SetScrollBarsToTopLeft();
				SetupScrollBars();
				Invalidate();
			}
		}

		protected override int MaxLineLength
		{
			get { return maxLineLength; }
		}

		protected override int LineCount
		{
			get { return lineStarts.Count; }
		}

		protected override string GetLineText(int lineIndex)
		{
			int start = (int)GetStartIndexOfLine(lineIndex);
			int end = lineIndex + 1 < lineStarts.Count ? lineStarts[lineIndex + 1] : text.Length;
			if (end > start && text[end - 1] == '\n')
			{
				end--;
			}
			return end <= start ? "" : text.Substring(start, end - start);
		}

		protected override long GetStartIndexOfLine(int lineIndex)
		{
			if (lineIndex < 0)
			{
				return 0;
			}
			if (lineIndex >= lineStarts.Count)
			{
				return text.Length + 1;
			}
			return lineStarts[lineIndex];
		}

		protected override Color GetColourOfCharacter(long charIndex)
		{
			return ForeColor;
		}
	}
}
