/*
 * Provides the base for package sources. It stores an object factory, a cache manager, a message
 * handler and two cache flags passed in at construction, plus a PackageCollection that it creates
 * empty. Every lookup by name, id or storage location is delegated to that collection. The deploy
 * checks form a chain: a package goes to its LatestVersion, then to that version's
 * PackageInfo.PackageArchitecture, where the base answer is false. Dispose calls Dispose(bool)
 * once and then sets m_Disposed, which CheckNotDisposed reads.
 */
namespace ZalriLio.DtsCompare.Engine
{
    using System;
    using System.Globalization;

	/// <summary>
	/// This is the general implementation of an <see cref="IPackageSource"/>.
	/// </summary>
    public abstract class AbstractPackageSource : IPackageSource, IDisposable
    {
        protected ZalriLio.DtsCompare.ObjectModel.IObjectFactory m_ObjectFactory;

        internal CacheManager quickPackages;

        private IMessageHandler messageHandler;

        internal PackageCollection packageCollection;

        private bool useLocalDataCache;

        private bool useCompressedCache;

        protected bool m_Disposed;

        /// <summary>
        /// Reads the information about the packages held by this source.
        /// </summary>
        public abstract void LoadPackageInformation();

        /// <summary>
        /// Because this constructor is internal, only types in this assembly can derive from the
        /// class.
        /// </summary>
        internal AbstractPackageSource(ZalriLio.DtsCompare.ObjectModel.IObjectFactory objectFactory, CacheManager quickPackages, IMessageHandler messageHandler, bool useLocalDataCache, bool useCompressedCache)
        {
            m_ObjectFactory = objectFactory;
            this.quickPackages = quickPackages;
            this.messageHandler = messageHandler;
            this.useLocalDataCache = useLocalDataCache;
            this.useCompressedCache = useCompressedCache;
            // The collection starts empty, so the indexers and Packages report nothing until it is
            // filled.
            packageCollection = new PackageCollection();
        }

        internal IMessageHandler GetMessageHandler()
        {
            return messageHandler;
        }

        protected bool UseLocalDataCache
        {
            get { return useLocalDataCache; }
        }

        protected bool UseCompressedCache
        {
            get { return useCompressedCache; }
        }

        public virtual CultureInfo Culture
        {
            // CurrentCulture is read on every call rather than captured when the object is built.
            get { return CultureInfo.CurrentCulture; }
        }

        public IPackages Packages
        {
            get { return packageCollection; }
        }

        public IPackages GetPackagesStoredIn(object storageLocation)
        {
            return packageCollection.GetPackagesStoredIn(storageLocation);
        }

        public virtual bool CanDeployFrom
        {
            get { return true; }
        }

        /// <summary>
        /// The base class refuses every architecture; overriding only this overload changes the
        /// answer for packages and package versions too.
        /// </summary>
        public virtual bool CanDeployTo(PackageArchitecture packageArchitecture)
        {
            return false;
        }

        public virtual bool CanDeployTo(IPackage package)
        {
            return CanDeployTo(package.LatestVersion);
        }

        public virtual bool CanDeployTo(IPackageVersion packageVersion)
        {
            return CanDeployTo(packageVersion.PackageInfo.PackageArchitecture);
        }

        public IPackage this[string packageName]
        {
            get { return packageCollection[packageName]; }
        }

        public IPackage this[Guid packageId]
        {
            get { return packageCollection[packageId]; }
        }

        public IPackageVersion this[string packageName, Guid versionId]
        {
            get { return packageCollection[packageName, versionId]; }
        }

        public IPackageVersion this[Guid packageId, Guid versionId]
        {
            get { return packageCollection[packageId, versionId]; }
        }

        /// <summary>
        /// Throws an <see cref="ObjectDisposedException"/> if this source has been disposed.
        /// </summary>
        protected void CheckNotDisposed()
        {
            if (m_Disposed)
            {
                throw new ObjectDisposedException(GetType().ToString());
            }
        }

        protected virtual void Dispose(bool disposing)
        {
        }

        public void Dispose()
        {
            // The early return makes a second Dispose call do nothing.
            if (m_Disposed)
            {
                return;
            }
            try
            {
                Dispose(true);
            }
            finally
            {
                // Setting the flag in finally marks the source as disposed even if Dispose(bool)
                // throws, so that method never runs twice.
                m_Disposed = true;
            }
        }
    }
}
