/*
 * Draws a combo box whose items each show a small icon next to their text. Populate wraps plain
 * entries in ImageItem with a shared icon and sizes the drop-down to the widest entry through
 * ChangeWidth. It then tries to keep the previous selection. OnDrawItem paints each row, and
 * CalculateIconSize scales the icon to fit the row height.
 */
using System;
using System.Collections;

using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows.Forms;


namespace ZalriLio.SQLTools.UI {
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ImageComboBox : ComboBox {

		#region Member Variables

		private IContainer components = null;
		/// <summary>
		/// Upper limit in pixels for the drop-down width chosen by ChangeWidth.
		/// </summary>
		private int maxDropDownWidth = 350;
		/// <summary>
		/// Pixels taken off the row height when sizing the drawn icon.
		/// </summary>
		private int paddingVertical   = 1;
		/// <summary>
		/// Horizontal gap in pixels added after the icon, both when measuring and when placing the
		/// text.
		/// </summary>
		private int padding      = 3;
		#endregion

		public ImageComboBox() {
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
			//We must ask for DrawItem events
			DrawMode = DrawMode.OwnerDrawFixed;
			this.DrawItem += new DrawItemEventHandler(this.OnDrawItem);
		}


		protected override void Dispose(bool disposing) {
			if(disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
		}
		#endregion

		#region Properties
		public int MaxDropDownWidth {
			get { return this.maxDropDownWidth; }
			set { this.maxDropDownWidth = value; }
		}

		public int Padding {
			get { return this.padding; }
			set { this.padding = value; }
		}

		public int PaddingVertical {
			get { return this.paddingVertical; }
			set { this.paddingVertical = value; }
		}
		#endregion

		#region Protected Methods


		public void Populate(object[] entries, Image image) {
			this.ChangeWidth(entries, image);
			int selectedIndex = -1;
			// The old selection is matched by reference against the new entries, so an equal but
			// different object is not found, and selection then falls back to the first entry.
			object selectedObject = this.SelectedItem;
			if (selectedObject != null) {
				selectedObject = ((ImageItem)selectedObject).Value;
				for (int i=0;i<entries.Length;++i) {
					if (entries[i] == selectedObject) {
						selectedIndex = i;
						break;
					}
				}
			}
			// Clearing Items drops the selection, which is why the old value was read above first.
			this.Items.Clear();
			foreach (object obj in entries) {
				// Entries that are already ImageItem keep their own icon; all others get the
				// shared image.
				if (obj is ImageItem) {
					this.Items.Add(obj);
				}
				else {
					this.Items.Add(new ImageItem(obj, image));
				}
			}
			if (selectedIndex != -1) {
				this.SelectedIndex = selectedIndex;
			}
			else if (entries.Length > 0) {
				this.SelectedIndex = 0;
			}

		}
		public void Populate(System.Collections.ArrayList entries, Image image) {
			this.Populate(entries.ToArray(), image);
		}

		/// <summary>
		/// Example: widest text 120 px, icon 16 px and Padding 3 give 139. With 12 entries and
		/// MaxDropDownItems 8, a scrollbar width of, say, 17 brings it to 156. That is under the
		/// 350 cap, and if the box is 200 wide the drop-down becomes 200.
		/// </summary>
		private void ChangeWidth(object[] entries, Image icon) {
			int maxWidth = 0;
			// measure the widest entry text
			Graphics g = this.CreateGraphics();
			foreach (object entry in entries) {
				int width = (int)(g.MeasureString(entry.ToString(), this.Font)).Width;
				if (width > maxWidth) maxWidth = width;
			}
			// add space for icon and padding
			maxWidth += icon.Width + this.Padding;
			// add space for vertical scrollbar if necessary
			if (entries.Length > this.MaxDropDownItems) {
				maxWidth += SystemInformation.VerticalScrollBarWidth;
			}
			maxWidth = Math.Min(maxWidth, this.maxDropDownWidth);
			// The drop-down is never narrower than the box itself.
			maxWidth = Math.Max(this.Width, maxWidth);
			this.DropDownWidth = maxWidth;
		}

		private void OnDrawItem(object sender, DrawItemEventArgs e) {
			// Index -1 comes in when there is no item to draw, for example the edit area of an
			// empty box.
			if (e.Index == -1) return;
			if (this.Items.Count == 0) return;

			StringFormat format = (StringFormat) StringFormat.GenericDefault.Clone();
			format.LineAlignment = StringAlignment.Near;
			Brush backgroundBrush = SystemBrushes.Window;
			Brush foregroundBrush = SystemBrushes.WindowText;
			ImageAttributes imageAttributes = new ImageAttributes();

			if( ! Enabled ) {
				backgroundBrush = SystemBrushes.Control;
				foregroundBrush = new SolidBrush( Color.FromKnownColor( KnownColor.GrayText ) );
				imageAttributes.SetThreshold( 0.0F );
			}
			// Selection colours override the disabled ones when both apply.
			if( (e.State & DrawItemState.Selected) != 0 ) {
				backgroundBrush = SystemBrushes.Highlight;
				foregroundBrush = SystemBrushes.HighlightText;
			}

			ImageItem itemEntry = (ImageItem)Items[e.Index];

			e.Graphics.FillRectangle(backgroundBrush, e.Bounds);

			// The row height less PaddingVertical limits both sides of the drawn icon.
			Size iconSize = this.CalculateIconSize(itemEntry.Thumbnail, new Size(e.Bounds.Height - this.PaddingVertical, e.Bounds.Height - this.PaddingVertical));

			e.Graphics.DrawImage(
                    itemEntry.Thumbnail,
                    new Rectangle(
                        e.Bounds.X,
                        e.Bounds.Y,
                        iconSize.Width,
                        iconSize.Height
                    ));

			// The text starts after the thumbnail's full unscaled width plus Padding.
			e.Graphics.DrawString(
				itemEntry.ToString(),
                this.Font,
				foregroundBrush,
				new PointF(
					e.Bounds.X + itemEntry.Thumbnail.Width + this.Padding,
					e.Bounds.Y),
				format
			);
		}

		/// <summary>
		/// Returns the icon's own size when the icon already fits.
		/// </summary>
		private Size CalculateIconSize(Image icon, Size maximumSize) {
			// A percentage stays 0 when that side already fits. Example: a 32x32 icon with a 15x15
			// limit gives 15*100/32 = 46 percent in integer maths, and 32*46/100 = 14 pixels for
			// each side.
			int widthPercent = 0;
			int heightPercent = 0;
			// calculate width percentage if we're wider than the maximum
			if (icon.Width > maximumSize.Width) {
				widthPercent = maximumSize.Width * 100 / icon.Width;
			}
			// calculate height percentage if we're higher than the maximum
			if (icon.Height > maximumSize.Height) {
				heightPercent = maximumSize.Height* 100 / icon.Height;
			}
			// take the highest of the two percentages
			widthPercent = Math.Max(widthPercent, heightPercent);
			// Both sides get the same percentage, so the icon keeps its aspect ratio.
			heightPercent = Math.Max(widthPercent, heightPercent);
			Size newSize = icon.Size;
			if (widthPercent > 0) {
				newSize.Width = icon.Width * widthPercent / 100;
			}
			if (heightPercent > 0) {
				newSize.Height = icon.Height * heightPercent / 100;
			}
			return newSize;
		}

		#endregion
	}

}

/// <summary>
/// Pairs a combo entry with its icon; ToString supplies the text that is displayed.
/// </summary>
internal class ImageItem {
	private object entry;
	private Image icon;
	/// <summary>
	/// Blank 16x16 bitmap shared by all items that have no icon, so Thumbnail never returns null.
	/// </summary>
	private static readonly Image noIcon = new Bitmap(16, 16, PixelFormat.Format32bppArgb);


	public ImageItem(object value, Image image)  {
		entry = value;
		icon = image;
	}

	public object Value {get {return entry;} set {entry = value;}}
	public Image Thumbnail {
		get {
			if (icon != null) {
				return icon;
			}
			else {
				return noIcon;
			}
		}
		set {icon = value;}
	}
	public override string ToString() {
		return this.Value.ToString();
	}
}
