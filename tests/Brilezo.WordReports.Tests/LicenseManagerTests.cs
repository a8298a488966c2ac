using Brilezo.WordReports;
using Xunit;

public class LicenseManagerTests
{
	[Fact]
	public void MalformedKeyIsRefused()
	{
		Assert.Throws<LicenseException>(() => new LicenseManager().Activate("not a key"));
	}
}
