using System;

namespace Brilezo.WordReports
{
	/// <summary>
	/// This exception is thrown when an attempt to add a duplicate <see cref="CustomFont"/> to a <see cref="Brilezo.WordReports.ReportDom.Head"/> object is attempted.
	/// </summary>
	public sealed class DuplicateFontException : System.ApplicationException
	{
		/// <summary>
		/// This exception carries no data beyond its message.
		/// </summary>
		public DuplicateFontException() : base()
		{
		}

		public DuplicateFontException(string message) : base(message)
		{
		}
	}
}
