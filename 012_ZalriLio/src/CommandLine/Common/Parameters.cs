using System;
using System.Collections;

namespace ZalriLio.CommandLine.Common
{
	/// <summary>
	/// The switches of a command line by name (any case): a switch's value is its string, true for
	/// a flag, or an ArrayList of strings for a switch that may be repeated. A switch not given
	/// reads null; setting null removes it.
	/// </summary>
	public class Parameters : ICloneable
	{
		private readonly Hashtable m_Values = new Hashtable(StringComparer.OrdinalIgnoreCase);
		private RuleSet m_Rules;

		public Parameters()
		{
		}

		/// <summary>
		/// Copies the values (a repeated switch's list too) and shares the rules.
		/// </summary>
		public Parameters(Parameters other)
		{
			foreach (DictionaryEntry entry in other.m_Values)
			{
				m_Values[entry.Key] = (entry.Value is ArrayList) ? new ArrayList((ArrayList)entry.Value) : entry.Value;
			}
			m_Rules = other.m_Rules;
		}

		public object this[string name]
		{
			get { return m_Values[name]; }
			set
			{
				if (value == null)
				{
					m_Values.Remove(name);
				}
				else
				{
					m_Values[name] = value;
				}
			}
		}

		/// <summary>
		/// Null until InitRules.
		/// </summary>
		public RuleSet Rules
		{
			get { return m_Rules; }
		}

		public object Clone()
		{
			return new Parameters(this);
		}

		/// <summary>
		/// Starts a new rule set: every /include value gives Include rules and every /exclude value
		/// Exclude rules, as the factory makes them from the value, each with a matcher from the
		/// matcher factory.
		/// </summary>
		public void InitRules(IRuleFactory ruleFactory, IRuleMatcherFactory matcherFactory)
		{
			m_Rules = new RuleSet(ruleFactory);
			AddRules(RuleType.Include, this["include"], matcherFactory);
			AddRules(RuleType.Exclude, this["exclude"], matcherFactory);
		}

		private void AddRules(RuleType type, object value, IRuleMatcherFactory matcherFactory)
		{
			if (value == null)
			{
				return;
			}
			IList descriptors = (value is string) ? new object[] { value } : (IList)value;
			foreach (object descriptor in descriptors)
			{
				Rule[] rules = m_Rules.RuleFactory.CreateRule(type, descriptor);
				if (rules == null)
				{
					continue;
				}
				foreach (Rule rule in rules)
				{
					rule.Matcher = matcherFactory.CreateMatcher(rule);
					m_Rules.AddRule(rule);
				}
			}
		}
	}
}
