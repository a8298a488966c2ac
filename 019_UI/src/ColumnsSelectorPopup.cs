/*
 * Popup form for ColumnsSelectorEdit that lists the owner's items in a CheckedColumnList and sizes
 * itself to that list. Whenever an item is checked or unchecked, it recounts the checked items and
 * writes the summary text straight into the owner's EditValue. ResultValue returns the same
 * summary, so closing the popup leaves the editor showing the current count.
 */
using System;
using System.Drawing;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using ZalriLio.SQLDataCompare.UI;

internal class ColumnsSelectorPopup : DevExpress.XtraEditors.Popup.PopupBaseSizeableForm
{
    private CheckedColumnList m_ColumnList;

    public ColumnsSelectorPopup(ColumnsSelectorEdit owner) : base(owner)
    {
        // User resizing is off, and the size bar is hidden to match.
        AllowSizing = false;
        ViewInfo.ShowSizeBar = AllowSizing;
        m_ColumnList = this.CreateColumnList();

        // The list starts at the owner's width; OnSizeChanged keeps it following the form
        // afterwards.
        m_ColumnList.Width = owner.Width;

        //
        // turn off LaF
        //
        m_ColumnList.LookAndFeel.UseDefaultLookAndFeel = false;
        m_ColumnList.LookAndFeel.UseWindowsXPTheme = false;

        foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in owner.GetItems())
        {
            // Items are taken from the owner's collection in its order.
            m_ColumnList.Items.Add(item);
        }

        // Size it to minimum height
        m_ColumnList._1();

        m_ColumnList.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.OnItemCheck);

        Controls.Add(m_ColumnList);
    }

    protected override void OnSizeChanged(System.EventArgs e)
    {
        // Keep the inner list control the same size as the pop-up form
        // there's currently no way for the user to resize the pop-up anyway
        m_ColumnList._1(Width);
        base.OnSizeChanged(e);
    }

    private CheckedColumnList CreateColumnList()
    {
        return new CheckedColumnList(this);
    }

    private void OnItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e)
    {
        // Determine how many are checked, adjust the button text accordingly
        int totalCount = m_ColumnList.ItemCount;
        // Counts over the list's items, not the owner's collection, so the summary reflects the
        // popup's current checks.
        int checkedCount = 0;

        foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in m_ColumnList.Items)
        {
            if (item.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                checkedCount++;
            }
        }

        // Setting EditValue here updates the editor's text while the popup is still open.
        OwnerEdit.EditValue = FormatButtonText(totalCount, checkedCount);
    }

    public override System.Drawing.Size CalcFormSize()
    {
        // The popup's size is taken from the list, so the form fits it exactly.
        return m_ColumnList.Size;
    }

    private string FormatButtonText(int totalCount, int checkedCount)
    {
        // Same rules as ColumnsSelectorEdit.FormatButtonText, e.g. 1 of 5 gives
        // COLUMNS_ONE_FROM_SOME; the two must stay in step or the text will change when the popup
        // closes.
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

    //
    // Accessor functions for the parent control
    //

    private string GetButtonText()
    {
        int totalCount = m_ColumnList.ItemCount;
        int checkedCount = 0;

        foreach (DevExpress.XtraEditors.Controls.CheckedListBoxItem item in m_ColumnList.Items)
        {
            if (item.CheckState == System.Windows.Forms.CheckState.Checked)
            {
                checkedCount++;
            }
        }

        return this.FormatButtonText(totalCount, checkedCount);
    }

    public override object ResultValue
    {
        // Recomputed on each read from the list's current check states.
        get { return this.GetButtonText(); }
    }
}
