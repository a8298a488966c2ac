using System.Collections;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	///--<summary>
	/// Specialized extension of IDataSource for filesystems - applies to data-only comparisons.
	///</summary>
	public interface IFileSystemSource : IDataSource
	{
		/// <summary>
		/// A collection of folders and files, where the folder names are specified in variable groups.
		/// </summary>
		IList	Paths {
			// Get only: callers add and remove entries through the returned list rather than
			// replacing it.
			get;
		}

		/// <summary>
		/// An appropriate filter for the OpenDialogs.
		/// </summary>
		string FileDialogFilter {
			get;
		}

		/// <summary>
		/// True if this source can take files.
		/// </summary>
		bool	SupportFiles {
			get;
		}

		/// <summary>
		/// True if this source can take folders; the folders traversed recursively.
		/// </summary>
		bool	SupportFolders {
			// A folder entry stands for all the files under it, found recursively.
			get;
		}

	}
}
