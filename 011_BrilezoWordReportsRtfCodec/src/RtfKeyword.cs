namespace Brilezo.WordReports.RtfCodec
{
	/// <summary>
	/// The RTF control words the encoder writes. RtfKeywordText gives the text of each.
	/// </summary>
	internal enum RtfKeyword
	{
		NONE,
		RTF, ANSI, UNICODE_SKIP, DEFAULT_FONT, DESTINATION,
		FONT_TABLE, FONT, FONT_NIL, FONT_ROMAN, FONT_SWISS, FONT_MODERN, FONT_SCRIPT, FONT_DECOR, FONT_TECH, FONT_BIDI,
		FONT_CHARSET, FONT_PITCH,
		COLOR_TABLE, COLOR_TABLE_RED, COLOR_TABLE_GREEN, COLOR_TABLE_BLUE,
		INFO, TITLE, SUBJECT, AUTHOR, MANAGER, COMPANY, CATEGORY, KEYWORDS, COMMENT,
		PAPER_WIDTH, PAPER_HEIGHT, MARGIN_LEFT, MARGIN_RIGHT, MARGIN_TOP, MARGIN_BOTTOM, LANDSCAPE,
		HEADER, FOOTER,
		PARAGRAPH_DEFAULT, PLAIN, PAR, LINE, TAB, PAGE, UNICODE,
		ALIGN_LEFT, ALIGN_RIGHT, ALIGN_CENTER, ALIGN_JUSTIFY,
		FONT_SIZE, BOLD, ITALIC, UNDERLINE, FOREGROUND_COLOR, PARAGRAPH_BACK_COLOR,
		BORDER_TOP, BORDER_BOTTOM, BORDER_LEFT, BORDER_RIGHT,
		BORDER_WIDTH, BORDER_SPACING, BORDER_COLOR, BORDER_SHADOW,
		SINGLE_BORDERS, DOUBLE_BORDERS, DOTTED_BORDERS, DASHED_BORDERS, SMALL_DASH_BORDERS, DOT_DASH_BORDERS,
		TRIPLE_DOT_BORDERS, TRIPLE_BORDERS, THICK_THIN_SMALL, THIN_THICK_SMALL, THIN_THICK_THIN_SMALL,
		WAVE_BORDERS, WAVE_DOUBLE_BORDERS, STRIPED_BORDERS, EMBOSS_BORDERS, ENGRAVE_BORDERS,
		ROW_DEFAULT, ROW_GAP, ROW_LEFT, IN_TABLE, CELL, ROW, CELL_RIGHT,
		CELL_BORDER_TOP, CELL_BORDER_BOTTOM, CELL_BORDER_LEFT, CELL_BORDER_RIGHT,
		CELL_BACK_COLOR, CELL_PATTERN_COLOR, CELL_SHADING,
		FIELD, FIELD_INSTRUCTION, FIELD_RESULT, BOOKMARK_START, BOOKMARK_END,
		EM_DASH, EN_DASH, BULLET, LEFT_QUOTE, RIGHT_QUOTE, LEFT_DOUBLE_QUOTE, RIGHT_DOUBLE_QUOTE,
		PICTURE, WINDOWS_METAFILE, PICTURE_WIDTH, PICTURE_HEIGHT, PICTURE_WIDTH_GOAL, PICTURE_HEIGHT_GOAL
	}


	internal class RtfKeywordText
	{
		/// <summary>
		/// One entry per RtfKeyword member, in the order of the enum.
		/// </summary>
		private static readonly string[] _Text =
		{
			null,
			"rtf", "ansi", "uc", "deff", "*",
			"fonttbl", "f", "fnil", "froman", "fswiss", "fmodern", "fscript", "fdecor", "ftech", "fbidi",
			"fcharset", "fprq",
			"colortbl", "red", "green", "blue",
			"info", "title", "subject", "author", "manager", "company", "category", "keywords", "doccomm",
			"paperw", "paperh", "margl", "margr", "margt", "margb", "landscape",
			"header", "footer",
			"pard", "plain", "par", "line", "tab", "page", "u",
			"ql", "qr", "qc", "qj",
			"fs", "b", "i", "ul", "cf", "cbpat",
			"brdrt", "brdrb", "brdrl", "brdrr",
			"brdrw", "brsp", "brdrcf", "brdrsh",
			"brdrs", "brdrdb", "brdrdot", "brdrdash", "brdrdashsm", "brdrdashd",
			"brdrdashdd", "brdrtriple", "brdrthtnsg", "brdrtnthsg", "brdrtnthtnsg",
			"brdrwavy", "brdrwavydb", "brdrdashdotstr", "brdremboss", "brdrengrave",
			"trowd", "trgaph", "trleft", "intbl", "cell", "row", "cellx",
			"clbrdrt", "clbrdrb", "clbrdrl", "clbrdrr",
			"clcbpat", "clcfpat", "clshdng",
			"field", "fldinst", "fldrslt", "bkmkstart", "bkmkend",
			"emdash", "endash", "bullet", "lquote", "rquote", "ldblquote", "rdblquote",
			"pict", "wmetafile", "picw", "pich", "picwgoal", "pichgoal"
		};


		public static string Get( RtfKeyword keyword )
		{
			return _Text[(int)keyword];
		}
	}
}
