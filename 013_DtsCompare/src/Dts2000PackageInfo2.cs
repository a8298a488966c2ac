using System;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Engine.Sql2000;
using ZalriLio.DtsCompare.Interop.Dts2000;

[Serializable]
internal class Dts2000PackageInfo2: PackageInfoBase {
	/// <summary>
	/// Copies the saved details one-to-one, except that a version's creation date is its save date
	/// (as a server's package versions have theirs), and fixes the architecture, server version and
	/// storage location as a DTS 2000 structured storage file.
	/// </summary>
	internal  Dts2000PackageInfo2(System.Globalization.CultureInfo culture, SavedPackageInfo info) {
		SetCreationDate(info.VersionSaveDate);
		SetDescription(info.Description);
		SetVersionEncrypted(info.IsVersionEncrypted);
		SetName(info.PackageName);
		SetPackageIdText(info.PackageID);
		SetPackageArchitecture(PackageArchitecture.Dts2000);
		SetServerVersion(SqlServerVersion.Sql2000);
		SetVersionIdText(info.VersionID);
		SetVersionSaveDate(info.VersionSaveDate);
		SetStorageLocation(Sql2000PackageStorageLocation.StructuredStorageFile);
		SetCulture(culture);
	}
}
