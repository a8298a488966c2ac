using System;
using System.Runtime.Serialization;
 
namespace ZalriLio.DtsCompare.Engine.Sql2000
{
	#region SnapshotLoadException
	/// <summary>
	/// Exception class when loading a corrupt snapshot
	/// </summary>
	/// <remarks>
	/// This class is to be used only within the Sql2000 engine.
	/// </remarks>
	[Serializable()]
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	public class SnapshotLoadException : SnapshotException
	{
		/// <summary>
		/// Constructors are internal, so only this assembly can raise it, while the public type
		/// lets any caller catch it.
		/// </summary>
		internal SnapshotLoadException(string filename) : base(filename) {}
		internal SnapshotLoadException(string message, string filename) : base(message, filename) {}
		internal SnapshotLoadException(string message, Exception innerException, string filename) : base(message, innerException, filename) {}
		/// <summary>
		/// The formatter calls this during deserialization and finds it by signature, not by access
		/// level.
		/// </summary>
		internal SnapshotLoadException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
	#endregion SnapshotLoadException

	#region SnapshotCreationException
	/// <summary>
	/// Exception class when creating a corrupt snapshot
	/// </summary>
	/// <remarks>
	/// This class is to be used only within the Sql2000 engine.
	/// </remarks>
	[Serializable()]
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	public class SnapshotCreationException : SnapshotException
	{
		internal SnapshotCreationException(string filename) : base(filename) {}
		internal SnapshotCreationException(string message, string filename) : base(message, filename) {}
		internal SnapshotCreationException(string message, Exception innerException, string filename) : base(message, innerException, filename) {}
		protected SnapshotCreationException(SerializationInfo info, StreamingContext context) : base(info, context) {}
	}
	#endregion SnapshotCreationException

	#region RepositoryException
	/// <summary>
	/// Adds no fields of its own, so the base constructor covers all serialized state.
	/// </summary>
	[Serializable()]
	[System.ComponentModel.EditorBrowsable( System.ComponentModel.EditorBrowsableState.Never )]
	public class RepositoryException : ServerException
	{
		/// <summary>
		/// The only way to create one in code, so every throw must supply a cause, a server and an
		/// error code.
		/// </summary>
		internal RepositoryException( string message, Exception innerException, IServer server, int errorCode ) : base( message, innerException, server, errorCode ) { }
		internal RepositoryException( SerializationInfo info, StreamingContext context ) : base( info, context ) {}
	}
	#endregion RepositoryException
}
