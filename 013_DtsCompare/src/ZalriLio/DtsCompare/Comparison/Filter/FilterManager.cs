using System;
using System.Collections;
using System.IO;
using System.IO.IsolatedStorage;
using System.Security;
using System.Xml;

using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Interop.Dts2000;
using ZalriLio.DtsCompare.Interop.Ado2000;

namespace ZalriLio.DtsCompare.Comparison.Filter
{
	/// <summary>
	/// Class that maintains all the available filters for all persistent objects types.
	/// </summary>
	public sealed class FilterManager : MarshalByRefObject, IDisposable, IXmlInitializable, IXmlSpitter
	{
		#region IDisposable implementation
		private static readonly object s_LockObject = new object();

		private bool m_Disposed;

		private void doDisposing(bool disposing)
		{
			// Makes disposal idempotent; the settings are saved at most once.
			if (m_Disposed)
			{
				return;
			}

			try
			{
				if (disposing)
				{
					// Saving happens only on explicit Dispose; m_Disposed is set even if saving
					// throws.
					SaveToStorage();
				}
			}
			finally
			{
				m_Disposed = true;
			}
		}

		/// <summary>
		/// Dispose of this object
		/// </summary>
		public void Dispose()
		{
			doDisposing(true);
		}
		#endregion
		
		private DtsEngine m_Owner;

		private TypeFilterConfiguration m_CustomFilterableTypes;

		private IDictionary m_GeneratedFilters;
		private IList m_KnownStandardFilterableTypes;

		internal FilterManager(DtsEngine owner)
		{
            m_Owner = owner;

			// Defaults are built before loading so that a failed load still leaves a usable
			// configuration.
			initialiseFromDefaults();
			try
			{
				// Any of the failures below means the stored file is unreadable or inaccessible,
				// and the built-in defaults are applied instead.
				OptionsStorage.LoadFromStorage (this, "FilterConfiguration.xml", s_LockObject);
			}
			catch (XmlException)
			{
				resetProperties();
			}
			catch (IOException)
			{
				resetProperties();
			}
			catch (IsolatedStorageException)
			{
				resetProperties();
			}
			catch (UnauthorizedAccessException)
			{
				resetProperties();
			}
			catch (SecurityException)
			{
				resetProperties();
			}
			catch (ArgumentException)
			{
				resetProperties();
			}
		}


		private void initialiseFromDefaults()
		{
			// create all the known filterable types (defaults)
			m_GeneratedFilters = new Hashtable();
            // Includes the ADO interop types, so the configuration lists both DTS and ADO types.
            m_CustomFilterableTypes = new TypeFilterConfiguration(this.GetFilterableTypes(true));
		}



		/// <summary>
		/// Initialise the filter properties from the XML fragment supplied.
		/// </summary>
		public FilterManager(XmlReader reader)
		{
			LoadFromXml(reader);
		}

		/// <summary>
		/// Initialise the filter properties from the XML fragment supplied.
		/// </summary>
		public void LoadFromXml(XmlReader reader)
		{
			// Resets the filters first so loaded filters replace rather than merge with earlier
			// ones.
			initialiseFromDefaults();
			((IXmlInitializable)this).InitializeFromXml(reader);
		}

		void IXmlInitializable.InitializeFromXml(XmlReader reader)
		{
			reader.ReadStartElement("FilterConfiguration");

			int noOfFilters = Int32.Parse(reader.ReadElementString("FilterCount"));

			reader.ReadStartElement("Filters");
			{
				TypePropertyFilter filter;

				for (int i = 0; i < noOfFilters; ++i)
				{
					filter = new TypePropertyFilter(reader);
					// Handlers are attached before mapping so later type additions also register
					// the filter.
					onFilterAdded(filter);
			        mapFilterToAllTypesExpectedToHaveIt(filter);
				}
			}
			// With zero filters the writer emits an empty Filters element, which ReadStartElement
			// consumes entirely, so there is no end tag to read.
			if (noOfFilters > 0)
				reader.ReadEndElement();
			
			reader.ReadEndElement();
		}

		private void resetProperties()
		{
            // make the filter of each run-time callable wrapper apply to its equivalent type too.
            {
                // Each wrapper's filter also gets the equivalent type, so both names resolve to
                // one shared filter.
                TypeEquivalencyMap typeEquivalencyMap = TypeEquivalencyMap.GetTypeEquivalencyMap(this);

                foreach (Type filterType in typeEquivalencyMap.RuntimeWrapperTypes)
                {
                    TypePropertyFilter filter = GetFilterForType(filterType);

                    filter.AddSystemType(typeEquivalencyMap.GetEquivalentType(filterType));
                }
            }

            // initialise all the sensible defaults that need applying to particular filters
            TypePropertyFilter onlyFilter = GetFilterForType(typeof(Package2));
            // Package identity and creation details differ between any two packages, so they are
            // shown but not compared.
            onlyFilter.SetFilterAction("CreationDate", FilterAction.ShowButDoNotCompare);
            onlyFilter.SetFilterAction("CreatorComputerName", FilterAction.ShowButDoNotCompare);
            onlyFilter.SetFilterAction("CreatorName", FilterAction.ShowButDoNotCompare);
            onlyFilter.SetFilterAction("PackageID", FilterAction.ShowButDoNotCompare);
            onlyFilter.SetFilterAction("VersionID", FilterAction.ShowButDoNotCompare);

            onlyFilter = GetFilterForType(typeof(OleDBProperty2));
            onlyFilter.SetFilterAction("Name", FilterAction.HideIfIdentical);
            onlyFilter.SetFilterAction("IsDefaultValue", FilterAction.HideIfIdentical);
            onlyFilter.SetFilterAction("PropertyID", FilterAction.HideIfIdentical);
            onlyFilter.SetFilterAction("PropertySet", FilterAction.HideIfIdentical);

            onlyFilter = GetFilterForType(typeof(ExecuteSQLTask2));
            // Command properties are never loaded for these tasks by default.
            onlyFilter.SetFilterAction("CommandProperties", FilterAction.NeverLoad);

            foreach (Type sqlTaskType in new Type[]  
			{
				typeof(DataPumpTask2), 
				typeof(DataDrivenQueryTask2), 
				typeof(ParallelDataPumpTask)
			})
            {
                onlyFilter = GetFilterForType(sqlTaskType);
                onlyFilter.SetFilterAction("SourceCommandProperties", FilterAction.NeverLoad);
                onlyFilter.SetFilterAction("DestinationCommandProperties", FilterAction.NeverLoad);
            }
		}

		private void mapFilterToAllTypesExpectedToHaveIt(TypePropertyFilter filter)
		{
			foreach (object filterObjectName in filter.TypeKeys)
			{
				// The first filter mapped to a key wins; later filters with the same key are
				// ignored.
				if (! m_GeneratedFilters.Contains (filterObjectName))
				{
					m_GeneratedFilters.Add(filterObjectName, filter);
				}
			}
		}

		private void onFilterTypesChanged(object sender, EventArgs e)
		{
			// Re-maps when a filter gains a type or changes, so new type keys point to this
			// filter.
			mapFilterToAllTypesExpectedToHaveIt(sender as TypePropertyFilter);
		}

		private void clearDatasetDependantDataCache(object sender, EventArgs e)
		{
            if (m_Owner != null)
            {
                m_Owner.ClearQuickResultsCache();
            }
		}
		
		private void clearPackageDependantDataCache(object sender, EventArgs e)
        {
            if (m_Owner != null)
            {
                m_Owner.ClearQuickPackageDataCache();
            }
        }

		private void onFilterAdded(TypePropertyFilter filter)
		{
            filter.AddTypeAdded(new EventHandler(onFilterTypesChanged));
            filter.AddFilterChanged(new EventHandler(onFilterTypesChanged));
            // Hidden-property changes only invalidate results; never-load changes also invalidate
            // loaded package data.
            filter.AddHiddenChanged(new EventHandler(clearDatasetDependantDataCache));
            filter.AddNeverLoadChanged(new EventHandler(clearPackageDependantDataCache));
		}

		/// <summary>
		/// The engine this filter manager is associated with.
		/// </summary>
		internal DtsEngine Engine
		{
			get
			{
				return m_Owner;
			}

			set
			{
				if (value == null)
				{
					throw new ArgumentNullException();
				}

				m_Owner = value;
			}
		}

		private TypePropertyFilter onNewFilter()
		{
		    TypePropertyFilter filter = new TypePropertyFilter();
			onFilterAdded(filter);

			return filter;
		}

		/// <summary>
		/// True when this manager has a never-load setting that the given manager lacks, for any of
		/// its types.
		/// </summary>
		internal bool AffectsPackageData(FilterManager owner)
		{
			foreach (TypePropertyFilter otherFilter in owner.m_GeneratedFilters.Values)
			{
				foreach (string name in otherFilter.TypeKeys)
				{
                    // GetFilterForType creates a new filter when the name is not yet known, so the
                    // lookup never yields null.
                    TypePropertyFilter selfFilter = GetFilterForType(name);

                    if (selfFilter.HasNewNeverLoad(otherFilter))
                    {
                        return true;
                    }
				}
			}

			return false;
		}

        internal bool AffectsResults(FilterManager owner)
        {
            // Package data changes imply result changes, so that check comes first.
            if (AffectsPackageData(owner))
            {
                return true;
            }

            foreach (TypePropertyFilter otherFilter in owner.m_GeneratedFilters.Values)
            {
                foreach (string name in otherFilter.TypeKeys)
                {
                    TypePropertyFilter selfFilter = GetFilterForType(name);

                    if (selfFilter.HasNewHiddenProperties(otherFilter))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
		/// Reset all settings to the defaults.
		/// </summary>
		public void Reset()
		{
		    if (this.m_Owner != null)
		    {
		        // Builds a separate manager holding the default settings before resetting, then
		        // compares it, as the new settings, with the current ones to decide which caches to
		        // clear.
		        using (StringReader reader = new StringReader(this.ToXml()))
		        {
		            XmlReader source = null;
		            
                    try
                    {
                        source = new XmlTextReader(reader);
                        // The manager is built from the current settings and then restored to the
                        // defaults, so it holds the settings that the reset will apply.
                        FilterManager dummy = new FilterManager(source);
                        dummy.initialiseFromDefaults();
                        dummy.resetProperties();
            
                        // this looks weird at first, but it will catch the various edge cases

                        // we need to invalidate the filtering completely:
                        // means we also need to clear the package data cache
                        if (dummy.AffectsPackageData(this))
                        {
                            this.m_Owner.ClearQuickPackageDataCache();
                            this.m_Owner.ClearQuickResultsCache();
                        }
                            // we need to invalidate anything that might be compared in some other way:
                            // basically, this means the quick results cache
                        else if (dummy.AffectsResults(this))
                        {
                            this.m_Owner.ClearQuickResultsCache();
                        }
                        // otherwise, flags are the same, there are no problems
                    }
		            finally
		            {
		                if (source != null)
		                    source.Close();
		            }
			    }
            }

			// Defaults are applied after the comparison, so the caches are cleared based on the
			// settings in force before the reset.
			initialiseFromDefaults();
			resetProperties();
		}

		/// <summary>
		/// Obtains the type property filter that applies to all properties in the specified
		/// type, creating a new filter if none exists yet.
		/// </summary>
		public TypePropertyFilter GetFilterForType (Type type)
		{
			// Keyed by full name, so types in different assemblies with the same full name share
			// one filter.
			TypePropertyFilter result = m_GeneratedFilters[type.FullName] as TypePropertyFilter;
			if (result == null)
			{
				result = onNewFilter ();
				// A new filter is not added to m_GeneratedFilters here; that happens through the
				// TypeAdded handler when the type is added.
				result.AddSystemType(type);
			}
			return result;
		}

		/// <summary>
		/// Obtains the type property filter that applies to all properties in the specified
		/// custom type. This should only be used when handling custom types (scripting filters
		/// and the like) only; for all standard DTS types, use the overload taking a type.
		/// </summary>
		public TypePropertyFilter GetFilterForType (string customTypeName)
		{
			TypePropertyFilter result = m_GeneratedFilters[customTypeName] as TypePropertyFilter;
			if (result == null)
			{
				result = onNewFilter ();
				result.AddCustomType(customTypeName);
			}
			return result;
		}

		/// <summary>
		/// Obtains the list of types that are known to be filterable. There
		/// may be other filterable types (persistence managers registered in
		/// scripting) that are not listed here. These types are in addition
		/// to the types this method returns.
		/// </summary>
		/// <param name="including_interop_types">Determines whether to include
		/// the ADO interop types in the returned list, in addition to the types
		/// exposed by DTS through its various interfaces and structures.</param>
		internal ArrayList GetFilterableTypes(bool including_interop_types)
		{
			TypeEquivalencyMap typeEquivalencyMap = TypeEquivalencyMap.GetTypeEquivalencyMap(this);

			// just to be on the safe side, avoid duplicates. This algorithm makes it
			// very unlikely that there will be any duplicates, but the user of
			// this method doesn't know that, so might be a good idea to be careful.
			ArrayList knownStandardTypes = new ArrayList();

			AssemblyList rasr = new AssemblyList();
			// Interop types are enumerated first, so with the flag set ADO types come before DTS
			// types before sorting.
			if (including_interop_types)
			{
				rasr.Add(typeof(_ADO).Assembly);
            }
            rasr.Add(typeof(IDTSStdObject).Assembly);

			AssemblyTypeEnumerator stdFilterableTemplate = new AssemblyTypeEnumerator(rasr, 2);

			Type newType;

			foreach (Type potentialType in stdFilterableTemplate)
			{
				if (! potentialType.IsEnum && !InteropRules.IsExcludedType(potentialType))
				{
					// Wrapper types are replaced by their equivalents, which is how duplicates can
					// arise and why Contains is checked.
					newType = typeEquivalencyMap.GetEquivalentType(potentialType);

					if (! knownStandardTypes.Contains(newType))
					{
						knownStandardTypes.Add(newType);
					}
				}
			}

			// Sorted by full name, so the order is stable regardless of enumeration order.
			knownStandardTypes.Sort(new TypeFullNameComparer());

			return knownStandardTypes;
		}

		private class TypeFullNameComparer : IComparer
		{
			public int Compare(object x,object y)
			{
				Type type = x as Type;
				Type type2 = y as Type;

				// Both items must be non-null types; anything else throws NullReferenceException.
				string s1 = type.FullName;
				string s2 = type2.FullName;

				return s1.CompareTo(s2);
			}
		}
        
        /// <summary>
        /// Obtains the list of types that are known to be filterable by the
        /// 'Comparison Filters' window.
        /// </summary>
        public IList GetKnownStandardFilterableTypes()
        {
            // Computed once and cached; later changes to the configuration are not reflected.
            if (m_KnownStandardFilterableTypes == null)
            {
                IList knownStandardTypes = GetFilterableTypes(true);

                IList realTypes = new ArrayList();

                foreach (Type t in knownStandardTypes)
                {
                    if (m_CustomFilterableTypes.ContainsType(t))
                        realTypes.Add(t);
                }

                m_KnownStandardFilterableTypes = ArrayList.ReadOnly(realTypes);
            }

            return m_KnownStandardFilterableTypes;
        }

        /// <summary>
        /// Returns configuration information for the properies you can filter on for the specified DTS run-time type.
        /// </summary>
        /// <param name="type">A standard data transformation services type. May be a standard DTS interface, 
		/// the surrogate ADO connection interface, or a structure used by the DTS run-time (such as <see cref="ZalriLio.DtsCompare.Interop.Dts2000.ExecuteProcessResult"/>).</param>
        /// <returns>Configuration information for the properies you can filter on, or null if no properties
        /// can be filtered on for the type (perhaps because it's not expected to contain any properties).</returns>
        public TypeFilterableProperties GetFilterablePropertiesFor(Type type)
        {
            return this.m_CustomFilterableTypes[type];
        }

        /// <summary>
        /// Returns configuration information for the properies you can filter on for the specified DTS run-time type.
        /// </summary>
        /// <param name="typeName">A standard data transformation services type. May be a standard DTS interface, 
        /// the surrogate ADO connection interface, or a structure used by the DTS run-time (such as <see cref="ZalriLio.DtsCompare.Interop.Dts2000.ExecuteProcessResult"/>).
        /// </param>
        /// <returns>Configuration information for the properies you can filter on, or null if no properties
        /// can be filtered on for the type (perhaps because it's not expected to contain any properties).</returns>
        public TypeFilterableProperties GetFilterablePropertiesFor(string typeName)
        {
            return this.m_CustomFilterableTypes[typeName];
        }

		private IList getAllNonDefaultFilters()
		{
			ArrayList filters = new ArrayList();

			foreach (TypePropertyFilter filter in m_GeneratedFilters.Values)
			{
				// One filter can be mapped under several type keys, so duplicates are skipped.
				if (filter.IsNonDefault && ! filters.Contains(filter))
				{
					filters.Add (filter);
				}
			}

			// sort the filters by name
			filters.Sort(new FilterStringComparer());

			return filters;
		}

        private class FilterStringComparer : IComparer
        {
            public int Compare(object x,object y)
            {
                TypePropertyFilter fil = x as TypePropertyFilter;
                TypePropertyFilter fil2 = y as TypePropertyFilter;

                string s1 = fil.ToString();
                string s2 = fil2.ToString();

                return s1.CompareTo(s2);
            }
        }
		

		#region Serialisation


		/// <summary>
		/// Serialise all the non-default filters.
		/// </summary>
		public void ToXml(XmlWriter writer)
		{
			IList nonDefaultFilters = getAllNonDefaultFilters();

			writer.WriteStartElement("FilterConfiguration");
			// The count is written before the filters because the reader loops on it.
			writer.WriteElementString("FilterCount", nonDefaultFilters.Count.ToString());
			writer.WriteStartElement("Filters");
			foreach (TypePropertyFilter filter in nonDefaultFilters)
			{
				filter.ToXml(writer);
			}

			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		/// <summary>
		/// Serialise the values in this FilterManager and return as an
		/// XML string.
		/// </summary>
		public string ToXml ()
		{
			return ConnectionPropertiesXmlSerializer.WriteToString(this);
		}

		/// <summary>
		/// Save the configuration file to disk
		/// </summary>
		internal void SaveToStorage()
		{
			try
			{
				// Save failures are swallowed so disposal never throws for storage problems.
				OptionsStorage.SaveToStorage(this, "FilterConfiguration.xml", s_LockObject);
			}
			catch (IOException)
			{
			}
			catch (IsolatedStorageException)
			{
			}
			catch (UnauthorizedAccessException)
			{
			}
			catch (SecurityException)
			{
			}
		}
		#endregion
	}
}
