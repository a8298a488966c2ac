using System;
using System.Collections;
using ZalriLio.Shared.IO;

/// <summary>
/// A cache whose entries are stored outside memory, and of which at most <see cref="Capacity"/>
/// are held in memory at a time: the ones used last (an LRU queue, most recent first).
/// </summary>
[Serializable]
internal abstract class LimitedEntryCache : IDisposable
{
	/// <summary>
	/// The entries held in memory, most recently used first.
	/// </summary>
	protected IList m_LruQueue = new ArrayList();

	/// <summary>
	/// The number of entries in <see cref="m_LruQueue"/>.
	/// </summary>
	protected int m_HibernatedItemsCount;

	private int capacity;
	private bool additionCountsAsAccess;
	private bool enabled = true;
	private bool disposed;
	[NonSerialized]
	private TemporaryFileManager tempFiles;

	protected LimitedEntryCache(int capacity, bool additionCountsAsAccess)
	{
		this.capacity = capacity;
		this.additionCountsAsAccess = additionCountsAsAccess;
		tempFiles = new TemporaryFileManager(GetType().Name);
	}

	internal abstract CacheEntry CreateEntry(object value);

	/// <summary>
	/// The number of entries held in memory.
	/// </summary>
	public int Capacity
	{
		get { return capacity; }
		set
		{
			if (value < 0)
			{
				throw new ArgumentOutOfRangeException("value");
			}
			capacity = value;
			Rebalance();
		}
	}

	/// <summary>
	/// When disabled, no entry is kept in memory beyond its use.
	/// </summary>
	public bool IsEnabled
	{
		get { return enabled; }
		set
		{
			enabled = value;
			Rebalance();
		}
	}

	/// <summary>
	/// Whether a new entry stays in memory, as if just used.
	/// </summary>
	protected bool IsTransient
	{
		get { return additionCountsAsAccess && enabled; }
	}

	protected TemporaryFileManager TempFiles
	{
		get { return tempFiles; }
	}

	protected bool Disposed
	{
		get { return disposed; }
	}

	/// <summary>
	/// Marks the entry as used, bringing its value into memory ahead of a read.
	/// </summary>
	internal void TouchBeforeGet(CacheEntry entry)
	{
		lock (m_LruQueue)
		{
			int index = m_LruQueue.IndexOf(entry);
			if (index >= 0)
			{
				m_LruQueue.RemoveAt(index);
			}
			else
			{
				entry.Dehibernate();
				m_HibernatedItemsCount++;
			}
			m_LruQueue.Insert(0, entry);
			Rebalance();
		}
	}

	/// <summary>
	/// Drops an entry from the cache.
	/// </summary>
	internal void Free(CacheEntry entry)
	{
		lock (m_LruQueue)
		{
			if (m_LruQueue.Contains(entry))
			{
				m_LruQueue.Remove(entry);
				m_HibernatedItemsCount--;
			}
			entry.Dispose();
		}
	}

	internal void Clear()
	{
		lock (m_LruQueue)
		{
			foreach (CacheEntry entry in m_LruQueue)
			{
				entry.Dispose();
			}
			m_LruQueue.Clear();
			m_HibernatedItemsCount = 0;
		}
	}

	/// <summary>
	/// Releases the least recently used values until no more than the capacity are in memory.
	/// </summary>
	protected void Rebalance()
	{
		lock (m_LruQueue)
		{
			int limit = enabled ? capacity : 0;
			while (m_HibernatedItemsCount > limit && m_LruQueue.Count > 0)
			{
				CacheEntry last = (CacheEntry)m_LruQueue[m_LruQueue.Count - 1];
				m_LruQueue.RemoveAt(m_LruQueue.Count - 1);
				m_HibernatedItemsCount--;
				last.Hibernate(true);
			}
		}
	}

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}

	protected virtual void Dispose(bool disposing)
	{
		if (disposed)
		{
			return;
		}
		try
		{
			if (disposing)
			{
				Clear();
				if (tempFiles != null)
				{
					tempFiles.Dispose();
				}
			}
		}
		finally
		{
			disposed = true;
		}
	}
}
