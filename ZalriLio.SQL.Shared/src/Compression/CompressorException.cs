using System;

namespace ZalriLio.Compression.ZLib
{
	/// <summary>
	/// Thrown when compressed data is not a valid zlib stream.
	/// </summary>
	[Serializable]
	public class CompressorException : Exception
	{
		public CompressorException(string message) : base(message)
		{
		}

		public CompressorException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
