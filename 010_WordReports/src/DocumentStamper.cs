using System;
using Brilezo.WordReports.ReportDom;

/// <summary>
/// This class contains methods for stamping <see cref="Document"/> objects.
/// </summary>
internal class DocumentStamper
{
	public static void Stamp(Document document, DateTime now)
	{
	}

	public static void Stamp(Document document)
	{
	}
}
