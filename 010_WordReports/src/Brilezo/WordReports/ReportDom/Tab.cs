namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// This class represents a TAB character.
	/// </summary>
	public class Tab : DomElement
	{
		/// <summary>
		/// Only a font is kept, which sizes the tab's white-space.
		/// </summary>
		private FontStyle _font = null;

		public Tab(FontStyle font)
		{
			_font = font;
		}

		/// <summary>
		/// Gets the font to use to draw the white-space of the tab field.
		/// </summary>
		public FontStyle Font
		{
			get { return _font; }
		}
	}
}
