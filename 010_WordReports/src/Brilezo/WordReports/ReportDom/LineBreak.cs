namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// This class represents a line-feed character.
	/// </summary>
	public class LineBreak : DomElement
	{
		/// <summary>
		/// Only a font is kept, which sizes the break's white-space.
		/// </summary>
		private FontStyle _font = null;

		public LineBreak(FontStyle font)
		{
			_font = font;
		}

		/// <summary>
		/// Gets the font to use to draw the white-space of the line field.
		/// </summary>
		public FontStyle Font
		{
			get { return _font; }
		}
	}
}
