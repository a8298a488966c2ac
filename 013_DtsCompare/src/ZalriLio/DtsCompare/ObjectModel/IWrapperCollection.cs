using System.Collections;

namespace ZalriLio.DtsCompare.ObjectModel
{
	/// <summary>
	/// A wrapper around a collection of objects: the wrapped items are enumerated through
	/// <see cref="ICollection"/>.
	/// </summary>
	public interface IWrapperCollection : IWrapper, ICollection
	{
	}
}
