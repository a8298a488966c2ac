/*
 * Connects a database picker control to the engine's SQL helpers: it pre-fills server, database
 * and SQL-login fields from saved connection properties and supplies server and database name
 * lists on request.
 */
using ZalriLio.SQLDataCompare.Engine;
using ZalriLio.SQL.Shared;

internal class DatabaseSelectorControl : ZalriLio.SQLTools.UI.SelectDatabaseControlBase {
    public void LoadConnection(IConnectionProperties connectionProperties) {
        SqlConnectionProperties scp = (SqlConnectionProperties)connectionProperties;
        // A null argument casts to null and falls through to the local server with no database
        // selected.
        if (scp != null) {
            Init(scp.ServerName, scp.DatabaseName);
            if (!scp.IntegratedSecurity) {
                txtPassword1.Text = scp.Password;
                txtUserName1.Text = scp.UserName;
                optSQLAuthentication1.Checked = true;
            }
        } else {
            Init("(local)", "");
        }
    }

    public override string[] GetServerNames(bool forceRefresh) {
        string[] serverName = { "(local)" };
        // Any failure while listing servers is swallowed and the single "(local)" entry is
        // returned instead.
        try {
            serverName = Utils.GetAvailableServers(forceRefresh);
        } catch {}
        return serverName;
    }

    public override string[] GetDatabaseNames(bool forceRefresh) {
        // Uses the credentials currently entered in the control; unlike server listing, exceptions
        // here reach the caller.
        string[] databaseName = Utils.GetDatabases(
            ServerName,
            UseIntegratedSecurity,
            UserName,
            Password,
            forceRefresh);

        return databaseName;
    }
}
