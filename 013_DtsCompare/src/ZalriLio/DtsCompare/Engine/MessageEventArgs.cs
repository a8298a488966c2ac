using System;
using System.ComponentModel;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// Event args, holds a message
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class MessageEventArgs : EventArgs
	{
		private Message mMessage;
	
		/// <summary>
		/// Only the engine creates these. The message is stored as passed, without a null check.
		/// </summary>
		internal MessageEventArgs(Message message)
		{
			mMessage = message;
		}

		/// <summary>
		/// Get the related message
		/// </summary>
		public Message Message
		{
			get { return mMessage; }
		}
	}
}
