using System;
using System.Collections;
using System.IO;
using System.Resources;
using System.Xml;
using ZalriLio.SQLTools.UI.MyComparisonProjects;

// What 022 leaves to the program: a data source, its factory, a project with options and a project
// factory, kept as small as the tests allow.
class TestSource : IDatabaseSource, ISnapshotSource, IFileSystemSource, IPersistDataSourceXML
{
	public TestSource(DataSourceType type) { Type = type; }
	public DataSourceType Type { get; private set; }
	public string ServerName { get; set; } = "";
	public bool IntegratedSecurity { get; set; }
	public string UserName { get; set; } = "";
	public string Password { get; set; } = "";
	public string DatabaseName { get; set; } = "";
	public string FileName { get; set; } = "";
	public string FileDialogFilter { get { return "All Files|*.*"; } }
	public IList Paths { get; } = new ArrayList();
	public bool SupportFiles { get { return true; } }
	public bool SupportFolders { get { return true; } }
	public bool IsDifferentSource(IDataSource other) { return true; }
	public IDataSource Clone() { return (IDataSource)MemberwiseClone(); }
	public string ToFileNameString() { return Type == DataSourceType.Database ? ServerName + "_" + DatabaseName : Path.GetFileName(FileName); }
	public string ElementName { get { return Type.ToString(); } }

	public void Save(XmlTextWriter writer)
	{
		writer.WriteStartElement(ElementName);
		writer.WriteElementString("server", ServerName);
		writer.WriteElementString("database", DatabaseName);
		writer.WriteElementString("user", UserName);
		writer.WriteElementString("file", FileName);
		writer.WriteEndElement();
	}

	public void Load(XmlElement element)
	{
		XmlEasyElement e = new XmlEasyElement(element);
		ServerName = e.Child("server").Value;
		DatabaseName = e.Child("database").Value;
		UserName = e.Child("user").Value;
		FileName = e.Child("file").Value;
	}
}

class TestSourceFactory : DataSourceFactoryBase
{
	public TestSourceFactory()
	{
		SetSupportDataSource(DataSourceType.Database, true);
		SetSupportDataSource(DataSourceType.Snapshot, true);
		SetSupportDataSource(DataSourceType.FilesOrFolders, true);
	}

	public override IDataSource CreateDataSource(DataSourceType typ) { return new TestSource(typ); }

	public static TestSource Database(string server, string database)
	{
		return new TestSource(DataSourceType.Database) { ServerName = server, DatabaseName = database, IntegratedSecurity = true, UserName = "", Password = "" };
	}

	public static TestSource Snapshot(string file) { return new TestSource(DataSourceType.Snapshot) { FileName = file }; }
}

class TestOptions
{
	[OptionDescription(true, "IgnoreCase")] public bool IgnoreCase = true;
	[OptionDescription(false, "IgnoreSpaces")] public bool IgnoreSpaces;
	[OptionDescription(false, "Backup")] public bool Backup;
}

// Texts of the options, as a program's resources would give them under OptionDescriptionStringType.BaseName.
class TestTexts : ResourceManager
{
	static readonly Hashtable texts = new Hashtable {
		{ "IgnoreCase.FriendlyName", "Ignore case" }, { "IgnoreCase.Category", "Compare" }, { "IgnoreCase.SubCategory", "Text" },
		{ "IgnoreSpaces.FriendlyName", "Ignore spaces" }, { "IgnoreSpaces.Category", "Compare" }, { "IgnoreSpaces.SubCategory", "Text" },
		{ "Backup.FriendlyName", "Back up first" }, { "Backup.Category", "Deploy" }, { "Backup.SubCategory", "Safety" },
	};

	public override string GetString(string name) { return (string)texts[name] ?? ""; }
}

class TestProject : ProjectBase, IProjectOptions
{
	[Unclonable] public TestOptions Options = new TestOptions();
	[Unclonable] private OptionsBase options;

	public TestProject() { options = new OptionsBase(new object[] { Options }, OptionDescriptionStringType.BaseName, new TestTexts()); }

	public IOptions ProjectOptions { get { return options; } }

	protected override IProject Create() { return new TestProject(); }

	protected override void OnSaveToDisk(XmlTextWriter writer)
	{
		writer.WriteElementString("backup", Options.Backup ? "true" : "false");
	}

	protected override void OnLoadFromDisk(XmlDocument doc)
	{
		Options.Backup = new XmlEasyElement(doc.DocumentElement).Child("backup").BoolValue;
	}
}

class TestProjectFactory : ProjectFactoryBase
{
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "zl-ui-" + Guid.NewGuid().ToString("N"));

	public override IProject Create() { return new TestProject(); }

	protected override string ProjectsFolderPath { get { return Folder; } }
}
