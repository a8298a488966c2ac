using System;
using System.IO;
using System.Xml;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
	public partial class ProjectBase
	{
		/// <summary>
		/// Reads a file written by SaveToDisk: the last-compared date, the two data sources and then
		/// whatever OnLoadFromDisk reads. A file that is not such a project throws
		/// PersistProjectException.
		/// </summary>
		public virtual void LoadFromDisk(string fileName, IDataSourceFactory factory)
		{
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(fileName);
			}
			catch (XmlException e)
			{
				throw new PersistProjectException(fileName, e);
			}
			catch (IOException e)
			{
				throw new PersistProjectException(fileName, e);
			}
			if (doc.DocumentElement.LocalName != "project")
				throw new PersistProjectException(fileName, null);

			// SaveToDisk writes the date and the time apart, each in the current culture's long format.
			XmlEasyElement lastCompared = new XmlEasyElement(doc.DocumentElement).Child("lastCompared");
			m_LastCompared = lastCompared.AttributeToDateTime("date").Date + lastCompared.AttributeToDateTime("time").TimeOfDay;

			m_DataSource1 = null;
			m_DataSource2 = null;
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				XmlElement element = node as XmlElement;
				if (element == null || element.LocalName != "dataSource")
					continue;

				if (element.GetAttribute("index") == "1")
					m_DataSource2 = LoadDataSource(fileName, element, factory);
				else
					m_DataSource1 = LoadDataSource(fileName, element, factory);
			}

			m_FileName = fileName;
			OnLoadFromDisk(doc);
		}

		/// <summary>
		/// The dataSource element holds one element named as its source persists itself, so each type
		/// the factory supports is tried until one persists under that name.
		/// </summary>
		private IDataSource LoadDataSource(string fileName, XmlElement element, IDataSourceFactory factory)
		{
			foreach (XmlNode node in element.ChildNodes)
			{
				XmlElement inner = node as XmlElement;
				if (inner == null)
					continue;

				foreach (DataSourceType type in Enum.GetValues(typeof(DataSourceType)))
				{
					if (!factory.SupportDataSource(type))
						continue;

					IPersistDataSourceXML persist = factory.CreateDataSource(type) as IPersistDataSourceXML;
					if (persist != null && persist.ElementName == inner.LocalName)
					{
						persist.Load(inner);
						return (IDataSource)persist;
					}
				}
				break;
			}
			throw new PersistProjectException(fileName, null);
		}
	}
}
