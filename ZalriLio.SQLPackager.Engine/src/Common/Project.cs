using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using Microsoft.Win32;
using ZalriLio.SQLCompare.Engine;

namespace ZalriLio.SQLPackager.Common
{
	/// <summary>
	/// A packager project: the source database and the one a package upgrades, the objects it
	/// carries, what is built where, and the values the package creates its database with. Saved as
	/// an XML file of its own (passwords in plain text):
	/// &lt;sqlPackagerProject packageType=... useCompression=... upgradeExistingDatabase=...
	/// dotNetExeName/Location/Run=... csharpProjectName/Location/Open=...&gt; with two
	/// &lt;connection server database integratedSecurity user password/&gt;, one
	/// &lt;packageInfo notes defaultDatabaseName size location logLocation collation recoveryMode/&gt;
	/// and &lt;objects&gt; of &lt;object type name difference include includeData/&gt;.
	/// </summary>
	public class Project : ICloneable
	{
		private const string RootElement = "sqlPackagerProject";

		public Project()
		{
			ConnectionProperties1 = new ConnectionProperties();
			ConnectionProperties2 = new ConnectionProperties();
			DatabaseObjects = new DatabaseObjects();
			PackageType = PackageType.DotNetExecutable;
			UseCompression = true;
			DotNetExeName = "Package";
			CSharpProjectName = "Package";
			DotNetExeLocation = CSharpProjectLocation = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			PackageInfoNotes = PackageInfoDefaultDatabaseName = PackageInfoNewDatabaseSize = PackageInfoNewDatabaseLocation
				= PackageInfoNewLogLocation = PackageInfoNewCollation = PackageInfoNewRecoveryMode = string.Empty;
		}

		/// <summary>
		/// Raised by NotifyChanged.
		/// </summary>
		public event EventHandler Changed;

		/// <summary>
		/// The file the project was loaded from or is saved to; null for a new project.
		/// </summary>
		public string FileName { get; set; }

		/// <summary>
		/// The project file's name, empty for a new project.
		/// </summary>
		public string Name
		{
			get { return (FileName == null) ? string.Empty : Path.GetFileName(FileName); }
		}

		/// <summary>
		/// Whether the project has changes that are not saved.
		/// </summary>
		public bool Dirty { get; set; }

		public ConnectionProperties ConnectionProperties1 { get; set; }
		public ConnectionProperties ConnectionProperties2 { get; set; }
		public bool UpgradeExistingDatabase { get; set; }
		public DatabaseObjects DatabaseObjects { get; set; }
		public PackageType PackageType { get; set; }
		public bool UseCompression { get; set; }
		public string DotNetExeName { get; set; }
		public string DotNetExeLocation { get; set; }
		public bool DotNetExeRun { get; set; }
		public string CSharpProjectName { get; set; }
		public string CSharpProjectLocation { get; set; }
		public bool CSharpProjectOpen { get; set; }
		public string PackageInfoNotes { get; set; }
		public string PackageInfoDefaultDatabaseName { get; set; }
		public string PackageInfoNewDatabaseSize { get; set; }
		public string PackageInfoNewDatabaseLocation { get; set; }
		public string PackageInfoNewLogLocation { get; set; }
		/// <summary>Empty: the server's default collation.</summary>
		public string PackageInfoNewCollation { get; set; }
		/// <summary>FULL, SIMPLE or BULK_LOGGED; empty: FULL.</summary>
		public string PackageInfoNewRecoveryMode { get; set; }

		public void NotifyChanged()
		{
			if (Changed != null)
			{
				Changed(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Loads a project file. A file that is not XML throws XmlException; XML that is not a
		/// packager project, or holds a value that can't be read, XmlSchemaException; a missing
		/// file FileNotFoundException (or another IOException), an empty name ArgumentException.
		/// </summary>
		public static Project LoadFromDisk(string fileName)
		{
			XmlDocument document = new XmlDocument();
			document.Load(fileName);
			Project project = FromXml(document.DocumentElement);
			project.FileName = fileName;
			return project;
		}

		/// <summary>
		/// Writes the project to FileName.
		/// </summary>
		public void SaveToDisk()
		{
			if (FileName == null)
			{
				throw new InvalidOperationException("The project has no file name.");
			}
			ToXml().Save(FileName);
		}

		public object Clone()
		{
			Project copy = FromXml(ToXml().DocumentElement);
			copy.FileName = FileName;
			copy.Dirty = Dirty;
			return copy;
		}

		/// <summary>
		/// True when both projects hold the same settings and objects; file name and Dirty don't count.
		/// </summary>
		public bool IsEqualToProject(Project project)
		{
			return project != null && ToXml().OuterXml == project.ToXml().OuterXml;
		}

		/// <summary>
		/// Remembers the project's file (value LastProject) under the key of HKEY_CURRENT_USER.
		/// </summary>
		public void PersistToRegistry(string keyName)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(keyName))
			{
				key.SetValue("LastProject", FileName ?? string.Empty);
			}
		}

		private XmlDocument ToXml()
		{
			XmlDocument document = new XmlDocument();
			XmlElement root = document.CreateElement(RootElement);
			document.AppendChild(root);
			root.SetAttribute("packageType", PackageType.ToString());
			root.SetAttribute("useCompression", XmlConvert.ToString(UseCompression));
			root.SetAttribute("upgradeExistingDatabase", XmlConvert.ToString(UpgradeExistingDatabase));
			root.SetAttribute("dotNetExeName", DotNetExeName);
			root.SetAttribute("dotNetExeLocation", DotNetExeLocation);
			root.SetAttribute("dotNetExeRun", XmlConvert.ToString(DotNetExeRun));
			root.SetAttribute("csharpProjectName", CSharpProjectName);
			root.SetAttribute("csharpProjectLocation", CSharpProjectLocation);
			root.SetAttribute("csharpProjectOpen", XmlConvert.ToString(CSharpProjectOpen));
			foreach (ConnectionProperties properties in new ConnectionProperties[] { ConnectionProperties1, ConnectionProperties2 })
			{
				XmlElement connection = Append(root, "connection");
				if (properties != null)
				{
					SetIfNotNull(connection, "server", properties.ServerName);
					SetIfNotNull(connection, "database", properties.DatabaseName);
					connection.SetAttribute("integratedSecurity", XmlConvert.ToString(properties.IntegratedSecurity));
					SetIfNotNull(connection, "user", properties.UserName);
					SetIfNotNull(connection, "password", properties.Password);
				}
			}
			XmlElement info = Append(root, "packageInfo");
			info.SetAttribute("notes", PackageInfoNotes);
			info.SetAttribute("defaultDatabaseName", PackageInfoDefaultDatabaseName);
			info.SetAttribute("size", PackageInfoNewDatabaseSize);
			info.SetAttribute("location", PackageInfoNewDatabaseLocation);
			info.SetAttribute("logLocation", PackageInfoNewLogLocation);
			info.SetAttribute("collation", PackageInfoNewCollation);
			info.SetAttribute("recoveryMode", PackageInfoNewRecoveryMode);
			XmlElement objects = Append(root, "objects");
			if (DatabaseObjects != null)
			{
				foreach (DatabaseObject databaseObject in DatabaseObjects)
				{
					XmlElement element = Append(objects, "object");
					element.SetAttribute("type", databaseObject.ObjectType.ToString());
					element.SetAttribute("name", databaseObject.Name);
					element.SetAttribute("difference", databaseObject.DifferenceType.ToString());
					element.SetAttribute("include", XmlConvert.ToString(databaseObject.IncludeInPackage));
					element.SetAttribute("includeData", XmlConvert.ToString(databaseObject.IncludeDataInPackage));
				}
			}
			return document;
		}

		private static void SetIfNotNull(XmlElement element, string name, string value)
		{
			if (value != null)
			{
				element.SetAttribute(name, value);
			}
		}

		private static string GetOrNull(XmlElement element, string name)
		{
			return element.HasAttribute(name) ? element.GetAttribute(name) : null;
		}

		private static XmlElement Append(XmlElement parent, string name)
		{
			return (XmlElement)parent.AppendChild(parent.OwnerDocument.CreateElement(name));
		}

		private static Project FromXml(XmlElement root)
		{
			XmlNodeList connections = root.SelectNodes("connection");
			XmlElement info = (XmlElement)root.SelectSingleNode("packageInfo");
			if (root.Name != RootElement || connections.Count != 2 || info == null)
			{
				throw new XmlSchemaException("The file is not a SQL Packager project.");
			}
			Project project = new Project();
			try
			{
				project.PackageType = (PackageType)Enum.Parse(typeof(PackageType), root.GetAttribute("packageType"));
				project.UseCompression = XmlConvert.ToBoolean(root.GetAttribute("useCompression"));
				project.UpgradeExistingDatabase = XmlConvert.ToBoolean(root.GetAttribute("upgradeExistingDatabase"));
				project.DotNetExeName = root.GetAttribute("dotNetExeName");
				project.DotNetExeLocation = root.GetAttribute("dotNetExeLocation");
				project.DotNetExeRun = XmlConvert.ToBoolean(root.GetAttribute("dotNetExeRun"));
				project.CSharpProjectName = root.GetAttribute("csharpProjectName");
				project.CSharpProjectLocation = root.GetAttribute("csharpProjectLocation");
				project.CSharpProjectOpen = XmlConvert.ToBoolean(root.GetAttribute("csharpProjectOpen"));
				project.ConnectionProperties1 = ReadConnection((XmlElement)connections[0]);
				project.ConnectionProperties2 = ReadConnection((XmlElement)connections[1]);
				project.PackageInfoNotes = info.GetAttribute("notes");
				project.PackageInfoDefaultDatabaseName = info.GetAttribute("defaultDatabaseName");
				project.PackageInfoNewDatabaseSize = info.GetAttribute("size");
				project.PackageInfoNewDatabaseLocation = info.GetAttribute("location");
				project.PackageInfoNewLogLocation = info.GetAttribute("logLocation");
				project.PackageInfoNewCollation = info.GetAttribute("collation");
				project.PackageInfoNewRecoveryMode = info.GetAttribute("recoveryMode");
				foreach (XmlElement element in root.SelectNodes("objects/object"))
				{
					DatabaseObject databaseObject = new DatabaseObject(
						(ObjectType)Enum.Parse(typeof(ObjectType), element.GetAttribute("type")),
						element.GetAttribute("name"),
						(DifferenceType)Enum.Parse(typeof(DifferenceType), element.GetAttribute("difference")));
					databaseObject.IncludeInPackage = XmlConvert.ToBoolean(element.GetAttribute("include"));
					databaseObject.IncludeDataInPackage = XmlConvert.ToBoolean(element.GetAttribute("includeData"));
					project.DatabaseObjects.Add(databaseObject);
				}
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException)
			{
				throw new XmlSchemaException("The SQL Packager project holds a value that can't be read: " + e.Message, e);
			}
			return project;
		}

		/// <summary>
		/// A value the project doesn't hold (such as the database a new package doesn't upgrade)
		/// reads back as null.
		/// </summary>
		private static ConnectionProperties ReadConnection(XmlElement element)
		{
			ConnectionProperties properties = new ConnectionProperties();
			properties.ServerName = GetOrNull(element, "server");
			properties.DatabaseName = GetOrNull(element, "database");
			properties.IntegratedSecurity = element.HasAttribute("integratedSecurity") && XmlConvert.ToBoolean(element.GetAttribute("integratedSecurity"));
			properties.UserName = GetOrNull(element, "user");
			properties.Password = GetOrNull(element, "password");
			return properties;
		}
	}
}
