/*
 * Parses the arguments against an XML spec embedded in the assembly, then passes the parsed
 * parameters to a command processor to run. Any escaping exception sets the Software exit code and
 * is logged, and the shared command-line state is disposed in the finally block.
 */
using System;
using System.Reflection;
using ZalriLio.CommandLine.Common;
using ExitCode = ZalriLio.CommandLine.Common.ExitCode;
using ExitCodes=ZalriLio.CommandLine.Common.ExitCodes;

namespace ZalriLio.SQLCompare.CommandLine {
	public class Startup {
       

        private Startup() { }

        [STAThread]
		private static void Main(string[] args) {
			try {
                Assembly executingAssembly = Assembly.GetAssembly(typeof(CommandProcessor));
                Parameters parameters = ZalriLio.CommandLine.Common.CommandLine.ParseCommandLine(executingAssembly.GetManifestResourceStream("ZalriLio.SQLCompare.CommandLine.SQLCompareCmdLineSpec.xml"), args);

		        // A null parse result ends the run without creating a processor, though the
		        // finally block still disposes.
		        if (parameters == null) {
                    return;
                }

                CommandProcessor processor = new CommandProcessor(parameters);
                processor.Run();
			}
			catch (Exception unhandledException) {
                ExitCode.Value = ExitCodes.Software;
			    Logger.UnhandledException(unhandledException);
			}
			finally {
                ZalriLio.CommandLine.Common.CommandLine.Dispose();
			}
		}

	}
}
