/*
 * Keeps projects in an untyped ArrayList and passes each IList call straight to it, so any object
 * can be added. It also tracks a current project that must belong to the list. Current reads as
 * null once that project has been removed, even though the field still holds it.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ProjectCollectionBase : IProjectCollection, IList
	{
		protected ArrayList m_List = new ArrayList();

		public ProjectCollectionBase()
		{}

		IProject m_Current;
		
		public IProject Current
		{
			get
			{
				// Membership is checked on every read, so removing or clearing entries resets
				// Current without touching m_Current.
				if (m_List.Contains(m_Current))
					return m_Current;

				return null;
			}
			set
			{
				// Null is allowed. A non-null project that is not in the list raises
				// ArgumentException.
				if (value != null && !m_List.Contains(value))
					throw new ArgumentException();

				m_Current = value;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return false;
			}
		}

		public object this[int index]
		{
			get
			{
				return m_List[index];
			}
			set
			{
				m_List[index] = value;
			}
		}

		public void RemoveAt(int index)
		{
			m_List.RemoveAt(index);
		}

		public void Insert(int index, object value)
		{
			m_List.Insert(index, value);
		}

		public void Remove(object value)
		{
			m_List.Remove(value);
		}

		public bool Contains(object value)
		{
			return m_List.Contains(value);
		}

		public void Clear()
		{
			m_List.Clear();
		}

		public int IndexOf(object value)
		{
			return m_List.IndexOf(value);
		}

		public int Add(object value)
		{
			return m_List.Add(value);
		}

		public bool IsFixedSize
		{
			get
			{
				return false;
			}
		}

		public bool IsSynchronized
		{
			get
			{
				return false;
			}
		}

		public int Count
		{
			get
			{
				return m_List.Count;
			}
		}

		public void CopyTo(Array array, int index)
		{
			m_List.CopyTo(array, index);
		}

		/// <summary>
		/// There is no lock object, which matches IsSynchronized being false.
		/// </summary>
		public object SyncRoot
		{
			get
			{
				return null;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return m_List.GetEnumerator();
		}
	}
}
