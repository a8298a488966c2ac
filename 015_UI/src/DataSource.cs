/*
 * Describes one side of a comparison as a server connection, a snapshot file or a set of DTS files
 * and folders, chosen by the DataSourceType given at construction and never changed afterwards.
 * The type steers every switch: ToString and ToFileNameString pick a display text,
 * GetPackageSource asks the activity log for the matching package source, and Load and Save read
 * and write the XML child elements for that type inside an element named by ElementName. Server
 * details live in one ConnectionProperties object reached through the server properties, snapshots
 * use the location field, and file system sources use the paths list. Static resources and the DTS
 * file pattern are set once in the static constructor before any member runs.
 */
using ZalriLio.SQLTools.UI.MyComparisonProjects;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Engine.Sql2000;
using System;
using System.Collections;
using System.IO;
using System.Resources;
using System.Xml;

internal class DataSource : IPersistDataSourceXML, IDataSource, IFileSystemSource, ISnapshotSource, IServerSource
{
    /// <summary>
    /// Project resources for warnings, file filters and name formats, shared by every instance and
    /// set in the static constructor.
    /// </summary>
    private static ResourceManager resources;
    /// <summary>
    /// Search pattern passed to Directory.GetFiles when a path names a folder.
    /// </summary>
    private static string dtsFilePattern;
    /// <summary>
    /// Extension that each folder match must have exactly, compared without regard to case in
    /// LoadFileSystemSource.
    /// </summary>
    private static string dtsFileExtension;
    private DataSourceType type;
    /// <summary>
    /// Holds server, user, password and the integrated security flag; ServerName, UserName,
    /// Password and IntegratedSecurity read and write through this object.
    /// </summary>
    private ConnectionProperties connection;
    /// <summary>
    /// Snapshot file path, exposed as both Location and FileName, which share this one field.
    /// </summary>
    private string location;
    /// <summary>
    /// Files and folders of a file system source, kept in the order they were added;
    /// LoadFileSystemSource walks them in this order.
    /// </summary>
    private ArrayList paths = new ArrayList();

    public DataSource(DataSourceType type)
    {
        this.type = type;
        // Starts with empty server, user and password and integrated security on, so the property
        // setters always have a connection object to fill.
        connection = new ConnectionProperties(string.Empty, string.Empty, string.Empty, string.Empty, true);
    }

    public DataSource(DataSourceType type, ConnectionProperties conn, string path)
    {
        this.type = type;
        // The given connection object is kept by reference, so later changes made through the
        // server properties also show in the caller's object.
        connection = conn;
        location = path;
    }

    public ConnectionProperties Connection
    {
        get
        {
            return connection;
        }
    }

    public string Location
    {
        get
        {
            return location;
        }
        set
        {
            location = value;
        }
    }

    public IList Paths
    {
        get
        {
            return paths;
        }
    }

    public override string ToString()
    {
        switch (type)
        {
            case DataSourceType.Server:
                return connection.Server;
            case DataSourceType.FileSystem:
                return ToFileNameString();
            default:
                return location;
        }
    }

    /// <summary>
    /// Each call builds a new package source through the activity log; for file system sources this
    /// examines every file again and may show warnings or errors.
    /// </summary>
    public IPackageSource GetPackageSource()
    {
        switch (type)
        {
            case DataSourceType.Server:
                return ComparisonApp.GetActivityLog().CreateServerSource(connection);
            case DataSourceType.Snapshot:
                return ComparisonApp.GetActivityLog().CreateSnapshotSource(location);
            case DataSourceType.FileSystem:
                return LoadFileSystemSource();
            default:
                // Any type other than the three handled ones is rejected here rather than yielding
                // an empty source.
                throw new NotImplementedException(string.Format("Support for location type '{0}' is not implemented.", type));
        }
    }

    /// <summary>
    /// Builds the file list in path order: folders contribute their DTS files, plain files are
    /// examined directly, and missing paths only raise a warning and are skipped, so the returned
    /// source can be empty.
    /// </summary>
    private IStructuredStorageFileSource LoadFileSystemSource()
    {
        StructuredStorageFiles files = new StructuredStorageFiles();
        string[] fileNames;
        StructuredStorageFile folderFile, singleFile;

        foreach (string path in paths)
        {
            if (Directory.Exists(path))
            {
                fileNames = Directory.GetFiles(path, dtsFilePattern);
                foreach (string fileName in fileNames)
                {
                    // Directory.GetFiles with a three-letter extension pattern also matches longer
                    // extensions such as .dtsx, so each match is checked again for exactly .dts.
                    if (string.Compare(Path.GetExtension(fileName), dtsFileExtension, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        folderFile = ExamineFile(fileName);
                        if (folderFile != null)
                        {
                            files.Add(folderFile);
                        }
                    }
                }
                // The warning counts pattern matches, not files kept, so a folder whose matches
                // all fail the extension check or the examination raises no warning.
                if (fileNames.Length == 0)
                {
                    ComparisonApp.ShowWarning(string.Format(resources.GetString("Storage.Warning.NoDtsFilesInFolder"), path));
                }
            }
            else if (File.Exists(path))
            {
                singleFile = ExamineFile(path);
                if (singleFile != null)
                {
                    files.Add(singleFile);
                }
            }
            else
            {
                ComparisonApp.ShowWarning(string.Format(resources.GetString("Storage.Warning.DoesNotExist"), path));
            }
        }

        return ComparisonApp.GetActivityLog().CreateFileSource(files);
    }

    /// <summary>
    /// Examines the file and returns it only when it was examined successfully and is structured
    /// storage; any error is shown to the user, and a rejected file is marked unselected and yields
    /// null instead of throwing.
    /// </summary>
    private StructuredStorageFile ExamineFile(string fileName)
    {
        StructuredStorageFile file = new StructuredStorageFile(fileName);
        file.Examine();

        if ((object) file.LastError != null)
        {
            ComparisonApp.ShowError(file.LastError.Message);
        }

        if (file.IsExamined && file.IsSuccessfullyExamined && file.IsStructuredStorage)
        {
            file.IsSelected = true;
            return file;
        }

        file.IsSelected = false;
        return null;
    }

    public string ServerName
    {
        get
        {
            return connection.Server;
        }
        set
        {
            connection.Server = value;
        }
    }

    public string Password
    {
        get
        {
            return connection.Password;
        }
        set
        {
            connection.Password = value;
        }
    }

    public string UserName
    {
        get
        {
            return connection.Username;
        }
        set
        {
            connection.Username = value;
        }
    }

    public bool IntegratedSecurity
    {
        get
        {
            return connection.UseIntegratedSecurity;
        }
        set
        {
            connection.UseIntegratedSecurity = value;
        }
    }

    /// <summary>
    /// Makes an independent copy: the one-argument constructor creates a fresh connection object
    /// that is filled field by field, and paths are added one by one to the copy's own list, so
    /// later edits to either side do not reach the other.
    /// </summary>
    public IDataSource Clone()
    {
        DataSource copy = new DataSource(type);
        copy.ServerName = ServerName;
        copy.UserName = UserName;
        copy.Password = Password;
        copy.IntegratedSecurity = IntegratedSecurity;
        copy.Location = this.Location;

        foreach (string path in Paths)
        {
            copy.Paths.Add(path);
        }

        return copy;
    }

    public bool IsDifferentSource(IDataSource newDataSource)
    {
        return false;
    }

    /// <summary>
    /// Text fit for a file name. For a snapshot, C:\data\a.snap becomes C__data_a_snap, since
    /// colons, slashes, backslashes and dots all become underscores; a file system source gives a
    /// resource message built from the path count.
    /// </summary>
    public string ToFileNameString()
    {
        switch (type)
        {
            case DataSourceType.Server:
                return connection.Server;
            case DataSourceType.Snapshot:
                return location.Replace(':', '_').Replace('\\', '_').Replace('/', '_').Replace('.', '_');
            case DataSourceType.FileSystem:
                return string.Format(resources.GetString("FilesOrFolders.NFilesAndFolders"), paths.Count);
            default:
                throw new NotImplementedException(string.Format("Support for location type '{0}' is not implemented.", type));
        }
    }

    public DataSourceType Type
    {
        get
        {
            return type;
        }
    }

    /// <summary>
    /// Only snapshot and file system sources offer a file dialog; asking a server source throws
    /// InvalidOperationException.
    /// </summary>
    public string FileDialogFilter
    {
        get
        {
            if (type == DataSourceType.Snapshot)
            {
                return SnapshotFileFilter;
            }
            if (type == DataSourceType.FileSystem)
            {
                return FilesOrFoldersFilter;
            }
            throw new InvalidOperationException();
        }
    }

    public string FileName
    {
        get
        {
            return location;
        }
        set
        {
            location = value;
        }
    }

    public bool SupportFiles
    {
        get
        {
            return true;
        }
    }

    public bool SupportFolders
    {
        get
        {
            return true;
        }
    }

    public static string SnapshotFileFilter
    {
        get
        {
            return resources.GetString("SnapshotFileFilter");
        }
    }

    public static string FilesOrFoldersFilter
    {
        get
        {
            return resources.GetString("FilesOrFoldersFileFilter");
        }
    }

    public static string SnapshotFileExtension
    {
        get
        {
            return resources.GetString("SnapshotFileExtension");
        }
    }

    /// <summary>
    /// The time stamp comes from DateTime.Now.ToString, so its format follows the current culture.
    /// </summary>
    public static string SnapshotFileName(string name)
    {
        DateTime now = DateTime.Now;
        return string.Format(resources.GetString("SnapshotFileName"), name, now.ToString());
    }

    public bool IsServer
    {
        get
        {
            return type == DataSourceType.Server;
        }
    }

    public bool IsSnapshot
    {
        get
        {
            return type == DataSourceType.Snapshot;
        }
    }

    public bool IsFileSystem
    {
        get
        {
            return type == DataSourceType.FileSystem;
        }
    }

    /// <summary>
    /// Name of the XML element that Save writes around this source's settings; an unknown type
    /// throws.
    /// </summary>
    public string ElementName
    {
        get
        {
            switch (type)
            {
                case DataSourceType.Server:
                    return "server";
                case DataSourceType.Snapshot:
                    return "snapshot";
                case DataSourceType.FileSystem:
                    return "fileSystem";
                default:
                    throw new InvalidOperationException();
            }
        }
    }

    /// <summary>
    /// Reads the same child elements that Save writes for this type.
    /// </summary>
    public void Load(XmlElement element)
    {
        XmlEasyElement easyElement = new XmlEasyElement(element);
        IList loadedPaths;

        switch (type)
        {
            case DataSourceType.Server:
                connection.Server = easyElement.Child("serverName").Value;
                connection.Username = easyElement.Child("userName").Value;
                // If the stored password cannot be decrypted the exception is swallowed and the
                // password keeps its previous value, so the rest of the connection still loads.
                try
                {
                    connection.Password = PasswordEncryptor.Decrypt(easyElement.Child("password").Value);
                }
                catch (DecryptionFailedException)
                {
                }
                connection.UseIntegratedSecurity = easyElement.Child("integratedSecurity").BoolValue;
                break;
            case DataSourceType.Snapshot:
                location = easyElement.Child("path").Value;
                break;
            case DataSourceType.FileSystem:
                // Loaded paths are appended to the list; entries already present stay, so loading
                // into an instance that already has paths adds to them.
                loadedPaths = OrderedStringListPersistHelper.LoadStrings("path", easyElement.Child("paths").Inner);
                foreach (string path in loadedPaths)
                {
                    paths.Add(path);
                }
                break;
            default:
                throw new InvalidOperationException();
        }
    }

    public void Save(XmlTextWriter writer)
    {
        writer.WriteStartElement(ElementName);

        switch (type)
        {
            case DataSourceType.Server:
                writer.WriteElementString("serverName", connection.Server);
                writer.WriteElementString("userName", connection.Username);
                // The password is written only in encrypted form; Load reverses this with
                // PasswordEncryptor.Decrypt.
                writer.WriteElementString("password", PasswordEncryptor.Encrypt(connection.Password));
                // The flag is written as the literal text true or false.
                writer.WriteElementString("integratedSecurity", connection.UseIntegratedSecurity ? "true" : "false");
                break;
            case DataSourceType.Snapshot:
                writer.WriteElementString("path", location);
                break;
            case DataSourceType.FileSystem:
                writer.WriteStartElement("paths");
                OrderedStringListPersistHelper.SaveStrings(paths, "path", writer);
                writer.WriteEndElement();
                break;
            default:
                throw new InvalidOperationException();
        }

        writer.WriteEndElement();
    }

    /// <summary>
    /// Runs before the class is first used, so the static filter properties and
    /// LoadFileSystemSource can rely on resources and the DTS pattern being set.
    /// </summary>
    static DataSource()
    {
        resources = new ResourceManager(ComparisonApp.GetResourceName("Project_Resources"), ComparisonApp.GetAssembly());
        dtsFilePattern = "*.dts";
        dtsFileExtension = ".dts";
    }
}
