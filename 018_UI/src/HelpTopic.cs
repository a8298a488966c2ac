/// <summary>
/// Topic ids of the help file that UiHelper.ShowHelp opens.
/// </summary>
internal enum HelpTopic
{
	ReportsGenerateReportSelectObjectsToInclude = 45,
	Contents = 60
}
