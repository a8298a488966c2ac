using System.Collections;
namespace Brilezo.WordReports {
/// <summary>Implements the IEnumerator interface for the Metadata class</summary>
public sealed class MetadataEnumerator : IEnumerator {
#region Members
private int m_index = -1;
private Metadata m_documentInfo = null;
#endregion
#region Constructors
/// <summary>Instantiates a new instance of the class</summary>
/// <param name="metadata">Document metadata to start off with</param>
public MetadataEnumerator(Metadata metadata) {
m_documentInfo = metadata;
}
#endregion
#region Methods
/// <summary>Returns the current item</summary>
public object Current {
get {
return m_documentInfo[m_index];
}
}
/// <summary>Moves the index to the next item</summary>
public bool MoveNext() {
// With no custom items, Count - 1 is -1, so the first call returns false.
if (m_index >= m_documentInfo.Count - 1) {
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
}
