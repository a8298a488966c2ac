using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;
using System.Text;
using ZalriLio.SQL.Shared;

namespace ZalriLio.SQLDataCompare.Engine
{
	/// <summary>
	/// Compares the rows of tables that two databases both have, row by row, matched by the
	/// comparison key of each table (its primary key unless a setting names other columns). A table
	/// database 2 lacks (or every table, when there is no database 2) is compared with no rows, so
	/// all its rows are only in 1. Only the columns both tables have are compared, except timestamp
	/// columns and columns of a type the engine does not know. Everything is read through INFORMATION_SCHEMA and plain SELECTs,
	/// which SQL Server and its PostgreSQL stand-in both answer. Rows are held in memory.
	/// </summary>
	public class ComparisonSession : ICancellable
	{
		private const int CancelCheckRows = 256;

		private readonly IConnectionProperties connection1;
		private readonly IConnectionProperties connection2;
		private readonly List<TableComparisonSetting> settings = new List<TableComparisonSetting>();
		private readonly List<string> messages = new List<string>();
		private TableDifferences differences = new TableDifferences();
		private StatusEventHandler status;
		private volatile bool cancelled;
		internal Predicate<string> TableFilter;

		public ComparisonSession(IConnectionProperties connection1, IConnectionProperties connection2)
		{
			this.connection1 = connection1;
			this.connection2 = connection2;
		}

		/// <summary>
		/// The tables to compare; when empty, every table both databases have (every table of
		/// database 1 the TableFilter takes, when one is set), by its primary key.
		/// </summary>
		public List<TableComparisonSetting> TableComparisonSettings
		{
			get { return settings; }
		}

		/// <summary>
		/// The tables compared by the last Compare.
		/// </summary>
		public TableDifferences TableDifferences
		{
			get { return differences; }
		}

		/// <summary>
		/// Why a table was not compared (no comparison key, not in database 1), one line each.
		/// </summary>
		public IList<string> Messages
		{
			get { return messages.AsReadOnly(); }
		}

		public StatusEventHandler Status
		{
			get { return status; }
			set { status = value; }
		}

		public void CancelOperation()
		{
			cancelled = true;
		}

		/// <summary>
		/// Reads both databases and fills TableDifferences and Messages. A cancel stops it with
		/// OperationCancelledException and leaves the earlier results.
		/// </summary>
		public void Compare()
		{
			cancelled = false;
			TableDifferences result = new TableDifferences();
			List<string> notCompared = new List<string>();
			DbCommandBuilder builder = SqlConnections.Factory.CreateCommandBuilder();
			using (DbConnection db1 = SqlConnectionProperties.Open(connection1))
			using (DbConnection db2 = connection2 == null ? null : SqlConnectionProperties.Open(connection2))
			{
				Dictionary<string, TableInfo> tables1 = ReadTables(db1);
				Dictionary<string, TableInfo> tables2 = db2 == null ? new Dictionary<string, TableInfo>() : ReadTables(db2);
				List<TableComparisonSetting> chosen = new List<TableComparisonSetting>(settings);
				if (chosen.Count == 0)
				{
					foreach (TableInfo table in tables1.Values)
					{
						if (TableFilter == null ? tables2.ContainsKey(table.FullName) : TableFilter(table.FullName))
						{
							chosen.Add(new TableComparisonSetting(table.FullName));
						}
					}
				}
				for (int i = 0; i < chosen.Count; i++)
				{
					CheckCancelled();
					TableInfo table1 = Find(tables1, chosen[i].Name);
					TableInfo table2 = Find(tables2, chosen[i].Name);
					if (table1 == null)
					{
						notCompared.Add(string.Format("Table {0} is not in database 1; it was not compared.", chosen[i].Name));
						continue;
					}
					OnStatus(string.Format("Comparing {0}", table1.QuotedName), i * 100 / chosen.Count);
					TableDifference difference = CompareTable(db1, table2 == null ? null : db2, builder, table1, table2 ?? table1, chosen[i], notCompared);
					if (difference != null)
					{
						result.Add(difference);
					}
				}
			}
			OnStatus("Comparison finished", 100);
			differences = result;
			messages.Clear();
			messages.AddRange(notCompared);
		}

		private TableDifference CompareTable(DbConnection db1, DbConnection db2, DbCommandBuilder builder, TableInfo table1, TableInfo table2, TableComparisonSetting setting, List<string> notCompared)
		{
			string[] key = setting.Key ?? table1.PrimaryKey.ToArray();
			List<SqlField> fields = new List<SqlField>();
			foreach (KeyValuePair<string, SqlType> column in table1.Columns)
			{
				SqlType type2;
				if (column.Value == SqlType.Timestamp || column.Value == SqlType.Unknown || !table2.TryGetType(column.Key, out type2) || type2 == SqlType.Timestamp || type2 == SqlType.Unknown)
				{
					continue;
				}
				bool isKey = Array.FindIndex(key, delegate(string k) { return string.Equals(k, column.Key, StringComparison.OrdinalIgnoreCase); }) >= 0;
				fields.Add(new SqlField(column.Key, column.Value, type2, isKey));
			}
			int keyCount = fields.FindAll(delegate(SqlField f) { return f.IsKey; }).Count;
			if (key.Length == 0 || keyCount != key.Length)
			{
				notCompared.Add(string.Format("Table {0} has no primary key or comparison key that both databases have; it was not compared.", table1.QuotedName));
				return null;
			}
			if (setting.Tag == null)
			{
				setting.Tag = string.Join(", ", key);
			}

			List<ResultField> plain = new List<ResultField>();
			List<ResultField> paired = new List<ResultField>();
			foreach (SqlField field in fields)
			{
				plain.Add(new ResultField(field));
				field.OrdinalInResults1Value = paired.Count;
				paired.Add(new ResultField(field));
				if (!field.IsKey)
				{
					paired.Add(new ResultField(field));
				}
				field.OrdinalInResults2Value = paired.Count - 1;
			}

			bool identity1, identity2 = false;
			Dictionary<string, object[]> rows2 = new Dictionary<string, object[]>();
			if (db2 != null)
			{
				using (DbDataReader reader = Select(db2, builder, table2, fields, out identity2))
				{
					while (Read(reader, rows2.Count))
					{
						object[] values = GetValues(reader);
						rows2[KeyText(values, fields)] = values;
					}
				}
			}

			TableDifference difference = new TableDifference(table1.QuotedName, setting, fields.ToArray());
			difference.Identity2 = identity2;
			difference.Identical = new ResultsStore(plain);
			difference.Different = new ResultsStore(paired);
			difference.In1 = new ResultsStore(plain);
			difference.In2 = new ResultsStore(plain);
			using (DbDataReader reader = Select(db1, builder, table1, fields, out identity1))
			{
				int count = 0;
				while (Read(reader, count++))
				{
					object[] values1 = GetValues(reader);
					string keyText = KeyText(values1, fields);
					object[] values2;
					if (!rows2.TryGetValue(keyText, out values2))
					{
						difference.In1.Add(values1);
						continue;
					}
					rows2.Remove(keyText);
					object[] both = new object[paired.Count];
					bool same = true;
					for (int i = 0; i < fields.Count; i++)
					{
						both[fields[i].OrdinalInResults1] = values1[i];
						both[fields[i].OrdinalInResults2] = values2[i];
						same &= ResultsStore.IdenticalValues(values1[i], values2[i], fields[i]);
					}
					(same ? difference.Identical : difference.Different).Add(same ? values1 : both);
				}
			}
			foreach (object[] values2 in rows2.Values)
			{
				difference.In2.Add(values2);
			}
			difference.Identity1 = identity1;
			return difference;
		}

		private DbDataReader Select(DbConnection connection, DbCommandBuilder builder, TableInfo table, List<SqlField> fields, out bool identity)
		{
			StringBuilder sql = new StringBuilder("SELECT ");
			for (int i = 0; i < fields.Count; i++)
			{
				sql.Append(i == 0 ? "" : ", ").Append(builder.QuoteIdentifier(table.ColumnName(fields[i].Name)));
			}
			sql.Append(" FROM ").Append(builder.QuoteIdentifier(table.Schema)).Append('.').Append(builder.QuoteIdentifier(table.Name));
			DbCommand command = connection.CreateCommand();
			command.CommandText = sql.ToString();
			// Npgsql says which column is an identity only with KeyInfo.
			DbDataReader reader = command.ExecuteReader(CommandBehavior.KeyInfo);
			identity = false;
			foreach (DataRow column in reader.GetSchemaTable().Rows)
			{
				identity |= column["IsAutoIncrement"] is bool && (bool)column["IsAutoIncrement"];
			}
			return reader;
		}

		private bool Read(DbDataReader reader, int count)
		{
			if (count % CancelCheckRows == 0)
			{
				CheckCancelled();
			}
			return reader.Read();
		}

		private static object[] GetValues(DbDataReader reader)
		{
			object[] values = new object[reader.FieldCount];
			reader.GetValues(values);
			for (int i = 0; i < values.Length; i++)
			{
				if (values[i] is DBNull)
				{
					values[i] = null;
				}
				else if (values[i] is byte[])
				{
					values[i] = new Blob((byte[])values[i]);
				}
			}
			return values;
		}

		/// <summary>
		/// The key values of a row as one text: numbers by value whatever their type, binary values
		/// in hexadecimal, text as it is.
		/// </summary>
		private static string KeyText(object[] values, List<SqlField> fields)
		{
			StringBuilder text = new StringBuilder();
			for (int i = 0; i < fields.Count; i++)
			{
				if (!fields[i].IsKey)
				{
					continue;
				}
				object value = values[i];
				if (value == null)
				{
					text.Append('\0');
				}
				else if (value is DateTime)
				{
					text.Append(((DateTime)value).Ticks);
				}
				else if (ResultsStore.IsNumber(value) && !(value is double || value is float))
				{
					text.Append(Convert.ToDecimal(value).ToString("G29", CultureInfo.InvariantCulture));
				}
				else
				{
					text.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
				}
				text.Append('\u0001');
			}
			return text.ToString();
		}

		private void CheckCancelled()
		{
			if (cancelled)
			{
				throw new OperationCancelledException();
			}
		}

		private void OnStatus(string message, int percentage)
		{
			StatusEventHandler handler = status;
			if (handler != null)
			{
				handler(this, new StatusEventArgs(message, percentage));
			}
		}

		private static TableInfo Find(Dictionary<string, TableInfo> tables, string name)
		{
			TableInfo table;
			if (tables.TryGetValue(name.Replace("[", "").Replace("]", ""), out table))
			{
				return table;
			}
			foreach (TableInfo candidate in tables.Values)
			{
				if (string.Equals(candidate.Name, name, StringComparison.OrdinalIgnoreCase))
				{
					return candidate;
				}
			}
			return null;
		}

		/// <summary>
		/// The base tables of a database with their columns and primary keys, by "schema.table"
		/// (any case); the catalogue schemas are left out.
		/// </summary>
		private static Dictionary<string, TableInfo> ReadTables(DbConnection connection)
		{
			Dictionary<string, TableInfo> tables = new Dictionary<string, TableInfo>(StringComparer.OrdinalIgnoreCase);
			Query(connection, "SELECT TABLE_SCHEMA, TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE' ORDER BY TABLE_SCHEMA, TABLE_NAME", delegate(string schema, string table, IDataRecord record)
			{
				if (!schema.Equals("information_schema", StringComparison.OrdinalIgnoreCase) && !schema.Equals("pg_catalog", StringComparison.OrdinalIgnoreCase))
				{
					TableInfo info = new TableInfo(schema, table);
					tables[info.FullName] = info;
				}
			});
			Query(connection, "SELECT TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, DATA_TYPE FROM INFORMATION_SCHEMA.COLUMNS ORDER BY TABLE_SCHEMA, TABLE_NAME, ORDINAL_POSITION", delegate(string schema, string table, IDataRecord record)
			{
				TableInfo info;
				if (tables.TryGetValue(schema + "." + table, out info))
				{
					info.Columns.Add(new KeyValuePair<string, SqlType>(record.GetString(2), SqlField.ParseType(record.GetString(3))));
				}
			});
			Query(connection, "SELECT k.TABLE_SCHEMA, k.TABLE_NAME, k.COLUMN_NAME FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS c JOIN INFORMATION_SCHEMA.KEY_COLUMN_USAGE k ON k.CONSTRAINT_SCHEMA = c.CONSTRAINT_SCHEMA AND k.CONSTRAINT_NAME = c.CONSTRAINT_NAME AND k.TABLE_NAME = c.TABLE_NAME WHERE c.CONSTRAINT_TYPE = 'PRIMARY KEY' ORDER BY k.TABLE_SCHEMA, k.TABLE_NAME, k.ORDINAL_POSITION", delegate(string schema, string table, IDataRecord record)
			{
				TableInfo info;
				if (tables.TryGetValue(schema + "." + table, out info))
				{
					info.PrimaryKey.Add(record.GetString(2));
				}
			});
			return tables;
		}

		private delegate void RecordHandler(string schema, string table, IDataRecord record);

		private static void Query(DbConnection connection, string sql, RecordHandler handler)
		{
			using (DbCommand command = connection.CreateCommand())
			{
				command.CommandText = sql;
				using (DbDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						handler(reader.GetString(0), reader.GetString(1), reader);
					}
				}
			}
		}

		private class TableInfo
		{
			public readonly string Schema;
			public readonly string Name;
			public readonly List<KeyValuePair<string, SqlType>> Columns = new List<KeyValuePair<string, SqlType>>();
			public readonly List<string> PrimaryKey = new List<string>();

			public TableInfo(string schema, string name)
			{
				Schema = schema;
				Name = name;
			}

			public string FullName
			{
				get { return Schema + "." + Name; }
			}

			public string QuotedName
			{
				get { return "[" + Schema.Replace("]", "]]") + "].[" + Name.Replace("]", "]]") + "]"; }
			}

			/// <summary>
			/// The column's name as this table writes it.
			/// </summary>
			public string ColumnName(string name)
			{
				return Columns.Find(delegate(KeyValuePair<string, SqlType> c) { return string.Equals(c.Key, name, StringComparison.OrdinalIgnoreCase); }).Key;
			}

			public bool TryGetType(string name, out SqlType type)
			{
				string found = ColumnName(name);
				type = found == null ? SqlType.Unknown : Columns.Find(delegate(KeyValuePair<string, SqlType> c) { return c.Key == found; }).Value;
				return found != null;
			}
		}
	}
}
