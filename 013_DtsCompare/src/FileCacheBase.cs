using System;
using System.Collections;
using System.IO;
using System.IO.IsolatedStorage;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// Persistance store for cached values.
/// </summary>
internal abstract class FileCacheBase : IDisposable
{
	protected DtsEngineOptions options;
	protected IsolatedStorageFile storage;
	protected bool disposed;
	private EventHandler cleanupHandler;

	/// <summary>
	/// Gets the file extension to use for cache entry files.
	/// </summary>
	/// <returns>The extension, including any leading period.</returns>
	protected abstract string GetFileExtension();

	/// <summary>
	/// Gets the last access time of the given file.
	/// </summary>
	/// <param name="filename">The filename.</param>
	/// <returns>The last access time, in ticks.</returns>
	protected abstract long GetLastAccessTime(string filename);

	/// <summary>
	/// Gets a lock object for synchronizing access to this instance's file system.
	/// </summary>
	protected static object GetLockFor(object caller)
	{
		// Locks are keyed by runtime type. All instances of one derived class share a lock, and
		// different derived classes do not block each other.
		Type t = caller.GetType();
		// The check-then-add must happen under the static lock. Otherwise two threads could create
		// two lock objects for the same type.
		lock (sync)
		{
			object syncRoot = syncRoots[t];
			if (syncRoot == null)
			{
				syncRoot = new object();
				syncRoots[t] = syncRoot;
			}

			return syncRoot;
		}
	}

	/// <summary>
	/// Initializes a new instance of the <see cref="FileCacheBase"/> class.
	/// </summary>
	/// <param name="options">Engine options for this instance.</param>
	protected FileCacheBase(DtsEngineOptions options)
	{
		if (options == null)
		{
			throw new ArgumentNullException("options");
		}

		this.options = options;

		// Both events are hooked so cleanup runs on domain unload or on process exit. Dispose
		// unhooks them, and the disposed flag turns a second call into a no-op.
		AppDomain domain = AppDomain.CurrentDomain;
		cleanupHandler = new EventHandler(Disposer);
		domain.DomainUnload += cleanupHandler;
		domain.ProcessExit += cleanupHandler;

		storage = IsolatedStorageFile.GetUserStoreForAssembly();
	}

	private void Disposer(object o, EventArgs e)
	{
		Dispose();
	}

	/// <summary>
	/// Determines whether or not a specified file exists in the cache.
	/// </summary>
	/// <param name="filename">The name of the file to test.</param>
	protected bool ReadState(string filename)
	{
		try
		{
			lock (GetLockFor(this))
			{
				// GetFileNames treats its argument as a search pattern, so wildcard characters in
				// filename can match other files.
				return (storage.GetFileNames(filename).Length > 0);
			}
		}
		catch (IOException)
		{
			// An IO or access error is reported the same as a missing file.
			return false;
		}
		catch (UnauthorizedAccessException)
		{
			return false;
		}
	}

	/// <summary>
	/// Writes the system time to the given stream.  This is used as a "last written time"
	/// function for the file system. 
	/// </summary>
	/// <param name="stream">The stream to write to.</param>
	protected void WriteTimestamp(Stream stream)
	{
		// This writes the tick count as an 8-byte Int64 and then closes the stream through the
		// writer.
		BinaryWriter writer = null;
		try
		{
			writer = new BinaryWriter(stream);
			writer.Write(DateTime.Now.Ticks);
		}
		finally
		{
			if (writer != null)
			{
				// Closing the BinaryWriter closes the underlying stream
				writer.Close();
				writer = null;
			}
		}
	}

	/// <summary>
	/// Writes the system time to the given stream (without closing it).  This is used as a "last written time"
	/// function for the file system for non-seekable streams.
	/// </summary>
	/// <param name="stream">The stream to write to.</param>
	protected void WriteTimestampLeaveOpen(Stream stream)
	{
		// The writer is not closed, so the caller keeps the stream open.
		BinaryWriter writer = new BinaryWriter(stream);
		writer.Write(DateTime.Now.Ticks);
	}

	/// <summary>
	/// Gets the cache entry's "last modified" time from the stream.  This is used as a "last written time"
	/// function for the file system. 
	/// </summary>
	/// <param name="stream">The file stream to read from.</param>
	protected long ReadTimestamp(Stream stream)
	{
		// Disposing the reader closes the stream. Exactly 8 bytes are read, and a shorter stream
		// throws EndOfStreamException.
		using (BinaryReader reader = new BinaryReader(stream))
		{
			return reader.ReadInt64();
		}
	}

	/// <summary>
	/// Removes all data from the cache.
	/// </summary>
	internal void DeleteAllCacheFiles()
	{
		string extension = GetFileExtension();
		try
		{
			lock (GetLockFor(this))
			{
				string[] filenames = storage.GetFileNames("*" + extension);
				// Pattern results are filtered again by a lower-case EndsWith, so only names that
				// really end with the extension are deleted.
				extension = extension.ToLower();
				foreach (string filename in filenames)
				{
					if (filename.ToLower().EndsWith(extension))
					{
						// Per-file errors are swallowed so that one locked file does not stop the
						// rest from being deleted.
						try
						{
							storage.DeleteFile(filename);
						}
						catch (IsolatedStorageException)
						{
						}
						catch (IOException)
						{
						}
					}
				}
			}
		}
		catch (IOException)
		{
		}
		catch (UnauthorizedAccessException)
		{
		}
	}

	/// <summary>
	/// Cleans out cached files that are older than the configured entry expiry time.
	/// </summary>
	protected void CleanupExpiredFiles()
	{
		if (ProcessLifetimeOptions.GetOptions(this).ForceNoCacheCleanup)
		{
			return;
		}

		long ttlTicks;

		ttlTicks = options.QuickCacheEntryExpiryTimeTicks;

		try
		{
			// An expiry of zero or less turns expiry cleanup off.
			if (ttlTicks > 0)
			{
				string[] filenames;
				DateTime now = DateTime.Now;
				// ttlTicks now holds the cutoff. For example, now = 1,000,000 ticks and expiry =
				// 300,000 give a cutoff of 700,000, and files last accessed before it are deleted.
				ttlTicks = now.Ticks - ttlTicks;

				lock (GetLockFor(this))
				{
					filenames = storage.GetFileNames("*" + GetFileExtension());

					foreach (string file in filenames)
					{
						try
						{
							if (GetLastAccessTime(file) < ttlTicks)
							{
								storage.DeleteFile(file);
							}
						}
						catch (IOException)
						{
						}
						catch (IsolatedStorageException)
						{
						}
					}
				}
			}
		}
		catch (IOException)
		{
		}
		catch (UnauthorizedAccessException)
		{
		}
	}

	/// <summary>
	/// Gets the list of matching cached files, ORDERED BY LAST WRITE TIME.
	/// </summary>
	/// <returns>An ArrayList consisting of CacheEntryInfo structs.</returns>
	protected ArrayList GetCacheFilesByAge()
	{
		ArrayList list = new ArrayList();
		string extension = GetFileExtension();
		// This takes no lock of its own. TrimToQuota calls it while holding the type lock.
		string[] filenames = storage.GetFileNames("*" + extension);

		extension = extension.ToLower();
		foreach (string filename in filenames)
		{
			if (filename.ToLower().EndsWith(extension))
			{
				try
				{
					list.Add(new CacheEntryInfo(filename, GetLastAccessTime(filename)));
				}
				catch (IOException)
				{
				}
				catch (IsolatedStorageException)
				{
				}
			}
		}

		// CacheEntryInfo sorts by last access ascending, so index 0 is the oldest file.
		list.Sort();
		return list;
	}

	/// <summary>
	/// Tries to keep the total size of the file system below the configured limit
	/// by deleting the least recently accessed files based on the persistence
	/// method of the derived class until enough space has been freed.
	/// </summary>
	protected void TrimToQuota()
	{
		if (ProcessLifetimeOptions.GetOptions(this).ForceNoCacheCleanup)
		{
			return;
		}

		try
		{
			// 75% of the max size is the limit for now
			if ((storage.CurrentSize * 100) / ((ulong)storage.MaximumSize) < 75)
			{
				return;
			}

			lock (GetLockFor(this))
			{
				ArrayList info = GetCacheFilesByAge();
				// Files are deleted oldest first until usage is at most 75% or the list runs out.
				// At exactly 75% this loop does not run.
				while (info.Count > 0 && ((storage.CurrentSize * 100) / ((ulong)storage.MaximumSize) > 75))
				{
					CacheEntryInfo i = (CacheEntryInfo)info[0];
					info.RemoveAt(0);
					try
					{
						storage.DeleteFile(i.GetFileName());
					}
					catch (IOException)
					{
					}
					catch (IsolatedStorageException)
					{
					}
				}
			}
		}
		catch (IOException)
		{
		}
		catch (UnauthorizedAccessException)
		{
		}
	}

	/// <summary>
	/// Dispose()'s this object.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
	}

	/// <summary>
	/// Performs cleanup actions -- clearing out expired entries from the cache file system and
	/// trimming it to its size limit.
	/// </summary>
	/// <param name="disposing">A boolean value indicating whether or not the object is disposing.</param>
	protected virtual void Dispose(bool disposing)
	{
		// Both explicit disposal and the unload/exit handlers end up here, so every call after the
		// first returns at once.
		if (disposed)
		{
			return;
		}

		try
		{
			// The nested finally blocks make each step run even if an earlier one throws. storage
			// is disposed last because the cleanup steps use it.
			if (disposing)
			{
				try
				{
					AppDomain domain = AppDomain.CurrentDomain;
					domain.DomainUnload -= cleanupHandler;
					domain.ProcessExit -= cleanupHandler;
				}
				finally
				{
					try
					{
						CleanupExpiredFiles();
					}
					finally
					{
						try
						{
							TrimToQuota();
						}
						finally
						{
							if (storage != null)
							{
								storage.Dispose();
							}
						}
					}
				}
			}
		}
		finally
		{
			// The flag is set even when a step throws, so a failed cleanup is never retried.
			disposed = true;
		}
	}

	private static readonly object sync = new object();
	private static readonly IDictionary syncRoots = new Hashtable();

	/// <summary>
	/// File information -- last access time and file name.  Used to support
	/// LRU-based forced file deletion.
	/// </summary>
	protected struct CacheEntryInfo : IComparable
	{
		string fileName;
		long lastAccess;

		/// <summary>
		/// Initializes a new instance of the <see cref="CacheEntryInfo"/> struct.
		/// </summary>
		/// <param name="filename">Name of the file.</param>
		/// <param name="lastAccessTime">Last file access time.</param>
		internal CacheEntryInfo(string filename, long lastAccessTime)
		{
			if (filename == null)
			{
				throw new ArgumentNullException("filename");
			}

			fileName = filename;
			lastAccess = lastAccessTime;
		}

		/// <summary>
		/// Gets the fileName.
		/// </summary>
		internal string GetFileName()
		{
			return fileName;
		}

		/// <summary>
		/// Gets the lastAccess.
		/// </summary>
		internal long GetLastAccess()
		{
			return lastAccess;
		}

		#region IComparable Members

		/// <summary>
		/// Compares this instance to another object.
		/// </summary>
		/// <param name="obj">The other object.</param>
		/// <returns>-1 if this instance is &lt; obj, 1 if this instance is &gt; obj, else 0.</returns>
		public int CompareTo(object obj)
		{
			if (obj == null)
			{
				throw new ArgumentNullException("obj");
			}

			CacheEntryInfo i = (CacheEntryInfo)obj;
			// A non-null obj that is not a CacheEntryInfo throws InvalidCastException.
			return lastAccess.CompareTo(i.lastAccess);
		}

		#endregion
	}
}
