/*
 * Holds the shared name-to-index font table that FontFaceNames.ToFontFace fills lazily.
 */
using System.Collections;
internal class FontLookup {
internal static Hashtable FontIndex;
}
