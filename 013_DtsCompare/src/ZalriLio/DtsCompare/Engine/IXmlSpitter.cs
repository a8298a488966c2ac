/*
 * Writes an object as XML, either to a given writer or as a string.
 */
using System.Xml;

namespace ZalriLio.DtsCompare.Engine
{
    public interface IXmlSpitter
    {
        void ToXml(XmlWriter writer);
        string ToXml();
    }
}
