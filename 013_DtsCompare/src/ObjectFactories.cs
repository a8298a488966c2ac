using System;
using System.Collections;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml;

using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.ObjectModel;

/// <summary>
/// Creates the object factories that turn a DTS package object graph into wrappers.
/// </summary>
internal static class ObjectFactories
{
	/// <summary>
	/// A factory reading objects through <paramref name="typeHelper"/>, or through an
	/// <see cref="ObjectPropertyReader"/> over <paramref name="filters"/> when it is null.
	/// </summary>
	internal static IObjectFactory GetObjectFactory(ITypeHelper typeHelper, FilterManager filters)
	{
		return new ObjectFactory(typeHelper != null ? typeHelper : new ObjectPropertyReader(filters));
	}

	/// <summary>
	/// A factory that keeps values only: it makes no wrappers, so objects read through it have
	/// their plain properties and no child objects.
	/// </summary>
	internal static IObjectFactory GetStringOnlyObjectFactory()
	{
		return new ObjectFactory(null);
	}

	private sealed class ObjectFactory : IObjectFactory
	{
		private readonly ITypeHelper typeHelper;

		internal ObjectFactory(ITypeHelper typeHelper)
		{
			this.typeHelper = typeHelper;
		}

		public ITypeHelper TypeHelper
		{
			get { return typeHelper; }
		}

		public IWrapper CreateObject(object source)
		{
			if (source == null || typeHelper == null)
			{
				return null;
			}
			IWrapper wrapper = source as IWrapper;
			if (wrapper != null)
			{
				return wrapper;
			}
			Type type = typeHelper.GetRuntimeCallableWrapper(source);
			IEnumerable items = source as IEnumerable;
			if (items != null && !(source is string))
			{
				ArrayList wrapped = new ArrayList();
				foreach (object item in items)
				{
					IWrapper itemWrapper = CreateObject(item);
					if (itemWrapper != null)
					{
						wrapped.Add(itemWrapper);
					}
				}
				return new WrapperCollection(this, type, wrapped);
			}
			IDictionary properties = typeHelper.GetProperties(this, source);
			if (properties == null)
			{
				properties = new Hashtable();
			}
			typeHelper.AddCollections(this, source, properties);
			return new ComObjectWrapper(this, type, properties);
		}
	}
}

/// <summary>
/// The wrapper of one object of a package: its properties by name.
/// </summary>
[Serializable]
internal sealed class ComObjectWrapper : PropertyBagWrapper
{
	internal ComObjectWrapper(IObjectFactory factory, Type wrappedType, IDictionary properties)
		: base(factory, wrappedType)
	{
		foreach (DictionaryEntry entry in properties)
		{
			this.Properties[entry.Key] = entry.Value;
		}
		ResolveIdentityName();
		CalculateHashCode();
	}

	private ComObjectWrapper(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
	}

	public override bool IsCollection
	{
		get { return false; }
	}

	protected override bool IsSerializable(object obj)
	{
		return obj == null || SerializationHelper.IsSerializableType(obj.GetType());
	}

	internal void Recalculate()
	{
		CalculateHashCode();
	}
}

/// <summary>
/// The wrapper of a collection of a package (steps, tasks, ...): the wrapped items in order.
/// </summary>
[Serializable]
internal sealed class WrapperCollection : ComWrapperBase, IWrapperCollection
{
	private ArrayList items;

	internal WrapperCollection(IObjectFactory factory, Type wrappedType, ArrayList items)
		: base(factory, wrappedType)
	{
		this.items = items;
		CalculateHashCode();
	}

	private WrapperCollection(SerializationInfo info, StreamingContext context)
		: base(info, context)
	{
		items = (ArrayList)info.GetValue("Items", typeof(ArrayList));
	}

	public override void GetObjectData(SerializationInfo info, StreamingContext context)
	{
		info.AddValue("Items", items);
		base.GetObjectData(info, context);
	}

	public override bool IsCollection
	{
		get { return true; }
	}

	protected override void CalculateHashCode()
	{
		int hash = WrappedComTypeName.GetHashCode();
		foreach (object item in items)
		{
			hash ^= item.GetHashCode();
		}
		rn = hash;
	}

	public override int GetHashCode()
	{
		// Items deserialized after this collection hash only once they are complete.
		CalculateHashCode();
		return rn;
	}

	/// <summary>
	/// Collections are equal when they hold equal items, in any order.
	/// </summary>
	public override bool Equals(object obj)
	{
		WrapperCollection other = obj as WrapperCollection;
		if (other == null || other.WrappedComTypeName != WrappedComTypeName || other.items.Count != items.Count)
		{
			return false;
		}
		ArrayList rest = new ArrayList(other.items);
		foreach (object item in items)
		{
			int index = rest.IndexOf(item);
			if (index < 0)
			{
				return false;
			}
			rest.RemoveAt(index);
		}
		return true;
	}

	public override void ToXml(XmlWriter writer)
	{
		writer.WriteStartElement("Collection");
		writer.WriteAttributeString("Type", WrappedComTypeName);
		writer.WriteAttributeString("Count", items.Count.ToString());
		foreach (IWrapper item in items)
		{
			item.ToXml(writer);
		}
		writer.WriteEndElement();
	}

	internal IList Items
	{
		get { return items; }
	}

	public int Count
	{
		get { return items.Count; }
	}

	public bool IsSynchronized
	{
		get { return false; }
	}

	public object SyncRoot
	{
		get { return items.SyncRoot; }
	}

	public void CopyTo(Array array, int index)
	{
		items.CopyTo(array, index);
	}

	public IEnumerator GetEnumerator()
	{
		return items.GetEnumerator();
	}
}

/// <summary>
/// Prepares a package wrapper built in the loader process for serialization to the engine.
/// </summary>
internal static class WrapperInitializer
{
	/// <summary>
	/// Prepares a wrapper read from a structured storage file.
	/// </summary>
	internal static void SetFilterData(PropertyBagWrapper wrapper)
	{
		RemoveInteropBuiltFrom(wrapper);
	}

	/// <summary>
	/// Replaces every value that is still an interop object (which cannot leave the loader
	/// process) by a <see cref="SubstituteComObject"/>, through the whole tree of wrappers.
	/// </summary>
	internal static void RemoveInteropBuiltFrom(PropertyBagWrapper wrapper)
	{
		if (wrapper == null)
		{
			return;
		}
		foreach (object key in new ArrayList(wrapper.Keys))
		{
			object value = wrapper[key];
			if (value is PropertyBagWrapper)
			{
				RemoveInteropBuiltFrom((PropertyBagWrapper)value);
			}
			else if (value is WrapperCollection)
			{
				foreach (object item in ((WrapperCollection)value).Items)
				{
					RemoveInteropBuiltFrom(item as PropertyBagWrapper);
				}
			}
			else if (value != null && InteropRules.IsComObject(value.GetType()))
			{
				wrapper.SetProperty((string)key, new SubstituteComObject());
			}
		}
		ComObjectWrapper comWrapper = wrapper as ComObjectWrapper;
		if (comWrapper != null)
		{
			comWrapper.Recalculate();
		}
	}
}

/// <summary>
/// Which types and properties of the interop libraries are objects to wrap, and which are left out.
/// </summary>
internal static class InteropRules
{
	private const string InteropNamespace = "ZalriLio.DtsCompare.Interop.";

	internal static bool IsComObject(Type type)
	{
		if (type == null || type.IsEnum || type.IsPrimitive)
		{
			return false;
		}
		if (type.IsCOMObject || type.IsDefined(typeof(System.Runtime.InteropServices.ComImportAttribute), false))
		{
			return true;
		}
		if (type.Namespace != null && type.Namespace.StartsWith(InteropNamespace))
		{
			return true;
		}
		foreach (Type implemented in type.GetInterfaces())
		{
			if (implemented.Namespace != null && implemented.Namespace.StartsWith(InteropNamespace))
			{
				return true;
			}
		}
		return false;
	}

	internal static bool IsComObject(PropertyInfo property)
	{
		return IsComObject(property.PropertyType);
	}

	/// <summary>
	/// Property collections, providers and event interfaces are no objects of a package.
	/// </summary>
	internal static bool IsExcludedType(Type type)
	{
		string name = type.Name;
		return name == "Properties" || name == "Property" || name == "PropertiesProvider"
			|| name.EndsWith("Events") || name.EndsWith("_Event") || name.EndsWith("EventsVt");
	}

	/// <summary>
	/// The readable properties of the type (and of the interfaces it extends) that hold objects or
	/// collections to wrap.
	/// </summary>
	internal static IList GetPropertyList(Type type)
	{
		ArrayList list = new ArrayList();
		Hashtable names = new Hashtable();
		ArrayList types = new ArrayList();
		types.Add(type);
		types.AddRange(type.GetInterfaces());
		foreach (Type t in types)
		{
			foreach (PropertyInfo property in t.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.GetIndexParameters().Length == 0 && !names.Contains(property.Name)
					&& IsComObject(property) && !IsExcludedType(property.PropertyType))
				{
					names.Add(property.Name, property);
					list.Add(property);
				}
			}
		}
		return list;
	}
}
