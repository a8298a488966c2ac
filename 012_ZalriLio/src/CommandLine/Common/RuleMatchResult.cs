/*
 * The three outcomes of checking a rule; DoesNotApply is kept apart from a failed match.
 */
namespace ZalriLio.CommandLine.Common
{
	public enum RuleMatchResult
	{
		Matches,
		DoesNotMatch,
		DoesNotApply
	}
}
