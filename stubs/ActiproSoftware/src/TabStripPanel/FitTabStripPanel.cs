// Stand-in for the third-party tab strip (ActiproSoftware.TabStripPanel), which no registry here
// serves: a row of tabs that share the strip's width. Each tab is bound to a control elsewhere on
// the form; selecting a tab shows its control and hides the other tabs' controls.
using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.TabStripPanel
{
	public class FitTabStripPanel : Control
	{
		private readonly TabStripPanelItemCollection items;
		private int selectedIndex = -1;
		private ImageList imageList;
		private Color tabBorderDarkColor = SystemColors.ControlDarkDark;
		private Color separatorColor = SystemColors.ControlDark;
		private Color textColor = SystemColors.ControlText;

		public event EventHandler BeforeSelect;
		public event EventHandler AfterSelect;

		public FitTabStripPanel()
		{
			items = new TabStripPanelItemCollection(this);
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
		}

		public TabStripPanelItemCollection Items
		{
			get { return items; }
		}

		public int SelectedIndex
		{
			get { return selectedIndex; }
			set
			{
				if (value < -1 || value >= items.Count)
					throw new ArgumentOutOfRangeException("value");
				if (value == selectedIndex)
					return;
				if (BeforeSelect != null)
					BeforeSelect(this, EventArgs.Empty);
				selectedIndex = value;
				ShowBoundControls();
				Invalidate();
				if (AfterSelect != null)
					AfterSelect(this, EventArgs.Empty);
			}
		}

		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; Invalidate(); }
		}

		public Color TabBorderDarkColor
		{
			get { return tabBorderDarkColor; }
			set { tabBorderDarkColor = value; Invalidate(); }
		}

		public Color SeparatorColor
		{
			get { return separatorColor; }
			set { separatorColor = value; Invalidate(); }
		}

		// The text colour of the tabs that are not selected.
		public Color TextColor
		{
			get { return textColor; }
			set { textColor = value; Invalidate(); }
		}

		// The index of the tab under a point in the strip's client coordinates, or -1.
		public int HitTest(Point point)
		{
			if (!ClientRectangle.Contains(point))
				return -1;
			for (int i = 0; i < items.Count; i++)
			{
				if (TabBounds(i).Contains(point))
					return i;
			}
			return -1;
		}

		internal void ItemAdded()
		{
			if (selectedIndex == -1)
				SelectedIndex = 0;
			else
				ShowBoundControls();
			Invalidate();
		}

		internal void ItemRemoved(TabStripPanelItem item, int index)
		{
			if (item.BoundControl != null)
				item.BoundControl.Visible = false;
			if (index < selectedIndex)
				selectedIndex--;
			else if (index == selectedIndex)
			{
				selectedIndex = -1;
				if (items.Count > 0)
					SelectedIndex = Math.Min(index, items.Count - 1);
				else if (AfterSelect != null)
					AfterSelect(this, EventArgs.Empty);
			}
			Invalidate();
		}

		private void ShowBoundControls()
		{
			for (int i = 0; i < items.Count; i++)
			{
				if (items[i].BoundControl != null)
					items[i].BoundControl.Visible = i == selectedIndex;
			}
		}

		private Rectangle TabBounds(int index)
		{
			int width = ClientSize.Width / Math.Max(1, items.Count);
			return new Rectangle(index * width, 0, index == items.Count - 1 ? ClientSize.Width - index * width : width, ClientSize.Height);
		}

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			// The form's designer code may set the bound controls' visibility after adding the tabs.
			ShowBoundControls();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			int index = HitTest(e.Location);
			if (e.Button == MouseButtons.Left && index != -1)
				SelectedIndex = index;
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			for (int i = 0; i < items.Count; i++)
			{
				Rectangle r = TabBounds(i);
				bool selected = i == selectedIndex;
				if (selected)
				{
					g.FillRectangle(SystemBrushes.Window, r.X, r.Y, r.Width - 1, r.Height - 1);
					using (Pen border = new Pen(tabBorderDarkColor))
						g.DrawRectangle(border, r.X, r.Y, r.Width - 1, r.Height - 1);
				}
				else if (i + 1 != selectedIndex && i + 1 < items.Count)
				{
					using (Pen separator = new Pen(separatorColor))
						g.DrawLine(separator, r.Right - 1, r.Y + 3, r.Right - 1, r.Bottom - 4);
				}
				int x = r.X + 4;
				TabStripPanelItem item = items[i];
				if (imageList != null && item.ImageIndex >= 0 && item.ImageIndex < imageList.Images.Count)
				{
					imageList.Draw(g, x, r.Y + (r.Height - imageList.ImageSize.Height) / 2, item.ImageIndex);
					x += imageList.ImageSize.Width + 3;
				}
				using (Font font = new Font(Font, selected ? FontStyle.Bold : FontStyle.Regular))
					TextRenderer.DrawText(g, item.Text, font, new Rectangle(x, r.Y, r.Right - x - 2, r.Height),
						selected ? SystemColors.WindowText : textColor,
						TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
			}
		}
	}

	public class TabStripPanelItem
	{
		private string text;
		internal FitTabStripPanel Owner;

		// tag: anything the caller keeps with the tab; callers pass null.
		public TabStripPanelItem(string text, int imageIndex, object tag, Control boundControl)
		{
			this.text = text;
			ImageIndex = imageIndex;
			Tag = tag;
			BoundControl = boundControl;
		}

		public string Text
		{
			get { return text; }
			set { text = value; if (Owner != null) Owner.Invalidate(); }
		}

		public int ImageIndex { get; set; }

		public object Tag { get; set; }

		public Control BoundControl { get; set; }
	}

	public class TabStripPanelItemCollection : Collection<TabStripPanelItem>
	{
		private readonly FitTabStripPanel owner;

		internal TabStripPanelItemCollection(FitTabStripPanel owner)
		{
			this.owner = owner;
		}

		public void AddRange(TabStripPanelItem[] items)
		{
			foreach (TabStripPanelItem item in items)
				Add(item);
		}

		protected override void InsertItem(int index, TabStripPanelItem item)
		{
			base.InsertItem(index, item);
			item.Owner = owner;
			owner.ItemAdded();
		}

		protected override void RemoveItem(int index)
		{
			TabStripPanelItem item = this[index];
			base.RemoveItem(index);
			item.Owner = null;
			owner.ItemRemoved(item, index);
		}

		protected override void ClearItems()
		{
			owner.SelectedIndex = -1;
			foreach (TabStripPanelItem item in this)
				item.Owner = null;
			base.ClearItems();
			owner.Invalidate();
		}
	}
}
