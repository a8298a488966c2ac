using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.ObjectModel;

/// <summary>
/// The package data cache kept between sessions: the loaded object model of each package version,
/// in a file of isolated storage named after the version's fingerprint. Each file holds the time
/// it was last used, then the serialized model.
/// </summary>
internal class CacheManager : FileCacheBase
{
	internal CacheManager(DtsEngineOptions options) : base(options)
	{
	}

	protected override string GetFileExtension()
	{
		return ".pkgdata";
	}

	protected override long GetLastAccessTime(string filename)
	{
		lock (GetLockFor(this))
		{
			using (Stream stream = new IsolatedStorageFileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read, storage))
			{
				return ReadTimestamp(stream);
			}
		}
	}

	private string GetFilename(IPackageVersion version)
	{
		PackageInfoBase info = version.PackageInfo as PackageInfoBase;
		if (info == null || !options.InterSessionPackageDataCacheEnabled || disposed)
		{
			return null;
		}
		// Versions opened with a password are cached only where the options allow it.
		if (version.Password != null && !options.AllowPasswordProtectedPackageCaching)
		{
			return null;
		}
		return info.GetFingerprintHash() + GetFileExtension();
	}

	/// <summary>
	/// The cached object model of the version, or null if there is none.
	/// </summary>
	internal IWrapperObject Get(IPackageVersion version)
	{
		string filename = GetFilename(version);
		if (filename == null || !ReadState(filename))
		{
			return null;
		}
		try
		{
			lock (GetLockFor(this))
			{
				using (Stream stream = new IsolatedStorageFileStream(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.Read, storage))
				{
					WriteTimestampLeaveOpen(stream);
					return new BinaryFormatter().Deserialize(stream) as IWrapperObject;
				}
			}
		}
		catch (IOException)
		{
			return null;
		}
		catch (SerializationException)
		{
			return null;
		}
		catch (IsolatedStorageException)
		{
			return null;
		}
	}

	/// <summary>
	/// Stores the object model of the version.
	/// </summary>
	internal void Set(IPackageVersion version, IWrapperObject wrapper)
	{
		string filename = GetFilename(version);
		if (filename == null || wrapper == null)
		{
			return;
		}
		try
		{
			lock (GetLockFor(this))
			{
				using (Stream stream = new IsolatedStorageFileStream(filename, FileMode.Create, FileAccess.Write, FileShare.None, storage))
				{
					WriteTimestampLeaveOpen(stream);
					new BinaryFormatter().Serialize(stream, wrapper);
				}
			}
		}
		catch (IOException)
		{
		}
		catch (SerializationException)
		{
		}
		catch (IsolatedStorageException)
		{
		}
	}
}
