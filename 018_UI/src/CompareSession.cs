using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.Win32;
using ZalriLio.Licensing.Client;
using ZalriLio.SQLCompare.Engine;
using ZalriLio.SQLCompare.UI;

/// <summary>
/// The one session of the program: the comparison project, the last comparison's result, what the
/// user ticked and chose to show, and the settings kept under HKCU between runs. It owns dialogs
/// through the main window.
/// </summary>
internal class CompareSession : IWin32Window
{
	public const string RegistryKey = "Software\\ZalriLio\\SQL Compare";

	private static CompareSession instance;
	private static RecentFilesList mruList;
	private static Licence licence;

	private MainForm mainForm;
	private Project project = new Project();
	private ComparisonResult result;
	private DialogSettings dialogSettings = DialogSettings.Load(RegistryKey + "\\Dialogs");
	private Hashtable selection = new Hashtable();
	private Hashtable hiddenObjectTypes = new Hashtable();
	private Hashtable hiddenDifferenceTypes = new Hashtable();

	public static CompareSession Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new CompareSession();
			}
			return instance;
		}
	}

	public static MainForm CreateMainForm()
	{
		Instance.mainForm = new MainForm();
		return Instance.mainForm;
	}

	public static CompareSession GetSession()
	{
		return Instance;
	}

	/// <summary>
	/// The recent snapshot files, newest first.
	/// </summary>
	public static RecentFilesList GetMruList()
	{
		if (mruList == null)
		{
			mruList = RecentFilesList.LoadFromRegistry(RegistryKey + "\\RecentFiles");
		}
		return mruList;
	}

	/// <summary>
	/// The licence of this version; opening it starts the trial on first use.
	/// </summary>
	public static Licence Licence
	{
		get
		{
			if (licence == null)
			{
				licence = Licence.GetLicence(1, ProductInfo.ProductName, 1, 0);
			}
			return licence;
		}
	}

	public static string GetSerialNumber()
	{
		return Licence.SerialNumber;
	}

	/// <summary>
	/// The options the comparisons and scripts use: those of the project.
	/// </summary>
	public static Options CurrentOptions
	{
		get { return Instance.project.Options; }
		set { Instance.project.Options = value; }
	}

	public IntPtr Handle
	{
		get { return mainForm == null || mainForm.IsDisposed ? IntPtr.Zero : mainForm.Handle; }
	}

	public Project Project
	{
		get { return project; }
		set { project = value; }
	}

	/// <summary>
	/// The last comparison; the databases of the one before are disposed.
	/// </summary>
	public ComparisonResult Result
	{
		get { return result; }
		set
		{
			if (result != null && result != value)
			{
				result.DisposeDatabases();
			}
			result = value;
		}
	}

	public Differences Differences
	{
		get { return result == null ? null : result.Differences; }
	}

	public Database Database1
	{
		get { return result.FirstDatabase; }
	}

	public Database Database2
	{
		get { return result.SecondDatabase; }
	}

	public string NameA
	{
		get { return result.Name1; }
	}

	public string NameB
	{
		get { return result.Name2; }
	}

	public DateTime DateA
	{
		get { return result.TimeStamp; }
	}

	public string Database1FileName
	{
		get { return project.Database1FileName; }
	}

	public string Database2FileName
	{
		get { return project.Database2FileName; }
	}

	public ConnectionProperties ConnectionProperties1
	{
		get { return result.FirstDatabase.ConnectionProperties; }
	}

	public ConnectionProperties ConnectionProperties2
	{
		get { return result.SecondDatabase.ConnectionProperties; }
	}

	public bool ShowComparedSuccesfullyDialog
	{
		get { return dialogSettings.ShowComparisonCompleteDialog; }
		set { dialogSettings.ShowComparisonCompleteDialog = value; }
	}

	public bool ShowOptionsChangedDialog
	{
		get { return dialogSettings.ShowOptionsChangedDialog; }
		set { dialogSettings.ShowOptionsChangedDialog = value; }
	}

	/// <summary>
	/// An object nobody has ticked or unticked yet counts as selected.
	/// </summary>
	public bool IsDatabaseObjectSelected(string name)
	{
		object selected = selection[name];
		return selected == null || (bool)selected;
	}

	public void SetDatabaseObjectSelected(string name, bool selected)
	{
		selection[name] = selected;
	}

	/// <summary>
	/// Keeps the ticks under HKCU for the next run.
	/// </summary>
	public void SaveScriptOptions()
	{
		RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKey + "\\Selection");
		foreach (DictionaryEntry entry in selection)
		{
			key.SetValue((string)entry.Key, entry.Value);
		}
		key.Close();
	}

	/// <summary>
	/// Reads back the ticks SaveScriptOptions kept.
	/// </summary>
	public void LoadScriptOptions()
	{
		RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKey + "\\Selection");
		if (key == null)
		{
			return;
		}
		foreach (string name in key.GetValueNames())
		{
			selection[name] = Convert.ToBoolean(key.GetValue(name));
		}
		key.Close();
	}

	public bool IsShown(ObjectType objectType)
	{
		return !hiddenObjectTypes.Contains(objectType);
	}

	public bool IsShown(DifferenceType differenceType)
	{
		return !hiddenDifferenceTypes.Contains(differenceType);
	}

	public void SetShown(ObjectType objectType, bool shown)
	{
		SetShown(hiddenObjectTypes, objectType, shown);
	}

	public void SetShown(DifferenceType differenceType, bool shown)
	{
		SetShown(hiddenDifferenceTypes, differenceType, shown);
	}

	private static void SetShown(Hashtable hidden, object type, bool shown)
	{
		if (shown)
		{
			hidden.Remove(type);
		}
		else
		{
			hidden[type] = true;
		}
	}

	public void RefreshDDLTextbox(Difference difference)
	{
		if (mainForm != null)
		{
			mainForm.ShowDifference(difference);
		}
	}

	public void SelectComparisonRow(Difference difference)
	{
		RefreshDDLTextbox(difference);
	}

	/// <summary>
	/// Ends a step the user was told about: the dialog choices are kept for the next run.
	/// </summary>
	public void EndStep()
	{
		dialogSettings.Save(RegistryKey + "\\Dialogs");
	}

	/// <summary>
	/// Keeps the recent files and dialog choices for the next run.
	/// </summary>
	public void Save()
	{
		GetMruList().SaveToRegistry(RegistryKey + "\\RecentFiles");
		dialogSettings.Save(RegistryKey + "\\Dialogs");
	}
}
