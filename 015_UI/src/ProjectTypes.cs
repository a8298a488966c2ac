using System;
using System.Collections;
using System.IO;
using System.Text;
using System.Xml;
using ZalriLio.SQLTools.UI.MyComparisonProjects;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Caching;

/// <summary>
/// Which package pairs the list shows, by state (flags).
/// </summary>
[Flags]
internal enum ComparisonMode
{
	None = 0,
	/// <summary>Packages only the first source holds.</summary>
	OnlyIn1 = 1,
	/// <summary>Packages only the second source holds.</summary>
	OnlyIn2 = 2,
	/// <summary>Packages both sources hold.</summary>
	InBoth = 4,
	/// <summary>The first source's packages (with OnlyIn1 and InBoth).</summary>
	Source1 = 16,
	/// <summary>The second source's packages (with OnlyIn2 and InBoth).</summary>
	Source2 = 32
}

/// <summary>
/// How the package list orders its rows.
/// </summary>
internal enum DisplayMode
{
	None = 0,
	ByName = 1,
	ByState = 2
}

internal enum OptionsChangeHint
{
	None,
	ComparisonMode,
	DisplayMode
}

internal delegate void OptionsChangedHandler(object sender, OptionsChangedEventArgs e);

/// <summary>
/// The project options as the comparison's filter: which rows to show and how to order them.
/// </summary>
partial class ProjectOptions
{
	public DisplayMode GetSelection() { return DisplayMode; }
	public ComparisonMode GetOptions() { return ComparisonMode; }
	public ComparisonMode GetObjectType() { return ComparisonMode; }

	public void SetFiltering(int mode)
	{
		ComparisonMode = (ComparisonMode)mode;
	}

	/// <summary>
	/// A filter that shows nothing, or orders by nothing, cannot start a comparison.
	/// </summary>
	public bool IsComplete()
	{
		return ComparisonMode != ComparisonMode.None && DisplayMode != DisplayMode.None;
	}

	/// <summary>
	/// Whether a comparison has been run for the project.
	/// </summary>
	public bool IsCompared { get { return ComparisonApp.IsComparisonDone(); } }

	/// <summary>
	/// Whether a change of the filters runs the comparison again.
	/// </summary>
	public bool AutoRecompare { get { return RepeatBackgroundCompare; } }

	public void AddOptionsChanged(OptionsChangedHandler handler)
	{
		Changed += handler;
	}

	/// <summary>
	/// Has the handler called on every change of the options, once per package list that asks.
	/// </summary>
	public void ForEachPackage(OptionsChangedHandler handler)
	{
		Changed -= handler;
		Changed += handler;
	}
}

partial class ComparisonProject
{
	/// <summary>
	/// The filter of the comparison: the project's options.
	/// </summary>
	public ProjectOptions Filter { get { return options; } }

	public string GetLeftName() { return LeftDisplayName; }
	public string GetRightName() { return RightDisplayName; }
	public DataSource GetLeftDataSource() { return LeftSource; }
	public DataSource GetRightDataSource() { return RightSource; }
	public ProjectOptions GetOptions() { return options; }

	public IList GetFilterableTypes()
	{
		return ComparisonApp.GetActivityLog().GetFilterableTypes();
	}

	public ZalriLio.DtsCompare.Comparison.Filter.TypeFilterableProperties GetFilterableProperties(Type type)
	{
		return ComparisonApp.GetActivityLog().GetFilterableProperties(type);
	}

	public ZalriLio.DtsCompare.Comparison.Filter.FilterAction GetFilterAction(Type type, string property)
	{
		return ComparisonApp.GetActivityLog().GetFilterAction(type, property);
	}

	public void SetFilterAction(Type type, string property, ZalriLio.DtsCompare.Comparison.Filter.FilterAction action)
	{
		ComparisonApp.GetActivityLog().SetFilterAction(type, property, action);
	}

	/// <summary>
	/// Keeps the engine's filters as the project's, for its file.
	/// </summary>
	public void SaveFilters()
	{
		CaptureFilterXml();
	}

	public void RefreshResults()
	{
		ComparisonApp.NotifyResultsUpdated();
	}
}

/// <summary>
/// The hub's services as the project classes call them: the engine's filters, its message log and
/// the projects folder.
/// </summary>
internal class Associate
{
	private static Associate current = new Associate();

	public static Associate Current { get { return current; } }

	public string ProjectsPath
	{
		get { return Path.Combine(ComparisonApp.GetSettings().GetUserSettingsFolder, "Projects"); }
	}

	public string GetFilteringDocument()
	{
		return ComparisonApp.GetActivityLog().GetFilterXml();
	}

	public void SetFilteringDocument(XmlDocument doc)
	{
		ComparisonApp.GetActivityLog().SetFilterXml(doc == null ? null : doc.DocumentElement.FirstChild);
	}

	public void OutputMessage(MessageCategory category, MessageSeverity severity, string text, Exception e)
	{
		ComparisonApp.GetActivityLog().ReportMessage(category, severity, text, e);
	}
}

internal class DecryptionFailedException : Exception
{
	public DecryptionFailedException(Exception inner) : base(inner.Message, inner)
	{
	}
}

/// <summary>
/// Turns the passwords a project file keeps into text and back: encrypted with the engine's
/// CryptoUtils (the cipher it also protects the loader's passwords with), written as hex.
/// </summary>
internal class PasswordEncryptor
{
	public static string Encrypt(string text)
	{
		return CryptoUtils.EncodeBytesToString(CryptoUtils.Encrypt(text == null ? string.Empty : text, Encoding.UTF8));
	}

	public static string Decrypt(string text)
	{
		try
		{
			return CryptoUtils.Decrypt(CryptoUtils.DecodeBytesFromString(text == null ? string.Empty : text), Encoding.UTF8);
		}
		catch (Exception e)
		{
			throw new DecryptionFailedException(e);
		}
	}

	public static string EasyEncrypt(string text)
	{
		return Encrypt(text);
	}

	public static string DecryptFromEasyEncrypted(string text)
	{
		return Decrypt(text);
	}
}

/// <summary>
/// Writes a list of strings as repeated elements and reads them back in order.
/// </summary>
internal class OrderedStringListPersistHelper
{
	public static IList LoadStrings(string elementName, XmlElement parent)
	{
		ArrayList list = new ArrayList();
		if (parent != null)
		{
			foreach (XmlNode node in parent.ChildNodes)
			{
				if (node is XmlElement && node.Name == elementName)
				{
					list.Add(node.InnerText);
				}
			}
		}
		return list;
	}

	public static void SaveStrings(IList list, string elementName, XmlTextWriter writer)
	{
		foreach (string s in list)
		{
			writer.WriteElementString(elementName, s);
		}
	}
}

/// <summary>
/// A package password the user gave: for one package version of one source, or, by its flags, for
/// all versions, all sources or all packages.
/// </summary>
internal class PasswordEntry
{
	private string packageName = string.Empty;
	private string package = string.Empty;
	private Guid identity;
	private bool rowAll;
	private bool serverAll;
	private bool packageAll;
	private string password = string.Empty;
	private string note = string.Empty;

	public string GetPackageName() { return packageName; }
	public void SetPackageName(string value) { packageName = value; }
	public string GetPackage() { return package; }
	public void SetPackage(string value) { package = value; }
	public Guid GetIdentity() { return identity; }
	public void SetIdentity(Guid value) { identity = value; }
	public bool GetRowAll() { return rowAll; }
	public void SetRowAll(bool value) { rowAll = value; }
	public bool GetServerAll() { return serverAll; }
	public void SetServerAll(bool value) { serverAll = value; }
	public bool GetPackageAll() { return packageAll; }
	public void SetPackageAll(bool value) { packageAll = value; }
	public string GetPassword() { return password; }
	public void SetPassword(string value) { password = value; }
	public string GetPasswordNote() { return note; }
	public void SetPasswordNote(string value) { note = value; }

	/// <summary>
	/// Whether this password applies to the version of the named package in the named source
	/// (the password dialog keeps the source in packageName and the package's name in package).
	/// </summary>
	public bool Matches(string source, string name, IPackageVersion version)
	{
		return (serverAll || string.Compare(packageName, source, true) == 0)
			&& (packageAll || string.Compare(package, name, true) == 0)
			&& (rowAll || (version != null && version.VersionId == identity));
	}
}

/// <summary>
/// The package passwords of a project, kept in its file when it saves passwords.
/// </summary>
internal class PasswordCollection : IEnumerable
{
	private ArrayList entries = new ArrayList();

	public int Count { get { return entries.Count; } }

	public void Add(PasswordEntry entry)
	{
		if (!entries.Contains(entry))
		{
			entries.Add(entry);
		}
	}

	public void Remove(PasswordEntry entry)
	{
		entries.Remove(entry);
	}

	public IEnumerator GetEnumerator()
	{
		return entries.GetEnumerator();
	}

	/// <summary>
	/// The passwords that apply to the version, the most recently added first.
	/// </summary>
	public PasswordCollection GetPasswordsFor(string source, string packageName, IPackageVersion version)
	{
		PasswordCollection found = new PasswordCollection();
		for (int i = entries.Count - 1; i >= 0; i--)
		{
			PasswordEntry entry = (PasswordEntry)entries[i];
			if (entry.Matches(source, packageName, version))
			{
				found.Add(entry);
			}
		}
		return found;
	}

	public void SaveToDisk(XmlTextWriter writer)
	{
		writer.WriteStartElement("passwords");
		foreach (PasswordEntry e in entries)
		{
			writer.WriteStartElement("password");
			writer.WriteElementString("packageName", e.GetPackageName());
			writer.WriteElementString("source", e.GetPackage());
			writer.WriteElementString("versionId", e.GetIdentity().ToString("B"));
			writer.WriteElementString("allVersions", e.GetRowAll() ? "true" : "false");
			writer.WriteElementString("allSources", e.GetServerAll() ? "true" : "false");
			writer.WriteElementString("allPackages", e.GetPackageAll() ? "true" : "false");
			writer.WriteElementString("value", PasswordEncryptor.Encrypt(e.GetPassword()));
			writer.WriteElementString("note", e.GetPasswordNote());
			writer.WriteEndElement();
		}
		writer.WriteEndElement();
	}

	public void LoadFromDisk(XmlDocument doc)
	{
		entries.Clear();
		XmlNode passwords = doc.DocumentElement.SelectSingleNode("passwords");
		if (passwords == null)
		{
			return;
		}
		foreach (XmlElement p in passwords.SelectNodes("password"))
		{
			XmlEasyElement x = new XmlEasyElement(p);
			PasswordEntry e = new PasswordEntry();
			e.SetPackageName(x.Child("packageName").Value);
			e.SetPackage(x.Child("source").Value);
			e.SetIdentity(new Guid(x.Child("versionId").Value));
			e.SetRowAll(x.Child("allVersions").BoolValue);
			e.SetServerAll(x.Child("allSources").BoolValue);
			e.SetPackageAll(x.Child("allPackages").BoolValue);
			try
			{
				e.SetPassword(PasswordEncryptor.Decrypt(x.Child("value").Value));
			}
			catch (DecryptionFailedException)
			{
			}
			e.SetPasswordNote(x.Child("note").Value);
			entries.Add(e);
		}
	}
}

/// <summary>
/// What an open project changes in the main window: its title and its panes.
/// </summary>
internal class ProjectWindowLayout
{
	public void Apply(MainForm form)
	{
		if (form != null)
		{
			form.ShowProject(ComparisonApp.GetCurrentProject());
		}
	}
}
