/*
 * Gathers the distinct opaque colors used in a Document's header, footer and content and writes
 * them as the RTF color table, where each color's index is its position in the list. Black and
 * Blue always take indexes 0 and 1. CollectDocumentColors must run before encoding, because
 * GetColorIndex throws for any color it did not collect; Reset restarts from the two defaults
 * alone.
 */
using System;
using System.Collections;
using System.Drawing;

using Brilezo.WordReports.ReportDom;

namespace Brilezo.WordReports.RtfCodec
{
	/// <summary> 
	/// RTF's color table is limited.  So this class maintains the colors
	/// found in the ReportDom and outputs them as the RTF color table.
	/// </summary>
	internal class ColorTable
	{
		//--- INSTANCE ----------------------------------------------------------
		#region Instance Members
		//-----------------------------------------------------------------------
		private ArrayList _Colors = new ArrayList();
		//-----------------------------------------------------------------------
		public ColorTable()
		{
			AddDefaultColors();
		}


		public void WriteColorTable( OutputWriter stream )
		{
			stream.WriteCurlyBraceBegin();

			stream.WriteTag( RtfKeyword.COLOR_TABLE );
			foreach ( object o in _Colors )
			{
				Color color = (Color)o;
				stream.WriteTag( RtfKeyword.COLOR_TABLE_RED, color.R );
				stream.WriteTag( RtfKeyword.COLOR_TABLE_GREEN, color.G );
				stream.WriteTag( RtfKeyword.COLOR_TABLE_BLUE, color.B );
				// The semicolon ends one entry; entries follow list order, so these positions are
				// the indexes GetColorIndex returns.
				stream.WriteSemi();
			}

			stream.WriteCurlyBraceEnd();
			stream.WriteNewLine();
		}


		public void Reset()
		{
			_Colors.Clear();
			AddDefaultColors();
		}


		public void CollectDocumentColors(	Document doc )
		{
			// Reset first so colors from an earlier document do not shift the indexes.
			Reset();
			ScanElements( doc.Body.Header );
			ScanElements( doc.Body.Footer );
			ScanElements( doc.Body.Content );
		}


		private void ScanElements( DomElements elements )
		{
			foreach ( DomElement element in elements )
				ScanElement( element );
		}


		private void ScanElement( DomElement element )
		{
			{
				Hyperlink link = element as Hyperlink;
				if ( link != null )
					ScanFont( link.Font );
			}

			{
				Label label = element as Label;
				if ( label != null )
					ScanFont( label.Font );
			}

			{
				LineBreak brk = element as LineBreak;
				if ( brk != null )
					ScanFont( brk.Font );
			}

			{
				PageNumberField pnf = element as PageNumberField;
				if ( pnf != null )
					ScanFont( pnf.Font );
			}

			{
				Tab tab = element as Tab;
				if ( tab != null )
					ScanFont( tab.Font );
			}

			{
				SpecialCharacter spc = element as SpecialCharacter;
				if ( spc != null )
					ScanFont( spc.Font );
			}

			{
				// A paragraph scans its border and back colors and its nested content, then
				// returns without the Table check.
				Paragraph para = element as Paragraph;
				if ( para != null )
				{
					ScanParagraph( para );
					return;
				}
			}

			{
				Table tbl = element as Table;
				if ( tbl != null )
					ScanTable( tbl );
			}
		}


		private void ScanFont( ReportDom.FontStyle font )
		{
			AddUserColor( font.Color );
		}


		private void ScanParagraph( Paragraph para )
		{
			AddUserColor( para.BorderColor );
			AddUserColor( para.BackColor );
			ScanElements( para.Content );
		}


		private void ScanTable( Table tbl )
		{
			foreach ( Row row in tbl )
				ScanRow( row );
		}


		private void ScanRow( Row row )
		{
			foreach ( Cell cell in row )
			{
				AddUserColor( cell.BorderColor );
				AddUserColor( cell.BackColor );
				AddUserColor( cell.BackLineColor );
			}
			// All cell colors of a row are added before any color inside the cells, which fixes
			// their index order.
			foreach ( Cell cell in row )
				ScanElements( cell.Content );
		}


		private void AddDefaultColors()
		{
			AddUserColor( Color.Black );
			AddUserColor( Color.Blue );
		}


		public int GetColorIndex( Color color )
		{
			// Alpha is stripped as in AddUserColor, so a semi-transparent color finds the opaque
			// entry collected for it.
			int index = IndexOf( Color.FromArgb( color.R, color.G, color.B ) );
			if ( 0 <= index )
				return index;

			throw new InvalidOperationException( "Internal Error: " + color + " color table entry not found." );
		}


		private int IndexOf( Color color )
		{
			for ( int rtn = _Colors.Count, i = 0; i < rtn; i++ )
			{
				// Compares by ToArgb because Color equality also compares names, so Color.Red and
				// Color.FromArgb(255, 0, 0) would otherwise be treated as different.
				if ( ((Color)_Colors[i]).ToArgb() == color.ToArgb() )
					return i;
			}

			return -1;
		}


		private void AddUserColor( Color color )
		{
			// A color of Color.Empty will get mapped to whatever
			// the default is in the "colortbl" tag 
			if ( color == Color.Empty )
				return;

			// For example, red at half alpha becomes opaque red, so every alpha of one RGB value
			// shares a single entry.
			Color color16 = Color.FromArgb( color.R, color.G, color.B );
			int index = IndexOf( color16 );
			if ( 0 <= index )
				return;

			_Colors.Add( color16 );
		}
		#endregion
	}
}
