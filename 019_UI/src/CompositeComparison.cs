/*
 * Shows two byte arrays side by side in one of five styles picked from a drop-down. A binary view,
 * a text view and an image view share one location and size, and each display method makes exactly
 * one of them visible. SetData stores both arrays and calls setStyle, and a user's pick in the
 * drop-down assigns SelectedStyle.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriLio.SQLDataCompare.Engine;
using ZalriLio.SQLDataCompare.UI;
using System.ComponentModel.Design;

internal partial class CompositeComparison : UserControl
{

    #region Member Variables and Types
    private ComboBox cboStyle;
    private System.ComponentModel.Container components = null;

    private byte[] mLeftArray;
    private BinaryComparisonControl binaryComparison1;
    private TextComparisonView textComparison1;
    private ImageComparisonView imageComparison1;
    private byte[] mRightArray;

    private partial class ComparisonStyleItem
    {
        private System.String mDesc;
        #endregion Member Variables and Types

        #region Constructor
        /// <summary>
        /// Pairs a style with its localized label; ToString returns that label because a ComboBox
        /// shows each item through ToString.
        /// </summary>
        public ComparisonStyleItem(ComparisonStyle style, String Description)
        {
            mStyle = style;
            mDesc = Description;
        }
        #endregion Constructor

        public override String ToString()
        {
            return mDesc;
        }
        public ComparisonStyle Style
        {
            get
            {
                return mStyle;
            }
        }
    }

    #region Constructor and Destructor
    public CompositeComparison()
        : base()
    {
        components = null;
        this.InitializeComponent();
        // The order fixes the item indices: 0 Binary, 1 Unicode, 2 UTF8, 3 Hex, 4 Image, so
        // SelectedIndex 3 below selects the Hex item. Setting it in code does not raise
        // SelectionChangeCommitted, which fires only on user changes.
        this.cboStyle.Items.Add(new ComparisonStyleItem(ComparisonStyle.Binary, ResourceStrings.GetText(RESOURCES.ANSI_TEXT)));
        this.cboStyle.Items.Add(new ComparisonStyleItem(ComparisonStyle.Unicode, ResourceStrings.GetText(RESOURCES.UNICODE_TEXT)));
        this.cboStyle.Items.Add(new ComparisonStyleItem(ComparisonStyle.UTF8, ResourceStrings.GetText(RESOURCES.UTF8_TEXT)));
        this.cboStyle.Items.Add(new ComparisonStyleItem(ComparisonStyle.Hex, ResourceStrings.GetText(RESOURCES.HEXADECIMAL)));
        this.cboStyle.Items.Add(new ComparisonStyleItem(ComparisonStyle.Image, ResourceStrings.GetText(RESOURCES.PICTURE)));
        this.cboStyle.SelectedIndex = 3;
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (components != null)
            {
                components.Dispose();
            }
        }
        base.Dispose(disposing);
    }
    #endregion

    #region Windows Form Designer generated code
    private void InitializeComponent()
    {
        this.cboStyle = new ComboBox();
        this.binaryComparison1 = new BinaryComparisonControl();
        this.textComparison1 = new TextComparisonView();
        this.imageComparison1 = new ImageComparisonView();
        this.SuspendLayout();
        //
        // cboStyle
        //
        this.cboStyle.Anchor = (((AnchorStyles.Top | AnchorStyles.Left)
           | AnchorStyles.Right));
        this.cboStyle.DropDownStyle = ComboBoxStyle.DropDownList;
        this.cboStyle.Font = new System.Drawing.Font("Tahoma", 8.25f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.cboStyle.Location = new System.Drawing.Point(8, 8);
        this.cboStyle.Name = "cboStyle";
        this.cboStyle.Size = new System.Drawing.Size(544, 21);
        this.cboStyle.TabIndex = 0;
        this.cboStyle.SelectionChangeCommitted += new System.EventHandler(this.combobox1_SelectionChangeCommitted);
        //
        // binaryComparison1
        //
        this.binaryComparison1.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
           | AnchorStyles.Left)
           | AnchorStyles.Right);
        this.binaryComparison1.Location = new System.Drawing.Point(8, 40);
        this.binaryComparison1.Name = "binaryComparison1";
        this.binaryComparison1.Size = new System.Drawing.Size(544, 264);
        this.binaryComparison1.TabIndex = 1;
        this.binaryComparison1.Visible = false;
        //
        // textComparison1
        //
        this.textComparison1.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
           | AnchorStyles.Left)
           | AnchorStyles.Right);
        this.textComparison1.Location = new System.Drawing.Point(8, 40);
        this.textComparison1.Name = "textComparison1";
        this.textComparison1.Size = new System.Drawing.Size(544, 264);
        this.textComparison1.TabIndex = 2;
        this.textComparison1.Visible = false;
        //
        // imageComparison1
        //
        this.imageComparison1.Anchor = (((AnchorStyles.Top | AnchorStyles.Bottom)
           | AnchorStyles.Left)
           | AnchorStyles.Right);
        this.imageComparison1.Location = new System.Drawing.Point(8, 40);
        this.imageComparison1.Name = "imageComparison1";
        this.imageComparison1.Size = new System.Drawing.Size(544, 264);
        this.imageComparison1.TabIndex = 3;
        this.imageComparison1.Visible = false;
        //
        // Controls
        //
        this.Controls.Add(this.imageComparison1);
        this.Controls.Add(this.textComparison1);
        this.Controls.Add(this.binaryComparison1);
        this.Controls.Add(this.cboStyle);
        this.Name = "CompositeComparison";
        this.Size = new System.Drawing.Size(560, 312);
        this.ResumeLayout(false);

    }
    #endregion

    public void SetData(Byte[] leftValue, Byte[] rightValue)
    {
        // The arrays are kept as given; displayBinary and displayImage read these fields, so both
        // must be set before either runs.
        mLeftArray = leftValue;
        mRightArray = rightValue;
        setStyle();
    }
    private void displayBinary()
    {
        // The other two views are hidden so that only one of the three stacked views shows.
        binaryComparison1.CompareBytes(mLeftArray, mRightArray);
        binaryComparison1.Visible = true;
        imageComparison1.Visible = false;
        textComparison1.Visible = false;
        enableComboBoxItem(4);
        Refresh();
    }

    /// <summary>
    /// The picture panel is shown even when LoadImages returns false. The caller gets that result and
    /// decides what to do with it.
    /// </summary>
    private bool displayImage()
    {
        bool bRetVal = imageComparison1.LoadImages(mLeftArray, mRightArray);
        binaryComparison1.Visible = false;
        imageComparison1.Visible = true;
        textComparison1.Visible = false;
        enableComboBoxItem(5);
        Refresh();
        return bRetVal;
    }

    private void combobox1_SelectionChangeCommitted(object sender, EventArgs e)
    {
        // The cast holds because the constructor adds only ComparisonStyleItem objects. The change
        // goes through the SelectedStyle property rather than straight to a display method.
        ComparisonStyle style = ((ComparisonStyleItem)cboStyle.SelectedItem).Style;
        SelectedStyle = style;
    }
}
