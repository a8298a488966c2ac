// Stands in for the DevExpress library (XtraGrid): the grid control and its grid view, drawn with
// plain Windows Forms: column headers, rows, sorting, grouping with group rows that expand and
// collapse, unbound columns, the focused row, hit info, check-box cells and custom draw events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid {
	public class ControlNavigator {
		public string Name = "";
	}

	public class ViewRepositoryCollection : CollectionBase {
		public BaseView this[int index] { get { return (BaseView)List[index]; } }
		public void AddRange(BaseView[] views) { foreach (BaseView v in views) List.Add(v); }
	}

	/// <summary>The control that shows its MainView; paint, keys and mouse go to that view.</summary>
	public class GridControl : Control, ISupportInitialize {
		public const int InvalidRowHandle = int.MinValue;
		private object dataSource;
		private BaseView mainView;
		private readonly ViewRepositoryCollection viewCollection = new ViewRepositoryCollection();
		private readonly RepositoryItemCollection repositoryItems = new RepositoryItemCollection();
		private readonly ControlNavigator embeddedNavigator = new ControlNavigator();
		internal readonly VScrollBar VScroll = new VScrollBar();

		public GridControl() {
			SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.Selectable | ControlStyles.UserPaint, true);
			BackColor = SystemColors.Window;
			VScroll.Dock = DockStyle.Right;
			VScroll.Visible = false;
			VScroll.ValueChanged += delegate { Invalidate(); };
			Controls.Add(VScroll);
		}
		public object DataSource {
			get { return dataSource; }
			set { dataSource = value; if (mainView != null) mainView.OnDataSourceChanged(); }
		}
		public BaseView MainView {
			get { return mainView; }
			set { mainView = value; if (value != null) { value.SetGridControl(this); value.OnDataSourceChanged(); } }
		}
		public ViewRepositoryCollection ViewCollection { get { return viewCollection; } }
		public RepositoryItemCollection RepositoryItems { get { return repositoryItems; } }
		public ControlNavigator EmbeddedNavigator { get { return embeddedNavigator; } }

		protected override void OnPaint(PaintEventArgs e) { base.OnPaint(e); if (mainView != null) mainView.Paint(e.Graphics); }
		protected override void OnMouseDown(MouseEventArgs e) { base.OnMouseDown(e); Focus(); if (mainView != null) mainView.OnMouse(e, 0); }
		protected override void OnMouseUp(MouseEventArgs e) { base.OnMouseUp(e); if (mainView != null) mainView.OnMouse(e, 1); }
		protected override void OnMouseMove(MouseEventArgs e) { base.OnMouseMove(e); if (mainView != null) mainView.OnMouse(e, 2); }
		protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); if (mainView != null) mainView.RaiseDoubleClick(); }
		protected override void OnMouseWheel(MouseEventArgs e) {
			base.OnMouseWheel(e);
			if (VScroll.Visible) VScroll.Value = Math.Max(VScroll.Minimum, Math.Min(VScroll.Maximum - VScroll.LargeChange + 1, VScroll.Value - Math.Sign(e.Delta) * 3));
		}
		protected override void OnKeyDown(KeyEventArgs e) { base.OnKeyDown(e); if (mainView != null) mainView.OnKeyDown(e); }
		protected override void OnKeyPress(KeyPressEventArgs e) { base.OnKeyPress(e); if (mainView != null) mainView.RaiseKeyPress(e); }
		protected override bool IsInputKey(Keys keyData) {
			switch (keyData & Keys.KeyCode) {
				case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.PageUp: case Keys.PageDown: case Keys.Home: case Keys.End: return true;
			}
			return base.IsInputKey(keyData);
		}
		protected override void OnResize(EventArgs e) { base.OnResize(e); if (mainView != null) mainView.UpdateScroll(); }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { }
	}
}

namespace DevExpress.XtraGrid.Views.Base {
	/// <summary>A view of a GridControl's data; the grid passes it its paint, keys and mouse.</summary>
	public abstract class BaseView : Component, ISupportInitialize {
		private GridControl gridControl;
		public string Name = "";
		public event KeyEventHandler KeyDown;
		public event KeyPressEventHandler KeyPress;
		public event MouseEventHandler MouseDown, MouseUp, MouseMove;
		public event EventHandler DoubleClick;

		public GridControl GridControl { get { return gridControl; } set { if (value != null) value.MainView = this; else gridControl = null; } }
		internal void SetGridControl(GridControl grid) { gridControl = grid; }
		public object DataSource { get { return gridControl == null ? null : gridControl.DataSource; } }
		public void Invalidate() { if (gridControl != null) gridControl.Invalidate(); }

		internal abstract void OnDataSourceChanged();
		internal abstract void Paint(Graphics g);
		internal abstract void UpdateScroll();
		internal abstract void HandleMouse(MouseEventArgs e, int kind);
		internal abstract void HandleKey(KeyEventArgs e);

		internal void OnMouse(MouseEventArgs e, int kind) {
			MouseEventHandler h = kind == 0 ? MouseDown : kind == 1 ? MouseUp : MouseMove;
			if (h != null) h(this, e);
			HandleMouse(e, kind);
		}
		internal void OnKeyDown(KeyEventArgs e) {
			if (KeyDown != null) KeyDown(this, e);
			if (!e.Handled) HandleKey(e);
		}
		internal void RaiseKeyPress(KeyPressEventArgs e) { if (KeyPress != null) KeyPress(this, e); }
		internal void RaiseDoubleClick() { if (DoubleClick != null) DoubleClick(this, EventArgs.Empty); }
		void ISupportInitialize.BeginInit() { }
		void ISupportInitialize.EndInit() { OnDataSourceChanged(); }
	}
}

namespace DevExpress.XtraGrid.Views.Grid {
	public class GridViewAppearances {
		private readonly AppearanceObject groupPanel = new AppearanceObject(), groupRow = new AppearanceObject();
		public AppearanceObject GroupPanel { get { return groupPanel; } }
		public AppearanceObject GroupRow { get { return groupRow; } }
	}
	public class GridOptionsBehavior { public bool AutoExpandAllGroups, Editable = true; }
	public class GridOptionsCustomization { public bool AllowFilter = true, AllowGroup = true, AllowSort = true; }
	public class GridOptionsFilter { public bool AllowColumnMRUFilterList = true, AllowMRUFilterList = true; }
	public class GridOptionsMenu { public bool EnableColumnMenu = true; }
	public class GridOptionsSelection { public bool EnableAppearanceFocusedCell = true, EnableAppearanceFocusedRow = true; }
	public class GridOptionsView {
		public bool ColumnAutoWidth = true, ShowColumnHeaders = true, ShowDetailButtons = true, ShowFilterPanel = true,
			ShowGroupPanel = true, ShowHorzLines = true, ShowIndicator = true, ShowVertLines = true;
	}

	/// <summary>
	/// Rows of the data source under columns. Data row handles are the rows' indexes in the data
	/// source; group rows have handles -1, -2, ... Rows are ordered by the SortInfo entries, the
	/// first GroupCount of which group them.
	/// </summary>
	public class GridView : BaseView {
		private const int LevelIndent = 18, IndicatorWidth = 14, GroupPanelHeight = 26;
		private sealed class GroupRow {
			public int Handle, Level;
			public object Value;
			public bool Expanded;
			public string Key;
			public readonly List<int> DataRows = new List<int>();
			public readonly List<GroupRow> Children = new List<GroupRow>();
		}
		private sealed class ShownRow {
			public int Handle, Top, Height;
			public GroupRow Group;
		}

		private readonly GridColumnCollection columns;
		private readonly GridColumnSortInfoCollection sortInfo;
		private readonly GridViewAppearances appearance = new GridViewAppearances();
		private readonly GridOptionsBehavior optionsBehavior = new GridOptionsBehavior();
		private readonly GridOptionsCustomization optionsCustomization = new GridOptionsCustomization();
		private readonly GridOptionsFilter optionsFilter = new GridOptionsFilter();
		private readonly GridOptionsMenu optionsMenu = new GridOptionsMenu();
		private readonly GridOptionsSelection optionsSelection = new GridOptionsSelection();
		private readonly GridOptionsView optionsView = new GridOptionsView();
		private GridViewInfo fViewInfo;
		private int groupCount, rowHeight = -1, focusedRowHandle = GridControl.InvalidRowHandle, dataCount;
		private string groupFormat = "{0}: {1}";
		private IList list;
		private readonly Dictionary<Type, PropertyDescriptorCollection> properties = new Dictionary<Type, PropertyDescriptorCollection>();
		private readonly List<GroupRow> rootGroups = new List<GroupRow>();
		private readonly Dictionary<int, GroupRow> groupsByHandle = new Dictionary<int, GroupRow>();
		private readonly List<int> orderedRows = new List<int>();
		private readonly Dictionary<string, bool> expandedKeys = new Dictionary<string, bool>();
		private readonly List<ShownRow> shownRows = new List<ShownRow>();
		private bool dirty = true;

		public event CustomColumnDataEventHandler CustomUnboundColumnData;
		public event RowObjectCustomDrawEventHandler CustomDrawGroupRow;
		public event RowCellCustomDrawEventHandler CustomDrawCell;
		public event FocusedRowChangedEventHandler FocusedRowChanged;
		public event GroupLevelStyleEventHandler GroupLevelStyle;
		public event RowHeightEventHandler CalcRowHeight;
		public event RowAllowEventHandler GroupRowCollapsing;

		public GridView() {
			columns = new GridColumnCollection(this);
			sortInfo = new GridColumnSortInfoCollection(this);
			fViewInfo = new GridViewInfo(this);
		}

		public GridColumnCollection Columns { get { return columns; } }
		public GridColumnSortInfoCollection SortInfo { get { return sortInfo; } }
		public GridViewAppearances Appearance { get { return appearance; } }
		public GridOptionsBehavior OptionsBehavior { get { return optionsBehavior; } }
		public GridOptionsCustomization OptionsCustomization { get { return optionsCustomization; } }
		public GridOptionsFilter OptionsFilter { get { return optionsFilter; } }
		public GridOptionsMenu OptionsMenu { get { return optionsMenu; } }
		public GridOptionsSelection OptionsSelection { get { return optionsSelection; } }
		public GridOptionsView OptionsView { get { return optionsView; } }
		public int GroupCount { get { return groupCount; } set { groupCount = Math.Max(0, value); OnColumnChanged(true); } }
		public string GroupFormat { get { return groupFormat; } set { groupFormat = value ?? ""; Invalidate(); } }
		public int RowHeight { get { return rowHeight; } set { rowHeight = value; OnColumnChanged(false); } }
		/// <summary>The number of data rows.</summary>
		public int RowCount { get { Refresh(); return dataCount; } }

		public int FocusedRowHandle {
			get { return focusedRowHandle; }
			set {
				Refresh();
				if (!IsValidRowHandle(value) || value == focusedRowHandle) return;
				int prev = focusedRowHandle;
				focusedRowHandle = value;
				ExpandParents(value);
				MakeVisible(value);
				Invalidate();
				if (FocusedRowChanged != null) FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, value));
			}
		}

		// --- rows and values ---
		public bool IsGroupRow(int rowHandle) { return rowHandle < 0 && rowHandle != GridControl.InvalidRowHandle; }
		public bool IsValidRowHandle(int rowHandle) {
			Refresh();
			return (rowHandle >= 0 && rowHandle < dataCount) || groupsByHandle.ContainsKey(rowHandle);
		}
		public object GetRow(int rowHandle) {
			Refresh();
			return rowHandle >= 0 && rowHandle < dataCount ? list[rowHandle] : null;
		}
		public int GetDataSourceRowIndex(int rowHandle) { return rowHandle >= 0 && rowHandle < dataCount ? rowHandle : GridControl.InvalidRowHandle; }
		public object GetGroupRowValue(int rowHandle) {
			GroupRow g = FindGroup(rowHandle);
			return g == null ? null : g.Value;
		}
		public string GetGroupRowDisplayText(int rowHandle) {
			GroupRow g = FindGroup(rowHandle);
			if (g == null) return "";
			GridColumn column = sortInfo[g.Level].Column;
			return string.Format(groupFormat.Replace("[#image]", ""), column.Caption, GetDisplayText(column, g.Value), "").Trim();
		}
		public bool GetRowExpanded(int rowHandle) {
			GroupRow g = FindGroup(rowHandle);
			return g != null && g.Expanded;
		}
		public object GetRowCellValue(int rowHandle, GridColumn column) {
			Refresh();
			if (rowHandle < 0 || rowHandle >= dataCount || column == null) return null;
			object value = null;
			PropertyDescriptor p = GetProperty(rowHandle, column);
			if (p != null) value = p.GetValue(list[rowHandle]);
			if (column.UnboundType != UnboundColumnType.Bound && CustomUnboundColumnData != null) {
				CustomColumnDataEventArgs e = new CustomColumnDataEventArgs(column, rowHandle, value, true);
				CustomUnboundColumnData(this, e);
				value = e.Value;
			}
			return value;
		}
		public void SetRowCellValue(int rowHandle, GridColumn column, object value) {
			if (rowHandle < 0 || rowHandle >= dataCount) return;
			PropertyDescriptor p = GetProperty(rowHandle, column);
			if (p != null && !p.IsReadOnly) p.SetValue(list[rowHandle], value);
			else if (column.UnboundType != UnboundColumnType.Bound && CustomUnboundColumnData != null)
				CustomUnboundColumnData(this, new CustomColumnDataEventArgs(column, rowHandle, value, false));
			Invalidate();
		}

		public void InvalidateRow(int rowHandle) { Invalidate(); }
		public void InvalidateRows() { Invalidate(); }

		// --- grouping and sorting ---
		public void ClearGrouping() {
			for (int i = Math.Min(groupCount, sortInfo.Count) - 1; i >= 0; i--) sortInfo.RemoveAt(i);
			groupCount = 0;
			OnColumnChanged(true);
		}
		public void ExpandAllGroups() { Refresh(); foreach (GroupRow g in groupsByHandle.Values) SetExpanded(g, true); Changed(); }
		public void ExpandGroupRow(int rowHandle, bool recursive) { SetGroupExpanded(rowHandle, true, recursive); }
		public void CollapseGroupRow(int rowHandle, bool recursive) { SetGroupExpanded(rowHandle, false, recursive); }
		public void ExpandGroupRow(int rowHandle) { SetGroupExpanded(rowHandle, true, false); }
		public void CollapseGroupRow(int rowHandle) { SetGroupExpanded(rowHandle, false, false); }

		private void SetGroupExpanded(int rowHandle, bool expand, bool recursive) {
			GroupRow g = FindGroup(rowHandle);
			if (g == null) return;
			if (!expand && g.Expanded && GroupRowCollapsing != null) {
				RowAllowEventArgs e = new RowAllowEventArgs(rowHandle, true);
				GroupRowCollapsing(this, e);
				if (!e.Allow) return;
			}
			SetExpanded(g, expand);
			if (recursive) foreach (GroupRow c in g.Children) SetGroupExpanded(c.Handle, expand, true);
			if (!expand && focusedRowHandle >= 0 && g.DataRows.Contains(focusedRowHandle)) FocusedRowHandle = rowHandle;
			Changed();
		}
		private void SetExpanded(GroupRow g, bool expand) { g.Expanded = expand; expandedKeys[g.Key] = expand; }

		internal int GetGroupIndex(GridColumn column) { int i = sortInfo.IndexOf(column); return i >= 0 && i < groupCount ? i : -1; }
		internal int GetSortIndex(GridColumn column) { int i = sortInfo.IndexOf(column); return i >= groupCount ? i - groupCount : -1; }
		internal ColumnSortOrder GetSortOrder(GridColumn column) { int i = sortInfo.IndexOf(column); return i < 0 ? ColumnSortOrder.None : sortInfo[i].order; }
		internal void SetGroupIndex(GridColumn column, int index) {
			ColumnSortOrder order = RemoveSort(column);
			if (index < 0) { OnColumnChanged(true); return; }
			sortInfo.Insert(Math.Min(index, groupCount), new GridColumnSortInfo(column, order == ColumnSortOrder.None ? ColumnSortOrder.Ascending : order));
			groupCount++;
			OnColumnChanged(true);
		}
		internal void SetSortIndex(GridColumn column, int index) {
			if (GetGroupIndex(column) >= 0) return;
			ColumnSortOrder order = RemoveSort(column);
			if (index >= 0) sortInfo.Insert(Math.Min(groupCount + index, sortInfo.Count), new GridColumnSortInfo(column, order == ColumnSortOrder.None ? ColumnSortOrder.Ascending : order));
			OnColumnChanged(true);
		}
		internal void SetSortOrder(GridColumn column, ColumnSortOrder order) {
			int i = sortInfo.IndexOf(column);
			if (order == ColumnSortOrder.None) { if (i >= groupCount) sortInfo.RemoveAt(i); }
			else if (i >= 0) sortInfo[i].order = order;
			else sortInfo.Insert(sortInfo.Count, new GridColumnSortInfo(column, order));
			OnColumnChanged(true);
		}
		private ColumnSortOrder RemoveSort(GridColumn column) {
			int i = sortInfo.IndexOf(column);
			if (i < 0) return ColumnSortOrder.None;
			ColumnSortOrder order = sortInfo[i].order;
			if (i < groupCount) groupCount--;
			sortInfo.RemoveAt(i);
			return order;
		}

		internal int VisibleColumnCount { get { int n = 0; foreach (GridColumn c in columns) if (c.Visible) n++; return n; } }
		internal void OnColumnVisibleIndexChanged(GridColumn column) { OnColumnChanged(false); }
		internal void OnColumnChanged(bool data) { if (data) dirty = true; Changed(); }
		internal override void OnDataSourceChanged() { dirty = true; Changed(); }
		private void Changed() { if (GridControl != null) { UpdateScroll(); GridControl.Invalidate(); } }

		// --- building the rows ---
		private void Refresh() {
			if (!dirty) return;
			dirty = false;
			object source = DataSource;
			if (source is IListSource) source = ((IListSource)source).GetList();
			IList newList = source as IList;
			if (newList != list) {
				if (list is IBindingList) ((IBindingList)list).ListChanged -= OnListChanged;
				list = newList;
				if (list is IBindingList) ((IBindingList)list).ListChanged += OnListChanged;
			}
			dataCount = list == null ? 0 : list.Count;
			int groups = Math.Min(groupCount, sortInfo.Count);
			int[] rows = new int[dataCount];
			object[][] keys = new object[dataCount][];
			for (int r = 0; r < dataCount; r++) {
				rows[r] = r;
				keys[r] = new object[sortInfo.Count];
				for (int s = 0; s < sortInfo.Count; s++) keys[r][s] = GetRowCellValue(r, sortInfo[s].Column);
			}
			Array.Sort(rows, delegate(int a, int b) {
				for (int s = 0; s < sortInfo.Count; s++) {
					int c = CompareValues(keys[a][s], keys[b][s]);
					if (c != 0) return sortInfo[s].order == ColumnSortOrder.Descending ? -c : c;
				}
				return a.CompareTo(b);
			});
			orderedRows.Clear();
			orderedRows.AddRange(rows);
			rootGroups.Clear();
			groupsByHandle.Clear();
			GroupRow[] open = new GroupRow[groups];
			int nextHandle = -1;
			foreach (int r in rows) {
				for (int level = 0; level < groups; level++) {
					if (open[level] == null || CompareValues(open[level].Value, keys[r][level]) != 0) {
						GroupRow g = new GroupRow();
						g.Handle = nextHandle--;
						g.Level = level;
						g.Value = keys[r][level];
						g.Key = (level == 0 ? "" : open[level - 1].Key + "\u0001") + Convert.ToString(g.Value);
						bool expanded;
						g.Expanded = expandedKeys.TryGetValue(g.Key, out expanded) ? expanded : optionsBehavior.AutoExpandAllGroups;
						if (level == 0) rootGroups.Add(g); else open[level - 1].Children.Add(g);
						groupsByHandle[g.Handle] = g;
						open[level] = g;
						for (int deeper = level + 1; deeper < groups; deeper++) open[deeper] = null;
					}
					open[level].DataRows.Add(r);
				}
			}
			if (!IsValidRowHandle(focusedRowHandle)) {
				int prev = focusedRowHandle;
				focusedRowHandle = rootGroups.Count > 0 ? rootGroups[0].Handle : dataCount > 0 ? orderedRows[0] : GridControl.InvalidRowHandle;
				if (focusedRowHandle != prev && focusedRowHandle != GridControl.InvalidRowHandle && FocusedRowChanged != null)
					FocusedRowChanged(this, new FocusedRowChangedEventArgs(prev, focusedRowHandle));
			}
		}
		private void OnListChanged(object sender, ListChangedEventArgs e) { dirty = true; Changed(); }

		private static int CompareValues(object a, object b) {
			if (a == null || a is DBNull) return b == null || b is DBNull ? 0 : -1;
			if (b == null || b is DBNull) return 1;
			if (a is IComparable && a.GetType() == b.GetType()) return ((IComparable)a).CompareTo(b);
			return string.Compare(a.ToString(), b.ToString(), StringComparison.CurrentCulture);
		}
		private PropertyDescriptor GetProperty(int rowHandle, GridColumn column) {
			object row = list[rowHandle];
			if (row == null || column.FieldName.Length == 0) return null;
			PropertyDescriptorCollection props;
			if (row is ICustomTypeDescriptor) props = TypeDescriptor.GetProperties(row);
			else if (!properties.TryGetValue(row.GetType(), out props)) properties[row.GetType()] = props = TypeDescriptor.GetProperties(row.GetType());
			return props.Find(column.FieldName, false);
		}
		private GroupRow FindGroup(int rowHandle) {
			Refresh();
			GroupRow g;
			return groupsByHandle.TryGetValue(rowHandle, out g) ? g : null;
		}
		private void ExpandParents(int rowHandle) {
			foreach (GroupRow g in groupsByHandle.Values)
				if (!g.Expanded && (g.DataRows.Contains(rowHandle) || ContainsGroup(g, rowHandle))) SetExpanded(g, true);
		}
		private static bool ContainsGroup(GroupRow g, int handle) {
			foreach (GroupRow c in g.Children) if (c.Handle == handle || ContainsGroup(c, handle)) return true;
			return false;
		}

		// --- layout ---
		private int DefaultRowHeight { get { return rowHeight > 0 ? rowHeight : GridControl.Font.Height + 6; } }
		private int HeaderHeight { get { return optionsView.ShowColumnHeaders ? GridControl.Font.Height + 8 : 0; } }
		private int TopOfRows { get { return (optionsView.ShowGroupPanel ? GroupPanelHeight : 0) + HeaderHeight; } }
		private int LeftOfRows { get { return optionsView.ShowIndicator ? IndicatorWidth : 0; } }
		private int GroupLevels { get { return Math.Min(groupCount, sortInfo.Count); } }

		private void BuildShownRows() {
			Refresh();
			shownRows.Clear();
			int top = 0;
			if (GroupLevels == 0) foreach (int r in orderedRows) top = AddShown(r, null, top);
			else foreach (GroupRow g in rootGroups) top = AddGroup(g, top);
		}
		private int AddGroup(GroupRow g, int top) {
			top = AddShown(g.Handle, g, top);
			if (!g.Expanded) return top;
			if (g.Level == GroupLevels - 1) foreach (int r in g.DataRows) top = AddShown(r, null, top);
			else foreach (GroupRow c in g.Children) top = AddGroup(c, top);
			return top;
		}
		private int AddShown(int handle, GroupRow g, int top) {
			ShownRow s = new ShownRow();
			s.Handle = handle; s.Group = g; s.Top = top; s.Height = DefaultRowHeight;
			if (g == null && CalcRowHeight != null) {
				RowHeightEventArgs e = new RowHeightEventArgs(handle, s.Height);
				CalcRowHeight(this, e);
				s.Height = Math.Max(1, e.RowHeight);
			}
			shownRows.Add(s);
			return top + s.Height;
		}

		private List<GridColumn> ShownColumns() {
			List<GridColumn> shown = new List<GridColumn>();
			foreach (GridColumn c in columns) if (c.Visible && GetGroupIndex(c) < 0) shown.Add(c);
			shown.Sort(delegate(GridColumn a, GridColumn b) { return a.VisibleIndex != b.VisibleIndex ? a.VisibleIndex.CompareTo(b.VisibleIndex) : columns.IndexOf(a).CompareTo(columns.IndexOf(b)); });
			return shown;
		}
		/// <summary>Left edges and widths of the shown columns, from the data rows' left edge.</summary>
		private int[] ColumnWidths(List<GridColumn> shown, int available) {
			int[] widths = new int[shown.Count];
			int total = 0, fixedTotal = 0;
			for (int i = 0; i < shown.Count; i++) { widths[i] = shown[i].Width; total += widths[i]; if (shown[i].OptionsColumn.FixedWidth) fixedTotal += widths[i]; }
			if (optionsView.ColumnAutoWidth && total - fixedTotal > 0 && available > fixedTotal) {
				double scale = (double)(available - fixedTotal) / (total - fixedTotal);
				int used = 0, last = -1;
				for (int i = 0; i < shown.Count; i++) if (!shown[i].OptionsColumn.FixedWidth) { widths[i] = Math.Max(1, (int)(widths[i] * scale)); last = i; }
				foreach (int w in widths) used += w;
				if (last >= 0) widths[last] += available - used;
			}
			return widths;
		}
		private int RowsViewHeight { get { return Math.Max(0, GridControl.ClientSize.Height - TopOfRows); } }
		private int ScrollOffset { get { return GridControl.VScroll.Visible ? GridControl.VScroll.Value : 0; } }
		private int RowsRight { get { return GridControl.ClientSize.Width - (GridControl.VScroll.Visible ? GridControl.VScroll.Width : 0); } }

		internal override void UpdateScroll() {
			GridControl grid = GridControl;
			if (grid == null) return;
			BuildShownRows();
			int total = shownRows.Count == 0 ? 0 : shownRows[shownRows.Count - 1].Top + shownRows[shownRows.Count - 1].Height;
			bool need = total > RowsViewHeight;
			grid.VScroll.Visible = need;
			if (need) {
				grid.VScroll.Minimum = 0;
				grid.VScroll.Maximum = total;
				grid.VScroll.LargeChange = Math.Max(1, RowsViewHeight);
				grid.VScroll.SmallChange = DefaultRowHeight;
				if (grid.VScroll.Value > total - RowsViewHeight + 1) grid.VScroll.Value = Math.Max(0, total - RowsViewHeight + 1);
			}
		}
		private void MakeVisible(int rowHandle) {
			if (GridControl == null) return;
			UpdateScroll();
			foreach (ShownRow s in shownRows) {
				if (s.Handle != rowHandle || !GridControl.VScroll.Visible) continue;
				VScrollBar bar = GridControl.VScroll;
				if (s.Top < bar.Value) bar.Value = s.Top;
				else if (s.Top + s.Height > bar.Value + RowsViewHeight) bar.Value = Math.Min(bar.Maximum, s.Top + s.Height - RowsViewHeight);
			}
		}
		private Rectangle RowBounds(ShownRow s) {
			return new Rectangle(LeftOfRows, TopOfRows + s.Top - ScrollOffset, RowsRight - LeftOfRows, s.Height);
		}

		internal GridCellInfo GetCellInfo(int rowHandle, GridColumn column) {
			if (GridControl == null) return null;
			BuildShownRows();
			foreach (ShownRow s in shownRows) {
				if (s.Handle != rowHandle || s.Group != null) continue;
				Rectangle row = RowBounds(s);
				List<GridColumn> shown = ShownColumns();
				int x = row.X + GroupLevels * LevelIndent;
				int[] widths = ColumnWidths(shown, row.Right - x);
				for (int i = 0; i < shown.Count; x += widths[i], i++) {
					if (shown[i] != column) continue;
					GridCellInfo info = new GridCellInfo();
					info.bounds = new Rectangle(x, row.Y, widths[i], row.Height);
					info.rowHandle = rowHandle;
					info.column = column;
					return info;
				}
			}
			return null;
		}

		public GridHitInfo CalcHitInfo(Point pt) { return CalcHitInfo(pt.X, pt.Y); }
		public GridHitInfo CalcHitInfo(int x, int y) {
			GridHitInfo hit = new GridHitInfo();
			if (GridControl == null) return hit;
			BuildShownRows();
			List<GridColumn> shown = ShownColumns();
			int indent = GroupLevels * LevelIndent;
			if (y >= TopOfRows - HeaderHeight && y < TopOfRows) {
				hit.inColumnHeader = true;
				hit.column = ColumnAt(shown, LeftOfRows + indent, x);
				return hit;
			}
			foreach (ShownRow s in shownRows) {
				Rectangle row = RowBounds(s);
				if (y < row.Top || y >= row.Bottom || y < TopOfRows || x >= RowsRight) continue;
				hit.rowHandle = s.Handle;
				hit.inRow = true;
				if (s.Group != null) hit.inGroupButton = GroupButtonBounds(row, s.Group.Level).Contains(x, y);
				else {
					hit.column = ColumnAt(shown, row.X + indent, x);
					hit.inRowCell = hit.column != null;
				}
				break;
			}
			return hit;
		}
		private GridColumn ColumnAt(List<GridColumn> shown, int left, int x) {
			int[] widths = ColumnWidths(shown, RowsRight - left);
			for (int i = 0; i < shown.Count; left += widths[i], i++)
				if (x >= left && x < left + widths[i]) return shown[i];
			return null;
		}
		private static Rectangle GroupButtonBounds(Rectangle row, int level) {
			return new Rectangle(row.X + level * LevelIndent + 4, row.Y + (row.Height - 9) / 2, 9, 9);
		}

		// --- painting ---
		private string GetDisplayText(GridColumn column, object value) {
			if (value == null || value is DBNull) return "";
			RepositoryItemCheckEdit check = column.ColumnEdit as RepositoryItemCheckEdit;
			return check != null ? check.DisplayFormat.GetDisplayText(value) : value.ToString();
		}

		internal override void Paint(Graphics g) {
			GridControl grid = GridControl;
			BuildShownRows();
			List<GridColumn> shown = ShownColumns();
			int indent = GroupLevels * LevelIndent;
			Font font = grid.Font;
			GraphicsCache cache = new GraphicsCache(g);
			if (optionsView.ShowGroupPanel) {
				Rectangle panel = new Rectangle(0, 0, grid.ClientSize.Width, GroupPanelHeight);
				appearance.GroupPanel.FillBackground(g, panel, SystemColors.ControlDark);
				string text = "";
				for (int i = 0; i < GroupLevels; i++) text += (i > 0 ? " > " : "") + sortInfo[i].Column.Caption;
				TextRenderer.DrawText(g, text.Length > 0 ? text : "Drag a column header here to group by that column", font, Rectangle.Inflate(panel, -6, 0), SystemColors.ControlLightLight, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
			}
			if (optionsView.ShowColumnHeaders) {
				int x = LeftOfRows + indent;
				int[] widths = ColumnWidths(shown, RowsRight - x);
				Rectangle header = new Rectangle(0, TopOfRows - HeaderHeight, RowsRight, HeaderHeight);
				g.FillRectangle(SystemBrushes.Control, header);
				for (int i = 0; i < shown.Count; x += widths[i], i++) {
					Rectangle cell = new Rectangle(x, header.Y, widths[i], header.Height);
					ControlPaint.DrawBorder3D(g, cell, Border3DStyle.RaisedInner);
					string caption = shown[i].Caption;
					ColumnSortOrder order = GetSortOrder(shown[i]);
					if (order != ColumnSortOrder.None) caption += order == ColumnSortOrder.Ascending ? " \u25b2" : " \u25bc";
					TextRenderer.DrawText(g, caption, font, Rectangle.Inflate(cell, -4, 0), SystemColors.ControlText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
				}
			}
			Region clip = g.Clip;
			g.SetClip(new Rectangle(0, TopOfRows, RowsRight, RowsViewHeight));
			foreach (ShownRow s in shownRows) {
				Rectangle row = RowBounds(s);
				if (row.Bottom < TopOfRows || row.Top > grid.ClientSize.Height) continue;
				if (optionsView.ShowIndicator) {
					Rectangle ind = new Rectangle(0, row.Y, IndicatorWidth, row.Height);
					g.FillRectangle(SystemBrushes.Control, ind);
					if (s.Handle == focusedRowHandle) TextRenderer.DrawText(g, "\u25b6", font, ind, SystemColors.ControlText, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
				}
				if (s.Group != null) PaintGroupRow(g, cache, s, row, font);
				else PaintDataRow(g, cache, s, row, shown, indent, font);
			}
			g.Clip = clip;
		}

		private void PaintGroupRow(Graphics g, GraphicsCache cache, ShownRow s, Rectangle row, Font font) {
			Rectangle bounds = new Rectangle(row.X + s.Group.Level * LevelIndent, row.Y, row.Width - s.Group.Level * LevelIndent, row.Height);
			AppearanceObject level = new AppearanceObject();
			level.BackColor = appearance.GroupRow.Options.UseBackColor ? appearance.GroupRow.BackColor : SystemColors.Control;
			if (GroupLevelStyle != null) GroupLevelStyle(this, new GroupLevelStyleEventArgs(s.Group.Level, level));
			for (int i = 0; i < s.Group.Level; i++) appearance.GroupRow.FillBackground(g, new Rectangle(row.X + i * LevelIndent, row.Y, LevelIndent, row.Height), SystemColors.Control);
			GridGroupRowInfo info = new GridGroupRowInfo();
			info.bounds = bounds;
			info.dataBounds = bounds;
			info.buttonBounds = GroupButtonBounds(row, s.Group.Level);
			info.expanded = s.Group.Expanded;
			info.level = s.Group.Level;
			info.rowHandle = s.Handle;
			if (CustomDrawGroupRow != null) {
				RowObjectCustomDrawEventArgs e = new RowObjectCustomDrawEventArgs(cache, s.Handle, info, bounds, appearance.GroupRow);
				CustomDrawGroupRow(this, e);
				if (e.Handled) return;
			}
			level.FillBackground(g, bounds, SystemColors.Control);
			g.FillRectangle(SystemBrushes.Window, info.buttonBounds);
			g.DrawRectangle(SystemPens.ControlDark, info.buttonBounds);
			int mid = info.buttonBounds.Y + 4;
			g.DrawLine(SystemPens.ControlText, info.buttonBounds.X + 2, mid, info.buttonBounds.Right - 2, mid);
			if (!info.expanded) g.DrawLine(SystemPens.ControlText, info.buttonBounds.X + 4, info.buttonBounds.Y + 2, info.buttonBounds.X + 4, info.buttonBounds.Bottom - 2);
			Rectangle text = new Rectangle(info.buttonBounds.Right + 6, row.Y, row.Right - info.buttonBounds.Right - 6, row.Height);
			TextRenderer.DrawText(g, GetGroupRowDisplayText(s.Handle), appearance.GroupRow.GetFont(font), text, appearance.GroupRow.GetForeColor(SystemColors.ControlText), TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
			if (s.Handle == focusedRowHandle && GridControl.Focused) ControlPaint.DrawFocusRectangle(g, bounds);
			if (optionsView.ShowHorzLines) g.DrawLine(SystemPens.ControlDark, bounds.Left, bounds.Bottom - 1, bounds.Right, bounds.Bottom - 1);
		}

		private void PaintDataRow(Graphics g, GraphicsCache cache, ShownRow s, Rectangle row, List<GridColumn> shown, int indent, Font font) {
			bool focused = s.Handle == focusedRowHandle;
			for (int i = 0; i < GroupLevels; i++) appearance.GroupRow.FillBackground(g, new Rectangle(row.X + i * LevelIndent, row.Y, LevelIndent, row.Height), SystemColors.Control);
			Rectangle data = new Rectangle(row.X + indent, row.Y, row.Width - indent, row.Height);
			bool highlight = focused && optionsSelection.EnableAppearanceFocusedRow;
			g.FillRectangle(highlight ? SystemBrushes.Highlight : SystemBrushes.Window, data);
			int x = data.X;
			int[] widths = ColumnWidths(shown, data.Width);
			for (int i = 0; i < shown.Count; x += widths[i], i++) {
				GridColumn column = shown[i];
				Rectangle cell = new Rectangle(x, row.Y, widths[i], row.Height);
				object value = GetRowCellValue(s.Handle, column);
				RowCellCustomDrawEventArgs e = new RowCellCustomDrawEventArgs(cache, s.Handle, column, value, GetDisplayText(column, value), cell, new AppearanceObject());
				if (CustomDrawCell != null) CustomDrawCell(this, e);
				if (!e.Handled) {
					RepositoryItemCheckEdit check = column.ColumnEdit as RepositoryItemCheckEdit;
					if (check != null) check.Draw(g, cell, value);
					else TextRenderer.DrawText(g, e.DisplayText, font, Rectangle.Inflate(cell, -3, 0), highlight ? SystemColors.HighlightText : SystemColors.WindowText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
				}
				if (optionsView.ShowVertLines) g.DrawLine(SystemPens.ControlLight, cell.Right - 1, cell.Top, cell.Right - 1, cell.Bottom);
			}
			if (optionsView.ShowHorzLines) g.DrawLine(SystemPens.ControlLight, data.Left, data.Bottom - 1, data.Right, data.Bottom - 1);
			if (focused && GridControl.Focused && optionsSelection.EnableAppearanceFocusedCell) ControlPaint.DrawFocusRectangle(g, data);
		}

		// --- mouse and keys ---
		internal override void HandleMouse(MouseEventArgs e, int kind) {
			if (kind != 0 || e.Button != MouseButtons.Left) return;
			GridHitInfo hit = CalcHitInfo(e.X, e.Y);
			if (hit.InColumnHeader) {
				if (hit.Column != null && optionsCustomization.AllowSort && hit.Column.OptionsColumn.AllowSort != DefaultBoolean.False) {
					ColumnSortOrder order = GetSortOrder(hit.Column) == ColumnSortOrder.Ascending ? ColumnSortOrder.Descending : ColumnSortOrder.Ascending;
					while (sortInfo.Count > groupCount) sortInfo.RemoveAt(sortInfo.Count - 1);
					SetSortOrder(hit.Column, order);
				}
				return;
			}
			if (!hit.InRow) return;
			if (hit.Column == null || hit.Column.OptionsColumn.AllowFocus) FocusedRowHandle = hit.RowHandle;
			if (hit.InGroupRowButton) {
				if (GetRowExpanded(hit.RowHandle)) CollapseGroupRow(hit.RowHandle, false); else ExpandGroupRow(hit.RowHandle, false);
			} else if (hit.InRowCell && optionsBehavior.Editable && hit.Column.OptionsColumn.AllowEdit && hit.Column.ColumnEdit is RepositoryItemCheckEdit) {
				RepositoryItemCheckEdit check = (RepositoryItemCheckEdit)hit.Column.ColumnEdit;
				SetRowCellValue(hit.RowHandle, hit.Column, check.NextValue(GetRowCellValue(hit.RowHandle, hit.Column)));
				check.RaiseEditValueChanged(this);
			}
		}

		internal override void HandleKey(KeyEventArgs e) {
			BuildShownRows();
			int index = shownRows.FindIndex(delegate(ShownRow s) { return s.Handle == focusedRowHandle; });
			int page = Math.Max(1, RowsViewHeight / DefaultRowHeight);
			int target = index;
			switch (e.KeyCode) {
				case Keys.Up: target = index - 1; break;
				case Keys.Down: target = index + 1; break;
				case Keys.PageUp: target = index - page; break;
				case Keys.PageDown: target = index + page; break;
				case Keys.Home: target = 0; break;
				case Keys.End: target = shownRows.Count - 1; break;
				case Keys.Left: if (IsGroupRow(focusedRowHandle)) CollapseGroupRow(focusedRowHandle, false); return;
				case Keys.Right: if (IsGroupRow(focusedRowHandle)) ExpandGroupRow(focusedRowHandle, false); return;
				default: return;
			}
			if (shownRows.Count == 0) return;
			FocusedRowHandle = shownRows[Math.Max(0, Math.Min(shownRows.Count - 1, target))].Handle;
			e.Handled = true;
		}
	}
}
