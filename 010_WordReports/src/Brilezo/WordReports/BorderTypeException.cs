using System;

namespace Brilezo.WordReports
{
	/// <summary>
	/// This exception is thrown when an invalid border type is encountered.
	/// </summary>
	public sealed class BorderTypeException : System.ApplicationException
	{
		/// <summary>
		/// This exception carries no data beyond its message.
		/// </summary>
		public BorderTypeException() : base()
		{
		}

		public BorderTypeException(string message) : base(message)
		{
		}
	}
}
