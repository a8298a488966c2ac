using System.IO;
using System.Xml;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// Writes an object's XML (through its <see cref="IXmlSpitter.ToXml(XmlWriter)"/>) to a string.
/// </summary>
internal static class ConnectionPropertiesXmlSerializer
{
	internal static string WriteToString(IXmlSpitter value)
	{
		using (StringWriter text = new StringWriter())
		{
			using (XmlTextWriter writer = new XmlTextWriter(text))
			{
				value.ToXml(writer);
			}
			return text.ToString();
		}
	}
}
