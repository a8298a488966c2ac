using System.Collections;
namespace Brilezo.WordReports {
/// <summary>Represents a group of metadata about the document</summary>
public sealed class Metadata : IEnumerable {
#region Members
/// <summary>
/// The standard properties default to null and are separate from the custom items, which are the
/// only values enumerated and counted.
/// </summary>
private string mwTitle = null;
private string mwSubject = null;
private string mwAuthor = null;
private string mwManager = null;
private string mwCompany = null;
private string mwCategory = null;
private string mwKeywords = null;
private string mwComments = null;
private ArrayList mwCustomItems = new ArrayList();
#endregion
#region Constructors
/// <summary>Instantiates a new instance of the class</summary>
public Metadata() {
}
#endregion
#region Properties
public IEnumerator GetEnumerator() {
return new MetadataEnumerator(this);
}
/// <summary>Clears out the current values in the collection</summary>
public void Clear() {
mwTitle = null;
mwSubject = null;
mwAuthor = null;
mwManager = null;
mwCompany = null;
mwCategory = null;
mwKeywords = null;
mwComments = null;
// Clear resets both the standard properties and the custom items.
mwCustomItems.Clear();
}
/// <summary>Adds a custom item to the metadata</summary>
/// <param name="name">Name of the item to add</param>
/// <param name="data">Data for the item to add</param>
public void AddCustomItem(string name, object data) {
// May throw InvalidMetadataException for unsupported data types; names are not checked for
// duplicates.
mwCustomItems.Add(new MetadataItem(name, data));
}
/// <summary>Returns the count of custom properties</summary>
public int Count {
get {
return mwCustomItems.Count;
}
}
/// <summary>Returns the specified custom property from the collection</summary>
public MetadataItem this[int index] {
get {
return (MetadataItem) mwCustomItems[index];
}
set {
mwCustomItems[index] = value;
}
}
/// <summary>Adds a custom item to the metadata</summary>
/// <param name="item">Metadata item to add</param>
public void AddCustomItem(MetadataItem item) {
mwCustomItems.Add(item);
}
/// <summary>Title of the document</summary>
public string Title {
get {
return mwTitle;
}
set {
mwTitle = value;
}
}
/// <summary>Subject of the document</summary>
public string Subject {
get {
return mwSubject;
}
set {
mwSubject = value;
}
}
/// <summary>Author of the document</summary>
public string Author {
get {
return mwAuthor;
}
set {
mwAuthor = value;
}
}
/// <summary>Manager of the document</summary>
public string Manager {
get {
return mwManager;
}
set {
mwManager = value;
}
}
/// <summary>Company associated with the document</summary>
public string Company {
get {
return mwCompany;
}
set {
mwCompany = value;
}
}
/// <summary>Category for the document</summary>
public string Category {
get {
return mwCategory;
}
set {
mwCategory = value;
}
}
/// <summary>Keywords for the document</summary>
public string Keywords {
get {
return mwKeywords;
}
set {
mwKeywords = value;
}
}
/// <summary>Comments for the document</summary>
public string Comments {
get {
return mwComments;
}
set {
mwComments = value;
}
}
#endregion
}
}
