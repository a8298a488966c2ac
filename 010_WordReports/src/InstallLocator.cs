/*
 * Reads the product root directory from the local machine registry, and returns null when the
 * product key is absent.
 */
using System.Security;
using Microsoft.Win32;

internal class InstallLocator
{
	private InstallLocator()
	{
	}

	public static string GetRootDirectory()
	{
		RegistryKey machine = Registry.LocalMachine;
		RegistryKey product = machine.OpenSubKey(@"Software\Brilezo\WordReports");
		if (product == null)
			return null;

		string directory = (string)product.GetValue("RootDirectory");
		return directory;
	}
}
