// A package built by SQL Packager. Run it to create the database on a SQL Server (or to upgrade the
// database it was built for) and to run the schema and data scripts it carries:
//
//     Package.exe [/server:<server>] [/database:<name>] [/username:<login> /password:<password>]
//
// Without /username it logs in with integrated security; the server is (local) unless given.
// The exit code is 0 when the scripts ran, 1 on a bad argument, 2 when the server can't be
// reached, 3 when the database can't be created or found, 4 when a script fails.
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Text;

namespace SqlPackage
{
	internal static class PackageValues
	{
		public const string PACKAGE_NAME = "$PACKAGE_NAME$";
		// "True": upgrade an existing database; otherwise create a new one.
		public const string PACKAGE_UPGRADE_DATABASE = "$PACKAGE_UPGRADE_DATABASE$";
		// The database to create or upgrade unless /database is given.
		public const string PACKAGE_DATABASE_NAME = "$PACKAGE_DATABASE_NAME$";
		// A new database: its size in MB, its data and log folders (empty: the server's defaults),
		// its collation (empty: the server's) and its recovery model (FULL, SIMPLE or BULK_LOGGED).
		public const string PACKAGE_NEW_DATABASE_SIZE = "$PACKAGE_NEW_DATABASE_SIZE$";
		public const string PACKAGE_NEW_DATABASE_LOCATION = "$PACKAGE_NEW_DATABASE_LOCATION$";
		public const string PACKAGE_NEW_LOG_LOCATION = "$PACKAGE_NEW_LOG_LOCATION$";
		public const string PACKAGE_NEW_COLLATION = "$PACKAGE_NEW_COLLATION$";
		public const string PACKAGE_NEW_RECOVERY_MODE = "$PACKAGE_NEW_RECOVERY_MODE$";
		public const string PACKAGE_NOTES = "$PACKAGE_NOTES$";
		// "True": the scripts are zlib streams.
		public const string PACKAGE_COMPRESSED = "$PACKAGE_COMPRESSED$";
	}

	internal static class Program
	{
		private static int Main(string[] args)
		{
			string server = "(local)";
			string database = PackageValues.PACKAGE_DATABASE_NAME;
			string user = null;
			string password = string.Empty;
			foreach (string arg in args)
			{
				int colon = arg.IndexOf(':');
				string name = (colon < 0 ? arg : arg.Substring(0, colon)).TrimStart('/', '-').ToLowerInvariant();
				string value = colon < 0 ? null : arg.Substring(colon + 1);
				if (name == "server" && value != null)
					server = value;
				else if (name == "database" && value != null)
					database = value;
				else if (name == "username" && value != null)
					user = value;
				else if (name == "password" && value != null)
					password = value;
				else
				{
					Console.Error.WriteLine("Usage: {0} [/server:<server>] [/database:<name>] [/username:<login> /password:<password>]", PackageValues.PACKAGE_NAME);
					return 1;
				}
			}
			if (database.Trim().Length == 0)
			{
				Console.Error.WriteLine("No database name: give /database:<name>.");
				return 1;
			}
			if (PackageValues.PACKAGE_NOTES.Length > 0)
				Console.WriteLine(PackageValues.PACKAGE_NOTES);

			SqlConnectionStringBuilder connectionString = new SqlConnectionStringBuilder();
			connectionString.DataSource = server;
			connectionString.InitialCatalog = "master";
			connectionString.ConnectTimeout = 15;
			if (user == null)
				connectionString.IntegratedSecurity = true;
			else
			{
				connectionString.UserID = user;
				connectionString.Password = password;
			}
			using (SqlConnection connection = new SqlConnection(connectionString.ConnectionString))
			{
				try
				{
					connection.Open();
				}
				catch (Exception e)
				{
					Console.Error.WriteLine("Cannot connect to the server {0}: {1}", server, e.Message);
					return 2;
				}
				bool upgrade = string.Equals(PackageValues.PACKAGE_UPGRADE_DATABASE, "True", StringComparison.OrdinalIgnoreCase);
				try
				{
					bool exists = DatabaseExists(connection, database);
					if (upgrade && !exists)
					{
						Console.Error.WriteLine("The database {0} to upgrade is not on the server {1}.", database, server);
						return 3;
					}
					if (!upgrade)
					{
						if (exists)
						{
							Console.Error.WriteLine("The database {0} is on the server {1} already.", database, server);
							return 3;
						}
						Console.WriteLine("Creating the database {0} on {1}...", database, server);
						CreateDatabase(connection, database);
					}
					connection.ChangeDatabase(database);
				}
				catch (SqlException e)
				{
					Console.Error.WriteLine("The database {0} could not be {1}: {2}", database, upgrade ? "opened" : "created", e.Message);
					return 3;
				}
				try
				{
					Console.WriteLine("Running the schema script...");
					RunScript(connection, ReadScript("Schema"));
					Console.WriteLine("Running the data script...");
					RunScript(connection, ReadScript("Data"));
				}
				catch (SqlException e)
				{
					Console.Error.WriteLine("The script failed: {0}", e.Message);
					return 4;
				}
			}
			Console.WriteLine("The database {0} is ready.", database);
			return 0;
		}

		/// <summary>
		/// Creates the database from the PACKAGE_NEW_* values; names and file names are put in
		/// the statement on the server, from parameters.
		/// </summary>
		private static void CreateDatabase(SqlConnection connection, string database)
		{
			int size;
			if (!int.TryParse(PackageValues.PACKAGE_NEW_DATABASE_SIZE, out size) || size < 1)
				size = 10;
			const string create = @"
DECLARE @dataFolder nvarchar(4000), @logFolder nvarchar(4000), @sql nvarchar(max);
IF @collation <> N'' AND NOT EXISTS (SELECT * FROM sys.fn_helpcollations() WHERE name = @collation)
BEGIN
	RAISERROR(N'The collation %s is not known to the server.', 16, 1, @collation);
	RETURN;
END
SELECT @dataFolder = COALESCE(NULLIF(@location, N''), CAST(SERVERPROPERTY('InstanceDefaultDataPath') AS nvarchar(4000)),
	LEFT(physical_name, LEN(physical_name) - CHARINDEX(N'\', REVERSE(physical_name)) + 1))
	FROM sys.master_files WHERE database_id = 1 AND file_id = 1;
SELECT @logFolder = COALESCE(NULLIF(@logLocation, N''), CAST(SERVERPROPERTY('InstanceDefaultLogPath') AS nvarchar(4000)),
	LEFT(physical_name, LEN(physical_name) - CHARINDEX(N'\', REVERSE(physical_name)) + 1))
	FROM sys.master_files WHERE database_id = 1 AND file_id = 2;
IF RIGHT(@dataFolder, 1) NOT IN (N'\', N'/') SET @dataFolder = @dataFolder + N'\';
IF RIGHT(@logFolder, 1) NOT IN (N'\', N'/') SET @logFolder = @logFolder + N'\';
SET @sql = N'CREATE DATABASE ' + QUOTENAME(@name)
	+ N' ON PRIMARY (NAME = N''' + REPLACE(@name, N'''', N'''''') + N''', FILENAME = N''' + REPLACE(@dataFolder + @name + N'.mdf', N'''', N'''''')
	+ N''', SIZE = ' + CAST(@size AS nvarchar(10)) + N'MB)'
	+ N' LOG ON (NAME = N''' + REPLACE(@name + N'_log', N'''', N'''''') + N''', FILENAME = N''' + REPLACE(@logFolder + @name + N'_log.ldf', N'''', N'''''') + N''')';
IF @collation <> N'' SET @sql = @sql + N' COLLATE ' + @collation;
EXEC (@sql);
SET @sql = N'ALTER DATABASE ' + QUOTENAME(@name) + N' SET RECOVERY '
	+ CASE UPPER(@recovery) WHEN N'SIMPLE' THEN N'SIMPLE' WHEN N'BULK_LOGGED' THEN N'BULK_LOGGED' ELSE N'FULL' END;
EXEC (@sql);";
			using (SqlCommand command = new SqlCommand(create, connection))
			{
				command.Parameters.Add("@name", SqlDbType.NVarChar, 128).Value = database;
				command.Parameters.Add("@size", SqlDbType.Int).Value = size;
				command.Parameters.Add("@location", SqlDbType.NVarChar, 4000).Value = PackageValues.PACKAGE_NEW_DATABASE_LOCATION;
				command.Parameters.Add("@logLocation", SqlDbType.NVarChar, 4000).Value = PackageValues.PACKAGE_NEW_LOG_LOCATION;
				command.Parameters.Add("@collation", SqlDbType.NVarChar, 128).Value = PackageValues.PACKAGE_NEW_COLLATION;
				command.Parameters.Add("@recovery", SqlDbType.NVarChar, 20).Value = PackageValues.PACKAGE_NEW_RECOVERY_MODE;
				command.ExecuteNonQuery();
			}
		}

		private static bool DatabaseExists(SqlConnection connection, string database)
		{
			using (SqlCommand command = new SqlCommand("SELECT CASE WHEN DB_ID(@name) IS NULL THEN 0 ELSE 1 END", connection))
			{
				command.Parameters.Add("@name", SqlDbType.NVarChar, 128).Value = database;
				return Convert.ToInt32(command.ExecuteScalar()) == 1;
			}
		}

		/// <summary>
		/// Runs the script batch by batch; a line holding only GO ends a batch.
		/// </summary>
		private static void RunScript(SqlConnection connection, string script)
		{
			StringBuilder batch = new StringBuilder();
			using (StringReader reader = new StringReader(script + "\nGO"))
			{
				string line;
				while ((line = reader.ReadLine()) != null)
				{
					if (!string.Equals(line.Trim(), "GO", StringComparison.OrdinalIgnoreCase))
					{
						batch.AppendLine(line);
						continue;
					}
					if (batch.ToString().Trim().Length > 0)
					{
						using (SqlCommand command = new SqlCommand(batch.ToString(), connection))
						{
							command.CommandTimeout = 0;
							command.ExecuteNonQuery();
						}
					}
					batch.Length = 0;
				}
			}
		}

		/// <summary>
		/// The script carried as the resource Schema.sql or Data.sql (.sql.zlib when compressed:
		/// two header bytes, deflate data, a checksum).
		/// </summary>
		private static string ReadScript(string name)
		{
			bool compressed = string.Equals(PackageValues.PACKAGE_COMPRESSED, "True", StringComparison.OrdinalIgnoreCase);
			Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(name + (compressed ? ".sql.zlib" : ".sql"));
			if (compressed)
			{
				stream.ReadByte();
				stream.ReadByte();
				stream = new DeflateStream(stream, CompressionMode.Decompress);
			}
			using (StreamReader reader = new StreamReader(stream, Encoding.UTF8))
			{
				return reader.ReadToEnd();
			}
		}
	}
}
