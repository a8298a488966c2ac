using System.Windows.Forms;
using System;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLTools.UI;

/// <summary>
/// A control combining server name selection and database name selection
/// </summary>
internal class SqlConnectionSelectControl : SelectDatabaseControlBase {

	public SqlConnectionSelectControl() {
	}

	public void ClearConnection() {
		// Clearing goes through the empty-server rule, giving "(local)" with Windows
		// authentication.
		ApplyConnection(String.Empty, String.Empty, String.Empty, String.Empty, true);
	}

	public void SetConnection(string serverName, string username, string password, bool windowsAuthentication) {
		ApplyConnection(serverName, string.Empty, username, password, windowsAuthentication);
	}

	public void ApplyConnection(string serverName, string databaseName, string username, string password, bool windowsAuthentication) {
		// An empty server becomes "(local)" and always uses Windows authentication, whatever flag
		// was passed. A null name throws here.
		if (serverName.Length == 0) {
			ApplyConnection("(local)",databaseName, username, password, true);
			return;
		}
		Init(serverName, databaseName);
		txtPassword1.Text = password;
		txtUserName1.Text = username;
		if (windowsAuthentication) {
			optWindowsAuthentication1.Checked = true;
		} else {
			optSQLAuthentication1.Checked = true;
		}
	}

	/// <summary>
	/// Gets a list of available servers
	/// </summary>
	/// <param name="forceRefresh">Refreshes the cache of available servers</param>
	public override string [] GetServerNames(bool forceRefresh) {
		// If server enumeration fails, the list is just "(local)".
		string [] serverNames = new string[] {"(local)"};
		try {
			serverNames = Utils.GetAvailableServers(forceRefresh);
		} catch {
		}
	    return serverNames;
	}
	
	/// <summary>
	/// Gets a list of databases from the current server
	/// </summary>
	public override string[] GetDatabaseNames(bool forceRefresh) {
		// Failures are not caught here and reach the caller.
		string[] databaseNames = Utils.GetDatabases(ServerName, UseIntegratedSecurity, UserName, Password, forceRefresh);
		return databaseNames;
	}
}
