using System;

namespace ZalriLio.CommandLine.Common
{
	/// <summary>
	/// The code the process ends with. Setting it sets Environment.ExitCode at once, so the code
	/// holds however Main returns.
	/// </summary>
	public static class ExitCode
	{
		private static ExitCodes s_Value = ExitCodes.OK;

		public static ExitCodes Value
		{
			get { return s_Value; }
			set
			{
				s_Value = value;
				Environment.ExitCode = (int)value;
			}
		}
	}
}
