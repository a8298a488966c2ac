using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Text;

using Brilezo.WordReports;
using Brilezo.WordReports.ReportDom;

namespace Brilezo.WordReports.RtfCodec
{
	/// <summary> 
	/// Writes a Document as RTF. CodecFactory creates it by name from this assembly.
	/// </summary>
	public class RtfEncoder : IEncoder
	{
		//--- STATIC ------------------------------------------------------------
		#region Static Members
		//-----------------------------------------------------------------------
		// Indexed by the enum values of FontFamilyType, AlignmentType, SpecialCharacterType and
		// PageNumberFieldType, in their declared order.
		private static readonly RtfKeyword[] _Families = {	RtfKeyword.FONT_NIL, RtfKeyword.FONT_ROMAN, RtfKeyword.FONT_SWISS,
															RtfKeyword.FONT_MODERN, RtfKeyword.FONT_SCRIPT, RtfKeyword.FONT_DECOR,
															RtfKeyword.FONT_TECH, RtfKeyword.FONT_BIDI };
		private static readonly RtfKeyword[] _Alignments = {	RtfKeyword.ALIGN_LEFT, RtfKeyword.ALIGN_RIGHT,
															RtfKeyword.ALIGN_CENTER, RtfKeyword.ALIGN_JUSTIFY };
		private static readonly RtfKeyword[] _Specials = {	RtfKeyword.EM_DASH, RtfKeyword.EN_DASH, RtfKeyword.BULLET,
															RtfKeyword.LEFT_QUOTE, RtfKeyword.RIGHT_QUOTE,
															RtfKeyword.LEFT_DOUBLE_QUOTE, RtfKeyword.RIGHT_DOUBLE_QUOTE };
		private static readonly string[] _FieldNames = { "NUMCHARS", "NUMPAGES", "NUMWORDS", "PAGE" };
		// Edges in the order top, bottom, left, right, matching _Sides.
		private static readonly BorderType[] _Sides = { BorderType.Top, BorderType.Bottom, BorderType.Left, BorderType.Right };
		private static readonly RtfKeyword[] _ParagraphEdges = {	RtfKeyword.BORDER_TOP, RtfKeyword.BORDER_BOTTOM,
																RtfKeyword.BORDER_LEFT, RtfKeyword.BORDER_RIGHT };
		private static readonly RtfKeyword[] _CellEdges = {	RtfKeyword.CELL_BORDER_TOP, RtfKeyword.CELL_BORDER_BOTTOM,
															RtfKeyword.CELL_BORDER_LEFT, RtfKeyword.CELL_BORDER_RIGHT };
		// Table cells keep their text in line with the page margin: the gap between cells is 108
		// twips and the row starts that far to the left.
		private const int CellGap = 108;
		#endregion

		//--- INSTANCE ----------------------------------------------------------
		#region Instance Members
		//-----------------------------------------------------------------------
		private Document _Document = null;
		private string _AssemblyLocation = null;
		private ColorTable _ColorTable = new ColorTable();
		private OutputWriter _Stream = null;
		// Font names in font table order; a name's index is its \f number.
		private ArrayList _Fonts = new ArrayList();
		//-----------------------------------------------------------------------
		public RtfEncoder()
		{
		}


		public bool SupportTextWriter
		{
			get { return true; }
		}


		public bool SupportFileDirect
		{
			get { return true; }
		}


		public Document Document
		{
			get { return _Document; }
			set { _Document = value; }
		}


		public string AssemblyLocation
		{
			get { return _AssemblyLocation; }
			set { _AssemblyLocation = value; }
		}


		internal ColorTable GetColorTable()
		{
			return _ColorTable;
		}


		public void Encode( string filename )
		{
			// Everything written is ASCII: other characters go out as \u escapes.
			using ( StreamWriter writer = new StreamWriter( filename, false, Encoding.ASCII ) )
				Encode( writer );
		}


		public void Encode( TextWriter text )
		{
			_ColorTable.CollectDocumentColors( _Document );
			_Fonts.Clear();
			foreach ( CustomFont font in _Document.Head.CustomFonts )
				FontIndex( font.Name );

			// The body goes into a buffer first, so that the font table ahead of it names every font
			// the body uses.
			StringWriter body = new StringWriter();
			_Stream = new OutputWriter( body );
			WriteSection( _Document.Body.Header, RtfKeyword.HEADER );
			WriteSection( _Document.Body.Footer, RtfKeyword.FOOTER );
			WriteElements( _Document.Body.Content, false );

			_Stream = new OutputWriter( text );
			_Stream.WriteCurlyBraceBegin();
			_Stream.WriteTag( RtfKeyword.RTF, 1 );
			_Stream.WriteTag( RtfKeyword.ANSI );
			_Stream.WriteTag( RtfKeyword.UNICODE_SKIP, 1 );
			_Stream.WriteTag( RtfKeyword.DEFAULT_FONT, 0 );
			_Stream.WriteNewLine();
			WriteFontTable();
			_ColorTable.WriteColorTable( _Stream );
			WriteInfo( _Document.Head.Metadata );
			WritePage( _Document.Body );
			text.Write( body.ToString() );
			_Stream.WriteCurlyBraceEnd();
			_Stream.Flush();
		}


		private int FontIndex( string name )
		{
			for ( int i = 0; i < _Fonts.Count; i++ )
			{
				if ( String.Compare( (string)_Fonts[i], name, true ) == 0 )
					return i;
			}
			return _Fonts.Add( name );
		}


		private void WriteFontTable()
		{
			_Stream.WriteCurlyBraceBegin();
			_Stream.WriteTag( RtfKeyword.FONT_TABLE );
			for ( int i = 0; i < _Fonts.Count; i++ )
			{
				string name = (string)_Fonts[i];
				CustomFont custom = null;
				foreach ( CustomFont font in _Document.Head.CustomFonts )
				{
					if ( String.Compare( font.Name, name, true ) == 0 )
						custom = font;
				}

				_Stream.WriteCurlyBraceBegin();
				_Stream.WriteTag( RtfKeyword.FONT, i );
				if ( custom == null )
				{
					_Stream.WriteTag( RtfKeyword.FONT_NIL );
					_Stream.WriteTag( RtfKeyword.FONT_CHARSET, 0 );
				}
				else
				{
					_Stream.WriteTag( _Families[(int)custom.FontFamily] );
					_Stream.WriteTag( RtfKeyword.FONT_CHARSET, FontCharsetMapper.ToCharsetCode( custom.Charset ) );
					_Stream.WriteTag( RtfKeyword.FONT_PITCH, custom.IsFixedWidth ? 1 : 2 );
				}
				_Stream.WriteText( name );
				_Stream.WriteSemi();
				_Stream.WriteCurlyBraceEnd();
			}
			_Stream.WriteCurlyBraceEnd();
			_Stream.WriteNewLine();
		}


		private void WriteInfo( Metadata data )
		{
			_Stream.WriteCurlyBraceBegin();
			_Stream.WriteTag( RtfKeyword.INFO );
			WriteDestination( RtfKeyword.TITLE, data.Title, false );
			WriteDestination( RtfKeyword.SUBJECT, data.Subject, false );
			WriteDestination( RtfKeyword.AUTHOR, data.Author, false );
			WriteDestination( RtfKeyword.MANAGER, data.Manager, false );
			WriteDestination( RtfKeyword.COMPANY, data.Company, false );
			WriteDestination( RtfKeyword.CATEGORY, data.Category, false );
			WriteDestination( RtfKeyword.KEYWORDS, data.Keywords, false );
			WriteDestination( RtfKeyword.COMMENT, data.Comments, false );
			_Stream.WriteCurlyBraceEnd();
			_Stream.WriteNewLine();
		}


		private void WritePage( Body body )
		{
			int width = body.PaperWidth;
			int height = body.PaperHeight;
			// The paper sizes are given upright; a landscape page turns them.
			if ( body.Landscape )
			{
				width = body.PaperHeight;
				height = body.PaperWidth;
				_Stream.WriteTag( RtfKeyword.LANDSCAPE );
			}
			_Stream.WriteTag( RtfKeyword.PAPER_WIDTH, width );
			_Stream.WriteTag( RtfKeyword.PAPER_HEIGHT, height );
			_Stream.WriteTag( RtfKeyword.MARGIN_LEFT, body.MarginLeft );
			_Stream.WriteTag( RtfKeyword.MARGIN_RIGHT, body.MarginRight );
			_Stream.WriteTag( RtfKeyword.MARGIN_TOP, body.MarginTop );
			_Stream.WriteTag( RtfKeyword.MARGIN_BOTTOM, body.MarginBottom );
			_Stream.WriteNewLine();
		}


		private void WriteSection( DomElements elements, RtfKeyword keyword )
		{
			if ( elements.Empty )
				return;

			_Stream.WriteCurlyBraceBegin();
			_Stream.WriteTag( keyword );
			WriteElements( elements, false );
			_Stream.WriteCurlyBraceEnd();
			_Stream.WriteNewLine();
		}


		/// <summary>
		/// Writes a run of elements. Inline elements that follow each other share one paragraph;
		/// a Paragraph or a Table starts a new one. In a table cell the last paragraph is ended by
		/// the cell mark, elsewhere by \par.
		/// </summary>
		private void WriteElements( DomElements elements, bool inTable )
		{
			// Open: a paragraph has content and no end mark yet. Own: that paragraph is a Paragraph
			// element, whose settings must not pass on to the inline elements after it.
			bool open = false;
			bool own = false;
			foreach ( DomElement element in elements )
			{
				Paragraph para = element as Paragraph;
				Table table = element as Table;
				if ( open && ( para != null || table != null || own ) )
				{
					_Stream.WriteTag( RtfKeyword.PAR );
					_Stream.WriteNewLine();
					open = false;
				}

				if ( table != null )
				{
					WriteTable( table );
					continue;
				}

				if ( !open )
					StartParagraph( inTable );
				own = ( para != null );
				if ( own )
					WriteParagraph( para );
				else
					WriteInline( element );
				open = true;
			}

			if ( open && !inTable )
			{
				_Stream.WriteTag( RtfKeyword.PAR );
				_Stream.WriteNewLine();
			}
		}


		private void StartParagraph( bool inTable )
		{
			_Stream.WriteTag( RtfKeyword.PARAGRAPH_DEFAULT );
			if ( inTable )
				_Stream.WriteTag( RtfKeyword.IN_TABLE );
		}


		private void WriteParagraph( Paragraph para )
		{
			_Stream.WriteTag( _Alignments[(int)para.Alignment] );
			WriteBorders( para.Type, _ParagraphEdges,
				new BorderFormat( para.Style, para.BorderSize, para.BorderSpacing, para.BorderColor, para.IsShadowed ) );
			if ( para.BackColor != Color.Empty )
				_Stream.WriteTag( RtfKeyword.PARAGRAPH_BACK_COLOR, _ColorTable.GetColorIndex( para.BackColor ) );
			// The paragraph's own font sizes its mark; the colour table does not hold its colour, and
			// every element inside names its own font and colour.
			WriteFont( para.Font, false );

			foreach ( DomElement element in para.Content )
				WriteInline( element );
		}


		private void WriteBorders( BorderType type, RtfKeyword[] edges, BorderFormat format )
		{
			for ( int i = 0; i < _Sides.Length; i++ )
			{
				if ( ( type & ( _Sides[i] | BorderType.Box ) ) == 0 )
					continue;
				_Stream.WriteTag( edges[i] );
				format.Write( _Stream, this );
			}
		}


		private void WriteTable( Table table )
		{
			foreach ( Row row in table )
			{
				_Stream.WriteTag( RtfKeyword.ROW_DEFAULT );
				_Stream.WriteTag( RtfKeyword.ROW_GAP, CellGap );
				_Stream.WriteTag( RtfKeyword.ROW_LEFT, -CellGap );
				int right = 0;
				for ( int i = 0; i < row.Count; i++ )
				{
					Cell cell = row[i];
					WriteBorders( cell.Type, _CellEdges, new BorderFormat( cell.Style, cell.BorderSize, -1, cell.BorderColor, false ) );
					if ( cell.BackColor != Color.Empty )
						_Stream.WriteTag( RtfKeyword.CELL_BACK_COLOR, _ColorTable.GetColorIndex( cell.BackColor ) );
					if ( cell.BackLineColor != Color.Empty )
						_Stream.WriteTag( RtfKeyword.CELL_PATTERN_COLOR, _ColorTable.GetColorIndex( cell.BackLineColor ) );
					if ( cell.Shading >= 0 )
						_Stream.WriteTag( RtfKeyword.CELL_SHADING, cell.Shading );
					right += table.Widths[i];
					_Stream.WriteTag( RtfKeyword.CELL_RIGHT, right );
				}
				_Stream.WriteNewLine();

				StartParagraph( true );
				foreach ( Cell cell in row )
				{
					WriteElements( cell.Content, true );
					_Stream.WriteTag( RtfKeyword.CELL );
				}
				_Stream.WriteTag( RtfKeyword.ROW );
				_Stream.WriteNewLine();
			}
		}


		private void WriteInline( DomElement element )
		{
			if ( element is Label )
				WriteRun( ((Label)element).Font, RtfKeyword.NONE, ((Label)element).Text );
			else if ( element is Tab )
				WriteRun( ((Tab)element).Font, RtfKeyword.TAB, null );
			else if ( element is LineBreak )
				WriteRun( ((LineBreak)element).Font, RtfKeyword.LINE, null );
			else if ( element is SpecialCharacter )
				WriteRun( ((SpecialCharacter)element).Font, _Specials[(int)((SpecialCharacter)element).Type], null );
			else if ( element is PageBreak )
				_Stream.WriteTag( RtfKeyword.PAGE );
			else if ( element is PageNumberField )
			{
				PageNumberField field = (PageNumberField)element;
				WriteField( _FieldNames[(int)field.Type], field.Font, "1", false );
			}
			else if ( element is Hyperlink )
			{
				Hyperlink link = (Hyperlink)element;
				// A bookmark target is named with the \l switch of the HYPERLINK field.
				string target = ( link.Type == HyperlinkType.Bookmark ? "\\l " : "" ) + "\"" + link.Destination + "\"";
				WriteField( "HYPERLINK " + target, link.Font, link.Text, true );
			}
			else if ( element is Bookmark )
			{
				WriteDestination( RtfKeyword.BOOKMARK_START, ((Bookmark)element).Name, true );
				WriteDestination( RtfKeyword.BOOKMARK_END, ((Bookmark)element).Name, true );
			}
			else if ( element is ImageElement )
				WritePicture( ((ImageElement)element).GetImage() );
		}


		private void WriteFont( ReportDom.FontStyle font, bool withColor )
		{
			_Stream.WriteTag( RtfKeyword.PLAIN );
			_Stream.WriteTag( RtfKeyword.FONT, FontIndex( font.Name ) );
			// RTF counts font sizes in half points.
			_Stream.WriteTag( RtfKeyword.FONT_SIZE, font.Size * 2 );
			if ( font.Bold )
				_Stream.WriteTag( RtfKeyword.BOLD );
			if ( font.Italic )
				_Stream.WriteTag( RtfKeyword.ITALIC );
			if ( font.Underline )
				_Stream.WriteTag( RtfKeyword.UNDERLINE );
			if ( withColor && font.Color != Color.Empty )
				_Stream.WriteTag( RtfKeyword.FOREGROUND_COLOR, _ColorTable.GetColorIndex( font.Color ) );
		}


		private void WriteRun( ReportDom.FontStyle font, RtfKeyword keyword, string text )
		{
			_Stream.WriteCurlyBraceBegin();
			WriteFont( font, true );
			if ( keyword != RtfKeyword.NONE )
				_Stream.WriteTag( keyword );
			if ( text != null )
				_Stream.WriteText( text );
			_Stream.WriteCurlyBraceEnd();
		}


		/// <summary>
		/// Writes a group holding one destination and its text; an ignorable one is marked \* for
		/// readers that do not know it. Null text writes nothing.
		/// </summary>
		private void WriteDestination( RtfKeyword keyword, string text, bool ignorable )
		{
			if ( text == null )
				return;

			_Stream.WriteCurlyBraceBegin();
			if ( ignorable )
				_Stream.WriteTag( RtfKeyword.DESTINATION );
			_Stream.WriteTag( keyword );
			_Stream.WriteText( text );
			_Stream.WriteCurlyBraceEnd();
		}


		/// <summary>
		/// Writes a field with its instruction and the result a reader shows until it updates it.
		/// A link's result is underlined in blue, colour 1 of every colour table.
		/// </summary>
		private void WriteField( string instruction, ReportDom.FontStyle font, string result, bool link )
		{
			_Stream.WriteCurlyBraceBegin();
			_Stream.WriteTag( RtfKeyword.FIELD );
			WriteDestination( RtfKeyword.FIELD_INSTRUCTION, instruction, true );
			_Stream.WriteCurlyBraceBegin();
			_Stream.WriteTag( RtfKeyword.FIELD_RESULT );
			_Stream.WriteCurlyBraceBegin();
			WriteFont( font, true );
			if ( link )
			{
				_Stream.WriteTag( RtfKeyword.UNDERLINE );
				_Stream.WriteTag( RtfKeyword.FOREGROUND_COLOR, 1 );
			}
			_Stream.WriteText( result );
			_Stream.WriteCurlyBraceEnd();
			_Stream.WriteCurlyBraceEnd();
			_Stream.WriteCurlyBraceEnd();
		}


		/// <summary>
		/// Writes an image as a Windows metafile (mapping mode 8, anisotropic) that draws the
		/// image's pixels, shown at 96 pixels to the inch.
		/// </summary>
		private void WritePicture( Image image )
		{
			int width = image.Width;
			int height = image.Height;
			_Stream.WriteCurlyBraceBegin();
			_Stream.WriteTag( RtfKeyword.PICTURE );
			_Stream.WriteTag( RtfKeyword.WINDOWS_METAFILE, 8 );
			// The metafile's extent is given in 0.01 mm, the size to show in twips.
			_Stream.WriteTag( RtfKeyword.PICTURE_WIDTH, width * 2540 / 96 );
			_Stream.WriteTag( RtfKeyword.PICTURE_HEIGHT, height * 2540 / 96 );
			_Stream.WriteTag( RtfKeyword.PICTURE_WIDTH_GOAL, width * 15 );
			_Stream.WriteTag( RtfKeyword.PICTURE_HEIGHT_GOAL, height * 15 );
			_Stream.WriteNewLine();

			BmpWriter bmp = new BmpWriter( _Stream, image );
			bmp.SaveDeviceContext();
			bmp.SetWindowOrigin( 0, 0 );
			bmp.SetWindowExtent( height, width );
			bmp.SetAnisotropicMode();
			bmp.WriteBitmap();
			bmp.RestoreDeviceContext();
			bmp.Close();
			_Stream.WriteCurlyBraceEnd();
		}
		#endregion
	}
}
