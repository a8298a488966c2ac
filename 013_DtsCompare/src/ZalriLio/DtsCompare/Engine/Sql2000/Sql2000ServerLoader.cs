/*
 * Loads SQL Server 2000 DTS packages through the DTS COM Package object, from SQL Server storage
 * or from the Meta Data Services repository in msdb, and turns them into IWrapperObject trees. Two
 * loaders take the package identity either as an explicit name, package id, version id and
 * password, or as an IPackageVersion; the by-version loader also records encryption status. The
 * wrapper methods call a loader, convert the Package through an object factory, and release the
 * COM package afterwards. Connection-failure COM errors become SqlServerConnectException, and
 * other COM errors go to PackageErrorTranslator.
 */
using System;
using System.ComponentModel;
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Interop.Dts2000;
using ZalriLio.DtsCompare.ObjectModel;

namespace ZalriLio.DtsCompare.Engine.Sql2000
{
	[EditorBrowsable(EditorBrowsableState.Advanced)]
	public class Sql2000ServerLoader
	{
		/// <summary>
		/// Loads one package version by explicit identity; the returned COM Package is left for the
		/// caller to release, as LoadPackageToWrapper does.
		/// </summary>
		internal Package LoadPackageFromStorage(ConnectionProperties connectionProperties, string packageName, Guid packageId, Guid versionId, string packagePassword, Sql2000PackageStorageLocation storageLocation)
		{
			Package dtsPackage = null;
    		
			try
			{
				// A by-ref argument required by both COM load calls; its value is not used
				// afterwards.
				object packageObject = null;

				dtsPackage = new PackageClass();

				switch(storageLocation)
				{
					case Sql2000PackageStorageLocation.SqlServer:
						// Credentials follow the same rules as Sql2000Server, and the ids are
						// passed in the braced "B" form, {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
						dtsPackage.LoadFromSQLServer(
							connectionProperties.Server,
							(connectionProperties.UseIntegratedSecurity ? null : connectionProperties.Username),
							(connectionProperties.UseIntegratedSecurity ? null : connectionProperties.Password),
							(connectionProperties.UseIntegratedSecurity ? DTSSQLServerStorageFlags.DTSSQLStgFlag_UseTrustedConnection : 0),
							packagePassword,
							packageId.ToString("B"),
							versionId.ToString("B"),
							packageName,
							ref packageObject
							);
						break;
					case Sql2000PackageStorageLocation.MetaDataServicesRepository:
						// The repository load takes no package-password argument, so
						// packagePassword is not used for this location.
						dtsPackage.LoadFromRepository(
							connectionProperties.Server,
							"msdb",
							(connectionProperties.UseIntegratedSecurity ? null : connectionProperties.Username),
							(connectionProperties.UseIntegratedSecurity ? null : connectionProperties.Password),
							packageId.ToString("B"),
							versionId.ToString("B"),
							packageName,
							(connectionProperties.UseIntegratedSecurity ? DTSRepositoryStorageFlags.DTSReposFlag_UseTrustedConnection : 0),
							ref packageObject);
						break;
					default:
						throw new ArgumentException(String.Format(s_ResMgr.GetString("ERR_INVALIDSTORAGELOCATION"),packageName, packageId, versionId, storageLocation));
					
				}
                
				return dtsPackage;
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				int error = ex.ErrorCode;

				// ErrorCode is an int, so under the long mask a negative HRESULT sign-extends and
				// sets bit 31; together with low 16 bits equal to 0x4005, this selects the
				// connection-failure case.
				if((error & 0x80000000L) == 0x80000000L && (error & 0xFFFF) == 0x4005)
				{
					throw new SqlServerConnectException(
						String.Format(s_ResMgr.GetString("ERR_CONNECT"),connectionProperties.Server,ex.Message), ex, packageName, packageId, versionId, error, connectionProperties
						);
				}
				else
				{
					// Other COM errors go to PackageErrorTranslator, and whatever it returns is
					// passed back cast to Package.
					return PackageErrorTranslator.ThrowForLoadError(packageName, packageId, versionId, ex, s_ResMgr) as Package;
				}
			}
		}

		/// <summary>
		/// Performs the same load driven by an IPackageVersion: the location comes from its
		/// PackageInfo.StorageLocation and the password from its Password.
		/// </summary>
		internal Package LoadPackageByVersion(ConnectionProperties connectionProperties, IPackageVersion packageVersion)
		{
			Package dtsPackage = null;

			try
			{
				object packageObject = null;

				dtsPackage = new PackageClass();

				// Null when PackageInfo is not a PackageInfoBase, in which case no encryption
				// status is recorded.
				PackageInfoBase casted = (packageVersion.PackageInfo as PackageInfoBase);

				switch ((Sql2000PackageStorageLocation)packageVersion.PackageInfo.StorageLocation)
				{
					case Sql2000PackageStorageLocation.SqlServer:
						dtsPackage.LoadFromSQLServer(
							connectionProperties.Server,
							(connectionProperties.UseIntegratedSecurity ? null : connectionProperties.Username),
							(connectionProperties.UseIntegratedSecurity ? null : connectionProperties.Password),
							(connectionProperties.UseIntegratedSecurity ? DTSSQLServerStorageFlags.DTSSQLStgFlag_UseTrustedConnection : 0),
							packageVersion.Password,
							packageVersion.PackageId.ToString("B"),
							packageVersion.VersionId.ToString("B"),
							packageVersion.Name,
							ref packageObject
							);
						// After a successful SQL Server load, a version whose status is still
						// unknown is marked encrypted exactly when a non-null password was
						// supplied; for example, a null Password marks it unencrypted.
						if (casted != null && (!casted.IsEncryptionStatusKnown))
						{
							casted.SetVersionEncrypted(!(null == packageVersion.Password));
						}
						break;
					case Sql2000PackageStorageLocation.MetaDataServicesRepository:
						dtsPackage.LoadFromRepository(
							connectionProperties.Server,
							"msdb",
							(connectionProperties.UseIntegratedSecurity ? null : connectionProperties.Username),
							(connectionProperties.UseIntegratedSecurity ? null : connectionProperties.Password),
							packageVersion.PackageId.ToString("B"),
							packageVersion.VersionId.ToString("B"),
							packageVersion.Name,
							(connectionProperties.UseIntegratedSecurity ? DTSRepositoryStorageFlags.DTSReposFlag_UseTrustedConnection : 0),
							ref packageObject);
						// Repository loads take no password, so an unknown status is recorded as
						// not encrypted.
						if (casted != null && (!casted.IsEncryptionStatusKnown))
						{
							casted.SetVersionEncrypted(false);
						}
						break;
					default:
						throw new ArgumentException(String.Format(s_ResMgr.GetString("ERR_INVALIDSTORAGELOCATION"), packageVersion.Name, packageVersion.PackageId, packageVersion.VersionId, packageVersion.PackageInfo.StorageLocation));
				}
                
				return dtsPackage;
			}
			catch(System.Runtime.InteropServices.COMException ex)
			{
				int error = ex.ErrorCode;

				if((error & 0x80000000L) == 0x80000000L && (error & 0xFFFF) == 0x4005)
				{
					throw new SqlServerConnectException(
						String.Format(s_ResMgr.GetString("ERR_CONNECT"),connectionProperties.Server,ex.Message), ex, packageVersion, error, connectionProperties
						);
				}
				else
				{
					return PackageErrorTranslator.ThrowForLoadError(packageVersion, ex, s_ResMgr) as Package;
				}
			}
		}

		internal IWrapperObject LoadPackageWrapper(ConnectionProperties connectionProperties, IPackageVersion packageVersion)
		{
			// No engine is attached to the filter manager used for this conversion, and the
			// factory is requested with null as its first argument.
			FilterManager filterManager = new FilterManager((DtsEngine)null);
			IObjectFactory factory = ObjectFactories.GetObjectFactory(null,filterManager);
			Package package = null;

			try
			{
				package = LoadPackageByVersion(connectionProperties,packageVersion);
				// The factory result is cast with as, so a non-wrapper result gives null, and
				// RemoveInteropBuiltFrom receives null when the wrapper is not a
				// PropertyBagWrapper.
				IWrapperObject val = factory.CreateObject(package) as IWrapperObject;
				WrapperInitializer.RemoveInteropBuiltFrom(val as PropertyBagWrapper);
				return val;
			}
			finally
			{
				if(package != null)
				{
					// A full garbage collection runs before the release loop, which releases the
					// package until its reference count reaches zero; COMExceptions raised while
					// releasing are ignored.
					System.GC.Collect();

					try
					{
                        while (System.Runtime.InteropServices.Marshal.IsComObject(package) && System.Runtime.InteropServices.Marshal.ReleaseComObject(package) > 0);
					}
					catch(System.Runtime.InteropServices.COMException)
					{
						// ignore exception, since this isn't an incr ref counted adc (i.e. a generated rcw)
					}
				}
			}
		}

		/// <summary>
		/// The public counterpart of LoadPackageWrapper: it takes the package identity explicitly,
		/// loads through LoadPackageFromStorage, and cleans up in the same order.
		/// </summary>
		public IWrapperObject LoadPackageToWrapper(ConnectionProperties conn, string packageName, Guid packageId, Guid versionId, string packagePassword, Sql2000PackageStorageLocation storageLocation)
		{
			FilterManager filterManager = new FilterManager((DtsEngine)null);
			IObjectFactory factory = ObjectFactories.GetObjectFactory(null,filterManager);
			Package package = null;

			try
			{
				IWrapperObject val = null;
				package = this.LoadPackageFromStorage(conn,packageName, packageId,versionId,packagePassword,storageLocation );
				val = factory.CreateObject(package) as IWrapperObject;
				WrapperInitializer.RemoveInteropBuiltFrom(val as PropertyBagWrapper);
				return val;
			}
			finally
			{
				if(package != null)
				{
					System.GC.Collect();

					try
					{
						while (System.Runtime.InteropServices.Marshal.IsComObject(package) && System.Runtime.InteropServices.Marshal.ReleaseComObject(package) > 0);
					}
					catch(System.Runtime.InteropServices.COMException)
					{
						// ignore exception, since this isn't an incr ref counted adc (i.e. a generated rcw)
					}
				}
			}

		}

		/// <summary>
		/// Supplies the message formats for this type's exceptions, looked up by resource key when
		/// an exception is thrown.
		/// </summary>
		private static readonly System.Resources.ResourceManager s_ResMgr = new System.Resources.ResourceManager(typeof(Sql2000ServerLoader));
	}
}
