/*
 * A work item wraps a TaskMethod delegate together with a state object, a result and an error.
 * StandardExecute runs the delegate, records any exception it throws, and moves the item to
 * Finished when the delegate reports it is done. SignalingWorkItem adds an AutoResetEvent so that
 * a thread can block in WaitComplete until OnComplete is called.
 */
using System;
using System.Reflection;
using System.Threading;
using ZalriLio.DtsCompare.Engine;

internal partial class WorkItem
{
    private TaskMethod task;
    public object state;
    public object result;
    private Exception error;
    public CallbackHandler callback;
    protected EngineHost engine;

    public Continuation Continuation
    {
        get
        {
            lock( this )
            {
                return continuation;
            }
        }
        set
        {
            lock( this )
            {
                continuation = value;
            }
        }
    }

    public virtual void OnComplete()
    {
    }

    public virtual void WaitComplete()
    {
    }

    /// <summary>
    /// Compares only the target method, not the delegate's instance, so items wrapping the same
    /// method on different objects compare equal. A null task throws NullReferenceException.
    /// </summary>
    public virtual bool InvokeEquals( TaskMethod invoke )
    {
        return invoke.Method == task.Method;
    }

    /// <summary>
    /// Requires state to hold an object[]. A null state throws NullReferenceException, other
    /// contents throw InvalidCastException, and a bad index throws IndexOutOfRangeException.
    /// </summary>
    public object GetStateItem( int index )
    {
        object[] items = (object[])state;
        return items[ index ];
    }

    public WorkItem( EngineHost engine )
    {
        error = null;
        task = null;
        state = null;
        result = null;
        Error = null;
        callback = null;
        this.engine = engine;
        ChangeState( TaskState.NotStarted );
    }

    public WorkItem( EngineHost engine, TaskMethod task )
    {
        error = null;
        this.task = task;
        state = null;
        result = null;
        Error = null;
        callback = null;
        this.engine = engine;
        ChangeState( TaskState.NotStarted );
    }

    public virtual void Execute()
    {
        StandardExecute();
    }

    /// <summary>
    /// A false return from the delegate leaves the state unchanged, while an exception counts as
    /// finished with Error set. Out-of-memory and stack-overflow exceptions are rethrown rather
    /// than stored. The hook runs in every case before the change to Finished.
    /// </summary>
    protected virtual void StandardExecute()
    {
        bool finished;
        if ( task != null )
        {
            try
            {
                finished = task( this );
            }
            catch ( OutOfMemoryException )
            {
                throw;
            }
            catch ( StackOverflowException )
            {
                throw;
            }
            catch ( Exception ex )
            {
                Error = ex;
                finished = true;
            }
        }
        else
        {
            finished = true;
        }
        PostStandardExecuteBeforeStateChange();
        if ( finished )
        {
            ChangeState( TaskState.Finished );
        }
    }

    protected virtual void PostStandardExecuteBeforeStateChange()
    {
    }

    public Exception Error
    {
        get
        {
            return error;
        }
        // Non-null errors are reported to the engine before being stored. A
        // TargetInvocationException is unwrapped, so Error holds the exception that the invoked
        // code actually threw.
        set
        {
            if ( value != null && engine != null )
            {
                engine.ReportMessage( (MessageCategory)0x10000000, (MessageSeverity)3, null, value );
            }
            if ( value is TargetInvocationException )
            {
                error = value.InnerException;
            }
            else
            {
                error = value;
            }
        }
    }
}

internal class SignalingWorkItem : WorkItem2
{
    /// <summary>
    /// An AutoResetEvent releases one waiter per Set and stays signalled until a wait consumes it,
    /// so calling OnComplete before WaitComplete still lets the later wait return. Without any
    /// OnComplete, WaitComplete blocks forever, since it has no timeout.
    /// </summary>
    protected AutoResetEvent completionEvent;

    public SignalingWorkItem( EngineHost engine ) : base( engine )
    {
        completionEvent = new AutoResetEvent( false );
    }

    public SignalingWorkItem( EngineHost engine, TaskMethod task ) : base( engine, task )
    {
        completionEvent = new AutoResetEvent( false );
    }

    public override void OnComplete()
    {
        completionEvent.Set();
    }

    public override void WaitComplete()
    {
        completionEvent.WaitOne();
    }
}
