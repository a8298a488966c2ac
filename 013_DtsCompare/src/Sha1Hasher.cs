using System;
using System.Security.Cryptography;
using System.Text;
using ZalriLio.DtsCompare.Caching;

/// <summary>
/// A SHA1 hashing service suitable for hashing UI strings into a short, canonical form
/// for constructing persistence filenames.
/// </summary>
internal sealed class Sha1Hasher : IDisposable
{
	/// <summary>
	/// One instance serves every caller.
	/// </summary>
	private static Sha1Hasher sInstance;
	private HashAlgorithm hasher;
	private bool disposed;

	/// <summary>
	/// Gets an instance of <see cref="Sha1Hasher"/> to use.
	/// </summary>
	/// <returns>An instance of <see cref="Sha1Hasher"/></returns>
	public static Sha1Hasher GetInstance(object caller)
	{
		lock (sync)
		{
			if (sInstance == null)
			{
				// Created on the first call, under the static lock.
				sInstance = new Sha1Hasher();
			}
			return sInstance;
		}
	}

	private readonly object hasherLock = new object();

	private Sha1Hasher()
	{
		// Dispose runs on domain unload or on process exit. These handlers are never removed.
		AppDomain domain = AppDomain.CurrentDomain;
		domain.DomainUnload += new EventHandler(Disposer);
		domain.ProcessExit += new EventHandler(Disposer);
	}

	~Sha1Hasher()
	{
		// The finalizer passes false, so the hasher object is not touched from the finalizer
		// thread and only the flag is set.
		Dispose(false);
	}

	private HashAlgorithm GetHasher()
	{
		lock (hasherLock)
		{
			// The hasher is created lazily, under the same lock that ComputeHash holds.
			if (hasher == null)
			{
				hasher = new SHA1Managed();
			}

			return hasher;
		}
	}

	/// <summary>
	/// Hashes a string.
	/// </summary>
	/// <param name="value">The string to hash.</param>
	/// <returns>The binary hash.</returns>
	public byte[] ComputeHash(StringBuilder value)
	{
		return ComputeHash(value.ToString());
	}

	/// <summary>
	/// Hashes a string.
	/// </summary>
	/// <param name="value">The string to hash.</param>
	/// <returns>The binary hash.</returns>
	public byte[] ComputeHash(string value)
	{
		return ComputeHash(value.ToCharArray());
	}

	/// <summary>
	/// Hashes a char array.
	/// </summary>
	/// <param name="value">The char array to hash.</param>
	/// <returns>The binary hash.</returns>
	public byte[] ComputeHash(char[] value)
	{
		// Encoding.Unicode is UTF-16 little-endian with two bytes per char, so "ab" hashes 4
		// bytes.
		return ComputeHash(Encoding.Unicode.GetBytes(value));
	}

	/// <summary>
	/// Hashes a byte array.
	/// </summary>
	/// <param name="value">The byte array to hash.</param>
	/// <returns>The binary hash.</returns>
	public byte[] ComputeHash(byte[] value)
	{
		lock (hasherLock)
		{
			// A HashAlgorithm keeps state between calls, so the shared one is used by one thread
			// at a time. GetHasher takes the same lock again, which Monitor allows on the same
			// thread.
			return GetHasher().ComputeHash(value);
		}
	}

	/// <summary>
	/// Hashes a string and returns the hexadecimal string representation of the value.
	/// This is suitable for use as a filename.
	/// </summary>
	/// <param name="value">The string to hash.</param>
	/// <returns>The hash string.</returns>
	public string ComputeHashHex(StringBuilder value)
	{
		return ComputeHashHex(value.ToString());
	}

	/// <summary>
	/// Hashes a string and returns the hexadecimal string representation of the value.
	/// This is suitable for use as a filename.
	/// </summary>
	/// <param name="value">The string to hash.</param>
	/// <returns>The hash string.</returns>
	public string ComputeHashHex(string value)
	{
		return ComputeHashHex(value.ToCharArray());
	}

	/// <summary>
	/// Hashes a char array and returns the hexadecimal string representation of the value.
	/// This is suitable for use as a filename.
	/// </summary>
	/// <param name="value">The char array to hash.</param>
	/// <returns>The hash string.</returns>
	public string ComputeHashHex(char[] value)
	{
		return ComputeHashHex(Encoding.Unicode.GetBytes(value));
	}

	/// <summary>
	/// Hashes a byte array and returns the hexadecimal string representation of the
	/// value.  This is suitable for use as a filename.
	/// </summary>
	/// <param name="value">The byte array to hash.</param>
	/// <returns>The hash string.</returns>
	public string ComputeHashHex(byte[] value)
	{
		// The 20 SHA-1 bytes become a 40-character lower-case hex string.
		return CryptoUtils.EncodeBytesToString(ComputeHash(value));
	}

	private void Disposer(object o, EventArgs e)
	{
		((IDisposable)this).Dispose();
	}

	private void Dispose(bool disposing)
	{
		if (disposed)
		{
			return;
		}

		try
		{
			if (disposing)
			{
				IDisposable disp = hasher;
				if (disp != null)
				{
					disp.Dispose();
				}
			}
		}
		finally
		{
			// The flag is set even if disposing the hasher throws.
			disposed = true;
		}
	}
	#region IDisposable Members

	void IDisposable.Dispose()
	{
		Dispose(true);
	}
	#endregion

	private static readonly object sync = new object();
}
