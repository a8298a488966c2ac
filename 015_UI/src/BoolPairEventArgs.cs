/*
 * Carries two flags, read back as first and second, for the comparison-state and package-state
 * change events.
 */
using System;
using ZalriLio.SQL.Shared;

//graphics refresh event
internal class BoolPairEventArgs : EventArgs
{
	//fields
	private bool first;
	private bool second;

	// constructor
	public BoolPairEventArgs(bool bOne, bool bTwo)
	{
		first = bOne;
		second = bTwo;
	}

	public bool GetFirstFlag()
	{
		return first;
	}

	public bool GetSecondFlag()
	{
		return second;
	}
}
