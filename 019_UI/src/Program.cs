using System;
using System.Windows.Forms;

internal static class Program
{
    /// <summary>
    /// Starts the data compare window once the licence lets it run.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        if (!ProductInfo.CheckLicence())
            return;
        Application.Run(new MainForm());
    }
}
