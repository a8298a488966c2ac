using System;
using System.Globalization;
using System.Xml;

namespace ZalriLio.SQLCompare.Engine
{
	/// <summary>
	/// A comparison project: the two sides (each a live database, or a snapshot file when its file
	/// name is not empty) and the options, saved as an XML file of the engine's own.
	/// </summary>
	public class Project
	{
		public Project()
		{
			ConnectionProperties1 = new ConnectionProperties();
			ConnectionProperties2 = new ConnectionProperties();
			Database1FileName = string.Empty;
			Database2FileName = string.Empty;
			Options = Options.Default;
		}

		public ConnectionProperties ConnectionProperties1 { get; set; }
		public ConnectionProperties ConnectionProperties2 { get; set; }

		/// <summary>
		/// The snapshot file of side 1; empty: the live database of ConnectionProperties1.
		/// </summary>
		public string Database1FileName { get; set; }

		/// <summary>
		/// The snapshot file of side 2; empty: the live database of ConnectionProperties2.
		/// </summary>
		public string Database2FileName { get; set; }

		public Options Options { get; set; }

		/// <summary>
		/// The file the project was last saved to or loaded from.
		/// </summary>
		public string FileName { get; set; }

		public void SaveToDisk(string fileName)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			using (XmlWriter writer = XmlWriter.Create(fileName, settings))
			{
				writer.WriteStartElement("project");
				writer.WriteAttributeString("options", ((long)Options).ToString(CultureInfo.InvariantCulture));
				WriteSide(writer, ConnectionProperties1, Database1FileName);
				WriteSide(writer, ConnectionProperties2, Database2FileName);
				writer.WriteEndElement();
			}
			FileName = fileName;
		}

		private static void WriteSide(XmlWriter writer, ConnectionProperties properties, string snapshotFileName)
		{
			writer.WriteStartElement("database");
			writer.WriteAttributeString("snapshot", snapshotFileName ?? string.Empty);
			writer.WriteAttributeString("server", properties.ServerName ?? string.Empty);
			writer.WriteAttributeString("name", properties.DatabaseName ?? string.Empty);
			writer.WriteAttributeString("integratedSecurity", properties.IntegratedSecurity ? "1" : "0");
			writer.WriteAttributeString("user", properties.UserName ?? string.Empty);
			writer.WriteAttributeString("password", properties.Password ?? string.Empty);
			writer.WriteEndElement();
		}

		public static Project LoadFromDisk(string fileName)
		{
			XmlDocument document = new XmlDocument();
			document.Load(fileName);
			XmlNodeList sides = document.DocumentElement.SelectNodes("database");
			if (document.DocumentElement.Name != "project" || sides.Count != 2)
			{
				throw new FormatException(fileName + " is not a comparison project.");
			}
			Project project = new Project();
			project.Options = (Options)long.Parse(document.DocumentElement.GetAttribute("options"), CultureInfo.InvariantCulture);
			project.ConnectionProperties1 = ReadSide((XmlElement)sides[0]);
			project.Database1FileName = ((XmlElement)sides[0]).GetAttribute("snapshot");
			project.ConnectionProperties2 = ReadSide((XmlElement)sides[1]);
			project.Database2FileName = ((XmlElement)sides[1]).GetAttribute("snapshot");
			project.FileName = fileName;
			return project;
		}

		private static ConnectionProperties ReadSide(XmlElement side)
		{
			ConnectionProperties properties = new ConnectionProperties();
			properties.ServerName = side.GetAttribute("server");
			properties.DatabaseName = side.GetAttribute("name");
			properties.IntegratedSecurity = side.GetAttribute("integratedSecurity") == "1";
			properties.UserName = side.GetAttribute("user");
			properties.Password = side.GetAttribute("password");
			return properties;
		}
	}
}
