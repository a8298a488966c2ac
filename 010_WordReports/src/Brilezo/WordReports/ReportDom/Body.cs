using System;

namespace Brilezo.WordReports.ReportDom
{
	/// <summary>
	/// Document body part header (<see cref="Brilezo.WordReports.ReportDom.Body.Header"/>),
	/// content (<see cref="Brilezo.WordReports.ReportDom.Body.Content"/>) and footer (<see cref="Brilezo.WordReports.ReportDom.Body.Footer"/>).
	/// </summary>
	public class Body
	{
		/// <summary>
		/// All sizes are in 1/1440 inch. The constructor replaces these zeros with defaults.
		/// </summary>
		private int _MarginLeft = 0;
		private int _MarginRight = 0;
		private int _MarginTop = 0;
		private int _MarginBottom = 0;

		private int _PaperWidth = 0;
		private int _PaperHeight = 0;

		private bool _Landscape = false;

		private DomElements _Content = null;
		private DomElements _Header = null;
		private DomElements _Footer = null;

		/// <summary>
		/// Creates a <see cref="Body"/> instance using default header, footer and
		/// content containers and settings.
		/// </summary>
		public Body()
		{
			// These three collections have no parent, which marks them as root collections.
			_Content = new DomElements(null, null);
			_Header  = new DomElements(null, null);
			_Footer  = new DomElements(null, null);

			DefaultMargins();
			DefaultPaperSize();
		}
		/// <summary>
		/// Body content container (paragraphs, tables etc).
		/// </summary>
		public DomElements Content
		{
			get
			{
				return _Content;
			}
		}
		/// <summary>
		/// Body header container (paragraphs, tables etc).
		/// </summary>
		public DomElements Header
		{
			get
			{
				return _Header;
			}
		}
		/// <summary>
		/// Body footer container (paragraphs, tables etc).
		/// </summary>
		public DomElements Footer
		{
			get
			{
				return _Footer;
			}
		}
		/// <summary>
		/// Specifies whether the document is landscape oriented.
		/// </summary>
		public bool Landscape
		{
			get
			{
				return _Landscape;
			}
			set
			{
				_Landscape = value;
			}
		}
		/// <summary>
		/// Paper width in 1/1440 of inch.
		/// </summary>
		public int PaperWidth
		{
			get
			{
				return _PaperWidth;
			}
			set
			{
				_PaperWidth = value;
			}
		}
		/// <summary>
		/// Paper height in 1/1440 of inch.
		/// </summary>
		public int PaperHeight
		{
			set
			{
				_PaperHeight = value;
			}
			get
			{
				return _PaperHeight;
			}
		}
		/// <summary>
		/// Sets document paper standard size to one of the <see cref="PaperSizeType"/>types.
		/// </summary>
		public PaperSizeType PaperSize
		{
			// Setting this overwrites the width and height. It is write-only, so the current size
			// can only be read through PaperWidth and PaperHeight.
			set
			{
				switch (value)
				{
					case PaperSizeType.A4:
						// 11906 x 16838 twips is about 8.27 x 11.69 inches, since 11906 / 1440 is
						// about 8.27.
						PaperWidth = 11906;
						PaperHeight = 16838;
						break;
					case PaperSizeType.Executive:
						PaperWidth = 10440;
						PaperHeight = 15120;
						break;
					case PaperSizeType.Legal:
						PaperWidth = 12240;
						PaperHeight = 20160;
						break;
					case PaperSizeType.Letter:
						PaperWidth = 12240;
						PaperHeight = 15840;
						break;
					case PaperSizeType.Monarch:
						PaperWidth = 5580;
						PaperHeight = 10800;
						break;
					case PaperSizeType.DL:
						PaperWidth = 6236;
						PaperHeight = 12472;
						break;
					case PaperSizeType.A3:
						PaperWidth = 16840;
						PaperHeight = 23800;
						break;
					case PaperSizeType.A5:
						PaperWidth = 8400;
						PaperHeight = 11900;
						break;
					case PaperSizeType.B4:
						PaperWidth = 14580;
						PaperHeight = 20640;
						break;
					case PaperSizeType.B5:
						PaperWidth = 10320;
						PaperHeight = 14580;
						break;
					case PaperSizeType.Tabloid:
						PaperWidth = 15840;
						PaperHeight = 24480;
						break;
					case PaperSizeType.Ledger:
						// Ledger is the one entry stored wider than tall: Tabloid's values with
						// width and height swapped.
						PaperWidth = 24480;
						PaperHeight = 15840;
						break;
					case PaperSizeType.Statement:
						PaperWidth = 7920;
						PaperHeight = 12240;
						break;
					case PaperSizeType.Folio:
						PaperWidth = 12240;
						PaperHeight = 18720;
						break;
					case PaperSizeType.Quarto:
						PaperWidth = 12200;
						PaperHeight = 15600;
						break;
					case PaperSizeType.Size10x14:
						PaperWidth = 14400;
						PaperHeight = 20160;
						break;
					// An enum value without a case throws, so adding a PaperSizeType member
					// requires adding a case here.
					default:
						throw new InvalidOperationException("Unknown paper size.");
				}
			}
		}
		/// <summary>
		/// Page left margin in 1/1440 of inch.
		/// </summary>
		public int MarginLeft
		{
			set
			{
				_MarginLeft = value;
			}
			get
			{
				return _MarginLeft;
			}
		}
		/// <summary>
		/// Page right mergin in 1/1440 of inch.
		/// </summary>
		public int MarginRight
		{
			set
			{
				_MarginRight = value;
			}
			get
			{
				return _MarginRight;
			}
		}
		/// <summary>
		/// Page top margin in 1/1440 of inch.
		/// </summary>
		public int MarginTop
		{
			set
			{
				_MarginTop = value;
			}
			get
			{
				return _MarginTop;
			}
		}
		/// <summary>
		/// Page bottom mergin in 1/1440 of inch.
		/// </summary>
		public int MarginBottom
		{
			set
			{
				_MarginBottom = value;
			}
			get
			{
				return _MarginBottom;
			}
		}
		/// <summary>
		/// Clears document body before reusing it.
		/// </summary>
		public void Clear()
		{
			// Clear empties all three containers and restores default margins and Letter size. The
			// Landscape flag is left unchanged.
			_Content.Clear();
			_Header.Clear();
			_Footer.Clear();
			DefaultMargins();
			DefaultPaperSize();
		}
		/// <summary>
		/// Sets body margins to default (1.25 inch left and right margins, 1 inch top and bottom margins).
		/// </summary>
		public void DefaultMargins()
		{
			// 1800 twips is 1.25 inch, and 1440 twips is 1 inch.
			_MarginLeft	  = 1800;
			_MarginRight  = 1800;
			_MarginTop	  = 1440;
			_MarginBottom = 1440;
		}
		/// <summary>
		/// Sets document paper standard size to <see cref="PaperSizeType.Letter"/> (8.5 x 11 inch).
		/// </summary>
		public void DefaultPaperSize()
		{
			// Letter is 12240 x 15840 twips, which is 8.5 x 11 inches.
			PaperSize = PaperSizeType.Letter;
		}
	}
}
