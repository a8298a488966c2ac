/*
 * The three kinds of rule, passed to IRuleFactory.CreateRule along with a descriptor.
 */
namespace ZalriLio.CommandLine.Common
{
	public enum RuleType
	{
		Include,
		Exclude,
		Keep
	}
}
