using System.ComponentModel;

namespace ZalriLio.DtsCompare.Engine
{
	/// <summary>
	/// Process-wide options for the DtsCompare engine.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public sealed class ProcessLifetimeOptions
	{
		private static ProcessLifetimeOptions s_options;
		/// <summary>
		/// The context argument is ignored. One instance is created lazily under the lock and
		/// shared by every caller in the application domain.
		/// </summary>
		public static ProcessLifetimeOptions GetOptions(object context)
		{
			lock (s_internalSyncRoot)
			{
				if (s_options == null)
				{
					s_options = new ProcessLifetimeOptions();
				}
				return s_options;
			}
		}
		/// <summary>
		/// Static initializers run before GetOptions can be called, so the lock object exists even
		/// though it is declared below.
		/// </summary>
		private static readonly object s_internalSyncRoot = new object();

		private ProcessLifetimeOptions()
		{
		}

		/// <summary>
		/// The option fields are read and written without locking.
		/// </summary>
		private bool m_loadDtsPackageInProcess;

		/// <summary>
		/// Controls whether DtsCompare loads packages in-process.
		/// </summary>
		/// <remarks>
		/// False by default.
		/// </remarks>
		public bool LoadDtsPackagesInProcess
		{
			get
			{
				return m_loadDtsPackageInProcess;
			}
			set
			{
				m_loadDtsPackageInProcess = value;
			}
		}

		private bool m_forceNoCacheCleanup;

		/// <summary>
		/// Controls whether DtsCompare skips cache cleanup.
		/// </summary>
		/// <remarks>
		/// False by default.
		/// </remarks>
		public bool ForceNoCacheCleanup
		{
			get
			{
				return m_forceNoCacheCleanup;
			}
			set
			{
				m_forceNoCacheCleanup = value;
			}
		}
	}
}
