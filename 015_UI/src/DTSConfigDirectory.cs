/*
 * Keeps the main window's location, size and window state in an XML file under the user's local
 * application data folder, creating that folder on demand and moving an older folder into its
 * place when one exists. LoadSettings parses the file and marks the data as loaded only when every
 * value has been read. Until then each property getter throws SettingsNotLoadedException, while
 * setters work at any time. SaveSettings writes the backing fields straight out without that
 * check, and deletes the file if writing fails.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;
using ZalriLio.SQLTools.UI.MyComparisonProjects;

using System.Drawing;
using System.Windows.Forms;
using Directory = System.IO.Directory;

/// <summary>
/// Main form settings, kept in the user's application data folder
/// </summary>
internal class MainFormSettings
{
    // Default bounds etc 
    private bool                m_bAppDataLoaded = false;
    private Point               m_PtMainFormLocation = new Point();
    private Size                m_SizeMainFormSize = new Size();
    private FormWindowState     m_MainFormWindowState = FormWindowState.Normal;
    private int                 m_nSplitterDistance = 0;
    private int                 m_nSecondarySplitterDistance = 0;

    /// <summary>
    /// Each read makes sure the user settings folder exists before returning the file path, so
    /// callers can open or create the file directly. GetUserSettingsFolder is evaluated anew for
    /// each use here, and each evaluation runs the migration check again.
    /// </summary>
    public string GetSettingsFilePath
    {
        get
        {
            if (!Directory.Exists(GetUserSettingsFolder))
            {
                Directory.CreateDirectory(GetUserSettingsFolder);
            }
            return Path.Combine(GetUserSettingsFolder, "Application Settings.xml");
        }
    }


    /// <summary>
    /// Builds LocalApplicationData\ZalriLio\DTS Package Compare 2.0 but does not create it. On
    /// every read it first tries to move the 'DTS Compare 2.0' folder there, so whichever caller
    /// comes first performs the move.
    /// </summary>
    public string GetUserSettingsFolder
    {
        get
        {
            string strSettingsFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            strSettingsFolderPath = Path.Combine(strSettingsFolderPath, "ZalriLio");
            strSettingsFolderPath = Path.Combine(strSettingsFolderPath, "DTS Package Compare 2.0");
            MigrateOldApplicationDataLocation(strSettingsFolderPath);

            return strSettingsFolderPath;
        }
    }

    /// <summary>
    /// Uses the same subfolder names under the roaming ApplicationData folder. Unlike the user
    /// folder, reading it neither migrates nor creates anything.
    /// </summary>
    public string GetCommonSettingsFolder
    {
        get
        {
            string strSettingsFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
            strSettingsFolderPath = Path.Combine(strSettingsFolderPath, "ZalriLio");
            strSettingsFolderPath = Path.Combine(strSettingsFolderPath, "DTS Package Compare 2.0");
            return strSettingsFolderPath;
        }
    }

    private static string OldApplicationDataFolderPath
    {
        get
        {
            string oldAppDataFolderPath = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            oldAppDataFolderPath = Path.Combine(oldAppDataFolderPath, "ZalriLio");
            oldAppDataFolderPath = Path.Combine(oldAppDataFolderPath, "DTS Compare 2.0");
            return oldAppDataFolderPath;
        }
    }

    /// <summary>
    /// Check for the old application data folder and if it exists, move it to the new location
    /// </summary>
    /// <param name="newPath">Path where the setting folder should exist</param>
    private void MigrateOldApplicationDataLocation( string newPath )
    {
        // Directory.Move throws when the target already exists or the source is in use. The empty
        // catch leaves both folders as they are in those cases, and the next read of
        // GetUserSettingsFolder tries again.
        if ( Directory.Exists( OldApplicationDataFolderPath ) )
        {
            try
            {
                Directory.Move( OldApplicationDataFolderPath, newPath );
            }
            catch (System.Exception)
            {
            }
        }
    }

    /// <summary>
    /// Reading this runs the migration check, but neither this folder nor its parent is created
    /// here.
    /// </summary>
    public string GetProjectsFolder
    {
        get
        {
            string strMyDocsFolderPath = GetUserSettingsFolder;
            strMyDocsFolderPath = Path.Combine(strMyDocsFolderPath, "Projects");
            return strMyDocsFolderPath;
        }
    }

    public Point MainFormLocation
    {
        get
        {
            // Until LoadSettings has succeeded, callers get SettingsNotLoadedException rather than
            // the default values, so they have to handle it and choose their own layout.
            checkDataLoaded();
            return m_PtMainFormLocation;
        }
        // Setters never set m_bAppDataLoaded, so assigning values does not unlock the getters.
        set
        {
            m_PtMainFormLocation = value;
        }
    }

    public Size MainFormSize
    {
        get
        {
            checkDataLoaded();
            return m_SizeMainFormSize;
        }
        set
        {
            m_SizeMainFormSize = value;
        }
    }

    public FormWindowState MainFormWindowState
    {
        get
        {
            checkDataLoaded();
            return m_MainFormWindowState;
        }
        set
        {
            m_MainFormWindowState = value;
        }
    }

    public int SplitterDistance
    {
        get
        {
            checkDataLoaded();
            return m_nSplitterDistance;
        }
        set
        {
            m_nSplitterDistance = value;
        }
    }

    public int SecondarySplitterDistance
    {
        get
        {
            checkDataLoaded();
            return m_nSecondarySplitterDistance;
        }
        set
        {
            m_nSecondarySplitterDistance = value;
        }
    }

    private void checkDataLoaded()
    {
        if (false == m_bAppDataLoaded)
        {
            throw new SettingsNotLoadedException();
        }
    }

    /// <summary>
    /// Applied to the saved width and height. For example, a stored x of -5 throws here, and
    /// LoadSettings then abandons the whole load.
    /// </summary>
    private int ensureStrictlyPositiveInt(int nValue)
    {
        // Zero is rejected as well.
        if (nValue <= 0)
        {
            throw new System.ArgumentException();
        }
        return nValue;
    }




    /// <summary>
    /// Values go through the public setters in document order. A failure partway can leave earlier
    /// values changed while the loaded flag stays false. Causes include a missing file, malformed
    /// XML, non-numeric text, a size of 0 or less, or an unknown window state.
    /// </summary>
    public void LoadSettings()
    {
        FileStream fs = null;
        string strSettingsFilePath = GetSettingsFilePath;
        try
        {
            // Open Read-Only
            fs = new FileStream(strSettingsFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);

            // Load the document from the stream
            XmlDocument doc = new XmlDocument();
            // With no resolver, loading fetches no external DTD or entity.
            doc.XmlResolver = null;
            doc.Load(fs);

            XmlEasyElement root = new XmlEasyElement(doc.DocumentElement);

            XmlEasyElement mainFormLocation = root.Child("mainFormLocation");
            MainFormLocation = new Point(Convert.ToInt32(mainFormLocation.Child("x").Value),
                                         Convert.ToInt32(mainFormLocation.Child("y").Value));

            XmlEasyElement mainFormSize = root.Child("mainFormSize");
            MainFormSize = new Size(ensureStrictlyPositiveInt(Convert.ToInt32(mainFormSize.Child("x").Value)),
                                    ensureStrictlyPositiveInt(Convert.ToInt32(mainFormSize.Child("y").Value)));

            // These strings match the ones SaveSettings writes. Both 'normal' and 'minimised' load
            // as Normal, so the form never starts minimised, and any other text throws to abort
            // the load.
            string strMainFormWindowState = root.Child("mainFormWindowState").Value;
            if ("normal" == strMainFormWindowState)
            {
                MainFormWindowState = FormWindowState.Normal;
            }
            else if ("minimised" == strMainFormWindowState)
            {
                MainFormWindowState = FormWindowState.Normal;
            }
            else if ("maximised" == strMainFormWindowState)
            {
                MainFormWindowState = FormWindowState.Maximized;
            }
            else
            {
                throw new System.ComponentModel.InvalidEnumArgumentException();
            }

            // Flag as loaded
            m_bAppDataLoaded = true;
        }
        catch (System.Exception)
        {

            // Failed - don't worry, we'll leave default unchanged
        }
        finally
        {
            // Closing sits in its own try, so a close failure cannot escape once the load outcome
            // is settled.
            try
            {
                if (null != fs)
                {
                    fs.Close();
                }
            }
            catch (System.Exception)
            {
            }
        }
    }

    /// <summary>
    /// XmlTextWriter opened on a path creates or overwrites the file, so the old contents are gone
    /// once writing starts. The fields are written whether or not a load ever succeeded, defaults
    /// included.
    /// </summary>
    public void SaveSettings()
    {
        XmlTextWriter writer = null;
        try
        {
            writer = new XmlTextWriter(GetSettingsFilePath, Encoding.UTF8);
            writer.Formatting = Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("settings");

            writer.WriteStartElement("mainFormLocation");
            writer.WriteElementString("x", m_PtMainFormLocation.X.ToString());
            writer.WriteElementString("y", m_PtMainFormLocation.Y.ToString());
            writer.WriteEndElement();

            writer.WriteStartElement("mainFormSize");
            writer.WriteElementString("x", m_SizeMainFormSize.Width.ToString());
            writer.WriteElementString("y", m_SizeMainFormSize.Height.ToString());
            writer.WriteEndElement();

            // Only Minimized and Maximized get their own strings; every other state is written as
            // 'normal'.
            string strMainFormWindowState = "normal";
            if (FormWindowState.Minimized == m_MainFormWindowState)
            {
                strMainFormWindowState = "minimised";
            }
            else if (FormWindowState.Maximized == m_MainFormWindowState)
            {
                strMainFormWindowState = "maximised";
            }
            writer.WriteElementString("mainFormWindowState", strMainFormWindowState);

            writer.WriteEndElement();

            writer.WriteEndDocument();

            writer.Close();
        }
        catch (Exception)
        {
            // Failed
            try
            {
                // On any failure the partly written file is closed and deleted. The next
                // LoadSettings then finds no file and keeps its defaults rather than parsing a
                // truncated document.
                if (null != writer)
                {
                    writer.Close();
                }
                File.Delete(GetSettingsFilePath);
            }
            catch (Exception)
            {
                // couldn't close or delete - don't tell anyone
            }
        }
    }
}

/// <summary>
/// Thrown by the MainFormSettings getters when they are called before a successful LoadSettings.
/// </summary>
internal class SettingsNotLoadedException : Exception
{

}
