/*
 * Defines the string keys for the package loader's named arguments as public constants. The
 * private constructor blocks instances, so the class acts only as a set of names next to what
 * CommonArguments supplies.
 */
using System.ComponentModel;
using ZalriLio.CommandLine.Common;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// Loader arguments.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class DtsPackageLoaderArguments : CommonArguments
	{
		public const string TARGETFILE = "targetfile";
		public const string PACKAGENAME = "packagename";
		public const string PACKAGEID = "packageid";
		public const string VERSIONID = "versionid";
		public const string PACKAGEPASSWORD = "packagepassword";
		public const string SOURCE = "source";
		public const string SERVER = "server";
		public const string USERNAME = "username";
		public const string SERVERPASSWORD = "serverpassword";
		public const string PASSWORDSENCRYPTED = "passwordsencrypted";
		public const string STORAGEFILE = "storagefile";
		public const string RISKYSTRINGSENCODED = "riskystringsencoded";

		private DtsPackageLoaderArguments()
		{
		}
	}
}
