/*
 * Activate turns a license key, or the installed license file when the key is null, into an
 * edition held as a SectionKind value, with Header meaning unlicensed. It throws LicenseException
 * when no edition matches or the expiry date has passed. The query methods then answer feature
 * checks from that edition.
 */
using System;

internal class LicenseManager
{
	private const int RequiredRevision = 256;
	private SectionKind _Edition = SectionKind.Header;
	private DateTime _ExpiryDate = DateTime.MinValue;

	public LicenseManager()
	{
	}

	public void ThrowNotPermitted(string feature)
	{
		string message = String.Format("The use of {0} is not permitted with {1}. ", feature, GetEditionDescription());
		message += "Contact Brilezo support to upgrade (support@vendor.example).";
		throw new Brilezo.WordReports.LicenseException(message);
	}

	public string GetEditionDescription()
	{
		string edition = "Unlicensed";

		// Later checks override earlier ones, and any value not listed stays "Unlicensed".
		if (_Edition == SectionKind.Body)
			edition = "evaluation";
		if (_Edition == SectionKind.Footer)
			edition = "basic";
		if (_Edition == SectionKind.Content)
			edition = "standard";
		if (_Edition == SectionKind.Paragraph)
			edition = "professional";

		return "Brilezo WordReports .NET "+edition+" edition";
	}

	public DateTime GetExpiryDate() { return _ExpiryDate; }

	/// <summary>
	/// Body, Content and Paragraph editions qualify here, while Footer does not.
	/// </summary>
	public bool HasExtendedAccess()
	{
		if (_Edition == SectionKind.Body || _Edition == SectionKind.Content || _Edition == SectionKind.Paragraph)
			return true;

		return false;
	}

	public bool HasProfessionalAccess()
	{
		if (_Edition == SectionKind.Body || _Edition == SectionKind.Paragraph)
			return true;

		return false;
	}

	public bool IsEvaluation()
	{
		if (_Edition == SectionKind.Body)
			return true;

		return false;
	}

	public void Activate(string key)
	{
		// Starting from Header means any failed parse or unmatched code ends in the exception
		// below.
		_Edition = SectionKind.Header;

		LicenseInfo info = new LicenseInfo();
		if (key != null)
			info.ParseLicenseKey(key);
		else
			info.LoadLicenseFile();

		int code;
		// Product codes are only considered when the key's revision equals RequiredRevision.
		// Otherwise the edition stays Header.
		if (RequiredRevision == info.GetRevision())
		{
			code = info.GetProductCode();
			if (16241448 == (code))
				_Edition = SectionKind.Body;
			if (11286745 == (code))
				_Edition = SectionKind.Footer;
			if (8299311 == (code))
				_Edition = SectionKind.Content;
			if (12071597 == (code))
				_Edition = SectionKind.Paragraph;
		}
		if (SectionKind.Header == _Edition)
		{
			string message = "Missing or invalid license key (check WordReports installation). ";
			message += "For technical assistance, contact Brilezo support (support@vendor.example).";
			throw new Brilezo.WordReports.LicenseException(message);
		}

		_ExpiryDate = info.GetExpiryDate();
		DateTime now = DateTime.Now;
		// Comparison uses local time, and a reset date of DateTime.MinValue always counts as
		// expired.
		if (now >= _ExpiryDate)
		{
			string message = "Your "+GetEditionDescription()+" license has expired. ";
			message += "Contact Brilezo support to upgrade (support@vendor.example).";
			throw new Brilezo.WordReports.LicenseException(message);
		}
	}
}
