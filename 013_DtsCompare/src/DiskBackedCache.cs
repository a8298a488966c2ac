using System;
using System.Collections;

/// <summary>
/// Base class for objects that wrap a cache provider and dispose it.
/// </summary>
[Serializable]
internal abstract class DisposableProviderBase : IDisposable
{
	private LimitedEntryCache provider;
	private bool disposed = false;

	/// <summary>
	/// Initializes a new instance of the <see cref="DisposableProviderBase"/> class.
	/// </summary>
	/// <param name="provider">The wrapped provider.</param>
	public DisposableProviderBase(LimitedEntryCache provider)
	{
		this.provider = provider;
	}

	/// <summary>
	/// Gets the provider for this proxy object.
	/// </summary>
	protected LimitedEntryCache GetProvider()
	{
		return provider;
	}

	/// <summary>
	/// Gets or sets the provider's capacity.
	/// </summary>
	public int Capacity
	{
		get { ThrowIfDisposed(); return provider.Capacity; }
		set { ThrowIfDisposed(); provider.Capacity = value; }
	}

	/// <summary>
	/// Gets or sets whether or not the provider is enabled.
	/// </summary>
	public bool IsEnabled
	{
		get { ThrowIfDisposed(); return provider.IsEnabled; }
		set { ThrowIfDisposed(); provider.IsEnabled = value; }
	}

	/// <summary>
	/// Performs a check to see if this object has
	/// been disposed.
	/// </summary>
	protected void ThrowIfDisposed()
	{
		if (IsDisposed)
		{
			throw new ObjectDisposedException(this.GetType().ToString());
		}
	}

	/// <summary>
	/// Gets the disposed.
	/// </summary>
	protected bool IsDisposed
	{
		get { return disposed; }
	}

	/// <summary>
	/// Disposes the object by disposing the provider.
	/// </summary>
	/// <param name="disposing"><b>True</b> if disposing.</param>
	protected virtual void Dispose(bool disposing)
	{
		if (!disposing || IsDisposed)
		{
			return;
		}

		this.disposed = true;
		this.provider.Dispose();
	}

	/// <summary>
	/// Dispose()'s this object.
	/// </summary>
	public void Dispose()
	{
		Dispose(true);
	}
}

[Serializable]
internal class DiskBackedCache : DisposableProviderBase, IDictionary
{
	Hashtable entries;
	private readonly object sync = new object();

	/// <summary>
	/// Initializes a new instance of the DiskBackedCache class.
	/// </summary>
	public DiskBackedCache(LimitedEntryCache provider)
		: base(provider)
	{
		entries = new Hashtable();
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
		ThrowIfDisposed();
		return entries.Contains(key);
	}

	/// <summary>
	/// Adds an element to the IDictionary.
	/// </summary>
	/// <param name="key">The key of the element to add.</param>
	/// <param name="value">The value of the element to add.</param>
	public void Add(object key, object value)
	{
		ThrowIfDisposed();

		entries.Add(key, GetProvider().CreateEntry(value));
	}

	/// <summary>
	/// Removes all elements from the IDictionary.
	/// </summary>
	public void Clear()
	{
		ThrowIfDisposed();

		entries.Clear();
		GetProvider().Clear();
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
		return new PersistentDictionaryEnumerator(this);
	}

	/// <summary>
	/// PersistentDictionaryEnumerator provides an IDictionaryEnumerator
	/// for this object.  It lazily loads entries.
	/// </summary>
	private class PersistentDictionaryEnumerator : IDictionaryEnumerator
	{
		DiskBackedCache parent;
		IEnumerator enumerator;

		/// <summary>
		/// Initializes a new instance of the PersistentDictionaryEnumerator class.
		/// </summary>
		/// <param name="parent">The <see cref="T:DiskBackedCache"/> object.</param>
		internal PersistentDictionaryEnumerator(DiskBackedCache parent)
		{
			this.parent = parent;
			enumerator = parent.entries.Keys.GetEnumerator();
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
			get { return parent[enumerator.Current]; }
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
		ThrowIfDisposed();

		CacheEntry entry = entries[key] as CacheEntry;
		entries.Remove(key);

		if (entry != null)
		{
			GetProvider().Free(entry);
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
		get { ThrowIfDisposed(); return entries.Keys; }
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
		get { ThrowIfDisposed(); return entries.IsReadOnly; }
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
		get { ThrowIfDisposed(); return entries.IsFixedSize; }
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
		get { ThrowIfDisposed(); return entries.Count; }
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
		get { ThrowIfDisposed(); return sync; }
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
		get { ThrowIfDisposed(); return entries.IsSynchronized; }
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
			ThrowIfDisposed();

			CacheEntry entry = entries[key] as CacheEntry;
			if (entry == null)
			{
				return null;
			}

			GetProvider().TouchBeforeGet(entry);
			return entry.Value;
		}
		set
		{
			ThrowIfDisposed();

			if (entries.ContainsKey(key))
			{
				Remove(key);
			}
			Add(key, value);
		}
	}
}
