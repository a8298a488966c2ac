namespace ZalriLio.SQL.Controls
{
	/// <summary>
	/// The program a progress dialog works for; it names the dialog's window.
	/// </summary>
	public enum Product
	{
		SqlCompare,
		SQLDataCompare
	}
}
