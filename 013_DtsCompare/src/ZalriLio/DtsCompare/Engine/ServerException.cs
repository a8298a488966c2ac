namespace ZalriLio.DtsCompare.Engine
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// A top level expection that is thrown or used to
	/// wrap any exceptions linked with connecting to servers.
	/// </summary>
	[Serializable]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public class ServerException : DtsCompareEngineException, ISerializable
	{
		#region Private / Protected data members

		/// <summary>
		/// The server that was being connected to when the exception
		/// occurred.
		/// </summary>
		[NonSerialized]
		private IServer server;

		/// <summary>
		/// The error code
		/// </summary>
		private int errorCode;

		#endregion

		#region Construction / Destruction

		/// <summary>
		/// Initialize a new instance of the <see cref="ServerException"/> class.
		/// </summary>
		/// <param name="message">An explanatory message.</param>
		/// <param name="innerException">The exception that caused this exception.</param>
		/// <param name="server">The server this exception relates to.</param>
		/// <param name="errorCode">The error code relating to the exception.</param>
		internal ServerException(string message, Exception innerException, IServer server, int errorCode)
			: base(message, innerException)
		{
			// The server is not serialized, so Server returns null on a deserialized copy. Only
			// the error code survives the round trip.
			this.server = server;
			this.errorCode = errorCode;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ServerException"/> class.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/>.</param>
		/// <param name="context">The <see cref="StreamingContext"/>.</param>
		internal ServerException(SerializationInfo info, StreamingContext context)
			: base(info, context)
		{
			// The key "ErrorCode" must match GetObjectData.
			this.errorCode = info.GetInt32("ErrorCode");
		}

		/// <summary>
		/// Used by <see cref="SerializationInfo"/> to construct the object.
		/// </summary>
		/// <param name="info">The <see cref="SerializationInfo"/>.</param>
		/// <param name="context">The <see cref="StreamingContext"/>.</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("ErrorCode", this.errorCode);
			base.GetObjectData(info, context);
		}

		#endregion

		#region Public Methods and Properties

		/// <summary>
		/// Get the server that was being connected to when the exception happened.
		/// </summary>
		public IServer Server
		{
			get { return server; }
		}

		/// <summary>
		/// Gets the error code.
		/// </summary>
		public int ErrorCode
		{
			get
			{
				return errorCode;
			}
		}

	    #endregion
	}
}
