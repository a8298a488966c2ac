namespace ZalriLio.CommandLine.Common
{
	public enum RuleConstraintType
	{
		Equals,
		NotEquals,
		Matches,
		DoesNotMatch
	}
}
