/*
 * Abstract exception base that carries a package's name, package id, version id and an integer
 * error code. Constructors take either an IPackageVersion or the three values directly, and init
 * copies them into stored fields. The package version is NonSerialized, so GetObjectData writes
 * only the stored copies, and the serialization constructor reads them back. After a round trip
 * the properties fall back to those copies. SetPackageVersion can later swap the version that the
 * properties read from.
 */
using System;
using System.Runtime.Serialization;

namespace ZalriLio.DtsCompare.Engine
{
	[ Serializable ]
	public abstract class PackageException : DtsCompareEngineException, ISerializable
	{
		#region constructors
		/// <summary>
		/// This field is null after deserialization, so the properties then return the stored name
		/// and ids.
		/// </summary>
		[NonSerialized]
		private IPackageVersion mPackageVersion;
		private string mPackageName;
		private Guid mPackageId;
		private Guid mVersionId;
		private int mErrorCode;

		internal PackageException( IPackageVersion packageVersion, int errorCode )
		{
			mPackageVersion = packageVersion;
			mErrorCode = errorCode;
			// assign everything from our package version, or arbitrary defaults
			init( null, Guid.Empty, Guid.Empty);
		}

		internal PackageException( string message, IPackageVersion packageVersion, int errorCode ) : base( message ) 
		{
			mPackageVersion = packageVersion;
			mErrorCode = errorCode;
			// assign everything from our package version, or arbitrary defaults
			init( null, Guid.Empty, Guid.Empty);
		}

		internal PackageException( string message, Exception innerException, IPackageVersion packageVersion, int errorCode ) : base( message, innerException ) 
		{
			mPackageVersion = packageVersion;
			mErrorCode = errorCode;

			// assign everything from our package version, or arbitrary defaults
			init( null, Guid.Empty, Guid.Empty);
		}

		/// <summary>
		/// These constructors set no package version, so init keeps the given name and ids as
		/// passed.
		/// </summary>
		internal PackageException(string packageName, Guid packageId, Guid versionId, int errorCode)
		{
			mErrorCode = errorCode;
			// assign everything from our package version, or arbitrary defaults
			init( packageName, packageId, versionId);
		}
		internal PackageException( string message, string packageName, Guid packageId, Guid versionId, int errorCode ) : base( message ) 
		{
			mErrorCode = errorCode;
			// assign everything from our package version, or arbitrary defaults
			init( packageName, packageId, versionId);
		}

		internal PackageException( string message, Exception innerException, string packageName, Guid packageId, Guid versionId, int errorCode ) : base( message, innerException ) 
		{
			mErrorCode = errorCode;
			// assign everything from our package version, or arbitrary defaults
			init( packageName, packageId, versionId);
		}

		internal PackageException( SerializationInfo info, StreamingContext context ) : base( info, context ) 
		{
			mPackageName = info.GetString( "PackageName" );
			mPackageId = (Guid)info.GetValue("PackageId", typeof(Guid));
			mVersionId = (Guid)info.GetValue("VersionId", typeof(Guid));
			mErrorCode = info.GetInt32( "ErrorCode" );
		}

		private void init( string packageName, Guid packageId, Guid versionId)
		{
			// For the name, an explicit value wins, then the version's name, then null. For the
			// ids, the version wins over the arguments. The version-based constructors pass null
			// and Guid.Empty, so they take everything from the version, or keep those defaults
			// when it is null.
			mPackageName = packageName == null ? mPackageVersion == null ? null : mPackageVersion.Name : packageName;
			mPackageId = mPackageVersion == null ? packageId : mPackageVersion.PackageId;
			mVersionId = mPackageVersion == null ? versionId : mPackageVersion.VersionId;

		}
		#endregion
		#region public methods

		public override void GetObjectData( SerializationInfo info, StreamingContext context ) 
		{
			info.AddValue( "PackageName", mPackageName );
			info.AddValue( "PackageId", mPackageId );
			info.AddValue( "VersionId", mVersionId );
			info.AddValue( "ErrorCode", mErrorCode );
			// The base call adds the Exception's own state after these four entries.
			base.GetObjectData( info, context );
		}
		#endregion
		#region public properties

		public IPackageVersion PackageVersion
		{
			get{ return mPackageVersion; }
		}

		public int ErrorCode
		{
			get { return mErrorCode; }
		}

		public string PackageName
		{
			// The value is read live from the version when one is set, so a version swapped in
			// later changes what is reported.
			get { return mPackageVersion != null ? mPackageVersion.Name : mPackageName; }
		}

		public Guid PackageId
		{
			get { return mPackageVersion != null ? mPackageVersion.PackageId : mPackageId; }
		}

		public Guid VersionId
		{
			get { return mPackageVersion != null ? mPackageVersion.VersionId : mVersionId; }
		}
		#endregion
	    /// <summary>
	    /// Only the live version changes here; the stored name and ids from construction stay the
	    /// same and are what gets serialized.
	    /// </summary>
	    internal void SetPackageVersion(IPackageVersion repacked)
	    {
	        mPackageVersion = repacked;
	    }
	}
}
