using ZalriLio.CommandLine.Common;

namespace ZalriLio.SQL.UI
{
  public partial class ConsoleProgressTaskExecutor
  {
    /// <summary>
    /// Ctrl-C or Ctrl-Break: cancels the running tasks, and the process ends with Control_C once
    /// they stop. Returns true so that the interrupt does not kill the process.
    /// </summary>
    private static bool OnConsoleCtrl(ConsoleNativeMethods.CtrlType ctrlType)
    {
      ConsoleProgressTaskExecutor instance = m_Instance;
      if (instance == null)
      {
        return false;
      }
      ExitCode.Value = ExitCodes.Control_C;
      instance.CancelOperation();
      return true;
    }
  }
}
