using System;
using System.Resources;
using System.Runtime.Serialization;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Lang;

/// <summary>
/// This class holds the result of a comparison between two basic values in two packages.
/// </summary>
[Serializable]
internal class ValueComparison : ComparisonResultBase, ISerializable {

	#region constructors

	/// <summary>
	/// Constructor for basic values comparisons.
	/// </summary>
	/// <param name="factory">The factory.</param>
	/// <param name="value1">The value1.</param>
	/// <param name="value2">The value2.</param>
	/// <param name="quick">if set to <c>true</c> [quick].</param>
	/// <param name="parentFilterAction">The parent filter action.</param>
	internal ValueComparison(ComparisonFactory factory, Object value1, Object value2, Boolean quick, FilterAction parentFilterAction)
		: base(factory, value1, value2, quick, parentFilterAction) {}

	#endregion

	#region serialization

	/// <summary>
	/// Serialization constructor.
	/// </summary>
	/// <param name="info"></param>
	/// <param name="context"></param>
	protected ValueComparison(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		: base(info, context) {}

	#endregion

	/// <summary>
	/// Compare the basic values.
	/// </summary>
	public override void Compare() {
		// Compare may run more than once. Any result flag already set means this result is
		// decided, so it is not recomputed.
		if (HasAnyResultFlag())
			return;

		CompareValues(Value1, Value2);
	}

	/// <summary>
	/// Compare 2 basic values.
	/// </summary>
	/// <param name="value1">1st value.</param>
	/// <param name="value2">2nd value.</param>
	protected void CompareValues(Object value1, Object value2) {
		//Set the type of the compared value.
		SetComparedValueType(value1 == null ? value2 == null ? null : value2.GetType().FullName : value1.GetType().FullName);
		//Align the filter to the item type (supplied above).
		if (FilterAction.ShowButDoNotCompare == GetFilterAction()) {
			// Under ShowButDoNotCompare a value present in only one version is still flagged as
			// such before being marked ignored. When both or neither are present, only the ignored
			// flag is set.
			if (value1 == null && value2 != null)
				MarkOnlyIn2();
			else if (value1 != null && value2 == null)
				MarkOnlyIn1();

			MarkIgnored();
			return;
		}
		// Two null values count as identical.
		if (value1 == null && value2 == null)
			MarkIdentical();
		else if (value1 == null)
			MarkOnlyIn2();
		else if (value2 == null)
			MarkOnlyIn1();
		else if (value1 is Exception && value2 is Exception) {
			// If both values are Exceptions, then check that they are of the same type and have the same message
			Exception e1 = value1 as Exception;
			Exception e2 = value2 as Exception;
			// Exception does not override Equals, so two exceptions would otherwise always differ
			// by reference. Type and message are compared instead.
			if (e1.GetType() == e2.GetType() && e1.Message == e2.Message)
				MarkIdentical();
			else
				MarkDifferent();
		}
		else if (!value1.Equals(value2))
			MarkDifferent();
		else
			MarkIdentical();
	}
}
