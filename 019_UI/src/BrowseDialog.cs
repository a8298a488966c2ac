/*
 * Wraps the Windows shell folder browser, SHBrowseForFolder, as a component that returns OK or
 * Cancel and exposes the chosen item. ShowDialog builds a BrowseInfo, and RunDialog fills in the
 * title, flags and callback, then blocks in the shell call. While it blocks, the shell reports
 * back through BrowseCallbackProc, which records the dialog window and raises the component's
 * events. dialogHandle is non-zero only from that first callback until the shell call returns, so
 * the Set* and EnableOk methods work only inside event handlers, while ShowDialog and the FileName
 * setter are refused during that window.
 */
using ZalriLio.SQLDataCompare.UI;
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

internal class BrowseDialog : System.ComponentModel.Component
{
    private string fileName;
    /// <summary>
    /// ID list returned by the last successful browse, or zero when there is none or after a
    /// cancelled run; this object releases it with ILFree.
    /// </summary>
    private System.IntPtr selectedPidl = System.IntPtr.Zero;
    /// <summary>
    /// Window of the open dialog, set by the callback's first message and cleared when RunDialog
    /// returns; zero means no dialog is showing.
    /// </summary>
    private System.IntPtr dialogHandle;
    /// <summary>
    /// Display name copied from the shell buffer on the last successful run; a cancelled run leaves
    /// the earlier value in place.
    /// </summary>
    private string selectedFile;
    private ZalriLio.SQLDataCompare.UI.BrowseFlags flags;
    /// <summary>
    /// Path selected right after the dialog initializes; null skips that step.
    /// </summary>
    protected string initialPath;

    public event System.EventHandler Initialized;

    public event FolderSelectedEventHandler ItemSelected;

    public event SiteChangedEventHandler SiteChanged;

    public event ValidatingEventHandler Validating;

    public string FileName
    {
        get
        {
            return this.fileName;
        }
        set
        {
            // Rejects changes while the dialog is open, because the title is read only when a run
            // starts.
            if (this.dialogHandle != System.IntPtr.Zero)
            {
                throw new System.InvalidOperationException();
            }
            this.fileName = value;
        }
    }

    public string SelectedFile
    {
        get
        {
            return this.selectedFile;
        }
    }

    public string SelectedPath
    {
        get
        {
            // Resolves the stored ID list to a file-system path on every read, using a
            // 260-character buffer; returns empty when nothing is selected.
            if (this.selectedPidl == System.IntPtr.Zero)
            {
                return string.Empty;
            }
            StringBuilder pszPath = new StringBuilder(260);
            NativeMethods.SHGetPathFromIDList(this.selectedPidl, pszPath);
            return pszPath.ToString();
        }
    }

    public string InitialPath
    {
        set
        {
            this.initialPath = value;
        }
    }

    public ZalriLio.SQLDataCompare.UI.BrowseFlags Flags
    {
        get
        {
            return this.flags;
        }
        set
        {
            this.flags = value;
        }
    }

    private bool RunDialog(ref BrowseInfo fbi)
    {
        // The FileName value serves as the dialog's title text.
        fbi.lpszTitle = this.fileName;
        // Pre-sized buffer of 260 null characters for the shell to write the chosen item's display
        // name into.
        fbi.pszDisplayName = new string('\0', 260);
        // The callback delegate stays referenced through fbi for the length of the blocking call
        // below.
        fbi.lpfn = new BrowseCallback(this.BrowseCallbackProc);
        fbi.ulFlags = (int) this.flags;
        // Frees the ID list from an earlier run before it is overwritten, so repeated ShowDialog
        // calls do not leak it.
        if (this.selectedPidl != System.IntPtr.Zero)
        {
            NativeMethods.ILFree(this.selectedPidl);
        }
        // Blocks until the dialog closes; a zero result means the user cancelled, and selectedPidl
        // is then zero as well.
        bool selected = (this.selectedPidl = NativeMethods.SHBrowseForFolder(ref fbi)) != System.IntPtr.Zero;
        if (selected)
        {
            this.selectedFile = fbi.pszDisplayName;
        }
        // Marks the dialog as closed, so the Set* methods throw again and ShowDialog may run
        // again.
        this.dialogHandle = System.IntPtr.Zero;
        return selected;
    }

    public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.IWin32Window owner)
    {
        // Refuses a nested call while this instance's dialog is already open.
        if (this.dialogHandle != System.IntPtr.Zero)
        {
            throw new System.InvalidOperationException();
        }
        BrowseInfo info;
        info = new BrowseInfo();
        // A null owner leaves hwndOwner zero, and the dialog opens with no owner window.
        if (owner != null)
        {
            info.hwndOwner = owner.Handle;
        }
        return (!this.RunDialog(ref info)) ? System.Windows.Forms.DialogResult.Cancel : System.Windows.Forms.DialogResult.OK;
    }

    public System.Windows.Forms.DialogResult ShowDialog()
    {
        // Uses the application's active form as owner; when no form is active this passes null.
        return this.ShowDialog(System.Windows.Forms.Form.ActiveForm);
    }

    public void SetStatusText(string path)
    {
        if (this.dialogHandle == System.IntPtr.Zero)
        {
            throw new System.InvalidOperationException();
        }
        // StringToHGlobalAuto gives a string whose character width follows the platform, so the
        // message number is picked to match: one value on NT-family systems, another elsewhere.
        int msg = (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT) ? 0x468 : 0x464;
        IntPtr wParam = System.Runtime.InteropServices.Marshal.StringToHGlobalAuto(path);
        NativeMethods.SendMessage(this.dialogHandle, msg, System.IntPtr.Zero, wParam);
        // SendMessage returns only after the dialog has handled the message, so the unmanaged copy
        // can be freed right away.
        System.Runtime.InteropServices.Marshal.FreeHGlobal(wParam);
    }

    public void EnableOk(bool enableShell)
    {
        if (this.dialogHandle == System.IntPtr.Zero)
        {
            throw new System.InvalidOperationException();
        }
        IntPtr wParam = enableShell ? new System.IntPtr(1) : System.IntPtr.Zero;
        NativeMethods.SendMessage(this.dialogHandle, 0x465, System.IntPtr.Zero, wParam);
    }

    public void SetSelection(string defaultFileName)
    {
        if (this.dialogHandle == System.IntPtr.Zero)
        {
            throw new System.InvalidOperationException();
        }
        // Message number is picked by platform to match the width of the Auto-marshalled string,
        // as in SetStatusText.
        int msg = (System.Environment.OSVersion.Platform == System.PlatformID.Win32NT) ? 0x467 : 0x466;
        IntPtr wParam = System.Runtime.InteropServices.Marshal.StringToHGlobalAuto(defaultFileName);
        NativeMethods.SendMessage(this.dialogHandle, msg, new System.IntPtr(1), wParam);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(wParam);
    }

    public void SetOkText(string defaultFileName)
    {
        if (this.dialogHandle == System.IntPtr.Zero)
        {
            throw new System.InvalidOperationException();
        }
        // Always marshalled as Unicode and sent with a single message number, unlike SetStatusText
        // and SetSelection.
        IntPtr wParam = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(defaultFileName);
        NativeMethods.SendMessage(this.dialogHandle, 0x469, new System.IntPtr(1), wParam);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(wParam);
    }

    public void SetExpandedPath(string defaultFolder)
    {
        IntPtr wParam = System.Runtime.InteropServices.Marshal.StringToHGlobalUni(defaultFolder);
        NativeMethods.SendMessage(this.dialogHandle, 0x46A, new System.IntPtr(1), wParam);
        System.Runtime.InteropServices.Marshal.FreeHGlobal(wParam);
    }

    /// <summary>
    /// Receives shell notifications during the run and returns the value handed back to the shell;
    /// any message not listed returns 0.
    /// </summary>
    private int BrowseCallbackProc(System.IntPtr hwnd, int msg, System.IntPtr wParam, System.IntPtr lParam)
    {
        int result = 0;
        switch (msg)
        {
            case 1:
                // Must be stored before the event and SetSelection below, since both rely on
                // dialogHandle being non-zero.
                this.dialogHandle = hwnd;
                if (this.Initialized != null)
                {
                    this.Initialized(this, null);
                }
                // Applied after the Initialized handlers run, so when initialPath is set it
                // replaces any selection a handler made.
                if (this.initialPath != null)
                {
                    this.SetSelection(this.initialPath);
                }
                break;

            case 5:
                if (this.SiteChanged != null)
                {
                    // lParam is wrapped as a managed object through its IUnknown and passed to
                    // subscribers.
                    this.SiteChanged(this, new SiteEventArgs(System.Runtime.InteropServices.Marshal.GetObjectForIUnknown(lParam)));
                }
                break;

            case 2:
                if (this.ItemSelected != null)
                {
                    // lParam is passed on as the new selection's ID list.
                    FolderSelectedEventArgs selectedArgs = new FolderSelectedEventArgs(lParam);
                    this.ItemSelected(this, selectedArgs);
                }
                break;

            case 3:
            {
                // Both validation messages raise Validating; this one reads the typed text as
                // ANSI, the next as Unicode.
                if (this.Validating != null)
                {
                    ValidatingTextEventArgs args = new ValidatingTextEventArgs(System.Runtime.InteropServices.Marshal.PtrToStringAnsi(lParam));
                    this.Validating(this, args);
                    // Replies 0 when a handler sets Cancel and 1 otherwise; with no subscribers
                    // the reply stays 0.
                    result = args.Cancel ? 0 : 1;
                }
                break;
            }
            case 4:
            {
                if (this.Validating != null)
                {
                    ValidatingTextEventArgs args2 = new ValidatingTextEventArgs(System.Runtime.InteropServices.Marshal.PtrToStringUni(lParam));
                    this.Validating(this, args2);
                    result = args2.Cancel ? 0 : 1;
                }
                break;
            }
        }
        return result;
    }

    protected override void Dispose(bool disposing)
    {
        // Zeroing the field after the free keeps a second Dispose from releasing the same ID list
        // again.
        if (this.selectedPidl != System.IntPtr.Zero)
        {
            NativeMethods.ILFree(this.selectedPidl);
            this.selectedPidl = System.IntPtr.Zero;
        }
    }
}
