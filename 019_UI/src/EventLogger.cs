using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using ZalriLio.SQL.Controls;

/// <summary>
/// Writes the program's problems (missing strings, failed work behind a progress dialog) to a log
/// file in the user's application data folder; the Windows event log needs rights and a source a
/// user cannot create.
/// </summary>
internal static class EventLogger
{
    internal static string LogFile = Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ZalriLio"), "SQLDataCompare.log");

    public static void Log(string source, string text, EventLogEntryType type)
    {
        try
        {
            Directory.CreateDirectory(Path.GetDirectoryName(LogFile));
            File.AppendAllText(LogFile, string.Format("{0:u} {1} {2}: {3}{4}", DateTime.Now, type, source, text, Environment.NewLine));
        }
        catch (IOException)
        {
        }
        catch (UnauthorizedAccessException)
        {
        }
    }

    /// <summary>
    /// Notes in the log that a background task of the product starts behind a progress dialog, and
    /// how it failed if it does.
    /// </summary>
    public static void Attach(ProgressDialogWrapper wrapper)
    {
        Log(wrapper.Product.ToString(), "Background task started", EventLogEntryType.Information);
        wrapper.Failed += delegate(object sender, ThreadExceptionEventArgs e) { Log(wrapper.Product.ToString(), e.Exception.ToString(), EventLogEntryType.Error); };
    }
}
