namespace ZalriLio.SQLPackager.UI
{
	/// <summary>
	/// Context ids of the help file that HelpUtilities.ShowHelpTopic opens.
	/// </summary>
	internal enum HelpTopic
	{
		Contents = 1000,
		ProjectPage = 1010,
		Options = 1020,
		PackageInfo = 1090
	}

	/// <summary>
	/// The help topics of the package wizard's pages.
	/// </summary>
	internal static class HELPIDS
	{
		public const HelpTopic PACKAGEWIZARDTOPENTRY_TOPIC = (HelpTopic)1030;
		public const HelpTopic WELCOMEPAGE = (HelpTopic)1031;
		public const HelpTopic OBJECTSPAGE = (HelpTopic)1032;
		public const HelpTopic COMPAREPAGE = (HelpTopic)1033;
		public const HelpTopic SCRIPTPAGE = (HelpTopic)1034;
		public const HelpTopic OUTPUTTYPEPAGE = (HelpTopic)1035;
		public const HelpTopic CSHARPPROJECTPAGE = (HelpTopic)1036;
	}
}
