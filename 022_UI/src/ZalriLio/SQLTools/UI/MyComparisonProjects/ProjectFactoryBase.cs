using System.IO;

namespace ZalriLio.SQLTools.UI.MyComparisonProjects
{
    /// <summary>
    /// Base class for a IProjectFactory implementation.
    /// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public class ProjectFactoryBase : IProjectFactory
    {
        /// <summary>
        /// File extension used for project files. By default is .proj.
        /// </summary>
        public virtual string FileExtension
        {
            get { return m_fileExtension; }
            set { m_fileExtension = value; }
        }

        /// <summary>
        /// Name of the Company used to build the project file path.
        /// </summary>
        public virtual string Company
        {
            get { return this.m_company; }
            set { this.m_company = value; }
        }

        /// <summary>
        /// Name of the Application where the project is opened.
        /// </summary>
        public virtual string Application
        {
            get { return this.m_application; }
            set { this.m_application = value; }
        }

        /// <summary>
        /// Path of the folder where the projects are stored.
        /// </summary>
        public virtual string ProjectsFolder
        {
            get { return this.m_projectsFolder; }
            set { this.m_projectsFolder = value; }
        }

        /// <summary>
        /// Get the projects folder full path.
        /// </summary>
        protected virtual string ProjectsFolderPath 
        {
            get
            {
                string s = System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData);
                s = Path.Combine(s, this.Company);
                s = Path.Combine(s, this.Application);
                s = Path.Combine(s, this.ProjectsFolder);
                return s;
            }
        }

        /// <summary>
        /// Get the filter to be used to search projects in the projects folder.
        /// </summary>
        protected virtual string ProjectsFilter
        {
            get { return "*" + this.FileExtension; }
        }

        /// <summary>
        /// Get the projects folder file name.
        /// </summary>
        /// <param name="p">The project requireng an auto generated file name.</param>
        /// <returns>The generated file name.</returns>
        public virtual string GetNewProjectFileName(IProject p)
        {
            string folder = this.ProjectsFolderPath;

            // check for malformed names.
            string proposedName = CreateFileName(folder, p);
            // Characters invalid in Windows file names become '_'; '.' is replaced too so the name
            // cannot gain an extension of its own before FileExtension is appended.
            proposedName = proposedName.Replace('<', '_');
            proposedName = proposedName.Replace('>', '_');
            proposedName = proposedName.Replace(':', '_');
            proposedName = proposedName.Replace('\"', '_');
            proposedName = proposedName.Replace('/', '_');
            proposedName = proposedName.Replace('\\', '_');
            proposedName = proposedName.Replace('|', '_');
            proposedName = proposedName.Replace('?', '_');
            proposedName = proposedName.Replace('*', '_');
            proposedName = proposedName.Replace('.', '_');

            // The folder is created here because the later File.Exists checks and the caller's
            // write need it to exist.
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            string name = Path.Combine(folder, proposedName) + this.FileExtension;
            // A project already stored under this exact name keeps it instead of being pushed to a
            // numbered variant.
            if (this.IsSameFile(name, p))
            {
                return name;
            }

            // Numbering starts at 2, so the second project for the same pair of sources gets
            // "name2.proj", then "name3.proj" and so on.
            int i = 2;
            while (File.Exists(name))
            {
                name = Path.Combine(folder, proposedName) + i.ToString() + this.FileExtension;
                ++i;
            }
            return name;
        }

        /// <summary>
        /// Case-insensitive compare, as Windows paths are; two null names count as the same file.
        /// </summary>
        private bool IsSameFile(string fileName, IProject p)
        {
            string name1 = fileName;
            string name2 = p.FileName;
            if (name1 == null && name2 == null)
            {
                return true;
            }
            if ((name1 == null) || (name2 == null))
            {
                return false;
            }
            name1 = name1.ToUpper();
            name2 = name2.ToUpper();
            return (name1 == name2);
        }

        private static readonly char[] s_separators = new char[] { ' ', '_', '-', ',', '.' };

        /// <summary>
        /// Create the auto generated Project file name.
        /// </summary>
        /// <param name="folder">The projects folder path.</param>
        /// <param name="p">The IProject</param>
        /// <returns>The auto generated file name.</returns>
        private string CreateFileName(string folder, IProject p)
        {
            string file1;
            if (p.DataSource1 == null)
            {
                file1 = Resources.GetString("FileNameNothing");
            }
            else
            {
                file1 = p.DataSource1.ToFileNameString();
            }

            string file2;
            if (p.DataSource2 == null)
            {
                file2 = Resources.GetString("FileNameNothing");
            }
            else
            {
                file2 = p.DataSource2.ToFileNameString();
            }

            string name;
            int i = 0;
            // Each pass trims 20 more leading characters from each source name; after at most 21
            // tries the last name is returned even if still too long.
            do
            {
                string name1 = this.ShortenName(file1, i, false);
                string name2 = this.ShortenName(file2, i, false);
                name = string.Format(Resources.GetString("FileNameTemplate"), name1, name2);
                // If the joined name is still too long, the combined name is trimmed once more at
                // the same level.
                if (this.IsTooLong(folder, name))
                {
                    name = this.ShortenName(name, i, false);
                }
                if (!this.IsTooLong(folder, name))
                {
                    break;
                }
                ++i;
            } while (i <= 20);
            return name;
        }

        /// <summary>
        /// Drops the first level*20 characters and then everything up to the next separator, so the
        /// result starts at a word boundary. Example: level 1 on a 30-character name keeps
        /// characters 20 to 29, then cuts after the first separator found there.
        /// </summary>
        private string ShortenName(string fileName, int level, bool extension)
        {
            if (fileName == null || fileName.Length == 0)
            {
                // Null or empty input returns null, which string.Format then renders as an empty
                // part.
                return null;
            }

            int pathLen = System.Math.Min(fileName.Length, level * 20);
            // Level 0 returns the name untouched, so the first attempt uses full names.
            if (pathLen < 1)
            {
                return fileName;
            }

            string shortName = Path.GetFileNameWithoutExtension(fileName);
            string ext = null;
            if (extension)
            {
                ext = Path.GetExtension(fileName);
            }
            if (ext == null)
            {
                ext = string.Empty;
            }

            // This overwrites the value from GetFileNameWithoutExtension; the cut is always taken
            // from the whole input.
            shortName = fileName.Substring(pathLen);
            int pos = shortName.IndexOfAny(s_separators);
            if (pos >= 0)
            {
                shortName = shortName.Substring(pos + 1);
            }
            // A cut that leaves nothing falls back to the first character so the part is never
            // empty.
            if (shortName.Length == 0)
            {
                shortName = fileName.Substring(0, 1);
            }
            return shortName + ext;
        }

        private bool IsTooLong(string folder, string fileName)
        {
            // 240 stays below the classic 260-character MAX_PATH, leaving room for the extension
            // and a numeric suffix.
            if (fileName.Length > 240)
            {
                return true;
            }

            string path = Path.Combine(folder, fileName);
            return (path.Length >= 240);
        }

        /// <summary>
        /// Creates an empty <see cref="IProject" />.
        /// </summary>
        /// <returns>A new instance of an <see cref="IProject" />.</returns>
        public virtual IProject Create()
        {
            return new ProjectBase();
        }

        /// <summary>
        /// Retrieves a list of all projects known by this factory.
        /// </summary>
        /// <param name="projects">The existing projects list.</param>
        /// <param name="factory">Factory to create data sources from file paths.</param>
        public virtual void LoadProjects(IProjectCollection projects, IDataSourceFactory factory)
        {
            try
            {
                string folder = this.ProjectsFolderPath;
                if (!Directory.Exists(folder))
                {
                    return;
                }

                // Load any file in the collection that match the projects filter.
                string pattern = "*" + this.FileExtension;

                // Existing projects are kept and the ones read from disk are appended; the merged
                // list is sorted with each item's IComparable before replacing the collection.
                System.Collections.ArrayList list = new System.Collections.ArrayList();
                foreach (IProject p in projects)
                {
                    list.Add(p);
                }

                string[] fileNames = Directory.GetFiles(folder, pattern);
                foreach (string name in fileNames)
                {
                    // Files that fail to parse give null and are skipped, so one bad file does not
                    // stop the others from loading.
                    IProject p = LoadProject(name, factory);
                    if (p != null)
                    {
                        list.Add(p);
                    }
                }
                // The collection is only cleared after all files were read; an exception before
                // this point leaves it unchanged.
                projects.Clear();
                list.Sort();
                foreach (IProject p in list)
                {
                    projects.Add(p);
                }
            }
            catch (System.UnauthorizedAccessException)
            {
            }
            // Ignore Directory.GetFiles path errors.
            catch (System.IO.IOException)
            {
            }
        }

        /// <summary>
        /// Loads a project from a file.
        /// </summary>
        /// <param name="fileName">The file to be read.</param>
        /// <param name="factory">Factory to create data sources from file paths.</param>
        /// <returns>The new project loaded.</returns>
        protected virtual IProject LoadProject(string fileName, IDataSourceFactory factory)
        {
            IProject project = this.Create();
            IPersistProjectXML o = project as IPersistProjectXML;
            // Create must return a type that implements IPersistProjectXML; a subclass overriding
            // Create without it breaks loading with this exception.
            if (o == null)
            {
                throw new System.InvalidOperationException();
            }

            try
            {
                o.LoadFromDisk(fileName, factory);
            }
            catch (PersistProjectException)
            {
                return null;
            }

            return project;
        }

        private string m_fileExtension = ".proj";

        private string m_company = "ZalriLio";

        private string m_application = "MyApplication";

        private string m_projectsFolder = "Projects";
    }
}
