using System;
using System.Drawing;
using Brilezo.WordReports;

namespace Brilezo.WordReports.RtfCodec
{
	/// <summary> 
	/// Specifies how the document is to represent borders.
	/// </summary>
	internal class BorderFormat
	{
		//--- INSTANCE ----------------------------------------------------------
		#region Instance Members
		//-----------------------------------------------------------------------
		private BorderStyle _BorderStyle = BorderStyle.NONE;
		private int _BorderSize = -1;
		private int _Spacing = -1;
		private Color _Color = Color.Empty;
		private bool _IsShadowed = false;
		private OutputWriter _Stream = null;
		//-----------------------------------------------------------------------
		public BorderFormat(	BorderStyle style, 
								int borderSize, 
								int spacing, 
								Color color, 
								bool isShadowed )
		{
			_BorderStyle = style;
			_BorderSize = borderSize;
			_Spacing = spacing;
			_Color = color;
			_IsShadowed = isShadowed;
		}


		public void Write( OutputWriter Stream, RtfEncoder Encoder )
		{
			_Stream = Stream;

			// The shadow and style tags come before the width, spacing and colour tags.
			BorderShadow();

			// A negative size or spacing means it is unset, and no tag is emitted for it.
			if ( _BorderSize >= 0 )
				_Stream.WriteTag( RtfKeyword.BORDER_WIDTH, _BorderSize );

			if ( _Spacing >= 0 )
				_Stream.WriteTag( RtfKeyword.BORDER_SPACING, _Spacing );

			// The colour must already be in the document's colour table, or GetColorIndex throws.
			// CollectDocumentColors has to run before borders are written.
			if ( _Color != Color.Empty )
			{
				int colorIndex = Encoder.GetColorTable().GetColorIndex( _Color );
				_Stream.WriteTag( RtfKeyword.BORDER_COLOR, colorIndex );
			}

			// The space ends the last control word so that the text after it is not read as part
			// of it.
			_Stream.WriteSpace();
		}


		private void BorderShadow()
		{
			if ( _IsShadowed )
				_Stream.WriteTag( RtfKeyword.BORDER_SHADOW );

			RtfKeyword rtfTag = RtfKeyword.NONE;
			switch ( _BorderStyle )
			{
				case BorderStyle.NONE:				rtfTag = RtfKeyword.NO_BORDERS;		break;
				case BorderStyle.SINGLE:			rtfTag = RtfKeyword.SINGLE_BORDERS;	break;
				case BorderStyle.THICK:				rtfTag = RtfKeyword.THICK_BORDERS;	break;
				case BorderStyle.DOUBLE:			rtfTag = RtfKeyword.DOUBLE_BORDERS;	break;
				case BorderStyle.HAIRLINE:			rtfTag = RtfKeyword.HAIR_BORDERS;	break;
				case BorderStyle.DOT_LINE:			rtfTag = RtfKeyword.DOTTED_BORDERS;	break;
				case BorderStyle.DASH_LINE:			rtfTag = RtfKeyword.DASHED_BORDERS;	break;
				case BorderStyle.DOT_DASH_LINE:		rtfTag = RtfKeyword.DOT_DASH_BORDERS;	break;
				case BorderStyle.TRIPLE_DOTTED_LINE:rtfTag = RtfKeyword.TRIPLE_DOT_BORDERS;	break;
				case BorderStyle.WAVE_DOUBLE_LINE:	rtfTag = RtfKeyword.WAVE_DOUBLE_BORDERS; break;
				case BorderStyle.WAVE_LINE:			rtfTag = RtfKeyword.WAVE_BORDERS;		break;
				case BorderStyle.DOUBLE_DASH_LINE:	rtfTag = RtfKeyword.DOUBLE_DASHED_BORDERS;break;
				case BorderStyle.THICK_THIN_SMALL_LINE:rtfTag = RtfKeyword.THICK_THIN_SMALL;break;
				case BorderStyle.THIN_THICK_SMALL_LINE:rtfTag = RtfKeyword.THIN_THICK_SMALL;break;
				case BorderStyle.THIN_THICK_THIN_SMALL_LINE:rtfTag = RtfKeyword.THIN_THICK_THIN_SMALL; break;
				case BorderStyle.THICK_THIN_LARGE_LINE:rtfTag = RtfKeyword.THICK_THIN_LARGE;break;
			}

			// Any style that is not listed in the switch ends up here and throws, instead of
			// writing a border with no style.
			if ( rtfTag == RtfKeyword.NONE )
				throw new InvalidOperationException( "Unknown border style: [" + _BorderStyle + "]" );

			_Stream.WriteTag( rtfTag );
		}
		#endregion
	}
}
