/*
 * Comparison kinds a rule constraint can express: equality, ordering, and match or non-match.
 */
namespace ZalriLio.CommandLine.Common
{
	public enum RuleConstraintType
	{
		Equals,
		NotEquals,
		LessThan,
		GreaterThan,
		LessThanOrEqual,
		GreaterThanOrEqual,
		Matches,
		DoesNotMatch
	}
}
