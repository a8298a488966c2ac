using System;
using System.Threading;
using ZalriLio.DtsCompare.Engine;

/// <summary>
/// Work the engine host's thread runs; returns true when the item is finished.
/// </summary>
internal delegate bool TaskMethod(WorkItem item);

/// <summary>
/// Completion of a work item, marshalled to the main window's thread: its result and its error.
/// </summary>
internal delegate void CallbackHandler(object result, Exception error);

/// <summary>
/// Runs after a work item has finished, on the engine host's thread.
/// </summary>
internal delegate void Continuation(WorkItem item);

internal delegate void ExecuteHandler();

internal delegate void MessageHandler(object sender, MessageStatusEventArgs e);

internal enum TaskState
{
	NotStarted,
	Started,
	Finished
}

internal partial class WorkItem
{
	private Continuation continuation;
	private TaskState taskState;

	public TaskState State
	{
		get { lock (this) { return taskState; } }
	}

	/// <summary>
	/// Records the new state; a finished item runs its continuation, then signals its waiters.
	/// </summary>
	protected void ChangeState(TaskState state)
	{
		Continuation next;
		lock (this)
		{
			taskState = state;
			next = continuation;
		}
		if (state == TaskState.Finished)
		{
			if (next != null)
			{
				next(this);
			}
			OnComplete();
		}
	}
}

/// <summary>
/// A work item the host queues; its result goes back through its callback.
/// </summary>
internal class WorkItem2 : WorkItem
{
	public WorkItem2(EngineHost engine) : base(engine)
	{
	}

	public WorkItem2(EngineHost engine, TaskMethod task) : base(engine, task)
	{
	}
}

/// <summary>
/// Names a pool of slots that keyed work items take and give back.
/// </summary>
internal class LockKey
{
	private string name;

	public LockKey(string name)
	{
		this.name = name;
	}

	public override string ToString()
	{
		return name;
	}
}

internal class LockEntry
{
	public LockKey key;
	public int limit = int.MaxValue;
	public int inUse = 0;

	public LockEntry(LockKey key)
	{
		this.key = key;
	}
}

internal class InvocationFailedException : Exception
{
	public InvocationFailedException()
	{
	}

	public InvocationFailedException(Exception inner) : base(inner.Message, inner)
	{
	}
}

/// <summary>
/// The engine host was too busy to take a request.
/// </summary>
internal class ComparisonLoadException : Exception
{
	public ComparisonLoadException()
	{
	}
}

internal class EngineInitializationException : Exception
{
	public EngineInitializationException(string message, Exception inner) : base(message, inner)
	{
	}
}

internal class MessageStatusEventArgs : EventArgs
{
	private int count;
	private MessageSeverity severity;

	public MessageStatusEventArgs(int count, MessageSeverity severity)
	{
		this.count = count;
		this.severity = severity;
	}

	public int Count { get { return count; } }
	public MessageSeverity Severity { get { return severity; } }
}
