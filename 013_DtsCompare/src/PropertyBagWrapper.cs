using System;
using System.Collections;
using System.Data;
using System.Runtime.Serialization;
using System.Text;
using System.Xml;

using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.ObjectModel;

/// <summary>
/// An implementation of <see cref="IDictionary"/> for wrapped COM objects.
/// </summary>
[Serializable]
abstract internal class PropertyBagWrapper : ComWrapperBase, IWrapperObject, IDictionary
{
    /// <summary>
    /// The name that identifies the object, if one was found.
    /// </summary>
    private string identityName;

    /// <summary>
    /// The actual dictionary backing store for the properties of the object.
    /// </summary>
    protected IDictionary Properties;

    /// <summary>
    /// Returns a value indicating whether or not the given object can be serialized by the BinaryFormatter.
    /// </summary>
    /// <param name="obj">Determines whether or not the given object can be serialized.</param>
    /// <returns>True if the specified object can be serialized, false otherwise.</returns>
    protected abstract bool IsSerializable(object obj);

    public PropertyBagWrapper(IObjectFactory factory, Type wrappedType) : base(factory, wrappedType)
    {
        this.Properties = new Hashtable();
    }

    #region Serialization

    /// <summary>
    /// Constructs a wrapper with the data from a <see cref="SerializationInfo"/>.
    /// </summary>
    /// <param name="info">The serialization information with which to construct the wrapper.</param>
    /// <param name="context">The streaming context for the deserialization.</param>
    protected PropertyBagWrapper(SerializationInfo info, StreamingContext context) : base(info, context)
    {
        // The serialization constructor does not run the other constructor, so the backing table
        // has to be created here before any property is restored.
        this.Properties = new Hashtable();

        this.identityName = info.GetString("Name");
        // Property names are stored as one semicolon-joined string, so a name containing ';' would
        // be split into separate keys. A null or empty string means the object has no properties.
        string names = info.GetString("PropertyNames");
        if (names != null && names.Length > 0)
        {
            object value;
            CachedObjectReference obj;

            foreach (string name in names.Split(';'))
            {
                // The key format "Property_{name}" must stay identical to the one written in
                // GetObjectData.
                value = info.GetValue(string.Format("Property_{0}", name), typeof(object));
                obj = value as CachedObjectReference;
                // A value written as a cached reference is swapped back for the cached object when
                // this session can supply it.
                if (CachedObjectReference.AreNotEqual(null, obj))
                {
                    try
                    {
                        value = GlobalState.GetInstance().CreateObject(obj);
                    }
                    catch (ObjectNotCachedInThisSessionException)
                    {
                        // the object may not exist in this session's cache, in which case the placeholder is kept.
                    }
                }
                this.Properties[name] = value;
            }
        }
        // The hash depends on the restored properties, so it is computed only after the loop has
        // filled the table.
        new SessionRegistrar().Register(this);
        this.CalculateHashCode();
    }
    #endregion
    #region Implementation of IDictionary

    /// <inheritdoc/>
    public bool IsReadOnly
    {
        get
        {
            return this.Properties.IsReadOnly;
        }
    }

    /// <inheritdoc/>
    public IDictionaryEnumerator GetEnumerator()
    {
        return this.Properties.GetEnumerator();
    }

    /// <inheritdoc/>
    public object this[object key]
    {
        get
        {
            return this.Properties[key];
        }
        set
        {
            this.Properties[key] = value;
        }
    }

    /// <inheritdoc/>
    public void Remove(object key)
    {
        this.Properties.Remove(key);
    }

    /// <inheritdoc/>
    public bool Contains(object key)
    {
        return this.Properties.Contains(key);
    }

    /// <inheritdoc/>
    public void Clear()
    {
        this.Properties.Clear();
    }

    /// <inheritdoc/>
    public ICollection Values
    {
        get
        {
            return this.Properties.Values;
        }
    }

    /// <inheritdoc/>
    public void Add(object key, object value)
    {
        this.Properties.Add(key, value);
    }

    /// <inheritdoc/>
    public ICollection Keys
    {
        get
        {
            return this.Properties.Keys;
        }
    }

    /// <inheritdoc/>
    public bool IsFixedSize
    {
        get
        {
            return this.Properties.IsFixedSize;
        }
    }
    #endregion

    #region Implementation of ICollection

    /// <inheritdoc/>
    public bool IsSynchronized
    {
        get
        {
            return ((ICollection)this.Properties).IsSynchronized;
        }
    }

    /// <inheritdoc/>
    public int Count
    {
        get
        {
            return ((ICollection)this.Properties).Count;
        }
    }

    /// <inheritdoc/>
    public void CopyTo(Array array, int index)
    {
        ((ICollection)this.Properties).CopyTo(array, index);
    }

    /// <inheritdoc/>
    public object SyncRoot
    {
        get
        {
            return ((ICollection)this.Properties).SyncRoot;
        }
    }
    #endregion

    #region Implementation of IEnumerable

    /// <summary>
    /// Returns an enumerator that iterates through a collection.
    /// </summary>
    /// <returns>An <see cref="IEnumerator"/> object that can be used to iterate through the collection.</returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
        return this.Properties.GetEnumerator();
    }
    #endregion

    /// <summary>
    /// Concatenates all the property names separated by a semi-colon.
    /// </summary>
    /// <returns>A string containing the names of all the properties in this wrapper.</returns>
    private string JoinPropertyNames()
    {
        StringBuilder sb = new StringBuilder();
        // Names come out in hashtable enumeration order, which is not fixed. Readers must not rely
        // on the order of this list.
        foreach (string name in this.Properties.Keys)
        {
            if (sb.Length > 0)
            {
                sb.Append(';');
            }
            sb.Append(name);
        }
        return sb.ToString();
    }

    /// <inheritdoc/>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("Name", this.Name);
        info.AddValue("PropertyNames", this.JoinPropertyNames());

        object val;
        string key;
        foreach (string name in this.Properties.Keys)
        {
            key = string.Format("Property_{0}", name);
            val = this.Properties[name];
            // Values the subclass reports as not serializable are stored as whatever GlobalState
            // returns for them. The deserialization constructor later tries to resolve these back
            // to objects.
            if (this.IsSerializable(val))
            {
                info.AddValue(key, val);
            }
            else
            {
                info.AddValue(key, GlobalState.GetInstance().GetReference(val));
            }
        }

        // The base data is added after this wrapper's own entries.
        base.GetObjectData(info, context);
    }

    internal void SetProperty(string name, object value)
    {
        // This does not recompute the hash, so the hash reflects the properties as they were at
        // the last CalculateHashCode call.
        this.Properties[name] = value;
    }

    /// <inheritdoc/>
    public override string ToString()
    {
        StringBuilder sb = new StringBuilder();
        foreach (string key in this.Properties.Keys)
        {
            sb.Append(string.Format("{0}: {1}\r\n", key, this.Properties[key]));
        }
        return sb.ToString();
    }

    /// <summary>
    /// Calculates the hash-code for this wrapper.
    /// </summary>
    protected override void CalculateHashCode()
    {
        // XOR makes the result independent of the order of the hashtable's keys. The property
        // values still have to provide stable hash codes of their own.
        int hash = WrappedComTypeName.GetHashCode();
        int nnCount = 0;        // number of null objects in the hash

        // The wrapped type's own hash is mixed in only when its full name differs from the
        // recorded COM type name.
        if (this.WrappedComType.FullName != this.WrappedComTypeName)
        {
            hash ^= this.WrappedComType.GetHashCode();
        }

        object value;
        foreach (string key in this.Properties.Keys)
        {
            hash ^= key.GetHashCode();
            value = this[key];
            // Each null gets a distinct string ("null1", "null2", and so on). If every null used
            // the same string, two nulls would XOR each other away and cancel out.
            if (value == null)
            {
                // increments nn 
                hash ^= string.Format("null{0}", ++nnCount).GetHashCode();
            }
            else
            {
                hash ^= value.GetHashCode();
            }
        }

        this.rn = hash;
    }

    /// <inheritdoc/>
    public override bool Equals(object obj)
    {
        PropertyBagWrapper wrapper = obj as PropertyBagWrapper;

        // if the types or the hash codes dont match we can reject them durectly
        if ((wrapper == null) || (this.rn != wrapper.rn) || (this.WrappedComTypeName != wrapper.WrappedComTypeName) || (this.WrappedComType != wrapper.WrappedComType) || this.Properties.Count != wrapper.Properties.Count)
        {
            return false;
        }

        object value1;
        object value2;
        foreach (string name in this.Properties.Keys)
        {
            value1 = this.Properties[name];
            value2 = wrapper.Properties[name];
            // Two nulls count as equal. A null on only one side, or values whose Equals returns
            // false, make the objects unequal.
            if (((value1 != null) || (value2 != null)) && ((value1 == null) || (value2 == null) || !value1.Equals(value2)))
            {
                return false;
            }
        }

        return true;
    }

    /// <inheritdoc/>
    public override int GetHashCode()
    {
        return base.GetHashCode ();
    }

    /// <summary>
    /// Property indicating whether this object can be uniquely identified by name alone.
    /// </summary>
    public bool IsIdentifiable
    {
        get
        {
            return null != this.identityName;
        }
    }

    /// <summary>
    /// Property for overriding the name of an object, for example, if it is identifiable using an alternative property.
    /// </summary>
    public string Name
    {
        get
        {
            return this.identityName;
        }
    }

    /// <summary>
    /// Searches the object's properties for anything that looks like a name.
    /// </summary>
    protected void ResolveIdentityName()
    {
        // Candidates are tried in array order. The first one whose value is non-null becomes the
        // name, using that value's ToString.
        foreach (string possiblePropertyName in NamePropertyCandidates)
        {
            if (this.Contains(possiblePropertyName))
            {
                object _object = this[possiblePropertyName];
                if (null != _object)
                {
                    this.identityName = _object.ToString();
                    break;
                }
            }
        }
    }

    /// <inheritdoc/>
    public bool IsSameObject(IWrapperObject obj)
    {
        IWrapperObject wrapperObject = obj as IWrapperObject;
        // Objects whose COM type name or wrapped type differ are never treated as the same object.
        if ((null == wrapperObject) || (this.WrappedComTypeName != obj.WrappedComTypeName) || (this.WrappedComType != obj.WrappedComType))
        {
            return false;
        }

        // The name decides the match only when both objects have one. Otherwise the comparison
        // falls back to full property equality.
        if (this.IsIdentifiable && ((IWrapperObject) wrapperObject).IsIdentifiable)
        {
            return (this.Name == wrapperObject.Name);
        }
        return this.Equals(wrapperObject);
    }

    /// <inheritdoc/>
    public override void ToXml(XmlWriter writer)
    {
        writer.WriteStartElement("Object");

        string comTypeName = this.WrappedComTypeName;
        // A null COM type name is written as "*Unknown*" so that the attribute is always present.
        writer.WriteAttributeString("Type", comTypeName == null ? "*Unknown*" : comTypeName);
        if (this.IsIdentifiable)
        {
            writer.WriteAttributeString("Name", this.Name);
        }

        writer.WriteAttributeString("PropertyCount", this.Count.ToString ());

        IDictionaryEnumerator myEnumerator = this.GetEnumerator ();
        object myValue;
        IWrapper myWrapper;
        while (myEnumerator.MoveNext ())
        {
            writer.WriteStartElement("Property");
            writer.WriteAttributeString("Name", myEnumerator.Key.ToString());
            myValue = myEnumerator.Value;
            myWrapper = myValue as IWrapper;
            if (myWrapper == null)
            {
                // propery is a simple type. we want to get a nice string representation
                if (myValue == null)
                {
                    // A null value has no runtime type, so it gets the "*Unknown*" placeholder and
                    // an empty element.
                    writer.WriteAttributeString("Type", "*Unknown*");
                }
                else
                {
                    writer.WriteAttributeString("Type", myValue.GetType().FullName);
                    // A simple value is written as the text of its ToString.
                    writer.WriteString(myValue.ToString());
                }
            }
            else
            {
                // property is something that implements IWrapper
                comTypeName = myWrapper.WrappedComTypeName;
                // A nested wrapper writes its own XML inside this Property element. It must also
                // implement IXmlSpitter, or the cast throws.
                writer.WriteAttributeString("Type", comTypeName == null ? "*Unknown*" : comTypeName.ToString());
                ((IXmlSpitter)myWrapper).ToXml(writer);
            }
            writer.WriteEndElement();
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// A list of possible property names for an IDictionary with a nameable key.
    /// </summary>
    private static readonly string[] NamePropertyCandidates = new string[] { "\x004e\x0061\x006d\x0065", "\x0049\x0044" };
}
