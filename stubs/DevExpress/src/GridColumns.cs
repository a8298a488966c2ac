// Stands in for the DevExpress library (XtraGrid): grid columns, their options and sort entries,
// and the event arguments and view-info types of the grid views.
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;

namespace DevExpress.XtraGrid.Columns {
	public class OptionsColumn {
		public bool AllowEdit = true, AllowFocus = true, AllowMove = true, AllowSize = true, FixedWidth, ShowInCustomizationForm = true;
		public DefaultBoolean AllowGroup = DefaultBoolean.Default, AllowSort = DefaultBoolean.Default;
	}

	public class OptionsColumnFilter {
		public bool AllowAutoFilter = true, AllowFilter = true;
	}

	/// <summary>A grid column: the field it shows, its place, width, sorting and grouping.</summary>
	public class GridColumn : Component {
		internal GridView View;
		private string caption = "", fieldName = "";
		private int visibleIndex = -1, width = 75;
		private readonly OptionsColumn optionsColumn = new OptionsColumn();
		private readonly OptionsColumnFilter optionsFilter = new OptionsColumnFilter();
		public string Name = "";
		public RepositoryItem ColumnEdit;
		public UnboundColumnType UnboundType = UnboundColumnType.Bound;

		public string Caption { get { return caption; } set { caption = value ?? ""; Changed(false); } }
		public string FieldName { get { return fieldName; } set { fieldName = value ?? ""; Changed(true); } }
		public int Width { get { return width; } set { width = Math.Max(1, value); Changed(false); } }
		public OptionsColumn OptionsColumn { get { return optionsColumn; } }
		public OptionsColumnFilter OptionsFilter { get { return optionsFilter; } }
		public int AbsoluteIndex { get { return View == null ? -1 : View.Columns.IndexOf(this); } }

		/// <summary>Place among the shown columns; -1 hides the column.</summary>
		public int VisibleIndex {
			get { return visibleIndex; }
			set {
				visibleIndex = value < 0 ? -1 : value;
				if (View != null) View.OnColumnVisibleIndexChanged(this); else Changed(false);
			}
		}
		public bool Visible {
			get { return visibleIndex >= 0; }
			set {
				if (value == Visible) return;
				VisibleIndex = value ? (View == null ? 0 : View.VisibleColumnCount) : -1;
			}
		}

		/// <summary>Place among the sorted columns (after the grouped ones); -1 stops sorting by it.</summary>
		public int SortIndex {
			get { return View == null ? -1 : View.GetSortIndex(this); }
			set { if (View != null) View.SetSortIndex(this, value); }
		}
		public ColumnSortOrder SortOrder {
			get { return View == null ? ColumnSortOrder.None : View.GetSortOrder(this); }
			set { if (View != null) View.SetSortOrder(this, value); }
		}
		/// <summary>Level at which the rows are grouped by this column; -1 for none.</summary>
		public int GroupIndex {
			get { return View == null ? -1 : View.GetGroupIndex(this); }
			set { if (View != null) View.SetGroupIndex(this, value); }
		}
		private void Changed(bool data) { if (View != null) View.OnColumnChanged(data); }
	}

	public class GridColumnCollection : CollectionBase {
		private readonly GridView view;
		internal GridColumnCollection(GridView view) { this.view = view; }
		public GridColumn this[int index] { get { return (GridColumn)List[index]; } }
		public GridColumn this[string fieldName] { get { foreach (GridColumn c in List) if (c.FieldName == fieldName) return c; return null; } }
		public int IndexOf(GridColumn column) { return List.IndexOf(column); }
		public int Add(GridColumn column) { return List.Add(column); }
		public void AddRange(GridColumn[] columns) { foreach (GridColumn c in columns) List.Add(c); }
		protected override void OnInsertComplete(int index, object value) { ((GridColumn)value).View = view; view.OnColumnChanged(true); }
		protected override void OnRemoveComplete(int index, object value) { ((GridColumn)value).View = null; view.OnColumnChanged(true); }
	}

	public class GridColumnSortInfo {
		private readonly GridColumn column;
		internal ColumnSortOrder order;
		public GridColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) { this.column = column; this.order = sortOrder; }
		public GridColumn Column { get { return column; } }
		public ColumnSortOrder SortOrder { get { return order; } }
	}

	/// <summary>The sort order of a view; its first GroupCount entries group the rows.</summary>
	public class GridColumnSortInfoCollection : CollectionBase {
		private readonly GridView view;
		internal GridColumnSortInfoCollection(GridView view) { this.view = view; }
		public GridColumnSortInfo this[int index] { get { return (GridColumnSortInfo)List[index]; } }
		public void AddRange(GridColumnSortInfo[] infos) { foreach (GridColumnSortInfo i in infos) List.Add(i); }
		internal int IndexOf(GridColumn column) { for (int i = 0; i < Count; i++) if (this[i].Column == column) return i; return -1; }
		internal void Insert(int index, GridColumnSortInfo info) { List.Insert(index, info); }
		protected override void OnInsertComplete(int index, object value) { view.OnColumnChanged(true); }
		protected override void OnRemoveComplete(int index, object value) { view.OnColumnChanged(true); }
		protected override void OnClearComplete() { view.OnColumnChanged(true); }
	}
}

namespace DevExpress.XtraGrid.Views.Base {
	public class CustomColumnDataEventArgs : EventArgs {
		private readonly GridColumn column;
		private readonly int rowHandle;
		public CustomColumnDataEventArgs(GridColumn column, int rowHandle, object value, bool isGetData) {
			this.column = column; this.rowHandle = rowHandle; Value = value;
		}
		public GridColumn Column { get { return column; } }
		public int RowHandle { get { return rowHandle; } }
		public object Value { get; set; }
	}
	public delegate void CustomColumnDataEventHandler(object sender, CustomColumnDataEventArgs e);

	/// <summary>Lets a handler paint a row (a group row: Info is its GridGroupRowInfo); Handled skips the default painting.</summary>
	public class RowObjectCustomDrawEventArgs : EventArgs {
		private readonly GraphicsCache cache;
		private readonly Rectangle bounds;
		private readonly AppearanceObject appearance;
		private readonly int rowHandle;
		private readonly object info;
		public RowObjectCustomDrawEventArgs(GraphicsCache cache, int rowHandle, object info, Rectangle bounds, AppearanceObject appearance) {
			this.cache = cache; this.rowHandle = rowHandle; this.info = info; this.bounds = bounds; this.appearance = appearance;
		}
		public GraphicsCache Cache { get { return cache; } }
		public Graphics Graphics { get { return cache.Graphics; } }
		public Rectangle Bounds { get { return bounds; } }
		public AppearanceObject Appearance { get { return appearance; } }
		public int RowHandle { get { return rowHandle; } }
		public object Info { get { return info; } }
		public bool Handled { get; set; }
	}
	public delegate void RowObjectCustomDrawEventHandler(object sender, RowObjectCustomDrawEventArgs e);

	public class RowCellCustomDrawEventArgs : EventArgs {
		private readonly GraphicsCache cache;
		private readonly Rectangle bounds;
		private readonly AppearanceObject appearance;
		private readonly int rowHandle;
		private readonly GridColumn column;
		public RowCellCustomDrawEventArgs(GraphicsCache cache, int rowHandle, GridColumn column, object cellValue, string displayText, Rectangle bounds, AppearanceObject appearance) {
			this.cache = cache; this.rowHandle = rowHandle; this.column = column; DisplayText = displayText; this.bounds = bounds; this.appearance = appearance;
		}
		public GraphicsCache Cache { get { return cache; } }
		public Graphics Graphics { get { return cache.Graphics; } }
		public Rectangle Bounds { get { return bounds; } }
		public AppearanceObject Appearance { get { return appearance; } }
		public int RowHandle { get { return rowHandle; } }
		public GridColumn Column { get { return column; } }
		public string DisplayText { get; set; }
		public bool Handled { get; set; }
	}
	public delegate void RowCellCustomDrawEventHandler(object sender, RowCellCustomDrawEventArgs e);

	public class FocusedRowChangedEventArgs : EventArgs {
		private readonly int focusedRowHandle;
		public FocusedRowChangedEventArgs(int prevFocusedRowHandle, int focusedRowHandle) { this.focusedRowHandle = focusedRowHandle; }
		public int FocusedRowHandle { get { return focusedRowHandle; } }
	}
	public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);

	public class RowAllowEventArgs : EventArgs {
		private readonly int rowHandle;
		public RowAllowEventArgs(int rowHandle, bool allow) { this.rowHandle = rowHandle; Allow = allow; }
		public int RowHandle { get { return rowHandle; } }
		public bool Allow { get; set; }
	}
	public delegate void RowAllowEventHandler(object sender, RowAllowEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Base.ViewInfo {
	/// <summary>Where a view has laid out its rows and cells.</summary>
	public abstract class BaseViewInfo {
	}
}

namespace DevExpress.XtraGrid.Views.Grid {
	public class GroupLevelStyleEventArgs : EventArgs {
		private readonly int level;
		private readonly AppearanceObject levelAppearance;
		public GroupLevelStyleEventArgs(int level, AppearanceObject levelAppearance) { this.level = level; this.levelAppearance = levelAppearance; }
		public int Level { get { return level; } }
		public AppearanceObject LevelAppearance { get { return levelAppearance; } }
	}
	public delegate void GroupLevelStyleEventHandler(object sender, GroupLevelStyleEventArgs e);

	public class RowHeightEventArgs : EventArgs {
		private readonly int rowHandle;
		public RowHeightEventArgs(int rowHandle, int rowHeight) { this.rowHandle = rowHandle; RowHeight = rowHeight; }
		public int RowHandle { get { return rowHandle; } }
		public int RowHeight { get; set; }
	}
	public delegate void RowHeightEventHandler(object sender, RowHeightEventArgs e);
}

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo {
	public class GridHitInfo {
		internal int rowHandle = GridControl.InvalidRowHandle;
		internal GridColumn column;
		internal bool inRow, inRowCell, inGroupButton, inColumnHeader;
		public int RowHandle { get { return rowHandle; } }
		public GridColumn Column { get { return column; } }
		public bool InRow { get { return inRow; } }
		public bool InRowCell { get { return inRowCell; } }
		public bool InGroupRowButton { get { return inGroupButton; } }
		public bool InColumnHeader { get { return inColumnHeader; } }
	}

	/// <summary>Where a group row lies: its whole area, its data area and its expand button.</summary>
	public class GridGroupRowInfo {
		internal Rectangle bounds, dataBounds, buttonBounds;
		internal bool expanded;
		internal int level, rowHandle;
		public Rectangle Bounds { get { return bounds; } }
		public Rectangle DataBounds { get { return dataBounds; } }
		public Rectangle ButtonBounds { get { return buttonBounds; } }
		public bool GroupExpanded { get { return expanded; } }
		public int Level { get { return level; } }
		public int RowHandle { get { return rowHandle; } }
	}

	public class GridCellInfo {
		internal Rectangle bounds;
		internal int rowHandle;
		internal GridColumn column;
		public Rectangle Bounds { get { return bounds; } }
		public int RowHandle { get { return rowHandle; } }
		public GridColumn Column { get { return column; } }
	}

	/// <summary>The laid-out rows of a GridView, asked for the cell bounds of a shown row.</summary>
	public class GridViewInfo : DevExpress.XtraGrid.Views.Base.ViewInfo.BaseViewInfo {
		private readonly GridView view;
		public GridViewInfo(GridView view) { this.view = view; }
		public GridView View { get { return view; } }
		public GridCellInfo GetGridCellInfo(int rowHandle, int columnAbsoluteIndex) {
			if (columnAbsoluteIndex < 0 || columnAbsoluteIndex >= view.Columns.Count) return null;
			return view.GetCellInfo(rowHandle, view.Columns[columnAbsoluteIndex]);
		}
	}
}

// The callers import these two namespaces but use nothing in them; a type makes each namespace exist.
namespace DevExpress.XtraGrid.Repository {
	internal static class NamespaceMarker { }
}

namespace DevExpress.XtraGrid.Views.BandedGrid {
	internal static class NamespaceMarker { }
}
