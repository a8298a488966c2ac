using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ZalriLio.CommandLine.Common
{
	/// <summary>
	/// Parses a program's command line against its switch spec, an XML document:
	/// &lt;commandline title="..."&gt; holding one &lt;switch name="..."/&gt; per switch, with
	/// alias="a,b" (other names), value="placeholder" (the switch takes /name:value; without it the
	/// switch is a flag), required="true", repeat="true" (may be given again; the value is then a
	/// list), and the help text as the element's text. /help (/?), /version and /verbose are
	/// always there.
	/// </summary>
	public static class CommandLine
	{
		private class Switch
		{
			public string Name;
			public string[] Names;
			public string ValueName;
			public bool Required;
			public bool Repeat;
			public string Help;
		}

		/// <summary>
		/// Null after help or version is printed, and after a bad command line is reported (its
		/// exit code set).
		/// </summary>
		public static Parameters ParseCommandLine(Stream spec, string[] args)
		{
			return ParseCommandLine(spec, args, false, false);
		}

		/// <summary>
		/// quiet: Logger.Log prints nothing (errors still go to standard error). throwOnError: a
		/// bad command line is thrown as a CommandLineException (exit code set) instead of reported.
		/// </summary>
		public static Parameters ParseCommandLine(Stream spec, string[] args, bool quiet, bool throwOnError)
		{
			Logger.Quiet = quiet;
			try
			{
				string title;
				ArrayList switches = ReadSpec(spec, out title);
				Parameters parameters = Parse(switches, args);
				Logger.IsVerbose = parameters[CommonArguments.VERBOSE] != null;
				if (parameters[CommonArguments.HELP] != null)
				{
					PrintHelp(title, switches);
					return null;
				}
				if (parameters[CommonArguments.VERSION] != null)
				{
					PrintVersion(title);
					return null;
				}
				foreach (Switch s in switches)
				{
					if (s.Required && parameters[s.Name] == null)
					{
						throw Fail(ExitCodes.Usage, "The switch /{0} is required.", s.Name);
					}
				}
				return parameters;
			}
			catch (CommandLineException e)
			{
				if (throwOnError)
				{
					throw;
				}
				Console.Error.WriteLine(e.Message);
				Console.Error.WriteLine("Type /help for the list of switches.");
				return null;
			}
		}

		/// <summary>
		/// Ends the command line's output; the exit code stays as set.
		/// </summary>
		public static void Dispose()
		{
			Console.Out.Flush();
			Console.Error.Flush();
			Logger.Quiet = false;
			Logger.IsVerbose = false;
		}

		private static CommandLineException Fail(ExitCodes code, string format, params object[] args)
		{
			ExitCode.Value = code;
			return new CommandLineException(string.Format(format, args));
		}

		private static ArrayList ReadSpec(Stream spec, out string title)
		{
			if (spec == null)
			{
				throw Fail(ExitCodes.Software, "The command-line spec is missing.");
			}
			XmlDocument document = new XmlDocument();
			try
			{
				document.Load(spec);
			}
			catch (XmlException e)
			{
				ExitCode.Value = ExitCodes.Software;
				throw new CommandLineException("The command-line spec is not valid XML: " + e.Message, e);
			}
			XmlElement root = document.DocumentElement;
			title = root.GetAttribute("title");
			ArrayList switches = new ArrayList();
			switches.Add(Builtin(CommonArguments.HELP, "?", "Prints this list of switches."));
			switches.Add(Builtin(CommonArguments.VERSION, null, "Prints the version."));
			switches.Add(Builtin(CommonArguments.VERBOSE, null, "Prints progress messages."));
			foreach (XmlElement element in root.GetElementsByTagName("switch"))
			{
				Switch s = new Switch();
				s.Name = element.GetAttribute("name");
				if (s.Name.Length == 0)
				{
					throw Fail(ExitCodes.Software, "A switch of the command-line spec has no name.");
				}
				string alias = element.GetAttribute("alias");
				s.Names = (s.Name + (alias.Length > 0 ? "," + alias : "")).Split(',');
				s.ValueName = element.HasAttribute("value") ? element.GetAttribute("value") : null;
				s.Required = element.GetAttribute("required") == "true";
				s.Repeat = element.GetAttribute("repeat") == "true";
				s.Help = element.InnerText.Trim();
				foreach (string name in s.Names)
				{
					if (Find(switches, name) != null)
					{
						throw Fail(ExitCodes.ZalriLio_Duplication, "The command-line spec names /{0} twice.", name);
					}
				}
				switches.Add(s);
			}
			return switches;
		}

		private static Switch Builtin(string name, string alias, string help)
		{
			Switch s = new Switch();
			s.Name = name;
			s.Names = (alias == null) ? new string[] { name } : new string[] { name, alias };
			s.Help = help;
			return s;
		}

		private static Switch Find(ArrayList switches, string name)
		{
			foreach (Switch s in switches)
			{
				foreach (string n in s.Names)
				{
					if (string.Equals(n.Trim(), name, StringComparison.OrdinalIgnoreCase))
					{
						return s;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// Each argument is /name, /name:value or the same with - or --.
		/// </summary>
		private static Parameters Parse(ArrayList switches, string[] args)
		{
			Parameters parameters = new Parameters();
			foreach (string arg in args)
			{
				int start = arg.StartsWith("--", StringComparison.Ordinal) ? 2 : (arg.StartsWith("/", StringComparison.Ordinal) || arg.StartsWith("-", StringComparison.Ordinal)) ? 1 : 0;
				int colon = arg.IndexOf(':');
				string name = (colon < 0) ? arg.Substring(start) : arg.Substring(start, Math.Max(colon - start, 0));
				if (start == 0 || name.Length == 0)
				{
					throw Fail(ExitCodes.Usage, "'{0}' is not a switch; switches are written /name or /name:value.", arg);
				}
				Switch s = Find(switches, name);
				if (s == null)
				{
					throw Fail(ExitCodes.Usage, "Unknown switch /{0}.", name);
				}
				string value = (colon < 0) ? null : arg.Substring(colon + 1);
				if (s.ValueName == null && value != null)
				{
					throw Fail(ExitCodes.ZalriLio_DoesNotAcceptValue, "The switch /{0} takes no value.", s.Name);
				}
				if (s.ValueName != null && string.IsNullOrEmpty(value))
				{
					throw Fail(ExitCodes.ZalriLio_InvalidValue, "The switch /{0} needs a value: /{0}:{1}", s.Name, s.ValueName);
				}
				object old = parameters[s.Name];
				if (s.Repeat)
				{
					if (old == null)
					{
						parameters[s.Name] = old = new ArrayList();
					}
					((ArrayList)old).Add(value);
				}
				else if (old != null)
				{
					throw Fail(ExitCodes.ZalriLio_Duplication, "The switch /{0} is given more than once.", s.Name);
				}
				else
				{
					parameters[s.Name] = (value == null) ? (object)true : value;
				}
			}
			return parameters;
		}

		private static void PrintHelp(string title, ArrayList switches)
		{
			Console.Out.WriteLine(title);
			Console.Out.WriteLine();
			foreach (Switch s in switches)
			{
				string usage = "/" + s.Name + (s.ValueName == null ? "" : ":<" + s.ValueName + ">");
				for (int i = 1; i < s.Names.Length; i++)
				{
					usage += ", /" + s.Names[i].Trim();
				}
				Console.Out.WriteLine("  " + usage + (s.Required ? " (required)" : "") + (s.Repeat ? " (repeatable)" : ""));
				Console.Out.WriteLine("      " + s.Help);
			}
		}

		private static void PrintVersion(string title)
		{
			Assembly program = Assembly.GetEntryAssembly();
			Console.Out.WriteLine("{0} {1}", title, (program == null) ? "" : program.GetName().Version.ToString());
			Console.Out.WriteLine(BuildInfo.Summary);
		}
	}
}
