using System;
using System.Data.Common;
using System.IO;
using ZalriLio.CommandLine.Common;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;

namespace ZalriLio.SQLCompare.CommandLine
{
	/// <summary>
	/// The schema comparison of a command line: compares database 1 (/database1 on /server1 with
	/// /username1 and /password1, no user name meaning integrated security, or the snapshot file
	/// /snapshot1) with database 2 (the same with 2), narrowed by the parameters' rules or else by
	/// /include and /exclude, with the /options. /scriptfile saves the script that makes database 2
	/// like database 1.
	/// </summary>
	public class CommandProcessor : IDisposable
	{
		private readonly Parameters parameters;
		private bool forceExecutionBlock;
		private bool database2Optional;
		private Database database1;
		private Database database2;
		private Differences differences;

		public CommandProcessor(Parameters parameters)
		{
			this.parameters = parameters;
		}

		/// <summary>
		/// Whether GetComparisonExecutionBlock gives a block (then empty) also when nothing differs.
		/// </summary>
		public bool ForceExecutionBlock
		{
			set { forceExecutionBlock = value; }
		}

		/// <summary>
		/// Whether no /database2 nor /snapshot2 stands for no database, whose objects all lack,
		/// instead of an error.
		/// </summary>
		public bool Database2Optional
		{
			set { database2Optional = value; }
		}

		/// <summary>
		/// Prints the differences (type, name, kind) and saves the script when /scriptfile is given.
		/// The exit code is NoDifferences when nothing differs; errors are printed with theirs.
		/// </summary>
		public void Run()
		{
			try
			{
				int count = Compare();
				foreach (Difference difference in differences)
				{
					if (difference.Selected)
					{
						Logger.Log(string.Format("{0,-20} {1,-50} {2}", difference.DatabaseObjectType, difference.Name, Describe(difference.Type)));
					}
				}
				Logger.Log(count == 0 ? "The databases are identical." : count + " object(s) differ.");
				if (parameters["scriptfile"] != null)
				{
					BuildScript().Dispose();
				}
				if (count == 0 && ExitCode.Value == ExitCodes.OK)
				{
					ExitCode.Value = ExitCodes.NoDifferences;
				}
			}
			catch (FatalExecutionException e)
			{
				Logger.FatalError(e.Message, e.InnerException);
			}
		}

		/// <summary>
		/// Compares and gives the script (saved to /scriptfile when given). No differences set the
		/// exit code NoDifferences (unless another code is set) and give null unless
		/// ForceExecutionBlock. A database, snapshot or script file that cannot be used throws
		/// FatalExecutionException, with the exit code set.
		/// </summary>
		public ExecutionBlock GetComparisonExecutionBlock()
		{
			if (Compare() == 0)
			{
				if (ExitCode.Value == ExitCodes.OK)
				{
					ExitCode.Value = ExitCodes.NoDifferences;
				}
				if (!forceExecutionBlock)
				{
					return null;
				}
			}
			return BuildScript();
		}

		/// <summary>
		/// Compares, and leaves selected the differences the rules let in; gives their number.
		/// </summary>
		private int Compare()
		{
			Options options = OptionsResolver.ResolveOptions(parameters);
			if (parameters.Rules == null)
			{
				parameters.InitRules(new DBObjectTypeRuleFactory(), new DBObjectTypeRuleMatcherFactory((options & Options.CaseSensitiveObjectDefinition) != 0));
			}
			database1 = Open(1, options);
			database2 = Open(2, options);
			differences = database1.CompareWith(database2, options);
			int count = 0;
			foreach (Difference difference in differences)
			{
				SchemaObject item = difference.ObjectIn1 ?? difference.ObjectIn2;
				string plainName = item.Owner == null ? item.Name : item.Owner + "." + item.Name;
				difference.Selected &= parameters.Rules.IsIncluded(item.ObjectType.ToString(), item.FullyQualifiedName, plainName, item.Name);
				count += difference.Selected ? 1 : 0;
			}
			return count;
		}

		private Database Open(int index, Options options)
		{
			Database database = new Database();
			database.Status = ReportStatus;
			string snapshot = parameters["snapshot" + index] as string;
			string name = parameters["database" + index] as string;
			try
			{
				if (snapshot != null)
				{
					database.LoadFromDisk(snapshot);
				}
				else if (name == null && index == 2 && database2Optional)
				{
					return null;
				}
				else if (name == null)
				{
					ExitCode.Value = ExitCodes.Usage;
					throw new FatalExecutionException(string.Format("No database {0} given (/database{0} or /snapshot{0}).", index));
				}
				else
				{
					ConnectionProperties properties = new ConnectionProperties();
					properties.ServerName = parameters["server" + index] as string ?? "(local)";
					properties.DatabaseName = name;
					properties.UserName = parameters["username" + index] as string;
					properties.Password = parameters["password" + index] as string;
					properties.IntegratedSecurity = properties.UserName == null;
					database.Register(properties, options);
				}
			}
			catch (Exception e) when (snapshot != null && (e is IOException || e is UnauthorizedAccessException || e is FormatException || e is System.Xml.XmlException))
			{
				ExitCode.Value = ExitCodes.NoInput;
				throw new FatalExecutionException(string.Format("Cannot read the snapshot {0}: {1}", snapshot, e.Message), e);
			}
			catch (DbException e) when (snapshot == null)
			{
				ExitCode.Value = ExitCodes.Unavailable;
				throw new FatalExecutionException(string.Format("Cannot read database {0} ({1}): {2}", index, name, e.Message), e);
			}
			return database;
		}

		private ExecutionBlock BuildScript()
		{
			Work work = new Work();
			work.Status = ReportStatus;
			work.BuildFromDifferences(differences, null, true);
			foreach (Message message in work.Messages)
			{
				Logger.Log(message.Text);
			}
			string scriptFile = parameters["scriptfile"] as string;
			if (scriptFile != null)
			{
				try
				{
					work.ExecutionBlock.SaveToFile(scriptFile, EncodingType.UTF8);
				}
				catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException || e is NotSupportedException)
				{
					ExitCode.Value = ExitCodes.CantCreate;
					throw new FatalExecutionException(string.Format("Cannot write the script file {0}: {1}", scriptFile, e.Message), e);
				}
				Logger.Log("Script written to " + scriptFile);
			}
			return work.ExecutionBlock;
		}

		/// <summary>
		/// The engine's progress, printed with /verbose.
		/// </summary>
		private static void ReportStatus(object sender, StatusEventArgs e)
		{
			Logger.Verbose(e.Message);
		}

		private static string Describe(DifferenceType type)
		{
			switch (type)
			{
				case DifferenceType.OnlyIn1: return "only in database 1";
				case DifferenceType.OnlyIn2: return "only in database 2";
				default: return type == DifferenceType.Equal ? "identical" : "different";
			}
		}

		public void Dispose()
		{
			if (database1 != null)
			{
				database1.Dispose();
			}
			if (database2 != null)
			{
				database2.Dispose();
			}
		}
	}
}
