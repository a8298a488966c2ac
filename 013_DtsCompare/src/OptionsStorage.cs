/*
 * Reads, writes and deletes a named XML file in the isolated store for the current user and
 * assembly. Each operation holds the caller's lock object, so callers that pass the same object
 * take turns on the file. Loading hands an XmlTextReader to the object's InitializeFromXml. Saving
 * casts the same object to IXmlSpitter and has it write indented XML. Exceptions are not caught
 * here; they reach the caller.
 */
using System.IO.IsolatedStorage;
using System.IO;
using System.Xml;

internal class OptionsStorage
{
	/// <summary>
	/// The private constructor blocks instances, since every member is static.
	/// </summary>
	private OptionsStorage() {}
	
	internal static void LoadFromStorage(IXmlInitializable xmlInitializable, string fileName, object syncRoot)
	{
		lock (syncRoot)
		{
			using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForAssembly())
			{
				// FileMode.Open throws when the file is absent instead of creating it, which
				// leaves the failure to the caller.
				using (Stream fileStream = new IsolatedStorageFileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, isolatedStorage))
				{
					using (StreamReader streamReader = new StreamReader(fileStream))
					{
						XmlTextReader xmlTextReader = null;
						try
						{
							xmlTextReader = new XmlTextReader(streamReader);
							// With a null resolver the reader does not fetch external DTDs or
							// entities named in the file.
							xmlTextReader.XmlResolver = null;
							xmlInitializable.InitializeFromXml(xmlTextReader);
						}
						finally
						{
							// The reader can be null only if its constructor threw; otherwise it
							// is closed even when InitializeFromXml fails.
							if (xmlTextReader != null)
							{
								xmlTextReader.Close();
							}
						}
					}
				}
			}
		}
	}

	internal static void SaveToStorage(IXmlInitializable xmlInitializable, string fileName, object syncRoot)
	{
		lock (syncRoot)
		{
			using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForAssembly())
			{
				// FileMode.Create replaces any existing content, while FileShare.Read still lets
				// readers open the file.
				using (Stream fileStream = new IsolatedStorageFileStream(fileName, FileMode.Create, FileAccess.Write, FileShare.Read, isolatedStorage))
				{
					// The file is written as UTF-16 text.
					using (StreamWriter streamWriter = new StreamWriter(fileStream, System.Text.Encoding.Unicode))
					{
						XmlTextWriter xmlTextWriter = null;
						try
						{
							xmlTextWriter = new XmlTextWriter(streamWriter);
							xmlTextWriter.Formatting = Formatting.Indented;
							((ZalriLio.DtsCompare.Engine.IXmlSpitter)xmlInitializable).ToXml(xmlTextWriter);
						}
						finally
						{
							if (xmlTextWriter != null)
							{
								xmlTextWriter.Close();
							}
						}
					}
				}
			}
		}
	}

	internal static void DeleteStorageFile(string fileName, object syncRoot)
	{
		lock (syncRoot)
		{
			using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForAssembly())
			{
				// GetFileNames treats its argument as a search pattern, so it may match more than
				// one file. Only an exact name match is deleted. If no file matches, nothing
				// happens.
				string[] fileNames = isolatedStorage.GetFileNames(fileName);
				foreach (string name in fileNames)
				{
					if (name == fileName)
					{
						isolatedStorage.DeleteFile(name);
						break;
					}
				}
			}
		}
	}
}
