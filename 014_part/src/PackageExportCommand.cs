/*
 * Loads a DTS package from a SQL Server 2000 server, its repository or a structured storage file,
 * and writes the loaded wrapper object to a target file with BinaryFormatter. Main parses the
 * arguments against an embedded XML definition and builds the command around the resulting
 * Parameters. ProcessCommandLine then feeds LoadPackage into SaveOutput. String parameters may
 * arrive encoded and passwords encrypted, and each loader decodes them before use. If loading or
 * saving fails, the exception object itself is serialized to the same target file, then rethrown
 * and mapped to an exit code.
 */
using System;
using System.Reflection;
using System.Resources;
using ZalriLio.CommandLine.Common;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Engine.Sql2000;
using ZalriLio.DtsCompare.Caching;
using OM = ZalriLio.DtsCompare.ObjectModel;
using System.Text;

class PackageExportCommand
{
	private static readonly ResourceManager s_Resources = new ResourceManager(typeof(PackageExportCommand));

	private Parameters m_Parms;

	private PackageExportCommand (Parameters parms)
	{
		m_Parms = parms;
	}

	/// <summary>
	/// Only the option's presence matters; its value is never read.
	/// </summary>
	private bool RiskyStringsEncoded
	{
		get { return m_Parms["riskystringsencoded"] != null; }
	}

	private bool PasswordsEncrypted
	{
		get { return m_Parms["passwordsencrypted"] != null; }
	}

	private OM.IWrapperObject LoadSql2000Package (Sql2000PackageStorageLocation location)
	{
		Sql2000ServerLoader loader = new Sql2000ServerLoader();
		ConnectionProperties connectionProperties = new ConnectionProperties();

		bool ress = RiskyStringsEncoded;
		bool pwenc = PasswordsEncrypted;

		string server = m_Parms["server"] as string;
		// Unlike username, the server value is decoded without a null check, so it must be
		// supplied whenever encoding is on.
		if (ress) server = Encoding.Unicode.GetString(CryptoUtils.DecodeBytesFromString(server));
		connectionProperties.Server = server;

		string username = m_Parms["username"] as string;
		if (ress && (username != null)) username = Encoding.Unicode.GetString(CryptoUtils.DecodeBytesFromString(username));
		connectionProperties.Username = username;

		string serverpassword = m_Parms["serverpassword"] as string;
		// Encryption takes precedence: with both flags set, the password is only decrypted, not
		// also Unicode-decoded.
		if (serverpassword != null)
			if (pwenc) serverpassword = CryptoUtils.Decrypt(CryptoUtils.DecodeBytesFromString(serverpassword), Encoding.Unicode);
			else if (ress) serverpassword = Encoding.Unicode.GetString(CryptoUtils.DecodeBytesFromString(serverpassword));
		connectionProperties.Password = serverpassword;

		// Omitting the username switches the connection to integrated security.
		connectionProperties.UseIntegratedSecurity = (connectionProperties.Username == null);

		string packagepassword = m_Parms["packagepassword"] as string;
		if (packagepassword != null)
			if (pwenc) packagepassword = CryptoUtils.Decrypt(CryptoUtils.DecodeBytesFromString(packagepassword), Encoding.Unicode);
			else if (ress) packagepassword = Encoding.Unicode.GetString(CryptoUtils.DecodeBytesFromString(packagepassword));

		// The package and version ids must both parse as Guids here, so versionid is required for
		// server and repository sources.
		return loader.LoadPackageToWrapper(
			connectionProperties,
			ress ? Encoding.Unicode.GetString(CryptoUtils.DecodeBytesFromString(m_Parms["packagename"] as string)) : m_Parms["packagename"] as string,
			new Guid(m_Parms["packageid"] as string),
			new Guid(m_Parms["versionid"] as string),
			packagepassword,
			location);
	}

	private OM.IWrapperObject LoadSql2000StructuredStorageFilePackage()
	{
		Sql2000StructuredStorageFileLoader loader = new Sql2000StructuredStorageFileLoader();

		bool ress = RiskyStringsEncoded;
		bool pwenc = PasswordsEncrypted;

		string packagepassword = m_Parms["packagepassword"] as string;
		if (packagepassword != null)
			if (pwenc) packagepassword = CryptoUtils.Decrypt(CryptoUtils.DecodeBytesFromString(packagepassword), Encoding.Unicode);
			else if (ress) packagepassword = Encoding.Unicode.GetString(CryptoUtils.DecodeBytesFromString(packagepassword));

		// A versionid that is absent or not a string becomes Guid.Empty, so it is optional for
		// storage files.
		return loader.LoadPackageToWrapper(
			m_Parms["storagefile"] as string,
			ress ? Encoding.Unicode.GetString(CryptoUtils.DecodeBytesFromString(m_Parms["packagename"] as string)) : m_Parms["packagename"] as string,
			new Guid(m_Parms["packageid"] as string),
			(m_Parms["versionid"] is string) ? new Guid(m_Parms["versionid"] as string) : Guid.Empty,
			packagepassword);
	}

	private OM.IWrapperObject LoadPackage()
	{
		// Enum.Parse throws on an unknown name, which Main reports with the Software exit code. A
		// numeric string parses even when it matches no member and lands in the default branch.
		PackageDataSource source = (PackageDataSource)Enum.Parse(typeof(PackageDataSource), m_Parms["source"] as string);

		switch (source)
		{
			case PackageDataSource.Sql2000Local:
				return LoadSql2000Package(Sql2000PackageStorageLocation.SqlServer);
			case PackageDataSource.Sql2000Repository:
				return LoadSql2000Package(Sql2000PackageStorageLocation.MetaDataServicesRepository);
			case PackageDataSource.StorageFile:
				return LoadSql2000StructuredStorageFilePackage();
			default:
				ExitCode.Value = ExitCodes.NoInput;
				throw new FatalExecutionException(string.Format(s_Resources.GetString("ERR_INVALIDDATASOURCE"), source));
		}
	}


	/// <summary>
	/// FileMode.Create truncates any existing target file, and FileShare.Read lets other readers
	/// open it while the object is written.
	/// </summary>
	private static void SaveOutput(Parameters p, object output)
	{
		string file = p["targetfile"] as string;
		if (file == null)
		{
			ExitCode.Value = ExitCodes.NoInput;
			throw new FatalExecutionException(s_Resources.GetString("ERR_NOTARGETFILE"));
		}

		using (FileStream fs = new FileStream(file, System.IO.FileMode.Create, FileAccess.ReadWrite, FileShare.Read))
		{
			BinaryFormatter formatter = new BinaryFormatter();
			formatter.Serialize(fs, output);
			// fs automatically Closed and Disposed here by using
		}
	}

	private void ProcessCommandLine()
	{
		SaveOutput(m_Parms, LoadPackage());
	}

	/// <summary>
	/// The output file then holds a serialized Exception instead of a package, and the reader has
	/// to check which type it gets back.
	/// </summary>
	private static void SaveExceptionToFile(Parameters parms, Exception e)
	{
		SaveOutput(parms, e);
	}

	[STAThread]
	private static void Main (string[] args)
	{
		try
		{
			Assembly thisAssembly = Assembly.GetAssembly (typeof (PackageExportCommand));

			// Load the command-line definition, and parse it with this command line
			Parameters p = CommandLine.ParseCommandLine(thisAssembly.GetManifestResourceStream(
				"ZalriLio.DtsCompare.CommandLine.CommandLineDefinition.xml"), args, true, true);

			// If we're just printing the help or version, exit now.
			if (p == null) return;

			try
			{
				PackageExportCommand app = new PackageExportCommand(p);
				app.ProcessCommandLine();
			}
			catch (Exception e)
			{
				SaveExceptionToFile(p, e);
				// A bare throw keeps the original stack trace for the outer handlers that choose
				// the exit code.
				throw;
			}
		}
		catch (ExecutionEngineException)
		{
			throw;
		}
		catch (ExecutionException e)
		{
			// The exit code is not set here, so any value assigned before the throw, such as
			// NoInput, is kept.
			Logger.FatalError(e.Message, e);
		}
		catch (CommandLineException e)
		{
			Logger.FatalError(e.Message, e);
		}
		catch (PackageLoaderException e)
		{
			// Failures raised by the package loaders map to DependencyError.
			ExitCode.Value = ExitCodes.DependencyError;

			Logger.FatalError(e.Message, e);
		}
		catch (Exception e)
		{
			ExitCode.Value = ExitCodes.Software;

			Logger.FatalError(e.Message, e);
		}
		finally
		{
			// Runs even on the early return after printing help or version.
			CommandLine.Dispose();
		}
	}
}
