using System;
using System.Text.RegularExpressions;

namespace ZalriLio.CommandLine.Common
{
	/// <summary>
	/// One include, exclude or keep rule: for targets of kind Target, a value must meet Constraint
	/// against Value. The Matcher decides whether the rule applies to a target and matches it.
	/// </summary>
	public class Rule
	{
		private readonly RuleType m_Type;
		private readonly string m_Target;
		private readonly RuleConstraintType m_Constraint;
		private readonly object m_Value;
		private IRuleMatcher m_Matcher;

		public Rule(RuleType type, string target, RuleConstraintType constraint, object value)
		{
			m_Type = type;
			m_Target = target;
			m_Constraint = constraint;
			m_Value = value;
		}

		public RuleType Type
		{
			get { return m_Type; }
		}

		public string Target
		{
			get { return m_Target; }
		}

		public RuleConstraintType Constraint
		{
			get { return m_Constraint; }
		}

		public object Value
		{
			get { return m_Value; }
		}

		public IRuleMatcher Matcher
		{
			get { return m_Matcher; }
			set { m_Matcher = value; }
		}

		/// <summary>
		/// Whether value meets the constraint against the rule's Value. Strings compare without
		/// regard to case; Matches and DoesNotMatch take Value as a regular expression that must
		/// match the whole of value, Equals and NotEquals as a name.
		/// </summary>
		public bool IsSatisfiedBy(object value)
		{
			switch (m_Constraint)
			{
				case RuleConstraintType.Matches:
				case RuleConstraintType.DoesNotMatch:
					bool matches = value != null && Regex.IsMatch(value.ToString(), "^(?:" + m_Value + ")$", RegexOptions.IgnoreCase);
					return matches == (m_Constraint == RuleConstraintType.Matches);
			}
			bool equal = string.Equals(value as string, m_Value as string, StringComparison.OrdinalIgnoreCase);
			return equal == (m_Constraint == RuleConstraintType.Equals);
		}
	}
}
