/*
 * Drop-down editor whose displayed text summarises how many items of a given checked-list
 * collection are checked. CreatePopupForm supplies a ColumnsSelectorPopup, which reads the same
 * collection through GetItems and writes the updated summary back into EditValue. The initial
 * summary is computed once in the constructor.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using ZalriLio.SQLDataCompare.UI;

internal class ColumnsSelectorEdit : PopupBaseEdit
{
    private DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection m_Items;

    public ColumnsSelectorEdit(DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection items) : base()
    {
        // Only the reference is stored; the popup reads this same collection.
        m_Items = items;

        // Finally, display the current checked items
        EditValue = this.GetButtonText();
    }

    protected override void OnSizeChanged(System.EventArgs e)
    {
        // Keeps an open popup as wide as the editor.
        PopupBaseForm popup = PopupForm;
        if (popup != null)
        {
            popup.Width = this.Width;
        }

        base.OnSizeChanged(e);
    }

    protected override PopupBaseForm CreatePopupForm()
    {
        return new ColumnsSelectorPopup(this);
    }

    //
    // Accessor functions for the users of this editor to get the checked items
    //

    public DevExpress.XtraEditors.Controls.CheckedListBoxItemCollection GetItems()
    {
        return m_Items;
    }

    private string GetButtonText()
    {
        int totalCount = m_Items.Count;
        int checkedCount = 0;

        foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in m_Items)
        {
            if (item.CheckState == CheckState.Checked)
            {
                checkedCount++;
            }
        }

        return this.FormatButtonText(totalCount, checkedCount);
    }

    private string FormatButtonText(int totalCount, int checkedCount)
    {
        // Examples: 1 of 1 gives COLUMNS_ONE; 5 of 5 gives COLUMNS_ALL; 3 of 5 or 0 of 5 gives
        // COLUMNS_SOME_FROM_SOME; 1 of 5 gives COLUMNS_ONE_FROM_SOME. An empty collection (0 of 0)
        // falls into COLUMNS_ALL with 0.
        if (checkedCount == 1 & totalCount == 1)
        {
            return ResourceStrings.GetText(RESOURCES.COLUMNS_ONE);
        }
        else if (checkedCount == totalCount)
        {
            return ResourceStrings.GetText(RESOURCES.COLUMNS_ALL, totalCount);
        }
        else if (checkedCount != 1)
        {
            return ResourceStrings.GetText(RESOURCES.COLUMNS_SOME_FROM_SOME, checkedCount, totalCount);
        }
        else
        {
            return ResourceStrings.GetText(RESOURCES.COLUMNS_ONE_FROM_SOME, checkedCount, totalCount);
        }
    }
}
