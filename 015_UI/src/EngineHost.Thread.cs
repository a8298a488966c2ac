using System;
using System.Collections;
using System.Threading;

/// <summary>
/// The other half of EngineHost: starting its thread, running its queued commands and ending it.
/// </summary>
internal partial class EngineHost
{
    /// <summary>
    /// 0 before Initialize, 1 while the thread runs, 2 once it has been disposed.
    /// </summary>
    private int mThreadState;

    /// <summary>
    /// Starts the host's thread, which creates and initializes the engine; a failure there is
    /// thrown here as an EngineInitializationException.
    /// </summary>
    public void Initialize()
    {
        mThread = new Thread(new ThreadStart(Main));
        mThread.Name = "EngineHost";
        mThread.IsBackground = true;
        mThread.Start();
        mThreadReady.WaitOne();
        if (State.StartupError != null)
        {
            mThreadState = 2;
            throw new EngineInitializationException(State.StartupError.Message, State.StartupError);
        }
        mThreadState = 1;
        State.Engine.Messages.MessageReceived += new ZalriLio.DtsCompare.Engine.MessageEventHandler(eRemote_Messaged);
    }

    /// <summary>
    /// Runs the items of the list (called under the host lock); the lock is let go while an item
    /// runs so that the main window can queue more. A finished item's callback goes to the target
    /// control's thread.
    /// </summary>
    private void ProcessCommands(ArrayList list)
    {
        WorkItem[] items = (WorkItem[])list.ToArray(typeof(WorkItem));
        list.Clear();
        Monitor.Exit(this);
        try
        {
            foreach (WorkItem item in items)
            {
                item.Execute();
                if (item.State == TaskState.Finished && item.callback != null)
                {
                    InvokeCallback(item);
                }
            }
        }
        finally
        {
            Monitor.Enter(this);
        }
    }

    /// <summary>
    /// Ends the host's thread (which disposes the engine) and waits for it.
    /// </summary>
    public void Dispose()
    {
        if (mThreadState != 1)
        {
            return;
        }
        mThreadState = 2;
        mMessageThreadTerminateAutoResetEvent.Set();
        mThreadDisposed.WaitOne(30000, false);
    }
}
