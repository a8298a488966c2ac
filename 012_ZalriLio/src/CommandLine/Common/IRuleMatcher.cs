/*
 * Checks one rule against a target string plus optional values, giving one of three
 * RuleMatchResult outcomes.
 */
namespace ZalriLio.CommandLine.Common
{
	public interface IRuleMatcher
	{
		RuleMatchResult Matches(Rule rule, string target, params object[] targetValues);
	}
}
