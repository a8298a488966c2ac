using System;
using System.ComponentModel;
using System.Resources;
using System.Runtime.InteropServices;
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Interop.Dts2000;
using ZalriLio.DtsCompare.ObjectModel;

namespace ZalriLio.DtsCompare.Engine.Sql2000
{
	/// <summary>
	/// A header-only class to manage loading of packages from structured storage files into the various object
	/// models.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class Sql2000StructuredStorageFileLoader
	{

		private static readonly System.Resources.ResourceManager      ms_ResourceManager = new System.Resources.ResourceManager(typeof(Sql2000StructuredStorageFileLoader));

		/// <summary>
		/// Load the <see cref="Package"/> for <paramref name="packageVersion"/> from its structured storage file,
		/// passing any load errors to <see cref="PackageErrorTranslator"/>.
		/// </summary>
		internal Package LoadPackage(Sql2000PackageSource source, IPackageVersion packageVersion)
		{
			// We only need one package to load it's all about finding the first...
			StructuredStorageFile file = source.FindStorageFile(packageVersion.PackageInfo);
			if((StructuredStorageFile) null == file)
			{
				throw new NoSuchPackageException
                    (string.Format(ms_ResourceManager.GetString("ERR_NOSUCHPACKAGE"), packageVersion.Name, packageVersion.VersionId), packageVersion);
			}

			Package package = null;
			try
			{
				object nopassword = null;
				package = new PackageClass();
				package.LoadFromStorageFile(file.Filename, packageVersion.Password,
					packageVersion.PackageId.ToString("B"), packageVersion.VersionId.ToString("B"),
					packageVersion.Name, ref nopassword);

				return package;
			}
			catch(COMException e)
			{
				// COM load errors are translated into typed exceptions. The translator is expected
				// to throw, so this return is not reached in normal flow.
				return PackageErrorTranslator.ThrowForLoadError(packageVersion, e, ms_ResourceManager) as Package;
			}
		}

		/// <summary>
		/// Load the first <see cref="Package"/> in the structured storage file <paramref name="filename"/>,
		/// passing any load errors to <see cref="PackageErrorTranslator"/>.
		/// </summary>
		internal Package LoadPackageFromFile(string filename, string packageName, Guid packageId, Guid versionId, string password)
		{
			Package package = null;
			try
			{
				object nopassword = null;
				package = new PackageClass();
				package.LoadFromStorageFile(filename, password, packageId.ToString("B"),
					Guid.Empty==versionId?null:versionId.ToString("B"), packageName, ref nopassword);
			
				return package;
			}
			catch(COMException e)
			{
				return PackageErrorTranslator.ThrowForLoadError(
					packageName, packageId, versionId, e, ms_ResourceManager) as Package;
			}
		}

		/// <summary>
		/// Load (for filtering operations) the package of a package source.
		/// </summary>
		/// <param name="source">Package source to extract package from.</param>
		/// <param name="packageVersion"></param>
		/// <returns></returns>
		internal IWrapperObject CreateWrapper(Sql2000PackageSource source, IPackageVersion packageVersion)
		{
			// Create an objectfactory, but give it a filter data object (so no real filters are sspplied)
			ZalriLio.DtsCompare.Comparison.Filter.FilterManager filter = new ZalriLio.DtsCompare.Comparison.Filter.FilterManager((DtsEngine)null);
			IObjectFactory factory = ObjectFactories.GetObjectFactory(null, filter);

			Package package = null;
			try
			{
				package = LoadPackage(source, packageVersion);
				IWrapperObject item = factory.CreateObject(package) as IWrapperObject;
				WrapperInitializer.SetFilterData(item as PropertyBagWrapper);
				return item;
			}
			finally
			{
				// COM+ is weird- no idea why the GC.Collect and ReleaseComObject calls are necessary, but this crashes
				// without them when there are concurrent agents (e.g. in a multi-threaded app). Please change or remove
				// if you know what's going on!
				if(package != null)
				{
					GC.Collect();
					try
					{
						while (Marshal.IsComObject(package) && Marshal.ReleaseComObject(package) > 0);
					}
					catch(COMException)
					{}
				}
			}
		}

		/// <summary>
		/// Load the first <see cref="Package"/> in the file <paramref name="filename"/> and construct
		/// the object model <see cref="PropertyBagWrapper"/> for it.
		/// </summary>
		public IWrapperObject LoadPackageToWrapper(string filename, string packageName, Guid packageId, Guid versionId, string password)
		{
			// Create an objectfactory, but give it a filter data object (so no real filters are sspplied)
			ZalriLio.DtsCompare.Comparison.Filter.FilterManager filter = new ZalriLio.DtsCompare.Comparison.Filter.FilterManager((DtsEngine)null);
			IObjectFactory factory = ObjectFactories.GetObjectFactory(null, filter);

			Package package = null;
			try
			{
				package = LoadPackageFromFile(filename, packageName, packageId, versionId, password);
				IWrapperObject item = factory.CreateObject(package) as IWrapperObject;
				WrapperInitializer.SetFilterData(item as PropertyBagWrapper);
				return item;
			}
			finally
			{
				// COM+ is weird- no idea why the GC.Collect and ReleaseComObject calls are necessary, but this crashes
				// without them when there are concurrent agents (e.g. in a multi-threaded app). Please change or remove
				// if you know what's going on!
				if(package != null)
				{
					GC.Collect();
					try
					{
						while (Marshal.IsComObject(package) && Marshal.ReleaseComObject(package) > 0);
					}
					catch(COMException)
					{}
				}
			}
		}
	}
}
