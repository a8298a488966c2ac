using System;
using System.Threading;
using System.Collections;

internal class LockAcquisitionException : Exception
{
	public LockAcquisitionException()
	{

	}

	public LockAcquisitionException( string s )
		: base( s )
	{
	}

	public LockAcquisitionException( string s, Exception ex )
		: base( s, ex )
	{
	}
}

internal class KeyedWorkItem : WorkItem2
{
	private LockKey key;

	public static void SetKeyPriority( LockKey key, int nLimit )
	{
		lock( lockTable )
		{
			LockEntry entry = (LockEntry)lockTable[ key ];
			if ( null == entry )
			{
				entry = new LockEntry( key );
				lockTable[ key ] = entry;
			}
			// Setting a limit below the current in-use count blocks new acquires but does not stop
			// running items.
			entry.limit = nLimit;
		}
	}

	public static void EnterLockTable()
	{
		// Callers must pair this with ExitLockTable on the same thread; the Monitor is reentrant
		// with the lock blocks in this class.
		Monitor.Enter( lockTable );
	}

	public static void ExitLockTable()
	{
		Monitor.Exit( lockTable );
	}

	public static int GetLimit( LockKey key )
	{
		LockEntry entry;
		lock( lockTable )
		{
			entry = (LockEntry)( lockTable[ key ] );
		}
		// A key with no entry is unlimited, and int.MaxValue makes the less-than test pass.
		if ( null == entry )
		{
			// No limit set
			return int.MaxValue;
		}
		return entry.limit;
	}

	public static int GetKeyCount( LockKey key )
	{
		LockEntry entry;
		lock( lockTable )
		{
			entry = (LockEntry)( lockTable[ key ] );
		}
		if ( null == entry )
		{
			// No limit set => never used
			return 0;
		}
		return entry.inUse;
	}

	private static void SetInUse( LockKey key, int nInUse )
	{
		lock( lockTable )
		{
			LockEntry entry = (LockEntry)( lockTable[ key ] );
			if ( null == entry )
			{
				// No limit set
				entry = new LockEntry( key );
				lockTable[ key ] = entry;
			}
			entry.inUse = nInUse;
		}
	}

	protected static bool TryAcquireKey( LockKey key )
	{
		lock( lockTable )
		{
			// The nested locks re-enter the same monitor, so the count and limit are read as one
			// atomic step.
			int nInUse = GetKeyCount( key );
			int nLimit = GetLimit( key );
			if ( nInUse < nLimit )
			{
				SetInUse( key, nInUse + 1 );
				return true;
			}
			return false;
		}
	}

	protected static bool CanAcquireKey( LockKey key )
	{
		lock( lockTable )
		{
			int nInUse = GetKeyCount( key );
			int nLimit = GetLimit( key );
			return nInUse < nLimit;
		}
	}

	protected static void ReleaseKey( LockKey key )
	{
		lock( lockTable )
		{
			int nInUse = GetKeyCount( key );
			// Clamped at zero, so an extra release cannot make the count negative. Example: in use
			// 0 gives max(0, -1) = 0.
			SetInUse( key, Math.Max( 0, nInUse - 1 ) );
		}
	}

	public static KeyedWorkItem CreateKeyedItem( EngineHost engine,
							  TaskMethod task,
							  LockKey requiredKey,
							  LockKey blockerKey,
							  string debugNameA )
	{
		// Do this bit inside the locked thread in case we get blocked between querying
		// and reserving
		lock( lockTable )
		{
			if ( !TryAcquireKey( requiredKey ) )
			{
				// No space left in required pool
				throw new LockAcquisitionException();
			}
			if ( ( blockerKey != null )
				&& ( GetKeyCount( blockerKey ) != 0 ) )
			{
				// Super-blocking task is running - we must free the required key, to prevent deadlock
				ReleaseKey( requiredKey );
				throw new LockAcquisitionException();
			}
		}

		// Else - finished with locking, and slot in required pool is reserved.
		// Create the task
		KeyedWorkItem newTask = new KeyedWorkItem( engine, task, requiredKey, debugNameA );

		return newTask;
	}



	private string debugName = "(Unset debug name)";
	private bool itemReleased = false;
	protected KeyedWorkItem( EngineHost engine, LockKey key, string debugName ) : base( engine )
	{
		this.key = key;
		this.debugName = debugName;
	}

	protected KeyedWorkItem( EngineHost engine, TaskMethod task, LockKey key, string debugName ) : base( engine, task )
	{
		this.key = key;
		this.debugName = debugName;
	}

	public override void Execute()
	{
		ChangeState( TaskState.Started );
		ExecuteHandler handler = new ExecuteHandler( StandardExecute );
		// Runs on a pool thread through the delegate's BeginInvoke; OnExecuteCompleted always
		// follows, even if the task threw.
		handler.BeginInvoke(new AsyncCallback(OnExecuteCompleted), handler);
	}

	protected void OnExecuteCompleted(IAsyncResult ar)
	{
		ExecuteHandler handler = (ExecuteHandler)ar.AsyncState;
		// EndInvoke rethrows any exception from StandardExecute; FinishAndRelease still runs, so
		// the key is released.
		try
		{
			handler.EndInvoke(ar);
		}
		finally
		{
			FinishAndRelease();
		}
	}


	// This must be callable by anyone at any time, including if there's an exception and we never see the result
	public void FinishAndRelease()
	{
		// The flag makes repeated calls release only once. The check and set are not locked, so
		// two threads racing here could both release.
		if ( !itemReleased )
		{
			itemReleased = true;
			ReleaseKey( key );
		}
	}

	private static Hashtable lockTable = new Hashtable();
}
