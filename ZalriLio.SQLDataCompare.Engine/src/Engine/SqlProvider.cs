using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using ZalriLio.SQL.Shared;

namespace ZalriLio.SQLDataCompare.Engine
{
	/// <summary>
	/// Writes the T-SQL that makes one database's rows like the other's for the selected tables of a
	/// session: DELETE, UPDATE and INSERT statements with the values written in as literals.
	/// </summary>
	public delegate bool SynchronizationFilter(TableDifference table, SynchronizationRecord record);

	public class SqlProvider : ICancellable
	{
		private const int StatementsPerBlock = 500;
		private const int CancelCheckRows = 256;

		private SqlOptions options = SqlOptions.DisableKeys | SqlOptions.DisableTriggers | SqlOptions.UseTransactions;
		private StatusEventHandler status;
		private volatile bool cancelled;
		private SynchronizationFilter recordFilter;

		public SqlOptions Options
		{
			get { return options; }
			set { options = value; }
		}

		public StatusEventHandler Status
		{
			get { return status; }
			set { status = value; }
		}

		/// <summary>
		/// Which rows the script takes (null: every row), asked with the row's table, store and
		/// bookmark.
		/// </summary>
		public SynchronizationFilter RecordFilter
		{
			get { return recordFilter; }
			set { recordFilter = value; }
		}

		public void CancelOperation()
		{
			cancelled = true;
		}

		/// <summary>
		/// The options a user may switch on or off.
		/// </summary>
		public static SqlOptions[] GetAvailableOptions()
		{
			return new SqlOptions[] { SqlOptions.DisableKeys, SqlOptions.DisableTriggers, SqlOptions.UseTransactions };
		}

		/// <summary>
		/// The script for the selected tables: with toSecond it runs on database 2 and makes its rows
		/// like database 1's (rows only in 2 deleted, different rows updated, rows only in 1
		/// inserted); without, the other way round. No differences give an empty block. A cancel
		/// stops it with OperationCancelledException.
		/// </summary>
		public ExecutionBlock GetMigrationSQL(ComparisonSession session, bool toSecond)
		{
			cancelled = false;
			ExecutionBlock block = new ExecutionBlock();
			TableDifferences differences = session.TableDifferences;
			bool any = false;
			for (int t = 0; t < differences.Count; t++)
			{
				TableDifference difference = differences[t];
				if (!difference.Selected || difference.DifferentCount + difference.In1Count + difference.In2Count == 0)
				{
					continue;
				}
				CheckCancelled(0);
				OnStatus(string.Format("Scripting {0}", difference.Name), t * 100 / differences.Count);
				if (!any)
				{
					any = true;
					block.AddBlock("SET NUMERIC_ROUNDABORT OFF\r\nSET ANSI_PADDING, ANSI_WARNINGS, CONCAT_NULL_YIELDS_NULL, ARITHABORT, QUOTED_IDENTIFIER, ANSI_NULLS ON");
					if ((options & SqlOptions.UseTransactions) != 0)
					{
						block.AddBlock("SET XACT_ABORT ON\r\nBEGIN TRANSACTION");
					}
				}
				ScriptTable(block, difference, toSecond);
			}
			if (any && (options & SqlOptions.UseTransactions) != 0)
			{
				block.AddBlock("COMMIT TRANSACTION");
			}
			OnStatus("Script finished", 100);
			return block;
		}

		private void ScriptTable(ExecutionBlock block, TableDifference difference, bool toSecond)
		{
			string table = difference.Name;
			ResultsStore deleted = toSecond ? difference.In2Records : difference.In1Records;
			ResultsStore inserted = toSecond ? difference.In1Records : difference.In2Records;
			bool identity = toSecond ? difference.Identity2 : difference.Identity1;
			SqlField[] fields = difference.Fields;
			List<string> statements = new List<string>();
			if ((options & SqlOptions.DisableKeys) != 0)
			{
				statements.Add("ALTER TABLE " + table + " NOCHECK CONSTRAINT ALL");
			}
			if ((options & SqlOptions.DisableTriggers) != 0)
			{
				statements.Add("ALTER TABLE " + table + " DISABLE TRIGGER ALL");
			}
			for (int r = 0; r < deleted.RowCount; r++)
			{
				CheckCancelled(r);
				if (!Takes(difference, toSecond ? ResultsStoreType.In2Records : ResultsStoreType.In1Records, r))
				{
					continue;
				}
				object[] values = deleted.GetRowByBookmark(r).Values;
				statements.Add("DELETE FROM " + table + " WHERE " + Where(fields, values, false, toSecond));
			}
			for (int r = 0; r < difference.DifferentRecords.RowCount; r++)
			{
				CheckCancelled(r);
				if (!Takes(difference, ResultsStoreType.DifferentRecords, r))
				{
					continue;
				}
				object[] values = difference.DifferentRecords.GetRowByBookmark(r).Values;
				StringBuilder set = new StringBuilder();
				foreach (SqlField field in fields)
				{
					object source = values[toSecond ? field.OrdinalInResults1 : field.OrdinalInResults2];
					object target = values[toSecond ? field.OrdinalInResults2 : field.OrdinalInResults1];
					if (!field.IsKey && !ResultsStore.IdenticalValues(source, target, field))
					{
						set.Append(set.Length == 0 ? "" : ", ").Append(QuoteName(field.Name)).Append(" = ").Append(Literal(source, TargetType(field, toSecond)));
					}
				}
				statements.Add("UPDATE " + table + " SET " + set + " WHERE " + Where(fields, values, true, toSecond));
			}
			if (inserted.RowCount > 0)
			{
				StringBuilder columns = new StringBuilder();
				foreach (SqlField field in fields)
				{
					columns.Append(columns.Length == 0 ? "" : ", ").Append(QuoteName(field.Name));
				}
				if (identity)
				{
					statements.Add("SET IDENTITY_INSERT " + table + " ON");
				}
				for (int r = 0; r < inserted.RowCount; r++)
				{
					CheckCancelled(r);
					if (!Takes(difference, toSecond ? ResultsStoreType.In1Records : ResultsStoreType.In2Records, r))
					{
						continue;
					}
					object[] values = inserted.GetRowByBookmark(r).Values;
					StringBuilder list = new StringBuilder();
					for (int i = 0; i < fields.Length; i++)
					{
						list.Append(i == 0 ? "" : ", ").Append(Literal(values[i], TargetType(fields[i], toSecond)));
					}
					statements.Add("INSERT INTO " + table + " (" + columns + ") VALUES (" + list + ")");
				}
				if (identity)
				{
					statements.Add("SET IDENTITY_INSERT " + table + " OFF");
				}
			}
			if ((options & SqlOptions.DisableTriggers) != 0)
			{
				statements.Add("ALTER TABLE " + table + " ENABLE TRIGGER ALL");
			}
			if ((options & SqlOptions.DisableKeys) != 0)
			{
				statements.Add("ALTER TABLE " + table + " CHECK CONSTRAINT ALL");
			}
			for (int i = 0; i < statements.Count; i += StatementsPerBlock)
			{
				block.AddBlock(string.Join("\r\n", statements.GetRange(i, Math.Min(StatementsPerBlock, statements.Count - i)).ToArray()));
			}
		}

		/// <summary>
		/// The key condition of a row, from a row of a one-database store (different false) or of the
		/// DifferentRecords store.
		/// </summary>
		private static string Where(SqlField[] fields, object[] values, bool different, bool toSecond)
		{
			StringBuilder where = new StringBuilder();
			for (int i = 0; i < fields.Length; i++)
			{
				if (!fields[i].IsKey)
				{
					continue;
				}
				object value = values[different ? fields[i].OrdinalInResults1 : i];
				where.Append(where.Length == 0 ? "" : " AND ").Append(QuoteName(fields[i].Name));
				where.Append(value == null ? " IS NULL" : " = " + Literal(value, TargetType(fields[i], toSecond)));
			}
			return where.ToString();
		}

		private bool Takes(TableDifference difference, ResultsStoreType store, long bookmark)
		{
			return recordFilter == null || recordFilter(difference, new SynchronizationRecord(store, bookmark));
		}

		private static SqlType TargetType(SqlField field, bool toSecond)
		{
			return toSecond ? field.SqlType2 : field.SqlType;
		}

		internal static string QuoteName(string name)
		{
			return "[" + name.Replace("]", "]]") + "]";
		}

		/// <summary>
		/// A value as a T-SQL literal for a column of the given type: NULL, 0x.. for binary, N'..' with
		/// quotes doubled for text, dates in the ISO forms SQL Server reads the same whatever its
		/// language and date format, numbers in the invariant culture.
		/// </summary>
		internal static string Literal(object value, SqlType type)
		{
			if (value == null)
			{
				return "NULL";
			}
			if (value is Blob)
			{
				return "0x" + value;
			}
			if (value is bool)
			{
				return (bool)value ? "1" : "0";
			}
			if (value is DateTime)
			{
				DateTime date = (DateTime)value;
				switch (type)
				{
					case SqlType.Date:
						return "'" + date.ToString("yyyyMMdd", CultureInfo.InvariantCulture) + "'";
					case SqlType.DateTime:
					case SqlType.SmallDateTime:
						return "'" + date.ToString("yyyy-MM-dd'T'HH:mm:ss.fff", CultureInfo.InvariantCulture) + "'";
					default:
						return "'" + date.ToString("yyyy-MM-dd'T'HH:mm:ss.fffffff", CultureInfo.InvariantCulture) + "'";
				}
			}
			if (value is DateTimeOffset)
			{
				return "'" + ((DateTimeOffset)value).ToString("yyyy-MM-dd'T'HH:mm:ss.fffffffzzz", CultureInfo.InvariantCulture) + "'";
			}
			if (value is TimeSpan)
			{
				return "'" + ((TimeSpan)value).ToString("hh':'mm':'ss'.'fffffff", CultureInfo.InvariantCulture) + "'";
			}
			if (value is Guid)
			{
				return "'" + value + "'";
			}
			if (value is double || value is float)
			{
				return ((IFormattable)value).ToString("R", CultureInfo.InvariantCulture);
			}
			if (ResultsStore.IsNumber(value))
			{
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			}
			return "N'" + Convert.ToString(value, CultureInfo.InvariantCulture).Replace("'", "''") + "'";
		}

		private void CheckCancelled(int row)
		{
			if (cancelled && row % CancelCheckRows == 0)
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
	}
}
