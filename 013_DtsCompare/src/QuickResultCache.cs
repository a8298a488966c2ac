using System;
using System.Collections;
using System.IO;
using System.IO.IsolatedStorage;
using System.Text;

using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// A cache in isolated storage that records the results of earlier comparisons between two package versions,
/// so that a repeated comparison can quickly tell whether the versions were identical.
/// </summary>
internal partial class QuickResultCache : FileCacheBase, IDisposable
{
	#region Constructor
	/// <summary>
	/// Constructor that passes control to the base class
	/// </summary>
	internal QuickResultCache(DtsEngineOptions options) : base(options)
	{
	}
	#endregion
	#region Internal methods

	/// <summary>
	/// The name of a cache file, plus whether the first version's fingerprint sorted first when the
	/// name was built.
	/// </summary>
	private struct CacheKey
	{
		private string filename;
		private bool versionsSwapped;

		internal CacheKey(string filename, bool versionsSwapped)
		{
			this.filename = filename;
			this.versionsSwapped = versionsSwapped;
		}

		internal string Filename
		{
			get
			{
				return filename;
			}
		}


		internal bool VersionsSwapped
		{
			get
			{
				return versionsSwapped;
			}
		}
	}

	private CacheKey GetQuickIdFilename(IPackageVersion version1, IPackageVersion version2)
	{				
		//sort the strings so that ab == ba for IDs when they are hashed together
		ArrayList list = new ArrayList();
		string version1ID = (version1.PackageInfo as PackageInfoBase).ComputeFingerprint();
		string version2ID = (version2.PackageInfo as PackageInfoBase).ComputeFingerprint();
		list.Add(version1ID);
		list.Add(version2ID);
		list.Sort();
		// The name says swapped, but this is true when version1 sorted first, which is the
		// unswapped order. The reading and writing code both use it with the same meaning, so the
		// bit positions in a file stay consistent.
		bool versionsSwapped = (list[0] as string) == version1ID;
		StringBuilder data = new StringBuilder(version1ID.Length + version2ID.Length);
		data.Append(list[0]);
		data.Append(list[1]);
		data = new StringBuilder(this.ContentHash(data));

		data.Append(this.GetFileExtension());

		return new CacheKey(data.ToString(), versionsSwapped);
	}

	private byte GetByteState(string filename)
	{
		#region load state

		byte state;
		lock (Lock)
		{
			// Opened for writing as well as reading because reading the state also records a new
			// access time in the same file.
			using (Stream stream = new IsolatedStorageFileStream(filename, FileMode.Open, FileAccess.ReadWrite, FileShare.Read, isolatedStorageForMultipleFiles))
			{
				// The first byte holds the state bits. ReadByte returns -1 on an empty file, and
				// the cast turns that into 255, so every bit reads as set.
				state = (byte)stream.ReadByte();
				SaveAccessTimeTo(stream);
			}
		}

		#endregion

		return state;
	}

	/// <summary>
	/// Compares two versions of a package and returns information only on whether or not they are identical.
	/// </summary>
	/// <param name="version1">The first version on which to compare</param>
	/// <param name="version2">The second version on which to compare</param>
	/// <returns>A summary value of the flags that have changed between the two versions</returns>
	/// <exception cref="System.ArgumentException">One of the arguments is <b>null</b>, or not valid.</exception>
	/// <seealso cref="ZalriLio.DtsCompare.Comparison.ComparisonResultFlags"/>
	internal ComparisonResultFlags CompareVersions(IPackageVersion version1, IPackageVersion version2)
	{
		#region error checking

		if (version1 == null)
		{
			throw new ArgumentNullException("version1");
		}
		if (version2 == null)
		{
			throw new ArgumentNullException("version2");
		}

		#endregion

		CacheKey filenameParts = GetQuickIdFilename(version1, version2);
		string filename = filenameParts.Filename;
		ComparisonResultFlags returnValue;
		try
		{
			lock (Lock)
			{
				if (Exists(filename))
				{
					byte state = GetByteState(filename);

					// Bit 4 means identical. Any other stored result is reported as differing on
					// both sides, with no finer detail.
					if ((state & 4) == 4)
					{
						returnValue = ComparisonResultFlags.Identical | ComparisonResultFlags.IsObject;
					}
					else
					{
						returnValue = ComparisonResultFlags.OnlyIn1 | ComparisonResultFlags.OnlyIn2 | ComparisonResultFlags.IsObject;
					}

					bool versionsSwapped = filenameParts.VersionsSwapped;

					//check the encryption flag to see if there might be encrypted contents in this comparison that need the password provided
					if ((state & 2) == 2)
					{
						PackageVersionBase appropriateVersion = (versionsSwapped ? version2 : version1) as PackageVersionBase;
						if ((appropriateVersion != null) && (appropriateVersion.Password == null))
						{
							appropriateVersion.SetNeedsPassword(true);
						}
					}
					if ((state & 1) == 1)
					{
						PackageVersionBase appropriateVersion = (versionsSwapped ? version1 : version2) as PackageVersionBase;
						if ((appropriateVersion != null) && (appropriateVersion.Password == null))
						{
							appropriateVersion.SetNeedsPassword(true);
						}
					}
				}
				else
				{
					// No cache file gives Unknown rather than a guess, so the caller must run a
					// full comparison.
					returnValue = ComparisonResultFlags.Unknown | ComparisonResultFlags.IsObject;
				}
			}
		}
		catch (IOException)
		{
			//access denied means that we cannot read the value, and therefore we should just return the fact we do not know anything about it, and return unknown
			returnValue = ComparisonResultFlags.Unknown | ComparisonResultFlags.IsObject;
		}
		catch (UnauthorizedAccessException)
		{
			//access denied means that we cannot read the value, and therefore we should just return the fact we do not know anything about it, and return unknown
			returnValue = ComparisonResultFlags.Unknown | ComparisonResultFlags.IsObject;
		}

		return returnValue;
	}

	/// <summary>
	/// Writes a value to storage that records the comparison result between the two versions of the package.
	/// </summary>
	/// <param name="version1">The first version on which to compare</param>
	/// <param name="version2">The second version on which to compare</param>
	/// <param name="flags">The flags that define the comparison result between the two versions.</param>
	/// <exception cref="System.ArgumentException">One of the arguments is <b>null</b>, or not valid.</exception>
	/// <seealso cref="ZalriLio.DtsCompare.Comparison.ComparisonResultFlags"/>
	internal void StoreResult(IPackageVersion version1, IPackageVersion version2, ComparisonResultFlags flags)
	{
		#region error checking

		if (version1 == null)
		{
			throw new ArgumentNullException("version1");
		}
		if (version2 == null)
		{
			throw new ArgumentNullException("version2");
		}

		#endregion

		try
		{
			CacheKey filenameParts = GetQuickIdFilename(version1, version2);
			bool swapVersions = filenameParts.VersionsSwapped;
			// Each password flag says whether that version needed or already had a password. The
			// flags are stored in sorted order so CompareVersions can map them back the same way.
			this.SaveQuickComparisonResults(filenameParts.Filename, flags, swapVersions ? version2.NeedsPassword || version2.Password != null : version1.NeedsPassword || version1.Password != null, swapVersions ? version1.NeedsPassword || version1.Password != null : version2.NeedsPassword || version2.Password != null);
		}
		catch (IOException) 
		{
			//access denied means that we cannot save the value, and therefore we should just ignore that we've been asked to do this
		} 
		catch (UnauthorizedAccessException)
		{
			//access denied means that we cannot save the value, and therefore we should just ignore that we've been asked to do this
		}
	}

	#endregion
	#region Protected methods

	/// <summary>
	/// Reads the last access time stored in the given cache file.
	/// </summary>
	/// <param name="filename">The name of the cache file</param>
	/// <returns>The last access time stored in the file</returns>
	protected override long GetLastAccessTime(string filename)
	{
		#region load state

		long lastAccess;
		lock (Lock)
		{
			using (Stream stream = new IsolatedStorageFileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read, isolatedStorageForMultipleFiles))
			{
				// Skips the state byte; the access time follows immediately after it in the file.
				stream.ReadByte();
				lastAccess = RetrieveLongFrom(stream);
			}
		}

		#endregion

		return lastAccess;
	}

	/// <summary>
	/// Provides the necessary implementation of the Dispose(bool) method to safely remove the resources
	/// </summary>
	/// <param name="disposing">Whether this is being executed inside the normal lifetime of this object or not.</param>
	protected override void Dispose(bool disposing)
	{
		if (disposed)
		{
			return;
		}

		try
		{
			if (disposing)
			{
				// The cache is removed on dispose only when it is not kept between sessions and
				// the process options do not turn off cleanup.
				if (!ProcessLifetimeOptions.GetOptions(this).ForceNoCacheCleanup && !(options.InterSessionQuickResultsCacheEnabled)) // only need to cleanup the cache if it isn't inter-session
				{ //do cleanup
					CleanupQuickCache();
				}
			} 
		}
		finally
		{
			base.Dispose(disposing);
		}
	}

	protected override string GetFileExtension()
	{
		return ".quick";
	}

	#endregion
}
