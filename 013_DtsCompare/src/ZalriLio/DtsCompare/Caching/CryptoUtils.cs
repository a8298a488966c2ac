using System;
using System.ComponentModel;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace ZalriLio.DtsCompare.Caching
{
	/// <summary>
	/// A class holding utility methods for encrypting and decrypting data.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class CryptoUtils
	{
		private CryptoUtils()
		{
		}

		private static DESCryptoServiceProvider InitializeDESCryptoServiceProvider()
		{
			// Each call builds a new provider with the same fixed key and IV, so Encrypt and
			// Decrypt round-trip across calls.
			DESCryptoServiceProvider crypto = new DESCryptoServiceProvider();
			crypto.Key = new byte[] {1, 2, 3, 4, 5, 6, 7, 8};
			crypto.IV = new byte[] {147, 110, 85, 85, 133, 135, 198, 30};
			return crypto;
		}

		/// <summary>
		/// Encrypt a string into a byte array using DES encryption.
		/// </summary>
		/// <param name="source">The source string</param>
		/// <param name="encoding">The encoding to be used</param>
		/// <returns>The encoded byte array</returns>
		public static byte[] Encrypt(string source, Encoding encoding)
		{
			DESCryptoServiceProvider crypto = InitializeDESCryptoServiceProvider();

			MemoryStream st = null;
			CryptoStream cryptStream = null;
			try
			{
				st = new MemoryStream();
				cryptStream = new CryptoStream(st, crypto.CreateEncryptor(), CryptoStreamMode.Write);
				byte[] sourceBytes = encoding.GetBytes(source);

				cryptStream.Write(sourceBytes, 0, sourceBytes.Length);
				// FlushFinalBlock writes the padded last block, and DES pads to 8-byte blocks. For
				// example, 5 source bytes give 8 output bytes, and 8 give 16.
				cryptStream.FlushFinalBlock();

				long byteCount = st.Length;
				byte[] resultBytes = new byte[byteCount];
				st.Seek(0, SeekOrigin.Begin);
				st.Read(resultBytes, 0, (int) byteCount);

				return resultBytes;
			}
			finally
			{
				if (cryptStream != null)
				{
					// Closing the CryptoStream also closes st, so the later Close on st does
					// nothing further.
					cryptStream.Close();
				}
				if (st != null)
				{
					st.Close();
				}
			}
		}

		/// <summary>
		/// Decrypt a byte array into a string using DES encryption.
		/// </summary>
		/// <param name="source">The input array.</param>
		/// <param name="encoding">The encoding to be used</param>
		/// <returns>The decoded string.</returns>
		public static string Decrypt(byte[] source, Encoding encoding)
		{
			DESCryptoServiceProvider crypto = InitializeDESCryptoServiceProvider();

			MemoryStream st = null;
			CryptoStream cryptStream = null;
			try
			{
				st = new MemoryStream();
				// Decryption writes plaintext into st. A wrong key or bad padding throws
				// CryptographicException at FlushFinalBlock.
				cryptStream = new CryptoStream(st, crypto.CreateDecryptor(), CryptoStreamMode.Write);

				cryptStream.Write(source, 0, source.Length);
				cryptStream.FlushFinalBlock();

				long byteCount = st.Length;
				byte[] resultBytes = new byte[byteCount];
				st.Seek(0, SeekOrigin.Begin);
				st.Read(resultBytes, 0, (int) byteCount);

				// The encoding must be the same one that was passed to Encrypt.
				return encoding.GetString(resultBytes);
			}
			finally
			{
				if (cryptStream != null)
				{
					cryptStream.Close();
				}
				if (st != null)
				{
					st.Close();
				}
			}
		}

		/// <summary>
		/// Encode a byte array to a string.
		/// </summary>
		/// <param name="source">The input array.</param>
		/// <returns>The corresponding hexadecimal string representation.</returns>
		public static string EncodeBytesToString(byte[] source)
		{
			StringBuilder sb = new StringBuilder(source.Length * 2);
			foreach (byte sourceByte in source)
			{
				// "x" gives a single digit below 16, so a '0' is prepended. For example, 10
				// becomes "a" and then "0a", giving always two lower-case chars per byte.
				string hex = sourceByte.ToString("x");
				if (hex.Length < 2)
				{
					sb.Append('0');
				}
				sb.Append(hex);
			}
			return sb.ToString();
		}


		/// <summary>
		/// Decode a hexadecimal string to a byte array.
		/// </summary>
		/// <param name="source">The hexadecimal string.</param>
		/// <returns>The corresponding byte array.</returns>
		public static byte[] DecodeBytesFromString(string source)
		{
			source = source.Trim();
			// Whitespace is trimmed first. An empty string gives an empty array, and non-hex pairs
			// make byte.Parse throw FormatException.
			if ((source.Length % 2) != 0)
			{
				throw new ArgumentOutOfRangeException("source", "String length must be divisble by two.");
			}

			byte[] target = new byte[source.Length / 2];
			for (int i = 0, c = target.Length; i < c; ++i)
			{
				string twoBits = source.Substring(i * 2, 2);
				// Pairs are read in order, so "0aff" gives the bytes 10 and 255.
				target[i] = byte.Parse(twoBits, System.Globalization.NumberStyles.HexNumber);
			}
			return target;
		}

		internal static byte[] ComputeSaltedHash(string password, byte[] salt)
		{
			// The password and the salt are hashed separately, and then their 64-byte
			// concatenation is hashed. The 32-byte result matches the 256-bit KeySize below.
			byte[] passwordBytes = Encoding.Unicode.GetBytes(password);
			using (HashAlgorithm hasher = new SHA256Managed())
			{
				byte[] pwdhak = hasher.ComputeHash(passwordBytes);
				byte[] phak = hasher.ComputeHash(salt);
				int pwdhakLength = pwdhak.Length;
				int phakLength = phak.Length;
				byte[] combined = new byte[pwdhakLength + phakLength];
				Array.Copy(pwdhak, 0, combined, 0, pwdhakLength);
				Array.Copy(phak, 0, combined, pwdhakLength, phakLength);
				return hasher.ComputeHash(combined);
			}
		}

		internal static Rijndael CreateRijndael(byte[] iv, string password, byte[] salt)
		{
			Rijndael crypto = new RijndaelManaged();
			// A 256-bit block size needs a 32-byte IV. Setting an IV of another length throws
			// CryptographicException.
			crypto.BlockSize = 256;
			// FeedbackSize applies only to feedback modes and has no effect under CBC.
			crypto.FeedbackSize = 256;
			crypto.KeySize = 256;
			// ISO10126 fills the padding with random bytes followed by a length byte.
			crypto.Padding = PaddingMode.ISO10126;
			crypto.Key = ComputeSaltedHash(password, salt);
			crypto.Mode = CipherMode.CBC;
			// When iv is null a random IV is generated. The caller must read crypto.IV and keep it
			// in order to decrypt.
			if (iv == null)
			{
				crypto.GenerateIV();
			}
			else
			{
				crypto.IV = iv;
			}
			return crypto;
		}
	}
}
