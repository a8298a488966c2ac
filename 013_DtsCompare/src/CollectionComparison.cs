using System;
using System.Collections;
using System.Resources;
using System.Runtime.Serialization;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.ObjectModel;

/// <summary>
/// This class holds the results of a comparison between 2 wrapper collections.
/// </summary>
[Serializable]
internal class CollectionComparison : WrapperComparison, ISerializable {
	static readonly ResourceManager RM = new ResourceManager(typeof(CollectionComparison));

	#region constructors

	/// <summary>
	/// Constructor to compare 2 wrapper collections.
	/// </summary>
	/// <param name="factory">The factory.</param>
	/// <param name="collection1">The collection1.</param>
	/// <param name="collection2">The collection2.</param>
	/// <param name="quick">if set to <c>true</c> [quick].</param>
	/// <param name="parentFilterAction">The parent filter action.</param>
	internal CollectionComparison(ComparisonFactory factory, IWrapperCollection collection1, IWrapperCollection collection2, Boolean quick, FilterAction parentFilterAction)
		: base(factory, collection1, collection2, quick, parentFilterAction) {
		// Both null throws, but only after the base constructor has already run.
		if(collection1 == null && collection2 == null)
			throw new ArgumentNullException("collection1, collection2", RM.GetString("ERR_NULLCOLLECTIONS"));
	}

	#endregion

	#region serialization

	/// <summary>
	/// Serialization constructor.
	/// </summary>
	/// <param name="info"></param>
	/// <param name="context"></param>
	public CollectionComparison(SerializationInfo info, StreamingContext context)
		: base(info, context) {}

	#endregion

	#region accessors

	[System.Runtime.CompilerServices.SpecialName]
	internal IWrapperCollection Collection1() { return Value1 as IWrapperCollection; }

	/// <summary>
	/// Returns the 2nd collection (Value2). The factory is reached through base.GetFactory().
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	internal new IWrapperCollection GetFactory() { return Value2 as IWrapperCollection; }

	#endregion

	/// <summary>
	/// Finds the position of the item in the list, matching wrapper objects by identity.
	/// </summary>
	/// <param name="item">The item to look for.</param>
	/// <param name="items">The list to search.</param>
	/// <returns>the index of the matching item, or -1 if there is none</returns>
	private static int IndexOfMatch(Object item, IList items) {
		// Items that are not wrapper objects are matched by Equals through IList.IndexOf. Wrapper
		// objects are matched with IsSameObject, scanning the whole list, so position does not
		// matter.
		IWrapperObject wrapper = item as IWrapperObject;
		if(wrapper == null)
			return items.IndexOf(item);

		for(int index = 0, count = items.Count; index < count; index++) {
			IWrapperObject candidate = items[index] as IWrapperObject;
			if(candidate != null && wrapper.IsSameObject(candidate))
				return index;
		}
		// No match means the item is compared against null.
		return -1;
	}

	public override void Compare() {
		if(HasAnyResultFlag())
			return;

		IWrapperCollection collection1 = Collection1();
		IWrapperCollection collection2 = GetFactory();
		FilterAction activeFilter = GetFilterAction();

		//Check for added/removed collections
		if(collection1 == null)
			MarkOnlyIn2();
		else if(collection2 == null)
			MarkOnlyIn1();

		//Check for collections marked as not compared.
		if(FilterAction.ShowButDoNotCompare == activeFilter)
			MarkIgnored();

		// Get the type of the collection
		SetComparedValueType((collection1 == null) ? collection2.WrappedComTypeName : collection1.WrappedComTypeName);
		MarkValueCollection();

		Boolean isQuick = IsQuick;

		// Working copies let matched items be removed without touching the collections. A missing
		// side becomes an empty list, so the loops need no null checks.
		IList items1 = (collection1 == null) ? new ArrayList() : new ArrayList(collection1);
		IList items2 = (collection2 == null) ? new ArrayList() : new ArrayList(collection2);
		Object item1, item2;
		ComparisonResults compResults = isQuick ? null : EnsureChildren();
		IComparisonResult cr;

		//compare each item of the 1st collection with its match in the 2nd one
		while(items1.Count > 0) {
			item1 = items1[0];
			items1.RemoveAt(0);

			int index = IndexOfMatch(item1, items2);
			if(index >= 0) {
				item2 = items2[index];
				// Removing the match pairs each 2nd item at most once. Example: two equal values
				// in the 1st and one in the 2nd give one pair and one value only in 1.
				items2.RemoveAt(index);
			}
			else
				item2 = null;

			// Every item receives the collection's own filter. No per-item filter is looked up.
			cr = base.GetFactory().CreateResult(item1, item2, isQuick, activeFilter);

			// Child status rolls up only when both collections exist and the collection is being
			// compared. Ignored children do not change the status.
			if(collection2 != null && !cr.IsIdentical && FilterAction.ShowButDoNotCompare != activeFilter) {
				if(!cr.IsComparisonResultUnknown && !cr.IsIgnored)
					MarkDifferent();
				else if(!cr.IsIgnored)
					MarkUnknown();

				//quick and no task left, leave
				if(isQuick && !cr.IsIgnored)
					return;
			}

			// compResults is null in quick mode.
			if(!isQuick)
				compResults.Add(cr);
		}

		//the items left in the 2nd collection have no match in the 1st one
		while(items2.Count > 0) {
			// Items left here had no match in the 1st collection.
			item2 = items2[0];
			items2.RemoveAt(0);

			cr = base.GetFactory().CreateResult(null, item2, isQuick, activeFilter);

			if(collection1 != null && !cr.IsIdentical && FilterAction.ShowButDoNotCompare != activeFilter) {
				if(!cr.IsComparisonResultUnknown && !cr.IsIgnored)
					MarkDifferent();
				else if(!cr.IsIgnored)
					MarkUnknown();

				//quick and no task left
				if(isQuick && !cr.IsIgnored)
					return;
			}

			if(!isQuick)
				compResults.Add(cr);
		}

		//set the status to identical if it hasn't been set to something else already
		if(!HasAnyResultFlag())
			MarkIdentical();
	}
}
