/*
 * Event argument types for the folder browser. One carries the shell ID list of a new selection
 * and can resolve it to a path. One carries the site object the dialog passes in. The last carries
 * text the dialog failed to validate, plus a Cancel flag whose value decides the browser
 * callback's reply.
 */
using System;
using System.Text;

internal class FolderSelectedEventArgs : EventArgs, IDisposable
{
    private IntPtr pidl;

    internal FolderSelectedEventArgs(System.IntPtr pidlNewSelect)
    {
        this.pidl = pidlNewSelect;
    }

    public IntPtr Pidl
    {
        get
        {
            return this.pidl;
        }
    }

    public string FolderPath
    {
        get
        {
            // Resolved again on every read, into a 260-character buffer.
            StringBuilder pszPath = new StringBuilder(260);
            NativeMethods.SHGetPathFromIDList(this.pidl, pszPath);
            return pszPath.ToString();
        }
    }

    public void Dispose()
    {
        // Releases the ID list given to the constructor, using ILFree.
        NativeMethods.ILFree(this.pidl);
    }
}

internal class SiteEventArgs : EventArgs
{
    private object site;

    internal SiteEventArgs(object siteUnknown)
    {
        this.site = siteUnknown;
    }

    public object Site
    {
        get
        {
            return this.site;
        }
    }
}

internal class ValidatingTextEventArgs
{
    private string invalidText;
    /// <summary>
    /// Defaults to false, so the browser callback replies 1 unless a handler sets it.
    /// </summary>
    private bool cancel = false;

    internal ValidatingTextEventArgs(string invalidText)
    {
        this.invalidText = invalidText;
    }

    public string InvalidText
    {
        get
        {
            return this.invalidText;
        }
    }

    public bool Cancel
    {
        get
        {
            return this.cancel;
        }
        set
        {
            this.cancel = value;
        }
    }
}
