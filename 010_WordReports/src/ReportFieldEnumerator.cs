using System.Collections;
/// <summary>Implements the IEnumerator interface for the ReportFieldCollection class</summary>
internal class ReportFieldEnumerator : IEnumerator {
#region Members
/// <summary>
/// Starts before the first item, so Current is invalid until MoveNext returns true.
/// </summary>
private int m_index = -1;
private ReportFieldCollection m_fields = null;
#endregion
#region Constructors
/// <summary>Instantiates a new instance of the class</summary>
/// <param name="reportFields">Report fields to start off with</param>
public ReportFieldEnumerator(ReportFieldCollection reportFields) {
m_fields = reportFields;
}
#endregion
#region Methods
/// <summary>Returns the current field</summary>
public object Current {
get {
return m_fields[m_index];
}
}
/// <summary>Moves the index to the next field</summary>
public bool MoveNext() {
// Checks the live count on every call, so items added during enumeration are visited.
if (m_index >= m_fields.Count - 1) {
return false;
}
m_index += 1;
return true;
}
/// <summary>Resets the enumerator to the beginning</summary>
public void Reset() {
m_index = -1;
}
#endregion
}
