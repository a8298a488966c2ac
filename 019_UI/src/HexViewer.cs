/*
 * User control that shows a byte array as lowercase hex pairs in a ByteDiffTextBox, with a space
 * after each byte and a line break after every 40 bytes.
 */
using System.ComponentModel;
using System.Windows.Forms;

internal class HexViewer : System.Windows.Forms.UserControl
{
    private ByteDiffTextBox rtfHex;
    private System.ComponentModel.Container components = null;

    public HexViewer()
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
        this.rtfHex = new ByteDiffTextBox();
        base.SuspendLayout();
        this.rtfHex.Cursor = System.Windows.Forms.Cursors.Arrow;
        this.rtfHex.Dock = System.Windows.Forms.DockStyle.Fill;
        this.rtfHex.Font = new System.Drawing.Font("Courier New", 9.75f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, 0);
        this.rtfHex.Location = new System.Drawing.Point(0, 0);
        this.rtfHex.Name = "rtfHex";
        this.rtfHex.TabIndex = 6;
        this.rtfHex.TabWidth = 4;
        this.rtfHex.TopLeftCharacterPosition = new System.Drawing.Point(0, 0);
        base.Controls.Add(this.rtfHex);
        base.Name = "HexViewer";
        base.ResumeLayout(false);
    }

    public void DisplayBytes(byte[] data)
    {
        this.rtfHex.Reset();
        // A null array leaves the box as Reset cleared it and skips RefreshLayout.
        if (data != null)
        {
            string[] strArray = new string[] { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "a", "b", "c", "d", "e", "f" };
            for (int i = 0; i < data.Length; i++)
            {
                // The high nibble, then the low nibble, index the digit table; for 0xA7 this gives
                // "a" and "7", so the text appended is "a7 ".
                string text = strArray[(data[i] & 240) >> 4] + strArray[data[i] & 15] + ' ';
                this.rtfHex.AppendText(text);
                if ((((i + 1) % 40) == 0))
                {
                    this.rtfHex.AppendText("\n");
                }
            }
            this.rtfHex.RefreshLayout();
        }
    }
}
