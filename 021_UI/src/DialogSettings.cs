/*
 * Holds three per-user flags that say whether certain completion and options-changed dialogs are
 * shown, and stores them under a given subkey of HKEY_CURRENT_USER. SaveToRegistry creates the key
 * if it is missing and writes all three values. LoadFromRegistry starts from defaults of true and
 * replaces them with values read from the key when it exists.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

internal class DialogSettings
{
	private bool _mShowSetupCompleteDialog = true;
	private bool _mShowPackageCompleteDialog = true;
	private bool _mShowPackagerOptionsChangedDialog = true;

	#region constructor
	public DialogSettings()
	{
	}
	#endregion constructor

	#region methods
	/// <summary>
	/// Quietly save settings to registry
	/// </summary>
	/// <param name="subKey"></param>
	public void SaveToRegistry( string subKey )
	{
		RegistryKey rk = Registry.CurrentUser.CreateSubKey(subKey);
		// A bool is stored as the string "True" or "False", which Convert.ToBoolean parses back
		// when loading.
		rk.SetValue( "ShowSetupCompleteDialog", _mShowSetupCompleteDialog);
		rk.SetValue( "ShowPackageCompleteDialog", _mShowPackageCompleteDialog);
		rk.SetValue( "ShowPackagerOptionsChangedDialog", _mShowPackagerOptionsChangedDialog);
		rk.Close();
	}

	/// <summary>
	/// Quietly get settings from registry
	/// </summary>
	/// <param name="subKey"></param>
	/// <returns></returns>
	public static DialogSettings LoadFromRegistry( string subKey )
	{
		DialogSettings c = new DialogSettings();
		// A missing subkey gives null, so all three defaults of true are returned.
		RegistryKey rk = Registry.CurrentUser.OpenSubKey(subKey);
		if ( rk != null )
		{
			try
			{
				// Convert.ToBoolean returns false for a missing value. An unparsable value throws,
				// and the empty catch then leaves the later flags at true.
				c.ShowSetupCompleteDialog = Convert.ToBoolean( rk.GetValue("ShowSetupCompleteDialog") );
				c.ShowPackageCompleteDialog = Convert.ToBoolean( rk.GetValue("ShowPackageCompleteDialog") );
				c.ShowPackagerOptionsChangedDialog = Convert.ToBoolean( rk.GetValue("ShowPackagerOptionsChangedDialog") );
			}
			catch{}				
			rk.Close();
		}
		return c;
	}

	#endregion methods
	#region properties
	public bool ShowSetupCompleteDialog
	{
		get { return _mShowSetupCompleteDialog;}
		set { _mShowSetupCompleteDialog = value;}
	}

	public bool ShowPackageCompleteDialog
	{
		get { return _mShowPackageCompleteDialog;}
		set { _mShowPackageCompleteDialog = value;}
	}

	public bool ShowPackagerOptionsChangedDialog
	{
		get { return _mShowPackagerOptionsChangedDialog;}
		set { _mShowPackagerOptionsChangedDialog = value;}
	}
	#endregion properties
}
