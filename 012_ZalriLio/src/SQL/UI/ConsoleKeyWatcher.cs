using System;

namespace ZalriLio.SQL.UI
{
  /// <summary>
  /// Watches the keyboard while console tasks run: Escape asks to cancel. Input that is not a
  /// console (redirected) is not read.
  /// </summary>
  internal class ConsoleKeyWatcher : IDisposable
  {
    private bool m_Disposed;

    internal bool IsCancelRequested()
    {
      if (m_Disposed || Console.IsInputRedirected)
      {
        return false;
      }
      while (Console.KeyAvailable)
      {
        if (Console.ReadKey(true).Key == ConsoleKey.Escape)
        {
          return true;
        }
      }
      return false;
    }

    public void Dispose()
    {
      m_Disposed = true;
    }
  }
}
