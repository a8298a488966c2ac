using System.Drawing;
using System.Windows.Forms;
using ZalriLio.SQL.Grids;

namespace ZalriLio.SQLPackager.UI
{
	// Very simply grid cell to display an icon / image and descriptive text next to each other within the same
	// grid cell.  The icon is displayed on the left, and then the descriptive text on the right.
	internal class ImageTextCell : GridCell
	{
		#region [ Declarations ]
		private Image cellImage;
		private string cellText;
		#endregion

		#region [ Constructor ]
		/// <summary>
		/// The text goes to the base cell too, so sorting and DisplayText use it, and a copy is
		/// kept for CellText.
		/// </summary>
		public ImageTextCell(Image image, string text) : base(text)
		{
			cellImage = image;
			cellText = text;
		}
		#endregion

		#region [ Functions ]
		/// <summary>
		/// Assumes a non-null image; a null one throws when the text offset is worked out.
		/// </summary>
		public override void Paint(Graphics graphics, Rectangle rect)
		{
			// Find the offset of where the text should go (the width of the image, plus some padding for good measure)
			int lOffset = cellImage.Width + 12;

			// Draw the icon at the start of the cell
			graphics.DrawImage(CellImage, rect.X + 4, rect.Y + 2);

			// Now create a rect ange corresponding to the text to now be displayed
			RectangleF loDisplayRectangle = new RectangleF(rect.X + lOffset, rect.Y, rect.Width - lOffset, rect.Height);

			// Create a string format, specifying that no wrapping should be done, and to trim any excess...
			StringFormat loStringFormat = new StringFormat();
			loStringFormat.FormatFlags |= StringFormatFlags.NoWrap;
			loStringFormat.LineAlignment = StringAlignment.Center;
			loStringFormat.Trimming = StringTrimming.EllipsisCharacter;

			// Draw the text to the remainder of the cell
			graphics.DrawString(this.DisplayText, base.Font, TextBrush, loDisplayRectangle, loStringFormat);
		}

		public Image CellImage
		{
			get
			{
				return cellImage;
			}
		}

		public string CellText
		{
			get
			{
				return cellText;
			}
		}
		#endregion
	}
}
