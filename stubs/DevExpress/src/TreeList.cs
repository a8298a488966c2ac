// Stands in for the DevExpress library (XtraTreeList): a tree of nodes shown under columns, drawn
// with plain Windows Forms, with sorting, the focused node, display values from an event, custom
// drawing of cells and in-place check-box and drop-down editors.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;

namespace DevExpress.XtraTreeList.Columns {
	public class TreeListOptionsColumn {
		public bool AllowEdit = true, AllowMove = true, AllowMoveToCustomizationForm = true, ReadOnly, ShowInCustomizationForm = true;
	}

	public class TreeListColumn : Component {
		internal TreeList TreeList;
		private string caption = "";
		private int visibleIndex = -1, width = 75;
		private SortOrder sortOrder = SortOrder.None;
		private readonly TreeListOptionsColumn optionsColumn = new TreeListOptionsColumn();
		public string Name = "";
		public string FieldName = "";
		public RepositoryItem ColumnEdit;

		public string Caption { get { return caption; } set { caption = value ?? ""; Changed(); } }
		public int Width { get { return width; } set { width = Math.Max(1, value); Changed(); } }
		public int VisibleIndex { get { return visibleIndex; } set { visibleIndex = value < 0 ? -1 : value; Changed(); } }
		public bool Visible { get { return visibleIndex >= 0; } set { if (value != Visible) VisibleIndex = value ? 1000 : -1; } }
		public int AbsoluteIndex { get { return TreeList == null ? -1 : TreeList.Columns.IndexOf(this); } }
		public TreeListOptionsColumn OptionsColumn { get { return optionsColumn; } }
		/// <summary>Sorting by this column; the tree sorts by its columns in the order their sorting was set.</summary>
		public SortOrder SortOrder {
			get { return sortOrder; }
			set { sortOrder = value; if (TreeList != null) TreeList.OnSortChanged(this); }
		}
		private void Changed() { if (TreeList != null) TreeList.Invalidate(); }
	}

	public class TreeListColumnCollection : CollectionBase {
		private readonly TreeList treeList;
		internal TreeListColumnCollection(TreeList treeList) { this.treeList = treeList; }
		public TreeListColumn this[int index] { get { return (TreeListColumn)List[index]; } }
		public TreeListColumn this[string fieldName] { get { foreach (TreeListColumn c in List) if (c.FieldName == fieldName) return c; return null; } }
		public int IndexOf(TreeListColumn column) { return List.IndexOf(column); }
		public void AddRange(TreeListColumn[] columns) { foreach (TreeListColumn c in columns) List.Add(c); }
		protected override void OnInsertComplete(int index, object value) { ((TreeListColumn)value).TreeList = treeList; treeList.Invalidate(); }
		protected override void OnRemoveComplete(int index, object value) { ((TreeListColumn)value).TreeList = null; treeList.Invalidate(); }
	}
}

namespace DevExpress.XtraTreeList.Nodes {
	/// <summary>A row of the tree: one value per column, child nodes and a tag.</summary>
	public class TreeListNode {
		private readonly TreeList treeList;
		private readonly TreeListNodes nodes;
		private readonly TreeListNode parentNode;
		private readonly ArrayList values = new ArrayList();
		private readonly int id;
		private bool expanded;
		public object Tag;

		internal TreeListNode(TreeList treeList, TreeListNode parentNode, int id) {
			this.treeList = treeList; this.parentNode = parentNode; this.id = id;
			nodes = new TreeListNodes(treeList, this);
		}
		public TreeList TreeList { get { return treeList; } }
		public TreeListNodes Nodes { get { return nodes; } }
		public TreeListNode ParentNode { get { return parentNode; } }
		public int Id { get { return id; } }
		public int Level { get { return parentNode == null ? 0 : parentNode.Level + 1; } }
		public bool HasChildren { get { return nodes.Count > 0; } }
		public bool Expanded { get { return expanded; } set { expanded = value; treeList.OnNodesChanged(); } }

		/// <summary>The value in a column, named by the column, its index or its field name.</summary>
		public object GetValue(object columnID) {
			int i = treeList.ColumnIndex(columnID);
			return i >= 0 && i < values.Count ? values[i] : null;
		}
		public void SetValue(object columnID, object value) {
			int i = treeList.ColumnIndex(columnID);
			if (i < 0) return;
			while (values.Count <= i) values.Add(null);
			values[i] = value;
			treeList.Invalidate();
		}
		public string GetDisplayText(object columnID) {
			int i = treeList.ColumnIndex(columnID);
			object v = i >= 0 ? treeList.GetNodeDisplayValueCore(this, treeList.Columns[i]) : null;
			return v == null ? "" : v.ToString();
		}
	}

	public class TreeListNodes : IEnumerable {
		private readonly TreeList treeList;
		private readonly TreeListNode parentNode;
		internal readonly List<TreeListNode> List = new List<TreeListNode>();
		internal TreeListNodes(TreeList treeList, TreeListNode parentNode) { this.treeList = treeList; this.parentNode = parentNode; }
		public int Count { get { return List.Count; } }
		public TreeListNode this[int index] { get { return List[index]; } }
		public TreeListNode FirstNode { get { return List.Count > 0 ? List[0] : null; } }
		public TreeListNode LastNode { get { return List.Count > 0 ? List[List.Count - 1] : null; } }
		public TreeListNode ParentNode { get { return parentNode; } }
		public int IndexOf(TreeListNode node) { return List.IndexOf(node); }
		public void Clear() { List.Clear(); treeList.OnNodesCleared(); }
		public IEnumerator GetEnumerator() { return List.GetEnumerator(); }
	}
}

namespace DevExpress.XtraTreeList {
	public enum LineStyle { None, Percent50, Solid }
	public enum ShowButtonModeEnum { ShowAlways, ShowForFocusedRow, ShowForFocusedCell, ShowOnlyInEditor }

	public class GetNodeDisplayValueEventArgs : EventArgs {
		private readonly TreeListColumn column;
		private readonly TreeListNode node;
		public GetNodeDisplayValueEventArgs(TreeListColumn column, TreeListNode node, object value) { this.column = column; this.node = node; Value = value; }
		public TreeListColumn Column { get { return column; } }
		public TreeListNode Node { get { return node; } }
		public object Value { get; set; }
	}
	public delegate void GetNodeDisplayValueEventHandler(object sender, GetNodeDisplayValueEventArgs e);

	public class CustomDrawNodeCellEventArgs : EventArgs {
		private readonly GraphicsCache cache;
		private readonly Rectangle bounds;
		private readonly TreeListNode node;
		private readonly TreeListColumn column;
		private readonly AppearanceObject appearance = new AppearanceObject();
		private readonly bool focused;
		public CustomDrawNodeCellEventArgs(GraphicsCache cache, Rectangle bounds, TreeListNode node, TreeListColumn column, object cellValue, string cellText, bool focused) {
			this.cache = cache; this.bounds = bounds; this.node = node; this.column = column; CellText = cellText; this.focused = focused;
		}
		public GraphicsCache Cache { get { return cache; } }
		public Graphics Graphics { get { return cache.Graphics; } }
		public Rectangle Bounds { get { return bounds; } }
		public TreeListNode Node { get { return node; } }
		public TreeListColumn Column { get { return column; } }
		public string CellText { get; set; }
		public AppearanceObject Appearance { get { return appearance; } }
		public bool Focused { get { return focused; } }
		public bool Handled { get; set; }
	}
	public delegate void CustomDrawNodeCellEventHandler(object sender, CustomDrawNodeCellEventArgs e);

	public class FocusedNodeChangedEventArgs : EventArgs {
		private readonly TreeListNode node;
		public FocusedNodeChangedEventArgs(TreeListNode oldNode, TreeListNode node) { this.node = node; }
		public TreeListNode Node { get { return node; } }
	}
	public delegate void FocusedNodeChangedEventHandler(object sender, FocusedNodeChangedEventArgs e);

	public class TreeListOptionsMenu { public bool EnableColumnMenu = true; }
	public class TreeListOptionsView { public bool ShowIndicator = true; }

	/// <summary>A tree of nodes under columns; the first shown column holds the tree lines and expand buttons.</summary>
	public class TreeList : Control, ISupportInitialize {
		private const int LevelIndent = 18, IndicatorWidth = 14;
		private readonly TreeListColumnCollection columns;
		private readonly TreeListNodes nodes;
		private readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
		private readonly TreeListOptionsMenu optionsMenu = new TreeListOptionsMenu();
		private readonly TreeListOptionsView optionsView = new TreeListOptionsView();
		private readonly List<TreeListColumn> sortedColumns = new List<TreeListColumn>();
		private readonly List<TreeListNode> shown = new List<TreeListNode>();
		private readonly VScrollBar vScroll = new VScrollBar();
		private TreeListNode focusedNode;
		private int rowHeight = -1, lockUpdate, lockSort, nextId;
		private bool shownDirty = true;
		private ComboBox comboEditor;
		private object editingValue;
		public ShowButtonModeEnum ShowButtonMode = ShowButtonModeEnum.ShowForFocusedCell;
		public LineStyle TreeLineStyle = LineStyle.Percent50;

		public event GetNodeDisplayValueEventHandler GetNodeDisplayValue;
		public event CustomDrawNodeCellEventHandler CustomDrawNodeCell;
		public event FocusedNodeChangedEventHandler FocusedNodeChanged;

		public TreeList() {
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserPaint, true);
			BackColor = SystemColors.Window;
			columns = new TreeListColumnCollection(this);
			nodes = new TreeListNodes(this, null);
			vScroll.Dock = DockStyle.Right;
			vScroll.Visible = false;
			vScroll.ValueChanged += delegate { CloseEditor(); Invalidate(); };
			Controls.Add(vScroll);
		}

		public TreeListColumnCollection Columns { get { return columns; } }
		public TreeListNodes Nodes { get { return nodes; } }
		public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
		public TreeListOptionsMenu OptionsMenu { get { return optionsMenu; } }
		public TreeListOptionsView OptionsView { get { return optionsView; } }
		public int RowHeight { get { return rowHeight; } set { rowHeight = value; OnNodesChanged(); } }
		/// <summary>The value in the cell editor that is open (or was last open).</summary>
		public object EditingValue { get { return editingValue; } }

		public TreeListNode FocusedNode {
			get { return focusedNode; }
			set {
				if (value == focusedNode) return;
				CloseEditor();
				TreeListNode old = focusedNode;
				focusedNode = value;
				for (TreeListNode p = value == null ? null : value.ParentNode; p != null; p = p.ParentNode) if (!p.Expanded) p.Expanded = true;
				MakeVisible(value);
				Invalidate();
				if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, value));
			}
		}
		public int TopVisibleNodeIndex {
			get { return vScroll.Visible ? vScroll.Value : 0; }
			set { UpdateScroll(); if (vScroll.Visible) vScroll.Value = Math.Max(0, Math.Min(value, vScroll.Maximum - vScroll.LargeChange + 1)); }
		}

		public TreeListNode AppendNode(object nodeData, TreeListNode parentNode) {
			TreeListNode node = new TreeListNode(this, parentNode, nextId++);
			object[] values = nodeData as object[];
			if (values != null) for (int i = 0; i < values.Length; i++) node.SetValue(i, values[i]);
			(parentNode == null ? nodes : parentNode.Nodes).List.Add(node);
			OnNodesChanged();
			return node;
		}
		public void BeginUnboundLoad() { lockUpdate++; }
		public void EndUnboundLoad() { lockUpdate--; OnNodesChanged(); }
		public void BeginSort() { lockSort++; }
		public void EndSort() { lockSort--; Sort(); }
		public void ClearSorting() {
			foreach (TreeListColumn c in columns) c.SortOrder = SortOrder.None;
			sortedColumns.Clear();
		}

		internal void OnSortChanged(TreeListColumn column) {
			sortedColumns.Remove(column);
			if (column.SortOrder != SortOrder.None) sortedColumns.Add(column);
			Sort();
		}
		private void Sort() {
			if (lockSort > 0 || sortedColumns.Count == 0) { OnNodesChanged(); return; }
			SortNodes(nodes);
			OnNodesChanged();
		}
		private void SortNodes(TreeListNodes list) {
			List<TreeListNode> before = new List<TreeListNode>(list.List);
			list.List.Sort(delegate(TreeListNode a, TreeListNode b) {
				foreach (TreeListColumn c in sortedColumns) {
					int r = Compare(a.GetValue(c), b.GetValue(c));
					if (r != 0) return c.SortOrder == SortOrder.Descending ? -r : r;
				}
				return before.IndexOf(a).CompareTo(before.IndexOf(b));
			});
			foreach (TreeListNode n in list.List) SortNodes(n.Nodes);
		}
		private static int Compare(object a, object b) {
			if (a == null) return b == null ? 0 : -1;
			if (b == null) return 1;
			if (a is IComparable && a.GetType() == b.GetType()) return ((IComparable)a).CompareTo(b);
			return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
		}

		internal int ColumnIndex(object columnID) {
			if (columnID is TreeListColumn) return columns.IndexOf((TreeListColumn)columnID);
			if (columnID is int) return (int)columnID;
			if (columnID is string) { TreeListColumn c = columns[(string)columnID]; return c == null ? -1 : columns.IndexOf(c); }
			return -1;
		}
		internal object GetNodeDisplayValueCore(TreeListNode node, TreeListColumn column) {
			GetNodeDisplayValueEventArgs e = new GetNodeDisplayValueEventArgs(column, node, node.GetValue(column));
			if (GetNodeDisplayValue != null) GetNodeDisplayValue(this, e);
			return e.Value;
		}
		internal void OnNodesCleared() {
			CloseEditor();
			if (focusedNode != null) { TreeListNode old = focusedNode; focusedNode = null; if (FocusedNodeChanged != null) FocusedNodeChanged(this, new FocusedNodeChangedEventArgs(old, null)); }
			OnNodesChanged();
		}
		internal void OnNodesChanged() {
			shownDirty = true;
			if (lockUpdate == 0) { UpdateScroll(); Invalidate(); }
		}

		// --- layout ---
		private int ItemHeight { get { return rowHeight > 0 ? rowHeight : Font.Height + 6; } }
		private int HeaderHeight { get { return Font.Height + 8; } }
		private int LeftOfRows { get { return optionsView.ShowIndicator ? IndicatorWidth : 0; } }
		private int RowsRight { get { return ClientSize.Width - (vScroll.Visible ? vScroll.Width : 0); } }
		private int PageRows { get { return Math.Max(1, (ClientSize.Height - HeaderHeight) / ItemHeight); } }

		private List<TreeListNode> Shown() {
			if (shownDirty) { shown.Clear(); AddShown(nodes); shownDirty = false; }
			return shown;
		}
		private void AddShown(TreeListNodes list) {
			foreach (TreeListNode n in list) { shown.Add(n); if (n.Expanded) AddShown(n.Nodes); }
		}
		private void UpdateScroll() {
			int count = Shown().Count;
			bool need = count > PageRows;
			vScroll.Visible = need;
			if (need) {
				vScroll.Maximum = count - 1;
				vScroll.LargeChange = PageRows;
				if (vScroll.Value > count - PageRows) vScroll.Value = count - PageRows;
			} else vScroll.Value = 0;
		}
		private void MakeVisible(TreeListNode node) {
			int i = Shown().IndexOf(node);
			UpdateScroll();
			if (i < 0 || !vScroll.Visible) return;
			if (i < vScroll.Value) vScroll.Value = i;
			else if (i >= vScroll.Value + PageRows) vScroll.Value = Math.Min(vScroll.Maximum - vScroll.LargeChange + 1, i - PageRows + 1);
		}
		private List<TreeListColumn> ShownColumns() {
			List<TreeListColumn> list = new List<TreeListColumn>();
			foreach (TreeListColumn c in columns) if (c.Visible) list.Add(c);
			list.Sort(delegate(TreeListColumn a, TreeListColumn b) { return a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex) : columns.IndexOf(a).CompareTo(columns.IndexOf(b)); });
			return list;
		}
		/// <summary>Column widths scaled to fill the width, the last column taking the rest.</summary>
		private int[] ColumnWidths(List<TreeListColumn> list) {
			int[] widths = new int[list.Count];
			int total = 0, available = RowsRight - LeftOfRows, used = 0;
			for (int i = 0; i < list.Count; i++) total += list[i].Width;
			for (int i = 0; i < list.Count; i++) { widths[i] = Math.Max(1, total == 0 ? 0 : list[i].Width * available / total); used += widths[i]; }
			if (list.Count > 0) widths[list.Count - 1] += available - used;
			return widths;
		}
		private Rectangle CellBounds(int row, int columnIndex, List<TreeListColumn> list, int[] widths) {
			int x = LeftOfRows;
			for (int i = 0; i < columnIndex; i++) x += widths[i];
			return new Rectangle(x, HeaderHeight + (row - TopVisibleNodeIndex) * ItemHeight, widths[columnIndex], ItemHeight);
		}
		private static Rectangle ButtonBounds(Rectangle firstCell, TreeListNode node) {
			return new Rectangle(firstCell.X + node.Level * LevelIndent + 4, firstCell.Y + (firstCell.Height - 9) / 2, 9, 9);
		}

		// --- painting ---
		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			Graphics g = e.Graphics;
			List<TreeListNode> rows = Shown();
			List<TreeListColumn> list = ShownColumns();
			int[] widths = ColumnWidths(list);
			g.FillRectangle(SystemBrushes.Control, 0, 0, RowsRight, HeaderHeight);
			for (int c = 0, x = LeftOfRows; c < list.Count; x += widths[c], c++) {
				Rectangle cell = new Rectangle(x, 0, widths[c], HeaderHeight);
				ControlPaint.DrawBorder3D(g, cell, Border3DStyle.RaisedInner);
				TextRenderer.DrawText(g, list[c].Caption, Font, Rectangle.Inflate(cell, -4, 0), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			}
			GraphicsCache cache = new GraphicsCache(g);
			for (int r = TopVisibleNodeIndex; r < rows.Count && r <= TopVisibleNodeIndex + PageRows; r++) {
				TreeListNode node = rows[r];
				bool focused = node == focusedNode;
				for (int c = 0; c < list.Count; c++) PaintCell(g, cache, node, list[c], CellBounds(r, c, list, widths), c == 0, focused);
				if (optionsView.ShowIndicator) {
					Rectangle ind = new Rectangle(0, HeaderHeight + (r - TopVisibleNodeIndex) * ItemHeight, IndicatorWidth, ItemHeight);
					g.FillRectangle(SystemBrushes.Control, ind);
					if (focused) TextRenderer.DrawText(g, "\u25b6", Font, ind, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
				}
			}
		}

		private void PaintCell(Graphics g, GraphicsCache cache, TreeListNode node, TreeListColumn column, Rectangle cell, bool treeColumn, bool focused) {
			Rectangle content = cell;
			if (treeColumn) {
				int indent = node.Level * LevelIndent + LevelIndent;
				g.FillRectangle(SystemBrushes.Window, new Rectangle(cell.X, cell.Y, indent, cell.Height));
				PaintTreeLines(g, cell, node);
				content = new Rectangle(cell.X + indent, cell.Y, Math.Max(0, cell.Width - indent), cell.Height);
			}
			object value = GetNodeDisplayValueCore(node, column);
			bool highlight = focused && column.ColumnEdit == null;
			CustomDrawNodeCellEventArgs e = new CustomDrawNodeCellEventArgs(cache, content, node, column, value, value == null ? "" : value.ToString(), focused);
			if (CustomDrawNodeCell != null) CustomDrawNodeCell(this, e);
			if (e.Handled) return;
			e.Appearance.FillBackground(g, content, highlight ? SystemColors.Highlight : SystemColors.Window);
			RepositoryItemCheckEdit check = column.ColumnEdit as RepositoryItemCheckEdit;
			if (check != null) { check.Draw(g, content, value); return; }
			Rectangle text = Rectangle.Inflate(content, -3, 0);
			if (column.ColumnEdit is RepositoryItemComboBox && (ShowButtonMode == ShowButtonModeEnum.ShowAlways || focused)) {
				Rectangle button = new Rectangle(content.Right - 17, content.Y + 1, 16, content.Height - 2);
				ControlPaint.DrawComboButton(g, button, ButtonState.Normal);
				text.Width -= 17;
			}
			TextRenderer.DrawText(g, e.CellText, Font, text, e.Appearance.GetForeColor(highlight ? SystemColors.HighlightText : SystemColors.WindowText), TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
		}

		private void PaintTreeLines(Graphics g, Rectangle cell, TreeListNode node) {
			Rectangle button = ButtonBounds(cell, node);
			if (TreeLineStyle != LineStyle.None) {
				using (Pen pen = new Pen(SystemColors.ControlDark)) {
					if (TreeLineStyle == LineStyle.Percent50) pen.DashStyle = DashStyle.Dot;
					int midX = button.X + 4, midY = button.Y + 4;
					TreeListNodes siblings = node.ParentNode == null ? nodes : node.ParentNode.Nodes;
					bool last = siblings.LastNode == node;
					g.DrawLine(pen, midX, node.ParentNode == null && siblings.FirstNode == node ? midY : cell.Top, midX, last ? midY : cell.Bottom);
					g.DrawLine(pen, midX, midY, midX + LevelIndent / 2, midY);
					for (TreeListNode p = node.ParentNode; p != null; p = p.ParentNode) {
						TreeListNodes ps = p.ParentNode == null ? nodes : p.ParentNode.Nodes;
						int px = cell.X + p.Level * LevelIndent + 8;
						if (ps.LastNode != p) g.DrawLine(pen, px, cell.Top, px, cell.Bottom);
					}
				}
			}
			if (!node.HasChildren) return;
			g.FillRectangle(SystemBrushes.Window, button);
			g.DrawRectangle(SystemPens.ControlDark, button);
			g.DrawLine(SystemPens.ControlText, button.X + 2, button.Y + 4, button.Right - 2, button.Y + 4);
			if (!node.Expanded) g.DrawLine(SystemPens.ControlText, button.X + 4, button.Y + 2, button.X + 4, button.Bottom - 2);
		}

		// --- mouse, keys and editors ---
		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			Focus();
			if (e.Button != MouseButtons.Left || e.Y < HeaderHeight) return;
			int r = TopVisibleNodeIndex + (e.Y - HeaderHeight) / ItemHeight;
			List<TreeListNode> rows = Shown();
			if (r >= rows.Count) return;
			TreeListNode node = rows[r];
			List<TreeListColumn> list = ShownColumns();
			int[] widths = ColumnWidths(list);
			for (int c = 0; c < list.Count; c++) {
				Rectangle cell = CellBounds(r, c, list, widths);
				if (!cell.Contains(e.Location)) continue;
				if (c == 0 && node.HasChildren && Rectangle.Inflate(ButtonBounds(cell, node), 3, 3).Contains(e.Location)) {
					node.Expanded = !node.Expanded;
					return;
				}
				FocusedNode = node;
				TreeListColumn column = list[c];
				if (!column.OptionsColumn.AllowEdit || column.OptionsColumn.ReadOnly) return;
				if (column.ColumnEdit is RepositoryItemCheckEdit) {
					RepositoryItemCheckEdit check = (RepositoryItemCheckEdit)column.ColumnEdit;
					Post(node, column, check.NextValue(GetNodeDisplayValueCore(node, column)), check);
				} else if (column.ColumnEdit is RepositoryItemComboBox) {
					ShowComboEditor(node, column, (RepositoryItemComboBox)column.ColumnEdit, CellBounds(r, c, list, widths));
				}
				return;
			}
		}
		protected override void OnMouseWheel(MouseEventArgs e) { base.OnMouseWheel(e); TopVisibleNodeIndex -= Math.Sign(e.Delta) * 3; }
		protected override bool IsInputKey(Keys keyData) {
			switch (keyData & Keys.KeyCode) { case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: return true; }
			return base.IsInputKey(keyData);
		}
		protected override void OnKeyDown(KeyEventArgs e) {
			base.OnKeyDown(e);
			List<TreeListNode> rows = Shown();
			int i = rows.IndexOf(focusedNode);
			switch (e.KeyCode) {
				case Keys.Up: if (i > 0) FocusedNode = rows[i - 1]; break;
				case Keys.Down: if (i + 1 < rows.Count) FocusedNode = rows[i + 1]; break;
				case Keys.Left: if (focusedNode != null) { if (focusedNode.Expanded) focusedNode.Expanded = false; else if (focusedNode.ParentNode != null) FocusedNode = focusedNode.ParentNode; } break;
				case Keys.Right: if (focusedNode != null && focusedNode.HasChildren) focusedNode.Expanded = true; break;
			}
		}
		protected override void OnResize(EventArgs e) { base.OnResize(e); CloseEditor(); UpdateScroll(); }

		/// <summary>Tells the editor's listeners of the new value, then stores it in the node unless they did.</summary>
		private void Post(TreeListNode node, TreeListColumn column, object value, RepositoryItem item) {
			object before = node.GetValue(column);
			editingValue = value;
			item.RaiseEditValueChanged(this);
			if (Equals(node.GetValue(column), before)) node.SetValue(column, value);
		}
		private void ShowComboEditor(TreeListNode node, TreeListColumn column, RepositoryItemComboBox item, Rectangle bounds) {
			CloseEditor();
			ComboBox combo = new ComboBox();
			combo.DropDownStyle = ComboBoxStyle.DropDownList;
			foreach (object o in item.Items) combo.Items.Add(o);
			combo.Bounds = bounds;
			combo.SelectedItem = node.GetValue(column);
			combo.SelectedIndexChanged += delegate {
				if (comboEditor == combo && combo.SelectedItem != null) Post(node, column, combo.SelectedItem, item);
			};
			combo.LostFocus += delegate { if (comboEditor == combo) CloseEditor(); };
			comboEditor = combo;
			Controls.Add(combo);
			combo.Focus();
			combo.DroppedDown = true;
		}
		private void CloseEditor() {
			if (comboEditor == null) return;
			ComboBox combo = comboEditor;
			comboEditor = null;
			Controls.Remove(combo);
			combo.Dispose();
		}

		void ISupportInitialize.BeginInit() { lockUpdate++; }
		void ISupportInitialize.EndInit() { lockUpdate--; OnNodesChanged(); }
	}
}
