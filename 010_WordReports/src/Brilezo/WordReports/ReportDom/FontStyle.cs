using System;
using System.Drawing;
using System.Text;

namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// A font style.
	/// </summary>
	public class FontStyle
	{
		private int _Size = 12;
		private bool _Bold = false;
		private bool _Italic = false;
		private bool _Underline = false;
		private Color _Color = Color.Black;
		private string _Name = "Times New Roman";
		private string _StyleName = null;

		/// <summary>
		/// Creates a font style using default settings: 12pt, 'Times New Roman', black color and regular (non-bold nor italic) appearance.
		/// </summary>
		public FontStyle()
		{
		}
		/// <summary>
		/// Creates a font style by copying the provided font style.
		/// </summary>
		/// <param name="font">Another font style.</param>
		public FontStyle(FontStyle font)
		{
			// This goes through the Name setter, so a known face is normalised to its canonical
			// name. Copy assigns the field directly instead. StyleName is not copied by either.
			Name = (string)font._Name.Clone();
			_Size = font._Size;
			_Bold =	font._Bold;
			_Italic = font._Italic;
			_Underline = font._Underline;
			_Color = font._Color;
		}
		/// <summary>
		/// Font family/face name (e.g. 'Times New Roman').
		/// </summary>
		/// <remarks> Note that setting the font name automatically sets (or updates) the font face. Do not use font names not installed with Windows terminal services.</remarks>
		public string Name
		{
			set
			{
				// Names matching a known face are stored in their canonical form. Any other name
				// is stored as given.
				FontFace face = FontFaceNames.ToFontFace(value);
				if (FontFace.Custom != face)
				{
					_Name = FontFaceNames.ToFontName(face);
					return;
				}
				_Name = value;
			}
			get
			{
				return _Name;
			}
		}
		/// <summary>
		/// Font face.
		/// </summary>
		/// <remarks> 
		/// Changing <see cref="FontStyle.Face"/> simultaneously updates the name
		/// (see <see cref="Name"/>). <see cref="FontStyle.Face"/> values are limited to
		/// pre-defined values found in the <see cref="FontFace"/> enumeration table.
		/// <br/>
		/// Use <see cref="Name"/> to set custom font names.
		/// </remarks>
		public FontFace Face
		{
			set
			{
				// Custom has no name to map to, so it is rejected here.
				if (FontFace.Custom == value)
					throw new InvalidOperationException("Can't set custom font by face (use font name).");

				_Name = FontFaceNames.ToFontName(value);
			}
			get
			{
				return FontFaceNames.ToFontFace(_Name);
			}
		}
		/// <summary>
		/// Use StyleName to specify a unique identifier for add'l auto-style of comman label styles (i.e. : font name, size, style, color others that are not supported by Word or WordPad)
		/// </summary>
		public string StyleName
		{
			set
			{
				_StyleName = value;
			}
			get
			{
				// Without an explicit style name, one is built from the current settings. It
				// changes whenever those settings change.
				if (_StyleName == null)
					return _BuildName();

				return _StyleName;
			}
		}
		/// <summary>
		/// Font color.
		/// </summary>
		public Color Color
		{
			set
			{
				_Color = value;
			}
			get
			{
				return _Color;
			}
		}
		/// <summary>
		/// Font size in points.
		/// </summary>
		public int Size
		{
			set
			{
				_Size = value;
			}
			get
			{
				return _Size;
			}
		}
		/// <summary>
		/// Bold appearance.
		/// </summary>
		/// <remarks>Note that some (bold) custom fonts already have bold contours. Setting Bold will result in 'extra-bold' letters in such cases.</remarks>
		public bool Bold
		{
			set
			{
				_Bold = value;
			}
			get
			{
				return _Bold;
			}
		}
		/// <summary>
		/// Italic appearance.
		/// </summary>
		public bool Italic
		{
			set
			{
				_Italic = value;
			}
			get
			{
				return _Italic;
			}
		}
		/// <summary>
		/// Underlined appearance.
		/// </summary>
		public bool Underline
		{
			set
			{
				_Underline = value;
			}
			get
			{
				return _Underline;
			}
		}
		/// <summary>
		/// Clones the provided font style (copies all properties).
		/// </summary>
		/// <param name="font">Another font style.</param>
		public void Copy(FontStyle font)
		{
			_Name = (string)font._Name.Clone();
			_Size = font._Size;
			_Bold =	font._Bold;
			_Italic = font._Italic;
			_Underline = font._Underline;
			_Color = font._Color;
		}
		/// <summary>
		/// Compares parameter font style with present style.
		/// </summary>
		/// <param name="font">Another font style.</param>
		/// <returns>True if the two styles are identical, False otherwise.</returns>
		public bool Compare(FontStyle font)
		{
			// StyleName is not compared. Two fonts differing only in style name count as equal,
			// for example when labels are merged.
			if (_Name != font._Name)
				return false;
			if (_Size != font._Size)
				return false;
			if (_Bold != font._Bold)
				return false;
			if (_Italic != font._Italic)
				return false;
			if (_Underline != font._Underline)
				return false;
			// Color equality also compares how the colour was created. A named colour and the same
			// ARGB value as an unnamed colour differ.
			if (_Color != font._Color)
				return false;

			return true;
		}
		/// <summary>
		/// Builds a style name from the font name, size, appearance and color.
		/// </summary>
		private string _BuildName()
		{
			StringBuilder sb = new StringBuilder();

			// Example: Arial, 10pt, bold, red gives "Arial10BFF0000". Size 12 and black add
			// nothing.
			string face = _Name.Replace(" ", null);
			sb.Append(face);
			if (_Size != 12)
				sb.Append(_Size);
			if (_Bold)
				sb.Append("B");
			if (_Italic)
				sb.Append("I");
			if (_Underline)
				sb.Append("U");

			if (_Color != Color.Black)
			{
				sb.Append(_Color.R.ToString("X2"));
				sb.Append(_Color.G.ToString("X2"));
				sb.Append(_Color.B.ToString("X2"));
			}
			return sb.ToString();
		}
	}
}
