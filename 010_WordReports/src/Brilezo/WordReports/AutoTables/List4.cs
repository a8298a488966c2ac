using System;
using System.Drawing;
using Brilezo.WordReports.ReportDom;

namespace Brilezo.WordReports.AutoTables
{
	/// <summary>
	/// An <see cref="AutoTable"/> type similar to the 'List 4' Microsoft Word table type.
	/// </summary>
    public sealed class List4 : AutoTable
    {
		private Color _BorderColor = Color.Black;
		private Color _BackColor = Color.White;
		private Color _FirstColor = Color.Black;
		private Color _AlternateColor = Color.Gray;

		/// <summary>
		/// Creates a table with prearranged look and design.
		/// </summary>
		/// <remarks>Use <see cref="AutoTable.Cell"/> method to add content.</remarks>
		/// <param name="widths">Array of widths for all columns in table (1/1440 of inch).</param>
		/// <param name="rows">Number of rows in the table.</param>
        public List4(int[] widths, int rows)
            : base(widths, rows)
        {
        }

		/// <summary>
		/// Fills table basic appearance data (e.g. cell borders etc), according to cell location within the table.
		/// </summary>
		/// <param name="style">Cell styling properties - BorderSize, Type, BorderColor and BackColor are initialized.</param>
		/// <param name="isFirstRow">Specifies that the cell resides in the first table row.</param>
		/// <param name="isLastRow">Specifies that the cell resides in the last table row.</param>
		/// <param name="isFirstColumn">Specifies that the cell resides in the first column.</param>
		/// <param name="isLastColumn">Specifies that the cell resides in the last column.</param>
        protected override void GetCellStyle(ref Cell style, bool isFirstRow, bool isLastRow, bool isFirstColumn, bool isLastColumn)
        {
			// Every cell gets top and bottom borders. Only the outer columns add left and right
			// borders, so inner columns have no vertical lines between them.
			BorderType brd = BorderType.Top|BorderType.Bottom;
			if (isFirstColumn) 
				brd |= BorderType.Left;

			if (isLastColumn) 
				brd |= BorderType.Right;

			// Only the first row can differ from the plain background, and only while the FirstRow
			// flag is true. Because styling happens in the base constructor, the flag's default
			// value is the one that counts.
			Color color = _BackColor;
			if (isFirstRow && FirstRow)
				color = _AlternateColor;

			// 20 units of 8/1440 inch, as the BorderSize documentation defines, is 160/1440 inch.
			style.BorderSize	 = 20;
			style.Type			 = brd;
			style.BorderColor    = _BorderColor;
			style.BackColor		 = color;
        }
    }
}
