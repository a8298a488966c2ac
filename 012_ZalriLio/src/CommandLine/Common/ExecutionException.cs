using System;
using System.Runtime.Serialization;

namespace ZalriLio.CommandLine.Common
{
	/// <summary>
	/// An error that stops the command's work. Serializable, as a loader writes it to its target file.
	/// </summary>
	[Serializable]
	public class ExecutionException : ApplicationException
	{
		public ExecutionException(string message) : base(message) { }

		public ExecutionException(string message, Exception cause) : base(message, cause) { }

		protected ExecutionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	/// <summary>
	/// An error after which the program ends; the thrower sets ExitCode.Value first.
	/// </summary>
	[Serializable]
	public class FatalExecutionException : ExecutionException
	{
		public FatalExecutionException(string message) : base(message) { }

		public FatalExecutionException(string message, Exception cause) : base(message, cause) { }

		protected FatalExecutionException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}
