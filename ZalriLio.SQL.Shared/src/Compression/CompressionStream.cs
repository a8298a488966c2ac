using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.ExceptionServices;

namespace ZalriLio.Compression.ZLib
{
	/// <summary>
	/// A zlib stream (RFC 1950: two header bytes, deflate data, Adler-32 of the data) over another
	/// stream. It either compresses what is written to it or decompresses what is read from it; the
	/// deflate work is done by the framework's DeflateStream.
	/// </summary>
	public class CompressionStream : Stream
	{
		private const byte HeaderCmf = 0x78;
		private const byte HeaderFlg = 0x9C;

		private readonly Stream baseStream;
		private readonly SourceStream source;
		private readonly bool compress;
		private readonly DeflateStream deflate;
		private bool closeUnderlyingStreamOnClose = true;
		private bool headerChecked;
		private bool closed;
		private uint adlerA = 1;
		private uint adlerB;

		/// <summary>
		/// Compresses into (<paramref name="compress"/> true) or decompresses from the stream, at its position.
		/// </summary>
		public CompressionStream(Stream stream, bool compress) : this(stream, compress, 0, SeekOrigin.Current)
		{
		}

		/// <summary>
		/// As above, after moving the stream to <paramref name="offset"/> from <paramref name="origin"/>.
		/// </summary>
		public CompressionStream(Stream stream, bool compress, long offset, SeekOrigin origin)
		{
			if (offset != 0 || origin != SeekOrigin.Current)
			{
				stream.Seek(offset, origin);
			}
			baseStream = stream;
			this.compress = compress;
			if (compress)
			{
				baseStream.WriteByte(HeaderCmf);
				baseStream.WriteByte(HeaderFlg);
				deflate = new DeflateStream(baseStream, CompressionMode.Compress, true);
			}
			else
			{
				source = new SourceStream(baseStream);
				deflate = new DeflateStream(source, CompressionMode.Decompress, true);
			}
		}

		/// <summary>
		/// Whether closing this stream closes the stream under it (true by default).
		/// </summary>
		public bool CloseUnderlyingStreamOnClose
		{
			get { return closeUnderlyingStreamOnClose; }
			set { closeUnderlyingStreamOnClose = value; }
		}

		public override bool CanRead
		{
			get { return !compress && !closed; }
		}

		public override bool CanWrite
		{
			get { return compress && !closed; }
		}

		public override bool CanSeek
		{
			get { return false; }
		}

		public override long Length
		{
			get { throw new NotSupportedException(); }
		}

		public override long Position
		{
			get { throw new NotSupportedException(); }
			set { throw new NotSupportedException(); }
		}

		public override long Seek(long offset, SeekOrigin origin)
		{
			throw new NotSupportedException();
		}

		public override void SetLength(long value)
		{
			throw new NotSupportedException();
		}

		public override void Write(byte[] buffer, int offset, int count)
		{
			if (!compress)
			{
				throw new NotSupportedException();
			}
			UpdateAdler(buffer, offset, count);
			deflate.Write(buffer, offset, count);
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			if (compress)
			{
				throw new NotSupportedException();
			}
			if (!headerChecked)
			{
				CheckHeader();
			}
			int read;
			try
			{
				read = deflate.Read(buffer, offset, count);
			}
			catch (IOException e)
			{
				// Mono reports corrupt data as a plain IOException, the framework as InvalidDataException
				// (an IOException too); a failure of the stream underneath is passed on as it is.
				if (source.Error != null)
				{
					ExceptionDispatchInfo.Capture(source.Error).Throw();
				}
				throw new CompressorException("The compressed data is corrupt.", e);
			}
			// Mono's DeflateStream takes a failure of the stream underneath for the end of the data.
			if (source.Error != null)
			{
				ExceptionDispatchInfo.Capture(source.Error).Throw();
			}
			return read;
		}

		public override void Flush()
		{
			if (compress)
			{
				deflate.Flush();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && !closed)
			{
				closed = true;
				deflate.Dispose();
				if (compress)
				{
					uint adler = (adlerB << 16) | adlerA;
					baseStream.WriteByte((byte)(adler >> 24));
					baseStream.WriteByte((byte)(adler >> 16));
					baseStream.WriteByte((byte)(adler >> 8));
					baseStream.WriteByte((byte)adler);
					baseStream.Flush();
				}
				if (closeUnderlyingStreamOnClose)
				{
					baseStream.Close();
				}
			}
			base.Dispose(disposing);
		}

		private void CheckHeader()
		{
			headerChecked = true;
			int cmf = baseStream.ReadByte();
			int flg = baseStream.ReadByte();
			// Method 8 (deflate), a window of at most 32K, a check value that makes the pair a multiple
			// of 31, and no preset dictionary.
			if (cmf < 0 || flg < 0 || (cmf & 0x0F) != 8 || (cmf >> 4) > 7 || ((cmf << 8) | flg) % 31 != 0 || (flg & 0x20) != 0)
			{
				throw new CompressorException("The data is not a zlib stream.");
			}
		}

		/// <summary>
		/// Reads the stream underneath for the DeflateStream and keeps the exception it threw, so that
		/// its failures are told apart from corrupt data.
		/// </summary>
		private class SourceStream : Stream
		{
			private readonly Stream inner;
			public Exception Error;

			public SourceStream(Stream inner)
			{
				this.inner = inner;
			}

			public override int Read(byte[] buffer, int offset, int count)
			{
				try
				{
					return inner.Read(buffer, offset, count);
				}
				catch (Exception e)
				{
					Error = e;
					throw;
				}
			}

			public override bool CanRead { get { return true; } }
			public override bool CanSeek { get { return false; } }
			public override bool CanWrite { get { return false; } }
			public override long Length { get { throw new NotSupportedException(); } }
			public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
			public override void Flush() { }
			public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
			public override void SetLength(long value) { throw new NotSupportedException(); }
			public override void Write(byte[] buffer, int offset, int count) { throw new NotSupportedException(); }
		}

		private void UpdateAdler(byte[] buffer, int offset, int count)
		{
			for (int i = offset; i < offset + count; i++)
			{
				adlerA = (adlerA + buffer[i]) % 65521;
				adlerB = (adlerB + adlerA) % 65521;
			}
		}
	}
}
