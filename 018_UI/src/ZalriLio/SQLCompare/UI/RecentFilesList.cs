using System.Collections;
using System.IO;
using Microsoft.Win32;

namespace ZalriLio.SQLCompare.UI
{
	/// <summary>
	/// Encapsulates a list of recent files.
	/// </summary>
	internal class RecentFilesList : System.Collections.CollectionBase
	{
		public RecentFilesList()
		{
		}

		/// <summary>
		/// This is the largest count MoveToFront keeps after adding a new file.
		/// </summary>
		public static int MaxEntries = 9;

		/// <summary>
		/// Writes out all the entries to a regkey.
		/// </summary>
		public void SaveToRegistry(string regkey)
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey(regkey);
			for (int i = 0; i < base.Count; i++)
			{
				string file = (string) base.InnerList[i];
				// Values are named File0, File1 and so on, with no gaps. LoadFromRegistry relies
				// on this order and numbering.
				key.SetValue("File" + i, file);
			}
			key.Close();
		}

		/// <summary>
		/// Reads entries from the regkey.
		/// </summary>
		public static RecentFilesList LoadFromRegistry(string regkey)
		{
			RecentFilesList files = new RecentFilesList();

			RegistryKey key = Registry.CurrentUser.OpenSubKey(regkey);
			if (key == null) 
			{
				// A missing key gives an empty list.
				return files; // No back-compat worries
			}

			try 
			{
				int i = 0;
				while (true) 
				{
					object contents = key.GetValue("File" + i);
					// Reading stops at the first missing index, so any entry after a gap is never
					// loaded.
					if (contents == null)
					{
						break;
					}

					// A value that is not a string throws here. The catch keeps whatever entries
					// were read before it.
					string file = (string)contents;
					files.AddToEnd(file);
					i++;
				}
			}
			catch			// Fixes borked settings
			{
			}

			key.Close();

			return files;
		}

	
		// Add to end of array
		private void AddToEnd(string file)
		{
			base.InnerList.Add(file);
		}


		/// <summary>
		/// Adds an entry as the most recent one and shifts all others down (up to the max). This
		/// may discard the oldest entry from the MRU list.
		/// </summary>
		public void MoveToFront(string file)
		{
			for (int i = 0; i < base.InnerList.Count; i++)
			{
				string entry = (string) base.InnerList[i];
				
				// The match is an exact, case-sensitive string comparison.
				if (entry == file)
				{
					// See if it's already there; if so nuke and re-insert
					base.InnerList.RemoveAt(i);
					// The count stays the same when an existing entry is moved, so no trimming is
					// needed.
					base.InnerList.Insert(0, entry);

					return;
				}
			}

			base.InnerList.Insert(0, file);

			// Check count
			if (base.Count > RecentFilesList.MaxEntries)
			{
				// The newest entry is first, so removing the last entry drops the oldest one.
				base.InnerList.RemoveAt(base.InnerList.Count - 1);
			}
		}
	}
}
