using System;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using ZalriLio.SQL.Controls;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLDataCompare.Engine;
using ZalriLio.SQLPackager.Common;
using ZalriLio.SQLPackager.UI;
using Project = ZalriLio.SQLPackager.Common.Project;

/// <summary>
/// Holds the state of the running application and its settings.
/// </summary>
internal class CurrentProject
{	
    #region private constructor
    /// <summary>
    /// Any setup failure is rethrown as PackagerExceptionWarning, so _wizard is never assigned and
    /// the finally in StartApplication skips the dialog.
    /// </summary>
    private CurrentProject()
    {
        _wizardForm=null;
        _myPackage=null;
        _myRecentFileList=new RecentFileList();
        _recentPackageNames=new RecentFileList();
        _myLatestPackage=string.Empty;
        _UIAppDialogProperties=null;
        _appLayout=null;
        _myProgressDialog=null;
        _myProvider=null;
        try
        {
            _myProgressDialog=new ProgressDialog(false);
            _myProgressDialog.KeyF1+=new KeyEventHandler(HelpUtilities.HandleHelpKey);
            _myProgressDialog.ProgressDialogIcon=HelpUtilities.AppIcon;
            _myProgressDialog.Image=HelpUtilities.AppIcon;
            _myProvider=new SqlProvider();
            _UIAppDialogProperties=DialogSettings.LoadFromRegistry("Software\\ZalriLio\\SQL Packager 4\\AppDialogProperties");
            _appLayout=WindowStateInfo.LoadFromRegistry("Software\\ZalriLio\\SQL Packager 4\\MainFormLayout");
            _myRecentFileList=RecentFileList.LoadFromRegistry("Software\\ZalriLio\\SQL Packager 4\\MainRecentFileList");
            _recentPackageNames=RecentFileList.LoadFromRegistry("Software\\ZalriLio\\SQL Packager 4\\PackageRecentFolderList");

            // Both option sets must be read before _dataOptions is given to the provider below.
            GetSchemaRegistryOptions();
            GetDataRegistryOptions();
            _myProvider.Options=_dataOptions;
            _defaultFont=new Font("Lucida Console",10,FontStyle.Regular);
            // A Japanese UI culture gets size 12 instead of 10.
            if(Thread.CurrentThread.CurrentUICulture.TwoLetterISOLanguageName=="ja")
            {
                _defaultFont=new Font("Lucida Console",12,FontStyle.Regular);
            }
        }
        catch(Exception e)
        {
            throw new PackagerExceptionWarning(e.Message, e);
        }
    }

    #endregion

    #region registry

    /// <summary>
    /// No matter how the _wizard is shut down, this should be called
    /// before the _wizard program terminates.
    /// </summary>
    public static void SaveSettings()
    {
        // Needs a package and the main form to be set. The first step that throws, including on
        // null, stops the remaining saves, and the error is rethrown as PackagerExceptionWarning.
        try
        {

            _wizard._myPackage.PersistToRegistry("Software\\ZalriLio\\SQL Packager 4");

            _wizard._UIAppDialogProperties.SaveToRegistry("Software\\ZalriLio\\SQL Packager 4\\AppDialogProperties");

            _wizard._wizardForm.CaptureWindowState().SaveToRegistry("Software\\ZalriLio\\SQL Packager 4\\MainFormLayout");

            _wizard._myRecentFileList.SaveToRegistry("Software\\ZalriLio\\SQL Packager 4\\MainRecentFileList");

            _wizard._recentPackageNames.SaveToRegistry("Software\\ZalriLio\\SQL Packager 4\\PackageRecentFolderList");

            // The option values are stored as long; the readers below convert them back with
            // Convert.
            Utilities.SetRegistryEntry("SchemaOptions", (long)_wizard._schemaOptions);
            Utilities.SetRegistryEntry("DataOptions", (long)_wizard._dataOptions);
        }
        catch(Exception e)
        {   
            throw new PackagerExceptionWarning(e.Message, e);
        }
    }
    #endregion

    /// <summary>
    /// Function that retrieves the schema options
    /// stored in the registry under a given regkey
    /// string.  If the options are not found, it returns
    /// the default registry options.  If the access is affected
    /// it still returns the default options.
    /// </summary>
    /// <returns></returns>
    private bool GetSchemaRegistryOptions()
    {
        bool result=false;

        object registryEntry=Utilities.GetRegistryEntry("SchemaOptions");


        // This default stays when nothing is stored or the stored value cannot be converted.
        _schemaOptions=(Options)343598039050L;
        try
        {
            if(registryEntry!=null)
            {
                ulong newOptionValue=Convert.ToUInt64(registryEntry);
                _schemaOptions=(Options)newOptionValue;
                result=true;
            }
        }
        catch(Exception)
        {
        }
        // This flag is always set, whatever was stored; the SchemaOptions setter does the same.
        _schemaOptions|=(Options)16777216L;
        return result;
    }

    /// <summary>
    /// Function that retrieves the data options
    /// stored in the registry under a given regkey
    /// string.  If the options are not found, it returns
    /// the default registry options.  If the access is affected
    /// it still returns the default options.
    /// </summary>
    /// <returns></returns>
    private bool GetDataRegistryOptions()
    {
        bool result=false;

        object registryEntry=Utilities.GetRegistryEntry("DataOptions");


        // This default stays when nothing is stored or the conversion fails.
        _dataOptions=(SqlOptions)14;
        try
        {
            if(registryEntry!=null)
            {
                int savedDataOptions= Convert.ToInt32(registryEntry);
                _dataOptions = (SqlOptions)savedDataOptions;
                result=true;
            }
        }
        catch(Exception)
        {
        }
        // Flag 32 is added to _dataOptions at load, while the DataOptions setter adds it only to
        // the provider's copy.
        _dataOptions|=(SqlOptions)32;
        return result;
    }
    #region public static methods

    /// <summary>
    /// Static class constructor method so that a single instance
    /// of the main form being created and shown.
    /// Any return error code during the initialization phase
    /// is lost.
    /// </summary>
    /// <param name="iFileName">project file to open, or null for a new project</param>
    public static void StartApplication(string iFileName)
    {
        try
        {
            SQLPackagerWizardSplashForm splash = new SQLPackagerWizardSplashForm();
            splash.Show();
            splash.MakeSureSplashFormStaysOnTop();


            
            // Replaces the single instance that all static properties read.
            _wizard=new CurrentProject();
            _wizard._wizardForm= new MainForm();

            // With no file name, or one that could not be opened (OpenProjectFile has said why), a
            // new empty Project is used.
            if(iFileName!=null)
            {
                _wizard._wizardForm.OpenProjectFile(iFileName);
            }
            if(_wizard._myPackage==null)
                _wizard._myPackage=new Project();
        
            splash.Hide();

            _wizard._wizardForm.Show();
            _wizard._wizardForm.ShowEditor(false);
            // Blocks until the main form closes.
            System.Windows.Forms.Application.Run(_wizard._wizardForm);
        }
        catch(Exception e)
        {
            // Startup and run errors are shown to the user instead of ending the process.
            HelpUtilities.ShowError(e);
        }
        finally
        {
            // Runs on every exit path; it is skipped when construction failed before _wizard was
            // set.
            if(_wizard!=null && _wizard._myProgressDialog!=null)
            {
                _wizard._myProgressDialog.Close();
                _wizard._myProgressDialog.Dispose();
            }
        }
    }

    #endregion

    #region public properties

    public static CurrentProject Instance
    {
        get
        {
            return _wizard;
        }
    }

    public static ProgressDialog MyProgDlg
    {
        get
        {
            return _wizard._myProgressDialog;
        }
    }

    public static SqlProvider MyProvider
    {
        get
        {
            return _wizard._myProvider;
        }
    }

    public static RecentFileList MyRecentFileList
    {
        get
        {
            return _wizard._myRecentFileList;
        }
    }


    public static RecentFileList RecentPackageNames
    {
        get
        {
            return _wizard._recentPackageNames;
        }
    }

    public static Project Project
    {
        get
        {
            return _wizard._myPackage;
        }
        set
        {
            // Assigning a different project marks the new one dirty. The first assignment, or an
            // equal project, leaves it unchanged.
            if(_wizard._myPackage!=null && !_wizard._myPackage.IsEqualToProject(value))
            {
                value.Dirty=true;
            }
            _wizard._myPackage=value;
        }
    }

    public static string LastFolder
    {
        get
        {
            return _wizard._myLatestPackage;
        }
        set
        {
            _wizard._myLatestPackage=value;
        }
    }

    public static WindowStateInfo AppLayout
    {
        get
        {
            return _wizard._appLayout;
        }
    }

    public static MainForm Form
    {
        get
        {
            return _wizard._wizardForm;
        }
    }

    public static DialogSettings UIAppDialogProperties
    {
        get
        {
            return _wizard._UIAppDialogProperties;
        }
    }

    public static Options SchemaOptions
    {
        get
        {
            return _wizard._schemaOptions;
        }
        set
        {
            // The flag is forced on, as at load.
            _wizard._schemaOptions=value | (Options)16777216L;
        }
    } 

    public static SqlOptions DataOptions
    {
        get
        {
            return _wizard._dataOptions;
        }
        set
        {
            _wizard._dataOptions=value;
            // The stored value keeps what was given, while the provider always gets flag 32 added.
            _wizard._myProvider.Options=value|(SqlOptions)32;

        } 
    } 

    /// <summary>
    /// The serial number of the licence the wizard opened; empty while none is activated.
    /// </summary>
    public static string GetSerialNumber()
    {
        return _serialNumber;
    }

    public static void SetSerialNumber(string serialNumber)
    {
        _serialNumber=serialNumber;
    }

    public static Font DefaultFont
    {
        get
        {
            return _defaultFont;
        }
    }

    #endregion

    #region private class variables

    /// <summary>
    /// The single instance set by StartApplication. Until then, every property except DefaultFont
    /// throws NullReferenceException.
    /// </summary>
    private static CurrentProject _wizard = null;
    private MainForm _wizardForm;
    private Project _myPackage;
    private RecentFileList _myRecentFileList;
    private RecentFileList _recentPackageNames;
    private string _myLatestPackage;
    private DialogSettings _UIAppDialogProperties;
    private WindowStateInfo _appLayout;
    private Options _schemaOptions;
    private SqlOptions _dataOptions;
    private ProgressDialog _myProgressDialog;
    private SqlProvider _myProvider;
    /// <summary>
    /// Static, but assigned only by the instance constructor.
    /// </summary>
    private static Font _defaultFont;
    private static string _serialNumber=string.Empty;

    #endregion
}
