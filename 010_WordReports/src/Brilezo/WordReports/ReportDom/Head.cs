using System;
using System.Drawing;
using System.Collections;

namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// This class represents the document header and contains both standard and custom meta-data.
	/// </summary>
	public class Head
	{
		/// <summary>
		/// Custom fonts are kept in the order they were added. AddCustomFont does not check for
		/// duplicates, so the same name can be stored more than once.
		/// </summary>
		private ArrayList _customFonts = new ArrayList();
		/// <summary>
		/// These are the registered font styles. AddFontStyle keeps them unique through
		/// FontStyle.Compare, and every lookup is a linear scan of this list.
		/// </summary>
		private ArrayList _fontStyles = new ArrayList();
		private Metadata _metadata = new Metadata();

		public Head()
		{
		}

		/// <summary>Gets document metadata</summary>
		public Metadata Metadata
		{
			get { return _metadata; }
		}

		/// <summary>
		/// Clears all data associated with this header (fonts + metadata).
		/// </summary>
		public void Clear()
		{
			// All three collections are emptied. FontStyle objects handed out earlier stay usable
			// by their holders but are no longer registered here.
			_customFonts.Clear();
			_fontStyles.Clear();
			_metadata.Clear();
		}

		/// <summary>
		/// Gets the custom fonts associated with this document.
		/// </summary>
		public CustomFont[] CustomFonts
		{
			// Each call builds a new array, so changing the returned array leaves the header's
			// list untouched.
			get { return (CustomFont[]) _customFonts.ToArray(typeof(CustomFont)); }
		}

		/// <summary>
		/// Gets all of the font styles that are associated with this document.
		/// </summary>
		public FontStyle[] FontStyles
		{
			get { return (FontStyle[]) _fontStyles.ToArray(typeof(FontStyle)); }
		}

		/// <summary>
		/// Adds a custom font to this document.
		/// </summary>
		/// <param name="name">A string containing the name of the custom font.  Case-insensitive.</param>
		/// <param name="family">A <see cref="FontFamilyType"/> value that indicates the font family.</param>
		/// <param name="charset">A <see cref="FontCharsetType"/> value that indicates the font char-set.</param>
		/// <param name="fixedWidth">True if the font is fixed-width (not proportional), False otherwise.</param>
		public void AddCustomFont(string name, FontFamilyType family, FontCharsetType charset, bool fixedWidth)
		{
			// The name is stored as given, with no check for null or for a font already added
			// under the same name.
			CustomFont ret = new CustomFont(name, family, charset, fixedWidth);
			_customFonts.Add(ret);
			return;
		}

		/// <summary>
		/// Gets a registered <see cref="FontStyle"/> with a given name.
		/// </summary>
		/// <param name="name">The name of the font style to get.  Not case-sensitive.</param>
		/// <returns>Returns a shared reference to a <see cref="FontStyle"/> object.  DO NOT modify this object, the report assumes
		/// that the properties will remain untouched.</returns>
		public FontStyle GetFontStyle(string name)
		{
			// A null name throws NullReferenceException here. Lowercasing uses the current
			// culture, and the first matching style wins.
			string key = name.ToLower();
			foreach (FontStyle fs in _fontStyles)
			{
				if (fs.StyleName.ToLower() == key)
				{
					return fs;
				}
			}
			// An unknown name throws instead of returning null, so callers need not check the
			// result.
			throw new InvalidOperationException("Unknown font style: [" + name + "].");
		}

		/// <summary>
		/// Adds a font with a specific set of properties to this report so that it may be used in other components.  Subsequent calls to this method
		/// with properties that match the ones created before it are ignored and the previously created instance is returned.
		/// </summary>
		/// <param name="face">A <see cref="FontFace"/> value indicating the font family to use.</param>
		/// <param name="size">The font size expressed in points.</param>
		/// <param name="bold">True to make the font bold, false otherwise.</param>
		/// <param name="italic">True to italicise the font, false otherwise.</param>
		/// <param name="underline">True to underline the font, false otherwise.</param>
		/// <param name="color">A <see cref="System.Drawing.Color"/> value that indicates the color to use for the text font.</param>
		/// <returns>On success, a <see cref="FontStyle"/> instance is returned.  Regardless of whether a font already exists with the given set of properties, the
		/// return value is usable.</returns>
		public FontStyle AddFontStyle(FontFace face, int size, bool bold, bool italic, bool underline, Color color)
		{
			// In every overload, properties that are not passed keep FontStyle's own defaults. All
			// overloads end in AddFontStyle(FontStyle), so they share its de-duplication.
			FontStyle fs = new FontStyle();
			fs.Face = face;
			fs.Size = size;
			fs.Bold = bold;
			fs.Italic = italic;
			fs.Underline = underline;
			fs.Color = color;
			return AddFontStyle(fs);
		}

			/// <summary>
			/// Adds a font with a specific set of properties to this report so that it may be used in other components.  Subsequent calls to this method
			/// with properties that match the ones created before it are ignored and the previously created instance is returned.
			/// </summary>
			/// <param name="face">A <see cref="FontFace"/> value indicating the font family to use.</param>
			/// <param name="size">The font size expressed in points.</param>
			/// <param name="bold">True to make the font bold, false otherwise.</param>
			/// <param name="italic">True to italicise the font, false otherwise.</param>
			/// <param name="underline">True to underline the font, false otherwise.</param>
			/// <returns>On success, a <see cref="FontStyle"/> instance is returned.  Regardless of whether a font already exists with the given set of properties, the
			/// return value is usable.</returns>
			public FontStyle AddFontStyle(FontFace face, int size, bool bold, bool italic, bool underline)
		{
			FontStyle fs = new FontStyle();
			fs.Face = face;
			fs.Size = size;
			fs.Bold = bold;
			fs.Italic = italic;
			fs.Underline = underline;
			return AddFontStyle(fs);
		}

		/// <summary>
		/// Adds a font with a specific set of properties to this report so that it may be used in other components.  Subsequent calls to this method
		/// with properties that match the ones created before it are ignored and the previously created instance is returned.
		/// </summary>
		/// <param name="face">A <see cref="FontFace"/> value indicating the font family to use.</param>
		/// <param name="size">The font size expressed in points.</param>
		/// <param name="bold">True to make the font bold, false otherwise.</param>
		/// <param name="italic">True to italicise the font, false otherwise.</param>
		/// <returns>On success, a <see cref="FontStyle"/> instance is returned.  Regardless of whether a font already exists with the given set of properties, the
		/// return value is usable.</returns>
		public FontStyle AddFontStyle(FontFace face, int size, bool bold, bool italic)
		{
			FontStyle fs = new FontStyle();
			fs.Face = face;
			fs.Size = size;
			fs.Bold = bold;
			fs.Italic = italic;
			return AddFontStyle(fs);
		}

		/// <summary>
		/// Adds a font with a specific set of properties to this report so that it may be used in other components.  Subsequent calls to this method
		/// with properties that match the ones created before it are ignored and the previously created instance is returned.
		/// </summary>
		/// <param name="face">A <see cref="FontFace"/> value indicating the font family to use.</param>
		/// <param name="size">The font size expressed in points.</param>
		/// <param name="bold">True to make the font bold, false otherwise.</param>
		/// <returns>On success, a <see cref="FontStyle"/> instance is returned.  Regardless of whether a font already exists with the given set of properties, the
		/// return value is usable.</returns>
		public FontStyle AddFontStyle(FontFace face, int size, bool bold)
		{
			FontStyle fs = new FontStyle();
			fs.Face = face;
			fs.Size = size;
			fs.Bold = bold;
			return AddFontStyle(fs);
		}

		/// <summary>
		/// Adds a font with a specific set of properties to this report so that it may be used in other components.  Subsequent calls to this method
		/// with properties that match the ones created before it are ignored and the previously created instance is returned.
		/// </summary>
		/// <param name="face">A <see cref="FontFace"/> value indicating the font family to use.</param>
		/// <param name="size">The font size expressed in points.</param>
		/// <returns>On success, a <see cref="FontStyle"/> instance is returned.  Regardless of whether a font already exists with the given set of properties, the
		/// return value is usable.</returns>
		public FontStyle AddFontStyle(FontFace face, int size)
		{
			FontStyle fs = new FontStyle();
			fs.Face = face;
			fs.Size = size;
			return AddFontStyle(fs);
		}

		/// <summary>
		/// Adds a font with a specific set of properties to this report so that it may be used in other components.  Subsequent calls to this method
		/// with properties that match the ones created before it are ignored and the previously created instance is returned.
		/// </summary>
		/// <param name="face">A <see cref="FontFace"/> value indicating the font family to use.</param>
		/// <returns>On success, a <see cref="FontStyle"/> instance is returned.  Regardless of whether a font already exists with the given set of properties, the
		/// return value is usable.</returns>
		public FontStyle AddFontStyle(FontFace face)
		{
			FontStyle fs = new FontStyle();
			fs.Face = face;
			return AddFontStyle(fs);
		}

		/// <summary>
		/// Adds a font with a specific set of properties to this report so that it may be used in other components.  Subsequent calls to this method
		/// with properties that match the ones created before it are ignored and the previously created instance is returned.
		/// </summary>
		/// <param name="face">A string containing the name of the font family to use.  Case-insensitive.</param>
		/// <param name="size">The font size expressed in points.</param>
		/// <param name="bold">True to make the font bold, false otherwise.</param>
		/// <param name="italic">True to italicise the font, false otherwise.</param>
		/// <param name="underline">True to underline the font, false otherwise.</param>
		/// <param name="color">A <see cref="System.Drawing.Color"/> value that indicates the color to use for the text font.</param>
		/// <returns>On success, a <see cref="FontStyle"/> instance is returned.  Regardless of whether a font already exists with the given set of properties, the
		/// return value is usable.</returns>
		public FontStyle AddFontStyle(string face, int size, bool bold, bool italic, bool underline, Color color)
		{
			FontStyle fs = new FontStyle();
			// The string overloads set Name rather than Face. Two styles that differ only in how
			// the face is given may therefore not compare equal.
			fs.Name = face;
			fs.Size = size;
			fs.Bold = bold;
			fs.Italic = italic;
			fs.Underline = underline;
			fs.Color = color;
			return AddFontStyle(fs);
		}

		/// <summary>
		/// Adds a font with a specific set of properties to this report so that it may be used in other components.  Subsequent calls to this method
		/// with properties that match the ones created before it are ignored and the previously created instance is returned.
		/// </summary>
		/// <param name="face">A string containing the name of the font family to use.  Case-insensitive.</param>
		/// <param name="size">The font size expressed in points.</param>
		/// <param name="bold">True to make the font bold, false otherwise.</param>
		/// <param name="italic">True to italicise the font, false otherwise.</param>
		/// <param name="underline">True to underline the font, false otherwise.</param>
		/// <returns>On success, a <see cref="FontStyle"/> instance is returned.  Regardless of whether a font already exists with the given set of properties, the
		/// return value is usable.</returns>
		public FontStyle AddFontStyle(string face, int size, bool bold, bool italic, bool underline)
		{
			FontStyle fs = new FontStyle();
			fs.Name = face;
			fs.Size = size;
			fs.Bold = bold;
			fs.Italic = italic;
			fs.Underline = underline;
			return AddFontStyle(fs);
		}

		/// <summary>
		/// Adds a font with a specific set of properties to this report so that it may be used in other components.  Subsequent calls to this method
		/// with properties that match the ones created before it are ignored and the previously created instance is returned.
		/// </summary>
		/// <param name="face">A string containing the name of the font family to use.  Case-insensitive.</param>
		/// <param name="size">The font size expressed in points.</param>
		/// <param name="bold">True to make the font bold, false otherwise.</param>
		/// <param name="italic">True to italicise the font, false otherwise.</param>
		/// <returns>On success, a <see cref="FontStyle"/> instance is returned.  Regardless of whether a font already exists with the given set of properties, the
		/// return value is usable.</returns>
		public FontStyle AddFontStyle(string face, int size, bool bold, bool italic)
		{
			FontStyle fs = new FontStyle();
			fs.Name = face;
			fs.Size = size;
			fs.Bold = bold;
			fs.Italic = italic;
			return AddFontStyle(fs);
		}

		/// <summary>
		/// Adds a font with a specific set of properties to this report so that it may be used in other components.  Subsequent calls to this method
		/// with properties that match the ones created before it are ignored and the previously created instance is returned.
		/// </summary>
		/// <param name="face">A string containing the name of the font family to use.  Case-insensitive.</param>
		/// <param name="size">The font size expressed in points.</param>
		/// <param name="bold">True to make the font bold, false otherwise.</param>
		/// <returns>On success, a <see cref="FontStyle"/> instance is returned.  Regardless of whether a font already exists with the given set of properties, the
		/// return value is usable.</returns>
		public FontStyle AddFontStyle(string face, int size, bool bold)
		{
			FontStyle fs = new FontStyle();
			fs.Name = face;
			fs.Size = size;
			fs.Bold = bold;
			return AddFontStyle(fs);
		}

		/// <summary>
		/// Adds a font with a specific set of properties to this report so that it may be used in other components.  Subsequent calls to this method
		/// with properties that match the ones created before it are ignored and the previously created instance is returned.
		/// </summary>
		/// <param name="face">A string containing the name of the font family to use.  Case-insensitive.</param>
		/// <param name="size">The font size expressed in points.</param>
		/// <returns>On success, a <see cref="FontStyle"/> instance is returned.  Regardless of whether a font already exists with the given set of properties, the
		/// return value is usable.</returns>
		public FontStyle AddFontStyle(string face, int size)
		{
			FontStyle fs = new FontStyle();
			fs.Name = face;
			fs.Size = size;
			return AddFontStyle(fs);
		}

		/// <summary>
		/// Adds a font with a specific set of properties to this report so that it may be used in other components.  Subsequent calls to this method
		/// with properties that match the ones created before it are ignored and the previously created instance is returned.
		/// </summary>
		/// <param name="face">A string containing the name of the font family to use.  Case-insensitive.</param>
		/// <returns>On success, a <see cref="FontStyle"/> instance is returned.  Regardless of whether a font already exists with the given set of properties, the
		/// return value is usable.</returns>
		public FontStyle AddFontStyle(string face)
		{
			FontStyle fs = new FontStyle();
			fs.Name = face;
			return AddFontStyle(fs);
		}

		/// <summary>
		/// Adds a font with a specific set of properties to this report so that it may be used in other components.  Subsequent calls to this method
		/// with properties that match the ones created before it are ignored and the previously created instance is returned.
		/// </summary>
		/// <param name="font">A <see cref="FontStyle"/> instance that specifies the options to use.</param>
		/// <returns>On success, the <see cref="FontStyle"/> instance is returned.  Regardless of whether a font already exists with the given set of properties, the
		/// return value is usable.</returns>
		public FontStyle AddFontStyle(FontStyle font)
		{
			// The first registered style that compares equal is returned, and the argument itself
			// is not stored.
			foreach (FontStyle fs in _fontStyles)
			{
				if (fs.Compare(font))
				{
					return fs;
				}
			}

			// A copy is stored, so the caller can keep changing its own instance without touching
			// the registered one. The copy is returned, not the argument.
			FontStyle ret = new FontStyle(font);
			_fontStyles.Add(ret);
			return ret;
		}
	}
}
