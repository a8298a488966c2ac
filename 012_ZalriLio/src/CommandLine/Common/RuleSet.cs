using System.Collections;

namespace ZalriLio.CommandLine.Common
{
	/// <summary>
	/// The rules of one command line and the factory that made them.
	/// </summary>
	public class RuleSet
	{
		private readonly IRuleFactory m_RuleFactory;
		private readonly ArrayList m_Rules = new ArrayList();

		public RuleSet(IRuleFactory ruleFactory)
		{
			m_RuleFactory = ruleFactory;
		}

		public IRuleFactory RuleFactory
		{
			get { return m_RuleFactory; }
		}

		public void AddRule(Rule rule)
		{
			m_Rules.Add(rule);
		}

		/// <summary>
		/// A matching Keep rule keeps the target whatever else matches. Otherwise a matching Exclude
		/// rule refuses it, and where Include rules apply to the target, one of them must match.
		/// Rules whose matcher says DoesNotApply are left out.
		/// </summary>
		public bool IsIncluded(string target, params object[] targetValues)
		{
			bool included = false;
			bool includeApplies = false;
			bool excluded = false;
			foreach (Rule rule in m_Rules)
			{
				RuleMatchResult result = rule.Matcher.Matches(rule, target, targetValues);
				if (result == RuleMatchResult.DoesNotApply)
				{
					continue;
				}
				bool matches = result == RuleMatchResult.Matches;
				switch (rule.Type)
				{
					case RuleType.Keep:
						if (matches)
						{
							return true;
						}
						break;
					case RuleType.Include:
						includeApplies = true;
						included |= matches;
						break;
					case RuleType.Exclude:
						excluded |= matches;
						break;
				}
			}
			return !excluded && (included || !includeApplies);
		}
	}
}
