// Stands in for the DevExpress library (XtraEditors): panels, buttons, user controls, list boxes,
// the pop-up edit and the repository items, on plain Windows Forms.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.LookAndFeel;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Popup;
using ItemCheckEventHandler = DevExpress.XtraEditors.Controls.ItemCheckEventHandler;
using ItemCheckEventArgs = DevExpress.XtraEditors.Controls.ItemCheckEventArgs;

namespace DevExpress.XtraEditors.Controls {
	public enum BorderStyles { Default, NoBorder, Simple }
	public enum ButtonPredefines { Combo }
	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

	public class EditorButton {
		private readonly ButtonPredefines kind;
		public EditorButton(ButtonPredefines kind) { this.kind = kind; }
		public ButtonPredefines Kind { get { return kind; } }
	}

	public class EditorButtonCollection : CollectionBase {
		public EditorButton this[int index] { get { return (EditorButton)List[index]; } }
		public void AddRange(EditorButton[] buttons) { foreach (EditorButton b in buttons) List.Add(b); }
	}

	public class CheckedListBoxItem {
		private object value;
		private CheckState checkState;
		public CheckedListBoxItem(object value) : this(value, CheckState.Unchecked) { }
		public CheckedListBoxItem(object value, CheckState checkState) { this.value = value; this.checkState = checkState; }
		public object Value { get { return value; } set { this.value = value; } }
		public CheckState CheckState { get { return checkState; } set { checkState = value; } }
		public override string ToString() { return value == null ? "" : value.ToString(); }
	}

	/// <summary>The items of a checked list; when a list owns it, the list shows what it holds.</summary>
	public class CheckedListBoxItemCollection : CollectionBase {
		internal ListBox Owner;
		public CheckedListBoxItem this[int index] { get { return (CheckedListBoxItem)List[index]; } }
		public int Add(CheckedListBoxItem item) { return List.Add(item); }
		protected override void OnInsertComplete(int index, object value) { if (Owner != null) Owner.Items.Insert(index, value); }
		protected override void OnRemoveComplete(int index, object value) { if (Owner != null) Owner.Items.RemoveAt(index); }
		protected override void OnClearComplete() { if (Owner != null) Owner.Items.Clear(); }
	}

	public class ItemCheckEventArgs : EventArgs {
		private readonly int index;
		private readonly CheckState state;
		public ItemCheckEventArgs(int index, CheckState state) { this.index = index; this.state = state; }
		public int Index { get { return index; } }
		public CheckState State { get { return state; } }
	}
	public delegate void ItemCheckEventHandler(object sender, ItemCheckEventArgs e);

	/// <summary>The items of a ListBoxControl, kept in the list box it shows them in.</summary>
	public class ListBoxItemCollection : IEnumerable {
		private readonly ListBox owner;
		public event ListChangedEventHandler ListChanged;
		internal ListBoxItemCollection(ListBox owner) { this.owner = owner; }
		public int Count { get { return owner.Items.Count; } }
		public object this[int index] { get { return owner.Items[index]; } set { owner.Items[index] = value; Changed(ListChangedType.ItemChanged, index); } }
		public int Add(object item) { int i = owner.Items.Add(item); Changed(ListChangedType.ItemAdded, i); return i; }
		public void AddRange(object[] items) { owner.Items.AddRange(items); Changed(ListChangedType.Reset, -1); }
		public void Insert(int index, object item) { owner.Items.Insert(index, item); Changed(ListChangedType.ItemAdded, index); }
		public void Remove(object item) { owner.Items.Remove(item); Changed(ListChangedType.Reset, -1); }
		public void Clear() { owner.Items.Clear(); Changed(ListChangedType.Reset, -1); }
		public IEnumerator GetEnumerator() { return owner.Items.GetEnumerator(); }
		private void Changed(ListChangedType type, int index) { if (ListChanged != null) ListChanged(this, new ListChangedEventArgs(type, index)); }
	}
}

namespace DevExpress.XtraEditors {
	/// <summary>A panel whose background and border follow its Appearance and BorderStyle.</summary>
	public class PanelControl : Panel, ISupportInitialize {
		private readonly AppearanceObject appearance = new AppearanceObject();
		private BorderStyles borderStyle = BorderStyles.Default;
		public PanelControl() {
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
			appearance.Changed += delegate { Invalidate(); };
		}
		public AppearanceObject Appearance { get { return appearance; } }
		public new BorderStyles BorderStyle {
			get { return borderStyle; }
			set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
		}
		protected override void OnPaintBackground(PaintEventArgs e) {
			base.OnPaintBackground(e);
			appearance.FillBackground(e.Graphics, ClientRectangle, BackColor);
		}
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>A user control whose background follows its Appearance.</summary>
	public class XtraUserControl : UserControl {
		private readonly AppearanceObject appearance = new AppearanceObject();
		public XtraUserControl() { appearance.Changed += delegate { Invalidate(); }; }
		public AppearanceObject Appearance { get { return appearance; } }
		protected override void OnPaintBackground(PaintEventArgs e) {
			base.OnPaintBackground(e);
			appearance.FillBackground(e.Graphics, ClientRectangle, BackColor);
		}
	}

	/// <summary>A push button with a tool tip shown through a ToolTipController.</summary>
	public class SimpleButton : Button {
		private static readonly ToolTipController defaultController = new ToolTipController();
		private string toolTip = "";
		private ToolTipController controller;
		public SimpleButton() { TextImageRelation = TextImageRelation.ImageBeforeText; }
		public string ToolTip { get { return toolTip; } set { toolTip = value ?? ""; UpdateToolTip(); } }
		public ToolTipController ToolTipController { get { return controller; } set { controller = value; UpdateToolTip(); } }
		private void UpdateToolTip() { (controller ?? defaultController).SetToolTip(this, toolTip); }
	}

	public class ListBoxDrawItemEventArgs : EventArgs {
		private readonly Graphics graphics;
		private readonly Rectangle bounds;
		private readonly int index;
		private readonly DrawItemState state;
		private readonly object item;
		public ListBoxDrawItemEventArgs(Graphics graphics, Rectangle bounds, int index, object item, DrawItemState state) {
			this.graphics = graphics; this.bounds = bounds; this.index = index; this.item = item; this.state = state;
		}
		public Graphics Graphics { get { return graphics; } }
		public Rectangle Bounds { get { return bounds; } }
		public int Index { get { return index; } }
		public object Item { get { return item; } }
		public DrawItemState State { get { return state; } }
		public bool Handled { get; set; }
	}
	public delegate void ListBoxDrawItemEventHandler(object sender, ListBoxDrawItemEventArgs e);

	/// <summary>An owner-drawn list box: DrawItem handlers draw the items; what they leave is drawn plainly.</summary>
	public class BaseListBoxControl : ListBox, ISupportInitialize {
		private readonly UserLookAndFeel lookAndFeel = new UserLookAndFeel();
		private readonly SelectedIndexCollection selectedIndices;
		public new event ListBoxDrawItemEventHandler DrawItem;

		public BaseListBoxControl() {
			DrawMode = DrawMode.OwnerDrawVariable;
			IntegralHeight = false;
			selectedIndices = new SelectedIndexCollection(this);
		}
		public UserLookAndFeel LookAndFeel { get { return lookAndFeel; } }
		public int ItemCount { get { return base.Items.Count; } }
		public new SelectedIndexCollection SelectedIndices { get { return selectedIndices; } }
		/// <summary>Without a data source, the selected item itself.</summary>
		public new object SelectedValue {
			get { return DataSource == null ? SelectedItem : base.SelectedValue; }
			set { if (DataSource == null) SelectedItem = value; else base.SelectedValue = value; }
		}

		protected override void OnMeasureItem(MeasureItemEventArgs e) {
			e.ItemHeight = ItemHeight;
			base.OnMeasureItem(e);
		}
		protected override void OnDrawItem(DrawItemEventArgs e) {
			if (e.Index < 0 || e.Index >= base.Items.Count) { e.DrawBackground(); return; }
			ListBoxDrawItemEventArgs args = new ListBoxDrawItemEventArgs(e.Graphics, e.Bounds, e.Index, base.Items[e.Index], e.State);
			if (DrawItem != null) DrawItem(this, args);
			if (!args.Handled) DrawItemDefault(e);
		}
		protected virtual void DrawItemDefault(DrawItemEventArgs e) {
			e.DrawBackground();
			TextRenderer.DrawText(e.Graphics, GetItemText(base.Items[e.Index]), Font, e.Bounds, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			e.DrawFocusRectangle();
		}
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }

		public class SelectedIndexCollection : IEnumerable {
			private readonly ListBox owner;
			internal SelectedIndexCollection(ListBox owner) { this.owner = owner; }
			public int Count { get { return owner.SelectedIndices.Count; } }
			public int this[int index] { get { return owner.SelectedIndices[index]; } }
			public bool Contains(int index) { return owner.SelectedIndices.Contains(index); }
			public IEnumerator GetEnumerator() { return owner.SelectedIndices.GetEnumerator(); }
		}
	}

	public class ListBoxControl : BaseListBoxControl {
		private readonly ListBoxItemCollection items;
		public ListBoxControl() { items = new ListBoxItemCollection(this); }
		public new ListBoxItemCollection Items { get { return items; } }
	}

	/// <summary>A list of check boxes; a click on the box (or Space) toggles the item and raises ItemCheck.</summary>
	public class CheckedListBoxControl : BaseListBoxControl {
		private readonly CheckedListBoxItemCollection items = new CheckedListBoxItemCollection();
		public event ItemCheckEventHandler ItemCheck;
		public CheckedListBoxControl() { items.Owner = this; }
		public new CheckedListBoxItemCollection Items { get { return items; } }

		protected override void DrawItemDefault(DrawItemEventArgs e) {
			e.DrawBackground();
			CheckedListBoxItem item = items[e.Index];
			Rectangle box = new Rectangle(e.Bounds.X + 2, e.Bounds.Y + (e.Bounds.Height - 13) / 2, 13, 13);
			ButtonState state = item.CheckState == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal;
			if (item.CheckState == CheckState.Indeterminate) ControlPaint.DrawMixedCheckBox(e.Graphics, box, ButtonState.Checked);
			else ControlPaint.DrawCheckBox(e.Graphics, box, state | ButtonState.Flat);
			Rectangle text = new Rectangle(box.Right + 4, e.Bounds.Y, e.Bounds.Width - box.Right - 4, e.Bounds.Height);
			TextRenderer.DrawText(e.Graphics, item.ToString(), Font, text, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
		}
		protected override void OnMouseClick(MouseEventArgs e) {
			base.OnMouseClick(e);
			int i = IndexFromPoint(e.Location);
			if (i >= 0 && e.X < 20) Toggle(i);
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			if (e.KeyCode == Keys.Space && SelectedIndex >= 0) Toggle(SelectedIndex);
		}
		private void Toggle(int index) {
			CheckedListBoxItem item = items[index];
			item.CheckState = item.CheckState == CheckState.Checked ? CheckState.Unchecked : CheckState.Checked;
			Invalidate(GetItemRectangle(index));
			if (ItemCheck != null) ItemCheck(this, new ItemCheckEventArgs(index, item.CheckState));
		}
	}

	/// <summary>A box showing EditValue as text, with a button that opens the pop-up form the subclass creates.</summary>
	public class PopupBaseEdit : Control {
		private object editValue;
		private PopupBaseForm popupForm;

		public PopupBaseEdit() {
			SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
			Size = new Size(120, 20);
		}
		public object EditValue {
			get { return editValue; }
			set { editValue = value; Text = value == null ? "" : value.ToString(); Invalidate(); }
		}
		public PopupBaseForm PopupForm { get { return popupForm; } }
		protected virtual PopupBaseForm CreatePopupForm() { return new PopupBaseForm(this); }

		public void ShowPopup() {
			if (popupForm != null) return;
			popupForm = CreatePopupForm();
			Size size = popupForm.CalcFormSize();
			popupForm.Size = new Size(Math.Max(size.Width, Width), size.Height);
			popupForm.Location = PointToScreen(new Point(0, Height));
			popupForm.Deactivate += delegate { ClosePopup(); };
			popupForm.Show(FindForm());
		}
		public void ClosePopup() {
			PopupBaseForm form = popupForm;
			if (form == null) return;
			popupForm = null;
			EditValue = form.ResultValue;
			form.Dispose();
		}
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			Focus();
			if (popupForm == null) ShowPopup(); else ClosePopup();
		}
		protected override void OnPaint(PaintEventArgs e) {
			Rectangle r = ClientRectangle;
			e.Graphics.FillRectangle(SystemBrushes.Window, r);
			ControlPaint.DrawBorder3D(e.Graphics, r, Border3DStyle.SunkenOuter);
			Rectangle button = new Rectangle(r.Right - 18, r.Top + 1, 17, r.Height - 2);
			ControlPaint.DrawComboButton(e.Graphics, button, popupForm != null ? ButtonState.Pushed : ButtonState.Normal);
			Rectangle text = new Rectangle(r.X + 3, r.Y, button.Left - r.X - 3, r.Height);
			TextRenderer.DrawText(e.Graphics, Text, Font, text, ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
		}
	}
}

namespace DevExpress.XtraEditors.Popup {
	/// <summary>The borderless form a PopupBaseEdit drops down; it closes when it loses focus.</summary>
	public class PopupBaseForm : Form {
		private readonly PopupBaseEdit ownerEdit;
		public PopupBaseForm(PopupBaseEdit ownerEdit) {
			this.ownerEdit = ownerEdit;
			FormBorderStyle = FormBorderStyle.None;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
		}
		public PopupBaseEdit OwnerEdit { get { return ownerEdit; } }
		public virtual Size CalcFormSize() { return new Size(ownerEdit.Width, 150); }
		public virtual object ResultValue { get { return ownerEdit.EditValue; } }
	}

	public class PopupBaseSizeableForm : PopupBaseForm {
		private readonly DevExpress.XtraEditors.ViewInfo.PopupBaseSizeableFormViewInfo viewInfo = new DevExpress.XtraEditors.ViewInfo.PopupBaseSizeableFormViewInfo();
		public PopupBaseSizeableForm(PopupBaseEdit ownerEdit) : base(ownerEdit) { FormBorderStyle = FormBorderStyle.SizableToolWindow; ControlBox = false; Text = ""; }
		public bool AllowSizing {
			get { return FormBorderStyle != FormBorderStyle.None; }
			set { FormBorderStyle = value ? FormBorderStyle.SizableToolWindow : FormBorderStyle.None; }
		}
		public DevExpress.XtraEditors.ViewInfo.PopupBaseSizeableFormViewInfo ViewInfo { get { return viewInfo; } }
	}
}

namespace DevExpress.XtraEditors.ViewInfo {
	public class PopupBaseSizeableFormViewInfo {
		public bool ShowSizeBar = true;
	}
}

namespace DevExpress.XtraEditors.Repository {
	/// <summary>Settings of an in-place editor that grid and tree-list cells use.</summary>
	public class RepositoryItem : Component, ISupportInitialize {
		public string Name = "";
		public bool AutoHeight = true;
		public event EventHandler EditValueChanged;
		internal void RaiseEditValueChanged(object sender) { if (EditValueChanged != null) EditValueChanged(sender, EventArgs.Empty); }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}

	/// <summary>A check box in a cell: the cell value is compared with ValueChecked, ValueUnchecked and ValueGrayed.</summary>
	public class RepositoryItemCheckEdit : RepositoryItem {
		public bool AllowGrayed;
		public object ValueChecked = true;
		public object ValueUnchecked = false;
		public object ValueGrayed = null;
		private readonly FormatInfo displayFormat = new FormatInfo();
		public FormatInfo DisplayFormat { get { return displayFormat; } }

		internal CheckState GetState(object value) {
			if (Equals(value, ValueChecked) || (value != null && ValueChecked != null && value.ToString() == ValueChecked.ToString())) return CheckState.Checked;
			if (Equals(value, ValueUnchecked) || (value != null && ValueUnchecked != null && value.ToString() == ValueUnchecked.ToString())) return CheckState.Unchecked;
			return AllowGrayed ? CheckState.Indeterminate : CheckState.Unchecked;
		}
		internal object NextValue(object value) { return GetState(value) == CheckState.Checked ? ValueUnchecked : ValueChecked; }
		internal void Draw(Graphics g, Rectangle cell, object value) {
			Rectangle box = new Rectangle(cell.X + (cell.Width - 13) / 2, cell.Y + (cell.Height - 13) / 2, 13, 13);
			CheckState state = GetState(value);
			if (state == CheckState.Indeterminate) ControlPaint.DrawMixedCheckBox(g, box, ButtonState.Checked | ButtonState.Flat);
			else ControlPaint.DrawCheckBox(g, box, (state == CheckState.Checked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
		}
	}

	public class ComboBoxItemCollection : CollectionBase {
		public object this[int index] { get { return List[index]; } }
		public int Add(object item) { return List.Add(item); }
	}

	/// <summary>A drop-down list in a cell, choosing one of Items.</summary>
	public class RepositoryItemComboBox : RepositoryItem {
		private readonly ComboBoxItemCollection items = new ComboBoxItemCollection();
		private readonly EditorButtonCollection buttons = new EditorButtonCollection();
		public TextEditStyles TextEditStyle = TextEditStyles.Standard;
		public ComboBoxItemCollection Items { get { return items; } }
		public EditorButtonCollection Buttons { get { return buttons; } }
	}

	public class RepositoryItemCollection : CollectionBase {
		public RepositoryItem this[int index] { get { return (RepositoryItem)List[index]; } }
		public void AddRange(RepositoryItem[] items) { foreach (RepositoryItem i in items) List.Add(i); }
	}
}
