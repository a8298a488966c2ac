/*
 * Holds one custom metadata name and value; the constructor accepts a value only if its exact type
 * is int, double, DateTime, bool or string, and both stay read-only afterwards.
 */
using System;
namespace Brilezo.WordReports {
/// <summary>Represents a custom metadata item of the document</summary>
public sealed class MetadataItem {
#region Members
private string m_name = null;
private object m_data = null;
#endregion
#region Constructors
/// <summary>Instantiates a new instance of the class</summary>
public MetadataItem(string name, object data) {
Type objectType = data.GetType();
// Exact type match: 5L has type Int64 and throws InvalidMetadataException, and null data throws on
// GetType first.
if (objectType != typeof(int) && objectType != typeof(double) && objectType != typeof(DateTime) && objectType != typeof(bool) && objectType != typeof(string)) {
throw new InvalidMetadataException("Invalid custom metadata item type: [" + objectType.Name + "]");
}
m_name = (string) name.Clone();
m_data = data;
}
#endregion
#region Properties
public string Name {
get {
return m_name;
}
}
public object Data {
get {
return m_data;
}
}
#endregion
}
}
