using System.Collections;
using Xunit;
using ZalriLio.CommandLine.Common;
using ZalriLio.SQLCompare.CommandLine;

namespace ZalriLio.CommandLine.Tests
{
	public class RuleTests : ConsoleTestBase
	{
		[Fact]
		public void IncludeExcludeAndKeepRulesDecideWhichNamesAreTaken()
		{
			Parameters p = Common.CommandLine.ParseCommandLine(Spec.Open(), new[] { "/server:x", "/include:Table:Orders.*", "/exclude:table:ordersold" });
			DBObjectTypeRuleMatcherFactory matchers = new DBObjectTypeRuleMatcherFactory(false);

			p.InitRules(new DBObjectTypeRuleFactory(), matchers);

			RuleSet rules = p.Rules;
			Assert.True(rules.IsIncluded("Table", "Orders2024"));
			Assert.False(rules.IsIncluded("Table", "OrdersOld"));
			Assert.False(rules.IsIncluded("Table", "OldOrders"));
			// The include rules are about tables only, so they leave the other types out.
			Assert.False(rules.IsIncluded("View", "Anything"));

			foreach (Rule rule in rules.RuleFactory.CreateRule(RuleType.Keep, new ArrayList { "Table", "OrdersOld" }))
			{
				rule.Matcher = matchers.CreateMatcher(rule);
				rules.AddRule(rule);
			}
			Assert.True(rules.IsIncluded("Table", "OrdersOld"));
		}
	}
}
