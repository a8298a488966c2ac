// Stand-in for the maker's licence client (ZalriLio.Licensing.Client), which can't be had:
// the states of a trial that the programs test.
namespace ZalriLio.Licensing.Client
{
	public enum TrialStatus
	{
		// The trial is running: first use is recorded and days are left.
		TrialHasStarted,
		// The trial length has passed since first use.
		TrialExpired,
		// The record of first use is unreadable or lies in the future (clock turned back).
		TrialLocked
	}
}
