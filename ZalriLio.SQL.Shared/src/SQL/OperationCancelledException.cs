using System;

namespace ZalriLio.SQL.Shared
{
	/// <summary>
	/// Thrown by an operation that stops because it was cancelled.
	/// </summary>
	[Serializable]
	public class OperationCancelledException : Exception
	{
		public OperationCancelledException() : base("The operation was cancelled.")
		{
		}

		public OperationCancelledException(string message) : base(message)
		{
		}
	}
}
