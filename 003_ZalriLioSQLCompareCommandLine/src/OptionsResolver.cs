using System;
using System.Collections;
using ZalriLio.CommandLine.Common;
using ZalriLio.SQLCompare.Engine;

namespace ZalriLio.SQLCompare.CommandLine
{
	/// <summary>
	/// The comparison options of a command line's /options value.
	/// </summary>
	public class OptionsResolver
	{
		private OptionsResolver()
		{
		}

		/// <summary>
		/// The engine options named in "options" (a comma-separated string or a list of names, any
		/// case; "default" stands for Options.Default), always with DontPrompt. None given: the
		/// default set. Other names are left out: the packager passes its data options in the same
		/// list.
		/// </summary>
		public static Options ResolveOptions(Parameters parameters)
		{
			object value = parameters["options"];
			IList names = value is string ? ((string)value).Split(',') : (IList)value;
			Options options = 0;
			bool named = false;
			if (names != null)
			{
				foreach (object item in names)
				{
					string name = item.ToString().Trim();
					if (name.Length == 0)
					{
						continue;
					}
					named = true;
					if (string.Equals(name, "default", StringComparison.OrdinalIgnoreCase))
					{
						options |= Options.Default;
					}
					else if (IsOption(name))
					{
						options |= (Options)Enum.Parse(typeof(Options), name, true);
					}
				}
			}
			return (named ? options : Options.Default) | Options.DontPrompt;
		}

		private static bool IsOption(string name)
		{
			foreach (string option in Enum.GetNames(typeof(Options)))
			{
				if (string.Equals(option, name, StringComparison.OrdinalIgnoreCase))
				{
					return true;
				}
			}
			return false;
		}
	}
}
