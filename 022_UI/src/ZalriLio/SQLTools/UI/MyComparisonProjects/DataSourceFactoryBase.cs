using System;
using System.Collections;
using System.ComponentModel;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	/// <summary>
	/// Base class for an IDataSourceFactory: the program marks the types it supports and overrides
	/// CreateDataSource.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class DataSourceFactoryBase : IDataSourceFactory
	{
		private Hashtable m_Supported = new Hashtable();

		protected void SetSupportDataSource(DataSourceType typ, bool supported)
		{
			m_Supported[typ] = supported;
		}

		public virtual bool SupportDataSource(DataSourceType typ)
		{
			return m_Supported.Contains(typ) && (bool)m_Supported[typ];
		}

		public virtual IDataSource CreateDataSource(DataSourceType typ)
		{
			throw new NotSupportedException();
		}
	}
}
