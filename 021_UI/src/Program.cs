using System;
using System.Windows.Forms;

/// <summary>
/// The start of the window program: a project file may be given as the first argument.
/// </summary>
internal static class Program
{
    [STAThread]
    private static void Main(string[] args)
    {
        Application.EnableVisualStyles();
        CurrentProject.StartApplication(args.Length > 0 ? args[0] : null);
    }
}
