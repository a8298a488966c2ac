/*
 * Shows two byte arrays side by side as hex in two ByteDiffTextBox panes, with each byte coloured
 * by how it compares with its counterpart. CompareBytes resets both panes, appends coloured text,
 * then refreshes their layout. The Scrolled handlers copy each pane's scroll position to the other
 * so they move together, and every layout pass splits the width between them.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Summary description for BinaryComparison.
/// </summary>
internal class BinaryComparisonControl : System.Windows.Forms.UserControl
{
    ByteDiffTextBox m_RightText;
    ByteDiffTextBox m_LeftText;

    public BinaryComparisonControl()
    {
        this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
        base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
        this.m_RightText = new ByteDiffTextBox();
        this.m_LeftText = new ByteDiffTextBox();
        this.SuspendLayout();
        // 
        // rtfRight
        // 
        this.m_RightText.BackColor = System.Drawing.SystemColors.Window;
        this.m_RightText.Cursor = System.Windows.Forms.Cursors.Arrow;
        this.m_RightText.Font = new System.Drawing.Font("Lucida Console", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
        this.m_RightText.Location = new System.Drawing.Point(216, 0);
        this.m_RightText.Name = "rtfRight";
        this.m_RightText.Size = new System.Drawing.Size(152, 480);
        this.m_RightText.TabIndex = 6;
        this.m_RightText.TabWidth = 4;
        this.m_RightText.TopLeftCharacterPosition = new System.Drawing.Point(0, 0);
        this.m_RightText.Scrolled += new System.EventHandler(this.OnRightScrolled);
        // 
        // rtfLeft
        // 
        this.m_LeftText.BackColor = System.Drawing.SystemColors.Window;
        this.m_LeftText.Cursor = System.Windows.Forms.Cursors.Arrow;
        this.m_LeftText.Font = new System.Drawing.Font("Lucida Console", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
        this.m_LeftText.Location = new System.Drawing.Point(0, 0);
        this.m_LeftText.Name = "rtfLeft";
        this.m_LeftText.Size = new System.Drawing.Size(152, 480);
        this.m_LeftText.TabIndex = 5;
        this.m_LeftText.TabWidth = 4;
        this.m_LeftText.TopLeftCharacterPosition = new System.Drawing.Point(0, 0);
        this.m_LeftText.Scrolled += new System.EventHandler(this.OnLeftScrolled);
        // 
        // BinaryComparison
        // 
        this.Controls.Add(this.m_RightText);
        this.Controls.Add(this.m_LeftText);
        this.Name = "BinaryComparison";
        this.Size = new System.Drawing.Size(624, 424);
        this.Layout += new System.Windows.Forms.LayoutEventHandler(this.OnLayoutChanged);
        this.ResumeLayout(false);
    }

    // Split the client area evenly between the two sides, each at least 16 px wide.
    private void LayoutTextBoxes()
    {
        // Example: a width of 624 gives 312 per pane; a width of 20 gives 10, raised to 16, so the
        // right pane spans 16 to 32 and overflows the client area.
        int rightWidth = ClientSize.Width / 2;
        if (rightWidth < 16)
            rightWidth = 16;

        m_LeftText.Size = new Size(rightWidth, ClientSize.Height);
        m_RightText.Bounds = new Rectangle(rightWidth, 0, rightWidth, ClientSize.Height);
    }

    private void OnLayoutChanged(object sender, LayoutEventArgs e)
    {
        LayoutTextBoxes();
    }

    /// <summary>
    /// A null array is treated as empty, and the longer input sets the loop length; if both are
    /// null, nothing is appended.
    /// </summary>
    public void CompareBytes(byte[] data, byte[] compareTo)
    {
        m_LeftText.Reset();
        m_RightText.Reset();

        int maxLength = 0;
        if ((data != null) && (compareTo != null))
        {
            maxLength = (data.Length > compareTo.Length) ? data.Length : compareTo.Length;
        }
        else if (data != null)
        {
            maxLength = data.Length;
        }
        else if (compareTo != null)
        {
            maxLength = compareTo.Length;
        }

        string[] hex = { "0", "1", "2", "3", "4", "5", "6", "7", "8", "9", "a", "b", "c", "d", "e", "f" };
        for (int i = 0; i < maxLength; i++)
        {
            // A byte present only on the right is red on the right, one present only on the left
            // is blue on the left, equal bytes are black on both sides and differing bytes are
            // green on both.
            if ((data == null) || (i >= data.Length))
            {
                m_RightText.SetCurrentColour(Color.Red);
            }
            else if ((compareTo == null) || (i >= compareTo.Length))
            {
                m_LeftText.SetCurrentColour(Color.Blue);
            }
            else if (data[i] == compareTo[i])
            {
                m_LeftText.SetCurrentColour(Color.Black);
                m_RightText.SetCurrentColour(Color.Black);
            }
            else
            {
                m_LeftText.SetCurrentColour(Color.Green);
                m_RightText.SetCurrentColour(Color.Green);
            }

            if ((data != null) && (i < data.Length))
            {
                // Each byte becomes two lowercase hex digits and a space, e.g. 0xA7 gives "a7 ".
                string left = hex[(data[i] & 0xf0) >> 4] + hex[data[i] & 0x0f] + " ";
                m_LeftText.AppendText(left);
            }
            // The break after every 40th position is written even after one side has run out of
            // bytes, so both panes keep the same line numbering for synchronised scrolling.
            if ((i + 1) % 40 == 0)
            {
                m_LeftText.AppendText("\n");
            }

            if ((compareTo != null) && (i < compareTo.Length))
            {
                string right = hex[(compareTo[i] & 0xf0) >> 4] + hex[compareTo[i] & 0x0f] + " ";
                m_RightText.AppendText(right);
            }
            if ((i + 1) % 40 == 0)
            {
                m_RightText.AppendText("\n");
            }
        }

        // Needed after appending, since the panes only update their line width and scroll bars
        // here.
        m_LeftText.RefreshLayout();
        m_RightText.RefreshLayout();
    }

    void OnLeftScrolled(object sender, System.EventArgs e)
    {
        m_RightText.TopLeftCharacterPosition = m_LeftText.TopLeftCharacterPosition;
    }

    void OnRightScrolled(object sender, System.EventArgs e)
    {
        m_LeftText.TopLeftCharacterPosition = m_RightText.TopLeftCharacterPosition;
    }
}
