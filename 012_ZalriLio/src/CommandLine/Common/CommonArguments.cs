namespace ZalriLio.CommandLine.Common
{
	/// <summary>
	/// Names of the switches every command line has. Programs derive their own argument-name
	/// holders from it.
	/// </summary>
	public class CommonArguments
	{
		public const string HELP = "help";
		public const string VERSION = "version";
		public const string VERBOSE = "verbose";

		protected CommonArguments()
		{
		}
	}
}
