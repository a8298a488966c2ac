/*
 * A DOM element for one special character. It holds a SpecialCharacterType and the FontStyle it is
 * drawn in. The Bullet default on the field is always replaced by the constructor argument.
 */
using System;

namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// This class represents a special character.
	/// </summary>
	public class SpecialCharacter : DomElement
	{
		private SpecialCharacterType _type = SpecialCharacterType.Bullet;
		private FontStyle _font = null;

		public SpecialCharacter(SpecialCharacterType type, FontStyle font)
		{
			_type = type;
			_font = font;
		}

		public SpecialCharacterType Type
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
