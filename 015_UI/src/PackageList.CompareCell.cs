using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

/// <summary>
/// The other half of PackageList: drawing the compare cell, selecting a pair with the mouse, and
/// the tool tip of the compare cell's images.
/// </summary>
internal partial class PackageList
{
    private ToolTip compareToolTip = new ToolTip();

    /// <summary>
    /// The compare cell shows the pair's images and state; a selected pair's row is highlighted.
    /// </summary>
    private void gridView_CustomDrawCell(object sender, RowCellCustomDrawEventArgs e)
    {
        ComparisonItem item = this.GetPackageListItem(e.RowHandle);
        if (item == null)
        {
            return;
        }
        ThemeResources theme = ComparisonApp.GetThemeResources();
        bool selected = item == ComparisonApp.GetLeftPackage() || item == ComparisonApp.GetRightPackage();
        e.Graphics.FillRectangle(selected ? theme.FocusedLineBackground : theme.LineBackground, e.Bounds);
        Brush text = selected ? theme.FocusedLineForeground : theme.LineForeground;
        if (e.Column == this.colCompare)
        {
            item.CompareType.Display.Draw(e.Graphics, e.Bounds, theme.LineFont, text);
        }
        else
        {
            e.Graphics.DrawString(item.Name, theme.LineFont, text, e.Bounds, theme.StringFormat);
        }
        e.Handled = true;
    }

    /// <summary>
    /// A click on a package row selects its pair (or clears it when it was selected) and loads it.
    /// </summary>
    private void gridView_MouseDown(object sender, MouseEventArgs e)
    {
        GridHitInfo hitInfo = gridView.CalcHitInfo(e.X, e.Y);
        if (e.Button != MouseButtons.Left || !hitInfo.InRow || gridView.IsGroupRow(hitInfo.RowHandle))
        {
            return;
        }
        ComparisonApp.SelectionState state = ComparisonApp.SaveSelectionState();
        this.SelectPackage(hitInfo.RowHandle);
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

    /// <summary>
    /// Over an image of the compare cell, its text shows as a tool tip after a moment.
    /// </summary>
    private void gridView_MouseMove(object sender, MouseEventArgs e)
    {
        int row = -999999;
        ViewItem item = this.HitTest(e.X, e.Y, ref row);
        if (item != currentToolTip)
        {
            currentToolTip = item;
            iHitTestRowMouseIsAt = row;
            compareToolTip.SetToolTip(this.gridPackageList, item == null ? null : item.ToolTip);
            toolTipTimer.Interval = 1500;
            toolTipTimer.Start();
        }
    }

    private void HideInlineEditor()
    {
        currentToolTip = null;
        compareToolTip.SetToolTip(this.gridPackageList, null);
    }

    private void UpdateCompareSummary(object sender, OptionsChangedEventArgs e)
    {
        RefreshList();
    }
}
