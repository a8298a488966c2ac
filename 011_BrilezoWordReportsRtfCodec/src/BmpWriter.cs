/*
 * Serializes an Image as a Windows metafile whose only drawing record is a 24-bit
 * device-independent bitmap, writing every value little-endian through an OutputWriter. The
 * constructor sizes the bitmap record and writes the metafile header immediately. The header's
 * total size counts one SaveDC, SetMapMode, SetWindowOrg, SetWindowExt, bitmap, RestoreDC and EOF
 * record. So after construction a caller must emit each public record exactly once, then
 * WriteBitmap and RestoreDeviceContext, and finish with Close, which writes the EOF record.
 */
using System.Drawing;
using System.Drawing.Imaging;

namespace Brilezo.WordReports.RtfCodec
{
	/// <summary> 
	/// Class that outputs an Image as a Windows metafile holding a device independent bitmap.
	/// </summary>
	internal class BmpWriter
	{
		//--- INSTANCE ----------------------------------------------------------
		#region Instance Members
		//-----------------------------------------------------------------------
		private OutputWriter _Stream = null;
		private Bitmap _Image = null;
		private uint _bmpStreamLength;
		private uint _bitmapDataOffset = 0;
		private int _pad = 0;
		//-----------------------------------------------------------------------
		private const int MM_ANISOTROPIC = 8;
		private const int SRCCOPY = 13369376;
		private const int META_EOF = 0;
		private const int META_SETMAPMODE = 259;
		private const int META_RESTOREDC = 295;
		private const int META_SETWINDOWORG = 523;
		private const int META_SETWINDOWEXT = 524;
		private const int META_SAVEDC = 30;
		private const int META_DIBSTRETCHBLT = 2881;
		//-----------------------------------------------------------------------
		public BmpWriter(  OutputWriter stream, Image image	)
		{
			_Stream = stream;

			// A Bitmap is used as given; any other Image is copied into a new Bitmap so LockBits
			// can read its pixels.
			if ( image is Bitmap )
				_Image = (Bitmap)image;
			else
				_Image = new Bitmap( image );

			// Each pixel takes three bytes and each scan line is padded to a multiple of four; for
			// a width of 5 the line is 15 bytes, 15 % 4 is 3, and the lookup gives one pad byte,
			// making a 16-byte row.
			int lenScanLine = 3 * _Image.Width;
			int[] padLengthLookup = {0, 3, 2, 1};
			_pad = padLengthLookup[lenScanLine % 4];
			int bitmapDataLength = ( _pad + lenScanLine ) * _Image.Height ;
			// Parameter size of the bitmap record in 16-bit words: the 10 words of blit parameters
			// written first in WriteBitmap, plus the 40-byte info header and the pixel bytes
			// halved; a 5x2 image gives 10 + (40 + 32) / 2 = 46.
			long fullDataLength = 10 + ( 40 + bitmapDataLength ) / 2;

			_bmpStreamLength	= (uint)( fullDataLength );

			WriteHeader();
		}


		public void SetAnisotropicMode()
		{
			OutputObjBegin( META_SETMAPMODE, 1 );
			OutputUShortInt( MM_ANISOTROPIC );
		}


		public void SetWindowOrigin( int y, int x )
		{
			OutputObjBegin( META_SETWINDOWORG, 2 );
			OutputUShortInt( (ushort)y );
			OutputUShortInt( (ushort)x );
		}


		public void SetWindowExtent( int y, int x )
		{
			OutputObjBegin( META_SETWINDOWEXT, 2 );
			OutputUShortInt( (ushort)y );
			OutputUShortInt( (ushort)x );
		}


		public void SaveDeviceContext()
		{
			OutputObjBegin( META_SAVEDC, 0 );
		}


		public void RestoreDeviceContext()
		{
			OutputObjBegin( META_RESTOREDC, 1 );
			// 0xFFFF read as a signed 16-bit value is -1, which restores the most recently saved
			// context.
			OutputUShortInt( 0xFFFF );
		}


		private void WriteEof()
		{
			OutputObjBegin( META_EOF, 0 );
		}


		public void WriteBitmap()
		{
			// The record size written is 3 header words plus _bmpStreamLength, so the bytes
			// emitted below must add up to exactly that many words.
			OutputObjBegin( META_DIBSTRETCHBLT, _bmpStreamLength );
			OutputUInt( SRCCOPY ); //Raster operation

			// The ushort casts keep only the low 16 bits, so the blit sizes stay correct only for
			// sides up to 65535 pixels.
			OutputUShortInt( (ushort)_Image.Height ); //Source height
			OutputUShortInt( (ushort)_Image.Width ); //Source width

			OutputUShortInt( 0 ); //Source y
			OutputUShortInt( 0 ); //Source x
			OutputUShortInt( (ushort)_Image.Height ); //Destination height
			OutputUShortInt( (ushort)_Image.Width ); //Destination width
			OutputUShortInt( 0 ); //Destination y
			OutputUShortInt( 0 ); //Destination x

			OutputUInt( (uint)40 );
			OutputUInt( (uint)_Image.Width ); //Bitmap width
			OutputUInt( (uint)_Image.Height ); //Bitmap height

			OutputUShortInt( 1 ); //planes
			OutputUShortInt( 24 ); //pixel size in bits

			OutputUInt( 0 ); //Compression
			OutputUInt( _bitmapDataOffset ); //Image size
			OutputUInt( 0 ); //Horizontal resolution
			OutputUInt( 0 ); //Vertical resolution
			OutputUInt( 0 ); //No palette of colors
			OutputUInt( 0 ); //No palette of colors

			Rectangle rect = new Rectangle( 0, 0, _Image.Width, _Image.Height );
			// Locking as Format24bppRgb lets GDI+ convert any source pixel format; Stride only
			// locates each row start, while the row padding written comes from _pad.
			BitmapData bmpData = _Image.LockBits( rect, ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb );
			// Rows go bottom to top because the positive height in the header marks a bottom-up
			// DIB; bytes are copied in memory order, blue, green, red, which is the order a 24-bit
			// DIB uses.
			for ( int i = _Image.Height - 1; 0 <= i; i-- )
			{
				unsafe
				{
					byte* col = (byte*)bmpData.Scan0.ToPointer();
					col += i * bmpData.Stride;
					for ( int j = 0; j < _Image.Width; ++j )
					{
						_Stream.WriteByte( *(col + 0 ) );
						_Stream.WriteByte( *(col + 1 ) );
						_Stream.WriteByte( *(col + 2 ) );

						col += 3;
					}

					for ( int p = 0; p < _pad; ++p )
						_Stream.WriteByte( 0 );

				}
			}
			_Image.UnlockBits( bmpData );
		}


		public void Close()
		{
			WriteEof();
			// With the stream and image dropped, the writer cannot emit further records.
			_Stream = null;
			_Image = null;
		}


		private void WriteHeader()
		{
			OutputUShortInt( 1 );
			OutputUShortInt( 9 );
			OutputUShortInt( 768 );

			// 26 words are the 9-word header written here plus SaveDC (3), SetMapMode (4),
			// SetWindowOrg (5) and SetWindowExt (5); the rest are the bitmap record, RestoreDC (4)
			// and EOF (3).
			uint bmpDataSize =	26 +
								( 3 + _bmpStreamLength ) +
								4 +
								3;

			OutputUInt( bmpDataSize );
			OutputUShortInt( 0 );

			// The bitmap record is the largest record written, so its size goes in this field.
			OutputUInt( 3 + _bmpStreamLength );
			OutputUShortInt( 0 );
		}


		private void OutputObjBegin( uint DataLength, uint BitmapDataSize )
		{
			// The first argument is written as the 16-bit record function and the second plus
			// three as the 32-bit record size in words.
			OutputUInt( 3 + BitmapDataSize );
			OutputUShortInt( (ushort)DataLength );
		}


		private void OutputUShortInt( ushort usi )
		{
			// Low byte first, so values come out little-endian as the metafile format requires.
			byte b1 = (byte)(usi & 0x00FF);
			byte b2 = (byte)((usi & 0xFF00) >> 8);
			_Stream.WriteByte( b1 );
			_Stream.WriteByte( b2 );
		}


		private void OutputUInt( uint ui )
		{
			byte b1 = (byte)(ui & 0xFF);
			byte b2 = (byte)(( ui & 0xFF00 ) >> 8);
			byte b3 = (byte)(( ui & 0xFF0000 ) >> 16);
			byte b4 = (byte)(( ui & 0xFF000000 ) >> 24);

			_Stream.WriteByte( b1 );
			_Stream.WriteByte( b2 );
			_Stream.WriteByte( b3 );
			_Stream.WriteByte( b4 );
		}
		#endregion
	}
}
