using System;
using System.Collections.Generic;
using System.IO;

namespace ZalriLio.Shared.IO
{
	/// <summary>
	/// Hands out temporary file names and deletes every file it handed out when disposed.
	/// </summary>
	public class TemporaryFileManager : IDisposable
	{
		private readonly string description;
		private readonly List<string> files = new List<string>();

		public TemporaryFileManager(string description)
		{
			this.description = description;
		}

		public string Description
		{
			get { return description; }
		}

		/// <summary>
		/// A new temporary file, created empty.
		/// </summary>
		public string GetTempFilename()
		{
			return GetTempFilename(true);
		}

		/// <summary>
		/// A new temporary file name; the file is created empty only when <paramref name="create"/> is true.
		/// </summary>
		public string GetTempFilename(bool create)
		{
			string name = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".tmp");
			if (create)
			{
				File.Create(name).Close();
			}
			lock (files)
			{
				files.Add(name);
			}
			return name;
		}

		/// <summary>
		/// Deletes the files handed out; a file still open elsewhere is left behind.
		/// </summary>
		public void Dispose()
		{
			lock (files)
			{
				foreach (string name in files)
				{
					try
					{
						File.Delete(name);
					}
					catch (IOException)
					{
					}
					catch (UnauthorizedAccessException)
					{
					}
				}
				files.Clear();
			}
		}
	}
}
