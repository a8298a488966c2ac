/*
 * Shows a splash form while the main form is built, adds comparisons from a file named by the
 * first argument if one is given, then runs the message loop; UI-thread exceptions are reported
 * and logged.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

internal class Program
{
    [STAThread]
    private static void Main(params string[] args)
    {
        // Hooked before any form is shown so unhandled UI-thread exceptions go to HandleException.
        Application.ThreadException += new System.Threading.ThreadExceptionEventHandler(Program.HandleException);
        SplashForm launcher = new SplashForm();
        launcher.Show();
        launcher.Initialize();
        MainForm window = CompareSession.CreateMainForm();
        if (args.Length > 0)
        {
            window.AddComparisonsFromFile(args[0]);
        }
        launcher.Hide();
        window.Show();
        window.LoadComparisons(CompareSession.GetSession());
        Application.Run(window);
    }

    private static void HandleException(object sender, System.Threading.ThreadExceptionEventArgs t)
    {
        Exception exception = t.Exception;
        // Failures while reporting are swallowed so the handler does not throw again.
        try
        {
            MessageBox.Show(exception.ToString(), "SQL Compare", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            UiHelper.WriteEventLog("SQL Compare", exception.ToString(), EventLogEntryType.Error);
        }
        catch
        {
        }
    }
}
