/// <summary>
/// The other half of SplashScreen: the start-up steps it reports.
/// </summary>
internal partial class SplashScreen
{
	/// <summary>
	/// Shows the text of start-up step n (0 clears it) and repaints at once.
	/// </summary>
	public void SetProgress(int step)
	{
		UpdateStatus(step);
	}

	private void UpdateStatus(int step)
	{
		statusLabel.Text = step == 0 ? string.Empty : m_resMan.GetString("Status." + step);
		statusLabel.Refresh();
	}
}
