/*
 * A DOM element for a page-number field. It pairs a PageNumberFieldType, which stays settable
 * after construction, with the shared FontStyle used to render the number.
 */
using System;

namespace Brilezo.WordReports.ReportDom
{
	public class PageNumberField : DomElement
	{
		private PageNumberFieldType _type = PageNumberFieldType.Characters;
		private FontStyle _font = null;

		public PageNumberField(PageNumberFieldType type, FontStyle font)
		{
			_type = type;
			_font = font;
		}

		public PageNumberFieldType Type
		{
			get { return _type; }
			set { _type = value; }
		}

		public FontStyle Font
		{
			get { return _font; }
		}
	}
}
