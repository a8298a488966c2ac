// Stand-in for the maker's update service client (ZalriLio.Update.Client), which can't be had:
// no update server can be reached, so every check answers that no update could be fetched.
using System.Windows.Forms;

namespace ZalriLio.Update
{
	public class Client
	{
		public void CheckForUpdates(string bundleName, string productName)
		{
			MessageBox.Show(
				"No update could be fetched: the update service is not available.",
				productName, MessageBoxButtons.OK, MessageBoxIcon.Information);
		}
	}
}
