/*
 * Builds a report document step by step: WordWriter wraps a Document and keeps a cursor,
 * m_content, naming the element list that inline calls such as Write, Tab, images, hyperlinks and
 * fields append to. Start and End pairs move that cursor into the header, the footer, a paragraph
 * or a table cell and back, while m_currentParagraph, m_currentTable and m_currentRow reject
 * nesting and out-of-order calls. Font properties edit one shared FontStyle, and styled calls
 * register it with the document head and attach the style returned. Page setup and metadata pass
 * straight through to the Document, and Save hands the tree to it.
 */
using System;
using System.ComponentModel;
using System.IO;
using Brilezo.WordReports.ReportDom;
using Microsoft.Win32;
namespace Brilezo.WordReports {
public sealed class WordWriter {
#region Members
private Document m_document = null;
/// <summary>
/// Target list for inline calls; StartTable, StartRow, EndRow and EndCell set it to null, so a
/// StartCell or EndTable must come before the next inline write.
/// </summary>
private DomElements m_content = null;
private Row m_currentRow = null;
private Table m_currentTable = null;
private Paragraph m_currentParagraph = null;
/// <summary>
/// Index of the next cell in the current row; StartTable and StartRow reset it to 0 and each
/// StartCell advances it, so the third StartCell after StartRow takes cell 2.
/// </summary>
private int m_order = 0;
/// <summary>
/// Mutable font settings read by every styled call; Clear replaces them with a new FontStyle,
/// dropping earlier font choices.
/// </summary>
private FontStyle m_fontStyle = null;
#endregion
#region Constructors
public WordWriter() {
ctor(null);
}
public WordWriter(string key) {
ctor(key);
}
/// <summary>
/// Both constructors end here, the parameterless one passing a null key to Document; Clear then
/// points the cursor at the body content and creates the first font style.
/// </summary>
private void ctor(string key) {
m_document = new Document(key);
this.Clear();
}
#endregion
#region Properties
public Document Document {
get {
return m_document;
}
}
public Metadata Metadata {
get {
return m_document.Head.Metadata;
}
}
public string AssemblyLocation {
get {
return m_document.AssemblyLocation;
}
set {
m_document.AssemblyLocation = value;
}
}
public bool Landscape {
get {
return m_document.Body.Landscape;
}
set {
m_document.Body.Landscape = value;
}
}
public EncodingType EncodingType {
get {
return m_document.EncodingType;
}
set {
m_document.EncodingType = value;
}
}
public int PaperWidth {
get {
return m_document.Body.PaperWidth;
}
set {
m_document.Body.PaperWidth = value;
}
}
public int PaperHeight {
get {
return m_document.Body.PaperHeight;
}
set {
m_document.Body.PaperHeight = value;
}
}
public PaperSizeType PaperSize {
set {
m_document.Body.PaperSize = value;
}
}
public int MarginLeft {
get {
return m_document.Body.MarginLeft;
}
set {
m_document.Body.MarginLeft = value;
}
}
public int MarginRight {
get {
return m_document.Body.MarginRight;
}
set {
m_document.Body.MarginRight = value;
}
}
public int MarginTop {
get {
return m_document.Body.MarginTop;
}
set {
m_document.Body.MarginTop = value;
}
}
public int MarginBottom {
get {
return m_document.Body.MarginBottom;
}
set {
m_document.Body.MarginBottom = value;
}
}
public bool Underline {
get {
return m_fontStyle.Underline;
}
set {
m_fontStyle.Underline = value;
}
}
public bool Bold {
get {
return m_fontStyle.Bold;
}
set {
m_fontStyle.Bold = value;
}
}
public bool Italic {
get {
return m_fontStyle.Italic;
}
set {
m_fontStyle.Italic = value;
}
}
public int FontSize {
get {
// A negative stored size reads back as 12; for example a stored -1 reports 12, while the stored
// value itself stays unchanged.
int value = m_fontStyle.Size;
if (value < 0) {
value = 12;
}
return value;
}
set {
m_fontStyle.Size = value;
}
}
public void AddCustomFont(string name, FontFamilyType family, FontCharsetType charset, bool fixedWidth) {
m_document.Head.AddCustomFont(name, family, charset, fixedWidth);
}
public string FontName {
get {
return m_fontStyle.Name;
}
set {
m_fontStyle.Name = value;
}
}
public void SetFont(FontFace fontFace, int size) {
this.Font = fontFace;
this.FontSize = size;
}
public void SetFont(string name, int size) {
this.FontName = name;
this.FontSize = size;
}
public FontFace Font {
get {
return m_fontStyle.Face;
}
set {
m_fontStyle.Face = value;
}
}
public System.Drawing.Color FontColor {
get {
return m_fontStyle.Color;
}
set {
m_fontStyle.Color = value;
}
}
#endregion
#region Tables
/// <summary>
/// Cells are taken in order from the current row by m_order, and the cursor moves into that cell's
/// content until EndCell.
/// </summary>
public Cell StartCell() {
if (m_currentRow == null) {
throw new TableException("Can't start cell without table row.");
}
Cell currentCell = m_currentRow[m_order];
m_content = currentCell.Content;
m_order += 1;
return currentCell;
}
/// <summary>
/// Leaves no cursor, so the next inline write needs another StartCell, or EndTable to get back to
/// the container outside the table.
/// </summary>
public void EndCell() {
m_content = null;
}
#endregion
#region Container Constructs
public void StartHeader() {
m_content = m_document.Body.Header;
if (!m_content.Empty) {
throw new InvalidOperationException("Can't overwrite existing document header.");
}
}
/// <summary>
/// Always returns to the body content, not to whichever container was active before StartHeader.
/// </summary>
public void EndHeader() {
m_content = m_document.Body.Content;
}
/// <summary>
/// Unlike StartHeader, an existing footer is not checked, so new content is appended after what it
/// already holds.
/// </summary>
public void StartFooter() {
m_content = m_document.Body.Footer;
}
public void EndFooter() {
m_content = m_document.Body.Content;
}
public Paragraph StartParagraph() {
if (m_currentParagraph != null) {
throw new InvalidOperationException("Nested paragraphs not supported.");
}
// The paragraph gets the style returned for the font settings as they stand at this call.
FontStyle fontStyle = m_document.Head.AddFontStyle(m_fontStyle);
m_currentParagraph = m_content.AddParagraph(fontStyle);
m_content = m_currentParagraph.Content;
return m_currentParagraph;
}
public Paragraph StartParagraph(AlignmentType alignment) {
if (m_currentParagraph != null) {
throw new InvalidOperationException("Nested paragraphs not supported.");
}
FontStyle fontStyle = m_document.Head.AddFontStyle(m_fontStyle);
m_currentParagraph = m_content.AddParagraph(fontStyle);
m_currentParagraph.Alignment = alignment;
m_content = m_currentParagraph.Content;
return m_currentParagraph;
}
public void EndParagraph() {
if (m_currentParagraph == null) {
throw new InvalidOperationException("Not in a paragraph.");
}
// Going back to Parent rather than to the body keeps a paragraph opened inside a cell, header or
// footer in that container.
m_content = m_currentParagraph.Parent;
m_currentParagraph = null;
}
public void Table(Table table) {
m_content.Add(table);
}
/// <summary>
/// The cursor is cleared because content goes only into cells, which must be opened with StartRow
/// and then StartCell.
/// </summary>
public void StartTable(int[] widths) {
if (m_currentTable != null) {
throw new TableException("Nested tables not supported.");
}
m_currentTable = m_content.AddTable(widths);
m_content = null;
m_order = 0;
}
public void EndTable() {
if (m_currentTable == null) {
throw new TableException("Not in a table.");
}
// Restores the container that was active when StartTable was called.
m_content = m_currentTable.Parent;
m_currentTable = null;
}
public void StartRow() {
if (m_currentTable == null) {
throw new TableException("Can't start table row without table.");
}
m_currentRow = m_currentTable.AddRow();
m_content = null;
m_order = 0;
}
/// <summary>
/// Clearing the row makes StartCell throw until the next StartRow; m_order is reset only by
/// StartRow or StartTable.
/// </summary>
public void EndRow() {
if (m_currentRow == null) {
throw new TableException("Not in a table row.");
}
m_content = null;
m_currentRow = null;
}
#endregion
#region Inline Constructs
/// <summary>
/// Registers the current font settings as they are at this call and gives the new label the style
/// returned by the head.
/// </summary>
public void Write(string text) {
FontStyle fontStyle = m_document.Head.AddFontStyle(m_fontStyle);
Label label = m_content.AddLabel(text, fontStyle);
if (label == null) {
return;
}
}
public void WriteLine(string text) {
this.Write(text);
this.Break();
}
public void Break() {
FontStyle fontStyle = m_document.Head.AddFontStyle(m_fontStyle);
m_content.AddBreak(fontStyle);
}
public void PageBreak() {
m_content.AddPageBreak();
}
public void InsertImage(string filename, int width, int height, int orientation) {
m_content.AddImage(filename, width, height, orientation);
}
public void InsertImage(string filename) {
m_content.AddImage(filename);
}
public void InsertImage(System.Drawing.Image image) {
m_content.AddImage(image);
}
public void InsertImage(System.Drawing.Image image, int width, int height, int orientation) {
m_content.AddImage(image, width, height, orientation);
}
public void InsertImage(byte[] data) {
m_content.AddImage(data);
}
public void InsertImage(byte[] data, int width, int height, int orientation) {
m_content.AddImage(data, width, height, orientation);
}
public void SpecialCharacter(SpecialCharacterType type) {
FontStyle fontStyle = m_document.Head.AddFontStyle(m_fontStyle);
m_content.AddSpecialCharacter(type, fontStyle);
}
public void Tab() {
FontStyle fontStyle = m_document.Head.AddFontStyle(m_fontStyle);
m_content.AddTab(fontStyle);
}
public void Hyperlink(string url, string text) {
FontStyle fontStyle = m_document.Head.AddFontStyle(m_fontStyle);
m_content.AddHyperlink(url, text, HyperlinkType.Url, fontStyle);
}
public void Hyperlink(string destination, string text, HyperlinkType type) {
FontStyle fontStyle = m_document.Head.AddFontStyle(m_fontStyle);
m_content.AddHyperlink(destination, text, type, fontStyle);
}
public void Bookmark(string name) {
m_content.AddBookmark(name);
}
public void PageNumberField(PageNumberFieldType type) {
FontStyle fontStyle = m_document.Head.AddFontStyle(m_fontStyle);
m_content.AddPageNumberField(type, fontStyle);
}
#endregion
#region Generation
public void Save(string filename) {
m_document.Save(filename);
}
public void Save(TextWriter text) {
m_document.Save(text);
}
/// <summary>
/// Font settings and the open table and paragraph are reset, and the cursor returns to the body
/// content.
/// </summary>
public void Clear() {
m_content = m_document.Body.Content;
m_document.Clear();
m_fontStyle = new FontStyle();
m_currentTable = null;
m_currentParagraph = null;
}
#endregion
#region Helper Properties
/// <summary>
/// Each read registers the current font settings with the document head again, like any styled
/// write.
/// </summary>
public FontStyle CurrentFont {
get {
return m_document.Head.AddFontStyle(m_fontStyle);
}
}
#endregion
}
}
