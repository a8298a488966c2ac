/*
 * Translates between the numbers in an RTF font's charset control word and the FontCharsetType
 * enum. The two switches list the same 24 pairs, so each listed number round-trips to itself.
 * Reading is lenient and falls back to Default for any other number, while writing is strict and
 * throws for an enum value that has no case.
 */
using System;

using Brilezo.WordReports;

namespace Brilezo.WordReports.RtfCodec
{
	/// <summary> 
	/// Static utility methods to translate font charsets to-from C# to RTF codes.
	/// </summary>
	internal class FontCharsetMapper
	{
		/// <summary>
		/// This maps an RTF \fcharset number to its enum value. Codes that are not listed map to
		/// Default, so this method never throws.
		/// </summary>
		public static FontCharsetType FromCharsetCode( int encodingCodePage )
		{
			// Code 1 and every unknown code both give Default, so going back from Default always
			// yields 1.
			FontCharsetType fontCharsetType = FontCharsetType.Default;
			// For example, 204 yields Russian and ToCharsetCode(Russian) gives 204 back, while 5
			// has no case and keeps the Default assigned above.
			switch ( encodingCodePage )
			{
				// Ansi (0) and Default (1) are separate members, so a font read with 0 is written
				// back with 0, not 1.
				case 0 :   fontCharsetType = FontCharsetType.Ansi;							break;
				case 1 :   fontCharsetType = FontCharsetType.Default;						break;
				case 2 :   fontCharsetType = FontCharsetType.Symbol;						break;
				// Code 3 is an ordinary pair here: it maps to the Invalid member, and Invalid maps
				// back to 3 rather than being rejected.
				case 3 :   fontCharsetType = FontCharsetType.Invalid;						break;
				case 77 :  fontCharsetType = FontCharsetType.Mac;							break;
				case 128 : fontCharsetType = FontCharsetType.ShiftJis;						break;
				case 129 : fontCharsetType = FontCharsetType.Hangul;						break;
				case 130 : fontCharsetType = FontCharsetType.Johab;							break;
				case 134 : fontCharsetType = FontCharsetType.GB2312;						break;
				case 136 : fontCharsetType = FontCharsetType.Big5;					break;
				case 161 : fontCharsetType = FontCharsetType.Greek;							break;
				case 162 : fontCharsetType = FontCharsetType.Turkish;						break;
				case 163 : fontCharsetType = FontCharsetType.Vietnamese;					break;
				case 177 : fontCharsetType = FontCharsetType.Hebrew;						break;
				case 178 : fontCharsetType = FontCharsetType.Arabic;						break;
				case 179 : fontCharsetType = FontCharsetType.ArabicTraditional;				break;
				case 180 : fontCharsetType = FontCharsetType.ArabicUser;					break;
				case 181 : fontCharsetType = FontCharsetType.HebrewUser;					break;
				case 186 : fontCharsetType = FontCharsetType.Baltic;						break;
				case 204 : fontCharsetType = FontCharsetType.Russian;						break;
				case 222 : fontCharsetType = FontCharsetType.Thai;							break;
				case 238 : fontCharsetType = FontCharsetType.EasternEuropean;					break;
				case 254 : fontCharsetType = FontCharsetType.PC437;							break;
				case 255 : fontCharsetType = FontCharsetType.OEM;						break;
			}
			return fontCharsetType;
		}


		/// <summary>
		/// Converts an enum member to its charset number and is the inverse of FromCharsetCode for
		/// every one of the 24 listed members; each case must stay paired with the matching case
		/// above, or the round trip breaks.
		/// </summary>
		public static int ToCharsetCode( FontCharsetType fontCharsetType )
		{
			// -1 matches no case, so it survives only when the switch found no member.
			int encodingCodePage = -1;
			switch ( fontCharsetType )
			{
				case FontCharsetType.Ansi :				encodingCodePage = 0;						break;
				case FontCharsetType.Default :			encodingCodePage = 1;						break;
				case FontCharsetType.Symbol :			encodingCodePage = 2;						break;
				case FontCharsetType.Invalid :			encodingCodePage = 3;						break;
				case FontCharsetType.Mac :				encodingCodePage = 77;						break;
				case FontCharsetType.ShiftJis:			encodingCodePage = 128;						break;
				case FontCharsetType.Hangul:			encodingCodePage = 129;						break;
				case FontCharsetType.Johab:				encodingCodePage = 130;						break;
				case FontCharsetType.GB2312:			encodingCodePage = 134;						break;
				case FontCharsetType.Big5:		encodingCodePage = 136;						break;
				case FontCharsetType.Greek:				encodingCodePage = 161;						break;
				case FontCharsetType.Turkish:			encodingCodePage = 162;						break;
				case FontCharsetType.Vietnamese:		encodingCodePage = 163;						break;
				case FontCharsetType.Hebrew:			encodingCodePage = 177;						break;
				case FontCharsetType.Arabic:			encodingCodePage = 178;						break;
				case FontCharsetType.ArabicTraditional:	encodingCodePage = 179;						break;
				case FontCharsetType.ArabicUser:		encodingCodePage = 180;						break;
				case FontCharsetType.HebrewUser:		encodingCodePage = 181;						break;
				case FontCharsetType.Baltic:			encodingCodePage = 186;						break;
				case FontCharsetType.Russian:			encodingCodePage = 204;						break;
				case FontCharsetType.Thai:				encodingCodePage = 222;						break;
				case FontCharsetType.EasternEuropean:		encodingCodePage = 238;						break;
				case FontCharsetType.PC437:				encodingCodePage = 254;						break;
				case FontCharsetType.OEM:			encodingCodePage = 255;						break;
			}

			// Reached for any value outside the 24 members, such as an integer cast to the enum,
			// so a bad value fails loudly instead of being written as -1.
			if ( encodingCodePage < 0 )
				throw new InvalidOperationException( "Invalid font charset: [" + fontCharsetType + "]" );

			return encodingCodePage;
		}
	}
}
