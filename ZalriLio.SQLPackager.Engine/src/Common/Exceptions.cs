using System;

namespace ZalriLio.SQLPackager.Common
{
	/// <summary>
	/// A failure of the packager: building a package, or a setting that can't be used.
	/// </summary>
	public class PackagerException : ApplicationException
	{
		public PackagerException(string message) : base(message)
		{
		}

		public PackagerException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// A problem the user can put right; the window program shows it as a warning.
	/// </summary>
	public class PackagerExceptionWarning : PackagerException
	{
		public PackagerExceptionWarning(string message) : base(message)
		{
		}

		public PackagerExceptionWarning(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// A notice, such as an operation the user cancelled; shown as information.
	/// </summary>
	public class PackagerExceptionInformation : PackagerException
	{
		public PackagerExceptionInformation(string message) : base(message)
		{
		}

		public PackagerExceptionInformation(string message, Exception innerException) : base(message, innerException)
		{
		}
	}

	/// <summary>
	/// Stops an operation without a message.
	/// </summary>
	public class PackagerExceptionInvisible : PackagerException
	{
		public PackagerExceptionInvisible(string message) : base(message)
		{
		}
	}
}
