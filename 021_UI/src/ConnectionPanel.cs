using System;
using System.Windows.Forms;
using System.Resources;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;

/// <summary>
/// Control that selects the server, database and credentials of a connection.
/// </summary>
internal class ConnectionPanel:	
    ZalriLio.SQLTools.UI.SelectDatabaseControlBase
{
    #region constructor
    public ConnectionPanel()
    {
        // The base control uses this product name.
        SQLProductName=AppInfo.ProductName;            
    }

    #endregion

    #region public member functions
    /// <summary>
    /// Copies the entered connection settings to the given properties.
    /// </summary>
    /// <param name="connectionProperties"></param>
    public void ApplyTo(ConnectionProperties connectionProperties)
    {
        // The user name and password are copied as entered, also when integrated security is
        // selected.
        connectionProperties.ServerName=ServerName;
        connectionProperties.DatabaseName=DatabaseName;
        connectionProperties.UserName=UserName;
        connectionProperties.Password=Password;
        connectionProperties.IntegratedSecurity=UseIntegratedSecurity;
    }

    /// <summary>
    /// Fills the control from the given connection properties.
    /// </summary>
    /// <param name="connectionProperties"></param>
    public void LoadFrom(ConnectionProperties connectionProperties)
    {
        // Null means no saved connection: the server defaults to "(local)" with no database and
        // empty credentials, and the authentication option is left unchanged.
        if(connectionProperties!=null)
        {
            base.Init(connectionProperties.ServerName, connectionProperties.DatabaseName);
            txtPassword1.Text=connectionProperties.Password;
            txtUserName1.Text=connectionProperties.UserName;
            bool blAuthType=connectionProperties.IntegratedSecurity;
            if(blAuthType)
            {
                optWindowsAuthentication1.Checked=true;
            }
            else
            {
                optSQLAuthentication1.Checked=true;
            }
        }
        else
        {
            base.Init("(local)",string.Empty);
            txtPassword1.Text=string.Empty;
            txtUserName1.Text=string.Empty;
        }
    }


    /// <summary>
    /// Function that returns the list of available servers.
    /// </summary>
    /// <param name="forceRefresh">
    ///     If true, forces the list of available servers
    ///     to be refreshed otherwise returns the cached list.
    /// </param>
    /// <returns>
    ///     Array of server names.
    /// </returns>
    public override string[] GetServerNames(bool forceRefresh)
    {
        // Fallback returned when the server lookup throws.
        string[] serverNames = {"(local)"};						

        try
        {
            serverNames = Utils.GetAvailableServers(forceRefresh);
        }
        catch 
        {
            // do nothing as we still want to return serverNames again
        }
        return(serverNames); 
    }

    /// <summary>
    /// Returns the databases of the selected server.
    /// </summary>
    /// <param name="forceRefresh"></param>
    /// <returns></returns>
    public override string[] GetDatabaseNames(bool forceRefresh) 
    { 
        // Uses the credentials currently entered. Unlike GetServerNames, exceptions are not caught
        // here and reach the caller.
        string[] databaseList = Utils.GetDatabases(
            ServerName,
            UseIntegratedSecurity,
            UserName,
            Password,
            forceRefresh); 
        return(databaseList); 
    }
    #endregion

    #region component designer code
    /// <summary>
    /// Designer code: property values come from the ConnectionPanel resources.
    /// </summary>
    private void InitializeComponent()
    {
        ResourceManager resources = new System.Resources.ResourceManager(typeof(ConnectionPanel));
        this.txtUserName1.Name = "txtUserName1";
        this.optWindowsAuthentication1.Name = "optWindowsAuthentication1";
        this.cboServer1.Name = "cboServer1";
        this.optSQLAuthentication1.Name = "optSQLAuthentication1";
        this.txtPassword1.Name = "txtPassword1";
        this.cboDatabase1.Name = "cboDatabase1";
        this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
        this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
        this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
        this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
        this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
        this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
        this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
        this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
        this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
        this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
        this.Name = "SelectDatabaseControl";
        this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
        this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
        this.Controls.SetChildIndex(this.cboDatabase1, 0);
        this.Controls.SetChildIndex(this.txtPassword1, 0);
        this.Controls.SetChildIndex(this.optSQLAuthentication1, 0);
        this.Controls.SetChildIndex(this.cboServer1, 0);
        this.Controls.SetChildIndex(this.optWindowsAuthentication1, 0);
        this.Controls.SetChildIndex(this.txtUserName1, 0);
    }
    #endregion
}
