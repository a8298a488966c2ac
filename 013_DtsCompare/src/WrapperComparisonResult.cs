using System;
using System.Resources;
using System.Runtime.Serialization;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Lang;
using ZalriLio.DtsCompare.ObjectModel;

/// <summary>
/// This class hold the results of two comparison between 2 wrappers.
/// </summary>
[Serializable]
internal abstract class WrapperComparison : ComparisonResultBase, ISerializable {

	#region constructors

	/// <summary>
	/// Constructor to compare 2 wrappers.
	/// </summary>
	/// <param name="factory">The factory.</param>
	/// <param name="wrapper1">The wrapper1.</param>
	/// <param name="wrapper2">The wrapper2.</param>
	/// <param name="quick">if set to <c>true</c> [quick].</param>
	/// <param name="parentFilterAction">The parent filter action.</param>
	protected WrapperComparison(ComparisonFactory factory, IWrapper wrapper1, IWrapper wrapper2, Boolean quick, FilterAction parentFilterAction)
		: base(factory, wrapper1, wrapper2, quick, parentFilterAction) {
		CompareWrappers(wrapper1, wrapper2);
	}

	#endregion

	#region serialization

	/// <summary>
	/// Serialization constructor.
	/// </summary>
	/// <param name="info"></param>
	/// <param name="context"></param>
	protected WrapperComparison(SerializationInfo info, StreamingContext context)
		: base(info, context) {}

	#endregion

	/// <summary>
	/// This method checks the wrapper to see if the comparison hold new wrappers
	/// that simply aren't present on the other package.
	/// </summary>
	/// <param name="wrapper1">The wrapper1.</param>
	/// <param name="wrapper2">The wrapper2.</param>
	protected void CompareWrappers(IWrapper wrapper1, IWrapper wrapper2) {
		if(wrapper1 != null && wrapper2 == null) {
		}
	}
}

/// <summary>
/// This class hold the results of two comparison between 2 wrapper objects.
/// </summary>
[Serializable]
internal class ObjectComparison : WrapperComparison, ISerializable {
	static readonly ResourceManager RM = new ResourceManager(typeof(ObjectComparison));

	#region constructors

	/// <summary>
	/// Constructor to compare 2 wrappers.
	/// </summary>
	/// <param name="factory">The factory.</param>
	/// <param name="obj1">The obj1.</param>
	/// <param name="obj2">The obj2.</param>
	/// <param name="quick">if set to <c>true</c> [quick].</param>
	/// <param name="parentFilterAction">The parent filter action.</param>
	internal ObjectComparison(ComparisonFactory factory, IWrapperObject obj1, IWrapperObject obj2, Boolean quick, FilterAction parentFilterAction)
		: base(factory, obj1, obj2, quick, parentFilterAction) {
		// Both null throws, but only after the base constructor has already run.
		if(obj1 == null && obj2 == null)
			throw new ArgumentNullException("obj1, obj2", RM.GetString("ERR_NULLOBJECTS"));
	}

	/// <summary>
	/// Serialization constructor.
	/// </summary>
	/// <param name="info"></param>
	/// <param name="context"></param>
	internal ObjectComparison(SerializationInfo info, StreamingContext context)
		: base(info, context) {}

	#endregion

	#region accessors

	[System.Runtime.CompilerServices.SpecialName]
	internal IWrapperObject Object1() { return Value1 as IWrapperObject; }

	[System.Runtime.CompilerServices.SpecialName]
	internal new IWrapperObject GetFactory() { return Value2 as IWrapperObject; }

	#endregion

	/// <summary>
	/// This method will determine the best filter to use in order to compare the children of the 2 IWrapperObject.
	/// </summary>
	/// <param name="parentActiveFilter">The parent active filter.</param>
	/// <param name="childFilteAction">The child filte action.</param>
	/// <returns>the best filter action</returns>
	private static FilterAction GetBestFilterTypeForChildren(FilterAction parentActiveFilter, FilterAction childFilteAction) {
		FilterAction action;
		// AlwaysShow and HideIfIdentical let each child keep its own filter. ShowButDoNotCompare,
		// AlwaysHide and NeverLoad on the parent are imposed on every child. Example: parent
		// ShowButDoNotCompare with child AlwaysShow gives ShowButDoNotCompare. Any other value
		// throws.
		switch(parentActiveFilter) {
			case FilterAction.AlwaysShow: {
				action = childFilteAction;
				break;
			}
			case FilterAction.ShowButDoNotCompare: {
				action = parentActiveFilter;
				break;
			}
			case FilterAction.AlwaysHide: {
				action = parentActiveFilter;
				break;
			}
			case FilterAction.HideIfIdentical: {
				action = childFilteAction;
				break;
			}
			case FilterAction.NeverLoad: {
				action = parentActiveFilter;
				break;
			}
			default:
				throw new ArgumentOutOfRangeException("parentFilterAction");
		}
		return action;
	}

	public override void Compare() {
		// Already decided results are left untouched.
		if(HasAnyResultFlag())
			return;

		IWrapperObject wrapper1 = Object1();
		IWrapperObject wrapper2 = GetFactory();
		// The filter of this object, passed in from its parent.
		FilterAction parentActiveFilter = GetFilterAction();

		//Check wrapper1/wrapper2 for added/removed wrappers
		if(wrapper1 == null)
			MarkOnlyIn2();
		else if(wrapper2 == null)
			MarkOnlyIn1();

		//Check for wrappers marked as not compared.
		if(FilterAction.ShowButDoNotCompare == parentActiveFilter)
			MarkIgnored();

		// Get the name and type of the wrapper
		SetComparedValueType((wrapper1 == null) ? wrapper2.WrappedComTypeName : wrapper1.WrappedComTypeName);

		//This wrapper is a wrapper object, set it's type
		MarkValueObject();

		//To get the names, we first take the Name of insert and the delete, if there is one name provide that name,
		//if both are null, take the this wrappers.
		SetName((wrapper1 == null) ? wrapper2.Name : wrapper1.Name);

		//get the filter for this wrapper's type from the library
		TypePropertyFilter typeFilter = base.GetFactory().Filters.GetFilterForType(ComparedValueType);

		//Check for quick compare active although no repercutions for package wrappers.
		Boolean isQuick = IsQuick;

		//Table for the comparison key of the children wrappers.
		System.Collections.IDictionary comparedChildWrappers = new System.Collections.Hashtable();

		//continue loading the properties tree
		ComparisonResults compResults = isQuick ? null : EnsureChildren();
		// Holds each child result in turn.
		IComparisonResult cr;

		//first, enter the first wrapper properties
		if(wrapper1 != null) {
			foreach(string key in wrapper1.Keys) {
				//Get the active filter for this type from our library and the filter of the type to compare
				FilterAction childActiveFilter = typeFilter.GetFilterAction(key);
				FilterAction bestFilterAction = GetBestFilterTypeForChildren(parentActiveFilter, childActiveFilter);

				//hidden or never loaded properties are not compared.
				if(!(FilterAction.AlwaysHide == childActiveFilter || FilterAction.NeverLoad == childActiveFilter)) {
					// A key absent from the 2nd object, or no 2nd object at all, is compared
					// against null so it shows as only in 1.
					if(wrapper2 == null || !wrapper2.Contains(key))
						cr = base.GetFactory().CreatePropertyResult(new ComparisonPropertyWrapper(key, wrapper1[key]), null, isQuick, bestFilterAction);
					else
						cr = base.GetFactory().CreatePropertyResult(new ComparisonPropertyWrapper(key, wrapper1[key]), new ComparisonPropertyWrapper(key, wrapper2[key]), isQuick, bestFilterAction);

					//find out if we set the status "unknown"
					if(wrapper2 != null && !cr.IsIdentical) {
						// Child status rolls up only when both objects exist. Otherwise the
						// only-in flag set above already describes this object. Ignored children
						// do not change the status.
						if(cr.IsComparisonResultUnknown)
							MarkUnknown();
						else if(!cr.IsIgnored)
							MarkDifferent();

						//quick and no task left, leave
						if(isQuick && !cr.IsIgnored)
							return;
					}

					// Identical children with a HideIfIdentical filter are dropped. In quick mode
					// compResults is null, so nothing may be added.
					if(!(isQuick || (cr.IsIdentical && FilterAction.HideIfIdentical == childActiveFilter))) {
						compResults.Add(cr);
					}
				}

				// Every key of the 1st object is recorded, including hidden or never-loaded ones,
				// so the 2nd loop skips those as well. Hashtable.Add throws if a key repeats.
				comparedChildWrappers.Add(key, true);
			}
		}

		//check for the 2nd wrapper for not compared properties, if not already compared, do it.
		if(wrapper2 != null) {
			foreach(string key in wrapper2.Keys) {
				// Keys already seen in the 1st object were handled in the first loop.
				if(comparedChildWrappers.Contains(key))
					continue;

				//Get the active filter for this type from our library and the filter of the type to compare
				FilterAction childActiveFilter = typeFilter.GetFilterAction(key);
				FilterAction bestFilterAction = GetBestFilterTypeForChildren(parentActiveFilter, childActiveFilter);

				//hidden or never loaded properties are not compared.
				if(!(FilterAction.AlwaysHide == childActiveFilter || FilterAction.NeverLoad == childActiveFilter)) {
					// Keys reaching this point exist only in the 2nd object.
					cr = base.GetFactory().CreatePropertyResult(null, new ComparisonPropertyWrapper(key, wrapper2[key]), isQuick, bestFilterAction);

					//find out if we set the status "unknown"
					if(wrapper1 != null && !cr.IsIdentical) {
						if(cr.IsComparisonResultUnknown)
							MarkUnknown();
						else if(!cr.IsIgnored)
							MarkDifferent();


						//quick and no task left
						if(isQuick && !cr.IsIgnored)
							return;
					}

					// Same keep rule as the first loop. compResults is null in quick mode.
					if(!(isQuick || (cr.IsIdentical && FilterAction.HideIfIdentical == childActiveFilter))) {
						compResults.Add(cr);
					}
				}
			}
		}

		//If we got this far, then neither quit on Non-identical nor quit on Unknown were called, so it's safe
		//to set the status to identical if it hasn't been set to something else already (like unknown)
		if(!HasAnyResultFlag())
			MarkIdentical();
	}
}
