using System;
using System.Collections.Generic;
using System.Data.Common;
using ZalriLio.SQL.Shared;

namespace ZalriLio.SQLCompare.Engine
{
	/// <summary>
	/// The schema of one database, read from a live server (Register) or from a snapshot file
	/// (LoadFromDisk). Register and CompareWith report their progress through Status and stop with
	/// OperationCancelledException after CancelOperation.
	/// </summary>
	public class Database : IDisposable, ICancellable
	{
		private List<SchemaObject> objects = new List<SchemaObject>();
		private ConnectionProperties connectionProperties;
		private DateTime dateScripted;
		private Options options = Options.Default;
		private volatile bool cancelled;

		public Database()
		{
		}

		public StatusEventHandler Status { get; set; }

		public void CancelOperation()
		{
			cancelled = true;
		}

		/// <summary>
		/// Where the schema was read from (of a snapshot: the server and database it was made of).
		/// </summary>
		public ConnectionProperties ConnectionProperties
		{
			get { return connectionProperties; }
		}

		/// <summary>
		/// When the schema was read from the server.
		/// </summary>
		public DateTime DateScripted
		{
			get { return dateScripted; }
		}

		public View[] Views
		{
			get { return objects.FindAll(o => o is View).ConvertAll(o => (View)o).ToArray(); }
		}

		internal List<SchemaObject> Objects
		{
			get { return objects; }
		}

		/// <summary>
		/// The options the schema was registered with; DatabaseComparer compares by them.
		/// </summary>
		internal Options Options
		{
			get { return options; }
		}

		/// <summary>
		/// The options a settings list offers (all but Default and DontPrompt).
		/// </summary>
		public static Options[] GetAvailableOptions()
		{
			List<Options> available = new List<Options>();
			foreach (Options option in Enum.GetValues(typeof(Options)))
			{
				if (option != Options.Default && option != Options.DontPrompt)
				{
					available.Add(option);
				}
			}
			return available.ToArray();
		}

		/// <summary>
		/// Reads the schema of a live database through ZalriLio.SQL.Shared's connection.
		/// </summary>
		public void Register(ConnectionProperties connectionProperties, Options options)
		{
			cancelled = false;
			objects.Clear();
			this.connectionProperties = connectionProperties;
			this.options = options;
			Report("Connecting to " + connectionProperties.ServerName + "." + connectionProperties.DatabaseName, 0);
			List<SchemaObject> read = new List<SchemaObject>();
			using (DbConnection connection = SqlConnections.OpenConnection(connectionProperties.ServerName, connectionProperties.DatabaseName,
				connectionProperties.IntegratedSecurity, connectionProperties.UserName, connectionProperties.Password))
			{
				new SchemaReader(this, connection, read).Read();
			}
			objects.AddRange(read);
			dateScripted = DateTime.Now;
			Report("Registered " + connectionProperties.DatabaseName, 100);
		}

		/// <summary>
		/// Saves the schema as a snapshot file.
		/// </summary>
		public void SaveToDisk(string fileName)
		{
			Snapshot.Save(this, fileName);
		}

		/// <summary>
		/// Loads the schema from a snapshot file made by SaveToDisk.
		/// </summary>
		public void LoadFromDisk(string fileName)
		{
			objects.Clear();
			Snapshot.Load(fileName, objects, out connectionProperties, out dateScripted, out options);
		}

		/// <summary>
		/// Compares this database (1) with another (2).
		/// </summary>
		public Differences CompareWith(Database database, Options options)
		{
			cancelled = false;
			DatabaseComparer comparer = new DatabaseComparer(this, database, options);
			comparer.Compare();
			return comparer.GetDifferences();
		}

		internal void Report(string message, int percentage)
		{
			StatusEventHandler status = Status;
			if (status != null)
			{
				status(this, new StatusEventArgs(message, percentage));
			}
		}

		internal void CheckCancelled()
		{
			if (cancelled)
			{
				throw new OperationCancelledException();
			}
		}

		public void Dispose()
		{
			objects.Clear();
		}
	}
}
