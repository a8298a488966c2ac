/*
 * An XML writer that can also fill itself from an XmlReader.
 */
using System.Xml;
using ZalriLio.DtsCompare.Engine;

internal interface IXmlInitializable : IXmlSpitter {
	void InitializeFromXml(XmlReader reader);
}
