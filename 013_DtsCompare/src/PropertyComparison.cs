using System;
using System.Resources;
using System.Runtime.Serialization;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Lang;
using ZalriLio.DtsCompare.ObjectModel;

/// <summary>
/// Comparison results of 2 property wrappers.
/// </summary>
[Serializable]
internal class PropertyComparison : ValueComparison, ComparisonBase, IComparisonResult, IXmlSpitter, ISerializable {
	static readonly ResourceManager RM = new ResourceManager(typeof(PropertyComparison));

	/// <summary>
	/// Constructor for a compison result for comparing of 2 ComparisonPropertyWrapper.
	/// </summary>
	/// <param name="factory">Comparison factory.</param>
	/// <param name="property1">1st wrapper (could be null).</param>
	/// <param name="property2">2nd wrapper (could be null).</param>
	/// <param name="quick">if set to <c>true</c> [quick].</param>
	/// <param name="parentFilterAction">The parent filter action.</param>
	internal PropertyComparison(ComparisonFactory factory, ComparisonPropertyWrapper property1, ComparisonPropertyWrapper property2, Boolean quick, FilterAction parentFilterAction)
		: base(factory, property1, property2, quick, parentFilterAction) {
		// A property result needs at least one side. This check runs only after the base
		// constructor has finished.
		if(property1 == null && property2 == null)
			throw new ArgumentNullException("property1, property2", RM.GetString("ERR_NULLPROPERTIES"));
	}

	#region serialization

	/// <summary>
	/// Serialization constructor.
	/// </summary>
	/// <param name="info"></param>
	/// <param name="context"></param>
	public PropertyComparison(SerializationInfo info, StreamingContext context)
		: base(info, context) {}

	#endregion

	#region accessors

	[System.Runtime.CompilerServices.SpecialName]
	internal ComparisonPropertyWrapper Property1() {
		// Null when Value1 is not a ComparisonPropertyWrapper, which is the case when the property
		// exists only in the 2nd version.
		return Value1 as ComparisonPropertyWrapper;
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal new ComparisonPropertyWrapper GetFactory() {
		// Returns the 2nd property wrapper (Value2). The factory itself is reached through
		// base.GetFactory().
		return Value2 as ComparisonPropertyWrapper;
	}

	#endregion

	/// <summary>
	/// Handles children of properties that are wrappers. This method assumes the children are wrappers.
	/// </summary>
	/// <param name="parentComparisonResult">Parent comparison result. Needs to be to know if quick comparison is active and if parent is identical.</param>
	private void HandleChildren(IComparisonResult parentComparisonResult) {
		// Children are copied only when the child result knows whether it has any. In quick mode
		// no children are ever collected.
		if(parentComparisonResult.HasChildren == TriState.Unknown || IsQuick)
			return;
		ComparisonResults compResults = EnsureChildren();
		foreach(IComparisonResult cr in parentComparisonResult.Children) {
			compResults.Add(cr);
		}
	}

	/// <summary>
	/// Calculates the status of the comparison.
	/// </summary>
	/// <param name="comparisonResultOfChildren">The comparison results between the child properties (if applicable).</param>
	private void CalculateStatus(IComparisonResult comparisonResultOfChildren) {
		// The ignored filter takes precedence. Otherwise the status mirrors the child wrapper
		// result, with unknown checked before different.
		if(FilterAction.ShowButDoNotCompare == GetFilterAction())
			MarkIgnored();
		else if(comparisonResultOfChildren.IsIdentical)
			MarkIdentical();
		else if(comparisonResultOfChildren.IsComparisonResultUnknown)
			MarkUnknown();
		else
			MarkDifferent();
		// Quick mode keeps no child results.
		if(IsQuick)
			return;
		HandleChildren(comparisonResultOfChildren);
	}

	/// <summary>
	/// Compares the two property wrappers.
	/// </summary>
	public override void Compare() {
		// Already decided results are left untouched.
		if(HasAnyResultFlag())
			return;

		ComparisonPropertyWrapper property1 = Property1();
		ComparisonPropertyWrapper property2 = GetFactory();
		FilterAction activeFilter = GetFilterAction();

		//Check for added/removed things
		if(property1 == null)
			MarkOnlyIn2();
		else if(property2 == null)
			MarkOnlyIn1();

		//Verify the filter is not active
		if(FilterAction.ShowButDoNotCompare == activeFilter)
			MarkIgnored();


		// Get the comparison Item names and type
		SetName((property1 == null) ? property2.Name : property1.Name);

		//get the Value structures
		object value1 = (property1 == null) ? null : property1.Value;
		// One side is null when the property exists in only one version. Both are null only when
		// both wrappers hold a null value, which then compares as identical below.
		object value2 = (property2 == null) ? null : property2.Value;


		// If one Value is null, we cannot determine its type so we use the
		// other value's type instead
		object myValueToCheck = (value1 != null) ? value1 : value2;

		//Check if quick compare is active
		Boolean myIsQuick = IsQuick;

		//If properties are package wrappers, then we need to compare them.
		if(myValueToCheck is IWrapper) {

			// If myValueToCheck is not NULL (which means both values are NULL and results in being identical)
			// Then we can set the type to the parent of our wrapper since we need to navigate in the object's children
			if(myValueToCheck is IWrapperObject)
				MarkValueObject();
			else
				MarkValueCollection();

			//We compare the value of those 2 wrapper and we set the IWrappers type
			//if the inner wrapper is a IWrapperObject, then the type needs to be a parent
			//otherwise, right now, we can only be recursing into a collection.
			IComparisonResult comparisonResultOfChildren = base.GetFactory().CreateWrapperResult(value1 as IWrapper, value2 as IWrapper, myIsQuick, activeFilter);

			//now set the status
			CalculateStatus(comparisonResultOfChildren);
		}
		else {
			//otherwise, we can just compare basic values.
			MarkValueProperty();
			// Basic values: CompareValues sets identical or different, or ignored under
			// ShowButDoNotCompare. Any only-in flag set above is kept.
			CompareValues(value1, value2);
		}
	}
}
