/*
 * Builds comparison results and chooses the result class from the runtime types of the two values.
 * Each result is run at once and returned finished. A factory is tied to one DtsEngine, reads its
 * options and filters, and owns a quick-result cache that it disposes. Public entry points compare
 * packages by their latest versions, or compare package versions directly, in full or quick mode.
 * ComparisonPropertyWrapper pairs a property name with a value for property comparisons.
 * ComparisonResults is the ordered child list that results expose and write to XML. The two
 * exception classes carry the mismatched types, or type names, through serialization.
 */
using System;
using System.Xml;
using System.Resources;
using System.ComponentModel;

using ZalriLio.DtsCompare.Options;
using ZalriLio.DtsCompare.Engine;

namespace ZalriLio.DtsCompare.Comparison
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable]
    public class ComparisonFactory
        : IDisposable
    {
        /// <summary>
        /// Requires a non-null engine. The engine's options configure the quick-result cache
        /// created here.
        /// </summary>
        internal ComparisonFactory(DtsEngine owner)
        {
            if (owner == null)
                throw new ArgumentNullException("owner");

            engine = owner;
            quickResultCache = new QuickResultCache(owner.Options);
        }

        /// <summary>
        /// Reads and writes the engine's filter manager; the factory keeps no filters of its own.
        /// </summary>
        public Filter.FilterManager Filters
        {
            get { return engine.Filters; }
            set { engine.Filters = value; }
        }

        /// <summary>
        /// Returns the cache created in the constructor, or null on a deserialized factory, because
        /// that field is not serialized.
        /// </summary>
        internal QuickResultCache
        GetContext()
        {
            return quickResultCache;
        }

        /// <summary>
        /// Checks are made in this order, and either side matching is enough: IWrapper,
        /// ComparisonPropertyWrapper, IPackage, IPackageVersion. For example, an IWrapper on one
        /// side and null on the other still goes to CreateWrapperResult.
        /// </summary>
        internal IComparisonResult CreateResult(object value1, object value2, bool quick, Filter.FilterAction parentAction)
        {
            if (value1 is ObjectModel.IWrapper || value2 is ObjectModel.IWrapper)
            {
                return CreateWrapperResult(value1 as ObjectModel.IWrapper, value2 as ObjectModel.IWrapper, quick, parentAction);
            }
            else if (value1 is ComparisonPropertyWrapper || value2 is ComparisonPropertyWrapper)
            {
                return CreatePropertyResult(value1 as ComparisonPropertyWrapper, value2 as ComparisonPropertyWrapper, quick,
                          parentAction);
            }
            else if (value1 is IPackage || value2 is IPackage)
            {
                return Compare(value1 as IPackage, value2 as IPackage, quick);
            }
            else if (value1 is IPackageVersion || value2 is IPackageVersion)
            {
                return Compare(value1 as IPackageVersion, value2 as IPackageVersion, quick);
            }
            else
            {
                // Anything else, including two nulls, becomes a plain value comparison.
                ComparisonBase result = new ValueComparison(this, value1, value2, quick, parentAction);
                result.Compare();
                return result;
            }
        }

        internal IComparisonResult CreateWrapperResult(ObjectModel.IWrapper value1, ObjectModel.IWrapper value2, bool quick, Filter.FilterAction parentFilterAction)
        {
            // The non-null side decides between object and collection. The other side is cast
            // directly, so a null other side is fine, but a wrapper of the other kind throws
            // InvalidCastException.
            if (value1 != null)
            {
                if (value1 is ObjectModel.IWrapperObject)
                    return CreateObjectResult(value1 as ObjectModel.IWrapperObject, (ObjectModel.IWrapperObject)value2, quick,
                              parentFilterAction);

                return CreateCollectionResult((ObjectModel.IWrapperCollection)value1, (ObjectModel.IWrapperCollection)value2, quick,
                          parentFilterAction);
            }
            else if (value2 != null)
            {
                if (value2 is ObjectModel.IWrapperObject)
                    return CreateObjectResult((ObjectModel.IWrapperObject)value1, value2 as ObjectModel.IWrapperObject, quick,
                              parentFilterAction);
                
                return CreateCollectionResult((ObjectModel.IWrapperCollection)value1, (ObjectModel.IWrapperCollection)value2, quick,
                          parentFilterAction);
            }

            // Reached only when both sides are null.
            throw new ArgumentNullException("value1, value2");
        }

        internal IComparisonResult CreateObjectResult(ObjectModel.IWrapperObject value1, ObjectModel.IWrapperObject value2, bool quick, Filter.FilterAction parentFilterAction)
        {
            // Compare() runs before the result is returned, so callers always receive a finished
            // comparison.
            ComparisonBase result = new ObjectComparison(this, value1, value2, quick, parentFilterAction);
            result.Compare();
            return result;
        }

        internal IComparisonResult CreateCollectionResult(ObjectModel.IWrapperCollection value1, ObjectModel.IWrapperCollection value2, bool quick, Filter.FilterAction parentFilterAction)
        {
            ComparisonBase result = new CollectionComparison(this, value1, value2, quick, parentFilterAction);
            result.Compare();
            return result;
        }

        internal IComparisonResult CreatePropertyResult(ComparisonPropertyWrapper value1, ComparisonPropertyWrapper value2, bool quick, Filter.FilterAction parentFilterAction)
        {
            ComparisonBase result = new PropertyComparison(this, value1, value2, quick, parentFilterAction);
            result.Compare();
            return result;
        }

        public IComparisonResult
        Compare(IPackageVersion version1, IPackageVersion version2, bool quick)
        {
            PackageVersionComparison result;
            // The package load timeout comes from the engine options at the time of each call.
            result = new PackageVersionComparison(this, version1, version2, quick, engine.Options.PackageLoadTimeoutTicks);
            result.Compare();
            return result;
        }

        public IComparisonResult
        Compare(IPackageVersion version1, IPackageVersion version2)
        {
            return Compare(version1, version2, false);
        }
        
		public IComparisonResult
        CompareAndExpose(IPackageVersion version1, IPackageVersion version2)
        {
            // Returns the first child of the version result. It throws if no children were traced
            // or the list is empty.
            return Compare(version1, version2).Children[0];
        }

        public IComparisonResult
        QuickCompare(IPackageVersion version1, IPackageVersion version2)
        {
            return Compare(version1, version2, true);
        }

        public IComparisonResult Compare(IPackage package1, IPackage package2, bool quick)
        {
            // A null package passes a null version, so one-sided comparisons stay possible.
            return Compare(
                package1 == null ? null : package1.LatestVersion,
                package2 == null ? null : package2.LatestVersion,
                quick
            );
        }

        public IComparisonResult Compare(IPackage package1, IPackage package2)
        {
            return Compare(package1, package2, false);
        }

		public IComparisonResult CompareAndExpose(IPackage package1, IPackage package2)
		{
			return Compare(package1, package2).Children[0];
		}

		public IComparisonResult QuickCompare(IPackage package1, IPackage package2)
        {
            return Compare(package1, package2, true);
        }

        /// <summary>
        /// Neither the engine nor the cache is serialized. A deserialized factory has null in both,
        /// and Filters, GetContext and Compare cannot use them.
        /// </summary>
        [NonSerialized]
        private DtsEngine engine;
        [NonSerialized]
        private QuickResultCache quickResultCache;
        private bool disposed;

        /// <summary>
        /// Safe to call repeatedly. Only the first call disposes the cache.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposed)
                return;

            try
            {
                if (disposing && quickResultCache != null)
                {
                    quickResultCache.Dispose();
                }
            }
            finally
            {
                // Set in finally, so even if the cache's Dispose throws, the factory counts as
                // disposed and a later call does not retry.
                disposed = true;
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public class ComparisonPropertyWrapper
    {
        private Object value;
        private string name;

        internal ComparisonPropertyWrapper(string name, object value)
        {
            // The name is required, but the value may be null.
            if (name == null)
                throw new ArgumentNullException("name");

            this.name = name;
            this.value = value;
        }

        public string Name { get { return name; } }
        public object Value { get { return value; } }

        public string ValueString
        {
            get
            {
                if (value == null)
                    return null;

                // A Guid is formatted with "B", which means hyphenated and enclosed in braces.
                // Other values use their own ToString().
                if (value is Guid)
                    return ((Guid)value).ToString("B");
                return value.ToString();
            }
        }

        public override string ToString()
        {
            // A null value gives "Name = " with nothing after the equals sign.
            return Name + " = " + ValueString;
        }
    }

    /// <summary>
    /// Results are stored in insertion order. Only internal code can add to the list, so outside
    /// callers see it as read-only.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable()]
    public class ComparisonResults
        : System.Collections.ICollection, IXmlSpitter
    {
        internal ComparisonResults()
        {
            items = new System.Collections.ArrayList();
        }

        public IComparisonResult this[int index]
        {
            // Uses an "as" cast, so an entry that is not an IComparisonResult reads as null
            // instead of throwing.
            get { return items[index] as IComparisonResult; }
        }

        internal int Add(IComparisonResult result)
        {
            return items.Add(result);
        }

        #region ICollection Members

        public bool IsSynchronized
        {
            get { return false; }
        }

        public int Count
        {
            get { return items.Count; }
        }

        public void CopyTo(System.Array array, int index)
        {
            items.CopyTo(array, index);
        }

        public object SyncRoot
        {
            // The list offers no lock object. Callers needing synchronization must supply their
            // own.
            get { throw new NotSupportedException(); }
        }

        #endregion

        #region IEnumerable Members

        public System.Collections.IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }

        #endregion

        #region IXmlSpitter Members

        public void ToXml(XmlWriter writer)
        {
            // Writes each child's element in order with no wrapper. ComparisonResultBase.ToXml
            // adds the enclosing Children element.
            for (int i = 0, ic = items.Count; i < ic; i++)
                ((items[i] as IComparisonResult) as IXmlSpitter).ToXml(writer);
        }

        public string ToXml()
        {
            return ConnectionPropertiesXmlSerializer.WriteToString(this);
        }

        #endregion

        private System.Collections.IList items;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable]
    public class ComparisonTypeMismatchException
        : ComparisonException, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Takes no message, so the base exception's default message applies.
        /// </summary>
        internal ComparisonTypeMismatchException(Type type1, Type type2)
        {
            this.type1 = type1;
            this.type2 = type2;
        }

        internal ComparisonTypeMismatchException(string message, Type type1, Type type2)
            : base(message)
        {
            this.type1 = type1;
            this.type2 = type2;
        }

        #region ISerializable Members

        protected ComparisonTypeMismatchException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // The keys SourceType and TargetType must match those written in GetObjectData.
            type1 = info.GetValue("SourceType", typeof(Type)) as Type;
            type2 = info.GetValue("TargetType", typeof(Type)) as Type;
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("SourceType", type1);
            info.AddValue("TargetType", type2);
            base.GetObjectData(info, context);
        }

        #endregion

        public Type Type1
        {
            get { return type1; }
        }

        public Type Type2
        {
            get { return type2; }
        }

        private Type type1, type2;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serializable]
    public class ComparisonWrappedTypeMismatchException
        : ComparisonException, System.Runtime.Serialization.ISerializable
    {
        /// <summary>
        /// Chains to the three-argument constructor with a null message.
        /// </summary>
        internal ComparisonWrappedTypeMismatchException(string type1, string type2)
            : this(null, type1, type2)
        {
        }

        internal ComparisonWrappedTypeMismatchException(string message, string type1, string type2)
            : base(message)
        {
            this.type1 = type1;
            this.type2 = type2;
        }

        #region ISerializable Members

        protected ComparisonWrappedTypeMismatchException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
            : base(info, context)
        {
            // Reads back the Type1 and Type2 keys written in GetObjectData below.
            type1 = info.GetString("Type1");
            type2 = info.GetString("Type2");
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            info.AddValue("Type1", type1);
            info.AddValue("Type2", type2);
            base.GetObjectData(info, context);
        }

        #endregion

        public string Type1
        {
            get { return type1; }
        }

        public string Type2
        {
            get { return type2; }
        }

        private string type1, type2;
    }
}
