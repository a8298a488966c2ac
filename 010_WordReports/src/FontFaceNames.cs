/*
 * Translates between FontFace values and font name strings in both directions. ToFontName maps
 * each named face to its display string; ToFontFace lowercases a name, looks it up in a table
 * built on the first call and kept in FontLookup.FontIndex, then maps the stored index back to the
 * enum. Each table key is the lowercased ToFontName string of one face, so converting a named face
 * to a string and back returns the same face, while an unknown name yields FontFace.Custom.
 */
using System;
using System.Collections;
using System.Drawing;
using Brilezo.WordReports;
/// <summary>
/// Static-only helper; its one piece of shared state is the name table held in FontLookup.
/// </summary>
internal class FontFaceNames {
/// <summary>
/// Converts an enumerated font attribute into a font string.
/// </summary>
/// <param name="value">Font attribute to translate.</param>
/// <returns>Font string, or throws InvalidOperationException if the enumeration isn't valid.</returns>
public static string ToFontName(FontFace value) {
// Case labels cover each FontFace member except Custom, giving each its spaced display form, for
// example ArialUnicodeMS becomes "Arial Unicode MS".
switch (value) {
case (FontFace.TimesNewRoman) :
return "Times New Roman";
case (FontFace.AngsanaNew) :
return "Angsana New";
case (FontFace.ArialBlack) :
return "Arial Black";
case (FontFace.ArialNarrow) :
return "Arial Narrow";
case (FontFace.ArialUnicodeMS) :
return "Arial Unicode MS";
case (FontFace.Arial) :
return "Arial";
case (FontFace.Batang) :
return "Batang";
case (FontFace.BookAntiqua) :
return "Book Antiqua";
case (FontFace.BookmanOldStyle) :
return "Bookman Old Style";
case (FontFace.CenturyGothic) :
return "Century Gothic";
case (FontFace.Century) :
return "Century";
case (FontFace.ComicSansMS) :
return "Comic Sans MS";
case (FontFace.CordiaNew) :
return "Cordia New";
case (FontFace.CourierNew) :
return "Courier New";
case (FontFace.Courier) :
return "Courier";
case (FontFace.Fixedsys) :
return "Fixedsys";
case (FontFace.FranklinGothicMedium) :
return "Franklin Gothic Medium";
case (FontFace.Garamond) :
return "Garamond";
case (FontFace.Georgia) :
return "Georgia";
case (FontFace.Haettenschweiler) :
return "Haettenschweiler";
case (FontFace.Impact) :
return "Impact";
case (FontFace.Linedraw) :
return "Linedraw";
case (FontFace.LucidaConsole) :
return "Lucida Console";
case (FontFace.LucidaSansUnicode) :
return "Lucida Sans Unicode";
case (FontFace.Marlett) :
return "Marlett";
case (FontFace.MicrosoftSansSerif) :
return "Microsoft Sans Serif";
case (FontFace.Modern) :
return "Modern";
case (FontFace.MonotypeCorsiva) :
return "Monotype Corsiva";
case (FontFace.MonotypeSorts) :
return "Monotype Sorts";
case (FontFace.MSMincho) :
return "MS Mincho";
case (FontFace.MSSansSerif) :
return "MS Sans Serif";
case (FontFace.MSSerif) :
return "MS Serif";
case (FontFace.MTExtra) :
return "MT Extra";
case (FontFace.PalatinoLinotype) :
return "Palatino Linotype";
case (FontFace.Roman) :
return "Roman";
case (FontFace.Script) :
return "Script";
case (FontFace.SimSun) :
return "SimSun";
case (FontFace.SmallFonts) :
return "Small Fonts";
case (FontFace.Sylfaen) :
return "Sylfaen";
case (FontFace.Symbol) :
return "Symbol";
case (FontFace.TahomaBold) :
return "Tahoma Bold";
case (FontFace.Tahoma) :
return "Tahoma";
case (FontFace.Terminal) :
return "Terminal";
case (FontFace.TrebuchetMS) :
return "Trebuchet MS";
case (FontFace.Verdana) :
return "Verdana";
case (FontFace.Webdings) :
return "Webdings";
case (FontFace.Wingdings) :
return "Wingdings";
case (FontFace.Wingdings2) :
return "Wingdings 2";
case (FontFace.Wingdings3) :
return "Wingdings 3";
// FontFace.Custom and any integer outside the enum land here, so a custom face cannot be turned
// into a name by this method.
default :
throw new InvalidOperationException("Can't translate font face: [" + value + "] to a font string.");
}
}
/// <summary>
/// Converts a font string to an enumerated font attribute.
/// </summary>
/// <param name="value">Font face to translate.</param>
/// <returns>Corresponding font value, or FontFace.Custom if the string isn't known.</returns>
public static FontFace ToFontFace(string value) {
// The table is built only when FontIndex is still null, so later calls reuse the same Hashtable.
if (FontLookup.FontIndex == null) {
// Initial capacity is twice the 49 entries added below; keys are all lowercase so the lookup can
// ignore case.
Hashtable ht = new Hashtable(98, 0.5f);
// Stored indices run 0 to 48 in the same order as the FontFace members after Custom, so each
// face's enum value is its index plus one.
ht.Add("times new roman", 0);
ht.Add("angsana new", 1);
ht.Add("arial black", 2);
ht.Add("arial narrow", 3);
ht.Add("arial unicode ms", 4);
ht.Add("arial", 5);
ht.Add("batang", 6);
ht.Add("book antiqua", 7);
ht.Add("bookman old style", 8);
ht.Add("century gothic", 9);
ht.Add("century", 10);
ht.Add("comic sans ms", 11);
ht.Add("cordia new", 12);
ht.Add("courier new", 13);
ht.Add("courier", 14);
ht.Add("fixedsys", 15);
ht.Add("franklin gothic medium", 16);
ht.Add("garamond", 17);
ht.Add("georgia", 18);
ht.Add("haettenschweiler", 19);
ht.Add("impact", 20);
ht.Add("linedraw", 21);
ht.Add("lucida console", 22);
ht.Add("lucida sans unicode", 23);
ht.Add("marlett", 24);
ht.Add("microsoft sans serif", 25);
ht.Add("modern", 26);
ht.Add("monotype corsiva", 27);
ht.Add("monotype sorts", 28);
ht.Add("ms mincho", 29);
ht.Add("ms sans serif", 30);
ht.Add("ms serif", 31);
ht.Add("mt extra", 32);
ht.Add("palatino linotype", 33);
ht.Add("roman", 34);
ht.Add("script", 35);
ht.Add("simsun", 36);
ht.Add("small fonts", 37);
ht.Add("sylfaen", 38);
ht.Add("symbol", 39);
ht.Add("tahoma bold", 40);
ht.Add("tahoma", 41);
ht.Add("terminal", 42);
ht.Add("trebuchet ms", 43);
ht.Add("verdana", 44);
ht.Add("webdings", 45);
ht.Add("wingdings", 46);
ht.Add("wingdings 2", 47);
ht.Add("wingdings 3", 48);
FontLookup.FontIndex = ht;
}
// Lowercasing makes the match case-insensitive, for example "ARIAL" becomes "arial", finds 5 and
// returns FontFace.Arial; a null name throws on ToLower.
object index = FontLookup.FontIndex[value.ToLower()];
if (index != null) {
// The cast is valid because every value placed in the table is a boxed int.
switch ((int) index) {
case (0) :
return FontFace.TimesNewRoman;
case (1) :
return FontFace.AngsanaNew;
case (2) :
return FontFace.ArialBlack;
case (3) :
return FontFace.ArialNarrow;
case (4) :
return FontFace.ArialUnicodeMS;
case (5) :
return FontFace.Arial;
case (6) :
return FontFace.Batang;
case (7) :
return FontFace.BookAntiqua;
case (8) :
return FontFace.BookmanOldStyle;
case (9) :
return FontFace.CenturyGothic;
case (10) :
return FontFace.Century;
case (11) :
return FontFace.ComicSansMS;
case (12) :
return FontFace.CordiaNew;
case (13) :
return FontFace.CourierNew;
case (14) :
return FontFace.Courier;
case (15) :
return FontFace.Fixedsys;
case (16) :
return FontFace.FranklinGothicMedium;
case (17) :
return FontFace.Garamond;
case (18) :
return FontFace.Georgia;
case (19) :
return FontFace.Haettenschweiler;
case (20) :
return FontFace.Impact;
case (21) :
return FontFace.Linedraw;
case (22) :
return FontFace.LucidaConsole;
case (23) :
return FontFace.LucidaSansUnicode;
case (24) :
return FontFace.Marlett;
case (25) :
return FontFace.MicrosoftSansSerif;
case (26) :
return FontFace.Modern;
case (27) :
return FontFace.MonotypeCorsiva;
case (28) :
return FontFace.MonotypeSorts;
case (29) :
return FontFace.MSMincho;
case (30) :
return FontFace.MSSansSerif;
case (31) :
return FontFace.MSSerif;
case (32) :
return FontFace.MTExtra;
case (33) :
return FontFace.PalatinoLinotype;
case (34) :
return FontFace.Roman;
case (35) :
return FontFace.Script;
case (36) :
return FontFace.SimSun;
case (37) :
return FontFace.SmallFonts;
case (38) :
return FontFace.Sylfaen;
case (39) :
return FontFace.Symbol;
case (40) :
return FontFace.TahomaBold;
case (41) :
return FontFace.Tahoma;
case (42) :
return FontFace.Terminal;
case (43) :
return FontFace.TrebuchetMS;
case (44) :
return FontFace.Verdana;
case (45) :
return FontFace.Webdings;
case (46) :
return FontFace.Wingdings;
case (47) :
return FontFace.Wingdings2;
case (48) :
return FontFace.Wingdings3;
}
}
// Reached both when the name is not in the table and when an index has no case, giving
// FontFace.Custom.
return FontFace.Custom;
}
}
