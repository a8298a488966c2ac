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
		/// DEFAULT, so this method never throws.
		/// </summary>
		public static FontCharsetType FromCharsetCode( int encodingCodePage )
		{
			// Code 1 and every unknown code both give DEFAULT, so going back from DEFAULT always
			// yields 1.
			FontCharsetType fontCharsetType = FontCharsetType.DEFAULT;
			switch ( encodingCodePage )
			{
				case 0 :   fontCharsetType = FontCharsetType.ANSI;							break;
				case 1 :   fontCharsetType = FontCharsetType.DEFAULT;						break;
				case 2 :   fontCharsetType = FontCharsetType.SYMBOL;						break;
				case 3 :   fontCharsetType = FontCharsetType.INVALID;						break;
				case 77 :  fontCharsetType = FontCharsetType.MAC;							break;
				case 128 : fontCharsetType = FontCharsetType.SHIFTJIS;						break;
				case 129 : fontCharsetType = FontCharsetType.HANGEUL;						break;
				case 130 : fontCharsetType = FontCharsetType.JOHAB;							break;
				case 134 : fontCharsetType = FontCharsetType.GB2313;						break;
				case 136 : fontCharsetType = FontCharsetType.CHINESEBIG5;					break;
				case 161 : fontCharsetType = FontCharsetType.GREEK;							break;
				case 162 : fontCharsetType = FontCharsetType.TURKISH;						break;
				case 163 : fontCharsetType = FontCharsetType.VIETNAMESE;					break;
				case 177 : fontCharsetType = FontCharsetType.HEBREW;						break;
				case 178 : fontCharsetType = FontCharsetType.ARABIC;						break;
				case 179 : fontCharsetType = FontCharsetType.ARABICTRADITIONAL;				break;
				case 180 : fontCharsetType = FontCharsetType.ARABICUSER;					break;
				case 181 : fontCharsetType = FontCharsetType.HEBREWUSER;					break;
				case 186 : fontCharsetType = FontCharsetType.BALTIC;						break;
				case 204 : fontCharsetType = FontCharsetType.RUSSIAN;						break;
				case 222 : fontCharsetType = FontCharsetType.THAI;							break;
				case 238 : fontCharsetType = FontCharsetType.EASTEUROPE;					break;
				case 254 : fontCharsetType = FontCharsetType.PC437;							break;
				case 255 : fontCharsetType = FontCharsetType.OEMLATINI;						break;
			}
			return fontCharsetType;
		}


		/// <summary>
		/// This is the reverse of FromCharsetCode. For every value listed here,
		/// FromCharsetCode(ToCharsetCode(x)) returns x.
		/// </summary>
		public static int ToCharsetCode( FontCharsetType fontCharsetType )
		{
			// The initial -1 marks an enum value with no mapping, which makes the method throw
			// below.
			int encodingCodePage = -1;
			switch ( fontCharsetType )
			{
				case FontCharsetType.ANSI :				encodingCodePage = 0;						break;
				case FontCharsetType.DEFAULT :			encodingCodePage = 1;						break;
				case FontCharsetType.SYMBOL :			encodingCodePage = 2;						break;
				case FontCharsetType.INVALID :			encodingCodePage = 3;						break;
				case FontCharsetType.MAC :				encodingCodePage = 77;						break;
				case FontCharsetType.SHIFTJIS:			encodingCodePage = 128;						break;
				case FontCharsetType.HANGEUL:			encodingCodePage = 129;						break;
				case FontCharsetType.JOHAB:				encodingCodePage = 130;						break;
				case FontCharsetType.GB2313:			encodingCodePage = 134;						break;
				case FontCharsetType.CHINESEBIG5:		encodingCodePage = 136;						break;
				case FontCharsetType.GREEK:				encodingCodePage = 161;						break;
				case FontCharsetType.TURKISH:			encodingCodePage = 162;						break;
				case FontCharsetType.VIETNAMESE:		encodingCodePage = 163;						break;
				case FontCharsetType.HEBREW:			encodingCodePage = 177;						break;
				case FontCharsetType.ARABIC:			encodingCodePage = 178;						break;
				case FontCharsetType.ARABICTRADITIONAL:	encodingCodePage = 179;						break;
				case FontCharsetType.ARABICUSER:		encodingCodePage = 180;						break;
				case FontCharsetType.HEBREWUSER:		encodingCodePage = 181;						break;
				case FontCharsetType.BALTIC:			encodingCodePage = 186;						break;
				case FontCharsetType.RUSSIAN:			encodingCodePage = 204;						break;
				case FontCharsetType.THAI:				encodingCodePage = 222;						break;
				case FontCharsetType.EASTEUROPE:		encodingCodePage = 238;						break;
				case FontCharsetType.PC437:				encodingCodePage = 254;						break;
				case FontCharsetType.OEMLATINI:			encodingCodePage = 255;						break;
			}

			// An unmapped charset throws, so a new enum member must be added here and in
			// FromCharsetCode.
			if ( encodingCodePage < 0 )
				throw new InvalidOperationException( "Invalid font charset: [" + fontCharsetType + "]" );

			return encodingCodePage;
		}
	}
}
