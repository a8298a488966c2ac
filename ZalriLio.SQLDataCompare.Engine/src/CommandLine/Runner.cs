using System;
using System.Collections;
using System.Data.Common;
using ZalriLio.CommandLine.Common;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLDataCompare.Engine;

namespace ZalriLio.SQLDataCompare.CommandLine
{
	/// <summary>
	/// The data comparison of a command line: compares the tables of /database1 on /server1 with
	/// those of /database2 on /server2 (with /username1, /password1, /username2, /password2; no user
	/// name means integrated security) and gives the script that makes database 2's rows like
	/// database 1's; the rows of a table database 2 lacks are all inserted. /include and /exclude
	/// choose tables ("regular expression" or "Table:regular expression" on [schema].[table],
	/// schema.table or table), unless the parameters already hold rules; rules on other object
	/// types leave tables alone. /options names
	/// SqlOptions (other names are left to other tools); /scriptfile saves the script.
	/// </summary>
	public class Runner : IDisposable
	{
		private readonly Parameters parameters;
		private bool forceExecutionBlock;
		private bool database2Optional;
		private ComparisonSession session;

		public Runner(Parameters parameters)
		{
			this.parameters = parameters;
		}

		/// <summary>
		/// Whether GetExecutionBlock gives a block (then empty) also when no row differs.
		/// </summary>
		public bool ForceExecutionBlock
		{
			set { forceExecutionBlock = value; }
		}

		/// <summary>
		/// Whether no /database2 stands for no database, whose tables all lack, instead of an error.
		/// </summary>
		public bool Database2Optional
		{
			set { database2Optional = value; }
		}

		/// <summary>
		/// Compares and scripts. No differences set the exit code NoDifferences (unless another
		/// code is set) and give null unless ForceExecutionBlock. A database that cannot be read
		/// throws FatalExecutionException.
		/// </summary>
		public ExecutionBlock GetExecutionBlock()
		{
			session = new ComparisonSession(GetConnection(1), GetConnection(2));
			if (parameters.Rules == null && (parameters["include"] != null || parameters["exclude"] != null))
			{
				TableRules rules = new TableRules();
				parameters.InitRules(rules, rules);
			}
			session.TableFilter = delegate(string name)
			{
				string table = name.Substring(name.IndexOf('.') + 1);
				string schema = name.Substring(0, name.Length - table.Length - 1);
				return parameters.Rules == null || parameters.Rules.IsIncluded("Table", "[" + schema + "].[" + table + "]", name, table);
			};
			SqlProvider provider = new SqlProvider();
			provider.Options = GetOptions(parameters["options"]);
			ExecutionBlock block;
			try
			{
				session.Compare();
				block = provider.GetMigrationSQL(session, true);
			}
			catch (DbException e)
			{
				throw new FatalExecutionException(e.Message, e);
			}
			foreach (string message in session.Messages)
			{
				Logger.Log(message);
			}
			string scriptFile = parameters["scriptfile"] as string;
			if (scriptFile != null)
			{
				block.SaveToFile(scriptFile, EncodingType.UTF8);
			}
			if (block.BlockCount == 0)
			{
				if (ExitCode.Value == ExitCodes.OK)
				{
					ExitCode.Value = ExitCodes.NoDifferences;
				}
				if (!forceExecutionBlock)
				{
					block.Dispose();
					return null;
				}
			}
			return block;
		}

		private SqlConnectionProperties GetConnection(int index)
		{
			string server = parameters["server" + index] as string ?? "(local)";
			string database = parameters["database" + index] as string;
			string userName = parameters["username" + index] as string;
			if (database == null && index == 2 && database2Optional)
			{
				return null;
			}
			if (database == null)
			{
				ExitCode.Value = ExitCodes.Usage;
				throw new FatalExecutionException(string.Format("No database {0} given (/database{0}).", index));
			}
			if (userName == null)
			{
				return new SqlConnectionProperties(server, database);
			}
			return new SqlConnectionProperties(server, database, userName, parameters["password" + index] as string);
		}

		/// <summary>
		/// The SqlOptions named in the value (a name or a list of names, any case); names of other
		/// tools' options are left out. None named: the default options.
		/// </summary>
		internal static SqlOptions GetOptions(object value)
		{
			SqlOptions options = 0;
			IList names = value is string ? ((string)value).Split(',') : (IList)value ?? new string[0];
			foreach (object name in names)
			{
				try
				{
					options |= (SqlOptions)Enum.Parse(typeof(SqlOptions), name.ToString().Trim(), true);
				}
				catch (ArgumentException)
				{
				}
			}
			return options == 0 ? new SqlProvider().Options : options;
		}

		public void Dispose()
		{
			session = null;
		}

		/// <summary>
		/// Rules from /include and /exclude values: "regular expression" (tables whose name matches),
		/// "type:regular expression", or a list [type, name] that names one object.
		/// </summary>
		private class TableRules : IRuleFactory, IRuleMatcherFactory, IRuleMatcher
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
					return new Rule[] { new Rule(type, "Table", RuleConstraintType.Matches, text.Trim()) };
				}
				return new Rule[] { new Rule(type, text.Substring(0, colon).Trim(), RuleConstraintType.Matches, text.Substring(colon + 1)) };
			}

			public IRuleMatcher CreateMatcher(Rule rule)
			{
				return this;
			}

			public RuleMatchResult Matches(Rule rule, string target, params object[] targetValues)
			{
				if (!string.Equals(rule.Target, target, StringComparison.OrdinalIgnoreCase))
				{
					return RuleMatchResult.DoesNotApply;
				}
				foreach (object value in targetValues)
				{
					if (rule.IsSatisfiedBy(value))
					{
						return RuleMatchResult.Matches;
					}
				}
				return RuleMatchResult.DoesNotMatch;
			}
		}
	}
}
