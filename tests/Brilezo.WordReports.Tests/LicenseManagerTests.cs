using System;
using Brilezo.WordReports;
using Xunit;

public class LicenseManagerTests
{
	// Data digits of an evaluation key (product code F7D328, revision 100) that expired one day
	// after 1 January 1900. No test gives it a matching digest: no key is made.
	const string ExpiredData = "000000000F7D328000001100" + "00000001";

	static string Key(string data, string digest)
	{
		string digits = data + digest;
		return digits.Substring(0, 8) + "-" + digits.Substring(8, 16) + "-" + digits.Substring(24, 16) + "-" + digits.Substring(40, 16) + "-" + digits.Substring(56, 8);
	}

	static string Refusal(string key)
	{
		return Assert.Throws<LicenseException>(() => new LicenseManager().Activate(key)).Message;
	}

	[Fact]
	public void MalformedKeyIsRefused()
	{
		Assert.StartsWith("Missing or invalid", Refusal("not a key"));
		Assert.Throws<FormatException>(() => new LicenseManager().Activate(Key(ExpiredData, new string('0', 32)).Replace('F', 'Z')));
	}

	[Fact]
	public void KeyWithWrongDigestIsRefused()
	{
		Assert.StartsWith("Missing or invalid", Refusal(Key(ExpiredData, new string('0', 32))));
	}
}
