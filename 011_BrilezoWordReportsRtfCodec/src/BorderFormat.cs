/*
 * Holds one border's settings and writes them as RTF control words: the shadow flag, the style,
 * then width, spacing and color only when they are set, closed by a space. The color is looked up
 * in the encoder's color table, so it must have been collected there before Write runs, or
 * GetColorIndex throws.
 */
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
		private BorderStyle _BorderStyle = BorderStyle.Single;
		/// <summary>
		/// -1 means unset; Write skips any negative width or spacing.
		/// </summary>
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
			// Kept in a field so BorderShadow writes to the same stream.
			_Stream = Stream;

			BorderShadow();

			if ( _BorderSize >= 0 )
				_Stream.WriteTag( RtfKeyword.BORDER_WIDTH, _BorderSize );

			if ( _Spacing >= 0 )
				_Stream.WriteTag( RtfKeyword.BORDER_SPACING, _Spacing );

			if ( _Color != Color.Empty )
			{
				// The index written is the color's position in the table that WriteColorTable
				// emits.
				int colorIndex = Encoder.GetColorTable().GetColorIndex( _Color );
				_Stream.WriteTag( RtfKeyword.BORDER_COLOR, colorIndex );
			}

			// The trailing space ends the last control word so that following text is not read as
			// part of it.
			_Stream.WriteSpace();
		}


		private void BorderShadow()
		{
			if ( _IsShadowed )
				_Stream.WriteTag( RtfKeyword.BORDER_SHADOW );

			RtfKeyword rtfTag = RtfKeyword.NONE;
			switch ( _BorderStyle )
			{
				case BorderStyle.Single:			rtfTag = RtfKeyword.SINGLE_BORDERS;	break;
				case BorderStyle.Double:			rtfTag = RtfKeyword.DOUBLE_BORDERS;	break;
				case BorderStyle.Dotted:			rtfTag = RtfKeyword.DOTTED_BORDERS;	break;
				case BorderStyle.Dashed:			rtfTag = RtfKeyword.DASHED_BORDERS;	break;
				case BorderStyle.SmallDash:			rtfTag = RtfKeyword.SMALL_DASH_BORDERS;	break;
				case BorderStyle.DotDash:			rtfTag = RtfKeyword.DOT_DASH_BORDERS;	break;
				case BorderStyle.DotDotDash:		rtfTag = RtfKeyword.TRIPLE_DOT_BORDERS;	break;
				case BorderStyle.Triple:			rtfTag = RtfKeyword.TRIPLE_BORDERS;	break;
				case BorderStyle.ThickThin:			rtfTag = RtfKeyword.THICK_THIN_SMALL;break;
				case BorderStyle.ThinThick:			rtfTag = RtfKeyword.THIN_THICK_SMALL;break;
				case BorderStyle.ThinThickThin:		rtfTag = RtfKeyword.THIN_THICK_THIN_SMALL; break;
				case BorderStyle.Wavy:				rtfTag = RtfKeyword.WAVE_BORDERS;		break;
				case BorderStyle.DoubleWavy:		rtfTag = RtfKeyword.WAVE_DOUBLE_BORDERS; break;
				case BorderStyle.Striped:			rtfTag = RtfKeyword.STRIPED_BORDERS;	break;
				case BorderStyle.Emboss:			rtfTag = RtfKeyword.EMBOSS_BORDERS;	break;
				case BorderStyle.Engrave:			rtfTag = RtfKeyword.ENGRAVE_BORDERS;	break;
			}

			// A style that matches no case leaves NONE and fails here, rather than writing a
			// border with no style word.
			if ( rtfTag == RtfKeyword.NONE )
				throw new InvalidOperationException( "Unknown border style: [" + _BorderStyle + "]" );

			_Stream.WriteTag( rtfTag );
		}
		#endregion
	}
}
