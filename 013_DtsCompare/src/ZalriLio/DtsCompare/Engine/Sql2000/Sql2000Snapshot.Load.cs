using System;
using System.Collections;
using System.IO;
using System.Xml;
using ZalriLio.Compression.ZLib;

namespace ZalriLio.DtsCompare.Engine.Sql2000
{
	/// <summary>
	/// The rest of Sql2000Snapshot: reading the index of a snapshot file.
	/// </summary>
	public partial class Sql2000Snapshot
	{
		/// <summary>
		/// Reads the snapshot index (the XML that WriteSnapshot wrote) and lists its package versions.
		/// </summary>
		private void LoadPackageInformationInternal()
		{
			string indexFile = ExtractPackageInfo();
			IList infos = new ArrayList();
			using (FileStream stream = new FileStream(indexFile, FileMode.Open, FileAccess.Read, FileShare.Read))
			using (CompressionStream inflated = new CompressionStream(stream, false))
			using (XmlTextReader reader = new XmlTextReader(inflated))
			{
				reader.WhitespaceHandling = WhitespaceHandling.None;
				reader.MoveToContent();
				reader.ReadStartElement("DtsSnapshot");
				m_CreationStartTime = new DateTime(long.Parse(reader.ReadElementString("CreationStartTime")));
				m_CreationFinishTime = new DateTime(long.Parse(reader.ReadElementString("CreationFinishTime")));
				int count = int.Parse(reader.ReadElementString("PackageInfoCount"));
				m_ConnectionProperties = new ConnectionProperties(reader);
				// A snapshot read back knows its server, so it can be refreshed from it.
				m_bNeedToSave = true;
				if (count > 0)
				{
					reader.ReadStartElement("PackageInformation");
					for (int i = 0; i < count; i++)
					{
						infos.Add(PackageInfoXmlFactory.CreateFromXml(reader));
					}
					reader.ReadEndElement();
				}
				else
				{
					reader.Read();
				}
				reader.ReadEndElement();
			}
			m_PackageInformation = infos;
			packageCollection = new PackageCollection();
			foreach (IPackageInfo info in infos)
			{
				packageCollection.AddVersion(new Sql2000PackageVersion(info, this, this));
			}
		}
	}
}
