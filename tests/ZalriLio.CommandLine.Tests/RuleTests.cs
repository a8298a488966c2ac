using System.Collections;
using Xunit;
using ZalriLio.CommandLine.Common;

namespace ZalriLio.CommandLine.Tests
{
	/// <summary>
	/// Rules on "type:name" (a switch value) or [type, name] (a list, as a project gives them): the
	/// rule applies to objects of that type; the name is a pattern.
	/// </summary>
	public class TypeNameRuleFactory : IRuleFactory, IRuleMatcherFactory, IRuleMatcher
	{
		public Rule[] CreateRule(RuleType type, object descriptor)
		{
			IList parts = (descriptor is string) ? ((string)descriptor).Split(new[] { ':' }, 2) : (IList)descriptor;
			return new[] { new Rule(type, (string)parts[0], RuleConstraintType.Matches, parts[1]) };
		}

		public IRuleMatcher CreateMatcher(Rule rule)
		{
			return this;
		}

		public RuleMatchResult Matches(Rule rule, string target, params object[] targetValues)
		{
			if (!string.Equals(rule.Target, target, System.StringComparison.OrdinalIgnoreCase))
			{
				return RuleMatchResult.DoesNotApply;
			}
			return rule.IsSatisfiedBy(targetValues[0]) ? RuleMatchResult.Matches : RuleMatchResult.DoesNotMatch;
		}
	}

	public class RuleTests : ConsoleTestBase
	{
		[Fact]
		public void IncludeExcludeAndKeepRulesDecideWhichNamesAreTaken()
		{
			Parameters p = Common.CommandLine.ParseCommandLine(Spec.Open(), new[] { "/server:x", "/include:Table:Orders.*", "/exclude:table:ordersold" });
			TypeNameRuleFactory factory = new TypeNameRuleFactory();

			p.InitRules(factory, factory);

			RuleSet rules = p.Rules;
			Assert.True(rules.IsIncluded("Table", "Orders2024"));
			Assert.False(rules.IsIncluded("Table", "OrdersOld"));
			Assert.False(rules.IsIncluded("Table", "OldOrders"));
			// The include rules are about tables only.
			Assert.True(rules.IsIncluded("View", "Anything"));

			foreach (Rule rule in rules.RuleFactory.CreateRule(RuleType.Keep, new ArrayList { "Table", "OrdersOld" }))
			{
				rule.Matcher = factory.CreateMatcher(rule);
				rules.AddRule(rule);
			}
			Assert.True(rules.IsIncluded("Table", "OrdersOld"));
		}

		[Fact]
		public void ComparingConstraintsCompareNumbersAsNumbers()
		{
			Rule rule = new Rule(RuleType.Include, "size", RuleConstraintType.LessThan, "10");

			Assert.True(rule.IsSatisfiedBy(9));
			Assert.False(rule.IsSatisfiedBy(10));
		}
	}
}
