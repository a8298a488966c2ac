/*
 * Holds appended text together with a parallel array of per-character colour codes and a list of
 * line start offsets. BaseTextBox draws from these through the overridden line, colour and brush
 * members. Callers call Reset, then alternate SetCurrentColour and AppendText, and finish with
 * RefreshLayout so the widest line and the scroll bars reflect the new content.
 */
using System;
using System.Windows.Forms;
using ZalriLio.SQL.Controls;
using System.Drawing;
using System.Text;


/// <summary>
/// </summary>
internal class ByteDiffTextBox : BaseTextBox
{
    /// <summary>
    /// Character offset at which each line begins; entry 0 is always 0.
    /// </summary>
    System.Collections.ArrayList m_LineStarts;

    Brush m_RedBrush = new SolidBrush(Color.Red);
    Brush m_GreenBrush = new SolidBrush(Color.Green);
    Brush m_BlueBrush = new SolidBrush(Color.Blue);

    /// <summary>
    /// One code per appended character: 0 black, 1 red, 2 green, 3 blue.
    /// </summary>
    byte[] m_Colours = null;
    System.Text.StringBuilder m_Text = null;
    int m_Length = 0;

    byte m_CurrentColour = 0;

    int m_MaxLineLength = 0;
    int m_CurrentLineLength = 0;
    
    int m_LineCount = 0;


    public ByteDiffTextBox()
    {
        this.Reset();
        CalculateLayout();
        SetupScrollBars();
    }

    public void Reset()
    {
        m_Text = new System.Text.StringBuilder();
        m_Length = 0;
        m_CurrentColour = 0;
        m_Colours = new byte[65536];
        m_LineStarts = new System.Collections.ArrayList();
        m_MaxLineLength = 0;
        m_CurrentLineLength = 0;
        // An empty buffer still counts as one line, matching the single start offset 0.
        m_LineCount = 1;
        m_LineStarts = new System.Collections.ArrayList();
        m_LineStarts.Add(0);
    }

    public unsafe void AppendChar(char c)
    {
        m_Text.Append(c);

        // The array grows in 65536-byte steps; appending the 65537th character copies the codes
        // into a 131072-byte array.
        if (m_Length >= m_Colours.Length)
        {
            byte[] by = new byte[m_Colours.Length + 65536];

            fixed (byte* original = &m_Colours[0])
            {
                fixed (byte* newData = &by[0])
                {
                    for (int i = 0; i < m_Colours.Length; i++)
                    {
                        newData[i] = original[i];
                    }
                }
            }

            m_Colours = by;
        }

        if (c == '\n')
        {
            if (m_CurrentLineLength > m_MaxLineLength)
            {
                m_MaxLineLength = m_CurrentLineLength;
            }

            // The next line starts just after the newline, e.g. a newline at offset 119 starts the
            // next line at 120.
            m_LineStarts.Add(m_Length + 1);
            m_CurrentLineLength = 0;

            m_LineCount++;
        }
        else
        {
            m_CurrentLineLength++;
        }

        // Newlines get a colour entry too, so codes stay indexed by character offset.
        m_Colours[m_Length] = m_CurrentColour;
        m_Length++;
    }

    public void AppendText(string s)
    {
        if (s == null)
            return;

        foreach (char c in s)
        {
            this.AppendChar(c);
        }
    }


    /// <summary>
    /// Black returns early; a colour other than the four known ones leaves the current code
    /// unchanged.
    /// </summary>
    public void SetCurrentColour(Color color)
    {
        if (color == Color.Black)
        {
            m_CurrentColour = 0;
            return;
        }
        else if (color == Color.Red)
        {
            m_CurrentColour = 1;
        }

        if (color == Color.Green)
        {
            m_CurrentColour = 2;
        }

        if (color == Color.Blue)
        {
            m_CurrentColour = 3;
        }
    }

    protected override int MaxLineLength
    {
        get { return m_MaxLineLength; }
    }

    protected override int LineCount
    {
        get { return m_LineCount; }
    }

    protected override string GetLineText(int lineIndex)
    {
        int start = (int)GetStartIndexOfLine(lineIndex);
        int end = (int)GetStartIndexOfLine(lineIndex + 1) - 1;

        if (end <= start)
        {
            return "";
        }

        return m_Text.ToString(start, end - start);
    }

    protected override long GetStartIndexOfLine(int lineIndex)
    {
        if (lineIndex < 0)
        {
            return 0;
        }
        // Past the last recorded line, Length+1 is returned so the final line without a trailing
        // newline still ends at the end of the text.
        if (lineIndex >= m_LineStarts.Count)
        {
            return m_Text.Length + 1;
        }

        return (int)m_LineStarts[lineIndex];
    }

    protected override Color GetColourOfCharacter(long charIndex)
    {
        // Offsets beyond the appended text but inside the array read as code 0, which is black.
        if ((charIndex < 0) || (charIndex >= m_Colours.Length))
        {
            return Color.Black;
        }

        switch(m_Colours[charIndex])
        {
            case 0:
                return Color.Black;
            case 1:
                return Color.Red;
            case 2:
                return Color.Green;
            case 3:
                return Color.Blue;
            default:
                return Color.Black;
        }
    }


    /// <summary>
    /// Returns null for black and any colour other than red, blue or green.
    /// </summary>
    protected override Brush GetTextBrush(Color foreColor)
    {
        if (foreColor == Color.Red)
        {
            return m_RedBrush;
        }
        else if (foreColor == Color.Blue)
        {
            return m_BlueBrush;
        }
        else if (foreColor == Color.Green)
        {
            return m_GreenBrush;
        }

        return null;
    }


    /// <summary>
    /// AppendChar only updates the maximum line length at a newline, so the unterminated last line
    /// is counted here before layout and scroll bars are recalculated.
    /// </summary>
    public void RefreshLayout()
    {
        if (m_CurrentLineLength > m_MaxLineLength)
        {
            m_MaxLineLength = m_CurrentLineLength;
        }
        CalculateLayout();
        SetupScrollBars();
    }

}
