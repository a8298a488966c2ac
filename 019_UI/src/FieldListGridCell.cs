/*
 * Grid cell that hosts a ColumnsSelectorEdit control on top and keeps the cell's content equal to
 * the editor's Text: the constructor copies it once, and a TextChanged handler copies it again
 * after every change.
 */
using ZalriLio.SQL.Grids;
using System;
using System.Windows.Forms;

internal class FieldListGridCell : ControlGridCell
{
    private ColumnsSelectorEdit edit;

    public FieldListGridCell(ColumnsSelectorEdit checkedListBoxEdit) : 
            base(null, checkedListBoxEdit, ControlGridCellStyle.ControlOnTop)
    {
        this.edit = checkedListBoxEdit;
        checkedListBoxEdit.TextChanged += new EventHandler(this.Edit_TextChanged);
        base.SetContent(checkedListBoxEdit.Text);
    }

    private void Edit_TextChanged(object sender, EventArgs e)
    {
        base.SetContent(this.edit.Text);
    }

    public override void Deselected()
    {
        base.Deselected();
    }
}
