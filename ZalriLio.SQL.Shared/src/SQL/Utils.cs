using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace ZalriLio.SQL.Shared
{
	/// <summary>
	/// Lists the servers on the network and the databases of a server, remembering the answers
	/// until a refresh is asked for.
	/// </summary>
	public sealed class Utils
	{
		private static readonly object cacheLock = new object();
		private static string[] servers;
		private static readonly Dictionary<string, string[]> databases = new Dictionary<string, string[]>();

		private Utils()
		{
		}

		/// <summary>
		/// The servers the provider can find on the network, sorted; none when it cannot look.
		/// </summary>
		public static string[] GetAvailableServers(bool forceRefresh)
		{
			lock (cacheLock)
			{
				if (servers == null || forceRefresh)
				{
					servers = FindServers();
				}
				return (string[])servers.Clone();
			}
		}

		/// <summary>
		/// The databases of a server, sorted. A refused login throws the provider's exception.
		/// </summary>
		public static string[] GetDatabases(string server, bool integratedSecurity, string userName, string password, bool forceRefresh)
		{
			string key = string.Join("\n", new string[] { server, integratedSecurity.ToString(), userName, password });
			string[] names;
			lock (cacheLock)
			{
				if (!forceRefresh && databases.TryGetValue(key, out names))
				{
					return (string[])names.Clone();
				}
			}
			List<string> list = new List<string>();
			using (DbConnection connection = SqlConnections.OpenConnection(server, null, integratedSecurity, userName, password))
			{
				foreach (DataRow row in connection.GetSchema("Databases").Rows)
				{
					list.Add((string)row["database_name"]);
				}
			}
			list.Sort(StringComparer.OrdinalIgnoreCase);
			names = list.ToArray();
			lock (cacheLock)
			{
				databases[key] = names;
			}
			return (string[])names.Clone();
		}

		private static string[] FindServers()
		{
			DbProviderFactory factory = SqlConnections.Factory;
			List<string> list = new List<string>();
			if (factory.CanCreateDataSourceEnumerator)
			{
				DataTable sources;
				try
				{
					sources = factory.CreateDataSourceEnumerator().GetDataSources();
				}
				catch (NotImplementedException)
				{
					// Mono's SqlClient cannot browse the network.
					return new string[0];
				}
				foreach (DataRow row in sources.Rows)
				{
					string name = row["ServerName"] as string;
					string instance = row["InstanceName"] as string;
					list.Add(string.IsNullOrEmpty(instance) ? name : name + "\\" + instance);
				}
			}
			list.Sort(StringComparer.OrdinalIgnoreCase);
			return list.ToArray();
		}
	}
}
