using System;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	///--<summary>
	/// Core delegate used for handling IOption drawing events
	///</summary>
	public delegate void DrawItemEventHandler(object sender, DrawItemEventArgs e); 

	///--<summary>
	/// Used to get basic information about IOptions
	///</summary>
	public delegate void GetItemInfoEventHandler(object sender, GetItemInfoEventArgs e);

	///--<summary>
	/// Used to get displayable information about an a script-generation related Option
	///</summary>
	public delegate void GetScriptInfoEventHandler(object sender, GetScriptInfoEventArgs e);

	///--<summary>
	/// Handles notification of an IOption being chosen or refreshed
	///</summary>
	public delegate void ProjectEventHandler (object sender, ProjectEventArgs e);

	///--<summary>
	/// A collection of IOptions used by the Project, Schema, and Data Comparison UI
	///</summary>
	public interface IProjectOptions
	{
		///--<summary>
		/// The collection of options
		///</summary>
		IOptions ProjectOptions {
			get;
		}
	}

	///--<summary>
	/// Defines behavior for an Option - typically something that can be turned on or off by the user
	///</summary>
	public interface IOption
	{
		///--<summary>
		/// The name of the option - should be the varname
		///</summary>
		string Name {
			get;
		}

		///--<summary>
		/// Whether this Option is on or off - the 'saved' values
		///</summary>
		bool Value {
			// The saved value, kept apart from UnsavedValue so the UI can be undone through
			// RestoreOptions.
			get;
			set;
		}

		///--<summary>
		/// Whether this Option is currently on or off in the UI
		///</summary>
		bool UnsavedValue {
			// The value shown in the UI before saving; RestoreOptions copies Value back into it.
			get;
			set;
		}

		///--<summary>
		/// Default value
		///</summary>
		bool DefaultValue {
			// The value DefaultOptions brings back.
			get;
		}

		///--<summary>
		/// The 'friendlyName'
		///</summary>
		string FriendlyName {
			get;
		}

		///--<summary>
		/// The 'tooltip' for showing help information about the option
		///</summary>
		string HelpText {
			get;
		}

		///--<summary>
		/// An grouping category for sorting - such as Category::"Tables"
		///</summary>
		string Category {
			// Category and SubCategory give two levels of grouping for sorting and display.
			get;
		}

		///--<summary>
		/// An secondary grouping category for sorting - such as SubCategory::"Constraints"
		///</summary>
		string SubCategory 
		{
			get;
		}
	}

	///--<summary>
	/// Used to indicate how DisplayInfoEventArgs should represent the description contents of OptionInfo's
	///</summary>
	public enum OptionDescriptionStringType
	{
		///--<summary>
		/// literals, typically describing SQL syntax and types
		///</summary>
		Literals,

		///--<summary>
		/// Resource names should be resolved to their corresponding Object Types - typically used for presentation
		///</summary>
		ResourceNames,

		///--<summary>
		/// The text is the start of the resource names of the option's texts
		///</summary>
		BaseName,
	}

	///--<summary>
	/// A service for managing the displaying, setting, and saving state of ICollections of IOptions
	///</summary>
	public interface IOptionsState
	{
		///--<summary>
		/// Restores all options to the built-in default values
		///</summary>
		void DefaultOptions();

		///--<summary>
		/// Reset UnsavedValues to match known saved values
		///</summary>
		void RestoreOptions();

		///--<summary>
		/// Writes options to disk
		///</summary>
		void SaveOptions();
	}
}
