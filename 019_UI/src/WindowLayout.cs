/*
 * Holds a form's position, size and window state and stores them as integer values under a
 * per-user registry subkey named by the caller. Save writes all five values. Load reads them back
 * into a new instance and keeps the defaults (empty location and size, maximized) for whatever it
 * fails to read.
 */
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Windows.Forms;

[Serializable]
internal class WindowLayout
{
    private System.Drawing.Point location = System.Drawing.Point.Empty;
    private System.Windows.Forms.FormWindowState windowState = System.Windows.Forms.FormWindowState.Maximized;
    private System.Drawing.Size size = System.Drawing.Size.Empty;

    public void Save(string name)
    {
        // CreateSubKey opens the key, or creates it if it is missing.
        RegistryKey key = Registry.CurrentUser.CreateSubKey(name);
        key.SetValue("Width", this.size.Width);
        key.SetValue("Height", this.size.Height);
        key.SetValue("X", this.location.X);
        key.SetValue("Y", this.location.Y);
        key.SetValue("State", (int) this.windowState);
        key.Close();
    }

    public static WindowLayout Load(string name)
    {
        WindowLayout layout = new WindowLayout();
        // Also creates the key when it is absent, so a first Load leaves an empty key behind.
        RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(name);
        try
        {
            // A missing value, or one stored as anything but an integer, throws at the cast and
            // skips the rest. Size and Location are assigned before State, so when only State is
            // missing the loaded size and location are kept with the default Maximized state.
            int width = (int) registryKey.GetValue("Width");
            int height = (int) registryKey.GetValue("Height");
            int x = (int) registryKey.GetValue("X");
            int y = (int) registryKey.GetValue("Y");
            layout.Size = new System.Drawing.Size(width, height);
            layout.Location = new System.Drawing.Point(x, y);
            layout.WindowState = (System.Windows.Forms.FormWindowState) registryKey.GetValue("State");
        }
        catch
        {
        }
        registryKey.Close();
        return layout;
    }

    public System.Drawing.Point Location
    {
        get
        {
            return this.location;
        }
        set
        {
            this.location = value;
        }
    }

    public System.Drawing.Size Size
    {
        get
        {
            return this.size;
        }
        set
        {
            this.size = value;
        }
    }

    public System.Windows.Forms.FormWindowState WindowState
    {
        get
        {
            return this.windowState;
        }
        set
        {
            this.windowState = value;
        }
    }
}
