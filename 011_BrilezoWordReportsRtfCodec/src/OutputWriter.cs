using System.IO;

namespace Brilezo.WordReports.RtfCodec
{
	/// <summary> 
	/// Writes RTF control words, groups, escaped text and picture bytes to a TextWriter.
	/// </summary>
	internal class OutputWriter
	{
		//--- INSTANCE ----------------------------------------------------------
		#region Instance Members
		//-----------------------------------------------------------------------
		private TextWriter _Writer = null;
		// True right after a control word, whose end must be marked by a space before plain text
		// or digits follow.
		private bool _NeedDelimiter = false;
		//-----------------------------------------------------------------------
		public OutputWriter( TextWriter writer )
		{
			_Writer = writer;
		}


		public void WriteTag( RtfKeyword keyword )
		{
			_Writer.Write( '\\' );
			_Writer.Write( RtfKeywordText.Get( keyword ) );
			_NeedDelimiter = true;
		}


		public void WriteTag( RtfKeyword keyword, int value )
		{
			WriteTag( keyword );
			_Writer.Write( value );
		}


		public void WriteSpace()
		{
			_Writer.Write( ' ' );
			_NeedDelimiter = false;
		}


		public void WriteSemi()
		{
			// A semicolon cannot be read as part of a control word, so it needs no delimiter.
			_Writer.Write( ';' );
			_NeedDelimiter = false;
		}


		public void WriteCurlyBraceBegin()
		{
			_Writer.Write( '{' );
			_NeedDelimiter = false;
		}


		public void WriteCurlyBraceEnd()
		{
			_Writer.Write( '}' );
			_NeedDelimiter = false;
		}


		public void WriteNewLine()
		{
			// A line end ends a control word too; RTF readers ignore it.
			_Writer.Write( "\r\n" );
			_NeedDelimiter = false;
		}


		/// <summary>
		/// Writes one byte of picture data as two hex digits.
		/// </summary>
		public void WriteByte( byte b )
		{
			Write( b.ToString( "x2" ) );
		}


		/// <summary>
		/// Writes text, escaping the characters that RTF reserves. Characters beyond ASCII go out as
		/// \u with '?' for readers that do not know Unicode.
		/// </summary>
		public void WriteText( string text )
		{
			foreach ( char c in text )
			{
				if ( c == '\\' || c == '{' || c == '}' )
					Write( "\\" + c );
				else if ( c == '\n' )
					WriteTag( RtfKeyword.LINE );
				else if ( c == '\t' )
					WriteTag( RtfKeyword.TAB );
				else if ( c == '\r' )
					continue;
				else if ( c > 127 )
				{
					WriteTag( RtfKeyword.UNICODE, (short)c );
					Write( "?" );
				}
				else
					Write( c.ToString() );
			}
		}


		public void Flush()
		{
			_Writer.Flush();
		}


		private void Write( string s )
		{
			if ( _NeedDelimiter )
				_Writer.Write( ' ' );
			_Writer.Write( s );
			_NeedDelimiter = false;
		}
		#endregion
	}
}
