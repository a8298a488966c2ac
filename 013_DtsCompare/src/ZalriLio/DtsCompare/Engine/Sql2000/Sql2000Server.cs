/*
 * Represents a SQL Server 2000 DTS server. It lists package versions from SQL Server local storage
 * and/or the Meta Data Services repository into the inherited package collection, and loads single
 * versions into wrapper objects on request. Loaded wrappers are kept in a per-server lookup,
 * disk-backed or in memory depending on the local-cache setting, and guarded by one lock. They are
 * also shared through the CacheManager passed in as quickPackages. COM objects created here are
 * released in finally blocks, and COM failures become ServerException or RepositoryException.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.InteropServices;

using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Interop.Dts2000;
using ZalriLio.DtsCompare.ObjectModel;

namespace ZalriLio.DtsCompare.Engine.Sql2000
{
	/// <summary>
	/// An implementation of IServer for Sql2000.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class Sql2000Server : AbstractServer, IPackageLoadSource
	{
		/// <summary>
		/// Lock for every access to mPackageLookup; it is the cache's SyncRoot when the cache
		/// offers one, otherwise a private object.
		/// </summary>
		private object mLockObject;
		/// <summary>
		/// Maps an IPackageVersion to its loaded IWrapperObject; entries are changed only inside
		/// FullLoad, under mLockObject.
		/// </summary>
		private IDictionary mPackageLookup;
		/// <summary>
		/// Handed to each PackageLoaderProcess so full loads apply the caller's filters.
		/// </summary>
		private FilterManager filterManager;
		/// <summary>
		/// Both source switches start enabled; the public LoadPackageInformation requires at least
		/// one of them to be true.
		/// </summary>
		private bool loadSqlServerLocalPackages = true;
		private bool loadMetaDataServicesPackages = true;

		/// <summary>
		/// Constructor.
		/// </summary>
		internal Sql2000Server(IObjectFactory dtsObjectFactory, CacheManager quickPackages, IMessageHandler messageHandler, FilterManager filters, bool useLocalDataCache, bool useCompressedCache)
			: base(dtsObjectFactory, quickPackages, messageHandler, useLocalDataCache, useCompressedCache) 
		{
			// Both cache variants are built with 30 as their size argument; the disk-backed
			// variant wraps a StreamCache that follows the compression setting.
			this.mPackageLookup = this.UseLocalDataCache
				? (IDictionary)new DiskBackedCache( new StreamCache(30, true, this.UseCompressedCache) )
				: new InMemoryCache(30);
		
			this.mLockObject = this.mPackageLookup.SyncRoot;

			// SyncRoot may be null, so a fallback object keeps the lock statements from throwing
			// on a null lock target.
			if(this.mLockObject == null)
			{
				this.mLockObject = new object();
			}

			this.filterManager = filters;
		}

		public bool LoadSqlServerLocalPackages
		{
			get
			{
				return this.loadSqlServerLocalPackages;
			}
			set
			{
				this.loadSqlServerLocalPackages = value;
			}
		}

		public bool LoadMetaDataServicesPackages
		{
			get
			{
				return this.loadMetaDataServicesPackages;
			}
			set
			{
				this.loadMetaDataServicesPackages = value;
			}
		}

		#region Private package loading methods


		private static readonly System.Resources.ResourceManager s_ResMgr = new System.Resources.ResourceManager(typeof(Sql2000Server));

		/// <summary>
		/// Loads the package information from a given <see cref="Sql2000PackageStorageLocation">location</see>.
		/// </summary>
		private void LoadPackageInformation(Sql2000PackageStorageLocation locationIdentifier)
		{
			// Read once so that every branch and every error message uses the same connection
			// settings.
			ConnectionProperties connPropsLocal = ConnectionProperties; // shorthand

    		ApplicationClass dtsObject = null;
			
			try
			{
				dtsObject = new ApplicationClass();

				PackageInfos infos;

				switch(locationIdentifier)
				{
					case Sql2000PackageStorageLocation.SqlServer:
						// Under integrated security, username and password are passed as null and
						// the trusted-connection flag is set; otherwise the stored credentials are
						// sent with no flags.
						PackageSQLServer sPackage = dtsObject.GetPackageSQLServer(
							connPropsLocal.Server,
							(connPropsLocal.UseIntegratedSecurity ? null : connPropsLocal.Username),
							(connPropsLocal.UseIntegratedSecurity ? null : connPropsLocal.Password),
							(connPropsLocal.UseIntegratedSecurity ? DTSSQLServerStorageFlags.DTSSQLStgFlag_UseTrustedConnection : 0) );

						infos = sPackage.EnumPackageInfos("", false, "");
						break;
					case Sql2000PackageStorageLocation.MetaDataServicesRepository:
						// The repository is opened in the msdb database, with the same credential
						// rules as the SQL Server branch.
						PackageRepository rPackage = dtsObject.GetPackageRepository(
							connPropsLocal.Server,
							"msdb",
							(connPropsLocal.UseIntegratedSecurity ? null : connPropsLocal.Username),
							(connPropsLocal.UseIntegratedSecurity ? null : connPropsLocal.Password),
							(connPropsLocal.UseIntegratedSecurity ? DTSRepositoryStorageFlags.DTSReposFlag_UseTrustedConnection : 0) );
					
						infos = rPackage.EnumPackageInfos("", false, "");
						break;
					default:
						// Only the two known storage locations are accepted; any other enum value
						// is rejected before anything is enumerated.
						throw new ArgumentOutOfRangeException("locationIdentifier",locationIdentifier, 
							String.Format(s_ResMgr.GetString("ERR_INVALIDLOCATION"),locationIdentifier));
				}

				foreach (PackageInfo info in infos)
				{
					// Each enumerated entry becomes a Sql2000PackageVersion in the inherited
					// packageCollection, its info built for the server's culture and the source
					// location.
					packageCollection.AddVersion(new Sql2000PackageVersion(PackageInfoFactory.CreatePackageInfo(Culture, info,locationIdentifier), this,this ));
				}
			}
			catch(COMException ex)
			{
				int errorCode = ex.ErrorCode;

				// Two specific COM error codes get their own exception types and messages; every
				// other COM failure becomes a general ServerException that carries the code.
				if(unchecked((int)0x800401fb) == errorCode)
				{
					throw new ServerException(string.Format(s_ResMgr.GetString("ERR_INVALIDCLASSSTRINGDTS"),connPropsLocal.Server, errorCode), ex, this, errorCode);
				}
				else if(unchecked((int)0x80040429) == errorCode)
				{
					throw new RepositoryException(string.Format(s_ResMgr.GetString("ERR_REPOSITORY"),connPropsLocal.Server,ex.Message), ex, this, errorCode); 
				}
				else
				{
					throw new ServerException(string.Format(s_ResMgr.GetString("ERR_LOADINGDTSPACKAGES"),errorCode, connPropsLocal.Server,ex.Message), ex, this, errorCode);
				}
			}
			finally
			{
                if(dtsObject != null)
                {
                    // ReleaseComObject returns the remaining reference count, so the loop repeats
                    // until that count reaches zero and the application object is fully released.
                    try
                    {
                        while (Marshal.IsComObject(dtsObject) && Marshal.ReleaseComObject(dtsObject) > 0);
                    }
                    catch(COMException)
                    {
                        // ignore exception, since this isn't an incr ref counted adc (i.e. a generated rcw)
                    }
                }
			}
		}

		#endregion // private package loading methods

		public override CultureInfo Culture
		{
			get
			{
				ConnectionProperties local = ConnectionProperties;
				// Falls back to the base culture until connection properties have been set.
				return (local != null)
					? local.Culture
					: base.Culture;
			}
		}

		/// <summary>
		/// Loads the package information from the storage locations enabled on this server.
		/// </summary>
		public override void LoadPackageInformation()
		{
			if(!LoadSqlServerLocalPackages && !LoadMetaDataServicesPackages)
			{
				throw new InvalidOperationException(s_ResMgr.GetString("ERR_NOPACKAGESOURCE"));
			}

			
			// Collects the failures of each source so that a partial failure can be told apart
			// from a total one.
			ArrayList exceptions = new ArrayList();
			
			if (LoadSqlServerLocalPackages)
			{
				try
				{
					LoadPackageInformation(Sql2000PackageStorageLocation.SqlServer);
				}
				catch(ServerException ex)
				{
					// A failing source is logged as a warning and does not stop the other source
					// from loading; exceptions that are not ServerException propagate at once.
					this.GetMessageHandler().AddMessage( 
						new Message(MessageCategory.PackageInformationLoading,MessageSeverity.Warning,ex.Message,null,ex)
						);
					exceptions.Add(ex);
				}
			}

			if (LoadMetaDataServicesPackages)
			{
				try
				{
					LoadPackageInformation(Sql2000PackageStorageLocation.MetaDataServicesRepository);				
				}
				catch(ServerException ex)
				{
					this.GetMessageHandler().AddMessage( 
						new Message(MessageCategory.PackageInformationLoading,MessageSeverity.Warning,ex.Message,null,ex)
						);

					exceptions.Add(ex);
				}
			}
			
			// Throws only when both sources were enabled and both failed. For example, with only
			// SqlServer enabled and failing, Count is 1, so just the warning remains and the call
			// returns normally.
			if (exceptions.Count == 2)
			{
				// The combined error has no inner exception and uses the code 1; the individual
				// causes are in the warnings added above.
				throw new ServerException(
					String.Format(s_ResMgr.GetString("ERR_PANCAKELANDING"),ConnectionProperties.Server),
					null, 
					this, 
					1
					);
			}
		}

		#region Deployment members

		protected override void Dispose(bool disposing)
		{
			// Once m_Disposed is set, later calls return at once.
			if(m_Disposed)
			{
				return;
			}
			try
			{
				if( disposing )
				{
					// The lookup is disposed only on explicit disposal, and base.Dispose still
					// runs if that throws.
					IDisposable disp = this.mPackageLookup as IDisposable;

					if( null != disp )
					{
						disp.Dispose();
					}
				}
			}
			finally
			{
				base.Dispose( disposing );
			}
		}

		public bool IsLoaded(IPackageVersion packageVersion)
		{
			bool val;

			// Takes the same lock as FullLoad; Monitor locks are re-entrant, so FullLoad can call
			// this while it holds the lock.
			lock (this.mLockObject)
			{
				val = this.mPackageLookup.Contains(packageVersion);
			}

			return val;
		}


		public bool IsPasswordCorrect(IPackageVersion packageVersion)
		{
			Package dtsPackage = null;

			try
			{
				// Loads the version with its current Password: success means the password was
				// accepted, and failures other than IncorrectPackagePasswordException propagate.
				// The load may also record the version's encryption status.
				Sql2000ServerLoader loader = new Sql2000ServerLoader();
				dtsPackage = loader.LoadPackageByVersion(this.ConnectionProperties,packageVersion);

				return true;
			}
			catch(IncorrectPackagePasswordException)
			{
				return false;
			}
			finally
			{
				if(dtsPackage != null)
				{
					// Only the success of the load matters, so the package is uninitialized and
					// released straight away.
					dtsPackage.UnInitialize();
					if (Marshal.IsComObject(dtsPackage)) Marshal.ReleaseComObject(dtsPackage);
				}
			}
		}


		/// <summary>
		/// Behaves exactly like FullLoad with the same arguments.
		/// </summary>
		public IWrapperObject QuickLoad(IPackageVersion packageVersion, bool forceReload)
		{
			// no advantage to doing quick load of sql 2000 packages
			return this.FullLoad(packageVersion,forceReload);
		}
			

		public IWrapperObject FullLoad(IPackageVersion packageVersion, bool forceReload)
		{
			IWrapperObject wrapper;

			lock (this.mLockObject)
			{
				// Everything from the lookup check to the final store runs under one lock, so
				// concurrent calls for the same version cannot both load it.
				bool loaded = this.IsLoaded(packageVersion);

				if((!forceReload) && loaded)
				{
					wrapper = this.mPackageLookup[packageVersion] as IWrapperObject;
				}
				else
				{
					// A forced reload first drops the old entry, but the shared quickPackages
					// cache is still consulted, so its copy is reused when present.
					if (loaded)
						this.mPackageLookup.Remove(packageVersion);

					wrapper = this.quickPackages.Get(packageVersion);
					if (wrapper == null)
					{
						// Only when neither cache holds the version is the package loaded through
						// PackageLoaderProcess, which is disposed right after; the result is then
						// stored in both caches.
						using (PackageLoaderProcess schemaLoader = new PackageLoaderProcess(this.filterManager, this.GetMessageHandler(),packageVersion,this.ConnectionProperties ))
						{
							wrapper = schemaLoader.Load();
						}
						this.quickPackages.Set(packageVersion, wrapper);
					}
					this.mPackageLookup[packageVersion] = wrapper;
				}
			}

			return wrapper;
		}

		#endregion //Deployment members

		public override bool CanDeployTo(PackageArchitecture packageArchitecture)
		{
			// Only the DTS 2000 architecture is accepted as a deployment target.
			return PackageArchitecture.Dts2000 == packageArchitecture;
		}

	}
}
