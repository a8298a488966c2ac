using System;
using System.Collections;
using System.Xml;
using System.IO;
namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	///--<summary>
	/// Main entry point to UI that loads and saves both active database comparisons and offline ones.
	///</summary>
	public interface IProject: IComparable
	{
		///--<summary>
		/// By definition this project will never be saved to disk
		///</summary>
		bool IsNewProject {
			// True only for a project that has never been saved to disk.
			get;
		}

		///--<summary>
		/// Writes the project to disk.
		///</summary>
		void SaveToDisk(string fileName);

		///--<summary>
		/// File path on disk of where this object is serialized.
		///</summary>
		string	FileName {
			get;set;
		}

		///--<summary>
		/// Timestamp for the last comparison.
		///</summary>
		DateTime	LastCompared {
			get;set;
		}

		///--<summary>
		/// Create an exact copy of this object that is not mapped to a real datasource.
		///</summary>
		IProject	Clone {
			// A property that returns a copy not mapped to a real data source; edits go to the
			// copy until SynchronizeClone is called.
			get;
		}

		///--<summary>
		/// Updates the current project with its clone.
		/// It's project factory will discard the clone.
		///</summary>
		void SynchronizeClone();

		///--<summary>
		/// The source of the baseline for changes.
		///</summary>
		IDataSource	DataSource1 {
			// The baseline side; together with DataSource2 this gives the meaning of the "1" and
			// "2" in ProjectSynchronizationDirection.
			get;set;
		}

		///--<summary>
		/// The source of the target for comparison with the baseline.
		///</summary>
		IDataSource	DataSource2 {
			get;set;
		}
	}

	///--<summary>
	/// Core mechanism for creating In-Memory versions of projects that then need to saved or restored from disk.
	///</summary>
	public interface IProjectFactory
	{
		IProject		Create();
		/// <summary>
		/// Picks a file name for a project that has none yet, for its first save.
		/// </summary>
		string			GetNewProjectFileName(IProject p);
	}

	///--<summary>
	/// An extremely generic set of operations for assigning and retrieving projects.
	///</summary>
	public interface IProjectCollection: IList
	{
		///--<summary>
		/// The current project being manipulated.
		///</summary>
		IProject Current {
			// Holds the project now being worked on.
			get;set;
		}
	}

	///--<summary>
	/// Mechanism for serializing a project from an XML text file into any other representation.
	///</summary>
	public interface	IPersistProjectXML
	{
		///--<summary>
		/// Read and initialize a ready-to-use project from the link XlM file.
		///</summary>
		void LoadFromDisk(string fileName, IDataSourceFactory factory);
	}

	///--<summary>
	/// Generic mechanism for retrieving an XMLSerialized format for projects.
	///</summary>
	public interface	IPersistDataSourceXML
	{
		///--<summary>
		/// The outermost XML elemnt
		///</summary>
		string ElementName
		{
			// The outermost element name that Save writes and Load expects, so both sides must use
			// the same name.
			get;
		}

		///--<summary>
		/// Write this item to XLM persisted string for future reference - typically used for file save operations.
		///</summary>
		void	Save(XmlTextWriter	writer);

		///--<summary>
		/// Read and initialize this item from the given XML element.
		///</summary>
		void	Load(XmlElement element);
	}

	///--<summary>
	/// Used to indicate how each datasource should be affected. This may be deprecated.
	///</summary>
	public enum ProjectSynchronizationDirection
	{	
		///--<summary>
		/// Apply source version of 1 to target version of "2"
		///</summary>
		From1To2,
		///--<summary>
		/// Apply source version of "2" to target version of 1
		///</summary>
		From2To1
	}

	///--<summary>
	/// Used to indicate how each datasource should be affected. This may be deprecated.
	///</summary>
	public interface ISynchronizationDirection
	{
		///--<summary>
		/// Used to indicate a snycrhonization direction, from 1:2 or from 2:1.
		///</summary>
		ProjectSynchronizationDirection	SynchronizationDirection
		{
			// From1To2 applies DataSource1 onto DataSource2, and From2To1 the reverse.
			get;set;
		}
	}
}
