using System;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLDataCompare.Engine;

namespace ZalriLio.SQLPackager.UI
{
	/// <summary>
	/// The caption and help text of a schema or data option, from the strings OPTIONS_NAME_CAPTION
	/// and OPTIONS_NAME_HELP; an option without strings shows its own name and no help.
	/// </summary>
	internal static class OptionInfo
	{
		public static string GetOptionDescription(Options option)
		{
			return Lookup(option.ToString(), "_CAPTION", option.ToString());
		}

		public static string GetOptionHelpText(Options option)
		{
			return Lookup(option.ToString(), "_HELP", string.Empty);
		}

		public static string GetOptionDescription(SqlOptions option)
		{
			return Lookup(option.ToString(), "_CAPTION", option.ToString());
		}

		public static string GetOptionHelpText(SqlOptions option)
		{
			return Lookup(option.ToString(), "_HELP", string.Empty);
		}

		private static string Lookup(string name, string suffix, string fallback)
		{
			RESOURCES resource;
			if (Enum.TryParse("OPTIONS_" + name.ToUpperInvariant() + suffix, out resource))
			{
				return Localizer.GetString(resource);
			}
			return fallback;
		}
	}
}
