// Stand-in for the DTS 2000 COM objects (DTS.Package2 and DTS.Application), which no Linux machine
// has. Packages live in a plain XML package file of this stand-in's own, not in an OLE structured
// storage file:
//
//   <DtsPackageFile>
//     <Package Name="Load" ID="{guid}" Description="..." Owner="sa" CreationDate="2020-01-02T03:04:05">
//       <Version ID="{guid}" SaveDate="2020-01-02T03:04:05" Password="optional">
//         <Property Name="Description" Value="..." />        (Type="Int32|Boolean|DateTime|..." optional)
//         <Step Name="S1"> <Property .../> </Step>
//         <Task Name="T1" Type="ExecuteSQLTask"> <Property .../> </Task>
//         <Connection Name="C1"> ... </Connection>
//         <GlobalVariable Name="G1"> ... </GlobalVariable>
//       </Version>
//     </Package>
//   </DtsPackageFile>
//
// Failures come as COMException with the HRESULTs the real objects give: 0x80040419 wrong package
// password, 0x8004041A password required, 0x80004005 server not reachable. SQL Server and repository
// storage need a server: every such call fails as a server that can't be reached, unless the
// environment variable DTS2000_STANDIN_SERVERS names a folder holding "<server>.dts" (the server's
// local packages) and "<server>.repository.dts" (its msdb repository).
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace ZalriLio.DtsCompare.Interop.Dts2000
{
	internal static class PackageFile
	{
		internal const int E_FAIL = unchecked((int)0x80004005);
		internal const int IncorrectPassword = unchecked((int)0x80040419);
		internal const int PasswordRequired = unchecked((int)0x8004041A);
		internal const int NoSuchPackage = unchecked((int)0x80040428);
		internal const int NotAPackageFile = unchecked((int)0x800300FB);
		internal const int FileNotFound = unchecked((int)0x80030002);

		internal static XmlDocument Read(string file)
		{
			if (!File.Exists(file))
			{
				throw new COMException("The system cannot find the file specified: " + file, FileNotFound);
			}
			XmlDocument doc = new XmlDocument();
			try
			{
				doc.Load(file);
			}
			catch (XmlException)
			{
				throw new COMException("The file is not a DTS package file: " + file, NotAPackageFile);
			}
			if (doc.DocumentElement == null || doc.DocumentElement.Name != "DtsPackageFile")
			{
				throw new COMException("The file is not a DTS package file: " + file, NotAPackageFile);
			}
			return doc;
		}

		internal static string ServerFile(string server, string suffix)
		{
			string folder = Environment.GetEnvironmentVariable("DTS2000_STANDIN_SERVERS");
			string file = folder == null || server == null ? null : Path.Combine(folder, server + suffix);
			if (file == null || !File.Exists(file))
			{
				throw new COMException("[DBNETLIB][ConnectionOpen (Connect()).]SQL Server does not exist or access denied.", E_FAIL);
			}
			return file;
		}

		internal static bool SameId(string a, string b)
		{
			return new Guid(a).Equals(new Guid(b));
		}

		/// <summary>Finds a version: by package id (else name) and version id (else the latest).</summary>
		internal static XmlElement FindVersion(XmlDocument doc, string packageId, string versionId, string name)
		{
			XmlElement found = null;
			foreach (XmlElement package in doc.DocumentElement.SelectNodes("Package"))
			{
				bool match = !string.IsNullOrEmpty(packageId) ? SameId(packageId, package.GetAttribute("ID")) : package.GetAttribute("Name") == name;
				if (!match)
				{
					continue;
				}
				foreach (XmlElement version in package.SelectNodes("Version"))
				{
					if (string.IsNullOrEmpty(versionId) ? (found == null || Date(version, "SaveDate") >= Date(found, "SaveDate")) : SameId(versionId, version.GetAttribute("ID")))
					{
						found = version;
					}
				}
			}
			if (found == null)
			{
				throw new COMException("The specified package or version does not exist in the storage location.", NoSuchPackage);
			}
			return found;
		}

		internal static DateTime Date(XmlElement e, string name)
		{
			string text = e.GetAttribute(name);
			return text.Length == 0 ? DateTime.MinValue : DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
		}

		internal static object Value(XmlElement property)
		{
			string type = property.GetAttribute("Type");
			string text = property.GetAttribute("Value");
			if (type.Length == 0 || type == "String")
			{
				return text;
			}
			return Convert.ChangeType(text, Type.GetType("System." + type, true), CultureInfo.InvariantCulture);
		}

		internal static void CheckPassword(XmlElement version, string password)
		{
			string needed = version.GetAttribute("Password");
			if (needed.Length == 0)
			{
				return;
			}
			if (string.IsNullOrEmpty(password))
			{
				throw new COMException("A password is required to load this package.", PasswordRequired);
			}
			if (password != needed)
			{
				throw new COMException("Invalid password.", IncorrectPassword);
			}
		}
	}

	/// <summary>A Properties collection: named values read from the package file.</summary>
	internal sealed class PropertyList : Properties
	{
		private readonly ArrayList items = new ArrayList();

		internal PropertyList(XmlElement element)
		{
			foreach (XmlElement p in element.SelectNodes("Property"))
			{
				items.Add(new PropertyItem(p.GetAttribute("Name"), PackageFile.Value(p)));
			}
		}

		internal void Add(string name, object value)
		{
			items.Add(new PropertyItem(name, value));
		}

		public int Count { get { return items.Count; } }

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	internal sealed class PropertyItem : Property
	{
		private readonly string name;
		private readonly object value;

		internal PropertyItem(string name, object value)
		{
			this.name = name;
			this.value = value;
		}

		public string Name { get { return name; } }
		public object Value { get { return value; } }
	}

	/// <summary>An object of a package (step, task, connection, global variable).</summary>
	internal abstract class PackageObject
	{
		private readonly PropertyList properties;

		protected PackageObject(XmlElement element)
		{
			properties = new PropertyList(element);
			properties.Add("Name", element.GetAttribute("Name"));
		}

		public Properties Properties { get { return properties; } }
	}

	internal sealed class StepObject : PackageObject, Step2 { internal StepObject(XmlElement e) : base(e) { } }
	internal sealed class ConnectionObject : PackageObject, Connection2 { internal ConnectionObject(XmlElement e) : base(e) { } }
	internal sealed class GlobalVariableObject : PackageObject, GlobalVariable2 { internal GlobalVariableObject(XmlElement e) : base(e) { } }
	internal sealed class ExecuteSQLTaskObject : PackageObject, ExecuteSQLTask2 { internal ExecuteSQLTaskObject(XmlElement e) : base(e) { } }
	internal sealed class DataPumpTaskObject : PackageObject, DataPumpTask2 { internal DataPumpTaskObject(XmlElement e) : base(e) { } }
	internal sealed class ActiveScriptTaskObject : PackageObject, ActiveScriptTask { internal ActiveScriptTaskObject(XmlElement e) : base(e) { } }
	internal sealed class SendMailTaskObject : PackageObject, SendMailTask { internal SendMailTaskObject(XmlElement e) : base(e) { } }
	internal sealed class ExecutePackageTaskObject : PackageObject, ExecutePackageTask { internal ExecutePackageTaskObject(XmlElement e) : base(e) { } }
	internal sealed class BulkInsertTaskObject : PackageObject, BulkInsertTask { internal BulkInsertTaskObject(XmlElement e) : base(e) { } }

	internal class ObjectList : IEnumerable
	{
		protected readonly ArrayList items = new ArrayList();

		public int Count { get { return items.Count; } }

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}

		internal void Add(object item)
		{
			items.Add(item);
		}
	}

	internal sealed class StepList : ObjectList, Steps { }
	internal sealed class TaskList : ObjectList, Tasks { }
	internal sealed class ConnectionList : ObjectList, Connections { }
	internal sealed class GlobalVariableList : ObjectList, GlobalVariables { }
	internal sealed class PackageInfoList : ObjectList, PackageInfos { }
	internal sealed class SavedPackageInfoList : ObjectList, SavedPackageInfos { }

	internal sealed class SavedPackageInfoItem : SavedPackageInfo
	{
		private readonly XmlElement package;
		private readonly XmlElement version;

		internal SavedPackageInfoItem(XmlElement version)
		{
			this.version = version;
			package = (XmlElement)version.ParentNode;
		}

		public string PackageName { get { return package.GetAttribute("Name"); } }
		public string Description { get { return package.GetAttribute("Description"); } }
		public DateTime PackageCreationDate { get { return PackageFile.Date(package, "CreationDate"); } }
		public bool IsVersionEncrypted { get { return version.GetAttribute("Password").Length > 0; } }
		public string PackageID { get { return package.GetAttribute("ID"); } }
		public string VersionID { get { return version.GetAttribute("ID"); } }
		public DateTime VersionSaveDate { get { return PackageFile.Date(version, "SaveDate"); } }
	}

	internal sealed class PackageInfoItem : PackageInfo
	{
		private readonly XmlElement package;
		private readonly XmlElement version;

		internal PackageInfoItem(XmlElement version)
		{
			this.version = version;
			package = (XmlElement)version.ParentNode;
		}

		public string Name { get { return package.GetAttribute("Name"); } }
		public string Description { get { return package.GetAttribute("Description"); } }
		public DateTime CreationDate { get { return PackageFile.Date(version, "SaveDate"); } }
		public bool IsOwner { get { return false; } }
		public string Owner { get { return package.GetAttribute("Owner"); } }
		public int PackageDataSize { get { return version.OuterXml.Length; } }
		public string PackageID { get { return package.GetAttribute("ID"); } }
		public string VersionID { get { return version.GetAttribute("ID"); } }
		public DTSPackageType PackageType { get { return DTSPackageType.DTSPkgType_DTSDesigner; } }
	}

	/// <summary>Package storage of a server (SQL Server local packages or its repository).</summary>
	internal sealed class ServerStorage : PackageSQLServer, PackageRepository
	{
		private readonly string file;

		internal ServerStorage(string file)
		{
			this.file = file;
		}

		public PackageInfos EnumPackageInfos(string PackageName, bool ReturnLatest, string PackageID)
		{
			PackageInfoList list = new PackageInfoList();
			foreach (XmlElement version in PackageFile.Read(file).DocumentElement.SelectNodes("Package/Version"))
			{
				list.Add(new PackageInfoItem(version));
			}
			return list;
		}
	}

	public class ApplicationClass : Application
	{
		public PackageSQLServer GetPackageSQLServer(string ServerName, string ServerUserName, string ServerPassword, DTSSQLServerStorageFlags Flags)
		{
			return new ServerStorage(PackageFile.ServerFile(ServerName, ".dts"));
		}

		public PackageRepository GetPackageRepository(string ServerName, string DatabaseName, string UserName, string Password, DTSRepositoryStorageFlags Flags)
		{
			return new ServerStorage(PackageFile.ServerFile(ServerName, ".repository.dts"));
		}
	}

	public class PackageClass : Package2
	{
		private XmlElement version;
		private PropertyList properties;
		private readonly StepList steps = new StepList();
		private readonly TaskList tasks = new TaskList();
		private readonly ConnectionList connections = new ConnectionList();
		private readonly GlobalVariableList globalVariables = new GlobalVariableList();

		public Properties Properties { get { return properties; } }
		public DateTime CreationDate { get { return PackageFile.Date((XmlElement)version.ParentNode, "CreationDate"); } }
		public Steps Steps { get { return steps; } }
		public Tasks Tasks { get { return tasks; } }
		public Connections Connections { get { return connections; } }
		public GlobalVariables GlobalVariables { get { return globalVariables; } }

		public void LoadFromSQLServer(string ServerName, string ServerUserName, string ServerPassword, DTSSQLServerStorageFlags Flags, string PackagePassword, string PackageGuid, string PackageVersionGuid, string PackageName, ref object pVarPersistStgOfHost)
		{
			LoadFromStorageFile(PackageFile.ServerFile(ServerName, ".dts"), PackagePassword, PackageGuid, PackageVersionGuid, PackageName, ref pVarPersistStgOfHost);
		}

		public void LoadFromRepository(string RepositoryServerName, string RepositoryDatabaseName, string RepositoryUserName, string RepositoryUserPassword, string PackageID, string VersionID, string PackageName, DTSRepositoryStorageFlags Flags, ref object pVarPersistStgOfHost)
		{
			string file = PackageFile.ServerFile(RepositoryServerName, ".repository.dts");
			Load(PackageFile.FindVersion(PackageFile.Read(file), PackageID, VersionID, PackageName));
		}

		public void LoadFromStorageFile(string UNCFile, string Password, string PackageID, string VersionID, string Name, ref object pVarPersistStgOfHost)
		{
			XmlElement found = PackageFile.FindVersion(PackageFile.Read(UNCFile), PackageID, VersionID, Name);
			PackageFile.CheckPassword(found, Password);
			Load(found);
		}

		private void Load(XmlElement found)
		{
			version = found;
			XmlElement package = (XmlElement)found.ParentNode;
			properties = new PropertyList(found);
			properties.Add("Name", package.GetAttribute("Name"));
			properties.Add("Description", package.GetAttribute("Description"));
			properties.Add("PackageID", package.GetAttribute("ID"));
			properties.Add("VersionID", found.GetAttribute("ID"));
			properties.Add("CreationDate", CreationDate);
			foreach (XmlElement e in found.SelectNodes("*"))
			{
				switch (e.Name)
				{
					case "Step": steps.Add(new StepObject(e)); break;
					case "Connection": connections.Add(new ConnectionObject(e)); break;
					case "GlobalVariable": globalVariables.Add(new GlobalVariableObject(e)); break;
					case "Task": tasks.Add(CreateTask(e)); break;
				}
			}
		}

		private static object CreateTask(XmlElement e)
		{
			switch (e.GetAttribute("Type"))
			{
				case "DataPumpTask": return new DataPumpTaskObject(e);
				case "ActiveScriptTask": return new ActiveScriptTaskObject(e);
				case "SendMailTask": return new SendMailTaskObject(e);
				case "ExecutePackageTask": return new ExecutePackageTaskObject(e);
				case "BulkInsertTask": return new BulkInsertTaskObject(e);
				default: return new ExecuteSQLTaskObject(e);
			}
		}

		/// <summary>Writes the loaded version to a package file, adding it to the packages there.</summary>
		public void SaveToStorageFile(string UNCFile, string OwnerPassword, string OperatorPassword, ref object pVarPersistStgOfHost, bool bReusePasswords)
		{
			XmlDocument doc;
			if (File.Exists(UNCFile) && new FileInfo(UNCFile).Length > 0)
			{
				doc = PackageFile.Read(UNCFile);
			}
			else
			{
				doc = new XmlDocument();
				doc.AppendChild(doc.CreateElement("DtsPackageFile"));
			}
			XmlElement source = (XmlElement)version.ParentNode;
			XmlElement package = null;
			foreach (XmlElement p in doc.DocumentElement.SelectNodes("Package"))
			{
				if (PackageFile.SameId(p.GetAttribute("ID"), source.GetAttribute("ID")))
				{
					package = p;
				}
			}
			if (package == null)
			{
				package = (XmlElement)doc.DocumentElement.AppendChild(doc.ImportNode(source.CloneNode(false), false));
			}
			XmlElement copy = (XmlElement)package.AppendChild(doc.ImportNode(version, true));
			copy.RemoveAttribute("Password");
			if (!string.IsNullOrEmpty(OwnerPassword))
			{
				copy.SetAttribute("Password", OwnerPassword);
			}
			doc.Save(UNCFile);
		}

		public SavedPackageInfos GetSavedPackageInfos(string UNCFile)
		{
			SavedPackageInfoList list = new SavedPackageInfoList();
			foreach (XmlElement version in PackageFile.Read(UNCFile).DocumentElement.SelectNodes("Package/Version"))
			{
				list.Add(new SavedPackageInfoItem(version));
			}
			return list;
		}

		public void UnInitialize()
		{
		}
	}
}
