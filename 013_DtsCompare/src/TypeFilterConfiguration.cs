using System;
using System.Collections;
using System.Xml;

using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// Information about the filterable properties in a particular <see cref="FilterManager"/>
/// </summary>
internal class TypeFilterConfiguration : IXmlSpitter
{
    private ArrayList m_TypeNames;
    private IDictionary m_FilterablePropertiesForTypes;

    /// <summary>
    /// Types whose full names end with any of these are never offered for filtering, for example a
    /// name ending in ".Property".
    /// </summary>
    private static readonly string[] s_FilteredAwayEndings =
        new string[] {"Info", "LogRecord", ".Application", ".Property", ".CustomTask"};

    public void ToXml(XmlWriter writer)
    {
        writer.WriteStartElement("FilterablePropertyConfiguration");

        writer.WriteElementString("TypeCount", m_TypeNames.Count.ToString());

        // Types are written in the order held in m_TypeNames, and the reader relies on TypeCount
        // matching the number of entries that follow.
        foreach (string name in m_TypeNames)
        {
            this[name].ToXml(writer);
        }

        writer.WriteEndElement();
    }

    public string ToXml()
    {
        return ConnectionPropertiesXmlSerializer.WriteToString(this);
    }

    private TypeFilterConfiguration()
    {
        m_TypeNames = new ArrayList();
        m_FilterablePropertiesForTypes = new Hashtable();
    }

    internal TypeFilterConfiguration(IList types) : this()
    {
        if (types == null)
        {
            throw new ArgumentNullException("types");
        }

        bool filtered;
        string fullName;

        // A duplicate full name in the list makes Hashtable.Add throw ArgumentException.
        foreach (Type type in types)
        {
            filtered = false;
            fullName = type.FullName;

            foreach (string possibleEnding in s_FilteredAwayEndings)
            {
                if (fullName.EndsWith(possibleEnding))
                {
                    filtered = true;
                    break;
                }
            }
            
            if (!filtered)
            {
                m_TypeNames.Add(fullName);

                m_FilterablePropertiesForTypes.Add(fullName, new TypeFilterableProperties(type));
            }
        }

        // we filter away any types that don't actually have anything to filter in them
        removeTypesWithFewerThanTwoFilterableProperties();
    }

    
    internal TypeFilterConfiguration(XmlReader reader) : this()
    {
        reader.ReadStartElement("FilterablePropertyConfiguration");
        
        // TypeCount drives the read loop; a value larger than the entries present makes the reader
        // fail on the missing element.
        int typeCount = Int32.Parse(reader.ReadElementString("TypeCount"));
        
        for (int i = 0; i < typeCount; ++i)
        {
            TypeFilterableProperties fp = new TypeFilterableProperties(reader);

            m_TypeNames.Add(fp.TypeName);
            
            m_FilterablePropertiesForTypes.Add(fp.TypeName, fp);
        }
        
        reader.ReadEndElement();
    }
    

    private void removeTypesWithFewerThanTwoFilterableProperties()
    {
        string name;

        // Walks backwards so RemoveAt does not shift the indices still to be visited.
        for (int i = m_TypeNames.Count - 1; i >= 0; --i)
        {
            name = m_TypeNames[i] as string;

            if (this[name].Count < 2)
            {
                m_FilterablePropertiesForTypes.Remove(name);
                m_TypeNames.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// Whether or not the specified type is configurable with the 'Comparison Filters' window.
    /// </summary>
    /// <remarks>Isn't ambiguous; note the emphasis on the word 'type'.</remarks>
    internal bool ContainsType(Type type)
    {
        return ContainsTypeName(type.FullName);
    }

    /// <summary>
    /// Whether or not the specified type name corresponds to a configurable type
    /// (i.e. one that will appear in the 'Comparison Filters' window)
    /// </summary>
    internal bool ContainsTypeName(string typeName)
    {
        return m_FilterablePropertiesForTypes.Contains(typeName);
    }

    /// <summary>
    /// Obtains a configuration for all the filterable properties in the type.
    /// </summary>
    /// <param name="type">A standard data transformation services type. May be a standard DTS interface, 
    /// the surrogate ADO connection interface, or a structure used by the DTS run-time (such as <see cref="ZalriLio.DtsCompare.Interop.Dts2000.ExecuteProcessResult"/>).</param>
    /// <returns>A configuration for all the filterable properties in the type. May return null if no properties have been defined on the specified type.</returns>
    internal TypeFilterableProperties this[Type type] 
    {
        get
        {
            if (type == null)
            {
                throw new ArgumentNullException("type");
            }

            return this[type.FullName];
        }
    }

    /// <summary>
    /// Obtains a configuration for all the filterable properties in the type.
    /// </summary>
    /// <param name="typeName">The full name of a standard data transformation services type. May be a standard DTS interface, 
    /// the surrogate ADO connection interface, or a structure used by the DTS run-time (such as <see cref="ZalriLio.DtsCompare.Interop.Dts2000.ExecuteProcessResult"/>).</param>
    /// <returns>A configuration for all the filterable properties in the type. May return null if no properties have been defined on the specified type.</returns>
    internal TypeFilterableProperties this[string typeName] 
    {
        get
        {
            if (typeName == null)
            {
                throw new ArgumentNullException("typeName");
            }

            // Returns null for an unknown name rather than throwing.
            return m_FilterablePropertiesForTypes[typeName] as TypeFilterableProperties;
        }
    }

    /// <summary>
    /// The full names of all the types for which properties can be filtered in the
    /// 'Comparison Filters' window.
    /// </summary>
    public IList GetTypeNames()
    {
        // A read-only wrapper over the live list, so later removals are still visible to callers.
        return ArrayList.ReadOnly(m_TypeNames);
    }
}
