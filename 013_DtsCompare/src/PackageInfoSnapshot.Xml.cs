using System;
using System.Globalization;
using System.Xml;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Engine.Sql2000;

/// <summary>
/// The rest of PackageInfoSnapshot: reading it back from the XML that ToXml writes.
/// </summary>
internal partial class PackageInfoSnapshot
{
	public PackageInfoSnapshot(XmlReader reader)
	{
		reader.ReadStartElement("PackageInfo");
		string clrType = reader.ReadElementString("ClrType");
		sourceType = Type.GetType(clrType + ", " + typeof(PackageInfoSnapshot).Assembly.FullName, false);
		SetName(reader.ReadElementString("Name"));
		SetDescription(reader.ReadElementString("Description"));
		SetPackageIdText(reader.ReadElementString("PackageID"));
		SetVersionIdText(reader.ReadElementString("VersionID"));
		SetCreationDate(new DateTime(long.Parse(reader.ReadElementString("CreationDate"))));
		SetPackageArchitecture((PackageArchitecture)Enum.Parse(typeof(PackageArchitecture), reader.ReadElementString("PackageArchitecture")));
		if (bool.Parse(reader.ReadElementString("IsPackageTypeKnown")))
		{
			SetPackageType((PackageType)Enum.Parse(typeof(PackageType), reader.ReadElementString("PackageType")));
		}
		if (bool.Parse(reader.ReadElementString("HasOwner")))
		{
			SetIsOwner(bool.Parse(reader.ReadElementString("IsOwner")));
			SetOwner(reader.ReadElementString("Owner"));
		}
		if (bool.Parse(reader.ReadElementString("IsPackageDataSizeKnown")))
		{
			SetPackageDataSize(int.Parse(reader.ReadElementString("PackageDataSize")));
		}
		if (bool.Parse(reader.ReadElementString("IsEncryptionStatusKnown")))
		{
			SetVersionEncrypted(bool.Parse(reader.ReadElementString("IsVersionEncrypted")));
		}
		if (bool.Parse(reader.ReadElementString("HasVersionSaveDate")))
		{
			SetVersionSaveDate(new DateTime(long.Parse(reader.ReadElementString("VersionSaveDate"))));
		}
		SetServerVersion((SqlServerVersion)Enum.Parse(typeof(SqlServerVersion), reader.ReadElementString("ServerVersion")));
		string location = reader.ReadElementString("StorageLocation");
		SetStorageLocation(Enum.IsDefined(typeof(Sql2000PackageStorageLocation), location) ? Enum.Parse(typeof(Sql2000PackageStorageLocation), location) : location);
		SetCulture(new CultureInfo(reader.ReadElementString("Culture")));
		relativeFileOffset = long.Parse(reader.ReadElementString("RelativeFileOffsetBytes"));
		fromPackage_CreationDate = new DateTime(long.Parse(reader.ReadElementString("FromPackage_CreationDate")));
		reader.ReadEndElement();
	}
}
