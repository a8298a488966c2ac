using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Interop.Dts2000;

/// <summary>
/// Maps the DTS package type onto the engine's <see cref="PackageType"/>.
/// </summary>
internal static class PackageTypeConverter
{
	internal static PackageType Convert(DTSPackageType type)
	{
		switch (type)
		{
			case DTSPackageType.DTSPkgType_DTSWizard:
				return PackageType.DtsWizard;
			case DTSPackageType.DTSPkgType_DTSDesigner:
				return PackageType.DtsDesigner;
			case DTSPackageType.DTSPkgType_SQLReplication:
				return PackageType.SqlReplication;
			case DTSPackageType.DTSPkgType_ActiveDirectory:
				return PackageType.ActiveDirectory;
			default:
				return PackageType.Default;
		}
	}
}
