using System.IO;
using System.Text;
using ZalriLio.Compression.ZLib;
using Xunit;

public class CompressionStreamTests
{
	static byte[] ReadAll(Stream compressed)
	{
		MemoryStream output = new MemoryStream();
		using (CompressionStream zlib = new CompressionStream(compressed, false))
		{
			zlib.CopyTo(output);
		}
		return output.ToArray();
	}

	[Fact]
	public void ARoundTripGivesBackTheInput()
	{
		byte[] input = Encoding.UTF8.GetBytes(new string('x', 5000) + "package data");
		MemoryStream stream = new MemoryStream();
		stream.WriteByte(42);
		CompressionStream zlib = new CompressionStream(stream, true, 0, SeekOrigin.End);
		zlib.CloseUnderlyingStreamOnClose = false;
		zlib.Write(input, 0, input.Length);
		zlib.Close();

		Assert.True(stream.Length < input.Length);
		Assert.Equal(new byte[] { 0x78, 0x9C }, new byte[] { stream.GetBuffer()[1], stream.GetBuffer()[2] });
		stream.Position = 1;
		Assert.Equal(input, ReadAll(stream));
	}

	class FailingStream : MemoryStream
	{
		public FailingStream() : base(new byte[] { 0x78, 0x9C, 0x01 })
		{
		}

		public override int Read(byte[] buffer, int offset, int count)
		{
			throw new IOException("disk");
		}
	}

	[Fact]
	public void AFailureOfTheStreamUnderneathIsNotReportedAsCorruptData()
	{
		Assert.Equal("disk", Assert.Throws<IOException>(() => ReadAll(new FailingStream())).Message);
	}

	[Fact]
	public void ACorruptStreamThrowsCompressorException()
	{
		Assert.Throws<CompressorException>(() => ReadAll(new MemoryStream(Encoding.ASCII.GetBytes("not zlib data"))));
		Assert.Throws<CompressorException>(() => ReadAll(new MemoryStream(new byte[] { 0x78, 0x9C, 0xFF, 0xFF, 0xFF, 0xFF })));
	}
}
