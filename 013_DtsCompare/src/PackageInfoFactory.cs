using System;
using System.Globalization;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// Creates the <see cref="IPackageInfo"/> that matches a DTS package information object.
/// </summary>
internal class PackageInfoFactory
{
	private PackageInfoFactory()
	{
	}

	/// <summary>
	/// Creates the <see cref="IPackageInfo"/> for a DTS package information object.
	/// </summary>
	/// <param name="culture">The culture of the package information.</param>
	/// <param name="infoWrapper">The DTS package information object.</param>
	/// <param name="storageLocation">Where the package is stored.</param>
	/// <returns>The package information.</returns>
	internal static IPackageInfo CreatePackageInfo(CultureInfo culture, ZalriLio.DtsCompare.Interop.Dts2000.IDTSStdObject infoWrapper, object storageLocation)
	{
		// Saved package info is tested first. Any other object type is rejected with
		// ArgumentOutOfRangeException.
		if (infoWrapper == null)
		{
			throw new ArgumentNullException("infoWrapper", resources.GetString("ERR_NULLSOURCEOBJECT"));
		}

		if (infoWrapper is ZalriLio.DtsCompare.Interop.Dts2000.SavedPackageInfo)
		{
			// The storage location is not passed here, so this kind of info gets it some other way
			// or has none.
			return new Dts2000PackageInfo2(culture, infoWrapper as ZalriLio.DtsCompare.Interop.Dts2000.SavedPackageInfo);
		}

		if (infoWrapper is ZalriLio.DtsCompare.Interop.Dts2000.PackageInfo)
		{
			return new Dts2000PackageInfo(culture, infoWrapper as ZalriLio.DtsCompare.Interop.Dts2000.PackageInfo, storageLocation);
		}

		throw new ArgumentOutOfRangeException("infoWrapper", infoWrapper, string.Format(resources.GetString("ERR_INVALIDSOURCEOBJECT"), infoWrapper.GetType()));
	}

	private static readonly System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(PackageInfoFactory));
}
