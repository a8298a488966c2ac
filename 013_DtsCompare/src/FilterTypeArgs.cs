using System;

using ZalriLio.DtsCompare.Comparison.Filter;

/// <summary>
/// Event data describing the standard or custom type a filter applies to.
/// </summary>
internal class FilterTypeArgs : EventArgs
{
	private TypePropertyFilter m_Filter;
	private bool m_IsCustomType;
	private Type m_StandardType;
	private string m_CustomTypeName;

	/// <summary>
	/// Shared by both public constructors, so every instance has a non-null filter.
	/// </summary>
	private FilterTypeArgs(TypePropertyFilter filter)
	{
		if (filter == null)
		{
			throw new ArgumentNullException("filter");
		}

		m_Filter = filter;
	}

	internal FilterTypeArgs(TypePropertyFilter filter, Type standardType) : this(filter)
	{
		if (standardType == null)
		{
			throw new ArgumentNullException("standardType");
		}

		m_StandardType = standardType;
		m_IsCustomType = false;
	}

	internal FilterTypeArgs(TypePropertyFilter filter, string customTypeName) : this(filter)
	{
		if (customTypeName == null)
		{
			throw new ArgumentNullException("customTypeName");
		}

		m_CustomTypeName = customTypeName;
		m_IsCustomType = true;
	}

	/// <summary>
	/// The filter the type belongs to.
	/// </summary>
	internal TypePropertyFilter Filter
	{
		get
		{
			return m_Filter;
		}
	}

	/// <summary>
	/// Whether the type is a custom type identified by name only.
	/// </summary>
	internal bool IsCustomType
	{
		get
		{
			return m_IsCustomType;
		}
	}

	/// <summary>
	/// The standard type; only valid when this is not a custom type.
	/// </summary>
	internal Type StandardType
	{
		get
		{
			// Exactly one of the type or the name is set, and the accessor for the other kind
			// throws.
			if (IsCustomType)
			{
				throw new InvalidOperationException();
			}

			return m_StandardType;
		}
	}

	/// <summary>
	/// The custom type name; only valid when this is a custom type.
	/// </summary>
	internal string CustomTypeName
	{
		get
		{
			if (!IsCustomType)
			{
				throw new InvalidOperationException();
			}

			return m_CustomTypeName;
		}
	}
}
