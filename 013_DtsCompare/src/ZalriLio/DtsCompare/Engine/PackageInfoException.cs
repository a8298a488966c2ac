using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Security.Permissions;

using ZalriLio.DtsCompare.Engine;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// The exception that is thrown when an error occurs while accessing a package.
	/// </summary>
	/// <exclude />
	[EditorBrowsable( EditorBrowsableState.Never )]
	[Serializable]
	public abstract class PackageInfoException : DtsCompareEngineException, ISerializable
	{
		private IPackageInfo m_packageInfo;

		/// <summary>
		/// Creates a new <see cref="PackageInfoException"/>.
		/// </summary>
		/// <param name="packageInfo">The <see cref="IPackageInfo">package</see> that the error occured for.</param>
		internal PackageInfoException( IPackageInfo packageInfo )
		{
			m_packageInfo = packageInfo;
		}
		/// <summary>
		/// Creates a new <see cref="PackageInfoException"/>.
		/// </summary>
		/// <param name="message">A message describing the error.</param>
		/// <param name="packageInfo">The <see cref="IPackageInfo">package</see> that the error occured for.</param>
		internal PackageInfoException( string message, IPackageInfo packageInfo ) : base(message)
		{
			m_packageInfo = packageInfo;
		}
		/// <summary>
		/// Creates a new <see cref="PackageInfoException"/>.
		/// </summary>
		/// <param name="message">A message describing the error.</param>
		/// <param name="innerException">An exception that prompted this one being thrown.</param>
		/// <param name="packageInfo">The <see cref="IPackageInfo">package</see> that the error occured for.</param>
		internal PackageInfoException( string message, Exception innerException, IPackageInfo packageInfo ) : base(message, innerException)
		{
			m_packageInfo = packageInfo;
		}

		/// <summary>
		/// Called by derived types when deserializing. The key must match GetObjectData.
		/// </summary>
		internal PackageInfoException( SerializationInfo info, StreamingContext context ) : base(info, context)
		{
			m_packageInfo = info.GetValue("PackageInfo", typeof(IPackageInfo)) as IPackageInfo;
		}

		/// <see cref="System.Runtime.Serialization.ISerializable.GetObjectData"/>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The package info travels with the exception, so it must itself be serializable.
			info.AddValue("PackageInfo", m_packageInfo);
			base.GetObjectData (info, context);
		}

		/// <summary>
		/// Specifies the package that the error occurred for.
		/// </summary>
		public IPackageInfo PackageInfo
		{
			get
			{
				return m_packageInfo;
			}
		}
	}
}
