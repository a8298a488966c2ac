using System.Windows.Forms;

/// <summary>
/// How a text format lays its text out.
/// </summary>
internal enum FormatMode
{
	Left,
	Center,
	Right
}

internal partial class TextFormat
{
	private FormatMode mode;
}

/// <summary>
/// The trial dialog's big text of the days left in the trial.
/// </summary>
internal class TrialDaysLabel : TextBox
{
	private int numberOfDays;

	public TrialDaysLabel()
	{
		Multiline = true;
		ReadOnly = true;
		BorderStyle = BorderStyle.None;
		TabStop = false;
	}

	public int NumberOfDays
	{
		get { return numberOfDays; }
		set { numberOfDays = value; }
	}
}

internal partial class FormattableLabel
{
	/// <summary>
	/// Puts the text into the inner box once it is visible and changed, aligned, in the font and
	/// colour of the first format when there is one.
	/// </summary>
	private void RefreshDisplay()
	{
		if (!needsUpdate || !Visible)
		{
			return;
		}
		innerRtfBox.Text = text;
		innerRtfBox.SelectAll();
		innerRtfBox.SelectionAlignment = alignment;
		TextFormat format = formats != null && formats.Count > 0 ? (TextFormat)formats[0] : null;
		if (format != null)
		{
			innerRtfBox.SelectionFont = format.TextFont;
			innerRtfBox.SelectionColor = format.TextColor;
		}
		innerRtfBox.Select(0, 0);
		needsUpdate = false;
	}
}
