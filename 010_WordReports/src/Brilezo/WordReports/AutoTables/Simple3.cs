using System;
using System.Drawing;
using Brilezo.WordReports.ReportDom;

namespace Brilezo.WordReports.AutoTables
{
	/// <summary>
	/// Simple <see cref="AutoTable"/> type.
	/// </summary>
    public sealed class Simple3 : AutoTable
    {
		private Color _BorderColor = Color.Black;
		private Color _BackColor = Color.White;
		private Color _FirstColor = Color.Black;

		/// <summary>
		/// Creates a table with prearranged look and design.
		/// </summary>
		/// <remarks>Use <see cref="AutoTable.Cell"/> method to add content.</remarks>
		/// <param name="widths">Array of widths for all columns in table (1/1440 of inch).</param>
		/// <param name="rows">Number of rows in the table.</param>
        public Simple3(int[] widths, int rows)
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
			// Later checks overwrite earlier ones rather than combining with them. An inner cell
			// in a middle row ends up with no border at all.
			BorderType border = BorderType.None;
			if (isFirstColumn)
				border = BorderType.Left;

			if (isLastColumn)
				border = BorderType.Right;

			if (isFirstRow)
			{
				border = BorderType.Top;
				if (isFirstColumn)
					border |= BorderType.Left;

				if (isLastColumn)
					border |= BorderType.Right;
			}

			// In a one-row table this replaces the Top border set just above. Such a row keeps
			// only Bottom plus its side borders.
			if (isLastRow)
			{
				border = BorderType.Bottom;
				if (isFirstColumn)
					border |= BorderType.Left;

				if (isLastColumn)
					border |= BorderType.Right;
			}

			// 30 units of 8/1440 inch is 240/1440 inch, which is thicker than List4's 20.
			style.BorderSize	 = 30;
			style.Type			 = border;
			style.BorderColor    = _BorderColor;
			style.BackColor		 = _BackColor;

			// The header row is filled with the border colour, not a separate highlight colour.
			if (isFirstRow && FirstRow)
				style.BackColor		 = _BorderColor;
        }
    }
}
