using System;
using System.Collections;

namespace ZalriLio.SQL.UI
{
  /// <summary>
  /// Console interrupt (Ctrl-C, Ctrl-Break) handlers. Built on Console.CancelKeyPress rather than
  /// kernel32's SetConsoleCtrlHandler, so that it works under Mono on Linux too (there the runtime
  /// reports Ctrl-C when the program runs on a terminal).
  /// </summary>
  internal static class ConsoleNativeMethods
  {
    internal enum CtrlType
    {
      CtrlC = 0,
      CtrlBreak = 1
    }

    /// <summary>
    /// Returns true when it handled the interrupt, so that the process goes on.
    /// </summary>
    internal delegate bool ConsoleCtrlHandler(CtrlType ctrlType);

    private static readonly Hashtable s_Handlers = new Hashtable();

    internal static bool SetConsoleCtrlHandler(ConsoleCtrlHandler handler, bool add)
    {
      lock (s_Handlers)
      {
        ConsoleCancelEventHandler cancel = (ConsoleCancelEventHandler)s_Handlers[handler];
        if (add && cancel == null)
        {
          cancel = delegate(object sender, ConsoleCancelEventArgs e)
          {
            e.Cancel = handler(e.SpecialKey == ConsoleSpecialKey.ControlBreak ? CtrlType.CtrlBreak : CtrlType.CtrlC);
          };
          s_Handlers[handler] = cancel;
          Console.CancelKeyPress += cancel;
        }
        else if (!add && cancel != null)
        {
          s_Handlers.Remove(handler);
          Console.CancelKeyPress -= cancel;
        }
        return true;
      }
    }
  }
}
