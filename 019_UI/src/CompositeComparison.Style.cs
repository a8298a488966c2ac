using System.Windows.Forms;

internal partial class CompositeComparison
{
    private ComparisonStyle mSelectedStyle = ComparisonStyle.Hex;

    private partial class ComparisonStyleItem
    {
        private ComparisonStyle mStyle;
    }

    /// <summary>
    /// Setting it shows the two values again in the new style.
    /// </summary>
    public ComparisonStyle SelectedStyle
    {
        get { return mSelectedStyle; }
        set
        {
            mSelectedStyle = value;
            setStyle();
        }
    }

    /// <summary>
    /// Values that are no pictures are compared in hexadecimal instead.
    /// </summary>
    private void setStyle()
    {
        switch (mSelectedStyle)
        {
            case ComparisonStyle.Hex:
                displayBinary();
                break;
            case ComparisonStyle.Image:
                if (!displayImage())
                    displayBinary();
                break;
            default:
                System.Text.Encoding encoding = TextComparisonView.GetEncoding((int)mSelectedStyle);
                textComparison1.CompareTexts(mLeftArray == null ? null : encoding.GetString(mLeftArray), mRightArray == null ? null : encoding.GetString(mRightArray));
                binaryComparison1.Visible = false;
                imageComparison1.Visible = false;
                textComparison1.Visible = true;
                enableComboBoxItem((int)mSelectedStyle + 1);
                Refresh();
                break;
        }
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
