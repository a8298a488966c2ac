using System;

namespace ZalriLio.SQL.Shared
{
	public delegate void StatusEventHandler(object sender, StatusEventArgs e);

	/// <summary>
	/// A progress report: a message and how far the operation has come, in percent.
	/// </summary>
	public class StatusEventArgs : EventArgs
	{
		private readonly string message;
		private readonly int percentage;

		public StatusEventArgs(string message, int percentage)
		{
			this.message = message;
			this.percentage = percentage;
		}

		public string Message
		{
			get { return message; }
		}

		public int Percentage
		{
			get { return percentage; }
		}
	}
}
