/*
 * Loads one package version in a separate process and returns what that process produces. The
 * constructors record the source: local SQL Server, repository or storage file. Load saves the
 * filters to storage, starts the loader executable with switches built by GetCommandLine, waits
 * for it to exit, then deserializes one object from the temporary target file. Exit code 0 expects
 * an IWrapperObject; any other exit code expects an exception, which Load rethrows as or wrapped
 * in a PackageLoaderException. Dispose releases the temporary file manager that supplied the
 * target file name.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using ZalriLio.Shared.IO;

using ZalriLio.DtsCompare.Caching;
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Engine.Sql2000;
using ZalriLio.DtsCompare.ObjectModel;

/// <summary>
/// This class is part of the private implementation and may change at any time.
/// It loads a package version by running the package loader in another process
/// and reading the result back from a temporary file.
/// </summary>
internal class PackageLoaderProcess : IDisposable
{
	/// <summary>
	/// Holds the format strings for the error messages that Load throws.
	/// </summary>
	private static readonly ResourceManager s_resources = new ResourceManager(typeof(PackageLoaderProcess));

	/// <summary>
	/// Saved to storage at the start of every Load, before the loader process is started.
	/// </summary>
	private FilterManager									m_filters;
	private IMessageHandler									m_messageHandler;
	
	private IPackageVersion									m_packageVersion;

	private PackageDataSource								m_packageSource;

	private ConnectionProperties							m_connectionProperties;

	/// <summary>
	/// Set only by the storage-file constructor and null otherwise; GetCommandLine reads it only
	/// for the StorageFile source.
	/// </summary>
	private string											m_storageFile;
	/// <summary>
	/// True unless the storage-file constructor passes false, in which case the versionid switch is
	/// left off the command line.
	/// </summary>
	private bool											m_useVersionId = true;
	
	private TemporaryFileManager	m_tempFileManager;
	/// <summary>
	/// Passed to the loader as the targetfile switch; Load reads the serialized result from this
	/// path and then deletes the file.
	/// </summary>
	private string				m_targetFile;

	/// <summary>
	/// Shared by both public constructors. The manager name includes a new GUID in braces format,
	/// so each instance's manager gets a distinct name.
	/// </summary>
	private PackageLoaderProcess(FilterManager filters, IMessageHandler messages, IPackageVersion version)
	{
		m_filters = filters;
		m_messageHandler = messages;
		m_packageVersion = version;
		this.m_tempFileManager = new TemporaryFileManager(string.Format("PackageLoaderRunner {0:B}", Guid.NewGuid()));
		this.m_targetFile = this.m_tempFileManager.GetTempFilename();
	}

	internal PackageLoaderProcess(FilterManager filters, IMessageHandler messages, IPackageVersion version, ConnectionProperties conn)
		: this(filters, messages, version)
	{
		m_connectionProperties = conn;
		// Any storage location other than SqlServer is treated as the repository.
		if ((Sql2000PackageStorageLocation) version.StorageLocation == Sql2000PackageStorageLocation.SqlServer)
		{
			m_packageSource = PackageDataSource.Sql2000Local;
		}
		else
		{
			m_packageSource = PackageDataSource.Sql2000Repository;
		}
	}

	/// <summary>
	/// Connection properties stay null here, which GetCommandLine tolerates because it reads them
	/// only for the two Sql2000 sources.
	/// </summary>
	internal PackageLoaderProcess(FilterManager filters, IMessageHandler messages, IPackageVersion version, string storageFile, bool useVersionId)
		: this(filters, messages, version)
	{
		m_storageFile = storageFile;
		m_packageSource = PackageDataSource.StorageFile;
		m_useVersionId = useVersionId;
	}

	public IPackageVersion PackageVersion
	{
		get
		{
			return m_packageVersion;
		}
	}

	public ConnectionProperties GetConnectionProperties()
	{
		return m_connectionProperties;
	}

	public string StorageFile
	{
		get
		{
			return m_storageFile;
		}
	}

	/// <summary>
	/// Puts a space only between switches, so the result reads like "/a /b" with no leading space.
	/// </summary>
	private void AppendSwitch(StringBuilder builder, string switchName)
	{
		if (builder.Length > 0)
		{
			builder.Append(' ');
		}
		builder.Append('/');
		builder.Append(switchName);
	}

	/// <summary>
	/// With stringIsString true the argument is wrapped in quotes, so a path containing spaces
	/// stays one argument: ("targetfile", C:\a b.tmp) yields /targetfile:"C:\a b.tmp".
	/// </summary>
	private void AppendSwitch(StringBuilder builder, string switchName, string arg, bool stringIsString)
	{
		this.AppendSwitch(builder, switchName);
		builder.Append(':');
		if (stringIsString)
		{
			builder.Append('"');
		}
		builder.Append(arg);
		if (stringIsString)
		{
			builder.Append('"');
		}
	}

	private string GetCommandLine()
	{
		StringBuilder cmdline = new StringBuilder();

		this.AppendSwitch(cmdline, "targetfile", m_targetFile, true);

		// The name is turned into Unicode bytes and passed through CryptoUtils.EncodeBytesToString
		// instead of being quoted as raw text.
		this.AppendSwitch(cmdline, "packagename", CryptoUtils.EncodeBytesToString(Encoding.Unicode.GetBytes(m_packageVersion.Name)), false);
		this.AppendSwitch(cmdline, "packageid", m_packageVersion.PackageId.ToString("B"), false);

		if (m_useVersionId)
		{
			this.AppendSwitch(cmdline, "versionid", m_packageVersion.VersionId.ToString("B"), false);
		}

		// The switch is added only when Password is non-null; an empty password still produces it.
		string password = m_packageVersion.Password;
		if (password != null)
		{
			this.AppendSwitch(cmdline, "packagepassword", CryptoUtils.EncodeBytesToString(CryptoUtils.Encrypt(password, Encoding.Unicode)), false);
		}

		this.AppendSwitch(cmdline, "source", m_packageSource.ToString(), false);

		switch (m_packageSource)
		{
			case PackageDataSource.Sql2000Local:
			case PackageDataSource.Sql2000Repository:
				this.AppendSwitch(cmdline, "server", CryptoUtils.EncodeBytesToString(Encoding.Unicode.GetBytes(m_connectionProperties.Server)), false);
				// With integrated security no username or serverpassword switch is written.
				if (!m_connectionProperties.UseIntegratedSecurity)
				{
					this.AppendSwitch(cmdline, "username", CryptoUtils.EncodeBytesToString(Encoding.Unicode.GetBytes(m_connectionProperties.Username)), false);
					this.AppendSwitch(cmdline, "serverpassword", CryptoUtils.EncodeBytesToString(CryptoUtils.Encrypt(m_connectionProperties.Password, Encoding.Unicode)), false);
				}
				break;

			case PackageDataSource.StorageFile:
				this.AppendSwitch(cmdline, "storagefile", m_storageFile, true);
				break;
		}

		// Both flags are always appended last, matching the encrypted and encoded values written
		// above.
		this.AppendSwitch(cmdline, "passwordsencrypted");

		this.AppendSwitch(cmdline, "riskystringsencoded");

		return cmdline.ToString();
	}

	internal IWrapperObject Load()
	{
		try
		{
			m_filters.SaveToStorage();
			using( Process process = new Process() )
			{
				ProcessStartInfo	startInfo = process.StartInfo;
				startInfo.Arguments				= this.GetCommandLine();
				startInfo.CreateNoWindow		= true;
				startInfo.ErrorDialog			= false;
				// The loader executable is expected in the same directory as this assembly's file,
				// found from its CodeBase URI converted to a local path.
				startInfo.FileName				= Path.Combine(Path.GetDirectoryName(new Uri(typeof(PackageLoaderProcess).Assembly.CodeBase).LocalPath), "ZalriLio.DtsCompare.PackageLoader.exe");
				startInfo.RedirectStandardOutput	= true;
				startInfo.UseShellExecute		= false;
				startInfo.WindowStyle			= ProcessWindowStyle.Hidden;
												
				process.Start();
				// Standard output is redirected, so it is read to the end before WaitForExit;
				// otherwise a full output pipe could block the child and WaitForExit would never
				// return.
				process.StandardOutput.ReadToEnd();
				process.WaitForExit();
				int processExitCode = process.ExitCode;
				try
				{
					// If the loader never wrote the file, the resulting FileNotFoundException is
					// an IOException and is reported through the ERR_LOADIO handler below.
					using (FileStream targetFileStream = new FileStream(m_targetFile, FileMode.Open, FileAccess.Read, FileShare.Read))
					{
						BinaryFormatter formatter = new BinaryFormatter();
						object deserialized = formatter.Deserialize(targetFileStream);
						switch (processExitCode)
						{
							case 0:
							{
								IWrapperObject result = deserialized as IWrapperObject;
								if (result != null)
								{
									return result;
								}
								else
								{
									throw new InvalidOperationException(string.Format(s_resources.GetString("ERR_INVALIDRETURN"), 
										PackageVersion.Name,
										deserialized == null ? "**NULL**" : deserialized.GetType().ToString()));
								}
							}
							default:
							{
								// A PackageLoaderException is rethrown as is after the version is
								// attached to it. A SerializationException gets the
								// non-serializable custom task message. Any other exception gets
								// the ERR_LOADIO message.
								if (deserialized is Exception)
								{
									if (deserialized is PackageLoaderException)
									{
										(deserialized as PackageLoaderException).SetPackageVersion(this.PackageVersion);
										throw (Exception) deserialized;
									}
									else if (deserialized is SerializationException)
									{
										throw new PackageLoaderException(string.Format(s_resources.GetString("ERR_NONSERIALIZABLECUSTOMTASK"),
											PackageVersion.Name,
											((Exception) deserialized).Message),
											(Exception) deserialized, 
											this.PackageVersion);
									}
									else
									{
										throw new PackageLoaderException(string.Format(s_resources.GetString("ERR_LOADIO"),
											PackageVersion.Name,
											((Exception) deserialized).Message),
											(Exception) deserialized,
											this.PackageVersion);
									}
								}
								else
								{
									throw new InvalidOperationException(string.Format(
										s_resources.GetString("ERR_INVALIDRETURN"), 
										PackageVersion.Name,
										deserialized == null ? "**NULL**" : deserialized.GetType().ToString()));
								}
							}
						}
					}
				}
				catch (IOException ex)
				{
					throw new PackageLoaderException(string.Format(s_resources.GetString("ERR_LOADIO"),
						PackageVersion.Name,
						ex.Message),								
						ex, 
						this.PackageVersion);
				}
				catch (SerializationException ex)
				{
					throw new PackageLoaderException(string.Format(s_resources.GetString("ERR_LOADIO"),
						PackageVersion.Name,
						ex.Message),
						ex,
						this.PackageVersion);
				}
			}
		}
		finally
		{
			// Runs on success and on every exception. Failure to delete the file is ignored, so it
			// cannot replace the result or the exception already in flight.
			if (File.Exists(m_targetFile))
			{
				try
				{
					File.Delete(m_targetFile);
				}
				catch (UnauthorizedAccessException)
				{
				} // eat it: not currently fatal
				catch (IOException)
				{
				} // eat it: not currently fatal
			}
		}
	}

	private bool disposed = false;
	/// <summary>
	/// Setting disposed in the finally block makes any later call do nothing, even if disposing the
	/// manager threw.
	/// </summary>
	private void Dispose(bool managedDispose)
	{

		// Check to see if Dispose has already been called.
		if(!this.disposed)
		{
			try
			{
				// If this is a call to Dispose,
				// dispose all managed resources.
				if(managedDispose)
				{
					// Dispose managed resources.
					if (m_tempFileManager != null)
					{
						this.m_tempFileManager.Dispose();
						m_tempFileManager = null;
					}
				}				
			}
			finally
			{
				// Note disposing has been done.
				disposed = true;
			}
		}
	}
	
	/// <summary>
	/// Usually deletes the temporary file.
	/// </summary>
	public void Dispose()
	{
		this.Dispose(true);
	}
}
