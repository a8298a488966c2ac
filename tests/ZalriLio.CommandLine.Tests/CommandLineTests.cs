using System;
using System.Collections;
using System.IO;
using Xunit;
using ZalriLio.CommandLine.Common;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZalriLio.CommandLine.Tests
{
	public static class Spec
	{
		public static Stream Open()
		{
			return typeof(Spec).Assembly.GetManifestResourceStream("ZalriLio.CommandLine.Tests.TestSpec.xml");
		}
	}

	/// <summary>
	/// ExitCode and the console are process-wide: each test starts from OK and gives them back.
	/// </summary>
	public abstract class ConsoleTestBase : IDisposable
	{
		private readonly TextWriter m_Out = Console.Out;
		private readonly TextWriter m_Error = Console.Error;
		protected readonly StringWriter Out = new StringWriter();
		protected readonly StringWriter Error = new StringWriter();

		protected ConsoleTestBase()
		{
			ExitCode.Value = ExitCodes.OK;
			Console.SetOut(Out);
			Console.SetError(Error);
		}

		public void Dispose()
		{
			Common.CommandLine.Dispose();
			Console.SetOut(m_Out);
			Console.SetError(m_Error);
			ExitCode.Value = ExitCodes.OK;
		}
	}

	public class CommandLineTests : ConsoleTestBase
	{
		[Fact]
		public void ParsesValuesFlagsRepeatedSwitchesAndAliases()
		{
			Parameters p = Common.CommandLine.ParseCommandLine(Spec.Open(), new[] { "/SRV:db1", "-f", "/include:Table:A", "--include:View:B:C" });

			Assert.Equal("db1", p["server"]);
			Assert.Equal(true, p["force"]);
			Assert.Equal(new ArrayList { "Table:A", "View:B:C" }, p["Include"]);
			Assert.Null(p["exclude"]);
			Assert.Equal(ExitCodes.OK, ExitCode.Value);
		}

		[Theory]
		[InlineData(ExitCodes.Usage, "/server:x", "/nosuch")]
		[InlineData(ExitCodes.Usage, "/force")]
		[InlineData(ExitCodes.ZalriLio_DoesNotAcceptValue, "/server:x", "/force:yes")]
		[InlineData(ExitCodes.ZalriLio_InvalidValue, "/server")]
		[InlineData(ExitCodes.ZalriLio_Duplication, "/server:x", "/s:y")]
		public void RefusesABadCommandLineWithItsExitCode(ExitCodes code, params string[] args)
		{
			Assert.Null(Common.CommandLine.ParseCommandLine(Spec.Open(), args));

			Assert.Equal(code, ExitCode.Value);
			Assert.Equal(code, (ExitCodes)Environment.ExitCode);
			Assert.Contains("/help", Error.ToString());
			Assert.Equal("", Out.ToString());
		}

		[Fact]
		public void ThrowsTheRefusalWhenAskedTo()
		{
			Assert.Throws<CommandLineException>(() => Common.CommandLine.ParseCommandLine(Spec.Open(), new[] { "/nosuch" }, true, true));

			Assert.Equal(ExitCodes.Usage, ExitCode.Value);
		}

		[Fact]
		public void MissingSpecIsRefused()
		{
			Assert.Throws<CommandLineException>(() => Common.CommandLine.ParseCommandLine(null, new string[0], false, true));

			Assert.Equal(ExitCodes.Software, ExitCode.Value);
		}

		[Fact]
		public void HelpPrintsTheSwitchesAndGivesNull()
		{
			// The required /server is not asked for when help is.
			Assert.Null(Common.CommandLine.ParseCommandLine(Spec.Open(), new[] { "/?" }));

			string help = Out.ToString();
			Assert.StartsWith("Command-line test tool", help);
			Assert.Contains("/server:<name>, /s, /srv (required)", help);
			Assert.Contains("/include:<type:name> (repeatable)", help);
			Assert.Contains("The server to connect to.", help);
			Assert.Equal(ExitCodes.OK, ExitCode.Value);
		}

		[Fact]
		public void VersionPrintsAndGivesNull()
		{
			Assert.Null(Common.CommandLine.ParseCommandLine(Spec.Open(), new[] { "/version" }));

			Assert.StartsWith("Command-line test tool", Out.ToString());
			Assert.Contains("ZalriLio.CommandLine Version 1.0.0", Out.ToString());
		}

		[Fact]
		public void QuietKeepsLogOffStandardOutputButNotErrors()
		{
			Assert.NotNull(Common.CommandLine.ParseCommandLine(Spec.Open(), new[] { "/server:x" }, true, false));

			Logger.Log("message");
			Logger.Error("broken", null);
			Assert.Equal("", Out.ToString());
			Assert.Contains("broken", Error.ToString());
		}

		[Fact]
		public void FatalErrorKeepsAnExitCodeSetBefore()
		{
			ExitCode.Value = ExitCodes.NoInput;

			Logger.FatalError("gone", new FatalExecutionException("gone"));

			Assert.Equal(ExitCodes.NoInput, ExitCode.Value);
		}
	}
}
