using System;
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Engine.Sql2000;
using ZalriLio.DtsCompare.ObjectModel;
using ZalriLio.SQL.Shared;
using System.Resources;
using System.ComponentModel;
using System.Collections;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// DTS Engine. This is the main class to access to use this library.
	/// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public partial class DtsEngine : IDisposable, SQL.Shared.ICancellable
    {
        #region Private Fields

        private DtsEngineOptions options;
        private Messages messages;
        [NonSerialized]
        private IObjectFactory factory;
        [NonSerialized]
        private IObjectFactory stringOnlyFactory;
        [NonSerialized]
        private CacheManager dataSource;
        private IPackageSource source1;
        private IPackageSource source2;
        private ComparisonFactory comparisonFactory;
        private FilterManager filters;
        private IList disposables;
        [NonSerialized]
        private EventHandler objectFactoryDisposedHandler;
        private StatusEventHandler Status_;
        private readonly object objectLock = new object();

        #endregion

        #region Public Constructor

        /// <summary>
		/// Creates a DTS Engine.
		/// </summary>
		public DtsEngine()
		{
			options = new DtsEngineOptions();
            messages = new Messages();
            disposables = new ArrayList();
            // Set through the property so the manager is attached to this engine and the object
            // factory is built; filters must exist before the cache is created.
            Filters = new FilterManager(this);
            disposables.Add(filters);
            dataSource = new CacheManager(options);
            disposables.Add(dataSource);
            // One handler instance is kept so the same delegate can be unsubscribed in Dispose;
            // both events dispose the engine at unload or exit.
            this.objectFactoryDisposedHandler = new EventHandler(this.ObjectFactoryDisposed);

            AppDomain d = AppDomain.CurrentDomain;
            d.DomainUnload += objectFactoryDisposedHandler;
            d.ProcessExit += objectFactoryDisposedHandler;
		}

        #endregion

        #region Public Events
        /// <summary>
		/// Typed Status event for the library.
		/// </summary>
		[CLSCompliant(false)]
        public event StatusEventHandler StatusInfo;

        [CLSCompliant(false)]
        public StatusEventHandler Status
        {
            get
            {
                this.CheckReady();

                StatusEventHandler ret;

                // Only one handler is tracked through this property; setting a new one first
                // removes the old one from StatusInfo, so handlers set this way do not pile up.
                lock (objectLock)
                {
                    ret = this.Status_;
                }

                return ret;
            }
            set
            {
                this.CheckReady();

                lock (objectLock)
                {
                    if (Status_ != null)
                    {
                        StatusInfo -= Status_;
                    }

                    Status_ = value;
                    StatusInfo += Status_;
                }
            }
        }

        public void CancelOperation()
        {
            throw new NotSupportedException();
        }

        void OnStatusInfo(string message, int progressPosition)
        {
            lock (objectLock)
            {
                // StatusInfo is called while objectLock is held, so a handler that calls back into
                // a locking member on another thread can deadlock.
                if (StatusInfo != null)
                {
                    StatusInfo(this, new StatusEventArgs(message, progressPosition));
                }
            }
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Updates the current object factory according to the latest options available. (Filters).
        /// </summary>
        void UpdateObjectFactory()
        {
            factory = ObjectFactories.GetObjectFactory(null, Filters);
        }

        /// <summary>
        /// Updates the current read only object factory.
        /// </summary>
        void UpdateStringOnlyObjectFactory()
        {
            stringOnlyFactory = ObjectFactories.GetStringOnlyObjectFactory();
        }

        /// <summary>
        /// Initializes the DTS Engine. Call this before use.
        /// </summary>
        public void Initialize()
        {
            this.CheckObjectDisposed();

            lock (objectLock)
            {
                vc();
                this._1(1);
            }
            this._1(2);
        }

        #endregion
        #region Public Options

        /// <summary>
        /// Gets or sets the Engine Options.
        /// </summary>
        public DtsEngineOptions Options
        {
            get { return options; }
            set
            {
                this.CheckObjectDisposed();
                if (value == null)
                    throw new ArgumentNullException();
                options = value;
            }
        }

        /// <summary>
        /// Sets or gets the current deploy direction between Source 1 and Source 2.
        /// </summary>
        public DeployDirection DeployDirection
        {
            get
            {
                this.CheckObjectDisposed();
                return Options.DeployDirection;
            }
            set
            {
                this.CheckObjectDisposed();
                Options.DeployDirection = value;
            }
        }


        /// <summary>
        /// Sets or gets the current filters applied to the Engine. This limits what types of
        /// objects or columns will be read from servers and used in comparisons.
        /// </summary>
        public FilterManager Filters
        {
            get { return filters; }
            set
            {
                if (null == value)
                    throw new ArgumentNullException("value");
                // When the new filters change package data, both caches are cleared, since the
                // results depend on that data; when they change only results, only the results
                // cache is cleared.
                FilterManager oldMgr = this.filters;
                this.filters = value;
                // The new manager is attached before the comparison, and the factory is rebuilt
                // afterwards, so sources created later use the new filters.
                this.filters.Engine = this;
                // There is no old manager during construction, so no cache is cleared then;
                // CreateComparisonFactory would otherwise run before the engine is ready.
                if (null != oldMgr)
                {
                    if (this.filters.AffectsPackageData(oldMgr))
                    {
                        ClearQuickPackageDataCache();
                        ClearQuickResultsCache();
                    }
                    else
                    {
                        if (this.filters.AffectsResults(oldMgr))
                        {
                            ClearQuickResultsCache();
                        }
                    }
                }

                UpdateObjectFactory();
            }
        }


        /// <summary>
		/// Gets a <see cref="Messages"/> collection containing messages generated when the DTS library fixed erroneous or incorrect settings to ensure consistency.
		/// </summary>
		public Messages Messages
		{
			get
			{
				return messages;
			}
		}
		#endregion

        #region Package Sources

        public IPackageSource PackageSource1
        {
            get
            {
                this.CheckReady();
                return source1;
            }
            set
            {
                this.CheckReady();
                source1 = value;
            }
        }

        public IPackageSource PackageSource2
        {
            get
            {
                this.CheckReady();
                return source2;
            }
            set
            {
                this.CheckReady();
                source2 = value;
            }
        }
        #endregion

        #region Session

        internal EngineSession GetSession()
        {
            EngineSession ret;

            lock (objectLock)
            {
                ret = this.session;
            }

            return ret;
        }

        internal void SetSession(EngineSession value)
        {
            lock (objectLock)
            {
                this.CheckObjectDisposed();
                this.session = value;
            }
        }

        #endregion

        #region Comparisons

        /// <summary>
        /// Creates a <see cref="ComparisonFactory"/> that can be used to compare pairs of packages.
        /// A factory will create comparison results given a pair of packages, that can be used to obtain a specific comparison between 
        /// those two packages. Each comparison result contains a report of the differences between the objects.
        /// </summary>
        /// <returns>ComparisonFactory</returns>
        public ComparisonFactory CreateComparisonFactory()
        {
            this.CheckReady();
            // Made once and reused; it is registered for disposal with the engine.
            if (null == comparisonFactory)
            {
                this.comparisonFactory = new ComparisonFactory(this);
                disposables.Add(this.comparisonFactory);
            }
            return this.comparisonFactory;
        }

        #endregion

        /// <summary>
        /// Creates a new SQL Server 2000 source.
        /// </summary>
        /// <returns>SqlServer2000Data</returns>
        public IServer CreateSqlServer2000Source()
        {
            this.CheckReady();
            // Every source is added to disposables, so it lives until the engine is disposed even
            // after the caller stops using it.
            Sql2000Server sqlSrc = new Sql2000Server(this.factory, this.dataSource, this.Messages, this.filters, this.Options.UseLocalDataCache, this.Options.UseCompressedCache);
            disposables.Add(sqlSrc);
			return sqlSrc;
        }

        /// <summary>
        /// Unsupported in this edition.
        /// </summary>
        /// <returns>SqlServer2000Data</returns>
        public IServer CreateSqlServer2005Source()
        {
            this.CheckReady();
			throw new NotSupportedException(resources.GetString("ERR_SQLSERVER2005UNSUPPORTEDSIMPLE"));
        }


        /// <summary>
        /// Creates a new SQL Server source, based on the given connection properties.
        /// Only SQL Server 2000 is supported; other server versions raise a <see cref="NotSupportedException"/>.
        /// </summary>
        /// <returns>SqlServer2000Data optimized for the underlying server version in <see cref="ConnectionProperties"/>.</returns>
        public IServer CreateSqlServerSource(ConnectionProperties conn)
        {
            this.CheckReady();
            // Contacts the server only when the version is still Unknown; a version set earlier,
            // including one loaded from XML, is trusted as is.
            if (SqlServerVersion.Unknown == conn.ServerVersion)
                conn.RetrieveServerDetails();
            switch(conn.ServerVersion)
            {
                case SqlServerVersion.Sql70:
                    throw new NotSupportedException(String.Format(resources.GetString("ERR_SQLSERVER7UNSUPPORTED"),conn.Server));
                case SqlServerVersion.Sql2000:
                    IServer serverSource = CreateSqlServer2000Source();
                    serverSource.ConnectionProperties = conn;
                    return serverSource;
                case SqlServerVersion.Sql2005:
					throw new NotSupportedException(String.Format(resources.GetString("ERR_SQLSERVER2005UNSUPPORTED"),conn.Server));
				default:
					throw new NotSupportedException(String.Format(resources.GetString("ERR_UNSUPPORTEDSERVERVERSION"),conn.Server,conn.ServerVersion));
            }
        }

        /// <summary>
        /// Creates a new Sql2000 Snapshot, from a snapshot file.
        /// </summary>
        /// <param name="filename">The filename of the snapshot file.</param>
        /// <returns></returns>
        public Sql2000Snapshot CreateSqlServer2000Snapshot(string filename)
        {
            this.CheckReady();
            Sql2000Snapshot snapshot = new Sql2000Snapshot(filename, this.factory, this.dataSource, this.Messages, this.filters, this.Options.UseLocalDataCache, this.Options.UseCompressedCache);
            disposables.Add(snapshot);
            return snapshot;
        }
    
        /// <summary>
        /// Creates a new Sql2000 Structured Storage File source.
        /// </summary>
        /// <returns>Sql2000 Structured Storage File.</returns>
        public IStructuredStorageFileSource CreateSqlServer2000StructuredStorageFileSource()
        {
            this.CheckReady();
            Sql2000PackageSource arch = new Sql2000PackageSource(this.factory, this.dataSource, this.Messages, this.filters, this.Options.UseLocalDataCache, this.Options.UseCompressedCache);
            disposables.Add(arch);
            return arch;
        }

        #region DTS Engine Caches.
        /// <summary>
        /// Clears the quick results cache. This means any future comparisons which may rely on cached results
        /// will read details from the server as if they had not previously been read.
        /// </summary>
        public void ClearQuickResultsCache()
        {
            this.CheckReady();
            // Creates the comparison factory if none exists yet, just so its context can be
            // cleared.
            this.CreateComparisonFactory().GetContext().DeleteAllCacheFiles();
        }

        /// <summary>
        /// Clears the quick package data cache. This means any future comparisons which may rely on cached package data,
        /// will read details from the server as if they had not previously been read.
        /// </summary>
        public void ClearQuickPackageDataCache()
        {
            this.CheckReady();
            ((FileCacheBase)this.dataSource).DeleteAllCacheFiles();
        }
        
        /// <summary>
        /// Clears all caches performed by the engine.
        /// </summary>
        public void ClearAllCaches()
        {
            ClearQuickResultsCache();
            ClearQuickPackageDataCache();
        }

        #endregion

        #region Disposing Implementation

        private void ObjectFactoryDisposed(object sender, EventArgs e)
        {
            this.Dispose();
        }

        private void CheckReady()
        {
            this.CheckObjectDisposed();
            this._4();
        }

        private void CheckObjectDisposed()
        {
            // Disposed objects throw ObjectDisposedException from every guarded member, Dispose
            // excepted.
            if (this._1())
            {
                throw new ObjectDisposedException(this.GetType().ToString());
            }
        }

        private void Dispose(bool disposing)
        {
            System.AppDomain d;

            lock (this.objectLock)
            {
                // Inside the lock, a second Dispose or the unload or exit event after Dispose
                // returns at once.
                if (this._1())
                {
                    return;
                }

                try
                {
                    if (!disposing)
                    {
                        return;
                    }

                    // Unsubscribing first stops the unload and exit handlers from calling Dispose
                    // again.
                    d = AppDomain.CurrentDomain;
                    d.DomainUnload -= this.objectFactoryDisposedHandler;
                    d.ProcessExit -= this.objectFactoryDisposedHandler;

                    // Nested finally blocks make every step run even if an earlier one throws:
                    // settings are saved, registered disposables and both sources are disposed,
                    // then global state is cleaned up.
                    try
                    {
                        try
                        {
                            try
                            {
                                if (this.options != null)
                                {
                                    this.options.SaveSettings();
                                }
                            }
                            finally
                            {
                                try
                                {
                                    foreach (IDisposable disposable in this.disposables)
                                    {
                                        disposable.Dispose();
                                    }
                                }
                                finally
                                {
                                    if (this.source1 != null)
                                    {
                                        this.source1.Dispose();
                                    }
                                }
                            }
                        }
                        finally
                        {
                            if (this.source2 != null)
                            {
                                this.source2.Dispose();
                            }
                        }
                    }
                    finally
                    {
                        GlobalState.GetInstance().Clear();
                    }
                }
                finally
                {
                    // Runs even on the early return when disposing is false, so the engine is
                    // marked as disposed in every case.
                    this._1(-1);
                }
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
        }

        #endregion
        #region Resource Fields

        static readonly ResourceManager resources = new ResourceManager(typeof (DtsEngine));

        #endregion
    }
}
