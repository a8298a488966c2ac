using System;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	/// <summary>
	/// A project file could not be read as a project.
	/// </summary>
	public class PersistProjectException : Exception
	{
		public PersistProjectException(string fileName, Exception innerException)
			: base(string.Format("The project file '{0}' could not be read.", fileName), innerException)
		{
		}
	}
}
