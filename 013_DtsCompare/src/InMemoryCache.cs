using System;
using System.Collections;

/// <summary>
/// An LRU-based hashtable that keeps a bounded number of entries in memory,
/// evicting the least recently used entries once the maximum is exceeded.
/// </summary>
[Serializable]
internal class InMemoryCache : IDictionary
{
	Hashtable entries;                  // Maps object keys to LruEntry instances
	int maximum;                        // The count we can keep in memory before we start to evict
	int count;                          // Tracks the number of held entries so that we can keep an upper limit
	protected ArrayList lruList;        // Keeps track of the order of use of entries, most recent first

	/// <summary>
	/// Initializes a new instance of the InMemoryCache class using a default maximum element count.
	/// </summary>
	public InMemoryCache()
		: this(30)
	{
	}

	private readonly object sync = new object();

	/// <summary>
	/// Initializes a new instance of the InMemoryCache class.
	/// </summary>
	/// <param name="maximumEntries">The maximum number of elements allowed.</param>
	public InMemoryCache(int maximumEntries)
	{
		entries = new Hashtable();
		lruList = new ArrayList();
		MaximumEntries = maximumEntries;
	}

	/// <summary>
	/// Performs the actual eviction process when we've exceeded the limit of entries.
	/// </summary>
	protected void EvictExcess()
	{
		while (count > maximum)
		{
			LruEntry entry;
			int index = lruList.Count - 1;
			entry = lruList[index] as LruEntry;             // Least-recently-used entry
			lruList.RemoveAt(index);
			int refCount = entry.ReleaseReference();

			// When we've hit 0, we are out of the picture
			if (refCount <= 0)
			{
				entries.Remove(entry.Key);
				count--;
			}
		}
	}

	/// <summary>
	/// Called from add/set to insert a new element into the data structure
	/// </summary>
	internal LruEntry AddEntry(object key, object value)
	{
		LruEntry entry = new LruEntry(key, value);
		entry.AddReference();
		lruList.Insert(0, entry);
		count++;

		if (count > maximum)
		{
			EvictExcess();
		}

		return entry;
	}

	/// <summary>
	/// Called from remove to shift stuff around appropriately
	/// </summary>
	internal void RemoveEntry(LruEntry entry)
	{
		if (entry.ReferenceCount > 0)
		{
			while (entry.ReferenceCount > 0)
			{
				lruList.Remove(entry);
				entry.ReleaseReference();
			}
			count--;
		}
	}

	/// <summary>
	/// Marks an entry as the most recently used one.
	/// </summary>
	internal void MoveToFront(LruEntry entry)
	{
		if (lruList.Count == 0 || lruList[0] != entry)
		{
			if (entry.ReferenceCount > 0)
			{
				lruList.Remove(entry);
			}
			else if (entry.AddReference() == 1)
			{
				count++;
			}
			lruList.Insert(0, entry);           // Move to head of "recently used" list
		}

		EvictExcess();
	}

	/// <summary>
	/// Gets or sets the maximum count of objects that we will allow in our cache.
	/// </summary>
	public int MaximumEntries
	{
		get { return maximum; }
		set { maximum = value; }
	}

	#region IDictionary Members

	/// <summary>
	/// Determines whether the IDictionary contains an element with the specified key.
	/// </summary>
	/// <param name="key">The key to locate in the IDictionary.</param>
	/// <returns>
	/// True if the IDictionary contains an element with
	/// the key; otherwise, false.
	/// </returns>
	public bool Contains(object key)
	{
		return entries.Contains(key);
	}

	/// <summary>
	/// Adds an element to the IDictionary.
	/// </summary>
	/// <param name="key">The key of the element to add.</param>
	/// <param name="value">The value of the element to add.</param>
	public void Add(object key, object value)
	{
		entries.Add(key, AddEntry(key, value));
	}

	/// <summary>
	/// Removes all elements from the IDictionary.
	/// </summary>
	public void Clear()
	{
		entries.Clear();
		lruList.Clear();
		count = 0;
	}

	#region Enumerator stuff
	/// <summary>
	/// Returns an IEnumerator that iterates through the collection.
	/// </summary>
	/// <returns>
	/// An IEnumerator that can be used to iterate
	/// through the collection.
	/// </returns>
	IEnumerator IEnumerable.GetEnumerator()
	{
		return ((IDictionary)this).GetEnumerator();
	}

	/// <summary>
	/// Returns an IDictionaryEnumerator for this object.
	/// </summary>
	/// <returns>
	/// An IDictionaryEnumerator for this object.
	/// </returns>
	IDictionaryEnumerator IDictionary.GetEnumerator()
	{
		return new LruDictionaryEnumerator(this);
	}

	/// <summary>
	/// LruDictionaryEnumerator provides an IDictionaryEnumerator
	/// for this object.
	/// </summary>
	private class LruDictionaryEnumerator : IDictionaryEnumerator
	{
		InMemoryCache cache;
		IEnumerator enumerator;

		/// <summary>
		/// Initializes a new instance of the LruDictionaryEnumerator class.
		/// </summary>
		/// <param name="cache">The <see cref="T:InMemoryCache"/> object.</param>
		internal LruDictionaryEnumerator(InMemoryCache cache)
		{
			this.cache = cache;
			enumerator = cache.entries.Keys.GetEnumerator();
		}

		/// <summary>
		/// Advances the enumerator to the next element of the collection.
		/// </summary>
		/// <returns>
		/// True if the enumerator was successfully advanced
		/// to the next element;
		/// false if the enumerator has passed the end of
		/// the collection.
		/// </returns>
		public bool MoveNext()
		{
			return enumerator.MoveNext();
		}

		/// <summary>
		/// Sets the enumerator to its initial position, which is
		/// before the first element in the collection.
		/// </summary>
		public void Reset()
		{
			enumerator.Reset();
		}

		/// <summary>
		/// Gets the key of the current dictionary entry.
		/// </summary>
		/// <exception cref="T:System.InvalidOperationException">The enumerator is positioned before the first entry of the dictionary or after the last entry.</exception>
		public object Key
		{
			get { return enumerator.Current; }
		}

		/// <summary>
		/// Gets the value of the current dictionary entry.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// The value of the current element of the enumerator.
		/// </returns>
		public object Value
		{
			get { return cache[enumerator.Current]; }
		}

		/// <summary>
		/// Gets the key and value of the current dictionary entry.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// A <see cref="T:DictionaryEntry"/> containing both the key and the value of the current dictionary entry.
		/// </returns>
		public DictionaryEntry Entry
		{
			get { return new DictionaryEntry(Key, Value); }
		}

		/// <summary>
		/// Gets the current element.
		/// </summary>
		/// <value></value>
		/// <returns>
		/// The current element in the collection.
		/// </returns>
		public object Current
		{
			get { return Entry; }
		}
	}
	#endregion

	/// <summary>
	/// Removes the element with the specified key from the IDictionary.
	/// </summary>
	/// <param name="key">The key of the element to remove.</param>
	public void Remove(object key)
	{
		LruEntry entry = entries[key] as LruEntry;
		entries.Remove(key);
		if (entry != null)
		{
			RemoveEntry(entry);
		}
	}

	/// <summary>
	/// Gets an ICollection containing the keys of the IDictionary.
	/// </summary>
	/// <value></value>
	/// <returns>
	/// An ICollection containing the keys of the IDictionary.
	/// </returns>
	public ICollection Keys
	{
		get { return entries.Keys; }
	}

	/// <summary>
	/// Gets an ICollection containing the values of the IDictionary.
	/// </summary>
	/// <value></value>
	/// <returns>
	/// An ICollection containing the values of the IDictionary.
	/// </returns>
	public ICollection Values
	{
		get { throw new NotSupportedException(); }
	}

	/// <summary>
	/// Gets a value indicating whether the IDictionary is read-only.
	/// </summary>
	/// <value></value>
	/// <returns>
	/// True if the IDictionary is read-only;
	/// otherwise, false.
	/// </returns>
	public bool IsReadOnly
	{
		get { return entries.IsReadOnly; }
	}

	/// <summary>
	/// Gets a value indicating whether the IDictionary has a fixed size.
	/// </summary>
	/// <value></value>
	/// <returns>
	/// True if the IDictionary has a fixed size;
	/// otherwise, false.
	/// </returns>
	public bool IsFixedSize
	{
		get { return entries.IsFixedSize; }
	}
	#endregion
	#region ICollection Members

	/// <summary>
	/// Copies the elements of the ICollection to an Array, starting at a particular
	/// Array index.
	/// </summary>
	/// <param name="array">
	/// The one-dimensional Array that is the destination of
	/// the elements copied from ICollection.  The
	/// Array must have zero-based indexing.
	/// </param>
	/// <param name="index">
	/// The zero-based index in array
	/// at which copying begins.
	/// </param>
	public void CopyTo(Array array, int index)
	{
		throw new NotSupportedException();
	}

	/// <summary>
	/// Gets the number of elements contained in the ICollection.
	/// </summary>
	/// <value></value>
	/// <returns>
	/// The number of elements contained in the ICollection.
	/// </returns>
	public int Count
	{
		get { return entries.Count; }
	}

	/// <summary>
	/// Gets an object that can be used to synchronize access to the
	/// ICollection.
	/// </summary>
	/// <value></value>
	/// <returns>
	/// An object that can be used to synchronize access to the ICollection.
	/// </returns>
	public object SyncRoot
	{
		get { return sync; }
	}

	/// <summary>
	/// Gets a value indicating whether access to the
	/// ICollection is synchronized (thread-safe).
	/// </summary>
	/// <value></value>
	/// <returns>
	/// True if access to the ICollection is synchronized (thread-safe);
	/// otherwise, false.
	/// </returns>
	public bool IsSynchronized
	{
		get { return entries.IsSynchronized; }
	}
	#endregion
	/// <summary>
	/// Gets or sets the item with the specified key in the IDictionary.
	/// </summary>
	/// <value></value>
	/// <returns>
	/// The property element with the specified key.
	/// </returns>
	public object this[object key]
	{
		get
		{
			LruEntry entry = entries[key] as LruEntry;
			if (entry == null)
			{
				return null;
			}

			MoveToFront(entry);
			return entry.Value;
		}
		set
		{
			if (entries.ContainsKey(key))
			{
				Remove(key);
			}
			Add(key, value);
		}
	}
}

/// <summary>
/// A class that holds an entry in the LRU cache.
/// </summary>
[Serializable]
internal partial class LruEntry
{
	private object key;
	private object value;
	private int hold;

	internal int AddReference()
	{
		return ++hold;
	}

	internal int ReleaseReference()
	{
		return --hold;
	}

	internal int ReferenceCount
	{
		get { return hold; }
	}

	internal object Key
	{
		get { return key; }
	}

	internal object Value
	{
		get { return this.value; }
	}
}
