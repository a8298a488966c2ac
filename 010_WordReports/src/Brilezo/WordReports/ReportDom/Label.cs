namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// This class represents a fragment of text with a custom style (font).
	/// </summary>
	public class Label : DomElement
	{
		/// <summary>
		/// The text is settable after construction, but the font is fixed.
		/// </summary>
		private string _text = null;
		private FontStyle _font = null;

		public Label(string text, FontStyle font)
		{
			_text = text;
			_font = font;
		}

		/// <summary>
		/// Gets the text represented by this object.
		/// </summary>
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}

		/// <summary>
		/// Gets the <see cref="FontStyle"/> that is used to draw out the text of this object.
		/// </summary>
		public FontStyle Font
		{
			get { return _font; }
		}
	}
}
