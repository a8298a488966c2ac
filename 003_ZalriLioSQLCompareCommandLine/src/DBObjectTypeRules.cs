using System;
using System.Collections;
using System.Text.RegularExpressions;
using ZalriLio.CommandLine.Common;

namespace ZalriLio.SQLCompare.CommandLine
{
	/// <summary>
	/// Rules on database objects from /include and /exclude values: "type" (every object of that
	/// type, e.g. Table) or "type:regular expression" (those whose name matches), or a list
	/// [type, name] that names one object (the packager's project lists).
	/// </summary>
	public class DBObjectTypeRuleFactory : IRuleFactory
	{
		public Rule[] CreateRule(RuleType type, object descriptor)
		{
			IList pair = descriptor as IList;
			if (pair != null)
			{
				return new Rule[] { new Rule(type, pair[0].ToString(), RuleConstraintType.Equals, pair[1].ToString()) };
			}
			string text = descriptor.ToString();
			int colon = text.IndexOf(':');
			if (colon < 0)
			{
				return new Rule[] { new Rule(type, text.Trim(), RuleConstraintType.Matches, ".*") };
			}
			return new Rule[] { new Rule(type, text.Substring(0, colon).Trim(), RuleConstraintType.Matches, text.Substring(colon + 1)) };
		}
	}

	/// <summary>
	/// Matchers of the rules of DBObjectTypeRuleFactory. A target is an object type's name, its
	/// values the object's names (e.g. [dbo].[Orders], dbo.Orders, Orders); a rule matches when the
	/// type is its Target and one name meets it. Names compare with case only when caseSensitive
	/// (the option CaseSensitiveObjectDefinition).
	/// </summary>
	public class DBObjectTypeRuleMatcherFactory : IRuleMatcherFactory, IRuleMatcher
	{
		private readonly bool caseSensitive;

		public DBObjectTypeRuleMatcherFactory(bool caseSensitive)
		{
			this.caseSensitive = caseSensitive;
		}

		public IRuleMatcher CreateMatcher(Rule rule)
		{
			return this;
		}

		/// <summary>
		/// An object of another type does not match (so include rules leave it out).
		/// </summary>
		public RuleMatchResult Matches(Rule rule, string target, params object[] targetValues)
		{
			if (!string.Equals(rule.Target, target, StringComparison.OrdinalIgnoreCase))
			{
				return RuleMatchResult.DoesNotMatch;
			}
			foreach (object value in targetValues)
			{
				if (!caseSensitive ? rule.IsSatisfiedBy(value)
					: rule.Constraint == RuleConstraintType.Equals ? string.Equals((string)rule.Value, (string)value)
					: Regex.IsMatch((string)value, "^(?:" + rule.Value + ")$"))
				{
					return RuleMatchResult.Matches;
				}
			}
			return RuleMatchResult.DoesNotMatch;
		}
	}
}
