/*
 * Copies the information of any IPackageInfo into a serializable PackageInfoBase, together with
 * the runtime type of the source, a byte offset and the creation date of a Package, and writes the
 * result as a PackageInfo XML element. The constructor copies each optional value only when the
 * source reports it as known, so the snapshot's own known and has flags end up matching the
 * source. ToXml(XmlWriter) writes a flag element for each optional value and then the value itself
 * only when that flag is true. The string overload passes this object to
 * ConnectionPropertiesXmlSerializer.WriteToString.
 */
using System;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Interop.Dts2000;
using System.Xml;

/// <summary>
/// A copy of the information about a package, taken together with its position
/// in the package file, that can be written out as XML.
/// </summary>
[Serializable]
internal partial class PackageInfoSnapshot : PackageInfoBase, IXmlSpitter
{
	/// <summary>
	/// Base setters are used so that the snapshot keeps the same known and unknown state as the
	/// source, not just its values.
	/// </summary>
	public PackageInfoSnapshot(IPackageInfo source, Package package, long relativeFileOffsetBytes)
	{
		sourceType = source.GetType();
		relativeFileOffset = relativeFileOffsetBytes;
		fromPackage_CreationDate = package.CreationDate;

		SetName(source.Name);
		SetDescription(source.Description);
		SetPackageId(source.PackageID);
		SetVersionId(source.VersionID);
		SetCreationDate(source.CreationDate);
		SetPackageArchitecture(source.PackageArchitecture);
		// Each optional value is read only after its flag is checked, because SetPackageType,
		// SetOwner, SetVersionEncrypted and SetVersionSaveDate always mark their value as known.
		if (source.IsPackageTypeKnown)
		{
			SetPackageType(source.PackageType);
		}
		if (source.HasOwner)
		{
			// SetIsOwner does not set hasOwner, so SetOwner must also run for HasOwner to become
			// true.
			SetIsOwner(source.IsOwner);
			SetOwner(source.Owner);
		}
		// A data size counts as known only when it is above zero, so skipping the copy leaves the
		// field at 0, which keeps the snapshot's size unknown.
		if (source.IsPackageDataSizeKnown)
		{
			SetPackageDataSize(source.PackageDataSize);
		}
		if (source.IsEncryptionStatusKnown)
		{
			SetVersionEncrypted(source.IsVersionEncrypted);
		}
		if (source.HasVersionSaveDate)
		{
			SetVersionSaveDate(source.VersionSaveDate);
		}
		SetServerVersion(source.ServerVersion);
		SetStorageLocation(source.StorageLocation);
		SetCulture(source.Culture);
	}

	private Type sourceType;

	internal Type GetSourceType()
	{
		return sourceType;
	}

	private long relativeFileOffset;

	internal long GetRelativeFileOffsetBytes()
	{
		return relativeFileOffset;
	}

	private DateTime fromPackage_CreationDate;

	internal DateTime GetFromPackageCreationDate()
	{
		return fromPackage_CreationDate;
	}

	#region IXmlSpitter Members

	public void ToXml(XmlWriter writer)
	{
		writer.WriteStartElement("PackageInfo");
		// The type written here is the type of the copied source, not PackageInfoSnapshot.
		writer.WriteElementString("ClrType", GetSourceType().FullName);
		writer.WriteElementString("Name", this.Name);
		writer.WriteElementString("Description", this.Description);
		// The "B" format wraps the GUID in braces, for example
		// {00000000-0000-0000-0000-000000000000}.
		writer.WriteElementString("PackageID", PackageID.ToString("B"));
		writer.WriteElementString("VersionID", VersionID.ToString("B"));
		// Dates are written as raw ticks, which keeps the exact value and does not depend on
		// culture formatting.
		writer.WriteElementString("CreationDate", CreationDate.Ticks.ToString());
		writer.WriteElementString("PackageArchitecture", PackageArchitecture.ToString());
		// The value getters in PackageInfoBase throw when their value is unknown, so each value is
		// written only after its flag is true.
		bool present = IsPackageTypeKnown;
		writer.WriteElementString("IsPackageTypeKnown", present.ToString());
		if (present)
		{
			writer.WriteElementString("PackageType", PackageType.ToString());
		}
		present = HasOwner;
		writer.WriteElementString("HasOwner", present.ToString());
		if (present)
		{
			writer.WriteElementString("IsOwner", IsOwner.ToString());
			writer.WriteElementString("Owner", Owner);
		}
		present = IsPackageDataSizeKnown;
		writer.WriteElementString("IsPackageDataSizeKnown", present.ToString());
		if (present)
		{
			writer.WriteElementString("PackageDataSize", PackageDataSize.ToString());
		}
		present = IsEncryptionStatusKnown;
		writer.WriteElementString("IsEncryptionStatusKnown", present.ToString());
		if (present)
		{
			writer.WriteElementString("IsVersionEncrypted", IsVersionEncrypted.ToString());
		}
		present = HasVersionSaveDate;
		writer.WriteElementString("HasVersionSaveDate", present.ToString());
		if (present)
		{
			writer.WriteElementString("VersionSaveDate", VersionSaveDate.Ticks.ToString());
		}
		writer.WriteElementString("ServerVersion", ServerVersion.ToString());
		object location = StorageLocation;
		// A null storage location is written as an empty element.
		writer.WriteElementString("StorageLocation", (location == null ? "" : location.ToString()));
		writer.WriteElementString("Culture", Culture.Name);
		writer.WriteElementString("RelativeFileOffsetBytes", GetRelativeFileOffsetBytes().ToString());
		writer.WriteElementString("FromPackage_CreationDate", fromPackage_CreationDate.Ticks.ToString());
		writer.WriteEndElement();
	}

	public string ToXml()
	{
		return ConnectionPropertiesXmlSerializer.WriteToString(this);
	}

	#endregion
}
