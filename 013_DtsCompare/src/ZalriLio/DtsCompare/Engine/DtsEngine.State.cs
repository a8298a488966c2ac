using System;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// The rest of DtsEngine: its life-cycle state (created, initializing, ready, disposed) and its
	/// session.
	/// </summary>
	public partial class DtsEngine
	{
		private const int StateCreated = 0;
		private const int StateInitializing = 1;
		private const int StateReady = 2;
		private const int StateDisposed = -1;

		private int state = StateCreated;
		private EngineSession session;

		/// <summary>
		/// Builds the object factories and starts the session.
		/// </summary>
		private void vc()
		{
			UpdateObjectFactory();
			UpdateStringOnlyObjectFactory();
			GlobalState.GetInstance().ObjectFactory = factory;
			SetSession(new EngineSession());
		}

		/// <summary>
		/// Sets the life-cycle state.
		/// </summary>
		private void _1(int newState)
		{
			lock (objectLock)
			{
				state = newState;
			}
		}

		/// <summary>
		/// Whether the engine is disposed.
		/// </summary>
		private bool _1()
		{
			return state == StateDisposed;
		}

		/// <summary>
		/// Throws unless <see cref="Initialize"/> has completed.
		/// </summary>
		private void _4()
		{
			if (state != StateReady)
			{
				throw new InvalidOperationException(resources.GetString("ERR_NOTINITIALIZED"));
			}
		}
	}
}
