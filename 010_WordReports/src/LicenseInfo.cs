/*
 * Reads and checks a license key, taken from a string or from the license file under the registry
 * root, and unpacks product code, serial number, revision and expiry date from it. Any failed
 * check calls Reset, so callers see zeros and DateTime.MinValue rather than an error.
 */
using System;
using System.Security.Cryptography;
using System.Globalization;

internal class LicenseInfo
{
	private int _ProductCode = 0;
	private int _SerialNumber = 0;
	private int _Revision = 0;
	private DateTime _ExpiryDate = DateTime.MinValue;

	public LicenseInfo()
	{
		Reset();
	}

	public int GetProductCode() { return _ProductCode; }
	public int GetSerialNumber() { return _SerialNumber; }
	public int GetRevision() { return _Revision; }
	public DateTime GetExpiryDate() { return _ExpiryDate; }

	public void Reset()
	{
		_ProductCode = 0;
		_SerialNumber = 0;
		_Revision = 0;
		_ExpiryDate = DateTime.MinValue;
	}

	/// <summary>
	/// Reads the text between the first '{' and the first '}' of the license file. A missing root
	/// or file, misplaced braces, or any exception all leave the fields reset.
	/// </summary>
	public void LoadLicenseFile()
	{
		Reset();
		try
		{
			string root = InstallLocator.GetRootDirectory();
			if (root == null)
			{
				Reset();
				return;
			}
			string path = System.IO.Path.Combine(root, "License", "LicenseKey.txt");
			if (!System.IO.File.Exists(path))
			{
				Reset();
				return;
			}
			System.IO.StreamReader reader = new System.IO.StreamReader(path);
			string text = reader.ReadToEnd();
			reader.Close();

			int start = text.IndexOf("{");
			int end = text.IndexOf("}");
			if (start < 0 || end < 0 || start >= end)
			{
				Reset();
				return;
			}
			string key = text.Substring(start+1,end-start-1);

			ParseLicenseKey(key);
		}
		catch
		{
			Reset();
		}
	}

	public void ParseLicenseKey(string key)
	{
		Reset();
		// Five hex segments totalling 64 digits, joined by four dashes, make a 68-character key.
		int[] segments = {8,16,16,16,8};

		if ((64+(segments.Length-1)) != (key.Length))
		{
			Reset();
			return;
		}

		int length = 0;
		// Checks the dash after each segment except the last, at indexes 8, 25, 42 and 59.
		foreach (int segment in segments)
		{
			if (length > 0 && '-' != key[length-1])
			{
				Reset();
				return;
			}
			length += segment+1;
		}
		if ((64+segments.Length) != (length))
		{
			Reset();
			return;
		}

		string digits = key.Replace("-", null);
		if (64 != digits.Length)
		{
			Reset();
			return;
		}

		// The first 32 hex digits become 16 data bytes and the last 32 become the expected hash. A
		// non-hex character makes byte.Parse throw.
		byte[] data = new byte[16];
		byte[] hash = new byte[16];
		for (int x = 0; x < 16; x++)
		{
			string s1 = digits.Substring(x*2,2);
			string s2 = digits.Substring(x*2+32,2);
			data[x] = byte.Parse(s1, NumberStyles.HexNumber);
			hash[x] = byte.Parse(s2, NumberStyles.HexNumber);
		}

		// The key is accepted only if the MD5 of the data bytes matches the stored hash byte for
		// byte.
		MD5 md5 = new MD5CryptoServiceProvider();
		byte[] computed = md5.ComputeHash(data);
		for (int x = 0; x < 16; x++)
		{
			if (computed[x] != hash[x])
			{
				Reset();
				return;
			}
		}

		byte[] plain = Deobfuscate(data);
		string hex = null;
		for (int x = 0; x < 16; x++)
			hex += plain[x].ToString("X2");

		// Fields are read from the 32-character hex string of the masked bytes by character
		// offset: 6 digits at 9, 6 at 15, 3 at 21 and 4 at 28.
		_ProductCode = int.Parse(hex.Substring(9,6), NumberStyles.HexNumber);
		_SerialNumber = int.Parse(hex.Substring(15,6), NumberStyles.HexNumber);
		_Revision = int.Parse(hex.Substring(21,3), NumberStyles.HexNumber);
		int days = int.Parse(hex.Substring(28,4), NumberStyles.HexNumber);

		// The last field counts days from 1 January 1900, so "0001" gives 2 January 1900.
		DateTime baseDate = new DateTime(1900,1,1);
		TimeSpan span = new TimeSpan(days, 0, 0, 0);
		_ExpiryDate = baseDate + span;
	}

	private byte[] Deobfuscate(byte[] bytes)
	{
		byte[] mask = {0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00,0x00};

		if (16 != bytes.Length) throw new InvalidOperationException();
		if (16 != mask.Length) throw new InvalidOperationException();

		byte[] result = new byte[16];
		for (int x = 0; x < 16; x++)
		{
			result[x] = (byte)(mask[x] ^ bytes[x]);
		}
		return result;
	}
}
