using System;
using System.Threading;
using ZalriLio.SQL.Shared;

namespace ZalriLio.SQL.UI
{
  /// <summary>
  /// This class handles running a collection of "non-UI" tasks in the console environment.
  /// </summary>
  [CLSCompliant(false)]
  public partial class ConsoleProgressTaskExecutor : SimpleProgressTaskExecutor
  {
    /// <summary>
    /// Constructs a new task execution instance.
    /// </summary>
    public ConsoleProgressTaskExecutor()
    {
      m_Instance = this;
    }

    /// <summary>
    /// Returns a boolean flag indicating whether we or the client application implements chunking
    /// and asynchronous execution.
    /// </summary>
    public override bool BlockOnRun
    {
      get { return base.BlockOnRun; }
    }

    /// <summary>
    /// Blocks until the tasks are complete.
    /// </summary>
    protected override void Block()
    {
      // The delegate is held in a local so the native handler stays referenced while the wait loop
      // runs; a collected delegate would fault when the console raises an interrupt.
      ConsoleNativeMethods.ConsoleCtrlHandler handler = new ConsoleNativeMethods.ConsoleCtrlHandler(OnConsoleCtrl);
      ConsoleNativeMethods.SetConsoleCtrlHandler(handler, true);
      using (ConsoleKeyWatcher watcher = new ConsoleKeyWatcher())
      {
        while (!HaveAllTasksCompleted())
        {
          if (watcher.IsCancelRequested())
          {
            CancelOperation();
          }
          // Polls ten times a second, so a keyboard cancel takes effect within about 100 ms.
          System.Threading.Thread.Sleep(100);
        }
      }
      // Removes the handler after the wait so later interrupts no longer reach this executor.
      ConsoleNativeMethods.SetConsoleCtrlHandler(handler, false);
    }

    /// <summary>
    /// Invoked to handle updating of the progress. Writes the current percentage to the console.
    /// </summary>
    [CLSCompliant(false)]
    protected override void TaskUpdateProgressBarPrivate(Object sender, StatusEventArgs e)
    {
      base.TaskUpdateProgressBarPrivate(sender, e);

      // The carriage return brings the cursor back to the line start, so each percentage
      // overwrites the last one on a single line.
      System.Console.Out.Write(string.Format("{0}%\r", CurrentPercentage));
    }

    private static ConsoleProgressTaskExecutor m_Instance = null;
  }
}
