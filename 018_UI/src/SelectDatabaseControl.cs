/*
 * Fills the base control's server, database and login fields from a ConnectionProperties and
 * supplies server and database lists through Utils. Listing servers falls back to "(local)" on
 * failure, while listing databases uses the credentials currently entered and lets its errors
 * reach the caller.
 */
using System;
using System.Windows.Forms;
using ZalriLio.SQLCompare.UI;
using ZalriLio.SQLTools.UI;
using ZalriLio.SQL.Shared;
using ZalriLio.SQLCompare.Engine;

internal class SelectDatabaseControl : SelectDatabaseControlBase
{
    public SelectDatabaseControl()
    {
        this.SQLProductName = ProductInfo.ProductName; 
    }

    #region public methods and properties

    /// <summary>
    /// A null source resets the server to "(local)" with no database and blank credentials; the
    /// authentication radio buttons are then left as they were.
    /// </summary>
    public void LoadConnectionProperties(ConnectionProperties source)
    {
        if (source != null)
        {
            this.txtPassword1.Text = source.Password;
            this.txtUserName1.Text = source.UserName;
            base.Init(source.ServerName, source.DatabaseName);

            bool integratedSecurity = source.IntegratedSecurity;
            if (integratedSecurity)
            {
                this.optWindowsAuthentication1.Checked = true;
            }
            else
            {
                this.optSQLAuthentication1.Checked = true;
            }
        }
        else
        {
            base.Init("(local)", string.Empty);
            this.txtPassword1.Text = String.Empty;
            this.txtUserName1.Text = String.Empty;
        }
    }

    public override string[] GetServerNames(bool forceRefresh)
    {
        // This default is returned if the lookup throws, so a failed lookup yields a single
        // "(local)" entry.
        string[] serverNames = {"(local)"};

        try
        {
            serverNames = Utils.GetAvailableServers(forceRefresh);
        }
        catch
        {
        }

        return serverNames;
    }

    public override String[] GetDatabaseNames(bool forceRefresh)
    {
        // Unlike GetServerNames, exceptions from this call are not caught here.
        string[] databases = Utils.GetDatabases(
            ServerName,
            UseIntegratedSecurity,
            UserName,
            Password,
            forceRefresh);
        
        return databases;
    }



    #endregion public methods

    private void InitializeComponent()
    {
        this.txtUserName1.Name = "txtUserName1";
        this.optWindowsAuthentication1.Name = "optWindowsAuthentication1";
        this.cboServer1.Name = "cboServer1";
        this.optSQLAuthentication1.Name = "optSQLAuthentication1";
        this.txtPassword1.Name = "txtPassword1";
        this.cboDatabase1.Name = "cboDatabase1";
        this.Name = "SelectDatabaseControl";
        this.Controls.SetChildIndex(this.cboDatabase1, 0);
        this.Controls.SetChildIndex(this.txtPassword1, 0);
        this.Controls.SetChildIndex(this.optSQLAuthentication1, 0);
        this.Controls.SetChildIndex(this.cboServer1, 0);
        this.Controls.SetChildIndex(this.optWindowsAuthentication1, 0);
        this.Controls.SetChildIndex(this.txtUserName1, 0);
    }


    public void SetEnabledState(bool value)
    {
        Enabled = value;
        foreach (Control c in Controls)
        {
            c.Enabled = true;
        }

        // These fields are disabled after the loop while Windows authentication is selected, so a
        // user name and password cannot be entered for an integrated-security login.
        if (this.optWindowsAuthentication1.Checked == true)
        {
            txtPassword1.Enabled = false;
            txtUserName1.Enabled = false;
        }
    }
}
