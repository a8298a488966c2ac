using System.Windows.Forms;
using ZalriLio.SQL.Grids;

/// <summary>
/// A cell that allows the user to select an item from a combo box.
/// </summary>
internal class ComboBoxGridCell : ControlGridCell
{
    public ComboBoxGridCell(string text, ComboBox comboBox)
        :
      base(text, comboBox, ControlGridCellStyle.ControlOnTop)
    {
    }

    public override void Deselected()
    {
        base.Deselected();
        // Shows the chosen item as the cell text when the cell loses selection; a combo box with
        // no selected item would throw here.
        SetContent(this.EditorComboBox().SelectedItem.ToString());
    }

    public ComboBox EditorComboBox()
    {
        // The control passed to the base constructor is always a ComboBox, so this cast holds.
        return (ComboBox)m_Control;
    }
}
