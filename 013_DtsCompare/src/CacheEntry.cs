using System;

/// <summary>
/// A cached value that can be persisted and retrieved by derived classes,
/// with a reference count.
/// </summary>
[Serializable]
internal abstract partial class CacheEntry
{
	protected object storedValue;
	private int referenceCount;

	/// <summary>
	/// Writes the value to its backing store.
	/// </summary>
	protected abstract void Persist();

	/// <summary>
	/// Loads the value from its backing store.
	/// </summary>
	protected abstract void Retrieve();

	/// <summary>
	/// Persists the value and, if requested, releases the in-memory copy.
	/// </summary>
	/// <param name="release"><c>True</c> to release the in-memory value after persisting.</param>
	protected void Store(bool release)
	{
		// After disposal nothing is persisted, and the in-memory value is kept even when release
		// is requested.
		if (!Disposed)
		{
			Persist();
			if (release)
			{
				ClearValue();
			}
		}
	}

	/// <summary>
	/// Gets whether a value is held in memory.
	/// </summary>
	protected bool HasValue
	{
		// A disposed entry counts as holding a value, so a Retrieve guarded by HasValue never
		// reads the backing store after disposal.
		get { return storedValue != null || Disposed; }
	}

	internal int IncrementReferences()
	{
		return ++referenceCount;
	}

	internal int DecrementReferences()
	{
		return --referenceCount;
	}

	internal int ReferenceCount
	{
		get { return referenceCount; }
	}

	internal void ClearValue()
	{
		storedValue = null;
	}

	/// <summary>
	/// Gets the value, retrieving it from the backing store if needed.
	/// </summary>
	internal object Value
	{
		get
		{
			// Retrieve runs on every read, so each derived class has to skip the load itself when
			// the value is already in memory.
			Retrieve();
			return storedValue;
		}
	}
}
