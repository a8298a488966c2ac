using System;
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.Xml;

using ZalriLio.DtsCompare.Engine;

namespace ZalriLio.DtsCompare.Comparison.Filter
{
	/// <summary>
	/// Holds a set of registered types and, for each property name, a 
	/// <see cref="FilterAction"/> that indicates which action should be taken 
	/// for that property. Properties without an explicit action are always shown.
	/// </summary>
	/// <seealso cref="FilterAction"/>
	/// <seealso cref="TypePropertyFilter.SetFilterAction"/>
	/// <seealso cref="TypePropertyFilter.GetFilterAction(Type,String)"/>
	/// <seealso cref="TypePropertyFilter.GetFilterAction(String,String)"/>
	/// <seealso cref="TypeFilterableProperties"/>
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class TypePropertyFilter : MarshalByRefObject, IXmlSpitter
	{
		/// <summary>
		/// Records whether a registered type name came from a system Type (Standard) or from a bare
		/// custom name (Custom); this value is written to XML and read back.
		/// </summary>
		private enum Variety
		{
			Standard,
			Custom
		}
		#region Events
		/// <summary>
		/// typesListLoaded fires when a type is added, filtersLoaded when a property leaves
		/// NeverLoad, filterChanged when shown data must be applied again, and changed on every
		/// effective action change.
		/// </summary>
		private event EventHandler typesListLoaded, filtersLoaded, filterChanged, changed;

		internal void AddTypeAdded(EventHandler e)
		{
			typesListLoaded += e;
		}

		internal void RemoveTypeAdded(EventHandler e)
		{
			typesListLoaded -= e;
		}

		internal void AddNeverLoadChanged(EventHandler e)
		{
			filtersLoaded += e;
		}

		internal void RemoveNeverLoadChanged(EventHandler e)
		{
			filtersLoaded -= e;
		}

		internal void AddHiddenChanged(EventHandler e)
		{
			filterChanged += e;
		}

		internal void RemoveHiddenChanged(EventHandler e)
		{
			filterChanged -= e;
		}

		internal void AddFilterChanged(EventHandler e)
		{
			changed += e;
		}

		internal void RemoveFilterChanged(EventHandler e)
		{
			changed -= e;
		}
		#endregion

		private IDictionary typeFilters;
		private IDictionary propertyFilters;
		private static ResourceManager rm = new ResourceManager(typeof(TypePropertyFilter));


		internal TypePropertyFilter() {
			typeFilters = new Hashtable();
			propertyFilters = new Hashtable();
		}

		internal TypePropertyFilter(XmlReader reader) : this()
		{
			if (reader == null) 
			{
				throw new ArgumentNullException("reader");
			}
			// The element order must mirror ToXml. Both counts must be numbers and each Variety or
			// FilterAction must parse as an enum name, or the load throws.
			reader.ReadStartElement("TypePropertyFilter");
			int typeCount = int.Parse(reader.ReadElementString("TypeCount"));
			reader.ReadStartElement("Types");
			for (int i = 0; i < typeCount; i++) 
			{
				reader.ReadStartElement("TypeDefinition");
				Variety variety = (Variety)Enum.Parse(typeof(Variety), reader.ReadElementString("Variety"));
				typeFilters[reader.ReadElementString("Name")] = variety;
				reader.ReadEndElement();
			}
			if (typeCount > 0) 
			{
				reader.ReadEndElement();
			}
			int propertyCount = int.Parse(reader.ReadElementString("PropertyCount"));
			reader.ReadStartElement("Properties");
			for (int i = 0; i < propertyCount; i++) 
			{
				reader.ReadStartElement("Property");
				// Actions are replayed through SetFilterAction, so any handlers already attached
				// would see events during loading; none can be attached yet inside the
				// constructor.
				SetFilterAction(reader.ReadElementString("Name"), (FilterAction)Enum.Parse(typeof(FilterAction), reader.ReadElementString("FilterAction")));
				reader.ReadEndElement();
			}
			// The Properties end tag is read only when there was at least one property, because an
			// empty element is consumed as a single node by ReadStartElement.
			if (propertyCount > 0) 
			{
				reader.ReadEndElement();
			}
			reader.ReadEndElement();
		}

		private void OnTypesListLoaded() 
		{
			if (typesListLoaded != null)
			{
				typesListLoaded(this, EventArgs.Empty);
			}
		}


		private void OnFiltersLoaded() 
		{
			if (filtersLoaded != null)
			{
				filtersLoaded(this, EventArgs.Empty);
			}
		}

		private void OnFilterChanged() 
		{
			if (filterChanged != null)
			{
				filterChanged(this, EventArgs.Empty);
			}
		}

		private void OnChanged() 
		{
			if (changed != null)
			{
				changed(this, EventArgs.Empty);
			}
		}

		private void SetFilter(string typeName, Variety variety) 
		{

			// The first registration of a name wins; registering the same name again keeps the old
			// Variety and raises no event.
			if (!typeFilters.Contains(typeName)) 
			{
				typeFilters.Add(typeName, variety);
				OnTypesListLoaded();
			}
		}

		internal void AddSystemType(Type type) 
		{
			if (type == null) 
			{
				throw new ArgumentNullException("type");
			}
			
			// A system type is registered under both its full name and its short name, so lookup
			// works by either form; for a type with no namespace the second call does nothing.
			SetFilter(type.FullName, Variety.Standard);
			SetFilter(type.Name, Variety.Standard);
		}

		internal void AddCustomType(string customTypeNameNoNamespace) 
		{
			if (customTypeNameNoNamespace == null) 
			{
				throw new ArgumentNullException("customTypeNameNoNamespace");
			}
			
			SetFilter(customTypeNameNoNamespace, Variety.Custom);
		}

		internal ICollection TypeKeys
		{
			get
			{
				return typeFilters.Keys;
			}
		}

		/// <summary>
		/// Checks whether the specific <see cref="System.Type"/> 
		/// (converted into its <see cref="System.Type.FullName"/> 
		/// property) is matched by this filter object.
		/// Different filters can have different types defined.
		/// </summary>
		/// <param name="type">The object type to query</param>
		/// <returns>Whether the <c>Type</c> has any filter actions defined for it</returns>
		/// <exception cref="System.ArgumentNullException">The argument <paramref name="type"/> was not provided</exception>
		/// <seealso cref="MatchesType(string)">The wrapper string method.</seealso>
		public bool MatchesType(Type type)
		{
			if (type == null) 
			{
				throw new ArgumentNullException("type");
			}

			return MatchesType(type.FullName);
		}

		/// <summary>
		/// Checks whether the specific type is matched by this filter object.
		/// Different filters can have different types defined. 
		/// </summary>
		/// <param name="customTypeNameNoNamespace"></param>
		/// <returns>Whether the type has any filter actions defined for it</returns>
		/// <exception cref="System.ArgumentNullException">The argument <paramref name="customTypeNameNoNamespace"/> is <b>null</b>.</exception>
		public bool MatchesType(string customTypeNameNoNamespace)
		{
			if (customTypeNameNoNamespace == null) 
			{
				throw new ArgumentNullException("customTypeNameNoNamespace");
			}

			return (typeFilters.Contains(customTypeNameNoNamespace));
		}

		/// <summary>
		/// Specifies that certain actions should happen to a specific property.
		/// </summary>
		/// <param name="propertyName">
		/// A string. The property name.
		/// </param>
		/// <param name="action">
		/// One of the <see cref="FilterAction"/> enumeration values. Determines how the property
		/// should be treated.
		/// </param>
		/// <exception cref="System.ArgumentNullException">
		/// The argument <paramref name="propertyName"/> was not specified.
		/// </exception>
		/// <seealso cref="TypePropertyFilter"/>
		/// <seealso cref="GetFilterAction(Type,String)">
		/// The method in <see cref="TypePropertyFilter"/> for looking up a property.
		/// </seealso>
		public void SetFilterAction(string propertyName, FilterAction action)
		{
			if (propertyName == null)
			{
				throw new ArgumentNullException("propertyName");
			}

			// An unset property counts as AlwaysShow, so setting AlwaysShow on an unset property
			// returns here with no events.
			FilterAction currentAction = GetFilterAction(propertyName);
			if (currentAction == action)
			{
				return; //no change
			}

			bool wasAlwaysHide = false;
			bool wasNeverLoad = false;

			if (currentAction == FilterAction.NeverLoad) 
			{
				wasNeverLoad = true;
			} 

			switch (action)
			{
				// AlwaysShow is the default, so it is stored by removing the entry rather than
				// keeping an explicit value.
				case FilterAction.AlwaysShow :
					//always show only takes effect with a reapplication of data if it was previously hidden
					if (propertyFilters.Contains(propertyName)) 
					{
						propertyFilters.Remove(propertyName);
					}
					
					// Moving from a state that hid the property or excluded it from comparison
					// means the shown data must be applied again.
					if ((currentAction == FilterAction.AlwaysHide) || (currentAction == FilterAction.ShowButDoNotCompare))
					{ 
						//if it used to do anything visible, then this should mark the reapplication of data too
						wasAlwaysHide = true; 
					}

					break;

				case FilterAction.HideIfIdentical :
					//hide if identical will only need changes if it changed from the showing state
					if ((currentAction == FilterAction.AlwaysHide) || (currentAction == FilterAction.ShowButDoNotCompare))
					{
						wasAlwaysHide = true;
					}
					
					propertyFilters[propertyName] = action;
					break;

				// Any other target action is stored outright without raising filterChanged, unless
				// the previous action was NeverLoad.
				default:
					propertyFilters[propertyName] = action;
					break;
			}

			// Leaving NeverLoad means data that was never loaded is now wanted, so this forces
			// both the reapply event and the reload event.
			if (wasNeverLoad) 
			{
				wasAlwaysHide = true; //must reload data in this case anyway, and therefore must notify reapplication of data, essentially reloading it all
			}

			// Order of events: changed always fires first, then filterChanged, then filtersLoaded.
			OnChanged();

			if (wasAlwaysHide)
			{
				OnFilterChanged();
			}

			if (wasNeverLoad)
			{
				OnFiltersLoaded();
			}

		}

		/// <summary>
		/// Gets the filter on a type property in a manner that ignores the <c>Type</c> the 
		/// property is on. Many types can share properties with the same name. This method 
		/// returns the global filter for this property, regardless of the <c>Type</c> it is 
		/// applied to.
		/// </summary>
		/// <param name="propertyName">The name of the property you are trying to find the action for (which applies to all Types)</param>
		/// <returns>The FilterAction set for this property for all types</returns>
		/// <exception cref="System.ArgumentNullException">The argument <paramref name="propertyName"/> was not specified.</exception>
		/// <seealso cref="TypePropertyFilter"/>
		public FilterAction GetFilterAction(string propertyName)
		{
			if (propertyName == null)
			{
				throw new ArgumentNullException("propertyName");
			}

			object returnValue = propertyFilters[propertyName];
			if (returnValue != null)
			{
				return (FilterAction)returnValue;
			}

			return FilterAction.AlwaysShow; //by default everything is shown
		}

		/// <summary>
		/// Gets the filter on a type property.
		/// </summary>
		/// <param name="type">The Type object whose property filter you are checking.</param>
		/// <param name="propertyName">The name of the property whose FilterAction you are checking.</param>
		/// <returns>A value of the FilterAction enum, indicating the action to be taken for the specified
		/// property on the specifed Type</returns>
		/// <exception cref="System.ArgumentNullException">The argument <paramref name="type"/> or 
		/// <paramref name="propertyName"/> was not provided.</exception>
		/// <exception cref="ZalriLio.DtsCompare.Comparison.Filter.FilterDoesNotApplyToTypeException">The Type used to query 
		/// the filter does not actually have any entries on it.</exception>
		/// <seealso cref="TypePropertyFilter"/>
		/// <seealso cref="SetFilterAction"/>
		/// <seealso cref="GetFilterAction(String)">The method that gets the value irrespective of the type.</seealso>
		public FilterAction GetFilterAction(Type type, string propertyName)
		{
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			
			if (propertyName == null)
			{
				throw new ArgumentNullException("propertyName");
			}
			
			// Only the full name is checked here; a type added through AddSystemType matches, one
			// never registered throws even though the action lookup itself ignores the type.
			if (!MatchesType(type)) 
			{
				throw new FilterDoesNotApplyToTypeException(string.Format(rm.GetString("ERR_DOESNOTAPPLYTOTYPE"), type.FullName), this);
			}

			return GetFilterAction(propertyName);
		}

		/// <summary>
		/// Gets the action assigned to a filter on the type. (You cannot take an action of a custom type unless it
		/// has been added).
		/// </summary>
		/// <param name="customTypeNameNoNamespace">The simple string name of the 
		/// type whose FilterAction you are checking, without the namespace.</param>
		/// <param name="propertyName">The name of the property whose FilterAction you are checking.</param>
		/// <returns>A value of the FilterAction enum, indicating the action to be taken for the specified
		/// property on the specifed Type.</returns>
		/// <exception cref="System.ArgumentNullException">The argument <paramref name="customTypeNameNoNamespace"/> or
		/// <paramref name="propertyName"/> was not provided.</exception>
		/// <exception cref="ZalriLio.DtsCompare.Comparison.Filter.FilterDoesNotApplyToTypeException">The argument <paramref name="customTypeNameNoNamespace"/>
		/// refers to a type that does not have any entries on it.</exception>
		/// <seealso cref="TypePropertyFilter"/>
		/// <seealso cref="SetFilterAction"/>
		/// <seealso cref="GetFilterAction(String)">The method that gets the value irrespective of the type.</seealso>
		public FilterAction GetFilterAction(string customTypeNameNoNamespace, string propertyName)
		{
			if (customTypeNameNoNamespace == null)
			{
				throw new ArgumentNullException("customTypeNameNoNamespace");
			}
			
			if (propertyName == null)
			{
				throw new ArgumentNullException("propertyName");
			}
			
			if (!MatchesType(customTypeNameNoNamespace)) 
			{
				throw new FilterDoesNotApplyToTypeException(string.Format(rm.GetString("ERR_DOESNOTAPPLYTOCUSTOMTYPE"), customTypeNameNoNamespace), this);
			}

			return GetFilterAction(propertyName);
		}

		/// <summary>
		/// True when the other filter puts some property in NeverLoad that this filter does not.
		/// Only properties stored explicitly in the other filter are checked, because an unset one
		/// means AlwaysShow.
		/// </summary>
		internal bool HasNewNeverLoad(TypePropertyFilter other) 
		{
			foreach (string otherProperty in other.propertyFilters.Keys) 
			{
				if ((other.GetFilterAction(otherProperty) == FilterAction.NeverLoad) && (GetFilterAction(otherProperty) != FilterAction.NeverLoad)) 
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// True when moving to the other filter would hide or stop comparing something this filter
		/// currently shows: a new NeverLoad, or AlwaysShow or HideIfIdentical becoming AlwaysHide
		/// or ShowButDoNotCompare.
		/// </summary>
		internal bool HasNewHiddenProperties(TypePropertyFilter other) 
		{
			if (HasNewNeverLoad(other)) 
			{
				return true;
			}

			foreach (string otherProperty in other.propertyFilters.Keys) 
			{
				FilterAction otherAction = other.GetFilterAction(otherProperty);
				bool alwaysHideOrShowButDoNotCompare = ((otherAction == FilterAction.AlwaysHide) || (otherAction == FilterAction.ShowButDoNotCompare));
				switch (GetFilterAction(otherProperty)) 
				{
					case FilterAction.AlwaysShow :
						if (alwaysHideOrShowButDoNotCompare)
						{
							return true;
						}
						break;

					case FilterAction.HideIfIdentical :
						if (alwaysHideOrShowButDoNotCompare)
						{
							return true;
						}

						break;
				}
			}

			return false;
		}

		internal bool HasCustomTypes
		{
			get
			{
				// Every key is added as a string, so this is true as soon as any type is
				// registered.
				foreach (object type in typeFilters.Keys) 
				{
					if (type is string) 
					{
						return true;
					}
				}

				return false;
			}
		}

		internal bool IsNonDefault
		{
			get
			{
				// Any registered type, or more than one, makes the filter non-default even if
				// every action is AlwaysShow.
				if ((typeFilters.Count > 1) || HasCustomTypes)
				{
					return true;
				}

				foreach (string actionProperty in propertyFilters.Keys)
				{
					if (GetFilterAction(actionProperty) != FilterAction.AlwaysShow)
					{
						return true;
					}
				}

				return false;
			}
		}

		#region IXmlSpitter implemenation
		/// <summary>
		/// Exports the contents of the object to an XML writer.
		/// </summary>
		/// <param name="writer">The open and correctly-positioned writer object.</param>
		public void ToXml(XmlWriter writer)
		{
			writer.WriteStartElement("TypePropertyFilter");
			writer.WriteElementString("TypeCount", typeFilters.Count.ToString());
			writer.WriteStartElement("Types");
			//sort these into alphabetical order
			ArrayList keys = new ArrayList(typeFilters.Keys);
			keys.Sort();
			foreach (object type in keys)
			{
				writer.WriteStartElement("TypeDefinition");
				writer.WriteElementString("Variety", ((Variety)typeFilters[type]).ToString());
				writer.WriteElementString("Name", type.ToString());
				writer.WriteEndElement();
			}

			writer.WriteEndElement();
			writer.WriteElementString("PropertyCount", propertyFilters.Count.ToString());
			writer.WriteStartElement("Properties");

			//sort these into alphabetical order
			keys = new ArrayList(propertyFilters.Keys);
			keys.Sort();
			foreach (string property in keys)
			{
				writer.WriteStartElement("Property");
				writer.WriteElementString("Name", property);
				writer.WriteElementString("FilterAction", GetFilterAction(property).ToString());
				writer.WriteEndElement();
			}
			writer.WriteEndElement();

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

		/// <summary>
		/// Forces this property filter to output an XML document on itself.
		/// </summary>
		/// <returns>String. An XML document.</returns>
		public override string ToString()
		{
			return this.ToXml();
		}
		#endregion
	}
}
