namespace ZalriLio.DtsCompare.Engine.Sql2000
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// Represents errors thrown by <see cref="Snapshot"/> or during database
	/// relating to snapshots.
	/// </summary>
	[Serializable]
	public abstract class SnapshotException : DtsCompareEngineException, ISerializable
	{
		#region Private Data Members

		/// <summary>
		/// The name of the snapshot file that <see cref="SnapshotException"/> relates to.
		/// </summary>
		private string filename;

		#endregion

		#region Construction

		/// <summary>
		/// Initialise a new instance of the <see cref="SnapshotException"/> class.
		/// </summary>
		/// <param name="filename">The name of the file that this snapshot exception relates to.</param>
		internal SnapshotException(string filename)
			: base()
		{
			// The filename may be null. It is kept as given and serialized under the key
			// "Filename".
			this.filename = filename;
		}

		/// <summary>
		/// Initialise a new instance of the <see cref="SnapshotException"/> class.
		/// </summary>
		/// <param name="message">The message for this exception.</param>
		/// <param name="filename">The name of the file that this snapshot exception relates to.</param>
		internal SnapshotException(string message, string filename)
			: base(message)
		{
			this.filename = filename;
		}

		/// <summary>
		/// Initialise a new instance of the <see cref="SnapshotException"/> class.
		/// </summary>
		/// <param name="message">The message for this exception.</param>
		/// <param name="innerException">The exception that caused this one.</param>
		/// <param name="filename">The name of the file that this snapshot exception relates to.</param>
		internal SnapshotException(string message, Exception innerException, string filename)
			: base(message, innerException)
		{
			this.filename = filename;
		}

        ///<summary>
        /// Initializes a new instance of the <see cref="SnapshotException"/> class.
        ///</summary>
        ///<param name="info">The <see cref="SerializationInfo"/>.</param>
        ///<param name="context">The <see cref="StreamingContext"/>.</param>
        protected SnapshotException(SerializationInfo info, StreamingContext context)
            : base(info,context)
        {
            // The key "Filename" must match GetObjectData. Subclasses must chain to this
            // constructor so the filename is restored.
            this.filename = info.GetString("Filename");
        }

        /// <summary>
        /// Used by <see cref="SerializationInfo"/> to construct the object.
        /// </summary>
        /// <param name="info">The <see cref="SerializationInfo"/>.</param>
        /// <param name="context">The <see cref="StreamingContext"/>.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Filename", Filename);
            base.GetObjectData(info, context);
        }
	    #endregion

		#region Public Methods and Properties

		/// <summary>
		/// Gets the name of the file that this snapshot exception relates to.
		/// </summary>
		public string Filename
		{
			get { return filename; }
		}

		#endregion
	}
}
