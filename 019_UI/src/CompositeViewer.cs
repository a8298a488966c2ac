/*
 * Shows a single byte array as hex, text or a picture, picked from a drop-down. A hex viewer, a
 * picture box and a text box are stacked, and each display method makes one of them visible.
 * SetData stores the array and calls setStyle. A user's pick in the drop-down assigns
 * SelectedStyle. displayImage reports whether the bytes could be decoded, and it still switches to
 * the picture box when they could not.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using ZalriLio.SQLDataCompare.Engine;
using System.IO;
using ZalriLio.SQLDataCompare.UI;

internal partial class CompositeViewer : UserControl
{
    #region Member Variables and Types
    private ComboBox cboStyle;
    private PictureBox pictureBox1;
    private HexViewer hexViewer1;
    private System.ComponentModel.Container components = null;

    private ByteDiffTextBox rtfText;
    private byte[] mArray;

    private partial class ViewerStyleItem
    {
        private System.String mDesc;
        #endregion Member Variables and Types

        #region Constructor
        public ViewerStyleItem(ViewerStyle style, String Description)
        {
            mStyle = style;
            mDesc = Description;
        }
        #endregion Constructor

        public override String ToString()
        {
            return mDesc;
        }
        public ViewerStyle Style
        {
            get
            {
                return mStyle;
            }
        }

    }

    #region Constructor and Destructor
    public CompositeViewer()
        : base()
    {
        components = null;
        InitializeComponent();
        // The order fixes the indices 0 Binary, 1 Unicode, 2 UTF8, 3 Hex, 4 Image; SelectedIndex 3
        // selects Hex without raising SelectionChangeCommitted.
        this.cboStyle.Items.Add(new ViewerStyleItem(ViewerStyle.Binary, ResourceStrings.GetText(RESOURCES.ANSI_TEXT)));
        this.cboStyle.Items.Add(new ViewerStyleItem(ViewerStyle.Unicode, ResourceStrings.GetText(RESOURCES.UNICODE_TEXT)));
        this.cboStyle.Items.Add(new ViewerStyleItem(ViewerStyle.UTF8, ResourceStrings.GetText(RESOURCES.UTF8_TEXT)));
        this.cboStyle.Items.Add(new ViewerStyleItem(ViewerStyle.Hex, ResourceStrings.GetText(RESOURCES.HEXADECIMAL)));
        this.cboStyle.Items.Add(new ViewerStyleItem(ViewerStyle.Image, ResourceStrings.GetText(RESOURCES.PICTURE)));
        this.cboStyle.SelectedIndex = 3;
    }

    public void SetData(Byte[] bytearray)
    {
        // The array is stored as given and read later by the display methods.
        mArray = bytearray;
        setStyle();
    }

    private void displayBinary()
    {
        hexViewer1.DisplayBytes(mArray);
        hexViewer1.Visible = true;
        pictureBox1.Visible = false;
        rtfText.Visible = false;
        enableComboBoxItem(4);
        Refresh();
    }

    private bool displayImage()
    {
        Image image = null;
        bool bError = false;
        // A null or empty array skips decoding. The image stays null, the picture box is cleared,
        // and the method returns true because bError is still false.
        if (mArray != null && mArray.Length > 0)
        {
            // This constructor wraps the existing array without copying it, read-only and with its
            // buffer not exposed.
            MemoryStream ms = new MemoryStream(mArray, 0, mArray.Length, false, false);
            try
            {
                // Any decoding failure is caught and only recorded. The panel still switches to an
                // empty picture box, and the caller gets false.
                image = Image.FromStream(ms);
            }
            catch
            {
                bError = true;
            }
            // The stream is closed only when no image came out. An Image made by FromStream keeps
            // reading from its source stream, so closing it after success would break later
            // drawing.
            if (image == null)
            {
                ms.Close();
            }
        }

        pictureBox1.Image = image;
        pictureBox1.Visible = true;
        hexViewer1.Visible = false;
        rtfText.Visible = false;
        enableComboBoxItem(5);
        Refresh();
        return !bError;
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
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CompositeViewer));
        this.cboStyle = new System.Windows.Forms.ComboBox();
        this.pictureBox1 = new System.Windows.Forms.PictureBox();
        this.rtfText = new ByteDiffTextBox();
        this.hexViewer1 = new HexViewer();
        this.SuspendLayout();
        // 
        // cboStyle
        // 
        this.cboStyle.AccessibleDescription = resources.GetString("cboStyle.AccessibleDescription");
        this.cboStyle.AccessibleName = resources.GetString("cboStyle.AccessibleName");
        this.cboStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("cboStyle.Anchor")));
        this.cboStyle.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("cboStyle.BackgroundImage")));
        this.cboStyle.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("cboStyle.Dock")));
        this.cboStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.cboStyle.Enabled = ((bool)(resources.GetObject("cboStyle.Enabled")));
        this.cboStyle.Font = ((System.Drawing.Font)(resources.GetObject("cboStyle.Font")));
        this.cboStyle.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("cboStyle.ImeMode")));
        this.cboStyle.IntegralHeight = ((bool)(resources.GetObject("cboStyle.IntegralHeight")));
        this.cboStyle.ItemHeight = ((int)(resources.GetObject("cboStyle.ItemHeight")));
        this.cboStyle.Location = ((System.Drawing.Point)(resources.GetObject("cboStyle.Location")));
        this.cboStyle.MaxDropDownItems = ((int)(resources.GetObject("cboStyle.MaxDropDownItems")));
        this.cboStyle.MaxLength = ((int)(resources.GetObject("cboStyle.MaxLength")));
        this.cboStyle.Name = "cboStyle";
        this.cboStyle.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("cboStyle.RightToLeft")));
        this.cboStyle.Size = ((System.Drawing.Size)(resources.GetObject("cboStyle.Size")));
        this.cboStyle.TabIndex = ((int)(resources.GetObject("cboStyle.TabIndex")));
        this.cboStyle.Text = resources.GetString("cboStyle.Text");
        this.cboStyle.Visible = ((bool)(resources.GetObject("cboStyle.Visible")));
        this.cboStyle.SelectedIndexChanged += new System.EventHandler(this.combobox1_SelectedIndexChanged);
        this.cboStyle.SelectionChangeCommitted += new System.EventHandler(this.combobox1_SelectionChangeCommitted);
        // 
        // pictureBox1
        // 
        this.pictureBox1.AccessibleDescription = resources.GetString("pictureBox1.AccessibleDescription");
        this.pictureBox1.AccessibleName = resources.GetString("pictureBox1.AccessibleName");
        this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pictureBox1.Anchor")));
        this.pictureBox1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pictureBox1.BackgroundImage")));
        this.pictureBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.pictureBox1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pictureBox1.Dock")));
        this.pictureBox1.Enabled = ((bool)(resources.GetObject("pictureBox1.Enabled")));
        this.pictureBox1.Font = ((System.Drawing.Font)(resources.GetObject("pictureBox1.Font")));
        this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
        this.pictureBox1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pictureBox1.ImeMode")));
        this.pictureBox1.Location = ((System.Drawing.Point)(resources.GetObject("pictureBox1.Location")));
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pictureBox1.RightToLeft")));
        this.pictureBox1.Size = ((System.Drawing.Size)(resources.GetObject("pictureBox1.Size")));
        this.pictureBox1.SizeMode = ((System.Windows.Forms.PictureBoxSizeMode)(resources.GetObject("pictureBox1.SizeMode")));
        this.pictureBox1.TabIndex = ((int)(resources.GetObject("pictureBox1.TabIndex")));
        this.pictureBox1.TabStop = false;
        this.pictureBox1.Text = resources.GetString("pictureBox1.Text");
        this.pictureBox1.Visible = ((bool)(resources.GetObject("pictureBox1.Visible")));
        // 
        // rtfText
        // 
        this.rtfText.AccessibleDescription = resources.GetString("rtfText.AccessibleDescription");
        this.rtfText.AccessibleName = resources.GetString("rtfText.AccessibleName");
        this.rtfText.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rtfText.Anchor")));
        this.rtfText.AutoScroll = ((bool)(resources.GetObject("rtfText.AutoScroll")));
        this.rtfText.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("rtfText.AutoScrollMargin")));
        this.rtfText.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("rtfText.AutoScrollMinSize")));
        this.rtfText.BackColor = System.Drawing.SystemColors.Window;
        this.rtfText.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rtfText.BackgroundImage")));
        this.rtfText.Cursor = System.Windows.Forms.Cursors.Arrow;
        this.rtfText.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rtfText.Dock")));
        this.rtfText.Enabled = ((bool)(resources.GetObject("rtfText.Enabled")));
        this.rtfText.Font = ((System.Drawing.Font)(resources.GetObject("rtfText.Font")));
        this.rtfText.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rtfText.ImeMode")));
        this.rtfText.Location = ((System.Drawing.Point)(resources.GetObject("rtfText.Location")));
        this.rtfText.Name = "rtfText";
        this.rtfText.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rtfText.RightToLeft")));
        this.rtfText.Size = ((System.Drawing.Size)(resources.GetObject("rtfText.Size")));
        this.rtfText.TabIndex = ((int)(resources.GetObject("rtfText.TabIndex")));
        this.rtfText.TabWidth = 4;
        this.rtfText.TopLeftCharacterPosition = new System.Drawing.Point(0, 0);
        this.rtfText.Visible = ((bool)(resources.GetObject("rtfText.Visible")));
        // 
        // hexViewer1
        // 
        this.hexViewer1.AccessibleDescription = resources.GetString("hexViewer1.AccessibleDescription");
        this.hexViewer1.AccessibleName = resources.GetString("hexViewer1.AccessibleName");
        this.hexViewer1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("hexViewer1.Anchor")));
        this.hexViewer1.AutoScroll = ((bool)(resources.GetObject("hexViewer1.AutoScroll")));
        this.hexViewer1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("hexViewer1.AutoScrollMargin")));
        this.hexViewer1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("hexViewer1.AutoScrollMinSize")));
        this.hexViewer1.BackColor = System.Drawing.SystemColors.Window;
        this.hexViewer1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("hexViewer1.BackgroundImage")));
        this.hexViewer1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("hexViewer1.Dock")));
        this.hexViewer1.Enabled = ((bool)(resources.GetObject("hexViewer1.Enabled")));
        this.hexViewer1.Font = ((System.Drawing.Font)(resources.GetObject("hexViewer1.Font")));
        this.hexViewer1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("hexViewer1.ImeMode")));
        this.hexViewer1.Location = ((System.Drawing.Point)(resources.GetObject("hexViewer1.Location")));
        this.hexViewer1.Name = "hexViewer1";
        this.hexViewer1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("hexViewer1.RightToLeft")));
        this.hexViewer1.Size = ((System.Drawing.Size)(resources.GetObject("hexViewer1.Size")));
        this.hexViewer1.TabIndex = ((int)(resources.GetObject("hexViewer1.TabIndex")));
        this.hexViewer1.Visible = ((bool)(resources.GetObject("hexViewer1.Visible")));
        // 
        // CompositeViewer
        // 
        this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
        this.AccessibleName = resources.GetString("$this.AccessibleName");
        this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
        this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
        this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
        this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
        this.Controls.Add(this.rtfText);
        this.Controls.Add(this.pictureBox1);
        this.Controls.Add(this.cboStyle);
        this.Controls.Add(this.hexViewer1);
        this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
        this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
        this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
        this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
        this.Name = "CompositeViewer";
        this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
        this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
        this.ResumeLayout(false);

    }
    #endregion

    private void combobox1_SelectionChangeCommitted(object sender, EventArgs e)
    {
        // The cast holds because only ViewerStyleItem objects are added in the constructor.
        ViewerStyle style = ((ViewerStyleItem)cboStyle.SelectedItem).Style;
        SelectedStyle = style;
    }

    private void combobox1_SelectedIndexChanged(object sender, EventArgs e)
    {

    }
}
