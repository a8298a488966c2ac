using System;
using System.Configuration;
using System.Data.Common;
using System.Net.Sockets;

namespace ZalriLio.SQL.Shared
{
	/// <summary>
	/// The one place where connections to a database server are made. The ADO.NET provider is found
	/// through DbProviderFactories by the invariant name in the setting "ZalriLio.SQL.Provider"
	/// (environment variable ZALRILIO_SQL_PROVIDER, else the program's appSettings, else
	/// System.Data.SqlClient). The setting "ZalriLio.SQL.ConnectionOptions"
	/// (ZALRILIO_SQL_CONNECTION_OPTIONS) holds connection string parts every connection starts from,
	/// such as a port. A provider that machine.config does not list is registered in the program's
	/// config file (system.data/DbProviderFactories), as stubs/postgres/App.config does for Npgsql.
	/// Under another provider than SqlClient, the server names "(local)" and "." mean localhost, and
	/// integrated security logs in as this machine's user with no password (stubs/postgres/pg trusts it).
	/// </summary>
	public sealed class SqlConnections
	{
		public const string ProviderSetting = "ZalriLio.SQL.Provider";
		public const string OptionsSetting = "ZalriLio.SQL.ConnectionOptions";
		public const string DefaultProvider = "System.Data.SqlClient";

		private SqlConnections()
		{
		}

		/// <summary>
		/// The invariant name of the provider in use.
		/// </summary>
		public static string ProviderName
		{
			get { return GetSetting(ProviderSetting, "ZALRILIO_SQL_PROVIDER") ?? DefaultProvider; }
		}

		public static DbProviderFactory Factory
		{
			get { return DbProviderFactories.GetFactory(ProviderName); }
		}

		/// <summary>
		/// The connection string for a server; <paramref name="database"/> null keeps the login's
		/// default database, and integrated security ignores the user name and password.
		/// </summary>
		public static string BuildConnectionString(string server, string database, bool integratedSecurity, string userName, string password)
		{
			DbConnectionStringBuilder builder = Factory.CreateConnectionStringBuilder();
			builder.ConnectionString = GetSetting(OptionsSetting, "ZALRILIO_SQL_CONNECTION_OPTIONS") ?? string.Empty;
			bool sqlClient = ProviderName == DefaultProvider;
			builder["Server"] = !sqlClient && (server == "." || string.Equals(server, "(local)", StringComparison.OrdinalIgnoreCase)) ? "localhost" : server;
			if (database != null)
			{
				builder["Database"] = database;
			}
			if (integratedSecurity && sqlClient)
			{
				builder["Integrated Security"] = true;
			}
			else if (integratedSecurity)
			{
				builder["User ID"] = Environment.UserName;
			}
			else
			{
				builder["User ID"] = userName;
				builder["Password"] = password;
			}
			return builder.ConnectionString;
		}

		/// <summary>
		/// Opens a connection; a refused login throws the provider's exception, and a server that is not
		/// reached a DbException, as SqlClient's SqlException, also where the provider reports a SocketException.
		/// </summary>
		public static DbConnection OpenConnection(string server, string database, bool integratedSecurity, string userName, string password)
		{
			DbConnection connection = Factory.CreateConnection();
			try
			{
				connection.ConnectionString = BuildConnectionString(server, database, integratedSecurity, userName, password);
				connection.Open();
			}
			catch (SocketException e)
			{
				connection.Dispose();
				throw new ServerNotReachedException(e.Message, e);
			}
			catch
			{
				connection.Dispose();
				throw;
			}
			return connection;
		}

		private static string GetSetting(string name, string environmentName)
		{
			string value = Environment.GetEnvironmentVariable(environmentName);
			if (string.IsNullOrEmpty(value))
			{
				value = ConfigurationManager.AppSettings[name];
			}
			return string.IsNullOrEmpty(value) ? null : value;
		}

		private sealed class ServerNotReachedException : DbException
		{
			public ServerNotReachedException(string message, Exception innerException) : base(message, innerException)
			{
			}
		}
	}
}
