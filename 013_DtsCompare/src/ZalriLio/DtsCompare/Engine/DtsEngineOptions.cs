using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.IO.IsolatedStorage;
using System.Reflection;
using System.Resources;
using System.Security;
using System.Xml;
using ZalriLio.SQL.Shared;
using ZalriLio.DtsCompare.Options;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// The dts engine options.
	/// </summary>
	[Serializable]
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class DtsEngineOptions : IXmlInitializable, IXmlSpitter
	{
		//[NOTE] evil reflection
		static IList sPropertyList = null;
		/// <summary>
		/// These caches are filled once, together, by GetOptionsCategories under syncRoot. A null
		/// sCategoriesArray means they have not been built yet.
		/// </summary>
		static IDictionary sPropertyListCategories = null;
		static IDictionary sCategories = null;
		static OptionsCategoryAttribute[] sCategoriesArray = null;
		
		private static readonly ResourceManager resources =
			new ResourceManager(typeof(DtsEngineOptions));

		///<summary>
		/// Get options categories.
		/// </summary>
		/// <returns></returns>
		public static OptionsCategoryAttribute[] GetOptionsCategories()
		{
			// The lock makes concurrent first calls build the caches only once. sCategoriesArray
			// is assigned last, so it marks that the build finished.
			lock (syncRoot)
			{
				if (sCategoriesArray == null)
				{
					sPropertyList = new ArrayList();
					sPropertyListCategories = new Hashtable();
					sCategories = new Hashtable();

					Type categoryAttrType = typeof(OptionsCategoryAttribute);
					Type type = typeof(DtsEngineOptions);
					// GetProperties returns only public properties, in no fixed order, so property
					// order in later results need not follow declaration order.
					PropertyInfo[] properties = type.GetProperties();
				
					foreach (PropertyInfo property in properties)
					{
						// Properties without an OptionsCategory attribute are left out of every
						// cache and so never appear in any category. Because of the false
						// argument, inherited attributes are ignored.
						if (property.IsDefined(categoryAttrType, false))
						{
							sPropertyList.Add(property);
							object[] categoryAttributes = property.GetCustomAttributes(categoryAttrType, false);
							sPropertyListCategories.Add(property, categoryAttributes);
							foreach (OptionsCategoryAttribute categoryAttribute in categoryAttributes)
							{
								// Assigning by key instead of Add lets many properties share one
								// category. Attributes that compare equal collapse into one entry
								// instead of throwing.
								sCategories[categoryAttribute] = categoryAttribute;
							}
						}
					}

					ArrayList temp = new ArrayList(sCategories.Keys);
					// The order of categories comes from the comparison defined by
					// OptionsCategoryAttribute.
					temp.Sort();

					sCategoriesArray = temp.ToArray(typeof(OptionsCategoryAttribute)) as OptionsCategoryAttribute[];
				}
			}
	       
			// Every call returns the same cached array, so a caller that changes its elements
			// changes what later callers see.
			return sCategoriesArray;
		}

		/// <summary>
		/// Indicates if a category exists.
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static bool ContainsCategory(OptionsCategoryAttribute category)
		{
			lock (syncRoot)
			{
				// This checks sCategories only to trigger the one-time build. The lookup itself
				// runs after the lock is released.
				if (sCategories == null)
				{
					GetOptionsCategories();
				}
			}
			return sCategories.Contains(category);
		}

		/// <summary>
		/// Indicates if a category exists.
		/// </summary>
		/// <param name="categoryName"></param>
		/// <returns></returns>
		public static bool ContainsCategory(string categoryName)
		{
			// An attribute built from the name is found only if it compares equal to one declared
			// on a property.
			return ContainsCategory(new OptionsCategoryAttribute(categoryName));
		}

		/// <summary>
		/// Get the properties of an options category.
		/// </summary>
		/// <param name="category"></param>
		/// <returns></returns>
		public static PropertyInfo[] GetPropertiesInCategory(OptionsCategoryAttribute category)
		{
			ArrayList properties = new ArrayList();
			lock (syncRoot)
			{
				if (sPropertyList == null)
				{
					GetOptionsCategories();
				}
			}
			foreach (PropertyInfo property in sPropertyList)
			{
				// Each entry holds all OptionsCategory attributes of the property, so a property
				// with two categories can be found under either one.
				object[] categories = sPropertyListCategories[property] as object[];
                
				foreach (OptionsCategoryAttribute candidate in categories)
				{
					if (candidate.Match(category))
					{
						properties.Add(property);
						// Stop at the first match so a property is added once even when several of
						// its categories match.
						break;
					}
				}
			}
	        
			return properties.ToArray(typeof(PropertyInfo)) as PropertyInfo[];
		}

		/// <summary>
		/// Get the properties of an options category.
		/// </summary>
		/// <param name="categoryName"></param>
		/// <returns></returns>
		public static PropertyInfo[] GetPropertiesInCategory(string categoryName)
		{
			return GetPropertiesInCategory(new OptionsCategoryAttribute(categoryName));
		}

		/// <summary>
		/// Delete the options file from isolated storage.
		/// </summary>
		internal static void DeleteSettingsFile()
		{
			OptionsStorage.DeleteStorageFile("DtsEngineOptions.xml", storageSyncRoot);
		}

		private static readonly object storageSyncRoot = new object();
		private static readonly object syncRoot = new object();
		#region properties

		private DeployDirection mDeployDirection = DeployDirection.OneToTwo;

		/// <summary>
		/// Get or set the deploy direction.
		/// </summary>
		[OptionsCategory("Migration")]
		public DeployDirection DeployDirection
		{
			get { return mDeployDirection; }
			set
			{
				// Only the two defined directions are accepted. Any other value cast to the enum
				// throws and leaves the current direction unchanged.
				switch (value)
				{
					case DeployDirection.OneToTwo:
					case DeployDirection.TwoToOne:
						mDeployDirection = value;
						break;

					default:
						throw new ArgumentOutOfRangeException("value", value, resources.GetString("ERR_INVALIDDEPLOYDIRECTION"));
				}
			}
		}

		private bool mUseLocalDataCache = true;

		/// <summary>
		/// Get or set whether to use  the local data cache.
		/// </summary>
		[OptionsCategory("Session cache")]
		public bool UseLocalDataCache
		{
			get { return mUseLocalDataCache; }
			set { mUseLocalDataCache = value; }
		}

		private bool mUseCompressedCache = false;

		/// <summary>
		/// Get or set whether to use the compressed cache.
		/// </summary>
		[OptionsCategory("Session cache")]
		public bool UseCompressedCache
		{
			get { return mUseCompressedCache; }
			set { mUseCompressedCache = value; }
		}

		[OptionsCategory("Package loading")]
		[ObsoleteAttribute("NOT using the properties collection may lead to undefined behaviour.", true)]
		[OptionsCategory("Dangerous - don't use!!")]
		public bool UsePropertiesCollection
		{
			get { return mUsePropertiesCollection; }
			set { mUsePropertiesCollection = value; }
		}
		[ObsoleteAttribute("This is deeply evil.", true)]
		private bool mUsePropertiesCollection = true;

		private bool mInterSessionQuickResultsCacheEnabled = true;

		/// <summary>
		/// Get or set whether the inter session quick results cache should be enabled.
		/// </summary>
		[OptionsCategory("Quick results cache")]
		[OptionsCategory("Inter-session cache")]
		public bool InterSessionQuickResultsCacheEnabled
		{
			get { return mInterSessionQuickResultsCacheEnabled; }
			set { mInterSessionQuickResultsCacheEnabled = value; }
		}

		private long mQuickCacheEntryExpiryTimeTicks;

		/// <summary>
		/// Get or set quick cache entry expiry time ticks.
		/// </summary>
		[OptionsCategory("Quick results cache")]
		[OptionsCategory("Inter-session cache")]
		public long QuickCacheEntryExpiryTimeTicks
		{
			get { return mQuickCacheEntryExpiryTimeTicks; }
			set
			{
				// Zero is allowed; only negative expiry times are rejected.
				if (value < 0)
					throw new ArgumentOutOfRangeException("value");

				mQuickCacheEntryExpiryTimeTicks = value;
			}
		}

		/// <summary>
		/// Get or set quick cache entry expiry time millis.
		/// </summary>
		[OptionsCategory("Quick results cache")]
		[OptionsCategory("Inter-session cache")]
		public long QuickCacheEntryExpiryTimeMillis
		{
			// All the coarser expiry units derive from the ticks field through this property, so
			// the negative check in the ticks setter covers every unit.
			get { return TimeConverter.ConvertToMillis(QuickCacheEntryExpiryTimeTicks); }
			set { QuickCacheEntryExpiryTimeTicks = TimeConverter.ConvertMillisToTicks(value); }
		}

		/// <summary>
		/// Get or set quick cache entry expiry time seconds.
		/// </summary>
		[OptionsCategory("Quick results cache")]
		[OptionsCategory("Inter-session cache")]
		public long QuickCacheEntryExpiryTimeSeconds
		{
			// Integer division truncates. With 1,500 ms stored this returns 1 second, and writing
			// that back stores 1,000 ms.
			get { return QuickCacheEntryExpiryTimeMillis / 1000; }
			set { QuickCacheEntryExpiryTimeMillis = value * 1000; }
		}


		/// <summary>
		/// Get or set quick cache entry expiry time minutes.
		/// </summary>
		[OptionsCategory("Inter-session cache")]
		[OptionsCategory("Quick results cache")]
		public long QuickCacheEntryExpiryTimeMinutes
		{
			// Each coarser unit truncates again, so 90 seconds reads as 1 minute and 23 hours
			// reads as 0 days.
			get { return QuickCacheEntryExpiryTimeSeconds / 60; }
			set { QuickCacheEntryExpiryTimeSeconds = value * 60; }
		}

		/// <summary>
		/// Get or set quick cache entry expiry time hours.
		/// </summary>
		[OptionsCategory("Inter-session cache")]
		[OptionsCategory("Quick results cache")]
		public long QuickCacheEntryExpiryTimeHours
		{
			get { return QuickCacheEntryExpiryTimeMinutes / 60; }
			set { QuickCacheEntryExpiryTimeMinutes = value * 60; }
		}

		/// <summary>
		/// Get or set quick cache entry expiry time days.
		/// </summary>
		[OptionsCategory("Inter-session cache")]
		[OptionsCategory("Quick results cache")]
		public long QuickCacheEntryExpiryTimeDays
		{
			get { return QuickCacheEntryExpiryTimeHours / 24; }
			// Setting days multiplies down the chain: 366 days becomes 8,784 hours, 527,040
			// minutes, 31,622,400 seconds and 31,622,400,000 ms before conversion to ticks. The
			// products are not range checked, so a very large value can overflow.
			set { QuickCacheEntryExpiryTimeHours = value * 24; }
		}


		private long mPackageLoadTimeoutTicks;
		/// <summary>
		/// Get or set package load timeout ticks.
		/// </summary>
		[OptionsCategory("Package loading")]
		public long PackageLoadTimeoutTicks
		{
			get { return mPackageLoadTimeoutTicks; }
			set
			{
				// Anything under ten seconds is rejected. The millisecond and second setters both
				// go through this setter, so they share the same floor.
				if (value < TimeConverter.ConvertSecondsToTicks(10))
					throw new ArgumentOutOfRangeException("value");

                Console.WriteLine("Setting load timeout to {0} ticks", value);
				mPackageLoadTimeoutTicks = value;
			}
		}

		/// <summary>
		/// Get or set package load timeout millis.
		/// </summary>
		[OptionsCategory("Package loading")]
		public long PackageLoadTimeoutMillis
		{
			get { return TimeConverter.ConvertToMillis(PackageLoadTimeoutTicks); }
			set { PackageLoadTimeoutTicks = TimeConverter.ConvertMillisToTicks(value); }
		}

		/// <summary>
		/// Get or set package load timeout seconds.
		/// </summary>
		[OptionsCategory("Package loading")]
		public long PackageLoadTimeoutSeconds
		{
			// Seconds are converted from ticks directly, not through the millisecond property.
			get { return TimeConverter.ConvertToSeconds(PackageLoadTimeoutTicks); }
			set { PackageLoadTimeoutTicks = TimeConverter.ConvertSecondsToTicks(value); }
		}

		private bool mInterSessionPackageDataCacheEnabled = true;

		/// <summary>
		/// Get or set whether the inter session package data cache should be enabled.
		/// </summary>
		[OptionsCategory("Package data cache")]
		[OptionsCategory("Inter-session cache")]
		public bool InterSessionPackageDataCacheEnabled
		{
			get { return mInterSessionPackageDataCacheEnabled; }
			set { mInterSessionPackageDataCacheEnabled = value; }
		}

		private int mInterSessionPackageDataCacheSizeLimitMB = 100;

		/// <summary>
		/// Get or set package cache size limit MB.
		/// </summary>
		[OptionsCategory("Inter-session cache")]
		[OptionsCategory("Package data cache")]
		public int InterSessionPackageDataCacheSizeLimitMB
		{
			get { return mInterSessionPackageDataCacheSizeLimitMB; }
			set
			{
				// At least 1 MB is required; there is no upper limit.
				if (value < 1)
					throw new ArgumentOutOfRangeException("value", value, resources.GetString("ERR_INVALIDPACKAGECACHESIZELIMIT"));

				mInterSessionPackageDataCacheSizeLimitMB = value;
			}
		}

		private bool mAllowPasswordProtectedPackageCaching = true;

		/// <summary>
		/// Get or set whether the password protected package should be cached.
		/// </summary>
		[OptionsCategory("Inter-session cache")]
		[OptionsCategory("Package data cache")]
		public bool AllowPasswordProtectedPackageCaching
		{
			get { return mAllowPasswordProtectedPackageCaching; }
			set { mAllowPasswordProtectedPackageCaching = value; }
		}
		#endregion

		#region constructors
		/// <summary>
		/// Create new options with default values.
		/// </summary>
		public DtsEngineOptions()
		{
			// Defaults come first so that a missing, unreadable or partly read file still leaves
			// every option with a value. Fields read before a failure keep their loaded values.
			Reset();

			// grab values from isolated storage if it exists
			try
			{
				// A missing file surfaces as an IOException and is swallowed below. Exception
				// types not listed there propagate to the caller.
				OptionsStorage.LoadFromStorage(this, "DtsEngineOptions.xml", storageSyncRoot);
			}
			// if that fails, that's OK- we've already been reset
			catch (XmlException) { }
			catch (IOException) { }
			catch (IsolatedStorageException) { }
			catch (UnauthorizedAccessException) { }
			catch (SecurityException) { }
		}

		/// <summary>
		/// Load options from an xml reader.
		/// </summary>
		/// <param name="reader"></param>
		public DtsEngineOptions(XmlReader reader)
		{
            // Only the expiry is set before reading. Other fields keep their initializers, which
            // the reader overwrites unless reading fails before it reaches them.
            this.QuickCacheEntryExpiryTimeDays = 366;
            ((IXmlInitializable)this).InitializeFromXml(reader);
		}
		#endregion

		#region misc
		/// <summary>
		/// Reset all options to their default values.
		/// </summary>
		public void Reset()
		{
			mDeployDirection = DeployDirection.OneToTwo;
			mUseLocalDataCache = true;
			mUseCompressedCache = false;
			// These two values go through the property setters, so their checks run. The remaining
			// fields are written directly.
			PackageLoadTimeoutSeconds = 180;
			mInterSessionQuickResultsCacheEnabled = true;
			QuickCacheEntryExpiryTimeDays = 366;
			mInterSessionPackageDataCacheEnabled = true;
			mInterSessionPackageDataCacheSizeLimitMB = 100;
			mAllowPasswordProtectedPackageCaching = true;
		}

		/// <summary>
		/// Load options from an xml reader.
		/// </summary>
		/// <param name="reader"></param>
		void IXmlInitializable.InitializeFromXml(XmlReader reader)
		{
			// Elements are read by name, in the fixed order that ToXml writes them. A missing or
			// misnamed outer element throws XmlException to the caller.
			reader.ReadStartElement("DtsEngineOptions");
			try
			{
				// The name is parsed ignoring case. An unknown name is ignored and the previous
				// direction is kept, but an XmlException here is not caught.
				mDeployDirection = (DeployDirection)Enum.Parse(typeof(DeployDirection), reader.ReadElementString("DeployDirection"), true);
			}
			catch (ArgumentException) { }
			mUseLocalDataCache = readBool(reader, "UseLocalDataCache", true);
			mUseCompressedCache = readBool(reader, "UseCompressedCache", false);
			// The fallbacks used when an element cannot be read are fixed here, independently of
			// Reset.
			mPackageLoadTimeoutTicks = readLong(reader, "PackageLoadTimeoutTicks", TimeConverter.ConvertSecondsToTicks(30));
			mInterSessionQuickResultsCacheEnabled = readBool(reader, "InterSessionQuickResultsCacheEnabled", true);
			mQuickCacheEntryExpiryTimeTicks = readLong(reader, "QuickCacheEntryExpiryTimeTicks", TimeConverter.ConvertDaysToTicks(366));
			mInterSessionPackageDataCacheEnabled = readBool(reader, "InterSessionPackageDataCacheEnabled", true);
			mInterSessionPackageDataCacheSizeLimitMB = readInt(reader, "InterSessionPackageDataCacheSizeLimitMB", 100);
			mAllowPasswordProtectedPackageCaching = readBool(reader, "AllowPasswordProtectedPackageCaching", true);
			reader.ReadEndElement();
		}

		/// <summary>
		/// Write options as xml.
		/// </summary>
		/// <param name="writer"></param>
		public void ToXml(XmlWriter writer)
		{
			writer.WriteStartElement("DtsEngineOptions");
			// The enum is written by name so that InitializeFromXml can parse it back.
			writer.WriteElementString("DeployDirection", mDeployDirection.ToString());
			// bool.ToString writes True or False, which bool.Parse reads back regardless of case.
			writer.WriteElementString("UseLocalDataCache", mUseLocalDataCache.ToString());
			writer.WriteElementString("UseCompressedCache", mUseCompressedCache.ToString());
			writer.WriteElementString("PackageLoadTimeoutTicks", mPackageLoadTimeoutTicks.ToString());
			writer.WriteElementString("InterSessionQuickResultsCacheEnabled", mInterSessionQuickResultsCacheEnabled.ToString());
			writer.WriteElementString("QuickCacheEntryExpiryTimeTicks", mQuickCacheEntryExpiryTimeTicks.ToString());
			writer.WriteElementString("InterSessionPackageDataCacheEnabled", mInterSessionPackageDataCacheEnabled.ToString());
			writer.WriteElementString("InterSessionPackageDataCacheSizeLimitMB", mInterSessionPackageDataCacheSizeLimitMB.ToString());
			writer.WriteElementString("AllowPasswordProtectedPackageCaching", mAllowPasswordProtectedPackageCaching.ToString());
			writer.WriteEndElement();
		}

		/// <summary>
		/// Get as an xml string.
		/// </summary>
		/// <returns></returns>
		public string ToXml()
		{
			return ConnectionPropertiesXmlSerializer.WriteToString(this);
		}

		/// <summary>
		/// Write options to isolated storage
		/// </summary>
		internal void SaveSettings()
		{
			try
			{
				// A failed save is swallowed, so the options stay in memory but are not persisted.
				// An XmlException is not caught here.
				OptionsStorage.SaveToStorage(this, "DtsEngineOptions.xml", storageSyncRoot);
			}
			catch (IOException) { }
			catch (IsolatedStorageException) { }
			catch (UnauthorizedAccessException) { }
			catch (SecurityException) { }
		}

		private bool readBool(XmlReader reader, string elementName, bool defaultValue)
		{
			try
			{
				// An element that cannot be read or parsed yields defaultValue instead of failing
				// the whole load.
				return bool.Parse(reader.ReadElementString(elementName));
			}
			catch (ArgumentNullException) { return defaultValue; }
			catch (FormatException) { return defaultValue; }
			catch (XmlException) { return defaultValue; }
		}

		private long readLong(XmlReader reader, string elementName, long defaultValue)
		{
			try
			{
				// Catching ArgumentException also covers ArgumentNullException. Numbers outside
				// the range of long fall back to the default through OverflowException.
				return long.Parse(reader.ReadElementString(elementName));
			}
			catch (ArgumentException) { return defaultValue; }
			catch (FormatException) { return defaultValue; }
			catch (OverflowException) { return defaultValue; }
			catch (XmlException) { return defaultValue; }
		}

		private int readInt(XmlReader reader, string elementName, int defaultValue)
		{
			try
			{
				return int.Parse(reader.ReadElementString(elementName));
			}
			catch (ArgumentException) { return defaultValue; }
			catch (FormatException) { return defaultValue; }
			catch (OverflowException) { return defaultValue; }
			catch (XmlException) { return defaultValue; }
		}
		#endregion
	}
}
