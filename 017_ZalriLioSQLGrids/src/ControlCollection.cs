/*
 * A typed list of Windows Forms controls built on CollectionBase: each method casts to or from
 * Control and forwards to the inner List, and a nested enumerator wraps the base enumerator so
 * foreach yields Control values.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ZalriLio.SQL.Grids
{
	/// <summary>
	/// Summary description for ControlCollection.
	/// </summary>
	internal class ControlCollection : CollectionBase
	{
		public ControlCollection()
		{
		}

		/// <summary>
		/// Copies entries from the other collection one at a time through Add, so both collections
		/// then refer to the same control objects.
		/// </summary>
		public ControlCollection(ControlCollection value)
		{
			AddRange(value);
		}

		public ControlCollection(Control[] value)
		{
			AddRange(value);
		}

		public Control this[int index]
		{
			get { return ((Control)(List[index])); }
			set { List[index] = value; }
		}

		public int Add(Control value)
		{
			return (List.Add(value));
		}

		public void AddRange(Control[] value)
		{
			for (int i = 0; i < value.Length; i++)
			{
				Add(value[i]);
			}
		}

		public void AddRange(ControlCollection value)
		{
			for (int i = 0; i < value.Count; i++)
			{
				Add(value[i]);
			}
		}
        
		public bool Contains(Control value)
		{
			return (List.Contains(value));
		}

		public void CopyTo(Control[] array, int index)
		{
			((ICollection)(List)).CopyTo((Array)array, index);
		}

		public int IndexOf(Control value)
		{
			return (List.IndexOf(value));
		}

		public void Insert(int index, Control value)
		{
			List.Insert(index, value);
		}

		/// <summary>
		/// Hides CollectionBase.GetEnumerator so foreach over this type gets the typed enumerator;
		/// calls made through a CollectionBase or IEnumerable reference still get the untyped one.
		/// </summary>
		public new ControlEnumerator GetEnumerator()
		{
			return new ControlEnumerator(this);
		}

		public void Remove(Control value)
		{
			List.Remove(value);
		}

		internal class ControlEnumerator : IEnumerator
		{
			private IEnumerator baseEnumerator;
			private IEnumerable temp;

			/// <summary>
			/// Walks the items in list order through the enumerator obtained from the collection as
			/// IEnumerable.
			/// </summary>
			public ControlEnumerator(ControlCollection mappings)
			{
				this.temp = (IEnumerable)(mappings);
				this.baseEnumerator = temp.GetEnumerator();
			}

			public Control Current
			{
				get { return (Control)(baseEnumerator.Current); }
			}

			object IEnumerator.Current
			{
				get { return baseEnumerator.Current; }
			}

			public bool MoveNext()
			{
				return baseEnumerator.MoveNext();
			}
            
			bool IEnumerator.MoveNext()
			{
				return baseEnumerator.MoveNext();
			}

			public void Reset()
			{
				baseEnumerator.Reset();
			}

			void IEnumerator.Reset()
			{
				baseEnumerator.Reset();
			}
		}
	}
}
