/*
 * Satisfies ICancellable by holding a status handler that callers can set and read back.
 */
using ZalriLio.SQL.Shared;

internal class CancellableStatus : ICancellable
{
	//fields
	private StatusEventHandler status = null;

	public void CancelOperation()
	{
	}

	public StatusEventHandler Status
	{
		get
		{
			return status;
		}
		set
		{
			status = value;
		}
	}
}
