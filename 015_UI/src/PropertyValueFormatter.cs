using System;
using System.Collections;
using System.Windows.Forms;
using System.Resources;

using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Lang;
using ZalriLio.DtsCompare.ObjectModel;

/// <summary>
/// Helper functions for formatting ComparisonResult objects for drawing in the 
/// PropertyTree.
/// </summary>
internal class PropertyValueFormatter
{
	/// <summary>
	/// Numeric values are fixed explicitly so code that stores or compares the state as an integer
	/// keeps working if members are reordered.
	/// </summary>
	public enum ComparisonState
	{
		Identical = 0,
		Different = 1,
		Ignored = 2
	}

	#region General property fetching functions

	/// <summary>
	/// Ignored is checked first, so an ignored result reports Ignored even when it is also
	/// identical.
	/// </summary>
	public static ComparisonState GetStatus(IComparisonResult cr) {
		if (cr.IsIgnored)
			return ComparisonState.Ignored;
		else if (cr.IsIdentical)
			return ComparisonState.Identical;
		else
			return ComparisonState.Different;
	}

	/// <summary>
	/// Extracts the value text of the Value1 or Value2 field of a ComparisonResult
	/// Skips down into grandchildren from the children as long as the children only have one child each.
	/// </summary>
	public static string GetValueText(IComparisonResult cr, bool value1) {
		bool ignored;
		return FormatValue(cr, value1, out ignored);
	}

	/// <summary>
	/// Extracts the name of the Value1 or Value2 field of a ComparisonResult,
	/// falling back to the name of the ComparisonResult itself.
	/// </summary>
	public static string GetDisplayName(IComparisonResult cr, bool value1) {
		string str = string.Empty;

		if (cr == null)
			return str;

		if (value1 && cr.Value1 != null) {
			IWrapperObject wObj = cr.Value1 as IWrapperObject;
			if ((wObj != null) && (wObj.Name != null))
				str = wObj.Name;
		} else if (cr.Value2 != null) {
			IWrapperObject wObj = cr.Value2 as IWrapperObject;
			if ((wObj != null) && (wObj.Name != null))
				str = wObj.Name;
		}
		if (str.Length == 0)
			str = cr.Name;
		return str;
	}

	/// <summary>
	/// Extracts the value text of the Value1 or Value2 field of a ComparisonResult
	/// This function will return ignored == true if the value is missing or
	/// is an exception.
	/// Skips down into grandchildren from the children as long as the children only have one child each.
	/// </summary>
	public static string FormatValue(IComparisonResult cr, bool value1, out bool ignored) {
		ignored = false;
		// A non-complex node that wraps exactly one simple child shows that child's text inline
		// instead of its own, recursing while the chain stays single.
		if ((cr.HasChildren == TriState.True) && (!IsComplexValue(cr))) {
			if (HasSingleChild(cr)) {
				IList kids = GetChildren(cr);
				// HasSingleChild already checked this, but GetChildren swallows
				// DescendentsNotTracedException and may return an empty list, so the count is
				// rechecked before indexing.
				if (kids.Count == 1) {
					return GetValueText((IComparisonResult)kids[0], value1);
				}
			}
		}
		object value = (value1 ? cr.Value1 : cr.Value2);
		// A missing value and an exception value both set ignored, so callers can grey them out
		// rather than show them as differences.
		if (value == null) {
			ignored = true;
			return string.Empty;
		}

		if (value is Exception) {
			ignored = true;
			return String.Format(m_resMan.GetString("PropertyValue.Exception"), ((Exception)value).Message);
		}

		// Falls back to "(Unknown)" when the compared type is null, so the format strings still
		// get a type argument.
		string typeName = "(Unknown)";
		if (cr.ComparedValueType != null)
			typeName = cr.ComparedValueType.ToString();

		if (cr.IsValueObject) {
			return String.Format(m_resMan.GetString("PropertyValue.Object"), typeName, (value != null ? value.ToString() : ""));
		} else if (cr.IsValueCollection) {
			return String.Format(m_resMan.GetString("PropertyValue.Collection"), typeName, (value != null ? value.ToString() : ""));
		} else if (cr.IsValueProperty) {
			if (value != null) {
				// Property results are expected to hold a ComparisonPropertyWrapper; any other
				// type makes this cast throw InvalidCastException.
				ComparisonPropertyWrapper dummy = (ComparisonPropertyWrapper)value;
				if (dummy.Value is Exception) {
					ignored = true;
					return String.Format(m_resMan.GetString("PropertyValue.Exception"), ((Exception)dummy.Value).Message);
				} else {
					return EscapeWhitespace(dummy.ValueString);
				}
			} else {
				return "";
			}
		} else {
			return String.Format(m_resMan.GetString("PropertyValue.Unknown"), value.ToString());
		}
	}


	/// <summary>
	/// Retrieves a probable value summary string. Returns null if value is null.
	/// If the value consists only of whitespace this function replaces it with visible characters.
	/// </summary>
	public static string EscapeWhitespace(string val) {
		// Special case
		if (val == null) {
			return null;
		}

		// Built only so it can be returned if every character is whitespace; mixed text is
		// returned unchanged.
		string str = string.Empty;
		int numberChanges = 0;
		for (int i = 0; i < val.Length; i += 1) {
			if (val[i] == '\r') {
				str += m_resMan.GetString("Text.CarriageReturn");
				numberChanges += 1;
			} else if (val[i] == '\n') {
				str += m_resMan.GetString("Text.LineFeed");
				numberChanges += 1;
			} else if (val[i] == '\t') {
				str += m_resMan.GetString("Text.Tab");
				numberChanges += 1;
			} else if (val[i] == ' ') {
				str += m_resMan.GetString("Text.Space");
				numberChanges += 1;
			}
		}
		// Example: "  " has two changes over length 2, so it comes back as two Text.Space markers,
		// while "a b" comes back as "a b". An empty string also matches (0 == 0) and returns
		// empty.
		if (numberChanges == val.Length) {
			return str;
		}
		return val;
	}

	#endregion

	#region Functions for managing the PropertyTree display

	/// <summary>
	/// Collections and parents count as complex unless they reduce to one simple child. Objects and
	/// multi-line properties always count as complex, so they get their own child nodes.
	/// </summary>
	public static bool IsComplexValue(IComparisonResult cr) {
		if (cr.HasChildren == TriState.True || cr.IsValueCollection) {
			// HasSingleChild calls IsComplexValue on the child, so the two functions recurse down
			// the tree and stop at a leaf.
			if (HasSingleChild(cr))
				return false;
			return true;
		}
		if (cr.IsValueProperty && HasLineBreaks(cr))
			return true;
		if (cr.IsValueObject)
			return true;
		return false;
	}

	/// <summary>
	/// Returns whether a comparison result has exactly one child, and that child is a simple value
	/// without line breaks.
	/// </summary>
	public static bool HasSingleChild(IComparisonResult cr) {
		if (cr == null)
			return false;

		if (cr.HasChildren == TriState.True || cr.IsValueCollection) {
			try {
				IList kids = PropertyValueFormatter.GetChildren(cr);
				// The child's text is also checked for line breaks, so a child that would need its
				// own node is not folded inline.
				if (kids.Count == 1 && !IsComplexValue((IComparisonResult)kids[0]) && !ContainsLineBreak(kids[0])) {
					return true;
				}
			} catch (DescendentsNotTracedException) {
			}
		}

		return false;
	}

	/// <summary>
	/// Evaluates if a value is 'long', in the sense that it is a string and contains newlines.
	/// Used to determine whether to add the value as a childnode.
	/// </summary>
	public static bool HasLineBreaks(IComparisonResult cr) {
		// Either side having a line break is enough, so both columns lay the value out the same
		// way.
		return (ContainsLineBreak(GetValueText(cr, true))
			|| ContainsLineBreak(GetValueText(cr, false)));
	}

	public static bool ContainsLineBreak(object value) {
		string str = value as string;

		if ((str != null) && (str.IndexOfAny(m_newlineChars) >= 0)) {
			return true;
		}

		return false;
	}

	/// <summary>
	/// Creates an array list for containing all children of this comparison result.
	/// </summary>
	public static IList GetChildren(IComparisonResult cr) {
		ArrayList kids = new ArrayList();

		try {
			// Results whose descendants were never traced throw while being enumerated; the
			// children collected so far are kept.
			foreach (IComparisonResult k in cr.Children) {
				kids.Add(k);
			}
		} catch (DescendentsNotTracedException) {
		}

		return kids;
	}

	#endregion

	private static ResourceManager m_resMan = ComparisonApp.CreateResourceManager("PropertyTreeControl");

	/// <summary>
	/// Only CR and LF count as breaks; tabs and other whitespace do not force a child node.
	/// </summary>
	private static char[] m_newlineChars = new char[] { '\r', '\n' };
}
