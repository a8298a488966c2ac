/*
 * Declares how a rule type and a descriptor object become an array of rules.
 */
namespace ZalriLio.CommandLine.Common
{
	public interface IRuleFactory
	{
		Rule[] CreateRule(RuleType type, object descriptor);
	}
}
