/*
 * Picks the IRuleMatcher that will evaluate a given rule.
 */
namespace ZalriLio.CommandLine.Common
{
	public interface IRuleMatcherFactory
	{
		IRuleMatcher CreateMatcher(Rule rule);
	}
}
