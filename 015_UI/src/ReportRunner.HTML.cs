/*
 * A report writer whose ContinueReporting returns false on its first call.
 */
using ZalriLio.SQL.Shared;
using ZalriLio.DtsCompare.Comparison;

internal partial class PlaceholderReportWriter : ReportWriterBase 
{
	public override bool ContinueReporting()
	{
		return false;
	}
}
