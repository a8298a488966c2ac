/*
 * Shows the current comparison result as a grid of packages grouped by which side they exist in,
 * and lets the user choose which packages load into the left and right panes. RefreshList rebuilds
 * the grid from ComparisonApp's current result, and it runs again when results are updated or the
 * grouping mode changes. All three columns are unbound, so gridView_CustomUnboundColumnData reads
 * the name, the compare data and the group label from each row's ComparisonItem. Keyboard handlers
 * change the app-wide left/right selection inside a saved selection state, and that state is
 * restored if loading throws ComparisonLoadException. HitTest locates a ViewItem inside the
 * compare column, and the timer uses it to hide the inline editor once the pointer leaves such an
 * item.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;

using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Repository;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

internal partial class PackageList : System.Windows.Forms.UserControl
{
    private System.ComponentModel.Container components = null;

    private DevExpress.XtraGrid.GridControl gridPackageList;
    private DevExpress.XtraGrid.Views.Grid.GridView gridView;
    private DevExpress.XtraGrid.Columns.GridColumn colPackageName;
    private DevExpress.XtraGrid.Columns.GridColumn colCompare;
    private DevExpress.XtraGrid.Columns.GridColumn colGroup;
    
    /// <summary>
    /// Supplies the column captions and the group labels by key, from a resource set whose name
    /// ComparisonApp resolves.
    /// </summary>
    private ResourceManager resources = new ResourceManager(ComparisonApp.GetResourceName("PackageList_Resources"), ComparisonApp.GetAssembly());

    private ViewItem currentToolTip = null;
    /// <summary>
    /// Starts at a sentinel far outside any real row handle, meaning no row.
    /// </summary>
    private int iHitTestRowMouseIsAt = -999999;
    /// <summary>
    /// When true, colGroup splits rows into in-both, left-only and right-only groups; when false,
    /// every row gets the same label and so falls into one group.
    /// </summary>
    private bool bGroupByModification = true;
    /// <summary>
    /// Rolling buffer of the last five or fewer typed characters, uppercased, kept by
    /// gridView_KeyPress.
    /// </summary>
    private string sKeys = String.Empty;

    /// <summary>
    /// Tick handler stops the timer first, so each start gives one check of what is under the
    /// pointer.
    /// </summary>
    private System.Windows.Forms.Timer toolTipTimer = new System.Windows.Forms.Timer();

    #region Component Designer generated code
    
    /// <summary>
    /// The grid is read-only, with filtering, the group panel, grid lines and the row indicator
    /// turned off; colGroup is never made visible, so it serves only as the grouping key.
    /// </summary>
    private void InitializeComponent()
    {
        this.gridPackageList = new DevExpress.XtraGrid.GridControl();
        this.gridView = new DevExpress.XtraGrid.Views.Grid.GridView();
        this.colPackageName = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colCompare = new DevExpress.XtraGrid.Columns.GridColumn();
        this.colGroup = new DevExpress.XtraGrid.Columns.GridColumn();
        ((System.ComponentModel.ISupportInitialize)(this.gridPackageList)).BeginInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridView)).BeginInit();
        this.SuspendLayout();
        //
        // gridPackageList
        //
        this.gridPackageList.Dock = System.Windows.Forms.DockStyle.Fill;
        this.gridPackageList.EmbeddedNavigator.Name = "";
        this.gridPackageList.Location = new System.Drawing.Point(0, 0);
        this.gridPackageList.MainView = this.gridView;

        this.gridPackageList.Name = "gridPackageList";
        this.gridPackageList.Size = new System.Drawing.Size(336, 416);
        this.gridPackageList.TabIndex = 0;
        this.gridPackageList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
                                                                                                        this.gridView});
        this.gridPackageList.MouseEnter += new EventHandler(this.gridPackageList_MouseEnter);
        //
        // gridView
        //
        this.gridView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
                                                                                       this.colPackageName,
                                                                                       this.colCompare,
                                                                                       this.colGroup});
        this.gridView.GridControl = this.gridPackageList;
        this.gridView.Name = "gridView";

        this.gridView.OptionsBehavior.Editable = false;
        this.gridView.OptionsCustomization.AllowFilter = false;
        this.gridView.OptionsFilter.AllowColumnMRUFilterList = false;
        this.gridView.OptionsFilter.AllowMRUFilterList = false;
        this.gridView.OptionsSelection.EnableAppearanceFocusedCell = false;
        this.gridView.OptionsSelection.EnableAppearanceFocusedRow = false;
        this.gridView.OptionsView.ShowGroupPanel = false;
        this.gridView.OptionsView.ShowHorzLines = false;
        this.gridView.OptionsView.ShowIndicator = false;
        this.gridView.OptionsView.ShowVertLines = false;
        this.gridView.CustomUnboundColumnData += new CustomColumnDataEventHandler(gridView_CustomUnboundColumnData);
        this.gridView.KeyPress += new KeyPressEventHandler(gridView_KeyPress);
        this.gridView.CustomDrawGroupRow += new DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventHandler(this.gridView_CustomDrawGroupRow);
        this.gridView.MouseMove += new MouseEventHandler(gridView_MouseMove);
        this.gridView.FocusedRowChanged += new FocusedRowChangedEventHandler(gridView_FocusedRowChanged);
        this.gridView.GroupLevelStyle += new GroupLevelStyleEventHandler(this.gridView_GroupLevelStyle);
        this.gridView.KeyDown += new KeyEventHandler(gridView_KeyDown);
        this.gridView.CalcRowHeight += new RowHeightEventHandler(this.gridView_CalcRowHeight);
        this.gridView.MouseDown += new MouseEventHandler(gridView_MouseDown);
        this.gridView.MouseUp += new MouseEventHandler(gridView_MouseUp);
        this.gridView.DoubleClick += new EventHandler(gridView_DoubleClick);
        this.gridView.CustomDrawCell += new RowCellCustomDrawEventHandler(this.gridView_CustomDrawCell);
        //
        // colPackageName
        //
        this.colPackageName.FieldName = "colPackageName";
        this.colPackageName.Name = "colPackageName";
        this.colPackageName.UnboundType = DevExpress.Data.UnboundColumnType.String;
        this.colPackageName.Visible = true;
        this.colPackageName.VisibleIndex = 0;
        this.colPackageName.Width = 162;
        //
        // colCompare
        //
        this.colCompare.FieldName = "colCompare";
        this.colCompare.Name = "colCompare";
        this.colCompare.OptionsFilter.AllowAutoFilter = false;
        this.colCompare.OptionsFilter.AllowFilter = false;
        this.colCompare.UnboundType = DevExpress.Data.UnboundColumnType.String;
        this.colCompare.Visible = true;
        this.colCompare.VisibleIndex = 1;
        this.colCompare.Width = 108;
        //
        // colGroup
        //
        this.colGroup.FieldName = "colGroup";
        this.colGroup.Name = "colGroup";
        this.colGroup.OptionsFilter.AllowAutoFilter = false;
        this.colGroup.OptionsFilter.AllowFilter = false;
        this.colGroup.UnboundType = DevExpress.Data.UnboundColumnType.String;
        //
        // PackageList
        //
        this.Controls.Add(this.gridPackageList);
        this.Name = "PackageList";
        this.Size = new System.Drawing.Size(336, 416);
        ((System.ComponentModel.ISupportInitialize)(this.gridPackageList)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.gridView)).EndInit();
        this.ResumeLayout(false);
    }
    #endregion

    public PackageList()
    {
        // InitializeComponent must run first, because SetText and the option lines below use the
        // column objects it creates.
        this.InitializeComponent();
        this.SetText();
        
        colPackageName.OptionsColumn.AllowMove = false;
        colPackageName.OptionsColumn.AllowSize = false;

        colCompare.OptionsColumn.FixedWidth = true;
        colCompare.OptionsColumn.AllowMove = false;
        colCompare.OptionsColumn.AllowSize = false;
        colCompare.OptionsColumn.ShowInCustomizationForm = false;
        // Fixed width is 64 plus the theme's compare-column width plus 5; a theme width of 100
        // gives 169 pixels.
        colCompare.Width = 64 + ComparisonApp.GetThemeResources().CompareColumnSize.Width + 5;

        // Dispose removes these same three subscriptions, so ComparisonApp stops calling into a
        // disposed control.
        ComparisonApp.AddResultsUpdated(new EventHandler(this.ComparisonApp_ResultsUpdated));
        ComparisonApp.AddPackageSelected(new ComparisonApp.PackageSelectedHandler(this.ComparisonApp_PackageSelected));
        ComparisonApp.AddCurrentProjectChanged(new EventHandler(this.ComparisonApp_CurrentProjectChanged));

        this.toolTipTimer.Tick += new EventHandler(this.toolTipTimer_Tick);
        // Fills the grid right away, so a control created after a comparison already shows its
        // result.
        this.RefreshList();
    }

    private void SetText()
    {
        this.colPackageName.Caption = resources.GetString("colPackageName.Caption");
        this.colCompare.Caption = resources.GetString("colCompare.Caption");
        this.colGroup.Caption = resources.GetString("colGroup.Caption");
    }
    
    /// <summary>
    /// Binds a PackageBindingList built from the current result and the project filter's object
    /// type, and refreshes each item's compare summary before binding so that cells draw from
    /// current data. A current result is assumed to come with a current project, because
    /// GetCurrentProject() is used here without a null check. With no result the grid is emptied,
    /// and sorting and grouping are still reapplied.
    /// </summary>
    private void RefreshList()
    {
        if (ComparisonApp.GetCurrentResult() != null)
        {
            PackageBindingList packages = PackageBindingList.CreateFromList(ComparisonApp.GetCurrentResult(), ComparisonApp.GetCurrentProject().Filter.GetObjectType());
            foreach (ComparisonItem packageListItem in packages)
            {
                packageListItem.CompareType.UpdateCompareSummary(packageListItem, ComparisonApp.GetCurrentProject().Filter.GetObjectType());
            }
            gridPackageList.DataSource = packages;
        }
        else
        {
            gridPackageList.DataSource = null;
        }
        
        // Grouping is cleared and set again on the hidden colGroup so the groups are rebuilt from
        // the new rows, and then every group is opened.
        colPackageName.SortIndex = 0;
        gridView.ClearGrouping();
        colGroup.GroupIndex = 0;
        gridView.ExpandAllGroups();
    }

    protected override void Dispose( bool disposing )
    {
        if( disposing )
        {
            ComparisonApp.RemoveResultsUpdated(new EventHandler(this.ComparisonApp_ResultsUpdated));
            ComparisonApp.RemovePackageSelected(new ComparisonApp.PackageSelectedHandler(this.ComparisonApp_PackageSelected));
            ComparisonApp.RemoveCurrentProjectChanged(new EventHandler(this.ComparisonApp_CurrentProjectChanged));
            toolTipTimer.Dispose();
            if(components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose( disposing );
    }

    /// <summary>
    /// Handles the view rejects are ignored before GetPackageListItem is called on them.
    /// </summary>
    private void gridView_CustomUnboundColumnData(object sender, CustomColumnDataEventArgs e)
    {
        if (!this.gridView.IsValidRowHandle(e.RowHandle))
            return;

        ComparisonItem packageListItem = this.GetPackageListItem(e.RowHandle);

        if (e.Column == this.colCompare)
        {
            e.Value = packageListItem.CompareType;
        }
        else if (e.Column == this.colPackageName)
        {
            e.Value = packageListItem.Name;
        }
        else if (e.Column == this.colGroup)
        {
            // A package in both sides gets the both label; a one-sided package gets the
            // PackagesInOne format filled with that side's project name, or an empty name if there
            // is no project. A package in neither side leaves e.Value unset.
            if (bGroupByModification)
            {
                if (packageListItem.InOrigin && packageListItem.InModified)
                {
                    e.Value = resources.GetString("Group.PackagesInBoth");
                }
                else if (packageListItem.InOrigin)
                {
                    e.Value = string.Format(resources.GetString("Group.PackagesInOne"), (ComparisonApp.GetCurrentProject() != null ? ComparisonApp.GetCurrentProject().GetLeftName() : string.Empty));
                }
                else if (packageListItem.InModified)
                {
                    e.Value = string.Format(resources.GetString("Group.PackagesInOne"), (ComparisonApp.GetCurrentProject() != null ? ComparisonApp.GetCurrentProject().GetRightName() : string.Empty));
                }
            }
            else
            {
                e.Value = resources.GetString("Group.AllPackages");
            }
        }
    }

    /// <summary>
    /// Every row takes its height from the first result item's display via GetHeight(2), so all
    /// items are treated as sharing that height; with no result or an empty one, the grid's default
    /// height stands.
    /// </summary>
    private void gridView_CalcRowHeight(object sender, RowHeightEventArgs e)
    {
        if (ComparisonApp.GetCurrentResult() != null && ComparisonApp.GetCurrentResult().Count > 0)
        {
            e.RowHeight = ((ComparisonItem)ComparisonApp.GetCurrentResult()[0]).CompareType.Display.GetHeight(2);
        }
    }
    
    /// <summary>
    /// Paints group rows fully by hand: the background (focused colours if focused), the label 4
    /// pixels right of the expand button, a separator along the bottom edge, the themed expand
    /// button, and a focus rectangle.
    /// </summary>
    private void gridView_CustomDrawGroupRow(object sender, DevExpress.XtraGrid.Views.Base.RowObjectCustomDrawEventArgs e)
    {
        GridGroupRowInfo ggrInfo = (GridGroupRowInfo) e.Info;
        Brush bBackground = ComparisonApp.GetThemeResources().LineBackground;
        Brush bText = ComparisonApp.GetThemeResources().LineForeground;

        if (e.RowHandle == gridView.FocusedRowHandle)
        {
            bBackground = ComparisonApp.GetThemeResources().FocusedLineBackground;
            bText = ComparisonApp.GetThemeResources().FocusedLineForeground;
        }

        e.Graphics.FillRectangle(bBackground, ggrInfo.DataBounds);

        Rectangle rText = e.Bounds;
        rText.X = ggrInfo.ButtonBounds.Right+4;
        object o = gridView.GetGroupRowValue(e.RowHandle);
        // The group value is drawn only when it is a string; any other value leaves the label
        // blank.
        if (o is string)
        {
            string sName = (string) o;
            e.Graphics.DrawString(sName, ComparisonApp.GetThemeResources().LineFont, bText, rText, ComparisonApp.GetThemeResources().StringFormat);
        }

        e.Graphics.DrawLine(ComparisonApp.GetThemeResources().LineIndenterPen, e.Bounds.Left, e.Bounds.Bottom, e.Bounds.Right, e.Bounds.Bottom);

        // The button is drawn through a raw device context, and Graphics calls cannot be made
        // while the HDC is held, so ReleaseHdc must come before the focus rectangle is drawn.
        IntPtr hGraphics = e.Graphics.GetHdc();
        ComparisonApp.GetThemeResources().GetMinusButton().Draw(hGraphics, ggrInfo.ButtonBounds, ggrInfo.GroupExpanded);
        e.Graphics.ReleaseHdc(hGraphics);

        // Overwrite the focus rectangle, so it justs activates the group region, and not the scrollbar next to
        //  it
        if (e.RowHandle == gridView.FocusedRowHandle)
        {
            // Height is reduced by 1 plus half the separator pen width (the cast truncates the
            // width before dividing), so a pen 3 wide gives Bounds.Height - 2 and the rectangle
            // stays above the separator.
            Rectangle r = new Rectangle(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height - 1 - (int) ComparisonApp.GetThemeResources().LineIndenterPen.Width / 2);
            ControlPaint.DrawFocusRectangle(e.Graphics, r);
        }
        // We get a trail of little black dots appearing if we don't set this to true
        e.Handled = true;
    }

    private void gridView_GroupLevelStyle(object sender, GroupLevelStyleEventArgs e)
    {
        e.LevelAppearance.BackColor = ComparisonApp.GetThemeResources().GroupBackColor; 
    }
    
    private void toolTipTimer_Tick(object sender, EventArgs e)
    {
        this.toolTipTimer.Stop();

         // The cursor position is in screen coordinates and must be converted to grid client
         // coordinates before hit testing.
         Point ptMousePosition = Cursor.Position;
         ptMousePosition = this.gridPackageList.PointToClient(ptMousePosition);
         int iIndex = -999999;

         ViewItem tooltip = this.HitTest( ptMousePosition.X, ptMousePosition.Y, ref iIndex);

         if( tooltip == null )
         {
             this.HideInlineEditor();
         }
     }
    
    /// <summary>
    /// EventArgs carries no position, so the cursor is read instead; a double-click toggles only a
    /// group row, and data rows are left to the other handlers.
    /// </summary>
    private void gridView_DoubleClick(object sender, EventArgs e)
    {
        Point p = this.gridPackageList.PointToClient(Cursor.Position);
        GridHitInfo hitInfo = gridView.CalcHitInfo(p.X, p.Y);

        if (gridView.IsValidRowHandle(hitInfo.RowHandle) && gridView.IsGroupRow(hitInfo.RowHandle))
        {
            if (gridView.GetRowExpanded(hitInfo.RowHandle))
            {
                gridView.CollapseGroupRow(hitInfo.RowHandle, false);
            }
            else
            {
                gridView.ExpandGroupRow(hitInfo.RowHandle, false);
            }
        }
    }

    /// <summary>
    /// Maps a data row to a left/right pair: the item goes left if InOrigin and right if
    /// InModified, so a package in both fills both panes. If that exact pair is already loaded,
    /// both sides are cleared instead, making the call a toggle. For example, a left-only item that
    /// is already on the left with nothing on the right clears both.
    /// </summary>
    private void SelectPackage(int iRowHandle)
    {
        if (this.gridView.IsValidRowHandle(iRowHandle) && !this.gridView.IsGroupRow(iRowHandle))
        {
            ComparisonItem packageListItem = this.GetPackageListItem(iRowHandle);
            ComparisonItem origin;
            if (packageListItem.InOrigin)
            {
                origin = packageListItem;
            }
            else
            {
                origin = null;
            }
            ComparisonItem modified;
            if (packageListItem.InModified)
            {
                modified = packageListItem;
            }
            else
            {
                modified = null;
            }
            if (ComparisonApp.GetLeftPackage() == origin && ComparisonApp.GetRightPackage() == modified)
            {
                ComparisonApp.SetLeftPackage(null);
                ComparisonApp.SetRightPackage(null);
            }
            else
            {
                ComparisonApp.SetLeftPackage(origin);
                ComparisonApp.SetRightPackage(modified);
            }
        }
    }

    private void gridView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
    {
    }

    /// <summary>
    /// Escape clears both sides whatever row has focus. On a group row, Enter or Space toggles
    /// expansion. On a data row, Enter or Space runs SelectPackage, 1 toggles the item on the left
    /// (if InOrigin), and 2 toggles it on the right (if InModified). Keys.Return and Keys.Enter
    /// have the same value, so the paired tests check a single key.
    /// </summary>
    private void gridView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
    {
        if(e.KeyCode == System.Windows.Forms.Keys.Escape)
        {
            ComparisonApp.SetLeftPackage(null);
            ComparisonApp.SetRightPackage(null);
            gridView.InvalidateRows();
            return;
        }

        int nRowIndex = gridView.FocusedRowHandle;
        if (!gridView.IsValidRowHandle(nRowIndex))
        {
            return;
        }

        if (gridView.IsGroupRow(nRowIndex))
        {
            if (e.KeyCode == Keys.Return || e.KeyCode == System.Windows.Forms.Keys.Enter || e.KeyCode == Keys.Space)
            {
                if (gridView.GetRowExpanded(nRowIndex))
                {
                    gridView.CollapseGroupRow(nRowIndex, false);
                }
                else
                {
                    gridView.ExpandGroupRow(nRowIndex, false);
                }
            }
        }
        else
        {
            ComparisonItem packageListItem = this.GetPackageListItem(nRowIndex);
            if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Space || e.KeyCode == Keys.Enter)
            {
                // The state is saved before the selection changes, so a ComparisonLoadException
                // raised while ending the change can put the previous pair back. Rows are
                // invalidated first so the new selection is drawn.
                ComparisonApp.SelectionState state = ComparisonApp.SaveSelectionState();
                this.SelectPackage(nRowIndex);
                gridView.InvalidateRows();
                try
                {
                    ComparisonApp.ResetLeftSelection();
                    ComparisonApp.EndSelectionChange(state);
                }
                catch (ComparisonLoadException)
                {
                    ComparisonApp.RestoreSelectionState(state);
                }
            }
            else if (e.KeyCode == Keys.D1 && packageListItem.InOrigin)
            {
                ComparisonApp.SelectionState state = ComparisonApp.SaveSelectionState();
                if(ComparisonApp.GetLeftPackage() != packageListItem)
                {
                    ComparisonApp.SetLeftPackage(packageListItem);
                }
                else
                {
                    ComparisonApp.SetLeftPackage(null);
                }
                
                gridView.InvalidateRows();
                try
                {
                    ComparisonApp.ResetLeftSelection();
                    ComparisonApp.EndSelectionChange(state);
                }
                catch (ComparisonLoadException)
                {
                    ComparisonApp.RestoreSelectionState(state);
                }
            }
            else if (e.KeyCode == Keys.D2 && packageListItem.InModified)
            {
                ComparisonApp.SelectionState state = ComparisonApp.SaveSelectionState();
                if(ComparisonApp.GetRightPackage() != packageListItem)
                {
                    ComparisonApp.SetRightPackage(packageListItem);
                }
                else
                {
                    ComparisonApp.SetRightPackage(null);
                }
                
                gridView.InvalidateRows();
                try
                {
                    ComparisonApp.ResetLeftSelection();
                    ComparisonApp.EndSelectionChange(state);
                }
                catch (ComparisonLoadException)
                {
                    ComparisonApp.RestoreSelectionState(state);
                }
            }
        }
    }

    /// <summary>
    /// The buffer keeps the last five characters, so typing "abcdefg" leaves "CDEFG", and a match
    /// against the fixed sequence raises comparison completed. The key then drives a one-letter
    /// search: from the row after the focused one to the end, then from the top up to the focused
    /// row, so pressing the same letter again moves to the next match. Rows with no item are
    /// skipped.
    /// </summary>
    private void gridView_KeyPress(object sender, KeyPressEventArgs e)
    {
        this.sKeys += e.KeyChar;
        this.sKeys = this.sKeys.ToUpper();
        if (this.sKeys.Length > 5)
        {
            this.sKeys = this.sKeys.Substring(this.sKeys.Length - 5, 5);
        }
        if (this.sKeys == "XYZZY")
        {
            ComparisonApp.RaiseComparisonCompleted();
        }

        string sKeys2 = string.Empty + e.KeyChar;
        sKeys2 = sKeys2.ToUpper();
        int iFocusedRowHandle = gridView.FocusedRowHandle;

        for (int iRowHandle = iFocusedRowHandle + 1; iRowHandle < this.gridView.RowCount; iRowHandle++)
        {
            ComparisonItem packageListItem = this.GetPackageListItem(iRowHandle);
            if (packageListItem != null && packageListItem.Name.ToUpper().StartsWith(sKeys2))
            {
                gridView.FocusedRowHandle = iRowHandle;
                return;
            }
        }

        for (int iRowHandle = 0; iRowHandle < iFocusedRowHandle; iRowHandle++)
        {
            ComparisonItem packageListItem = this.GetPackageListItem(iRowHandle);
            if (packageListItem != null && packageListItem.Name.ToUpper().StartsWith(sKeys2))
            {
                gridView.FocusedRowHandle = iRowHandle;
                return;
            }
        }
    }

    private void gridView_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
    {
    }

    /// <summary>
    /// Reads the view's non-public instance field "fViewInfo" by reflection to get its layout data,
    /// so this depends on that internal field name; a value of another type gives null.
    /// </summary>
    private DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo GetGridViewInfo(DevExpress.XtraGrid.Views.Grid.GridView view)
    {
        FieldInfo fi = view.GetType().GetField("fViewInfo", BindingFlags.NonPublic | BindingFlags.Instance);
        return fi.GetValue(view) as DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo;
    }

    /// <summary>
    /// Returns the laid-out bounds of one cell, or Rectangle.Empty when the layout has no cell for
    /// that row and column.
    /// </summary>
    private System.Drawing.Rectangle GetCutomCellRenderBounds(DevExpress.XtraGrid.Views.Grid.GridView view, int row, DevExpress.XtraGrid.Columns.GridColumn column)
    {
        DevExpress.XtraGrid.Views.Grid.ViewInfo.GridViewInfo gvi = GetGridViewInfo(view);
        DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo cell = gvi.GetGridCellInfo(row, column.AbsoluteIndex);
        if (cell != null)
        {
            return cell.Bounds;
        }
        return Rectangle.Empty;
    }
    private ComparisonItem GetPackageListItem(int iRowHandle)
    {
        // Null when the view returns no row object for the handle.
        return (ComparisonItem)this.gridView.GetRow(iRowHandle);
    }
    
    /// <summary>
    /// Only cells of the compare column are tested; the row is written to the ref parameter. The
    /// display is given the raw grid coordinates plus the cell's top-left corner as its origin, and
    /// whatever it finds is returned. Anywhere else gives null.
    /// </summary>
    private ViewItem HitTest(int x, int y, ref int iHitTestRowMouseIsAt)
    {
        GridHitInfo hitInfo = gridView.CalcHitInfo(x, y);
        
        if (hitInfo.InRowCell && hitInfo.Column == this.colCompare)
        {
            iHitTestRowMouseIsAt = hitInfo.RowHandle;
            ComparisonItem packageServerControl = this.GetPackageListItem(hitInfo.RowHandle);
            Rectangle r = this.GetCutomCellRenderBounds(gridView, hitInfo.RowHandle, hitInfo.Column);
            ViewItem tooltip = packageServerControl.CompareType.Display.RunHitTest(x, y, new Point(r.Left, r.Top));
            return tooltip;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    /// The setter runs RefreshList so group labels are computed again under the new mode, reapplies
    /// grouping on colGroup, expands all groups and repaints.
    /// </summary>
    public bool GroupByModification
    {
        get { return bGroupByModification; }
        set
        {
            bGroupByModification = value;
            this.gridView.ClearGrouping();
            this.RefreshList();
            colGroup.GroupIndex = 0;
            gridView.ExpandAllGroups();
            gridView.Invalidate();
        }
    }

    private void ComparisonApp_ResultsUpdated(object sender, EventArgs e)
    {
        RefreshList();
    }
    
    /// <summary>
    /// Compares by reference, so only the rows holding the selected package are repainted. Its
    /// summary is updated first, and only while a result exists.
    /// </summary>
    private void ComparisonApp_PackageSelected(object sender, PackageEventArgs e)
    {
        if (ComparisonApp.GetCurrentResult() != null)
        {
            e.GetPackage().CompareType.UpdateCompareSummary(e.GetPackage(), ComparisonApp.GetCurrentProject().Filter.GetObjectType());
        }

        for (int iRowHandle = 0; iRowHandle <= this.gridView.RowCount; iRowHandle++)
        {
            ComparisonItem packageListItem = this.GetPackageListItem(iRowHandle);
            if (packageListItem == e.GetPackage())
            {
                this.gridView.InvalidateRow(iRowHandle);
            }
        }
    }

    /// <summary>
    /// Passes this control's UpdateCompareSummary as the callback for each package of the new
    /// project's filter; nothing happens when there is no project.
    /// </summary>
    private void ComparisonApp_CurrentProjectChanged(object sender, EventArgs e)
    {
        if (ComparisonApp.GetCurrentProject() != null)
        {
            ComparisonApp.GetCurrentProject().Filter.ForEachPackage(new OptionsChangedHandler(this.UpdateCompareSummary));
        }
    }
    
    private void gridPackageList_MouseEnter(object sender, EventArgs e)
    {
        // Gives the grid focus as soon as the pointer enters, so key handling and typed search
        // reach it without a click.
        this.gridPackageList.Focus();
    }
}
