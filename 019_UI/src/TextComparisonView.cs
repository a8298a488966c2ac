using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ZalriLio.SQL.Shared;

/// <summary>
/// Shows two texts side by side, line against line: lines that differ are blue on the left and red
/// on the right, a line one side lacks is left empty on that side. Both sides scroll together.
/// </summary>
internal class TextComparisonView : UserControl
{
    private ByteDiffTextBox m_LeftText;
    private ByteDiffTextBox m_RightText;

    public TextComparisonView()
    {
        m_LeftText = new ByteDiffTextBox();
        m_RightText = new ByteDiffTextBox();
        m_LeftText.BackColor = SystemColors.Window;
        m_RightText.BackColor = SystemColors.Window;
        m_LeftText.Font = new Font(FontFamily.GenericMonospace, 9.75F);
        m_RightText.Font = m_LeftText.Font;
        m_LeftText.Scrolled += delegate { m_RightText.TopLeftCharacterPosition = m_LeftText.TopLeftCharacterPosition; };
        m_RightText.Scrolled += delegate { m_LeftText.TopLeftCharacterPosition = m_RightText.TopLeftCharacterPosition; };
        Controls.Add(m_LeftText);
        Controls.Add(m_RightText);
        Layout += delegate
        {
            int width = Math.Max(ClientSize.Width / 2, 16);
            m_LeftText.Bounds = new Rectangle(0, 0, width, ClientSize.Height);
            m_RightText.Bounds = new Rectangle(width, 0, width, ClientSize.Height);
        };
    }

    /// <summary>
    /// The encoding of a text style of ViewerStyle/ComparisonStyle: 0 ANSI, 1 Unicode, 2 UTF-8.
    /// </summary>
    internal static Encoding GetEncoding(int style)
    {
        switch (style)
        {
            case 1:
                return Encoding.Unicode;
            case 2:
                return Encoding.UTF8;
            default:
                return Encoding.Default;
        }
    }

    /// <summary>
    /// A null text shows as an empty side.
    /// </summary>
    public void CompareTexts(string left, string right)
    {
        m_LeftText.Reset();
        m_RightText.Reset();
        foreach (DiffHelper.ComparisonString line in DiffHelper.CompareStrings(left ?? "", right ?? "", true, false))
        {
            m_LeftText.SetCurrentColour(line.Different ? Color.Blue : Color.Black);
            m_RightText.SetCurrentColour(line.Different ? Color.Red : Color.Black);
            m_LeftText.AppendText((line.LeftStringPresent ? line.LeftString : "") + "\n");
            m_RightText.AppendText((line.RightStringPresent ? line.RightString : "") + "\n");
        }
        m_LeftText.RefreshLayout();
        m_RightText.RefreshLayout();
        Invalidate(true);
    }

    internal string LeftText
    {
        get { return m_LeftText.Text; }
    }
}
