/*
 * Pairs a field name and a formatting string, both given at construction, with an element list
 * that starts null and is set through Elements. All three stay writable;
 * ReportFieldCollection.Find matches fields by Name.
 */
using System.Xml;
using Microsoft.Win32;
using Brilezo.WordReports.ReportDom;
internal class ReportField {
#region Members
private string m_name = null;
private DomElements m_elements = null;
private string m_formatting = null;
#endregion
#region Constructors
public ReportField(string name, string formatting) {
m_name = name;
m_formatting = formatting;
m_elements = null;
}
#endregion
#region Properties
public string Name {
get {
return m_name;
}
set {
m_name = value;
}
}
public DomElements Elements {
get {
return m_elements;
}
set {
m_elements = value;
}
}
public string Formatting {
get {
return m_formatting;
}
set {
m_formatting = value;
}
}
#endregion
}
