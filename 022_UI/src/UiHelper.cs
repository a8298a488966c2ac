using System;
using System.Windows.Forms;
using System.Drawing;
using System.Resources;
using ZalriLio.SQLTools.UI.MyComparisonProjects;

/// <summary>
/// Helper methods for loading embedded images and showing error messages
/// </summary>
internal class UiHelper {
	#region Images

	public static Image LoadImage(string name) {
		// Pass the bare file name without extension; "Logo" becomes
		// "ZalriLio.SQLTools.UI.MyComparisonProjects.Images.Logo.png".
		string resName = String.Format("ZalriLio.SQLTools.UI.MyComparisonProjects.Images.{0}.png", name);
		return ImageResourceCache.ForExecutingAssembly().GetImage(resName);
	}

	#endregion
	
	#region MessageBoxes

	public static void ShowError(string message) {
		// The caption comes from resources and shows "[Error.Caption]" if that key is missing.
		MessageBox.Show(message, Resources.GetString("Error.Caption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
	}

	#endregion
}
