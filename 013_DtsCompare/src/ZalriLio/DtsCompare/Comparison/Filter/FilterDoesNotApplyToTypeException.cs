using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using ZalriLio.DtsCompare.Comparison.Filter;

namespace ZalriLio.DtsCompare.Comparison.Filter
{
	/// <summary>
	/// Can be thrown when trying to set a filter action (e.g. 'hide if identical') 
	/// when the filter action doesn't make sense in a context (e.g. a package doesn't
	/// have step orderings, so you can't 'hide if they're identical')
	/// </summary>
	[EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	[Serializable]
	public class FilterDoesNotApplyToTypeException : FilterException, ISerializable
	{
		private TypePropertyFilter m_Filter;

		internal FilterDoesNotApplyToTypeException(TypePropertyFilter filter)
		{
			m_Filter = filter;
		}

		internal FilterDoesNotApplyToTypeException(string message, TypePropertyFilter filter) : base(message)
		{
			m_Filter = filter;
		}

		internal FilterDoesNotApplyToTypeException(string message, Exception innerException, TypePropertyFilter filter) : base(message, innerException)
		{
			m_Filter = filter;
		}

		/// <summary>
		/// Restores the filter stored under "Filter" by GetObjectData; the key names must stay
		/// identical in both methods.
		/// </summary>
		protected FilterDoesNotApplyToTypeException(SerializationInfo info, StreamingContext context) : base (info, context)
		{
			m_Filter = info.GetValue("Filter", typeof (TypePropertyFilter)) as TypePropertyFilter;
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The filter is stored before the base data, so TypePropertyFilter must itself be
			// serialisable.
			info.AddValue("Filter", m_Filter);

			base.GetObjectData (info, context);
		}


		/// <summary>
		/// The filter that objected to having an invalid action assigned to it
		/// </summary>
		public TypePropertyFilter Filter
		{
			get
			{
				return m_Filter;
			}
		}
	}
}
