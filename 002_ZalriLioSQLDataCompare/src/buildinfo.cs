using System;
using System.Resources;

namespace ZalriLio.SQLDataCompare
{
	/// <summary>
	/// Provides access to the build information stored in the resources.
	/// </summary>
	public class BuildInfo
	{
		static string m_Version;
		static string m_Project;
		static DateTime m_BuildDateTime;
		static string m_BuildNumber;


		static BuildInfo()
		{
			// Resources are read once here; this resource set is located through the BuildInfo
			// type's full name.
			ResourceManager buildInfoResources = new ResourceManager(typeof(BuildInfo));
				
			m_BuildNumber = buildInfoResources.GetString("BuildNumber");
			m_Version = buildInfoResources.GetString("Version");
			m_Project = buildInfoResources.GetString("Project");
			// The unboxing cast throws if the resource is missing (null) or not a DateTime, which
			// fails the static constructor so every later BuildInfo access throws
			// TypeInitializationException.
			m_BuildDateTime = (DateTime)buildInfoResources.GetObject("BuildDateTime");
		}

		/// <summary>
		/// The build number as a string.
		/// </summary>
		public static String BuildNumber
		{
			get { return m_BuildNumber; }
		}

		/// <summary>
		/// The version as a string.
		/// </summary>
		public static String Version
		{
			get { return m_Version; }
		}

		/// <summary>
		/// The project name.
		/// </summary>
		public static String Project
		{
			get { return m_Project; }
		}

		/// <summary>
		/// The date and time that the build was created.
		/// </summary>
		public static DateTime BuildDateTime
		{
			get { return m_BuildDateTime; }
		}

		/// <summary>
		/// Gets the summary line with the version and build number for the application.
		/// </summary>
		public static string Summary
		{
			// For example, Project "Compare", Version "2.1" and BuildNumber "45" give "Compare
			// Version 2.1.45".
			get { return String.Format("{0} Version {1}.{2}", Project, Version, BuildNumber); }
		}
	}
}
