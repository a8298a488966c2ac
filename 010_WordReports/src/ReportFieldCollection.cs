using System.Collections;
/// <summary>Represents a collection of report fields</summary>
internal class ReportFieldCollection : IEnumerable {
#region Members
private ArrayList m_references = new ArrayList();
#endregion
#region Methods
public ReportFieldCollection() {
}
public IEnumerator GetEnumerator() {
return new ReportFieldEnumerator(this);
}
public void Clear() {
m_references.Clear();
}
public int Count {
get {
return m_references.Count;
}
}
public ReportField this[int index] {
get {
return (ReportField) m_references[index];
}
set {
m_references[index] = value;
}
}
/// <summary>
/// Finds a report field by name
/// </summary>
/// <param name="key">Field name</param>
/// <returns>The field, or null if not found</returns>
public ReportField Find(string key) {
// Linear search by exact, case-sensitive name; returns the first match when names are duplicated.
foreach (object item in m_references) {
ReportField reference = (ReportField) item;
if (reference.Name == key) {
return reference;
}
}
return null;
}
/// <summary>
/// Checks if a report field exists
/// </summary>
/// <param name="key">Field name to check for</param>
/// <returns>true if found, false if not found</returns>
public bool Contains(string key) {
ReportField reference = Find(key);
if (reference == null) {
return false;
}
return true;
}
/// <summary>
/// Duplicates are not rejected, and Find returns only the earliest of them.
/// </summary>
public void Add(ReportField reference) {
m_references.Add(reference);
}
#endregion
}
