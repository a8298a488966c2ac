using System.Diagnostics;
using System.Text;
using Xunit;
using ZalriLio.CommandLine.Common;
using ZalriLio.SQL.Shared;
using ZalriLio.SQL.UI;

namespace ZalriLio.CommandLine.Tests
{
	public class ConsoleTests : ConsoleTestBase
	{
		[Fact]
		public void TheExecutorRunsTheTasksPrintingTheirPercentage()
		{
			ConsoleProgressTaskExecutor executor = new ConsoleProgressTaskExecutor();
			StepTask task = new StepTask(4);
			executor.Tasks.Add(new ProgressTask(task.Run, task));

			executor.Run();

			Assert.Equal("25%\r50%\r75%\r100%\r", Out.ToString());
			Assert.False(executor.Cancelled);
		}

		[Fact]
		public void AFatalErrorLoggedEndsTheProcessWithItsExitCode()
		{
			Process process = Start(false, "/server:x /fail");
			string error = process.StandardError.ReadToEnd();
			process.WaitForExit();

			Assert.Equal((int)ExitCodes.GeneralError, process.ExitCode);
			Assert.Contains("Error: The input is missing.", error);
		}

		/// <summary>
		/// The program runs on a terminal (script(1) gives it one), where Escape and Ctrl-C are typed.
		/// Mono asks the terminal where its cursor is when it takes the console over; the test answers
		/// as a terminal would, then waits for two percentages more so that the handlers are in place.
		/// </summary>
		[Theory]
		[InlineData("\u001b", ExitCodes.OK)]
		[InlineData("\u0003", ExitCodes.Control_C)]
		public void TheExecutorStopsWhenCancelledFromTheConsole(string key, ExitCodes code)
		{
			Process process = Start(true, "/server:x /work:400");
			StringBuilder output = new StringBuilder();
			ReadUntil(process, output, "\u001b[6n", 1);
			process.StandardInput.Write("\u001b[1;1R");
			process.StandardInput.Flush();
			ReadUntil(process, output, "%", output.ToString().Split('%').Length + 1);

			process.StandardInput.Write(key);
			process.StandardInput.Close();
			output.Append(process.StandardOutput.ReadToEnd());
			Assert.True(process.WaitForExit(20000));

			Assert.Contains("cancelled", output.ToString());
			Assert.DoesNotContain("100%", output.ToString());
			Assert.Equal((int)code, process.ExitCode);
		}

		private static void ReadUntil(Process process, StringBuilder output, string text, int count)
		{
			while (output.ToString().Split(new[] { text }, System.StringSplitOptions.None).Length <= count)
			{
				int c = process.StandardOutput.Read();
				Assert.NotEqual(-1, c);
				output.Append((char)c);
			}
		}

		private static Process Start(bool onTerminal, string args)
		{
			// The test runner may run a shadow copy; the program is started where it was built.
			string program = new System.Uri(typeof(Program).Assembly.CodeBase).LocalPath;
			string command = "mono \"" + program + "\" " + args;
			ProcessStartInfo start = onTerminal
				? new ProcessStartInfo("script", "-qec '" + command + "' /dev/null")
				: new ProcessStartInfo("mono", "\"" + program + "\" " + args);
			start.UseShellExecute = false;
			start.RedirectStandardInput = true;
			start.RedirectStandardOutput = true;
			start.RedirectStandardError = true;
			start.EnvironmentVariables["TERM"] = "xterm";
			return Process.Start(start);
		}
	}
}
