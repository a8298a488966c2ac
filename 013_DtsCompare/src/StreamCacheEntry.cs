using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using ZalriLio.Compression.ZLib;

/// <summary>
/// A cache entry that serializes its value to a shared stream at a fixed
/// position, optionally compressed, using <see cref="BinaryFormatter"/>.
/// </summary>
internal class StreamCacheEntry : CacheEntry
{
	private Stream stream;
	private long filePointer;
	private bool compress;


	/// <summary>
	/// Initializes a new instance of the <see cref="StreamCacheEntry"/> class.
	/// </summary>
	/// <param name="value">The wrapped object.</param>
	/// <param name="stream">The stream to save the serialized value in.</param>
	/// <param name="filePointer">The position in the stream of the serialized value.</param>
	/// <param name="hibernate"><c>True</c> if this object should release its value after persisting it.</param>
	/// <param name="useCompression"><c>True</c> to compress the serialized value.</param>
	public StreamCacheEntry(
			object value,
			Stream stream,
			long filePointer,
			bool hibernate,
			bool useCompression)
		: base(value)
	{
		// These fields must be set before Store, because Store calls Persist, which reads them.
		this.stream = stream;
		this.filePointer = filePointer;
		this.compress = useCompression;
		// When hibernate is true the value is dropped from memory right after the first write.
		Store(hibernate);
	}

	/// <summary>
	/// Serializes the value to the stream.
	/// </summary>
	protected override void Persist()
	{
		if (Disposed)
		{
			return;
		}

		// Each entry seeks to its own offset in a possibly shared stream, so the regions used by
		// different entries must not overlap.
		stream.Seek(filePointer, SeekOrigin.Begin);
		Stream s = stream;
		if (compress)
		{
			// The compression wrapper is closed after each use. CloseUnderlyingStreamOnClose is
			// turned off so the shared stream stays open.
			s = new CompressionStream(stream, true, 0, SeekOrigin.Current);
			((CompressionStream)s).CloseUnderlyingStreamOnClose = false;
		}
		try
		{
			new BinaryFormatter().Serialize(s, storedValue);
		}
		finally
		{
			if (compress)
			{
				s.Close();
			}
		}
	}

	/// <summary>
	/// Initialize value by deserializing it from the stream.
	/// </summary>
	protected override void Retrieve()
	{
		// Nothing is read while the value is in memory or after disposal.
		if (HasValue) { return; }

		stream.Seek(filePointer, SeekOrigin.Begin);
		Stream s = stream;
		if (compress)
		{
			s = new CompressionStream(stream, false, 0, SeekOrigin.Current);
			((CompressionStream)s).CloseUnderlyingStreamOnClose = false;
		}
		try
		{
			// The compress setting here must match the one used when the value was persisted.
			storedValue = new BinaryFormatter().Deserialize(s);
		}
		finally
		{
			if (compress)
			{
				s.Close();
			}
		}
	}
}
