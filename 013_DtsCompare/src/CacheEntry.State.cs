using System;

/// <summary>
/// The rest of CacheEntry: creation, hibernation (value stored and released) and disposal.
/// </summary>
internal abstract partial class CacheEntry
{
	private bool disposed;

	protected CacheEntry(object value)
	{
		storedValue = value;
	}

	/// <summary>
	/// Whether the entry has been freed; a freed entry is neither stored nor read again.
	/// </summary>
	internal bool Disposed
	{
		get { return disposed; }
	}

	/// <summary>
	/// Whether the entry keeps its value in memory only, with no backing store.
	/// </summary>
	protected virtual bool IsTransient
	{
		get { return false; }
	}

	/// <summary>
	/// Whether the value is in memory.
	/// </summary>
	protected bool IsValid
	{
		get { return HasValue; }
	}

	/// <summary>
	/// Stores the value; releases it from memory too when <paramref name="release"/> is set.
	/// </summary>
	internal void Hibernate(bool release)
	{
		Store(release);
	}

	/// <summary>
	/// Brings the value back into memory.
	/// </summary>
	internal void Dehibernate()
	{
		Retrieve();
	}

	internal void Dispose()
	{
		disposed = true;
		storedValue = null;
	}
}
