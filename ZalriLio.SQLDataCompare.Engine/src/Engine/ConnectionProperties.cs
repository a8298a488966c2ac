using System.Data.Common;
using ZalriLio.SQL.Shared;

namespace ZalriLio.SQLDataCompare.Engine
{
	/// <summary>
	/// Where a database of a comparison is.
	/// </summary>
	public interface IConnectionProperties
	{
		string ServerName { get; }
		string DatabaseName { get; }
		bool IntegratedSecurity { get; }
		string UserName { get; }
		string Password { get; }
	}

	/// <summary>
	/// A database on a server, with the login that reads it (integrated security ignores the user
	/// name and password).
	/// </summary>
	public class SqlConnectionProperties : IConnectionProperties
	{
		private readonly string serverName;
		private readonly string databaseName;
		private readonly bool integratedSecurity;
		private readonly string userName;
		private readonly string password;

		public SqlConnectionProperties(string serverName, string databaseName, string userName, string password)
		{
			this.serverName = serverName;
			this.databaseName = databaseName;
			this.userName = userName;
			this.password = password;
		}

		public SqlConnectionProperties(string serverName, string databaseName) : this(serverName, databaseName, null, null)
		{
			integratedSecurity = true;
		}

		public string ServerName
		{
			get { return serverName; }
		}

		public string DatabaseName
		{
			get { return databaseName; }
		}

		public bool IntegratedSecurity
		{
			get { return integratedSecurity; }
		}

		public string UserName
		{
			get { return userName; }
		}

		public string Password
		{
			get { return password; }
		}

		internal static DbConnection Open(IConnectionProperties properties)
		{
			return SqlConnections.OpenConnection(properties.ServerName, properties.DatabaseName, properties.IntegratedSecurity, properties.UserName, properties.Password);
		}
	}
}
