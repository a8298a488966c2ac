using System;
using System.IO;
using System.Xml;
using Brilezo.WordReports.ReportDom;
namespace Brilezo.WordReports {
/// <summary>Specifies the alignment of the formatted cell content</summary>
public enum AlignmentType {
/// <summary>Aligns the contents of the cell to the left</summary>
Left = 0,
/// <summary>Aligns the contents of the cell to the right</summary>
Right = 1,
/// <summary>Center aligns the contents of the cell</summary>
Center = 2,
/// <summary>Justifies the text in the paragraph in the cell</summary>
Justify = 3
}
/// <summary>Specifies the style to display a border with</summary>
public enum BorderStyle {
/// <summary>Single line</summary>
Single,
/// <summary>Double line</summary>
Double,
/// <summary>Dotted line</summary>
Dotted,
/// <summary>Dashed line</summary>
Dashed,
/// <summary>Small dashed line</summary>
SmallDash,
/// <summary>Dot-dash line</summary>
DotDash,
/// <summary>Dot-dot-dash line</summary>
DotDotDash,
/// <summary>Triple line</summary>
Triple,
/// <summary>Thick-Thin double line</summary>
ThickThin,
/// <summary>Thin-Thick double line</summary>
ThinThick,
/// <summary>Thin-Thick-Thin triple line</summary>
ThinThickThin,
/// <summary>Wavy line</summary>
Wavy,
/// <summary>Wavy double line</summary>
DoubleWavy,
/// <summary>Striped line</summary>
Striped,
/// <summary>Embossed line</summary>
Emboss,
/// <summary>Engraved line</summary>
Engrave
}
/// <summary>Bitfield specifying which border edges to display</summary>
[Flags()]
public enum BorderType {
/// <summary>No border</summary>
None = 0,
/// <summary>Display the top edge</summary>
Top = 1,
/// <summary>Display the bottom edge</summary>
Bottom = 2,
/// <summary>Display the left edge</summary>
Left = 4,
/// <summary>Display the right edge</summary>
Right = 8,
/// <summary>Display all edges</summary>
Box = 16
}
/// <summary>Specifies the encoding to use on a saved file</summary>
public enum EncodingType {
/// <summary>Attempts to use Word's RTF 1.x encoding, but falls back to XML 2003 when Office isn't installed.</summary>
AttemptBinary,
/// <summary>Forces the use of Word's RTF 1.x encoding</summary>
WordRtf,
/// <summary>Forces the use of XML 2003 encoding</summary>
Xml
}
/// <summary>Specifies the character set to display a font with</summary>
public enum FontCharsetType {
/// <summary>Ansi character set</summary>
Ansi,
/// <summary>Default character set</summary>
Default,
/// <summary>Symbol character set</summary>
Symbol,
/// <summary>Invalid character set</summary>
Invalid,
/// <summary>Mac character set</summary>
Mac,
/// <summary>Shift JIS character set</summary>
ShiftJis,
/// <summary>Hangul character set</summary>
Hangul,
/// <summary>Johab character set</summary>
Johab,
/// <summary>Chinese character set</summary>
GB2312,
/// <summary>Chinese character set</summary>
Big5,
/// <summary>Greek character set</summary>
Greek,
/// <summary>Turkish character set</summary>
Turkish,
/// <summary>Vietnamese character set</summary>
Vietnamese,
/// <summary>Hebrew character set</summary>
Hebrew,
/// <summary>Arabic character set</summary>
Arabic,
/// <summary>Traditional Arabic character set</summary>
ArabicTraditional,
/// <summary>User Arabic character set</summary>
ArabicUser,
/// <summary>User Hebrew character set</summary>
HebrewUser,
/// <summary>Baltic character set</summary>
Baltic,
/// <summary>Russian character set</summary>
Russian,
/// <summary>Thai character set</summary>
Thai,
/// <summary>Eastern European character set</summary>
EasternEuropean,
/// <summary>PC437 character set</summary>
PC437,
/// <summary>OEM character set</summary>
OEM
}
/// <summary>Specifies the font style to display a font with</summary>
public enum FontFace {
/// <summary>Custom font</summary>
Custom,
/// <summary>Times New Roman font</summary>
TimesNewRoman,
/// <summary>Angsana New font</summary>
AngsanaNew,
/// <summary>Arial Black font</summary>
ArialBlack,
/// <summary>Arial Narrow font</summary>
ArialNarrow,
/// <summary>Arial Unicode MS font</summary>
ArialUnicodeMS,
/// <summary>Arial font</summary>
Arial,
/// <summary>Batang font</summary>
Batang,
/// <summary>Book Antiqua font</summary>
BookAntiqua,
/// <summary>Bookman Old Style font</summary>
BookmanOldStyle,
/// <summary>Century Gothic font</summary>
CenturyGothic,
/// <summary>Century font</summary>
Century,
/// <summary>Comic Sans MS font</summary>
ComicSansMS,
/// <summary>Cordia New font</summary>
CordiaNew,
/// <summary>Courier New font</summary>
CourierNew,
/// <summary>Courier font</summary>
Courier,
/// <summary>Fixedsys font</summary>
Fixedsys,
/// <summary>Franklin Gothic Medium font</summary>
FranklinGothicMedium,
/// <summary>Garamond font</summary>
Garamond,
/// <summary>Georgia font</summary>
Georgia,
/// <summary>Haettenschweiler font</summary>
Haettenschweiler,
/// <summary>Impact font</summary>
Impact,
/// <summary>Linedraw font</summary>
Linedraw,
/// <summary>Lucida Console font</summary>
LucidaConsole,
/// <summary>Lucida Sans Unicode font</summary>
LucidaSansUnicode,
/// <summary>Marlett font</summary>
Marlett,
/// <summary>Microsoft Sans Serif font</summary>
MicrosoftSansSerif,
/// <summary>Modern font</summary>
Modern,
/// <summary>Monotype Corsiva font</summary>
MonotypeCorsiva,
/// <summary>Monotype Sorts font</summary>
MonotypeSorts,
/// <summary>MS Mincho font</summary>
MSMincho,
/// <summary>MS Sans Serif font</summary>
MSSansSerif,
/// <summary>MS Serif font</summary>
MSSerif,
/// <summary>MT Extra font</summary>
MTExtra,
/// <summary>Palatino Linotype font</summary>
PalatinoLinotype,
/// <summary>Roman font</summary>
Roman,
/// <summary>Script font</summary>
Script,
/// <summary>SimSun font</summary>
SimSun,
/// <summary>Small Fonts font</summary>
SmallFonts,
/// <summary>Sylfaen font</summary>
Sylfaen,
/// <summary>Symbol font</summary>
Symbol,
/// <summary>Tahoma Bold font</summary>
TahomaBold,
/// <summary>Tahoma font</summary>
Tahoma,
/// <summary>Terminal font</summary>
Terminal,
/// <summary>Trebuchet MS font</summary>
TrebuchetMS,
/// <summary>Verdana font</summary>
Verdana,
/// <summary>Webdings font</summary>
Webdings,
/// <summary>Wingdings font</summary>
Wingdings,
/// <summary>Wingdings 2 font</summary>
Wingdings2,
/// <summary>Wingdings 3 font</summary>
Wingdings3
}
/// <summary>Specifies the font family to display a font with</summary>
public enum FontFamilyType {
/// <summary>Default font family</summary>
Default,
/// <summary>Roman font family</summary>
Roman,
/// <summary>Swiss font family</summary>
Swiss,
/// <summary>Modern font family</summary>
Modern,
/// <summary>Script font family</summary>
Script,
/// <summary>Decorative font family</summary>
Decorative,
/// <summary>Technical font family</summary>
Technical,
/// <summary>Bidirectional font family</summary>
Bidirectional
}
/// <summary>Specifies if a hyperlink is a URL or a bookmark</summary>
public enum HyperlinkType {
/// <summary>
/// Url passes the destination as a web address; Bookmark names a target added with
/// WordWriter.Bookmark.
/// </summary>
Url,
Bookmark
}
/// <summary>Defines an interface for decoding Word reports</summary>
public interface IDecoder {
/// <summary>Returns whether or not the decoders can decode from a TextReader</summary>
bool SupportTextReader {
get;
}
/// <summary>Returns whether or not the decoders can decode from a file directly</summary>
bool SupportFileDirect {
get;
}
/// <summary>Document being decoded </summary>
Document Document {
get;
set;
}
/// <summary>
/// Passed from WordWriter.AssemblyLocation through the document to the encoders and decoders.
/// </summary>
string AssemblyLocation {
get;
set;
}
/// <summary>
/// Callers should check SupportTextReader before using this overload.
/// </summary>
void Decode(TextReader text);
void Decode(string filename);
}
/// <summary>Defines an interface for encoding Word reports</summary>
public interface IEncoder {
/// <summary>Returns whether or not the encoders can encode into a TextWriter</summary>
bool SupportTextWriter {
get;
}
/// <summary>Returns whether or not the encoders can encode into a file directly</summary>
bool SupportFileDirect {
get;
}
/// <summary>Report being encoded</summary>
Document Document {
get;
set;
}
string AssemblyLocation {
get;
set;
}
/// <summary>
/// Callers should check SupportTextWriter before using this overload.
/// </summary>
void Encode(TextWriter text);
void Encode(string filename);
}
/// <summary>Specifies the type of page number field to insert</summary>
[Flags()]
public enum PageNumberFieldType {
/// <summary>Number of characters in the document</summary>
Characters,
/// <summary>Number of pages in the document</summary>
Pages,
/// <summary>Number of words in the document</summary>
Words,
/// <summary>Current page</summary>
Page
}
/// <summary>Specifies the paper size</summary>
public enum PaperSizeType : int {
/// <summary>A3</summary>
A3,
/// <summary>A4</summary>
A4,
/// <summary>A5</summary>
A5,
/// <summary>B4</summary>
B4,
/// <summary>B5</summary>
B5,
/// <summary>DL</summary>
DL,
/// <summary>Executive</summary>
Executive,
/// <summary>Folio</summary>
Folio,
/// <summary>Ledger</summary>
Ledger,
/// <summary>Legal</summary>
Legal,
/// <summary>Letter</summary>
Letter,
/// <summary>Monarch</summary>
Monarch,
/// <summary>Quarto</summary>
Quarto,
/// <summary>10x14 paper</summary>
Size10x14,
/// <summary>Statement</summary>
Statement,
/// <summary>Tabloid</summary>
Tabloid,
}
}
