/*
 * Adds a synchronization direction to a project. The direction field has no Unclonable mark, so
 * ProjectBase.CopyTo copies it into clones.
 */
using System.ComponentModel;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class ProjectWithSynchronizationBase : ProjectBase, ISynchronizationDirection
	{
		public ProjectSynchronizationDirection SynchronizationDirection
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}

		ProjectSynchronizationDirection m_Direction;

		public ProjectWithSynchronizationBase()
		{
		}
	}
}
