namespace ZalriLio.SQL.Controls
{
	/// <summary>
	/// The work a progress dialog runs on its worker thread.
	/// </summary>
	public delegate void ProgressDialogStart();
}
