using System;
using System.Runtime.Serialization;
using ZalriLio.DtsCompare.Engine.Sql2000;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// Base of the exceptions the DTS compare engine throws.
	/// </summary>
	[Serializable]
	public class DtsCompareEngineException : ApplicationException
	{
		public DtsCompareEngineException()
		{
		}

		public DtsCompareEngineException(string message) : base(message)
		{
		}

		public DtsCompareEngineException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected DtsCompareEngineException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// A package version could not be loaded.
	/// </summary>
	[Serializable]
	public class PackageLoaderException : PackageException
	{
		internal PackageLoaderException(string message, Exception innerException, IPackageVersion packageVersion) : base(message, innerException, packageVersion, 0)
		{
		}

		internal PackageLoaderException(string message, IPackageVersion packageVersion, int errorCode) : base(message, packageVersion, errorCode)
		{
		}

		internal PackageLoaderException(string message, Exception innerException, IPackageVersion packageVersion, int errorCode) : base(message, innerException, packageVersion, errorCode)
		{
		}

		internal PackageLoaderException(string message, Exception innerException, string packageName, Guid packageId, Guid versionId, int errorCode) : base(message, innerException, packageName, packageId, versionId, errorCode)
		{
		}

		protected PackageLoaderException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// The package password is missing or wrong.
	/// </summary>
	[Serializable]
	public class IncorrectPackagePasswordException : PackageLoaderException
	{
		internal IncorrectPackagePasswordException(string message, IPackageVersion packageVersion, int errorCode) : base(message, packageVersion, errorCode)
		{
		}

		internal IncorrectPackagePasswordException(string message, Exception innerException, IPackageVersion packageVersion, int errorCode) : base(message, innerException, packageVersion, errorCode)
		{
		}

		internal IncorrectPackagePasswordException(string message, Exception innerException, string packageName, Guid packageId, Guid versionId, int errorCode) : base(message, innerException, packageName, packageId, versionId, errorCode)
		{
		}

		protected IncorrectPackagePasswordException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// A component the package needs (a custom task, the DTS runtime itself) is not installed.
	/// </summary>
	[Serializable]
	public class MissingOrUnregisteredComponentException : PackageLoaderException
	{
		internal MissingOrUnregisteredComponentException(string message, Exception innerException, IPackageVersion packageVersion, int errorCode) : base(message, innerException, packageVersion, errorCode)
		{
		}

		internal MissingOrUnregisteredComponentException(string message, Exception innerException, string packageName, Guid packageId, Guid versionId, int errorCode) : base(message, innerException, packageName, packageId, versionId, errorCode)
		{
		}

		protected MissingOrUnregisteredComponentException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// The server holding the package could not be reached.
	/// </summary>
	[Serializable]
	public class SqlServerConnectException : PackageLoaderException
	{
		[NonSerialized]
		private ConnectionProperties connectionProperties;

		internal SqlServerConnectException(string message, Exception innerException, IPackageVersion packageVersion, int errorCode, ConnectionProperties connectionProperties) : base(message, innerException, packageVersion, errorCode)
		{
			this.connectionProperties = connectionProperties;
		}

		internal SqlServerConnectException(string message, Exception innerException, string packageName, Guid packageId, Guid versionId, int errorCode, ConnectionProperties connectionProperties) : base(message, innerException, packageName, packageId, versionId, errorCode)
		{
			this.connectionProperties = connectionProperties;
		}

		protected SqlServerConnectException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public ConnectionProperties ConnectionProperties
		{
			get { return connectionProperties; }
		}
	}

	/// <summary>
	/// The package version is not in its storage location.
	/// </summary>
	[Serializable]
	public class NoSuchPackageException : PackageLoaderException
	{
		internal NoSuchPackageException(string message, IPackageVersion packageVersion) : base(message, packageVersion, 0)
		{
		}

		protected NoSuchPackageException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// The connection properties are not usable (e.g. an unsupported server version).
	/// </summary>
	[Serializable]
	public class ConnectionPropertiesException : DtsCompareEngineException
	{
		[NonSerialized]
		private ConnectionProperties connectionProperties;

		internal ConnectionPropertiesException(string message, ConnectionProperties connectionProperties) : base(message)
		{
			this.connectionProperties = connectionProperties;
		}

		protected ConnectionPropertiesException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		public ConnectionProperties ConnectionProperties
		{
			get { return connectionProperties; }
		}
	}

	[Serializable]
	public class PackageTypeUnknownException : PackageInfoException
	{
		internal PackageTypeUnknownException(string message, IPackageInfo packageInfo) : base(message, packageInfo) { }
		protected PackageTypeUnknownException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	[Serializable]
	public class PackageHasNoOwnerException : PackageInfoException
	{
		internal PackageHasNoOwnerException(string message, IPackageInfo packageInfo) : base(message, packageInfo) { }
		protected PackageHasNoOwnerException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	[Serializable]
	public class PackageDataSizeUnknownException : PackageInfoException
	{
		internal PackageDataSizeUnknownException(string message, IPackageInfo packageInfo) : base(message, packageInfo) { }
		protected PackageDataSizeUnknownException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	[Serializable]
	public class PackageEncryptionStatusUnknownException : PackageInfoException
	{
		internal PackageEncryptionStatusUnknownException(string message, IPackageInfo packageInfo) : base(message, packageInfo) { }
		protected PackageEncryptionStatusUnknownException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}

	[Serializable]
	public class NoVersionSaveDateException : PackageInfoException
	{
		internal NoVersionSaveDateException(string message, IPackageInfo packageInfo) : base(message, packageInfo) { }
		protected NoVersionSaveDateException(SerializationInfo info, StreamingContext context) : base(info, context) { }
	}
}

namespace ZalriLio.DtsCompare.Comparison
{
	/// <summary>
	/// Base of the errors a comparison throws.
	/// </summary>
	[Serializable]
	public class ComparisonException : ZalriLio.DtsCompare.Engine.DtsCompareEngineException
	{
		public ComparisonException()
		{
		}

		public ComparisonException(string message) : base(message)
		{
		}

		protected ComparisonException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}

	/// <summary>
	/// The children of a result were not collected (a quick comparison).
	/// </summary>
	[Serializable]
	public class DescendentsNotTracedException : ComparisonException
	{
		internal DescendentsNotTracedException(string message) : base(message)
		{
		}

		protected DescendentsNotTracedException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}

namespace ZalriLio.DtsCompare.Comparison.Filter
{
	/// <summary>
	/// Base of the errors the filters throw.
	/// </summary>
	[Serializable]
	public class FilterException : ZalriLio.DtsCompare.Engine.DtsCompareEngineException
	{
		public FilterException()
		{
		}

		public FilterException(string message) : base(message)
		{
		}

		public FilterException(string message, Exception innerException) : base(message, innerException)
		{
		}

		protected FilterException(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
