using System;
using System.Drawing;
using System.Windows.Forms;
using ZalriLio.SQLDataCompare.Engine;

/// <summary>
/// The pop-up that shows a cell's whole value: text in a text box, binary values in CompositeViewer,
/// and a pair of values (one from each database) side by side in TextComparisonView or
/// CompositeComparison. Each Set call shows the pop-up; closing it only hides it.
/// </summary>
internal class ValueEditor : Form
{
    private TextBox m_Text;
    private CompositeViewer m_Viewer;
    private TextComparisonView m_TextComparison;
    private CompositeComparison m_Comparison;

    public ValueEditor()
    {
        m_Text = new TextBox();
        m_Text.Multiline = true;
        m_Text.ReadOnly = true;
        m_Text.ScrollBars = ScrollBars.Both;
        m_Text.WordWrap = false;
        m_Text.BackColor = SystemColors.Window;
        m_Viewer = new CompositeViewer();
        m_TextComparison = new TextComparisonView();
        m_Comparison = new CompositeComparison();
        foreach (Control control in new Control[] { m_Text, m_Viewer, m_TextComparison, m_Comparison })
        {
            control.Dock = DockStyle.Fill;
            control.Visible = false;
            Controls.Add(control);
        }
        FormBorderStyle = FormBorderStyle.SizableToolWindow;
        ShowInTaskbar = false;
        StartPosition = FormStartPosition.CenterParent;
        ClientSize = new Size(600, 320);
    }

    /// <summary>
    /// One value as text; null shows as &lt;NULL&gt;.
    /// </summary>
    public void SetContents(object value)
    {
        m_Text.Text = value == null ? "<NULL>" : value.ToString().Replace("\r\n", "\n").Replace("\n", "\r\n");
        ShowOnly(m_Text);
    }

    /// <summary>
    /// Two values as text, line against line.
    /// </summary>
    public void SetContents(object value1, object value2)
    {
        m_TextComparison.CompareTexts(value1 == null ? null : value1.ToString(), value2 == null ? null : value2.ToString());
        ShowOnly(m_TextComparison);
    }

    /// <summary>
    /// One binary value (a Blob, or null).
    /// </summary>
    public void SetBinaryContents(object value)
    {
        m_Viewer.SetData(GetBytes(value));
        ShowOnly(m_Viewer);
    }

    /// <summary>
    /// Two binary values side by side.
    /// </summary>
    public void SetBinaryContents(object value1, object value2)
    {
        m_Comparison.SetData(GetBytes(value1), GetBytes(value2));
        ShowOnly(m_Comparison);
    }

    private static byte[] GetBytes(object value)
    {
        Blob blob = value as Blob;
        return blob == null ? null : blob.Bytes;
    }

    private void ShowOnly(Control shown)
    {
        foreach (Control control in Controls)
            control.Visible = control == shown;
        if (!Visible)
            Show();
        else
            BringToFront();
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        if (e.CloseReason == CloseReason.UserClosing)
        {
            e.Cancel = true;
            Hide();
        }
        base.OnFormClosing(e);
    }
}
