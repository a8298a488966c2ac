using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;
using ZalriLio.DtsCompare.Engine;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// The exception that is thrown when a package is resolved for a storage location but
	/// it does not have any versions stored in that location.
	/// </summary>
	/// <exclude />
	[EditorBrowsable( EditorBrowsableState.Never )]
	[Serializable]
	public class NoVersionsInStorageLocationException : DtsCompareEngineException
	{
		private IPackage m_package;
		private object m_storageLocation;

		/// <summary>
		/// Creates a new <see cref="NoVersionsInStorageLocationException"/>.
		/// </summary>
		/// <param name="package">The package that had no versions in the specified storage location.</param>
		/// <param name="storageLocation">The storage location for which the package was found to have no versions.</param>
		internal NoVersionsInStorageLocationException( IPackage package, object storageLocation )
		{
			m_package = package;
			m_storageLocation = storageLocation;
		}
		/// <summary>
		/// Creates a new <see cref="NoVersionsInStorageLocationException"/>.
		/// </summary>
		/// <param name="package">The package that had no versions in the specified storage location.</param>
		/// <param name="storageLocation">The storage location for which the package was found to have no versions.</param>
		/// <param name="message">An error message.</param>
		internal NoVersionsInStorageLocationException( string message, IPackage package, object storageLocation ) : base(message)
		{
			m_package = package;
			m_storageLocation = storageLocation;
		}
		/// <summary>
		/// Creates a new <see cref="NoVersionsInStorageLocationException"/>.
		/// </summary>
		/// <param name="package">The package that had no versions in the specified storage location.</param>
		/// <param name="storageLocation">The storage location for which the package was found to have no versions.</param>
		/// <param name="message">An message that describes the error.</param>
		/// <param name="innerException">An exception that prompted this one being thrown.</param>
		internal NoVersionsInStorageLocationException( string message, Exception innerException, IPackage package, object storageLocation ) : base(message, innerException)
		{
			m_package = package;
			m_storageLocation = storageLocation;
		}

		/// <summary>
		/// Needed by the runtime to rebuild the exception when it is deserialized.
		/// </summary>
		protected NoVersionsInStorageLocationException( SerializationInfo info, StreamingContext context ) : base(info, context)
		{
			// The keys must match those written in GetObjectData.
			m_package = info.GetValue("Package", typeof(IPackage)) as IPackage;
			m_storageLocation = info.GetValue("StorageLocation", typeof(object));
		}

		/// <see cref="System.Runtime.Serialization.ISerializable.GetObjectData"/>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Both values are serialized with the exception, so the package and storage location
			// must themselves be serializable. Otherwise serialization throws.
			info.AddValue("Package", m_package);
			info.AddValue("StorageLocation", m_storageLocation);
			base.GetObjectData(info, context);
		}

		/// <summary>
		/// The package that did not have any versions stored in <see cref="StorageLocation"/>.
		/// </summary>
		public IPackage Package
		{
			get
			{
				return m_package;
			}
		}

		/// <summary>
		/// The storage location that contained no versions of <see cref="Package"/>.
		/// </summary>
		public object StorageLocation
		{
			get
			{
				return m_storageLocation;
			}
		}
	}
}
