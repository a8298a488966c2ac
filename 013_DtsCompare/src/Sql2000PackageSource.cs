/*
 * Supplies DTS 2000 packages kept in structured storage files. LoadPackageInformation must run
 * before any lookup: it registers the package versions found in the configured files and records
 * which file holds each one, so that FindStorageFile and FullLoad can locate them. FullLoad
 * answers from the local loaded-package cache first, then from the shared quick-package cache, and
 * only otherwise loads the package from its file, storing the result in both caches. All access to
 * the local cache is serialised on one lock object.
 */
using System;
using System.Collections;

using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Engine.Sql2000;
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Interop.Dts2000;
using ZalriLio.DtsCompare.ObjectModel;
using System.Resources;

internal class Sql2000PackageSource: AbstractPackageSource, IPackageLoadSource, ZalriLio.DtsCompare.Engine.Sql2000.IStructuredStorageFileSource {
	private ZalriLio.DtsCompare.Comparison.Filter.FilterManager filters;
	private ZalriLio.DtsCompare.Engine.Sql2000.StructuredStorageFiles storageFiles;

	// keys are IPackageInfos
	// values are StructuredStorageFiles
	private IDictionary packageFiles;

	private IDictionary loadedPackageCache;
	private object syncRoot;

    private static readonly ResourceManager resources = new ResourceManager(typeof (Sql2000PackageSource));

	internal  Sql2000PackageSource(ZalriLio.DtsCompare.ObjectModel.IObjectFactory objectFactory, CacheManager quickPackages, ZalriLio.DtsCompare.Engine.IMessageHandler messageHandler, ZalriLio.DtsCompare.Comparison.Filter.FilterManager filters, bool useLocalDataCache, bool useCompressedCache): base(objectFactory, quickPackages, messageHandler, useLocalDataCache, useCompressedCache) {
		this.filters = filters;
		this.storageFiles = new ZalriLio.DtsCompare.Engine.Sql2000.StructuredStorageFiles();
        // Both caches are built with a limit of 30; the disk-backed one is used when local data
        // caching is on, and compression follows UseCompressedCache.
        loadedPackageCache = (!UseLocalDataCache) ? (IDictionary) new InMemoryCache(30) : new DiskBackedCache(new StreamCache(30, true, UseCompressedCache));
        // The cache's own SyncRoot is preferred so that other code locking the collection shares
        // this lock, with a private object as fallback.
        syncRoot = ((ICollection)loadedPackageCache).SyncRoot;
        if(syncRoot == null) {
            syncRoot = new object();
        }
	}
	public ZalriLio.DtsCompare.Engine.Sql2000.StructuredStorageFiles StorageFiles {
		get {
			return storageFiles;
		}
		set {
			storageFiles = value;
		}
	}
	public override void LoadPackageInformation() {
		// The map is rebuilt on every call and sized so the files fit under the 0.75 load factor,
		// e.g. 3 files give capacity 4*3/3 = 4 (integer division).
		packageFiles = new Hashtable(4 * storageFiles.Count / 3, 0.75f);
		foreach(ZalriLio.DtsCompare.Engine.Sql2000.StructuredStorageFile structuredStorageFile in storageFiles)
			foreach(ZalriLio.DtsCompare.Engine.IPackageInfo packageInfo in structuredStorageFile.PackageInfos)
			    try {
                    // AddVersion runs before the mapping, so a version it rejects never gets a
                    // file recorded.
                    packageCollection.AddVersion(new Sql2000PackageVersion(packageInfo, this, this));
                    packageFiles[packageInfo] = structuredStorageFile;
			    } catch (ArgumentException ex) {
                    // Without a message handler the rejection propagates and stops loading; with
                    // one it becomes a warning and the loop goes on.
                    if (GetMessageHandler() == null)
                        throw;
                    GetMessageHandler().AddMessage(new Message(MessageCategory.StructuredStorageFileLoading, MessageSeverity.Warning, string.Format(resources.GetString("ERR_DUPLICATE"), packageInfo.Name, packageInfo.VersionID, structuredStorageFile.Filename), null, ex));
                }
	}
	protected override void Dispose(bool disposing) {
		// Repeated calls do nothing, and the cache is disposed only on an explicit dispose, not
		// from a finaliser.
		if(m_Disposed) {
			return;
		}
		try {
			if(disposing && loadedPackageCache is IDisposable) {
				((IDisposable)loadedPackageCache).Dispose();
			}
		}finally {
			base.Dispose(disposing);
		}
	}
	public bool IsLoaded(ZalriLio.DtsCompare.Engine.IPackageVersion packageVersion) {
        bool isLoaded;
        lock (syncRoot)
        {
            isLoaded = loadedPackageCache.Contains(packageVersion);
	    }
        return isLoaded;
	}
	/// <summary>
	/// Answers by really loading the package: true if it loads, false only on a wrong password, and
	/// any other failure propagates.
	/// </summary>
	public bool IsPasswordCorrect(ZalriLio.DtsCompare.Engine.IPackageVersion packageVersion) {
		Package package = null;
		try {
			ZalriLio.DtsCompare.Engine.Sql2000.Sql2000StructuredStorageFileLoader sql2000StructuredStorageFileLoader = new ZalriLio.DtsCompare.Engine.Sql2000.Sql2000StructuredStorageFileLoader();
			package = sql2000StructuredStorageFileLoader.LoadPackage(this, packageVersion);
			return true;
		} catch(ZalriLio.DtsCompare.Engine.IncorrectPackagePasswordException) {
			return false;
		} finally {
			// The trial package is uninitialised and its COM reference released whatever the
			// outcome.
			if(package != null) {
				package.UnInitialize();
				if (System.Runtime.InteropServices.Marshal.IsComObject(package)) System.Runtime.InteropServices.Marshal.ReleaseComObject(package);
			}
		}
	}
	public IWrapperObject QuickLoad(ZalriLio.DtsCompare.Engine.IPackageVersion packageVersion, bool forceReload) {
		return FullLoad(packageVersion, forceReload);
	}
	internal ZalriLio.DtsCompare.Engine.Sql2000.StructuredStorageFile FindStorageFile(ZalriLio.DtsCompare.Engine.IPackageInfo packageInfo) {
		// Gives null for a package not registered by LoadPackageInformation.
		return packageFiles[packageInfo] as ZalriLio.DtsCompare.Engine.Sql2000.StructuredStorageFile;
	}
	/// <summary>
	/// Loads the specified package version.
	/// </summary>
	/// <param name="packageVersion">The package version to load.</param>
	/// <param name="forceReload">Whether to reload a package that is already loaded.</param>
	/// <returns>The requested package.</returns>
	public IWrapperObject FullLoad(ZalriLio.DtsCompare.Engine.IPackageVersion packageVersion, bool forceReload) {
        IWrapperObject package;
        // IsLoaded takes the same lock again, which Monitor allows on the same thread.
        lock(syncRoot) {
	        bool isLoaded = IsLoaded(packageVersion);
            if(!forceReload && isLoaded)
                return loadedPackageCache[packageVersion] as IWrapperObject;
                
            package = quickPackages.Get(packageVersion);
	        // A package found in the quick-package cache is returned as is, even on forced reload,
	        // without updating the local cache.
	        if(package == null) {
	            // A stale entry is dropped before reloading, so a failed load leaves no outdated
	            // package behind.
	            if(isLoaded)
	                loadedPackageCache.Remove(packageVersion);

	            ZalriLio.DtsCompare.Engine.Sql2000.StructuredStorageFile structuredStorageFile = FindStorageFile(packageVersion.PackageInfo);
		        if(null == structuredStorageFile)
			        throw new NoSuchPackageException(string.Format(resources.GetString("ERR_NOSUCHPACKAGE"), packageVersion.Name, packageVersion.VersionId), packageVersion);

                using(PackageLoaderProcess sqlServer = new PackageLoaderProcess(filters, GetMessageHandler(), packageVersion, structuredStorageFile.Filename, true)) {
                    package = sqlServer.Load();
                }

                quickPackages.Set(packageVersion, package);
                loadedPackageCache[packageVersion] = package;
	        }
        }
        return package;
	}
}
