using System;
using System.Diagnostics;

namespace ZalriLio.CommandLine.Common
{
	/// <summary>
	/// Console output of a command line: messages go to standard output, errors to standard error.
	/// </summary>
	public static class Logger
	{
		internal static bool Quiet;
		internal static bool IsVerbose;

		public static void Log(string message)
		{
			if (!Quiet)
			{
				Console.Out.WriteLine(message);
			}
		}

		/// <summary>
		/// Printed only when /verbose is given.
		/// </summary>
		public static void Verbose(string message)
		{
			if (IsVerbose)
			{
				Log(message);
			}
		}

		/// <summary>
		/// Goes to the trace listeners only.
		/// </summary>
		public static void Debug(string message)
		{
			Trace.WriteLine(message);
		}

		public static void Error(string message, Exception e)
		{
			Console.Error.WriteLine("Error: " + message);
			if (IsVerbose && e != null)
			{
				Console.Error.WriteLine(e);
			}
		}

		/// <summary>
		/// Logs the error and makes sure the process fails: an exit code set before stays, OK
		/// becomes GeneralError.
		/// </summary>
		public static void FatalError(string message, Exception e)
		{
			Error(message, e);
			if (ExitCode.Value == ExitCodes.OK)
			{
				ExitCode.Value = ExitCodes.GeneralError;
			}
		}

		public static void UnhandledException(Exception e)
		{
			Console.Error.WriteLine("Unexpected error: " + e);
			if (ExitCode.Value == ExitCodes.OK)
			{
				ExitCode.Value = ExitCodes.Software;
			}
		}
	}
}
