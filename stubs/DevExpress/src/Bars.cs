// Stands in for the DevExpress library (XtraBars): a bar manager whose bars are shown as Windows
// Forms menu bars and tool bars in the form's bar dock controls, with check buttons, sub-menus,
// list items, shortcuts and the ItemClick event.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.LookAndFeel;
using DevExpress.Utils;

namespace DevExpress.XtraBars {
	public enum BarDockStyle { None, Left, Top, Right, Bottom, Standalone }
	[Flags] public enum BarCanDockStyle { Floating = 1, Left = 2, Top = 4, Right = 8, Bottom = 16, Standalone = 32, All = 63 }
	public enum BarButtonStyle { Default, Check, DropDown, CheckDropDown }
	[Flags] public enum BarOptionFlags { None = 0, Move = 1, Size = 2, Dockable = 4, MultiLine = 8, StartsNewLine = 16 }

	public class ItemClickEventArgs : EventArgs {
		private readonly BarItem item;
		public ItemClickEventArgs(BarItem item) { this.item = item; }
		public BarItem Item { get { return item; } }
	}
	public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

	public class BarShortcut {
		private readonly Keys key;
		public BarShortcut(Keys key) { this.key = key; }
		public Keys Key { get { return key; } }
	}

	/// <summary>An item shown in a bar or a sub-menu; BeginGroup puts a separator before it.</summary>
	public class LinkPersistInfo {
		private readonly BarItem item;
		private readonly bool beginGroup;
		public LinkPersistInfo(BarItem item) : this(item, false) { }
		public LinkPersistInfo(BarItem item, bool beginGroup) { this.item = item; this.beginGroup = beginGroup; }
		public BarItem Item { get { return item; } }
		public bool BeginGroup { get { return beginGroup; } }
	}

	public class LinksInfo : CollectionBase {
		public LinkPersistInfo this[int index] { get { return (LinkPersistInfo)List[index]; } }
		public void Add(LinkPersistInfo info) { List.Add(info); }
		public void AddRange(LinkPersistInfo[] infos) { foreach (LinkPersistInfo i in infos) List.Add(i); }
	}

	/// <summary>A command of the bars; each place it is shown gets a Windows Forms item that follows it.</summary>
	public abstract class BarItem : Component {
		internal BarManager Manager;
		private string caption = "";
		private bool enabled = true;
		protected readonly List<ToolStripItem> Shown = new List<ToolStripItem>();
		public string Name = "";
		public string Description = "";
		public int Id;
		public object Tag;
		public event ItemClickEventHandler ItemClick;

		public string Caption { get { return caption; } set { caption = value ?? ""; Update(); } }
		public bool Enabled { get { return enabled; } set { enabled = value; Update(); } }
		private string hint = "";
		public string Hint { get { return hint; } set { hint = value ?? ""; Update(); } }

		internal abstract ToolStripItem Create(bool inMenu);
		internal ToolStripItem CreateShown(bool inMenu) {
			ToolStripItem t = Create(inMenu);
			Shown.Add(t);
			Apply(t);
			return t;
		}
		protected virtual void Apply(ToolStripItem t) { t.Text = caption; t.Enabled = enabled; t.ToolTipText = hint; }
		protected void Update() { foreach (ToolStripItem t in Shown) Apply(t); }
		protected internal virtual void OnClick() {
			ItemClickEventArgs e = new ItemClickEventArgs(this);
			if (ItemClick != null) ItemClick(this, e);
			if (Manager != null) Manager.RaiseItemClick(e);
		}
		internal void ForgetShown() { Shown.Clear(); }
	}

	/// <summary>A button; with ButtonStyle Check it stays Down, and Down buttons of one GroupIndex exclude each other.</summary>
	public class BarButtonItem : BarItem {
		private bool down;
		private Image glyph;
		private int imageIndex = -1;
		private BarShortcut itemShortcut;
		public BarButtonStyle ButtonStyle = BarButtonStyle.Default;
		public bool CloseSubMenuOnClick = true;
		public int GroupIndex;
		public event ItemClickEventHandler DownChanged;

		public bool Down {
			get { return down; }
			set {
				if (down == value) return;
				down = value;
				if (down && GroupIndex != 0 && Manager != null)
					foreach (BarItem i in Manager.Items) { BarButtonItem b = i as BarButtonItem; if (b != null && b != this && b.GroupIndex == GroupIndex) b.Down = false; }
				Update();
				if (DownChanged != null) DownChanged(this, new ItemClickEventArgs(this));
			}
		}
		public Image Glyph { get { return glyph; } set { glyph = value; Update(); } }
		public int ImageIndex { get { return imageIndex; } set { imageIndex = value; Update(); } }
		public BarShortcut ItemShortcut { get { return itemShortcut; } set { itemShortcut = value; Update(); } }

		internal override ToolStripItem Create(bool inMenu) {
			ToolStripItem t = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
			t.Click += delegate { OnClick(); };
			return t;
		}
		protected override void Apply(ToolStripItem t) {
			base.Apply(t);
			bool inMenu = t is ToolStripMenuItem;
			t.Image = GetImage(inMenu);
			if (t is ToolStripMenuItem) {
				ToolStripMenuItem m = (ToolStripMenuItem)t;
				m.Checked = down;
				if (itemShortcut != null) m.ShortcutKeys = itemShortcut.Key;
			} else {
				((ToolStripButton)t).Checked = down;
				t.DisplayStyle = t.Image == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.Image;
			}
		}
		internal virtual Image GetImage(bool inMenu) {
			if (glyph != null) return glyph;
			ImageList images = Manager == null ? null : Manager.Images as ImageList;
			return images != null && imageIndex >= 0 && imageIndex < images.Images.Count ? images.Images[imageIndex] : null;
		}
		protected internal override void OnClick() {
			if (ButtonStyle == BarButtonStyle.Check) Down = GroupIndex != 0 ? true : !down;
			base.OnClick();
		}
	}

	/// <summary>A button showing its large image in tool bars, with its caption under it when ShowCaptionOnBar.</summary>
	public class BarLargeButtonItem : BarButtonItem {
		private Image largeGlyph;
		private int largeImageIndex = -1;
		private bool showCaptionOnBar = true;
		private Size minSize;
		public Image LargeGlyph { get { return largeGlyph; } set { largeGlyph = value; Update(); } }
		public int LargeImageIndex { get { return largeImageIndex; } set { largeImageIndex = value; Update(); } }
		public bool ShowCaptionOnBar { get { return showCaptionOnBar; } set { showCaptionOnBar = value; Update(); } }
		public Size MinSize { get { return minSize; } set { minSize = value; Update(); } }

		internal override Image GetImage(bool inMenu) {
			if (inMenu) return base.GetImage(true);
			if (largeGlyph != null) return largeGlyph;
			ImageList images = Manager == null ? null : Manager.LargeImages as ImageList;
			if (images != null && largeImageIndex >= 0 && largeImageIndex < images.Images.Count) return images.Images[largeImageIndex];
			return base.GetImage(false);
		}
		protected override void Apply(ToolStripItem t) {
			base.Apply(t);
			if (t is ToolStripMenuItem) return;
			t.ImageScaling = ToolStripItemImageScaling.None;
			t.TextImageRelation = TextImageRelation.ImageAboveText;
			t.DisplayStyle = t.Image == null ? ToolStripItemDisplayStyle.Text : showCaptionOnBar ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
			// Sized here: Mono's tool strip does not size an image above its text.
			Size text = t.DisplayStyle == ToolStripItemDisplayStyle.Image ? Size.Empty : TextRenderer.MeasureText(t.Text, t.Font);
			Size image = t.Image == null ? Size.Empty : t.Image.Size;
			t.AutoSize = false;
			t.Size = new Size(Math.Max(minSize.Width, Math.Max(text.Width, image.Width) + 10), Math.Max(minSize.Height, text.Height + image.Height + 10));
		}
	}

	/// <summary>A menu holding other items.</summary>
	public class BarSubItem : BarItem {
		private readonly LinksInfo linksPersistInfo = new LinksInfo();
		public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }
		internal override ToolStripItem Create(bool inMenu) {
			ToolStripMenuItem m = new ToolStripMenuItem();
			BarManager.AddLinks(m.DropDownItems, linksPersistInfo, true);
			return m;
		}
	}

	/// <summary>A list of strings shown as a sub-menu; clicking one sets ItemIndex and raises ItemClick.</summary>
	public class BarListItem : BarItem {
		private readonly StringCollection strings;
		public int ItemIndex = -1;
		public BarListItem() { strings = new StringCollection(this); }
		public StringCollection Strings { get { return strings; } }
		internal override ToolStripItem Create(bool inMenu) {
			ToolStripMenuItem m = new ToolStripMenuItem();
			m.DropDownItems.Add(new ToolStripMenuItem());
			m.DropDownOpening += delegate { Fill(m); };
			return m;
		}
		protected override void Apply(ToolStripItem t) { base.Apply(t); t.Enabled = Enabled && strings.Count > 0; }
		private void Fill(ToolStripMenuItem m) {
			m.DropDownItems.Clear();
			for (int i = 0; i < strings.Count; i++) {
				int index = i;
				ToolStripMenuItem s = new ToolStripMenuItem(strings[i]);
				s.Click += delegate { ItemIndex = index; OnClick(); };
				m.DropDownItems.Add(s);
			}
		}
		internal void StringsChanged() { Update(); }

		public class StringCollection : CollectionBase {
			private readonly BarListItem owner;
			internal StringCollection(BarListItem owner) { this.owner = owner; }
			public string this[int index] { get { return (string)List[index]; } }
			public void Add(string s) { List.Add(s); }
			public void AddRange(string[] items) { foreach (string s in items) List.Add(s); }
			protected override void OnInsertComplete(int index, object value) { owner.StringsChanged(); }
			protected override void OnClearComplete() { owner.StringsChanged(); }
		}
	}

	public class BarOptions {
		public bool AllowQuickCustomization = true, DisableClose, DisableCustomization, DrawDragBorder = true, RotateWhenVertical = true, UseWholeRow;
	}

	/// <summary>A menu bar (when it holds sub-menus) or tool bar, shown in the dock control of its DockStyle.</summary>
	public class Bar {
		internal BarManager Manager;
		internal ToolStrip Strip;
		private readonly LinksInfo linksPersistInfo = new LinksInfo();
		private readonly AppearanceObject appearance = new AppearanceObject();
		private readonly BarOptions optionsBar = new BarOptions();
		public string BarName = "";
		public string Text = "";
		public BarDockStyle DockStyle = BarDockStyle.Top;
		public BarCanDockStyle CanDockStyle = BarCanDockStyle.All;
		public int DockCol, DockRow;
		public Point FloatLocation;
		public Size FloatSize;
		public BarOptionFlags Options;

		public LinksInfo LinksPersistInfo { get { return linksPersistInfo; } }
		public AppearanceObject Appearance { get { return appearance; } }
		public BarOptions OptionsBar { get { return optionsBar; } }
		public void AddItem(BarItem item) {
			linksPersistInfo.Add(new LinkPersistInfo(item));
			if (Manager != null) {
				if (!Manager.Items.Contains(item)) Manager.Items.Add(item);
				if (Strip != null) { BarManager.AddLinks(Strip.Items, new LinksInfo { new LinkPersistInfo(item) }, Strip is MenuStrip); FitStrip(); }
			}
		}
		/// <summary>Makes the strip as deep as its largest item, which Mono's tool strip does not do itself.</summary>
		internal void FitStrip() {
			int depth = 0;
			bool vertical = Strip.LayoutStyle == ToolStripLayoutStyle.VerticalStackWithOverflow;
			foreach (ToolStripItem t in Strip.Items) depth = Math.Max(depth, vertical ? t.Width : t.Height);
			if (vertical) Strip.Width = Math.Max(Strip.Width, depth + Strip.Padding.Horizontal + 4);
			else Strip.Height = Math.Max(Strip.Height, depth + Strip.Padding.Vertical + 4);
		}
		internal void Build(Control dockControl) {
			bool menu = false;
			foreach (LinkPersistInfo l in linksPersistInfo) if (l.Item is BarSubItem) menu = true;
			Strip = menu ? new MenuStrip() : new ToolStrip();
			Strip.Text = Text;
			Strip.GripStyle = ToolStripGripStyle.Hidden;
			Strip.CanOverflow = (Options & BarOptionFlags.MultiLine) == 0;
			if (appearance.Options.UseBackColor) Strip.BackColor = appearance.BackColor;
			bool vertical = DockStyle == BarDockStyle.Left || DockStyle == BarDockStyle.Right;
			if (vertical) Strip.LayoutStyle = ToolStripLayoutStyle.VerticalStackWithOverflow;
			else if (!Strip.CanOverflow) Strip.LayoutStyle = ToolStripLayoutStyle.Flow;
			BarManager.AddLinks(Strip.Items, linksPersistInfo, menu);
			FitStrip();
			Strip.Dock = vertical ? System.Windows.Forms.DockStyle.Fill : System.Windows.Forms.DockStyle.Top;
			dockControl.Controls.Add(Strip);
			dockControl.Controls.SetChildIndex(Strip, 0);
		}
	}

	public class Bars : CollectionBase {
		private readonly BarManager manager;
		internal Bars(BarManager manager) { this.manager = manager; }
		public Bar this[int index] { get { return (Bar)List[index]; } }
		public void AddRange(Bar[] bars) { foreach (Bar b in bars) List.Add(b); }
		protected override void OnInsertComplete(int index, object value) { ((Bar)value).Manager = manager; }
	}

	public class BarItems : CollectionBase {
		private readonly BarManager manager;
		internal BarItems(BarManager manager) { this.manager = manager; }
		public BarItem this[int index] { get { return (BarItem)List[index]; } }
		public bool Contains(BarItem item) { return List.Contains(item); }
		public void Add(BarItem item) { List.Add(item); }
		public void AddRange(BarItem[] items) { foreach (BarItem i in items) List.Add(i); }
		protected override void OnInsertComplete(int index, object value) { ((BarItem)value).Manager = manager; }
	}

	public class BarDockControls : CollectionBase {
		public BarDockControl this[int index] { get { return (BarDockControl)List[index]; } }
		public void Add(BarDockControl control) { List.Add(control); }
	}

	/// <summary>The strip along one edge of the form that holds the bars docked there.</summary>
	public class BarDockControl : Panel {
		public BarDockControl() { AutoSize = true; AutoSizeMode = AutoSizeMode.GrowAndShrink; }
		internal BarDockStyle DockStyle;
		internal void SetDock(BarDockStyle style) {
			DockStyle = style;
			Dock = style == BarDockStyle.Top ? System.Windows.Forms.DockStyle.Top : style == BarDockStyle.Bottom ? System.Windows.Forms.DockStyle.Bottom
				: style == BarDockStyle.Left ? System.Windows.Forms.DockStyle.Left : System.Windows.Forms.DockStyle.Right;
		}
	}

	public class BarAndDockingController : Component, ISupportInitialize {
		private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
		public string PaintStyleName = "";
		public BarAndDockingController() { }
		public BarAndDockingController(IContainer container) { if (container != null) container.Add(this); }
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>Holds the bars and items of a form; EndInit puts the bars into the dock controls (taken as top, bottom, left, right in the order added).</summary>
	public class BarManager : Component, ISupportInitialize {
		private static readonly BarDockStyle[] DockOrder = { BarDockStyle.Top, BarDockStyle.Bottom, BarDockStyle.Left, BarDockStyle.Right };
		private readonly Bars bars;
		private readonly BarItems items;
		private readonly BarDockControls dockControls = new BarDockControls();
		public Control Form;
		public object Images, LargeImages;
		public Bar MainMenu;
		public int MaxItemId;
		public BarAndDockingController Controller;
		public bool AllowCustomization = true, AllowMoveBarOnToolbar = true, AllowShowToolbarsPopup = true;
		public event ItemClickEventHandler ItemClick;

		public BarManager() { bars = new Bars(this); items = new BarItems(this); }
		public Bars Bars { get { return bars; } }
		public BarItems Items { get { return items; } }
		public BarDockControls DockControls { get { return dockControls; } }

		internal void RaiseItemClick(ItemClickEventArgs e) { if (ItemClick != null) ItemClick(this, e); }

		internal static void AddLinks(ToolStripItemCollection target, LinksInfo links, bool inMenu) {
			foreach (LinkPersistInfo l in links) {
				if (l.BeginGroup && target.Count > 0) target.Add(new ToolStripSeparator());
				target.Add(l.Item.CreateShown(inMenu));
			}
		}

		private void Build() {
			for (int i = 0; i < dockControls.Count && i < DockOrder.Length; i++) {
				dockControls[i].SetDock(DockOrder[i]);
				dockControls[i].Controls.Clear();
			}
			foreach (BarItem item in items) item.ForgetShown();
			List<Bar> ordered = new List<Bar>();
			foreach (Bar b in bars) ordered.Add(b);
			ordered.Sort(delegate(Bar a, Bar b) { return a.DockRow != b.DockRow ? a.DockRow.CompareTo(b.DockRow) : a.DockCol.CompareTo(b.DockCol); });
			foreach (Bar b in ordered) {
				BarDockControl dock = null;
				foreach (BarDockControl d in dockControls) if (d.DockStyle == b.DockStyle) dock = d;
				if (dock != null) b.Build(dock);
			}
		}
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { Build(); }
	}
}
