using System.Text;
using System.Windows.Forms;

internal partial class CompositeViewer
{
    private ViewerStyle mSelectedStyle = ViewerStyle.Hex;

    private partial class ViewerStyleItem
    {
        private ViewerStyle mStyle;
    }

    /// <summary>
    /// Setting it shows the data again in the new style.
    /// </summary>
    public ViewerStyle SelectedStyle
    {
        get { return mSelectedStyle; }
        set
        {
            mSelectedStyle = value;
            setStyle();
        }
    }

    /// <summary>
    /// Bytes that are no picture are shown in hexadecimal instead.
    /// </summary>
    private void setStyle()
    {
        switch (mSelectedStyle)
        {
            case ViewerStyle.Hex:
                displayBinary();
                break;
            case ViewerStyle.Image:
                if (!displayImage())
                    displayBinary();
                break;
            default:
                displayText(TextComparisonView.GetEncoding((int)mSelectedStyle));
                break;
        }
    }

    private void displayText(Encoding encoding)
    {
        rtfText.Reset();
        if (mArray != null)
        {
            rtfText.AppendText(encoding.GetString(mArray));
        }
        rtfText.RefreshLayout();
        rtfText.Visible = true;
        hexViewer1.Visible = false;
        pictureBox1.Visible = false;
        enableComboBoxItem((int)mSelectedStyle + 1);
        Refresh();
    }

    /// <summary>
    /// Shows the style actually displayed (item is 1-based) in the combo box.
    /// </summary>
    private void enableComboBoxItem(int item)
    {
        if (cboStyle.SelectedIndex != item - 1)
            cboStyle.SelectedIndex = item - 1;
    }
}
