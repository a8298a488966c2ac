using System;
using System.Drawing;

namespace Brilezo.WordReports.ReportDom
{
	public class Paragraph : DomElement
	{
		private BorderType	_border = BorderType.None;
		private BorderStyle	_style = BorderStyle.Single;
		/// <summary>
		/// These are the default border width and the default gap between border and content. The
		/// shown code gives no unit.
		/// </summary>
		private int			_borderSize = 30;
		private int			_borderSpacing = 20;
		/// <summary>
		/// Color.Empty means no border color and no background color are set.
		/// </summary>
		private System.Drawing.Color	_borderColor = Color.Empty;
		private System.Drawing.Color	_backColor = Color.Empty;
		private bool			_shadowed = false;
		private AlignmentType	_align = AlignmentType.Left;
		/// <summary>
		/// This is the container that holds the paragraph.
		/// </summary>
		private DomElements		_parent = null;
		private DomElements		_content = null;
		private FontStyle		_font = null;

		public Paragraph(DomElements parent, FontStyle font)
		{
			_parent = parent;
			// The content container gets a null first argument and this paragraph as its second,
			// so nested elements refer back to the paragraph.
			_content = new DomElements(null, this);
			_font = font;
		}

		/// <summary>Gets the parent object.</summary>
		public DomElements Parent
		{
			get { return _parent; }
		}

		/// <summary>Gets the content bucket.</summary>
		public DomElements Content
		{
			get { return _content; }
		}

		/// <summary>Gets or sets the border type/location.</summary>
		public BorderType Type
		{
			get { return _border; }
			set { _border = value; }
		}

		/// <summary>Gets or sets the border style.</summary>
		public BorderStyle Style
		{
			get { return _style; }
			set { _style = value; }
		}

		/// <summary>Gets or sets the size of the border.</summary>
		public int BorderSize
		{
			get { return _borderSize; }
			set { _borderSize = value; }
		}

		/// <summary>Gets or sets the space between the border and the content.</summary>
		public int BorderSpacing
		{
			get { return _borderSpacing; }
			set { _borderSpacing = value; }
		}

		/// <summary>Gets or sets the border color.</summary>
		public System.Drawing.Color BorderColor
		{
			get { return _borderColor; }
			set { _borderColor = value; }
		}

		/// <summary>Gets or sets the background color.</summary>
		public System.Drawing.Color BackColor
		{
			get { return _backColor; }
			set { _backColor = value; }
		}

		/// <summary>Gets or sets a value indicating whether a 3D shadow effect should be rendered around the paragraph.</summary>
		public bool IsShadowed
		{
			get { return _shadowed; }
			set { _shadowed = value; }
		}

		/// <summary>Gets or sets the alignment type.</summary>
		public AlignmentType Alignment
		{
			get { return _align; }
			set { _align = value; }
		}

		/// <summary>
		/// Gets the initial font object which all elements contained in this paragraph will use.
		/// </summary>
		public FontStyle Font
		{
			get { return _font; }
		}
	}
}
