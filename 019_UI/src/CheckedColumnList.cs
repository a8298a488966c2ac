using System;
using DevExpress.XtraEditors;

/// <summary>
/// The check list of the column picker's pop-up: as wide as the pop-up, and as high as its items
/// need (at most 12 rows, then it scrolls).
/// </summary>
internal class CheckedColumnList : CheckedListBoxControl
{
    private const int MaxRows = 12;

    public CheckedColumnList(ColumnsSelectorPopup popup)
    {
        IntegralHeight = false;
    }

    /// <summary>
    /// Sizes the list to the smallest height that shows its items.
    /// </summary>
    public void _1()
    {
        int rows = Math.Max(1, Math.Min(MaxRows, ItemCount));
        Height = rows * ItemHeight + 4;
    }

    /// <summary>
    /// Gives the list the pop-up's width.
    /// </summary>
    public void _1(int width)
    {
        Width = width;
    }
}
