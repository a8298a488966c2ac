using System.IO;
using Microsoft.Win32;

namespace ZalriLio.SQLPackager.Common
{
	/// <summary>
	/// File names for new packages and the packager's settings in the registry.
	/// </summary>
	public static class Utilities
	{
		/// <summary>
		/// The packager's key under HKEY_CURRENT_USER.
		/// </summary>
		public const string RegistryRoot = "Software\\ZalriLio\\SQL Packager 4";

		/// <summary>
		/// fileName, or fileName with a number before its extension (Package1.exe, Package2.exe,
		/// ...), so that no file of that name is in the folder.
		/// </summary>
		public static string GetUniqueFileName(string folder, string fileName)
		{
			string name = Path.GetFileNameWithoutExtension(fileName);
			string extension = Path.GetExtension(fileName);
			string candidate = fileName;
			for (int i = 1; File.Exists(Path.Combine(folder, candidate)); i++)
			{
				candidate = name + i + extension;
			}
			return candidate;
		}

		/// <summary>
		/// folderName, or folderName with a number after it, so that no folder of that name is
		/// in the folder.
		/// </summary>
		public static string GetUniqueFolderName(string folder, string folderName)
		{
			string candidate = folderName;
			for (int i = 1; Directory.Exists(Path.Combine(folder, candidate)); i++)
			{
				candidate = folderName + i;
			}
			return candidate;
		}

		/// <summary>
		/// The value of that name under the packager's key, or null.
		/// </summary>
		public static object GetRegistryEntry(string name)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryRoot))
			{
				return (key == null) ? null : key.GetValue(name);
			}
		}

		public static void SetRegistryEntry(string name, long value)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryRoot))
			{
				key.SetValue(name, value, RegistryValueKind.QWord);
			}
		}
	}
}
