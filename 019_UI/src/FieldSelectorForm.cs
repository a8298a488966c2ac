/*
 * Borderless form holding one CheckedListBox, exposed publicly as FieldList; every other setting
 * comes from the form's resources under the "checkedListBox1." and "$this." keys.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class FieldSelectorForm : System.Windows.Forms.Form
{
    public System.Windows.Forms.CheckedListBox FieldList;
    private System.ComponentModel.Container components = null;

    public FieldSelectorForm()
    {
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FieldSelectorForm));
        this.FieldList = new System.Windows.Forms.CheckedListBox();
        base.SuspendLayout();
        this.FieldList.AccessibleDescription = resources.GetString("checkedListBox1.AccessibleDescription");
        this.FieldList.AccessibleName = resources.GetString("checkedListBox1.AccessibleName");
        this.FieldList.Anchor = (System.Windows.Forms.AnchorStyles) resources.GetObject("checkedListBox1.Anchor");
        this.FieldList.BackgroundImage = (System.Drawing.Image) resources.GetObject("checkedListBox1.BackgroundImage");
        this.FieldList.ColumnWidth = (int) resources.GetObject("checkedListBox1.ColumnWidth");
        this.FieldList.Dock = (System.Windows.Forms.DockStyle) resources.GetObject("checkedListBox1.Dock");
        this.FieldList.Enabled = (bool) resources.GetObject("checkedListBox1.Enabled");
        this.FieldList.Font = (System.Drawing.Font) resources.GetObject("checkedListBox1.Font");
        this.FieldList.HorizontalExtent = (int) resources.GetObject("checkedListBox1.HorizontalExtent");
        this.FieldList.HorizontalScrollbar = (bool) resources.GetObject("checkedListBox1.HorizontalScrollbar");
        this.FieldList.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("checkedListBox1.ImeMode");
        this.FieldList.IntegralHeight = (bool) resources.GetObject("checkedListBox1.IntegralHeight");
        this.FieldList.Location = (System.Drawing.Point) resources.GetObject("checkedListBox1.Location");
        this.FieldList.Name = "checkedListBox1";
        this.FieldList.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("checkedListBox1.RightToLeft");
        this.FieldList.ScrollAlwaysVisible = (bool) resources.GetObject("checkedListBox1.ScrollAlwaysVisible");
        this.FieldList.Size = (System.Drawing.Size) resources.GetObject("checkedListBox1.Size");
        this.FieldList.TabIndex = (int) resources.GetObject("checkedListBox1.TabIndex");
        this.FieldList.Visible = (bool) resources.GetObject("checkedListBox1.Visible");
        base.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
        base.AccessibleName = resources.GetString("$this.AccessibleName");
        base.AutoScaleBaseSize = (System.Drawing.Size) resources.GetObject("$this.AutoScaleBaseSize");
        this.AutoScroll = (bool) resources.GetObject("$this.AutoScroll");
        base.AutoScrollMargin = (System.Drawing.Size) resources.GetObject("$this.AutoScrollMargin");
        base.AutoScrollMinSize = (System.Drawing.Size) resources.GetObject("$this.AutoScrollMinSize");
        this.BackgroundImage = (System.Drawing.Image) resources.GetObject("$this.BackgroundImage");
        base.ClientSize = (System.Drawing.Size) resources.GetObject("$this.ClientSize");
        base.Controls.Add(this.FieldList);
        base.Enabled = (bool) resources.GetObject("$this.Enabled");
        this.Font = (System.Drawing.Font) resources.GetObject("$this.Font");
        base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        base.Icon = (System.Drawing.Icon) resources.GetObject("$this.Icon");
        base.ImeMode = (System.Windows.Forms.ImeMode) resources.GetObject("$this.ImeMode");
        base.Location = (System.Drawing.Point) resources.GetObject("$this.Location");
        base.MaximumSize = (System.Drawing.Size) resources.GetObject("$this.MaximumSize");
        base.MinimumSize = (System.Drawing.Size) resources.GetObject("$this.MinimumSize");
        base.Name = "FieldSelectorForm";
        this.RightToLeft = (System.Windows.Forms.RightToLeft) resources.GetObject("$this.RightToLeft");
        base.StartPosition = (System.Windows.Forms.FormStartPosition) resources.GetObject("$this.StartPosition");
        this.Text = resources.GetString("$this.Text");
        base.ResumeLayout(false);
    }
}
