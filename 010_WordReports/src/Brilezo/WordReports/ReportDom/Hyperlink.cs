using System;

namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// This class represents a fragment of text that forms a valid link.
	/// </summary>
	public class Hyperlink : DomElement
	{
		private string _destination = null;
		private string _text = null;
		private HyperlinkType _type = HyperlinkType.Url;
		private FontStyle _style = null;

		public Hyperlink(string destination, string text, HyperlinkType type, FontStyle font)
		{
			_destination = destination;
			_text = text;
			_type = type;
			_style = font;
			// Only Url destinations are parsed. Bookmark and other types are stored without
			// checks.
			if (_type == HyperlinkType.Url)
			{
				// Check URL for proper form.
				this.CheckUrl();
			}
		}

		/// <summary>
		/// Gets the URL pointed to by this <see cref="Hyperlink"/>.
		/// </summary>
		public string Destination
		{
			get { return _destination; }
		}

		/// <summary>
		/// Gets the text that represents the link.
		/// </summary>
		public string Text
		{
			get { return _text; }
		}

		/// <summary>
		/// Gets a value indicating whether the <see cref="Hyperlink"/> points to an outside object or a bookmark defined in the actual document.
		/// </summary>
		public HyperlinkType Type
		{
			get { return _type; }
		}

		/// <summary>
		/// Gets the <see cref="FontStyle"/> to use to display the hyperlink.
		/// </summary>
		public FontStyle Font
		{
			get { return _style; }
		}

		private void CheckUrl()
		{
			// The Uri is built only for its exception. A null destination throws
			// ArgumentNullException, and a malformed or relative one throws UriFormatException.
			Uri u = new Uri(_destination);
		}
	}
}
