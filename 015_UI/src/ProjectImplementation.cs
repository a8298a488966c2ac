using System;
using System.IO;
using System.Xml;
using System.Resources;
using ZalriLio.SQLTools.UI.MyComparisonProjects;
using ZalriLio.DtsCompare.Engine;


/// <summary>
/// To implement concrete classes we have to have
/// a) an extendible project options class which is fairly easy
/// b) a project and project factory implementation which, being mostly 
/// generics, is often boring plumbing most of which needs to forward 
/// to project base and then callall the overridables.
/// </summary>

/// <summary>
/// To only implementation of an IProjectOptions that we have
/// </summary>
partial class ComparisonProject : ProjectBase, IProjectOptions
{
	/// <summary>
	/// Marked Unclonable so the base clone does not copy these references. Each copy instead gets
	/// its own instances from its constructor.
	/// </summary>
	[Unclonable]
	private ProjectOptions options;
	[Unclonable]
	private PasswordCollection passwordCollection;
	[Unclonable]
	private OptionsBase projectOptionsList;
	[Unclonable]
	private string projectFilterXml;
	private ResourceManager projectResourcesOverride;

	public ComparisonProject() : base()
	{
		options = new ProjectOptions();
		passwordCollection = new PasswordCollection();
		projectFilterXml = string.Empty;
		
		projectResourcesOverride = new ResourceManager(ComparisonApp.GetResourceName("Project_Resources"), System.Reflection.Assembly.GetExecutingAssembly());
		projectOptionsList = new OptionsBase(new object[1] {options}, OptionDescriptionStringType.BaseName, new ResourceManager(ComparisonApp.GetResourceName("ProjectOptions_Resources"), System.Reflection.Assembly.GetExecutingAssembly()));
	}

	public void SaveToNewFile()
	{
		// Only a new project is given a generated file name. An existing project is saved over its
		// current file.
		if (IsNewProject)
			FileName = ComparisonApp.GetProjectFactory().GetNewProjectFileName(this);
		SaveToDisk(FileName);
	}


	public void CaptureFilterXml()
	{
		try 
		{
			projectFilterXml = Associate.Current.GetFilteringDocument();
		} 
		catch (Exception e)
		{
			Associate.Current.OutputMessage(MessageCategory.Custom1, MessageSeverity.NonCriticalError, null, e);
		}
	}


	public void ApplyFilterXml()
	{

		try 
		{
			// A null or empty filter clears the filtering document.
			if (projectFilterXml == null || projectFilterXml.Length == 0)
				Associate.Current.SetFilteringDocument( null );
			else
			{
				XmlDocument doc = new XmlDocument();
				// The stored filter is wrapped in a single root element so that
				// XmlDocument.LoadXml accepts it.
				doc.LoadXml(
					"<doc>" + projectFilterXml + "</doc>");
				Associate.Current.SetFilteringDocument(doc);
			}

		} 
		catch (Exception e)
		{
			Associate.Current.OutputMessage(MessageCategory.Custom1, MessageSeverity.NonCriticalError, null, e);
		}
	}


	public IOptions ProjectOptions { get { return projectOptionsList;} }




	public ProjectOptions Options { get { return options; } }
	public PasswordCollection PasswordCollection { get { return passwordCollection; } }
	public DataSource LeftSource 
	{
		get { return (DataSource)base.DataSource1; }
		set { base.DataSource1 = value; }
	}
	public DataSource RightSource
	{
		get { return (DataSource)base.DataSource2; }
		set { base.DataSource2 = value; }
	}

	/// <summary>
	/// This is the Name1 displayed on the tabstrip as the project name
	/// </summary>	
	public string LeftDisplayName
	{
		get 
		{
			// When both sources describe themselves the same way, including when both are missing,
			// each side is labelled through the LocationOneDisplayName or LocationTwoDisplayName
			// format instead.
			string ds1 = (this.LeftSource != null) ? this.LeftSource.ToString() : "";
			string ds2 = (this.RightSource != null) ? this.RightSource.ToString() : "";

			//if we don't differentiate between two data sources by description, label them by location
			if (ds1 == ds2)
			{
				return String.Format(projectResourcesOverride.GetString("LocationOneDisplayName"), ds1);
			}
			return ds1;
		}
	}
	public string LeftLocation { get { return LocationOf(this.LeftSource); } }

	/// <summary>
	/// Where a source's packages are: a file-system source's paths (its display text only counts
	/// them, so two different folders would read the same), else its display text.
	/// </summary>
	private static string LocationOf(DataSource source)
	{
		return source.IsFileSystem ? string.Join("; ", (string[])new System.Collections.ArrayList(source.Paths).ToArray(typeof(string))) : source.ToString();
	}

	/// <summary>
	/// This is the Name2 displayed on the tabstrip as the project name
	/// </summary>
	public string RightDisplayName
	{
		get 
		{
			string ds1 = (this.LeftSource != null) ? this.LeftSource.ToString() : "";
			string ds2 = (this.RightSource != null) ? this.RightSource.ToString() : "";
			if (ds1 == ds2)
			{
				return String.Format(projectResourcesOverride.GetString("LocationTwoDisplayName"), ds2);
			}
			return ds2;
		}
	}
	public string RightLocation { get { return LocationOf(this.RightSource); } }
	public string FilterXml { get { return projectFilterXml; } }

	protected override IProject Create()
	{
		return new ComparisonProject();
	}
	
	protected override void CopyTo(ProjectBase project)
	{
		base.CopyTo(project);
	}

	public override  void SaveToDisk(string fileName)
	{
		// The plain passwords are held here and restored after writing, so the in-memory sources
		// keep usable passwords whether the file gets an encrypted copy or an empty one.
		string pwd1 = string.Empty;
		string pwd2 = string.Empty;
		pwd1 = this.LeftSource.Password; 
		pwd2 = this.RightSource.Password;
		if (!Options.SavePasswords)
		{
			this.LeftSource.Password = string.Empty; 
			this.RightSource.Password = string.Empty; 
		}
		else
		{
			this.LeftSource.Password = PasswordEncryptor.EasyEncrypt(this.LeftSource.Password);
			this.RightSource.Password = PasswordEncryptor.EasyEncrypt(this.RightSource.Password);
		}
		
		try
		{
			base.SaveToDisk(fileName);
		}
		finally
		{
			LeftSource.Password = pwd1;
			RightSource.Password = pwd2;
		}
	}

	protected override void OnSaveToDisk(XmlTextWriter writer)
	{
		// The base writes first, then the passwords, options and filter follow in that order.
		// OnLoadFromDisk reads them back by element name.
		writer.Formatting = Formatting.Indented;
		base.OnSaveToDisk (writer);
		if (Options.SavePasswords)
			passwordCollection.SaveToDisk(writer);
		options.WriteXml(writer);
		// The filter is parsed again and copied node by node. Invalid XML is reported, and the
		// rest of the file is still written without the filter.
		if (projectFilterXml != null && projectFilterXml.Length>0)
		{
			try
			{
				XmlDocument doc = new XmlDocument();
				doc.LoadXml(projectFilterXml);
				XmlNodeReader r = new XmlNodeReader( doc.DocumentElement );
				writer.WriteStartElement("filtering");
				writer.WriteNode( r, true );
				writer.WriteEndElement();
				r.Close();
			}
			catch (Exception e)
			{
				Associate.Current.OutputMessage(MessageCategory.Custom1, MessageSeverity.NonCriticalError, null, e);
			}

		}
	}
	
	/// <summary>
	/// A stored password that cannot be decrypted becomes empty instead of failing the load. Each
	/// side is handled separately, so one bad value does not clear the other.
	/// </summary>
	public override void LoadFromDisk(string fileName, IDataSourceFactory dataSourceFactory)
	{
		base.LoadFromDisk(fileName, dataSourceFactory);
		try
		{
			LeftSource.Password = PasswordEncryptor.DecryptFromEasyEncrypted(LeftSource.Password);
		}
		catch(DecryptionFailedException)
		{
			LeftSource.Password = string.Empty;
		}
		try
		{
			RightSource.Password = PasswordEncryptor.DecryptFromEasyEncrypted(RightSource.Password);
		}
		catch(DecryptionFailedException)
		{
			RightSource.Password = string.Empty;
		}

	}

	protected override void OnLoadFromDisk(XmlDocument doc)
	{
		base.OnLoadFromDisk (doc);
		passwordCollection.LoadFromDisk(doc);
		options.ReadXml(doc);
		XmlEasyElement element = new XmlEasyElement(doc.DocumentElement);
		XmlEasyElement filtering = element.Child("filtering");
		// Only the first child of the filtering element is kept as the project's filter. An empty
		// element clears the filter.
		if (filtering.ChildNodes.Count > 0)
		{
			projectFilterXml = filtering.Inner.FirstChild.OuterXml;
		}
		else
		{
			projectFilterXml = string.Empty;
		}
	}

}



/// <summary>
/// Something to produce ComparisonProject objects
/// </summary>
class ComparisonProjectFactory : ProjectFactoryBase
{
	public ComparisonProjectFactory()
	{
		Company = "ZalriLio";
		Application = "DTS Compare 2.0";
		ProjectsFolder = "Projects";
		FileExtension = ".dtscproj";
	}
	public override IProject Create()
	{
		return new ComparisonProject();
	}
	
	protected override string ProjectsFolderPath 
	{
		get 
		{
			return Associate.Current.ProjectsPath;
		}
	}

	public void OpenProject(string filename, ComparisonDataSourceFactory  dataSourceFactory, IProjectCollection list)
	{
		try
		{
			foreach (IProject project in list)
			{
				// Paths are compared fully resolved and without regard to case, so an already-open
				// project is reselected instead of being loaded a second time.
				if (Path.GetFullPath(project.FileName).ToUpper() == Path.GetFullPath(filename).ToUpper())
				{
					list.Current = project;
					project.LastCompared = DateTime.Now;
					return;
				}
			}
			IProject newProject = LoadProject(filename, dataSourceFactory);
			if (newProject != null)
			{
				list.Add( newProject );
				list.Current = newProject;
				newProject.LastCompared = DateTime.Now;
			}
		} 
		catch (Exception e)
		{
			Associate.Current.OutputMessage(MessageCategory.Custom1, MessageSeverity.NonCriticalError, null, e);
		}
	}

	//creates a project with the same two sources in at the current location, and then adds it to the project list
	public void CreateProject(string filename, IProjectCollection list)
	{
		try
		{
		// Both sides point at the same data source file, so the new project starts by comparing
		// the file against itself.
		ComparisonProject proj = new ComparisonProject();
		proj.DataSource1 = new DataSource(DataSourceType.Snapshot);
		((DataSource)proj.DataSource1).Location = filename;
		proj.DataSource2 = new DataSource(DataSourceType.Snapshot);
		((DataSource)proj.DataSource2).Location = filename;
		list.Add(proj);
		// The project is added to the list before saving. If the save throws, it stays in the list
		// but is not made current.
		proj.SaveToNewFile();
		proj.LastCompared = DateTime.Now;
		list.Current = proj;
		}
		catch (Exception e)
		{
			Associate.Current.OutputMessage(MessageCategory.Custom1, MessageSeverity.NonCriticalError, null, e);
		}


	}
}

/// <summary>
/// Something to produce data source objects
/// </summary>
class ComparisonDataSourceFactory : DataSourceFactoryBase
{
	public ComparisonDataSourceFactory()
	{
		SetSupportDataSource(DataSourceType.Server, true);  //always supported
		SetSupportDataSource(DataSourceType.Snapshot, true);  //always supported
		SetSupportDataSource(DataSourceType.FileSystem, true);	//always supported
	}

	public override IDataSource CreateDataSource(DataSourceType typ)
	{
		return new DataSource(typ);
	}
}
