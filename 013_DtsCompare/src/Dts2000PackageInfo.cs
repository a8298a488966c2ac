using System;
using System.Globalization;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// The information about a package that is held in a SQL Server 2000 DTS package store.
/// </summary>
[Serializable]
internal class Dts2000PackageInfo : PackageInfoBase
{
	/// <summary>
	/// Initialise a new instance of the <see cref="Dts2000PackageInfo"/> class.
	/// </summary>
	/// <param name="culture">The culture of the package information.</param>
	/// <param name="info">The DTS package information to copy.</param>
	/// <param name="storageLocation">Where the package is stored.</param>
	internal Dts2000PackageInfo(CultureInfo culture, ZalriLio.DtsCompare.Interop.Dts2000.PackageInfo info, object storageLocation)
	{
		SetCreationDate(info.CreationDate);
		SetDescription(info.Description);
		SetIsOwner(info.IsOwner);
		SetName(info.Name);
		// SetOwner is always called, so HasOwner is true for these packages even when the owner
		// text is empty.
		SetOwner(info.Owner);
		// A size of zero reported by DTS leaves the size unknown.
		SetPackageDataSize(info.PackageDataSize);
		// The ids arrive as text. A malformed id throws FormatException and no info object is
		// returned.
		SetPackageIdText(info.PackageID);
		SetPackageType(PackageTypeConverter.Convert(info.PackageType));
		SetPackageArchitecture(PackageArchitecture.Dts2000);
		SetServerVersion(SqlServerVersion.Sql2000);
		SetVersionIdText(info.VersionID);
		SetStorageLocation(storageLocation);
		SetCulture(culture);
	}
}
