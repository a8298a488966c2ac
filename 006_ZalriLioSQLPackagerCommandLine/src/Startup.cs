/*
 * Entry point that parses the arguments against an embedded command-line spec, runs a Runner with
 * the result, and turns any exception into a software exit code.
 */
using System;
using System.Reflection;
using ZalriLio.CommandLine.Common;

namespace ZalriLio.SQLPackager.CommandLine
{
    public class Startup
    {
        [STAThread]
        public static void Main(string[] args)
        {
            try
            {
                var executingAssembly = Assembly.GetAssembly(typeof (Runner));
                // The spec is read as a manifest resource from the assembly that defines Runner.
                Parameters parameters = ZalriLio.CommandLine.Common.CommandLine.ParseCommandLine(
                    executingAssembly.GetManifestResourceStream("ZalriLio.SQLPackager.CommandLine.SQLPackagerCmdLineSpec.xml"),
                     args);
                // A null result ends Main without running anything.
                if (parameters == null)
                    return;

                var runner = new Runner(parameters);
                runner.Run();
            }
            catch (Exception x)
            {
                ExitCode.Value = ExitCodes.Software;
                Logger.UnhandledException(x);
            }
            finally
            {
                // Runs on success, early return and failure alike.
                ZalriLio.CommandLine.Common.CommandLine.Dispose();
            }
        }
    }
}
