using System.Drawing;

namespace ZalriLio.SQLPackager.UI
{
	internal partial class HelpUtilities
	{
		/// <summary>
		/// The program's picture, shown by the progress dialog.
		/// </summary>
		public static Image AppIcon
		{
			get
			{
				return HelpUtilities.LoadImage("AppIcon");
			}
		}
	}
}
