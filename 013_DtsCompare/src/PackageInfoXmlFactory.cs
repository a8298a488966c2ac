using System.Xml;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// This class is used to create an <see cref="IPackageInfo"/> from XML that was written by a <see cref="PackageInfoSnapshot"/>.
/// </summary>
internal class PackageInfoXmlFactory
{
	private PackageInfoXmlFactory()
	{
	}

	internal static IPackageInfo CreateFromXml(XmlReader reader)
	{
		// Builds a snapshot straight from the reader, in the element order written by
		// PackageInfoSnapshot.ToXml.
		return new PackageInfoSnapshot(reader);
	}
}
