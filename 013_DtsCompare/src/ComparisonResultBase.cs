/*
 * Holds the common state of one node in a tree of comparison results: the two compared values, a
 * display name, a type name, child results and one flags field. Derived classes build the node in
 * Compare(), recording the outcome through the Mark methods, the value's origin through
 * MarkValueObject, MarkValueCollection or MarkValueProperty, and sub-results through
 * EnsureChildren. Only the first outcome recorded through AddResultFlag counts, and the origin can
 * be set only once. The same flags later drive the XML written by ToXml. Serialization goes
 * through GetObjectData and the protected constructor. Values that cannot be serialized directly
 * travel as GlobalState references and are rebuilt from them on load.
 */
using System;
using System.Xml;
using System.Runtime.Serialization;
using System.Resources;

using ZalriLio.DtsCompare.Lang;

using ZalriLio.DtsCompare.Comparison;

using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Engine;

using ZalriLio.DtsCompare.ObjectModel;


/// <summary>
/// GetObjectData and the protected constructor must use the same key names: Factory, Name, Value1,
/// Value2, ValueType, Children and Flags.
/// </summary>
[Serializable]
internal abstract class ComparisonResultBase
	: ComparisonBase, IComparisonResult, IXmlSpitter, ISerializable
{
	#region Pri

	/// <summary>
	/// Supplies the ERR_TYPEMISMATCH and ERR_DESCENDENTSNOTTRACED message formats used by
	/// CheckTypeMatch and Children.
	/// </summary>
	private readonly static ResourceManager resources = new ResourceManager(typeof(ComparisonResultBase));

	#endregion

	#region Methods

	/// <summary>
	/// ComparisonFactory calls this right after constructing each derived result, before it returns
	/// the result to its caller.
	/// </summary>
	public abstract void Compare();

	#endregion

	#region Constructors

	private ComparisonFactory factory;
	private string name;
	private object value1;
	private object value2;
	private String valueType;
	private ComparisonResults children;
	private FilterAction parentFilterAction;

	/// <summary>
	/// Starts with only IsOriginUnknown set: no outcome yet and no origin. SetValueOrigin relies on
	/// this bit being present.
	/// </summary>
	private ComparisonResultFlags flags = ComparisonResultFlags.IsOriginUnknown;

	/// <summary>
	/// Name, value type and children stay null here. Derived classes fill them through SetName,
	/// SetComparedValueType and EnsureChildren.
	/// </summary>
	internal ComparisonResultBase(ComparisonFactory factory, object value1, object value2, bool quick, FilterAction parentFilterAction)
	{
		this.factory = factory;
		this.value1 = value1;
		this.value2 = value2;

		if (quick)
			flags |= ComparisonResultFlags.IsQuickCompare;

		this.parentFilterAction = parentFilterAction;
	}

	/// <summary>
	/// Reverses GetObjectData. The parent filter action is not among the stored keys, so it is not
	/// restored.
	/// </summary>
	protected ComparisonResultBase(SerializationInfo info, StreamingContext context)
	{
		GlobalState mgr =
			GlobalState.GetInstance();

		CachedObjectReference soType;

		soType = info.GetValue("Factory", typeof(CachedObjectReference)) as CachedObjectReference;
		// A missing Factory reference leaves factory null, and GetFactory then returns null.
		if (CachedObjectReference.AreNotEqual(null, soType))
			factory = mgr.CreateObject(soType) as ComparisonFactory;

		name = info.GetString("Name");

		Object objOrSoType;
		objOrSoType = info.GetValue("Value1", typeof(Object));
		soType = objOrSoType as CachedObjectReference;
		// A stored value that is not a CachedObjectReference was serialized directly and is used
		// as is. Otherwise GlobalState recreates the object from the reference.
		value1 = CachedObjectReference.AreEqual(null, soType) ?
			objOrSoType : mgr.CreateObject(soType);

		objOrSoType = info.GetValue("Value2", typeof(Object));
		soType = objOrSoType as CachedObjectReference;
		value2 = CachedObjectReference.AreEqual(null, soType) ?
			objOrSoType : mgr.CreateObject(soType);

		valueType = info.GetString("ValueType");
		children = info.GetValue("Children", typeof(ComparisonResults)) as ComparisonResults;
		// Restores every flag bit at once, including outcome, origin and quick mode, without going
		// through the Mark guards.
		flags = (ComparisonResultFlags)(info.GetValue("Flags", typeof(ComparisonResultFlags)));
	}

	protected void
	CheckTypeMatch(Type type1, Type type2)
	{
		// Passes when either type is null. It throws only for two different Type objects, for
		// example typeof(string) against typeof(int).
		if (type1 != null && type2 != null && !ReferenceEquals(type1, type2))
			throw new ComparisonTypeMismatchException(
				String.Format(resources.GetString("ERR_TYPEMISMATCH"),
				type1, type2), type1, type2
			);
	}

	#endregion

	#region Properties

	protected ComparisonFactory GetFactory()
	{
		return factory;
	}

	public object Value1 { get { return value1; } }

	public object Value2 { get { return value2; } }

	protected void
	SetFirstValue(object value)
	{
		value1 = value;
	}

	protected void
	SetSecondValue(object value)
	{
		value2 = value;
	}

	public ComparisonResultFlags Flags { get { return flags; } }

	protected void
	SetFlags(ComparisonResultFlags flags)
	{
		// Replaces the whole flags field, including origin and quick bits, but only while no
		// outcome flag is set. After any Mark call it is ignored.
		if (HasAnyResultFlag())
			return;

		this.flags = flags;
	}

	private void
	AddResultFlag(ComparisonResultFlags result)
	{
		// Once an outcome is set, later calls do nothing. For example, MarkIdentical followed by
		// MarkDifferent leaves the result Identical.
		if (HasAnyResultFlag())
		{
			return;
		}
		// Accepts only the six named outcome values. Combinations or other bits throw.
		switch (result)
		{
			case ComparisonResultFlags.Unknown:
			case ComparisonResultFlags.Ignored:
			case ComparisonResultFlags.Identical:
			case ComparisonResultFlags.OnlyIn1:
			case ComparisonResultFlags.OnlyIn2:
			case ComparisonResultFlags.Different:
				break;

			default:
				throw new ArgumentOutOfRangeException("result");
		}

		flags |= result;
	}

	///<summary>
	///Indicates whether a result has already been set - Unknown, Ignored, Identical,
	///OnlyIn1, OnlyIn2 or Different.
	///</summary>
	public bool HasAnyResultFlag()
	{
		return IsComparisonResultUnknown || IsIgnored
			|| IsDifferent || IsIdentical || IsOnlyIn1 || IsOnlyIn2;
	}

	public bool IsComparisonResultUnknown
	{ get { return (flags & ComparisonResultFlags.Unknown) == ComparisonResultFlags.Unknown; } }

	protected void MarkUnknown() { AddResultFlag(ComparisonResultFlags.Unknown); }

	public bool IsIgnored
	{ get { return (flags & ComparisonResultFlags.Ignored) == ComparisonResultFlags.Ignored; } }

	/// <summary>
	/// Unlike the other Mark methods, this ORs the bit directly without the guard. Ignored can
	/// therefore join an outcome that is already set.
	/// </summary>
	protected void MarkIgnored() { flags |= ComparisonResultFlags.Ignored; }

	public bool IsIdentical
	{ get { return (flags & ComparisonResultFlags.Identical) == ComparisonResultFlags.Identical; } }

	protected void MarkIdentical() { AddResultFlag(ComparisonResultFlags.Identical); }

	public bool IsOnlyIn1
	{
		// Reports false whenever Different is also set, which only SetFlags, deserialization or
		// the flag combinations below can produce. IsOnlyIn2 behaves the same way.
		get
		{ return !IsDifferent && (flags & ComparisonResultFlags.OnlyIn1) == ComparisonResultFlags.OnlyIn1; }
	}

	protected void MarkOnlyIn1() { AddResultFlag(ComparisonResultFlags.OnlyIn1); }

	public bool IsOnlyIn2
	{
		get
		{ return !IsDifferent && (flags & ComparisonResultFlags.OnlyIn2) == ComparisonResultFlags.OnlyIn2; }
	}

	protected void MarkOnlyIn2() { AddResultFlag(ComparisonResultFlags.OnlyIn2); }

	public bool IsDifferent
	{ get { return (flags & ComparisonResultFlags.Different) == ComparisonResultFlags.Different; } }

	protected void MarkDifferent() { AddResultFlag(ComparisonResultFlags.Different); }

	private void
	SetValueOrigin(ComparisonResultFlags origin)
	{
		// The origin can be chosen only once. After IsOriginUnknown is cleared, later calls return
		// without changing anything.
		if (!IsValueOriginUnknown)
			return;

		switch (origin)
		{
			case ComparisonResultFlags.IsObject:
			case ComparisonResultFlags.IsCollection:
			case ComparisonResultFlags.IsProperty:
				// The XOR clears IsOriginUnknown, which the guard above has just proven is set.
				flags ^= ComparisonResultFlags.IsOriginUnknown;
				flags |= origin;
				break;

			default:
				throw new ArgumentOutOfRangeException("origin");
		}
	}

	public bool IsValueObject
	{
		get
		{ return !IsValueOriginUnknown && (flags & ComparisonResultFlags.IsObject) == ComparisonResultFlags.IsObject; }
	}

	protected void MarkValueObject() { SetValueOrigin(ComparisonResultFlags.IsObject); }

	public bool IsValueCollection
	{
		get
		{
			return !IsValueOriginUnknown && (flags & ComparisonResultFlags.IsCollection) == ComparisonResultFlags.IsCollection;
		}
	}

	protected void MarkValueCollection() { SetValueOrigin(ComparisonResultFlags.IsCollection); }

	public bool IsValueProperty
	{
		get
		{ return !IsValueOriginUnknown && (flags & ComparisonResultFlags.IsProperty) == ComparisonResultFlags.IsProperty; }
	}

	protected void MarkValueProperty() { SetValueOrigin(ComparisonResultFlags.IsProperty); }

	public bool IsValueOriginUnknown
	{ get { return (flags & ComparisonResultFlags.IsOriginUnknown) == ComparisonResultFlags.IsOriginUnknown; } }

	public bool IsQuick
	{ get { return (flags & ComparisonResultFlags.IsQuickCompare) == ComparisonResultFlags.IsQuickCompare; } }

	public string Name
	{
		get
		{
			// An explicit name wins. Otherwise the text after the last dot of the value type is
			// used, so "A.B.Task" gives "Task".
			if (name != null)
				return name;

			if (valueType == null)
				return null;

			int pos;
			pos = valueType.LastIndexOf('.');
			// A value type ending in a dot, such as "A.B.", or one with no dot, is returned whole.
			if (pos >= 0 && pos != valueType.Length - 1)
				return valueType.Substring(pos + 1);

			return valueType;
		}
	}

	protected void
	SetName(string name)
	{
		this.name = name;
	}

	public string ComparedValueType
	{ get { return valueType; } }

	protected void
	SetComparedValueType(string valueType)
	{
		this.valueType = valueType;
	}

	public TriState HasChildren
	{
		get
		{
			// Null children means descendants were never traced. An empty list means they were
			// traced and none were found.
			if (children == null)
				return TriState.Unknown;

			return children.Count == 0 ? TriState.False : TriState.True;
		}
	}

	public ComparisonResults Children
	{
		get
		{
			TriState has;
			has = HasChildren;
			if (has == TriState.Unknown)
			{
				// Callers must check HasChildren first: untraced descendants throw instead of
				// returning null.
				throw new DescendentsNotTracedException(
					String.Format(resources.GetString("ERR_DESCENDENTSNOTTRACED"), Name,
					ComparedValueType)
				);
			}

			return children;
		}
	}

	protected FilterAction GetFilterAction()
	{
		return parentFilterAction;
	}

	/// <summary>
	/// Creates the list on first use. After that, HasChildren reports False or True instead of
	/// Unknown.
	/// </summary>
	protected ComparisonResults EnsureChildren()
	{
		if (children == null)
			children = new ComparisonResults();

		return children;
	}

	#endregion

	#region IXmlSpitter Members

	public void
	ToXml(XmlWriter writer)
	{
		writer.WriteStartElement("ComparisonResult");
		// The first match wins, in order: Identical, OnlyIn1, OnlyIn2, Different, Unknown. A
		// result that is only Ignored, or has no outcome, is written as "*Not Compared*".
		writer.WriteAttributeString("Result", IsIdentical
			? "Identical" :
			IsOnlyIn1 ? "OnlyIn1" :
			IsOnlyIn2 ? "OnlyIn2" :
			IsDifferent ? "Different" :
			IsComparisonResultUnknown ? "*Unknown*" :
			"*Not Compared*"
		);

		if (IsValueCollection)
			writer.WriteElementString("ComparedValueNode", "Collection");
		else if (IsValueProperty)
			writer.WriteElementString("ComparedValueNode", "Property");
		else if (IsValueObject)
			writer.WriteElementString("ComparedValueNode", "Object");
		else if (IsValueOriginUnknown)
			writer.WriteElementString("ComparedValueNode", "*Unknown*");

		writer.WriteElementString("ComparedValueType",
			valueType == null ? "*Unknown*" : valueType
		);

		writer.WriteElementString("Name", name == null ? "" : name);

		// Wrapped objects and collections are shown by their wrapped type name, properties by
		// their ValueString, and values of unknown origin by ToString(), with "-" for a missing
		// side. Flags that have a cleared origin but none of the three origin bits, which SetFlags
		// can produce, throw InvalidOperationException.
		if (IsValueCollection || IsValueObject)
		{
			IWrapper w1, w2;
			w1 = value1 as IWrapper;
			w2 = value2 as IWrapper;
			writer.WriteElementString("Value1", (w1 == null) ? "-" : w1.WrappedComTypeName);
			writer.WriteElementString("Value2", (w2 == null) ? "-" : w2.WrappedComTypeName);
		}
		else if (IsValueProperty)
		{
			ComparisonPropertyWrapper w1, w2;
			w1 = value1 as ComparisonPropertyWrapper;
			w2 = value2 as ComparisonPropertyWrapper;
			writer.WriteElementString("Value1", (w1 == null) ? "-" : w1.ValueString);
			writer.WriteElementString("Value2", (w2 == null) ? "-" : w2.ValueString);
		}
		else if (IsValueOriginUnknown)
		{
			writer.WriteElementString("Value1", (value1 == null) ? "-" : value1.ToString());
			writer.WriteElementString("Value2", (value2 == null) ? "-" : value2.ToString());
		}
		else
			throw new InvalidOperationException();

		// An empty or untraced child list writes no Children element at all.
		if (children != null && children.Count > 0)
		{
			writer.WriteStartElement("Children");
			children.ToXml(writer);
			writer.WriteEndElement();
		}

		writer.WriteEndElement();
	}

	public string
	ToXml()
	{
		return ConnectionPropertiesXmlSerializer.WriteToString(this);
	}

	#endregion

	#region ISerializable Members

	public void
	GetObjectData(SerializationInfo info, StreamingContext context)
	{
		GlobalState mgr =
			GlobalState.GetInstance();

		// Non-serializable values and the factory are stored as GlobalState references. The
		// protected constructor turns them back into objects.
		info.AddValue("Factory", factory == null ? null : mgr.GetReference(factory));
		info.AddValue("Name", name);
		info.AddValue("Value1", value1 == null ? null : SerializationHelper.IsSerializableType(value1.GetType()) ?
			value1 : mgr.GetReference(value1));
		info.AddValue("Value2", value2 == null ? null : SerializationHelper.IsSerializableType(value2.GetType()) ?
			value2 : mgr.GetReference(value2));
		info.AddValue("ValueType", valueType);
		info.AddValue("Children", children);
		info.AddValue("Flags", flags);
	}
	#endregion

}
