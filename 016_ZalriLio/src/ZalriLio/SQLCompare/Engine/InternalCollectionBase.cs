/*
 * Wraps an ArrayList so that enumeration and Count are public, while adding items is internal and
 * InnerList is open to derived classes in this assembly.
 */
using System.Collections;


namespace ZalriLio.SQLCompare.Engine
{
	/// <exclude/>
	[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
	public class InternalCollectionBase : IEnumerable 
	{
		private ArrayList list = new ArrayList(); 

		internal InternalCollectionBase()
		{
		}

		#region Public Properties
		
		public IEnumerator GetEnumerator()
		{
			return (IEnumerator)list.GetEnumerator();
		}
 
		// Add
		internal int AddItem(object value)
		{
			return list.Add(value);
		}

		public int Count
		{
			get 
			{
				return list.Count;
			}
		}
		
		protected internal ArrayList InnerList
		{
			get 
			{
				return list;
			}
		}
		#endregion
	}
}
