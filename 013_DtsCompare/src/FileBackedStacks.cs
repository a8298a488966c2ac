/*
 * Two disk-backed caches built on LimitedEntryCache: FileCache writes each entry's value to its
 * own temporary file, while StreamCache passes every entry one shared temporary file stream. In
 * each cache, CreateEntry builds the entry and asks it to hibernate only when the cache is not
 * transient. For a transient cache the new entry is dehibernated at once, put at the front of
 * m_LruQueue, counted in m_HibernatedItemsCount and followed by a Rebalance. FileCacheEntry writes
 * its value with BinaryFormatter in Persist and reads it back into storedValue in Retrieve.
 * Persist does nothing when the entry is transient, and Retrieve does nothing when it is already
 * valid.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

#region File cache
/// <summary>
/// Class that represents a deferred backing, (i.e. the name of a file)
/// </summary>
[Serializable]
internal class FileCacheEntry : CacheEntry
{
    private string m_Filename;


    public FileCacheEntry(object value, string tempFile, bool hibernate)
        : base(value)
    {
        // A transient entry keeps no filename, and Persist returns before it would use m_Filename.
        if (!IsTransient)
        {
            m_Filename = tempFile;
        }

        Hibernate(hibernate);
    }

    protected override void Persist()
    {
        if (this.IsTransient)
        {
            return;
        }

        FileStream fs = null;
        try
        {
            // FileMode.Create truncates any earlier contents, so each Persist replaces the whole
            // file with the current Value.
            fs = new FileStream(m_Filename, FileMode.Create, FileAccess.Write);
            new BinaryFormatter().Serialize(fs, Value);
        }
        finally
        {
            // fs stays null if opening the file threw; otherwise the stream is closed even when
            // serialisation fails.
            if (fs != null)
            {
                fs.Close();
            }
        }
    }

    protected override void Retrieve()
    {
        if (IsValid)
        {
            return;
        }

        FileStream fs = null;
        try
        {
            fs = new FileStream(m_Filename, FileMode.Open, FileAccess.Read);
            // The deserialised object replaces storedValue, and the file is left on disk.
            storedValue = new BinaryFormatter().Deserialize(fs);
        }
        finally
        {
            if (fs != null)
            {
                fs.Close();
            }
        }
    }
}

/// <summary>
/// A LimitedEntryCache that stores references to files in which we have serialised objects.
/// </summary>
[Serializable]
internal class FileCache : LimitedEntryCache
{
	/// <summary>
	/// Defaults to 50 in-memory entries, with additions counted as accesses.
	/// </summary>
	public FileCache () :
        this (50)
	{
	}

    public FileCache(bool additionCountsAsAccess) :
		this (50, additionCountsAsAccess)
	{
	}

    public FileCache(int inMemoryEntryLimit) :
		this (inMemoryEntryLimit, true)
	{
	}

    public FileCache(int inMemoryEntryLimit, bool additionCountsAsAccess) :
		base (inMemoryEntryLimit, additionCountsAsAccess)
	{
	}


    ~FileCache()
    {
        Dispose(false);
    }

    internal override CacheEntry CreateEntry(object value)
    {
        // The entry hibernates at creation only when this cache is not transient.
        CacheEntry newEntry = new FileCacheEntry(value, TempFiles.GetTempFilename(true), IsTransient == false);
        
        if (IsTransient)
        {
            newEntry.Dehibernate();
            this.m_LruQueue.Insert(0, newEntry);
            this.m_HibernatedItemsCount++;
            Rebalance();
        }

        return newEntry;
    }
}
#endregion

#region Stream cache
/// <summary>
/// A LimitedEntryCache that stores its serialised objects in a single temporary file.
/// </summary>
[Serializable]
internal class StreamCache : LimitedEntryCache
{
    private System.IO.FileStream m_OutStream;
    private bool useCompression = true;
    
    public StreamCache(bool useCompression)
        : this(50,useCompression)
    {
    }

    public StreamCache(bool additionCountsAsAccess, bool useCompression)
        : this(50, additionCountsAsAccess, useCompression)
    {
    }

    public StreamCache(int inMemoryEntryLimit, bool useCompression)
        : this(inMemoryEntryLimit, true, useCompression)
    {
    }

    public StreamCache(int inMemoryEntryLimit, bool additionCountsAsAccess, bool useCompression)
        : base(inMemoryEntryLimit, additionCountsAsAccess)
    {
        // One temporary file, opened for read and write, is shared by every entry this cache
        // creates and is closed only by Dispose(true).
        m_OutStream =
			new FileStream(TempFiles.GetTempFilename(), FileMode.Create, FileAccess.ReadWrite);
        
        this.useCompression= useCompression;
	}

    ~StreamCache()
    {
        Dispose(false);
    }

    internal override CacheEntry CreateEntry(object value)
    {
        // The length is read when the entry is made: with 1200 bytes already in the stream, the
        // entry receives 1200.
        CacheEntry newEntry = new StreamCacheEntry(
            value, m_OutStream, m_OutStream.Length, IsTransient == false, useCompression);
        
        if (IsTransient)
        {
            newEntry.Dehibernate();
            this.m_LruQueue.Insert(0, newEntry);
            this.m_HibernatedItemsCount++;
            Rebalance();
        }

        return newEntry;
    }

    protected override void Dispose(bool disposing)
    {
        try
        {
            // The stream is closed only on explicit disposal and only once; the finaliser's
            // Dispose(false) does not close it here.
            if (disposing && !this.Disposed)
            {
                m_OutStream.Close();
            }
        }
        finally
        {
            // The base disposal runs even if closing the stream throws.
            base.Dispose(disposing);
        }
    }
}
#endregion
