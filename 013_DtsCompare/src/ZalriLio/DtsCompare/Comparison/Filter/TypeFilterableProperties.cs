using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;
using System.Xml;

using ZalriLio.DtsCompare.Engine;

namespace ZalriLio.DtsCompare.Comparison.Filter
{
	/// <summary>
	/// A list of the property names that apply to a single type. When built from a <see cref="Type"/>, 
	/// the list holds the readable properties of the type and of its interfaces, sorted by name. 
	/// Further property names can be added later, and the list can be written to and read from XML.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class TypeFilterableProperties : IEnumerable, IXmlSpitter
	{
		private readonly object propertiesLock = new object();
		#region Events
		private event EventHandler propertiesListLoaded;

		internal void AddChangeHandler(EventHandler e)
		{
			propertiesListLoaded += e;
		}

		internal void RemoveChangeHandler(EventHandler e)
		{
			propertiesListLoaded -= e;
		}
		#endregion
		private bool complete = false;
		private string typeName;
		private ArrayList properties;
		
		private TypeFilterableProperties()
		{
			properties = new ArrayList();
		}

		/// <summary>
		/// The chained constructor reads type.FullName before the null check below runs, so a null
		/// type fails there with a NullReferenceException rather than ArgumentNullException.
		/// </summary>
		internal TypeFilterableProperties(Type type) : this(type.FullName)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}

			// A list built from a real type starts out complete; only later calls to AddProperty
			// mark it customized.
			complete = true;

			LoadFromType(type);
			
			properties.Sort();
		}

		/// <summary>
		/// Recurses into every interface of the type, so an interface shared by several bases is
		/// walked more than once; the Contains check keeps each name in the list only once.
		/// </summary>
		private void LoadFromType(Type typeToPullPropertiesFrom)
		{
			//load direct properties
			if (typeToPullPropertiesFrom == null)
			{
				return;
			}
			
			PropertyInfo[] properties = typeToPullPropertiesFrom.GetProperties();
			MethodInfo getMethod;
			ParameterInfo[] methodParameters;
			Type propertyType;
			string propertyName;
			foreach (PropertyInfo property in properties)
			{
				propertyName = property.Name;
				//see whether this property is eligible for selection
				if (property.CanRead && !(this.properties.Contains(propertyName)) && 
					("Properties" != propertyName) && 
					("Parent" != propertyName))
				{
					propertyType = property.PropertyType;
					getMethod = property.GetGetMethod();
					// A property whose getter returns a different type than the declared property
					// type is skipped.
					if (getMethod.ReturnType == propertyType)
					{
						//If the user can write to it, check its write-ability
						if (property.CanWrite)
						{
							getMethod = property.GetSetMethod();
							methodParameters = getMethod.GetParameters();
							//must only have one parameter and it must be the same type as the return type
							if ((methodParameters.Length != 1) || (methodParameters[0].ParameterType != propertyType))
							{
								//it's not writeable
								continue;
							}
						}

						this.properties.Add(propertyName);
					}
				}
			}

			//load interface properties
			Type[] interfaces = typeToPullPropertiesFrom.GetInterfaces();
			if (interfaces != null)
			{
				foreach (Type interfaceType in interfaces)
				{
					LoadFromType(interfaceType);
				}
			}
		}

		internal TypeFilterableProperties(string typeName) : this()
		{
			this.typeName = typeName;
		}

		/// <summary>
		/// Expects the same element order that ToXml writes: TypeName, then PropertyCount, then
		/// exactly that many Property elements. A count that is not a number throws
		/// FormatException, and the list is not sorted after loading.
		/// </summary>
		internal TypeFilterableProperties(XmlReader reader) : this()
		{
			reader.ReadStartElement("TypeFilterableProperties");
			this.typeName = reader.ReadElementString("TypeName");
			int propertyCount = int.Parse(reader.ReadElementString("PropertyCount"));
			for (int i = 0; i < propertyCount; i++)
			{
				properties.Add(reader.ReadElementString("Property"));
			}
			reader.ReadEndElement();
		}
		
		private void OnPropertiesListLoaded() 
		{
			if (propertiesListLoaded != null)
			{
				propertiesListLoaded(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Adds a property name to the list, unless it is already there.
		/// </summary>
		/// <param name="propertyName">The name of the property to add</param>
		internal void AddProperty(string propertyName)
		{
			lock (propertiesLock)
			{
				if (properties.Contains(propertyName))
				{
					return;
				}
				else
				{
					properties.Add(propertyName);
					// Adding any new name clears the completed state, so IsCustomized becomes true
					// and stays true.
					complete = false; //it cannot be done loading if code is dynamically adding properties
				}

				// Raised only when a name was really added; a duplicate returns before this line.
				OnPropertiesListLoaded();
			}
		}

		/// <summary>
		/// The Type name
		/// </summary>
		public string TypeName
		{
			get
			{
				return typeName;
			}
		}

		/// <summary>
		/// The amount of properties currently fetched
		/// </summary>
		public int Count
		{
			get
			{
				int count;
				lock (propertiesLock)
				{
					count = properties.Count;
				}
				return count;
			}
		}

		/// <summary>
		/// The property name container at the specified index
		/// </summary>
		public string this[int index]
		{
			get
			{
				string property;
				lock (propertiesLock)
				{
					property = properties[index] as string;
				}
				return property;
			}
		}
		
		/// <summary>
		/// Returns an enumerator over the property names.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			// Returns an enumerator with no lock taken, so adding a name while a caller is
			// enumerating makes the enumerator throw on its next step.
			return properties.GetEnumerator();
		}

		internal bool IsCustomized
		{
			get
			{
				return !complete;
			}
		}

		#region IXmlSpitter implemenation
		/// <summary>
		/// Exports the contents of the object to an XML writer.
		/// </summary>
		/// <param name="writer">The open and correctly-positioned writer object.</param>
		public void ToXml(XmlWriter writer)
		{
			writer.WriteStartElement("TypeFilterableProperties");
			writer.WriteElementString("TypeName", TypeName);
			lock (propertiesLock)
			{
				// The count and the list are written under one lock, so PropertyCount always
				// matches the number of Property elements, which the reading constructor relies
				// on.
				writer.WriteElementString("PropertyCount", Count.ToString());
				foreach (string property in this)
				{
					writer.WriteElementString("Property", property);
				}
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Exports the contents of the object into an XML string.
		/// </summary>
		/// <returns>An XML string.</returns>
		public string ToXml()
		{
			return ConnectionPropertiesXmlSerializer.WriteToString(this);
		}
		#endregion
	}
}
