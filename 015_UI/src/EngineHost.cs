/*
 * Runs a DtsEngine on one dedicated worker thread and lets other threads hand it work, with
 * results delivered on a Windows Forms control's thread. Callers queue WorkItem2 objects into
 * State.PendingWork and set a data event. The worker loop in Main wakes on that event or after a
 * timeout and processes pending work first. On timeouts, when nothing is pending, it also handles
 * State.CompletedCalls. Blocking calls go through InvokeAndWait, while callbacks, message
 * summaries and status changes are posted to State.TargetControl with BeginInvoke. Both work lists
 * are read and changed only under the monitor on the host instance, which both lock(this) and the
 * Synchronized methods use.
 */
using System;
using System.Threading;
using System.Collections;
using System.Windows.Forms;
using System.Reflection;
using System.Resources;
using System.Runtime.CompilerServices;
using ZalriLio.DtsCompare;

using ZalriLio.DtsCompare.Engine;


using ZalriLio.DtsCompare.UI;
using ZalriLio.DtsCompare.UI.SqlControls;
using ZalriLio.SQL.Shared;

using Message = ZalriLio.DtsCompare.Engine.Message;

internal partial class EngineHost : IDisposable
{
    /// <summary>
    /// Compared with the current thread in IsWorkerThread to tell the engine thread apart from
    /// callers.
    /// </summary>
    private Thread mThread;
    /// <summary>
    /// Set by Startup whether engine creation succeeded or failed, so a thread waiting on it is
    /// released in both cases.
    /// </summary>
    private AutoResetEvent mThreadReady;
    private AutoResetEvent mThreadDisposed;
    private MessageHandler mMessageHandler;
    private EventHandler mStatusHandler;
    /// <summary>
    /// Index 0 of the wait array in Main; once it is signalled, the loop exits without handling
    /// further work.
    /// </summary>
    private AutoResetEvent mMessageThreadTerminateAutoResetEvent;
    /// <summary>
    /// Index 1 of the wait array; EnqueueWithTimeout sets it after each add, so the loop wakes
    /// before its idle timeout.
    /// </summary>
    private AutoResetEvent mMessageThreadDataAutoResetEvent;
    protected EngineState State;

    public EngineHost()
    {
        mThreadState = 0;
        // Every event starts unsignalled; as AutoResetEvents, each Set releases one wait and then
        // resets.
        mThreadReady = new AutoResetEvent(false);
        mThreadDisposed = new AutoResetEvent(false);
        mMessageThreadTerminateAutoResetEvent = new AutoResetEvent(false);
        mMessageThreadDataAutoResetEvent = new AutoResetEvent(false);
        State = new EngineState();
    }

    #region Message loop

    /// <summary>
    /// Synchronized on an instance method locks this, the same monitor the lock(this) blocks use,
    /// so these delegate changes cannot interleave with those sections.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddMessageHandler(MessageHandler value)
    {
        mMessageHandler += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveMessageHandler(MessageHandler value)
    {
        mMessageHandler -= value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddStatusHandler(EventHandler value)
    {
        mStatusHandler += value;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveStatusHandler(EventHandler value)
    {
        mStatusHandler -= value;
    }

    /// <summary>
    /// Worker thread entry: it stops at once if Startup fails, otherwise it loops until the
    /// terminate event is seen and then disposes the engine through Shutdown.
    /// </summary>
    [MTAThread]
    private void Main()
    {
        if (!Startup())
        {
            return;
        }

        Thread.CurrentThread.Priority = ThreadPriority.BelowNormal;

        WaitHandle[] MessageWaitHandleArray = new WaitHandle[2];
        MessageWaitHandleArray[0] = mMessageThreadTerminateAutoResetEvent;
        MessageWaitHandleArray[1] = mMessageThreadDataAutoResetEvent;

        WaitHandle WaitHandle = null;
        int IdleSleepLength = 500;

        do
        {
            // Returns 0 for terminate, 1 for data, or WaitTimeout after IdleSleepLength
            // milliseconds; if both events are set, the lower index, terminate, is reported.
            int wait_return = WaitHandle.WaitAny(MessageWaitHandleArray, IdleSleepLength, false);
            if (wait_return != WaitHandle.WaitTimeout)
            {
                // Folds any result of 128 or more back into an array index, for example 129
                // becomes 1.
                while (wait_return >= 128)
                {
                    wait_return -= 128;
                }
                // The variable keeps the last signalled event across passes and is what the loop
                // condition tests, so a timeout leaves it unchanged.
                WaitHandle = MessageWaitHandleArray[wait_return];
                // In a do-while, continue goes straight to the condition, which now ends the loop;
                // work still queued is not processed.
                if (WaitHandle == mMessageThreadTerminateAutoResetEvent)
                {
                    // Early exit, bypass remaining commands
                    continue;
                }
            }
            // Reduce sleep time during bursts of activity
            lock (this)
            {
                // With work in either list, the next wait times out after 20 ms instead of 500, so
                // queued items are revisited quickly during bursts.
                if (State.CompletedCalls.Count > 0 || State.PendingWork.Count > 0)
                {
                    IdleSleepLength = 20;
                }
                else
                {
                    IdleSleepLength = 500;
                }
            }

            // If there are any pending commands then
            // deal with them before queued commands
            lock (this)
            {
                if (State.PendingWork.Count > 0)
                {
                    // Runs on every pass, whether the wait was signalled or timed out, with the
                    // host lock held while the list is processed.
                    ProcessCommands(State.PendingWork);
                }
            }

            // If no wait handle then check for queued commands
            if (wait_return == WaitHandle.WaitTimeout)
            {
                lock (this)
                {
                    // Completed calls are handled only on a timeout and only when nothing is
                    // pending, so a steady run of data signals postpones them.
                    if (State.PendingWork.Count == 0 && State.CompletedCalls.Count > 0)
                    {
                        ProcessCommands(State.CompletedCalls);
                    }
                }
            }
        }
        while (WaitHandle != mMessageThreadTerminateAutoResetEvent);

        Shutdown();
    }

    /// <summary>
    /// Builds and initializes the engine and its comparison factory under the host lock; a failure
    /// is kept in State.StartupError, and false stops Main before the loop.
    /// </summary>
    private bool Startup()
    {
        lock (this)
        {
            try
            {
                State.Engine = new DtsEngine();
                State.Engine.Initialize();

                State.ComparisonFactory = State.Engine.CreateComparisonFactory();
            }
            catch (Exception ex)
            {
                State.StartupError = ex;

                // Signalled on failure as well, so a waiter is not left blocked and can inspect
                // StartupError.
                mThreadReady.Set();
                return false;
            }
        }

        mThreadReady.Set();
        return true;
    }

    /// <summary>
    /// Disposes the engine, ignoring any exception from Dispose, clears the reference, and only
    /// then signals mThreadDisposed.
    /// </summary>
    private void Shutdown()
    {
        lock (this)
        {
            if (State.Engine != null)
            {
                try
                {
                    State.Engine.Dispose();
                }
                catch { }

                State.Engine = null;
            }
        }

        mThreadDisposed.Set();
    }

    #endregion

    #region DELEGATES

    /// <summary>
    /// On the worker thread the item runs at once, because queuing it would leave it waiting on the
    /// only thread that drains the queue. Other callers wait up to TimeOut ms for the host lock,
    /// with -1 meaning no limit, and get ComparisonLoadException if the wait runs out.
    /// </summary>
    protected void EnqueueWithTimeout(WorkItem2 c, int TimeOut)
    {
        if (IsWorkerThread())
        {
            c.Execute();
            return;
        }

        if (Monitor.TryEnter(this, TimeOut))
        {
            State.PendingWork.Add(c);
            Monitor.Exit(this);
        }
        else
        {
            // Lock not acquired
            throw new ComparisonLoadException();
        }

        // Set after the lock is released, so the woken loop finds the item already in PendingWork.
        mMessageThreadDataAutoResetEvent.Set();
    }

    protected void Enqueue(WorkItem2 c)
    {
        EnqueueWithTimeout(c, -1);
    }

    protected void EnqueueAction(TaskMethod a)
    {
        Enqueue(new WorkItem2(this, a));
    }

    /// <summary>
    /// On the worker thread EnqueueWithTimeout has already executed the item inline, so there is
    /// nothing to wait for.
    /// </summary>
    private void Wait(SignalingWorkItem sc)
    {
        if (IsWorkerThread())
        {
            return;
        }

        sc.WaitComplete();
    }

    public bool IsWorkerThread()
    {
        return mThread == Thread.CurrentThread;
    }

    /// <summary>
    /// Blocks the caller until the worker has run the item, then throws the item's recorded error
    /// or returns its result.
    /// </summary>
    protected object InvokeAndWait(SignalingWorkItem s)
    {
        Enqueue(s);
        Wait(s);

        // rethrow the exception if encountered
        if (s.Error != null)
            throw s.Error;

        return s.result;
    }

    protected object InvokeDelegate(TaskMethod f)
    {
        return InvokeAndWait(new SignalingWorkItem(this, f));
    }

    protected object InvokeWithArgs(TaskMethod f, object[] args)
    {
        SignalingWorkItem s = new SignalingWorkItem(this, f);
        // The whole argument array is stored as the single state object; InvokeWithArg stores one
        // value the same way.
        s.state = args;
        return InvokeAndWait(s);
    }

    protected object InvokeWithArg(TaskMethod f, object arg)
    {
        SignalingWorkItem s = new SignalingWorkItem(this, f);
        s.state = arg;
        return InvokeAndWait(s);
    }

    #endregion

    #region COMMAND HANDLING

    /// <summary>
    /// Adds the item without setting the data event, so it is picked up only after one of the
    /// loop's waits times out, up to 500 ms when the loop was idle.
    /// </summary>
    protected void EnqueueResult(WorkItem Re)
    {
        lock (this)
        {
            State.CompletedCalls.Add(Re);
        }
    }

    protected void PostAction(TaskMethod a)
    {
        EnqueueResult(new WorkItem(this, a));
    }

    /// <summary>
    /// Removes every queued completed call for which InvokeEquals(Re) is true.
    /// </summary>
    protected void CancelPending(TaskMethod Re)
    {
        lock (this)
        {
            ArrayList Elements = new ArrayList();
            foreach (WorkItem el in State.CompletedCalls)
            {
                if (el.InvokeEquals(Re))
                {
                    Elements.Add(el);
                }
            }
            // Matches are gathered first and removed afterwards, because removing from an
            // ArrayList during its own foreach makes the enumerator throw.
            foreach (WorkItem el in Elements)
            {
                State.CompletedCalls.Remove(el);
            }
        }
    }

    /// <summary>
    /// Shares the lock(this) monitor, so the control cannot be replaced while InvokeCallback or an
    /// event trigger is using it under that lock.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public Control GetTargetControl()
    {
        return State.TargetControl;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void SetTargetControl(Control value)
    {
        State.TargetControl = value;
    }

    /// <summary>
    /// Only records the outcome on the item; InvokeCallback is what passes result and Error on.
    /// </summary>
    protected void CompleteCall(WorkItem Re, object Result, Exception e)
    {
        Re.result = Result;
        Re.Error = e;
    }

    /// <summary>
    /// Posts the callback to the target control's thread with result and Error as its two
    /// arguments; an item without a callback is ignored.
    /// </summary>
    internal void InvokeCallback(WorkItem re)
    {
        lock (this)
        {
            if (re.callback != null)
            {
                // Marshal completion back to the main thread
                if (State.TargetControl != null)
                {
                    try
                    {
                        State.TargetControl.BeginInvoke(re.callback, re.result, re.Error);
                    }
                    catch (InvalidOperationException)
                    {
                        // It's okay to ignore errors when control handle released..
                    }
                    catch (OutOfMemoryException)
                    {
                        // Fatal runtime exceptions pass through unchanged, while any other failure
                        // is wrapped in InvocationFailedException.
                        throw;
                    }
                    catch (StackOverflowException)
                    {
                        throw;
                    }
                    catch (Exception ex)
                    {
                        throw new InvocationFailedException(ex);
                    }
                }
                else
                {
                    // A callback with no control to run on is raised as an error rather than
                    // dropped.
                    throw new InvocationFailedException();
                }
            }
        }
    }

    #endregion

    #region MESSAGING

    protected void CompleteWithValue(WorkItem re, object r)
    {
        CompleteCall(re, r, null);
    }

    protected void CompleteWithException(WorkItem re, Exception e)
    {
        CompleteCall(re, null, e);
    }

    /// <summary>
    /// A TargetInvocationException becomes two entries: the wrapper at Information, then its
    /// InnerException at severity s. For example, a Warning logs one Information and one Warning
    /// message.
    /// </summary>
    internal void ReportMessage(MessageCategory t, MessageSeverity s, string txt, Exception e)
    {
        if (e != null && e is TargetInvocationException)
        {
            LogMessageSystem(t, MessageSeverity.Information, txt, e);
            LogMessageSystem(t, s, txt, e.InnerException);
        }
        else
        {
            LogMessageSystem(t, s, txt, e);
        }
    }

    internal void ReportError(string txt, Exception e)
    {
    }

    /// <summary>
    /// Takes the host lock before the message list's SyncRoot. When txt is null the exception is
    /// stored as given; otherwise it is wrapped in a new Exception carrying txt.
    /// </summary>
    private void LogMessageSystem(MessageCategory t, MessageSeverity s, string txt, Exception e)
    {
        lock (this)
        {
            lock (State.Engine.Messages.SyncRoot)
            {
                Exception ex;
                if (txt == null)
                {
                    ex = e;
                }
                else
                {
                    ex = new Exception(txt, e);
                }
                State.Engine.Messages.AddMessage(new Message(t, s, ex));

            }

        }
    }

    #endregion

    #region EVENT TRIGGERS

    /// <summary>
    /// Posts the engine's message count and the highest severity among its messages to the message
    /// handler on the target control's thread.
    /// </summary>
    private void eRemote_Messaged(object sender, MessageEventArgs e)
    {
        if (mMessageHandler != null)
        {
            int mc;
            Messages messages;

            lock (this)
            {
                messages = State.Engine.Messages;
            }

            lock (State.Engine.Messages.SyncRoot)
            {
                mc = State.Engine.Messages.Count;
            }

            // Finally work out the highest event severity
            MessageSeverity s = MessageSeverity.Information;

            foreach (Message m in messages)
            {
                if (MessageHighestSeverity(s, m.Severity))
                {
                    s = m.Severity;
                }
            }

            // Pop Event
            lock (this)
            {
                State.TargetControl.BeginInvoke(mMessageHandler, new object[] {
                    this,
                    new MessageStatusEventArgs(mc, s)
                });
            }
        }
    }

    /// <summary>
    /// Ranks severities from 0 to 4; any other value ranks 0, the same as ExtraInformation.
    /// </summary>
    private int GetMessageSeverityValue(MessageSeverity s)
    {
        switch (s)
        {
            case MessageSeverity.ExtraInformation:
                return 0;
            case MessageSeverity.Information:
                return 1;
            case MessageSeverity.Warning:
                return 2;
            case MessageSeverity.NonCriticalError:
                return 3;
            case MessageSeverity.CriticalError:
                return 4;
        }

        return 0;
    }

    /// <summary>
    /// True only when s2 ranks strictly above s1: Warning (2) against NonCriticalError (3) gives
    /// true, and equal severities give false.
    /// </summary>
    private bool MessageHighestSeverity(MessageSeverity s1, MessageSeverity s2)
    {
        return GetMessageSeverityValue(s2) > GetMessageSeverityValue(s1);
    }

    /// <summary>
    /// Forwards the event on the target control's thread with this host as sender in place of the
    /// original sender.
    /// </summary>
    private void RaiseStatusChanged(object sender, EventArgs e)
    {
        if (mStatusHandler != null)
        {
            lock (this)
            {
                State.TargetControl.BeginInvoke(mStatusHandler, new object[] { this, e });
            }
        }
    }
    #endregion

    #region PROPERTIES AND FIELDS

    /// <summary>
    /// A static initializer, so one resource manager is created for the type and shared by every
    /// host.
    /// </summary>
    protected static ResourceManager ResourceStore = ComparisonApp.CreateResourceManager("DtsCompare");

    /// <summary>
    /// Per-host shared data; its two lists are touched only under the owning host's monitor.
    /// </summary>
    internal class EngineState
    {
        public DtsEngine Engine;
        public ZalriLio.DtsCompare.Comparison.ComparisonFactory ComparisonFactory;

        public Control TargetControl;
        public Exception StartupError;

        /// <summary>
        /// PendingWork receives WorkItem2 items from EnqueueWithTimeout, and CompletedCalls
        /// receives WorkItem items from EnqueueResult.
        /// </summary>
        public ArrayList PendingWork = new ArrayList();
        public ArrayList CompletedCalls = new ArrayList();
    }

    protected class ProgressCounters
    {
        public int ItemCount = 0;
        public int ErrorCount = 0;
        public int WarningCount = 0;
        public int InfoCount = 0;
    }
    #endregion
}
