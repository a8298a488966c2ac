namespace Brilezo.WordReports
{
	/// <summary>
	/// Defines a structure that describes a Custom Font used in a WordReports document.
	/// </summary>
	public class CustomFont
	{
		/// <summary>
		/// This is a plain holder with no validation. All properties stay writable after
		/// construction.
		/// </summary>
		private string _fontname = null;
		private FontFamilyType _family = FontFamilyType.Default;
		private FontCharsetType _charset = FontCharsetType.Ansi;
		private bool _fixedWidth = false;

		/// <summary>
		/// Constructs a <see cref="CustomFont"/> object.
		/// </summary>
		/// <param name="name">A string representing the name of the font.</param>
		/// <param name="family">A <see cref="FontFamilyType"/> value representing the font family.</param>
		/// <param name="charset">A <see cref="FontCharsetType"/> value representing the font charset.</param>
		/// <param name="fixedWidth">True if the font is fixed-width (not proportional), False otherwise.</param>
		public CustomFont(string name, FontFamilyType family, FontCharsetType charset, bool fixedWidth)
		{
			_fontname = name;
			_family = family;
			_charset = charset;
			_fixedWidth = fixedWidth;
		}

		/// <summary>Gets or sets the font family.</summary>
		public FontFamilyType FontFamily
		{
			get { return _family; }
			set { _family = value; }
		}

		/// <summary>Gets or sets the font character set.</summary>
		public FontCharsetType Charset
		{
			get { return _charset; }
			set { _charset = value; }
		}

		/// <summary>Gets or sets a value indicating whether the font is fixed-width (not proportional).</summary>
		public bool IsFixedWidth
		{
			get { return _fixedWidth; }
			set { _fixedWidth = value; }
		}

		/// <summary>Gets or sets the font name.</summary>
		public string Name
		{
			get { return _fontname; }
			set { _fontname = value; }
		}
	}
}
