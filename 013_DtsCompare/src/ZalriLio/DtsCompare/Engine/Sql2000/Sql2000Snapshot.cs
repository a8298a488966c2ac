using System;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using ZalriLio.Compression.ZLib;
using ZalriLio.DtsCompare.ObjectModel;
using ZalriLio.DtsCompare.Interop.Dts2000;
using ZalriLio.DtsCompare.Caching;
using ZalriLio.SQL.Shared;
using ZalriLio.Shared.IO;

namespace ZalriLio.DtsCompare.Engine.Sql2000
{
	/// <summary>
	/// Represents a snapshot of the packages on a SQL Server 2000 server.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public partial class Sql2000Snapshot : AbstractPackageSource, IPackageLoadSource, ICancellable, IDisposable
	{
		#region Private Fields

		private static readonly System.Resources.ResourceManager	ms_ResourceManager = new System.Resources.ResourceManager(typeof(Sql2000Snapshot));

		/// <summary>
		/// Header written at the start of every snapshot file.
		/// </summary>
		private static readonly byte[]		SNAPSHOT_HEADER_VERSION = Encoding.ASCII.GetBytes("DTS Compare Snapshot 02.00");

		/// <summary>
		/// Number of entries held by the package cache.
		/// </summary>
		private const int					DIRECTORYLISTINGCACHE_SIZE = 30;

		/// <summary>
		/// Filters applied when packages are loaded.
		/// </summary>
		private ZalriLio.DtsCompare.Comparison.Filter.FilterManager	m_FilterManager;

		/// <summary>
		/// Filename of the snapshot.
		/// </summary>
		private string						m_filename;

		/// <summary>
		/// Properties of the server the snapshot was created from.
		/// </summary>
		private ConnectionProperties		m_ConnectionProperties;

		/// <summary>
		/// <c>true</c> if we need to save snapshot.
		/// </summary>
		private bool						m_bNeedToSave;

		/// <summary>
		/// Shared temporary file manager.
		/// </summary>
		private TemporaryFileManager		m_TempFiles;

		private DateTime					m_CreationStartTime;
		private DateTime					m_CreationFinishTime;

		/// <summary>
		/// Buffer used when copying between streams.
		/// </summary>
		private byte[]						m_CopyBuffer;

		/// <summary>
		/// Cache of loaded packages.
		/// </summary>
		private IDictionary					m_PackageCache;
		private object						m_PackageSyncObj;

		/// <summary>
		/// Offset in the snapshot file at which the package data starts.
		/// </summary>
		private long						m_startOfPackageData;

		private IList						m_PackageInformation;

		/// <summary>
		/// Temp files holding packages already extracted from the snapshot.
		/// </summary>
		private IDictionary					m_UnpackagedFiles;

		private StatusEventHandler			m_EventStatus;
		
		private readonly Object				m_cancelSyncObj = new Object();
		private bool						m_bCancelled;

		#endregion

		#region Public Events

		/// <summary>
		/// Occurs when the creation of the snapshot has begun.
		/// </summary>
		public event EventHandler SnapshotCreationStarted;

		/// <summary>
		/// Occurs when the creation of the snapshot has finished.
		/// </summary>
		public event EventHandler SnapshotCreationFinished;

		/// <summary>
		/// Occurs when there has been an error during snapshot creation.
		/// </summary>
		public event System.IO.ErrorEventHandler SnapshotCreationError;

		/// <summary>
		/// Occurs when the initial list of packages has been retrieved.
		/// </summary>
		public event EventHandler BasicPackageInfoRetrieved;

		/// <summary>
		/// Occurs when the snapshot has been updated with a status message.
		/// </summary>
		[CLSCompliant( false )]
		public event StatusEventHandler StatusUpdated;

		#endregion

		#region Public Methods

		/// <summary>
		/// Initializes a new instance of the <see cref="Sql2000Snapshot"/> class.
		/// </summary>
		/// <param name="filename">Filename of the snapshot to open/create.</param>
		/// <param name="factory">Object factory to use when the snapshot is populated</param>
		/// <param name="quickPackages">Quick packages store to use when the snapshot is populated</param>
		/// <param name="messageHandler">Message handler</param>
		/// <param name="filters">Filters</param>
		/// <param name="useLocalDataCache">If the local cache should be used</param>
		/// <param name="useCompressedCache">If the local cache should be compressed</param>
		internal Sql2000Snapshot(string filename, IObjectFactory factory, CacheManager quickPackages, IMessageHandler messageHandler, Comparison.Filter.FilterManager filters, bool useLocalDataCache, bool useCompressedCache)
			: base(factory, quickPackages, messageHandler, useLocalDataCache, useCompressedCache)
		{
			// A null filename is rejected here because every later read and write opens this path.
			if ( filename == null )
			{
				throw new ArgumentNullException( "filename", ms_ResourceManager.GetString( "ERR_NULLFILENAME" ) );
			}

			m_filename			= filename;
			m_FilterManager		= filters;
			m_TempFiles			= new TemporaryFileManager("SQL Server 2000 snapshot temporary file manager");
			m_bNeedToSave		= (null != m_ConnectionProperties);
			// The cache's own SyncRoot is used as the lock, with a fallback object if it has none.
			m_PackageCache		= useLocalDataCache ? (IDictionary)new DiskBackedCache(new StreamCache(DIRECTORYLISTINGCACHE_SIZE, true, useCompressedCache)) : new InMemoryCache(DIRECTORYLISTINGCACHE_SIZE);
			m_PackageSyncObj	= ((ICollection)m_PackageCache).SyncRoot;
		
			if(m_PackageSyncObj == null)
				m_PackageSyncObj = new Object();

            m_PackageInformation = new ArrayList();
			m_UnpackagedFiles	= new Hashtable();
		}

		/// <summary>
		/// Filename of snapshot this <see cref="Sql2000Snapshot"/> object represents.
		/// </summary>
		public string Filename
		{
			get
			{
				return m_filename;
			}
		}

		/// <summary>
		/// Properties of the server the snapshot was created from.
		/// </summary>
		public ConnectionProperties ConnectionProperties
		{
			get
			{
				return m_ConnectionProperties;
			}
			set
			{
				// Connection properties may be set only once, and never to null.
				if ( null != m_ConnectionProperties )
				{
					throw new System.InvalidOperationException();
				}
				if ( null == value )
				{
					throw new System.ArgumentNullException();
				}

				m_ConnectionProperties = value;
			}
		}

		/// <summary>
		/// Time at which snapshot creation began.
		/// </summary>
		public DateTime CreationStartTime
		{
			get
			{
				return m_CreationStartTime;
			}
		}

		/// <summary>
		/// Time at which snapshot creation finished.
		/// </summary>
		public DateTime CreationFinishTime
		{
			get
			{
				return m_CreationFinishTime;
			}
		}

		/// <summary>
		/// Raises the <see cref="SnapshotCreationStarted"/> event.
		/// </summary>
		protected void OnSnapshotCreationStarted()
		{
			if ( null != SnapshotCreationStarted )
			{
				SnapshotCreationStarted( this, System.EventArgs.Empty );
			}
		}

		/// <summary>
		/// Raises the <see cref="SnapshotCreationFinished"/> event.
		/// </summary>
		protected void OnSnapshotCreationFinished()
		{
			if ( null != SnapshotCreationFinished )
			{
				SnapshotCreationFinished( this, System.EventArgs.Empty );
			}
		}

		/// <summary>
		/// Raises the <see cref="SnapshotCreationError"/> event.
		/// </summary>
		/// <param name="e">Exception that caused error.</param>
		protected void OnSnapshotCreationError(Exception e)
		{
			if ( null != SnapshotCreationError )
			{
				SnapshotCreationError( this, new ErrorEventArgs(e) );
			}
		}

		/// <summary>
		/// Raises the <see cref="BasicPackageInfoRetrieved"/> event.
		/// </summary>
		protected void OnBasicPackageInfoRetrieved()
		{
			if ( null != BasicPackageInfoRetrieved )
			{
				BasicPackageInfoRetrieved( this, System.EventArgs.Empty );
			}
		}

		/// <summary>
		/// Raises the <see cref="StatusUpdated"/> event.
		/// </summary>
		/// <param name="message">Message describing operation being performed.</param>
		/// <param name="percentage">Percentage representing proportion of operation complete.</param>
		protected void OnStatusUpdated(string message, int percentage)
		{
			if ( null != StatusUpdated )
			{
				StatusUpdated( this, new StatusEventArgs( message, percentage ) );
			}
		}

		/// <summary>
		/// Copy a specified number of bytes from one input stream to an output stream.
		/// </summary>
		/// <param name="instream">Stream to copy bytes from.</param>
		/// <param name="outstream">Stream to copy bytes to.</param>
		/// <param name="len">Number of bytes to copy.</param>
		private void CopyBytes(Stream instream, Stream outstream, int len)
		{
			if ( null == m_CopyBuffer )
			{
				// The 64 KB buffer is created lazily and shared by both overloads. The instance is
				// therefore not safe for concurrent copies.
				m_CopyBuffer = new byte[65536];
			}

			int amountread;
			int amountcopied = 0;
			// The copy stops after len bytes or at end of stream, whichever comes first. Each read
			// is capped so it never goes past len.
			while ( ( amountcopied < len ) && ( ( amountread = instream.Read( m_CopyBuffer, 0, System.Math.Min( m_CopyBuffer.Length, len - amountcopied ) ) ) > 0 ) )
			{
				amountcopied += amountread;
				outstream.Write( m_CopyBuffer, 0, amountread );
			}
			outstream.Flush();
		}

		/// <summary>
		/// Copy all the bytes from one input stream to an output stream.
		/// </summary>
		/// <param name="instream">Stream to copy bytes from.</param>
		/// <param name="outstream">Stream to copy bytes to.</param>
		private void CopyBytes(Stream instream, Stream outstream)
		{
			if ( null == m_CopyBuffer )
			{
				m_CopyBuffer = new byte[65536];
			}
			int amountread;
			while ( ( amountread = instream.Read( m_CopyBuffer, 0, m_CopyBuffer.Length ) ) > 0 )
			{
				outstream.Write( m_CopyBuffer, 0, amountread );
			}
			outstream.Flush();
		}

		/// <summary>
		/// Write details of snapshot to a snapshot file.
		/// </summary>
		/// <param name="writer">Writer to write snapshot details to.</param>
		/// <param name="packageinfolist">List of package info objects to write to snapshot file.</param>
		private void WriteSnapshot(XmlWriter writer, IList packageinfolist)
		{
			writer.WriteStartDocument();
			writer.WriteStartElement("DtsSnapshot");
			writer.WriteElementString("CreationStartTime", m_CreationStartTime.Ticks.ToString());
			writer.WriteElementString("CreationFinishTime", m_CreationFinishTime.Ticks.ToString());
			writer.WriteElementString("PackageInfoCount", packageinfolist.Count.ToString());

			// The password flag is cleared before serialization so the connection password is not
			// written into the index.
			m_ConnectionProperties.PersistPassword = false;
			m_ConnectionProperties.ToXml( writer );

			writer.WriteStartElement("PackageInformation");
			foreach (PackageInfoSnapshot packageInfo in packageinfolist)
			{
				// Cancellation is also checked while the index is written, because a large package
				// list can take a while.
				ThrowIfCancelling();
				packageInfo.ToXml(writer);
			}
			writer.WriteEndElement();

			writer.WriteEndElement();
			writer.WriteEndDocument();
		}

		/// <summary>
		/// Generate new snapshot.
		/// </summary>
		/// <param name="engine">DtsEngine performing the creation.</param>
		/// <param name="server">SQL server to create snapshot from.</param>
		/// <param name="refresh"><c>true</c> when refreshing the data of an existing snapshot from its server.</param>
		private void Create(DtsEngine engine, IServer server, bool refresh)
		{
			if ( null == server )
			{
				throw new ArgumentNullException("server", ms_ResourceManager.GetString("ERR_NULLSERVER"));
			}
			Sql2000Server sql2000 = server as Sql2000Server;
			if ( null == sql2000 )
			{
				throw new ArgumentException( String.Format(ms_ResourceManager.GetString("ERR_NOTSQL2000"), server.ConnectionProperties.Server, server.ConnectionProperties.ServerVersion), "server");
			}

			// The start time is recorded on both fresh and refresh runs. The started event and the
			// capture of the connection properties happen only on a fresh run.
			m_CreationStartTime = DateTime.Now;

			if ( false == refresh )
			{
				OnSnapshotCreationStarted();
				// refresh = false
				// when calling Create explicitly
				m_ConnectionProperties = server.ConnectionProperties;
			}
			 
			string packagefile = m_TempFiles.GetTempFilename();
			FileStream packagefilestream = null;

			try
			{
				m_PackageInformation = new ArrayList();
				// Blank password
				object nopassword = null;

				// IMessageHandler instance from engine
				IMessageHandler messageHandler = engine.Messages;

				// Packages we're going to iterate over
				IPackages packages = sql2000.Packages;

				// Current package
				Package package = null;

				string temppackage;

				// Various streams and other objects related to the caching of snapshot infomation. I'm 
				// declaring them all before the try bit so that we can wrap them in try-finally blocks
				// to ensure that they are closed properly
				CompressionStream packagezlibstream = null;
				Rijndael packagedatasnapshotcryptoprovider = null;
				CryptoStream packagedatasnapshotentrycryptostream = null;
				BinaryWriter packagedatasnapshotencryptionheader = null;
				FileStream packagetempstream = null;

				// Load data from each package into the DataSnapshot.
				PackageInfoSnapshot packageinfo;
                
				int hasBeenread = 0;
				int amounttoread = packages.Count;

				try
				{
					foreach (IPackage package2000 in packages)
					{
						foreach(IPackageVersion version2000 in package2000.Versions)
						{
							ThrowIfCancelling();
							try
							{
								temppackage = m_TempFiles.GetTempFilename(false);

								Sql2000ServerLoader loader = new Sql2000ServerLoader();

								// Open package from SQL 2000
								package = loader.LoadPackageByVersion(
									sql2000.ConnectionProperties,
									version2000);

								// RE SQL 2000 stored packaging:
								//
								// By far the easiest way to get a package out of a SQL server is to 
								// SaveToFile() it locally and then just copy the structured storage 
								// file into the snapshot using CopyBytes(). This will minimise any
								// transformations to the data.

								// Set up a new package info object
								// We know the position of the package - it's just the length of the
								// snapshot file at the moment.
								packageinfo = new PackageInfoSnapshot(version2000.PackageInfo, package, packagefilestream == null ? 0 : packagefilestream.Length);
								
								package.SaveToStorageFile(temppackage, version2000.AccessProtection == PackageAccessProtection.PasswordProtected ?  version2000.Password : null, null, ref nopassword, true);

								// We need yet another ref to the package file we just opened, as we want
								// to just copy the whole thing at once, hence the need to sneak it open
								// (the Package class can only deal with filenames that can be copied or
								// moved)

								packagetempstream = new FileStream(temppackage, FileMode.Open, FileAccess.Read, FileShare.Read);

								// Update the snapshot...
								if(packagefilestream == null)
									packagefilestream = new FileStream(packagefile, FileMode.Create, FileAccess.Write, FileShare.Read);

								// Encryption happens only when the index records the version as
								// encrypted and a password exists. DeflatePackageInfo decides from
								// the index flag alone, so both tests must keep agreeing.
								if (packageinfo.IsEncryptionStatusKnown && packageinfo.IsVersionEncrypted && version2000.Password != null)
								{
									// Encrypt this data with the package password for this version of this
									// package.
									string password = version2000.Password;
									Guid versionid = version2000.VersionId;

									// Passing a null IV lets the provider create one. That IV is
									// written in the clear ahead of the entry so it can be read
									// back.
									packagedatasnapshotcryptoprovider = CryptoUtils.CreateRijndael(null, password, versionid.ToByteArray());
									packagedatasnapshotencryptionheader = new BinaryWriter(packagefilestream);

									// Write the crypto parameters to file
									byte[] iv = packagedatasnapshotcryptoprovider.IV;
									packagedatasnapshotencryptionheader.Write(iv.Length);
									packagedatasnapshotencryptionheader.Write(iv);
									// The BinaryWriter is flushed before the CryptoStream takes
									// over, so the IV header lands ahead of the ciphertext.
									packagedatasnapshotencryptionheader.Flush();

									packagedatasnapshotentrycryptostream = new CryptoStream(packagefilestream, packagedatasnapshotcryptoprovider.CreateEncryptor(), CryptoStreamMode.Write);

									// Write the encrypted data to file
									packagezlibstream = new CompressionStream(packagedatasnapshotentrycryptostream, true);									
								}
								else
								{
									// Either we don't know what's encrypted, or it isn't. So just write
									// the package data to file
									packagezlibstream = new CompressionStream(packagefilestream, true, 0, SeekOrigin.Current);
								}
							
								// We don't really want to close the underlying stream when we close the compression stream,
								// as when there's more than one package we'll be using the same underlying stream for lots
								// of compression streams
								packagezlibstream.CloseUnderlyingStreamOnClose = false;

								CopyBytes(packagetempstream, packagezlibstream);

                                // The percentage counts whole packages, not versions. For example,
                                // the 4th of 10 packages reports 30.
                                OnStatusUpdated(String.Format(ms_ResourceManager.GetString("MSG_RETRIEVINGPACKAGE"), version2000.Name, hasBeenread + 1, amounttoread), hasBeenread * 100 / amounttoread);

                                m_PackageInformation.Add(packageinfo);
							}
							catch(System.Runtime.InteropServices.COMException comEx)
							{
								messageHandler.AddMessage(new Message(
									MessageCategory.SnapshotCreation,
									MessageSeverity.Warning,
									String.Format(ms_ResourceManager.GetString("ERR_UNABLETOLOADPACKAGE"), version2000.Name, version2000.PackageId, version2000.VersionId),
									comEx.Message, comEx));
							}
							catch(PackageLoaderException loaderEx)
							{
								messageHandler.AddMessage(new Message(
									MessageCategory.SnapshotCreation,
									MessageSeverity.Warning,
									String.Format(ms_ResourceManager.GetString("ERR_UNABLETOLOADPACKAGE"), version2000.Name, version2000.PackageId, version2000.VersionId),
									loaderEx.Message, loaderEx));
							}
							finally
							{
								// The compression stream is closed first so its last bytes go into
								// the CryptoStream. FlushFinalBlock then writes the padding, and
								// only after that is the entry complete.
								if(packagezlibstream != null)
								{
									packagezlibstream.Close();
									packagezlibstream = null;
								}
								if(packagedatasnapshotentrycryptostream != null)
								{
									// The CryptoStream is deliberately not closed here, because
									// closing it would also close the shared package data stream.
									packagedatasnapshotentrycryptostream.FlushFinalBlock();
									packagedatasnapshotentrycryptostream = null;
								}
								if(packagedatasnapshotcryptoprovider != null)
								{
									packagedatasnapshotcryptoprovider.Dispose();
								}
								if(packagedatasnapshotencryptionheader != null)
								{
									packagedatasnapshotencryptionheader = null;
								}
								if(packagetempstream != null)
								{
									packagetempstream.Close();
									packagetempstream = null;
								}
								if(package != null)
								{
									package.UnInitialize();
									package = null;
								}
							}
						}
						// This counts packages for progress, whatever number of versions each one
						// has.
						hasBeenread++;
					}
				}
				finally
				{
					// close the package file
					if(packagefilestream != null)
						packagefilestream.Close();
				}
				m_CreationFinishTime = DateTime.Now;


				/////////////////////////////////////////////////////////////////////////////////////////////
				// Now generate the final snapshot!
				/////////////////////////////////////////////////////////////////////////////////////////////

				{
					// This is the output stream for the xmlwriter that we're about to create
					XmlTextWriter indexfilewriter = null;

					try
					{
						// This is the structured storage snapshot file, the index plus the packages
						temppackage = m_TempFiles.GetTempFilename();

						// Open output stream to snapshot file
						packagetempstream = new FileStream(temppackage, FileMode.Create, FileAccess.Write, FileShare.Read);

						// Apply zlib compression to the above
						packagezlibstream = new CompressionStream(packagetempstream, true);

						// Create XML writer to snapshot file
						indexfilewriter = new XmlTextWriter(packagezlibstream, System.Text.Encoding.Unicode);

						indexfilewriter.Formatting = Formatting.Indented;

						// Write package info to snapshot index
						WriteSnapshot(indexfilewriter, m_PackageInformation);
					}
					finally
					{
						if(indexfilewriter != null)
							indexfilewriter.Close();
						if(packagezlibstream != null)
						{
							packagezlibstream.Close();
							packagezlibstream = null;
						}
						if(packagetempstream != null)
						{
							packagetempstream.Close();
							packagetempstream = null;
						}
					}

					// A cancellation requested while the index was built is acted on here, before
					// the target file is created or overwritten.
					ThrowIfCancelling();
					// Open the real snapshot file
					FileStream snapshotfilestream = null;
					FileStream snapshotdatastream = null;
					BinaryWriter snapshotfilewriter = null;

					try
					{
						// Create a new stream to write the full snapshot to
						snapshotfilestream = new FileStream(m_filename, FileMode.Create, FileAccess.Write, FileShare.Read);
						
						// open a read stream for the index we just wrote
						snapshotdatastream = new FileStream(temppackage, FileMode.Open, FileAccess.Read, FileShare.Read);

						// an interface for writing binary data to the snapshot file
						snapshotfilewriter = new BinaryWriter(snapshotfilestream);

						// Write the header!
						WriteHeader(snapshotfilewriter);

						// Write the size of the index we're about to write
						snapshotfilewriter.Write(snapshotdatastream.Length);
						// The writer is flushed before raw copies go to the same FileStream, so
						// the length comes before the index.
						snapshotfilewriter.Flush();
						
						// write the index
						CopyBytes(snapshotdatastream, snapshotfilestream);

						// Close the input stream again
						snapshotdatastream.Close();

						// Open a new stream to read back the compressed packages we've already created
						snapshotdatastream = new FileStream(packagefile, FileMode.Open, FileAccess.Read, FileShare.Read);

						// Copy all the compressed package data to the snapshot file
						CopyBytes(snapshotdatastream, snapshotfilestream);
					}
					finally
					{
						if(snapshotfilewriter != null)
							snapshotfilewriter.Close();
						if(snapshotdatastream != null)
							snapshotdatastream.Close();
						if(snapshotfilestream != null)
							snapshotfilestream.Close();
					}
				}
			}
			catch (IOException e)
			{
				throw new SnapshotCreationException
					(ms_ResourceManager.GetString("ERR_WRITINGSNAPSHOT"), e, m_filename);
			}

			OnSnapshotCreationFinished();
		}

		/// <summary>
		/// Generate new snapshot (for use in C#).
		/// </summary>
		/// <param name="engine">DtsEngine performing the creation.</param>
		/// <param name="server">SQL server to create snapshot from.</param>
		public void Create(DtsEngine engine, IServer server)
		{
			Create( engine, server, false );
		}

		/// <summary>
		/// Generates new snapshot (for use in C#), refreshes the data from a server already connected to.
		/// </summary>
		/// <param name="engine">Engine used to create the snapshot</param>
		public void Create(DtsEngine engine)
		{
			// A refresh needs the connection properties kept from the snapshot.
			if(!m_bNeedToSave)
				throw new InvalidOperationException(ms_ResourceManager.GetString("ERR_NOTNEWLYCREATED"));

			OnSnapshotCreationStarted();
			Sql2000Server server = engine.CreateSqlServer2000Source() as Sql2000Server;
			// The saved properties are reused to reconnect to the original server. The server's
			// package list is loaded before the refresh pass runs.
			server.ConnectionProperties = m_ConnectionProperties;
			server.LoadPackageInformation();
			OnBasicPackageInfoRetrieved();
			ThrowIfCancelling();
			Create(engine, server, true);
		}

		private bool IsCancelling
		{
			get
			{
				bool value;
				lock(m_cancelSyncObj)
					value = m_bCancelled;
				return value;
			}
		}

		/// <summary>
		/// Reading and clearing the flag under the lock means one cancel request aborts exactly one
		/// operation. Later operations then run normally.
		/// </summary>
		private void ThrowIfCancelling()
		{
			// get and clear flag
			lock(m_cancelSyncObj)
			{
				if(!m_bCancelled)
					return;	// continue if not cancelling

				// reset cancellation flag
				m_bCancelled = false;
			}
			// cleared
			throw new OperationCancelledException();
		}


		/// <summary>
		/// Cancel an ongoing snapshot creation operation.
		/// </summary>
		public void CancelOperation()
		{
			lock(m_cancelSyncObj)
				m_bCancelled = true;
		}
		
		[CLSCompliant(false)]
		public StatusEventHandler Status
		{
			get
			{
				return m_EventStatus;
			}
			// The old handler is unsubscribed before the new one is added, so assigning twice
			// never delivers duplicate events.
			set
			{
				if ( null != m_EventStatus )
				{
                    StatusUpdated -= m_EventStatus;
				}
				m_EventStatus = value;
				if ( null != m_EventStatus )
				{
                    StatusUpdated += m_EventStatus;
				}
			}
		}

		/// <summary>
		/// The culture used to do a comparison on this DTS Snapshot.
		/// </summary>
		public override CultureInfo Culture
		{
			get
			{
				if ( null != m_ConnectionProperties )
				{
					return m_ConnectionProperties.Culture;
				}
				// A snapshot with no connection properties compares using the current thread's
				// culture.
				return System.Globalization.CultureInfo.CurrentCulture;
			}
		}

		/// <summary>
		/// Whether the specified package has been loaded into the snapshot.
		/// </summary>
		/// <param name="packageVersion">Package version info</param>
		/// <returns><c>true</c> if the specified package has been loaded into the snapshot, <c>false</c> otherwise.</returns>
		public bool IsLoaded(IPackageVersion packageVersion)
		{
			bool loaded;
			lock( m_PackageSyncObj )
			{
				loaded = m_PackageCache.Contains( packageVersion );
			}
			return loaded;
		}

		/// <summary>
		/// Check whether the supplied password would work with the packages meta data
		/// </summary>
		/// <param name="packageVersion">Package version info</param>
		/// <returns>True if the password is correct, false otherwise (throws other exceptions)</returns>
		public bool IsPasswordCorrect(IPackageVersion packageVersion)
		{
			Package package = null;
			try
			{
				package = OpenPackage( packageVersion );
				return true;
			}
			catch(IncorrectPackagePasswordException)
			{
				return false;
			}
			finally
			{
				if( package != null )
				{
					package.UnInitialize();
					// The COM package is released as soon as the check is done, because only the
					// load result matters.
					if (System.Runtime.InteropServices.Marshal.IsComObject(package)) System.Runtime.InteropServices.Marshal.ReleaseComObject( package );
				}
			}
		}

		/// <summary>
		/// Load the package <paramref name="packageVersion"/> into the snapshot,
		/// possibly from a snapshot that has been partially loaded from disk already (see <see cref="LoadPackageInformation"/>).
		/// </summary>
		/// <param name="packageVersion">The package to load</param>
		/// <param name="forceReload"><c>true</c> to force a reload of an already-loaded package.</param>
		/// <returns>The wrapper object created.</returns>
		public IWrapperObject QuickLoad(IPackageVersion packageVersion, bool forceReload)
		{
			// No separate quick path exists, so this always performs a full load.
			return FullLoad(packageVersion, forceReload);
		}

		/// <summary>
		/// Inflates the package in this snapshot file into a temp file, and returns the name to that file.
		/// </summary>
		/// <param name="packageVersion"></param>
		/// <returns>The name of the inflated file</returns>
		private string DeflatePackageInfo(IPackageVersion packageVersion)
		{
			PackageInfoSnapshot packageinfo =packageVersion.PackageInfo as PackageInfoSnapshot;

			if (null == packageinfo)
			{
				throw new ArgumentException();
			}

			int index = m_PackageInformation.IndexOf( packageinfo );

			FileStream snapshotfilestream = null;
			FileStream compressedtempstream = null;
			Rijndael packagedatasnapshotcryptoprovider = null;
			BinaryReader packagedatasnapshotencryptionheader = null;
			CryptoStream packagedatasnapshotentrycryptostream = null;
			// Each stream is declared up front so the finally block can close whichever ones were
			// opened before a failure.
			CompressionStream packagezlibstream = null;
			string deflatedName;
			
			try
			{
				snapshotfilestream = new FileStream(m_filename, FileMode.Open, FileAccess.Read, FileShare.Read);

				long end = snapshotfilestream.Length;

				// Entry offsets are relative to the end of the index. For example, with
				// m_startOfPackageData at 1034 and an entry offset of 500, reading starts at byte
				// 1534 of the file.
				snapshotfilestream.Seek(m_startOfPackageData + packageinfo.GetRelativeFileOffsetBytes(), SeekOrigin.Begin);

				// An entry's length is the gap to the next entry's offset, because entries were
				// written back to back in list order. For example, offsets 500 and 1200 give 700
				// bytes.
				if (index < m_PackageInformation.Count - 1)
				{
					end = (m_PackageInformation[index + 1] as PackageInfoSnapshot).GetRelativeFileOffsetBytes() - packageinfo.GetRelativeFileOffsetBytes();
				}
				else
				{
					// The last entry runs to the end of the file, so its length is the file length
					// minus the current position.
					end -= snapshotfilestream.Position;
				}

				string compressedName = m_TempFiles.GetTempFilename();
				compressedtempstream = new FileStream(compressedName, FileMode.Create, FileAccess.Write, FileShare.Read);

				// The cast limits a single entry to int range. CopyBytes stops early if the file
				// ends before that many bytes.
				CopyBytes(snapshotfilestream, compressedtempstream, (int) end);
				compressedtempstream.Close();
				snapshotfilestream.Close();

				deflatedName = m_TempFiles.GetTempFilename();

				snapshotfilestream = new FileStream(compressedName, FileMode.Open, FileAccess.Read, FileShare.Read);

				// An entry is decrypted only when the index records it as encrypted. This must
				// match the test used when it was written, or the IV prefix would be read as
				// compressed data.
				if (packageinfo.IsEncryptionStatusKnown && packageinfo.IsVersionEncrypted)
				{
					// This package was deflated with an encryption key, try and work out the password and
					// decrypt

					// First, grab the package password for the version the package is associated with
					string password = packageVersion.Password;

					// Without a password the key cannot be derived, so this fails before any bytes
					// are read.
					if (null == password)
					{
						// No password specified- can't do anything
						throw new IncorrectPackagePasswordException(String.Format(ms_ResourceManager.GetString(
							"ERR_PASSWORDREQUIRED"), packageVersion.Name, Filename, 1050), packageVersion, 1050);
					}

					// Read the encryption parameters from file

					// First, get the IV used for this package
					packagedatasnapshotencryptionheader = new BinaryReader(snapshotfilestream);
					// Encrypted entries start with an Int32 IV length followed by the IV bytes,
					// exactly as Create wrote them. The ciphertext follows.
					int length = packagedatasnapshotencryptionheader.ReadInt32();
					byte[] iv = packagedatasnapshotencryptionheader.ReadBytes(length);

					// and set up the decryption from it and the package password
					packagedatasnapshotcryptoprovider = CryptoUtils.CreateRijndael(iv, password, packageVersion.VersionId.ToByteArray());

					packagedatasnapshotentrycryptostream = new CryptoStream(snapshotfilestream, packagedatasnapshotcryptoprovider.CreateDecryptor(), CryptoStreamMode.Read);
					packagezlibstream = new CompressionStream(packagedatasnapshotentrycryptostream, false);
				}
				else
				{
					packagezlibstream = new CompressionStream(snapshotfilestream, false);
				}

				compressedtempstream = new FileStream(deflatedName, FileMode.Create, FileAccess.Write, FileShare.Read);

				CopyBytes(packagezlibstream, compressedtempstream);
			}
			catch (System.Security.Cryptography.CryptographicException e)
			{
				throw new IncorrectPackagePasswordException(
					string.Format(ms_ResourceManager.GetString("ERR_INCORRECTPASSWORD"), packageVersion.Name, Filename, 1049), 
					e, packageVersion, 1049);
			}
			finally
			{
				if (packagezlibstream != null)
				{
					packagezlibstream.Close();
				}
				if(packagedatasnapshotentrycryptostream != null)
				{
					packagedatasnapshotentrycryptostream.Close();
				}
				if(packagedatasnapshotcryptoprovider != null)
				{
					packagedatasnapshotcryptoprovider.Clear();
				}
				if(packagedatasnapshotencryptionheader != null)
				{
					packagedatasnapshotencryptionheader.Close();
				}
				if(snapshotfilestream != null)
				{
					snapshotfilestream.Close();
				}
				if(compressedtempstream != null)
				{
					compressedtempstream.Close();
				}
			}

			// Record an entry for this package version
			m_UnpackagedFiles[packageVersion] = deflatedName;
			return deflatedName;
		}

		/// <summary>
		/// Adds the identifying VersionId and creation date to the property bag for the object.
		/// </summary>
		/// <param name="packageVersion"></param>
		/// <param name="flags">The PropertyBag we are putting the VersionId into.</param>
		private void AddBasicInfo( IPackageVersion packageVersion, PropertyBagWrapper flags )
		{
			PackageInfoSnapshot packageinfo =packageVersion.PackageInfo as PackageInfoSnapshot;
			flags[ "VersionID" ] = packageinfo.VersionID;
			flags[ "CreationDate" ] = packageinfo.GetFromPackageCreationDate();
		}		
		
		/// <summary>
		/// Returns the name of the file where the snapshot package is currently stored.
		/// </summary>
		/// <param name="packageVersion"></param>
		/// <returns></returns>
		private string GetCurrentFilename(IPackageVersion packageVersion)
		{
			// The lookup and the extraction run under the same lock, so one version is never
			// extracted twice at the same time.
			lock( m_PackageSyncObj )
			{
				string currentName = m_UnpackagedFiles[ packageVersion ] as string;
				if (null == currentName)
				{
					currentName = DeflatePackageInfo(packageVersion);
				}
				return currentName;
			}
		}
		
		/// <summary>
		/// Opens the package from the snapshot, without any filters on.
		/// </summary>
		/// <param name="packageVersion"></param>
		/// <returns></returns>
		internal Package OpenPackage(IPackageVersion packageVersion)
		{
			lock( m_PackageSyncObj )
			{
				Sql2000StructuredStorageFileLoader loader = new Sql2000StructuredStorageFileLoader();

				// Guid.Empty is passed as the version id, which makes the loader take the package
				// without naming a version. Each extracted temp file holds a single version.
				return loader.LoadPackageFromFile(
					GetCurrentFilename(packageVersion),
					packageVersion.Name,
					packageVersion.PackageId,
					Guid.Empty,
					packageVersion.Password);
			}
		}

		/// <summary>
		/// Loads the given package into the full object model.
		/// </summary>
		/// <param name="packageVersion"></param>
		/// <param name="forceReload"></param>
		/// <returns></returns>
		public IWrapperObject FullLoad(IPackageVersion packageVersion, bool forceReload)
		{
			lock( m_PackageSyncObj )
			{
				bool alreadyLoaded = IsLoaded(packageVersion);

				// A cached wrapper is returned unless a reload is forced.
				if (forceReload == false)
				{
					if (alreadyLoaded)
						return m_PackageCache[packageVersion] as IWrapperObject;
				}

				// The quick package store is checked before the snapshot file. Only when it misses
				// is the package extracted and parsed.
				PropertyBagWrapper packageContent = quickPackages.Get( packageVersion ) as PropertyBagWrapper;

				if ( packageContent == null )
				{
					string currentFilename = GetCurrentFilename(packageVersion);

					using (PackageLoaderProcess _packageLoader = new PackageLoaderProcess(m_FilterManager, GetMessageHandler(), packageVersion, currentFilename, false))
						packageContent = _packageLoader.Load() as PropertyBagWrapper;

					AddBasicInfo( packageVersion, packageContent );
					// Let the quickpackages object maintain the memory-based cache, most quick packages 
					// implementations are designed to do this.
					quickPackages.Set( packageVersion, packageContent );
					// The result is stored in both caches, so IsLoaded reports true from now on.
					m_PackageCache[ packageVersion ] = packageContent;
				}
				return packageContent;
			}
		}

		/// <summary>
		/// Write out snapshot header consisting of the snapshot version.
		/// </summary>
		/// <param name="writer">Writer to use.</param>
		private void WriteHeader(BinaryWriter writer)
		{
			writer.Write(SNAPSHOT_HEADER_VERSION);
		}

		/// <summary>
		/// Read and verify snapshot header.
		/// </summary>
		/// <param name="reader">Reader to use.</param>
		private void ReadHeader(BinaryReader reader)
		{
			int len = SNAPSHOT_HEADER_VERSION.Length;
			byte[] header = reader.ReadBytes(len);
			for (int i = 0; i < len; i++)
			{
				// Any byte that differs from the expected header makes the file count as corrupt.
				if (SNAPSHOT_HEADER_VERSION[i] != header[i])
				{
					throw new SnapshotLoadException(string.Format(ms_ResourceManager.GetString("ERR_CORRUPT"), this.Filename), this.Filename);
				}
			}
		}

		/// <summary>
		/// Extracts the compressed package info from the snapshot file into a temp file.
		/// </summary>
		/// <returns>Name of the temp file</returns>
		private string ExtractPackageInfo()
		{
			FileStream snapshotfilestream = null;
			FileStream datastream = null;
			BinaryReader snapshotfilereader = null;

			try
			{
				snapshotfilestream = new FileStream(m_filename, FileMode.Open, FileAccess.Read, FileShare.Read);
				snapshotfilereader = new BinaryReader(snapshotfilestream);

				ReadHeader(snapshotfilereader);

				// Get the size of the compressed package information
				m_startOfPackageData = snapshotfilereader.ReadInt64();

				// Extract the package information from the snapshot file
				string tempname = m_TempFiles.GetTempFilename();
				datastream = new FileStream(tempname, FileMode.Create, FileAccess.Write, FileShare.Read);
				// The cast limits the index to int range.
				CopyBytes(snapshotfilestream, datastream, (int) m_startOfPackageData);

				// The start of the list of compressed packages will now be after the package info
				m_startOfPackageData += 8 + SNAPSHOT_HEADER_VERSION.Length;
				
				return tempname;
			}
			finally
			{
				if(datastream != null)
				{
					datastream.Close();
				}
				if(snapshotfilereader != null)
				{
					snapshotfilereader.Close();
				}
				if(snapshotfilestream != null)
				{
					snapshotfilestream.Close();
				}
			}
		}

		/// <summary>
		/// Loads the package information held in the file <see cref="Filename"/>, overwriting anything that
		/// was loaded before.
		/// </summary>
		public override void LoadPackageInformation()
		{
			try
			{
				LoadPackageInformationInternal();
			}
			catch (ZalriLio.Compression.ZLib.CompressorException e)
			{
				// Decompression and XML errors are both treated as a corrupt snapshot.
				throw new SnapshotLoadException(string.Format(ms_ResourceManager.GetString("ERR_CORRUPT"), this.Filename), e, this.Filename);
			}
			catch (XmlException e)
			{
				throw new SnapshotLoadException(string.Format(ms_ResourceManager.GetString("ERR_CORRUPT"), this.Filename), e, this.Filename);
			}
			catch (FileNotFoundException e)
			{
				throw new SnapshotLoadException(string.Format(ms_ResourceManager.GetString("ERR_FILENOTFOUND"), this.Filename), e, this.Filename);
			}
			catch (IOException e)
			{
				throw new SnapshotLoadException(string.Format(ms_ResourceManager.GetString("ERR_IOERROR"), m_filename, e.Message), e, this.Filename);
			}
			catch (UnauthorizedAccessException e)
			{
				throw new SnapshotLoadException(string.Format(ms_ResourceManager.GetString("ERR_UNAUTHORIZEDACCESS"), m_filename, e.Message), e, this.Filename);
			}
		}
		#endregion

		#region Overrided Methods
		/// <summary>
		/// Invoked when the object is being disposed.
		/// </summary>
		/// <param name="disposing">
		/// <c>true</c> if the object is being disposed explicitly, 
		/// <c>false</c> if it is being disposed due to finalization.
		/// </param>
		protected override void Dispose(bool disposing)
		{
			//if the user has called Dispose(), and IDisposable.Dispose has already been called, exit
			if (m_Disposed)
			{
				return;
			}

			try
			{
				// The package cache is disposed even during finalization.
				IDisposable disposable = m_PackageCache as IDisposable;
				if ( disposable != null )
				{
					disposable.Dispose();
				}
			}
			finally
			{
                try
                {
                    // Temp files are deleted only on explicit disposal.
                    if (disposing)
                    {
                        m_TempFiles.Dispose();
                    }
                }
                finally
                {
                    // The base class is always disposed, even if an earlier step throws.
                    base.Dispose(disposing);
                }
            }
		}
		#endregion
	}
}
