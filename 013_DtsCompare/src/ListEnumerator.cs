/*
 * Walks an IList by index against the count taken at construction; MoveNext and Reset throw
 * InvalidOperationException once the list's count differs from it.
 */
using System;
using System.Collections;

/// <summary>
/// Enumerates a list, failing if the list's size changes during enumeration.
/// </summary>
internal class ListEnumerator : IEnumerator
{
	private IList list;
	private int count;
	private int index = -1;

	internal ListEnumerator(IList list)
	{
		this.list = list;
		this.count = list.Count;
	}

	public bool MoveNext()
	{
		if (count != list.Count)
		{
			throw new InvalidOperationException();
		}
		// Index starts at -1, so the first call lands on 0; an empty list returns false at once.
		return ++index < count;
	}

	public void Reset()
	{
		if (count != list.Count)
		{
			throw new InvalidOperationException();
		}
		index = -1;
	}

	public object Current
	{
		get
		{
			if (index < 0 || index >= count)
			{
				throw new InvalidOperationException();
			}
			return list[index];
		}
	}
}
