using System;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.ObjectModel;

/// <summary>
/// Common part of the wrappers around COM objects and collections: the wrapped COM type and a
/// hash code computed from the wrapped content.
/// </summary>
[Serializable]
internal abstract class ComWrapperBase : IWrapper, ISerializable
{
	/// <summary>
	/// The hash code of the wrapped content, set by <see cref="CalculateHashCode"/>.
	/// </summary>
	protected int rn;

	[NonSerialized]
	private IObjectFactory factory;
	private Type wrappedComType;
	private string wrappedComTypeName;

	protected ComWrapperBase(IObjectFactory factory, Type wrappedType)
	{
		if (wrappedType == null)
		{
			throw new ArgumentNullException("wrappedType");
		}
		this.factory = factory;
		wrappedComType = wrappedType;
		wrappedComTypeName = wrappedType.FullName;
	}

	protected ComWrapperBase(SerializationInfo info, StreamingContext context)
	{
		wrappedComType = (Type)info.GetValue("WrappedComType", typeof(Type));
		wrappedComTypeName = info.GetString("WrappedComTypeName");
	}

	public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("WrappedComType", wrappedComType);
		info.AddValue("WrappedComTypeName", wrappedComTypeName);
	}

	protected IObjectFactory GetObjectFactory()
	{
		return factory;
	}

	internal void SetObjectFactory(IObjectFactory value)
	{
		factory = value;
	}

	protected abstract void CalculateHashCode();

	public Type WrappedComType
	{
		get { return wrappedComType; }
	}

	public string WrappedComTypeName
	{
		get { return wrappedComTypeName; }
	}

	public abstract bool IsCollection { get; }

	public override int GetHashCode()
	{
		return rn;
	}

	public abstract void ToXml(XmlWriter writer);

	public string ToXml()
	{
		return ConnectionPropertiesXmlSerializer.WriteToString(this);
	}
}
