using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Globalization;

namespace ZalriLio.SQLCompare.Engine
{
	/// <summary>
	/// Reads a live database's schema through the INFORMATION_SCHEMA views, which SQL Server and the
	/// PostgreSQL stand-in both answer. Objects in system schemas are left out. Where a server gives
	/// a view's or routine's body without its CREATE statement, the T-SQL header is put before it.
	/// </summary>
	internal class SchemaReader
	{
		private static readonly Dictionary<string, string> typeNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
		{
			// The names PostgreSQL gives its types, as the T-SQL types that hold the same values.
			{ "character varying", "varchar" },
			{ "character", "char" },
			{ "integer", "int" },
			{ "boolean", "bit" },
			{ "double precision", "float" },
			{ "timestamp without time zone", "datetime2" },
			{ "timestamp with time zone", "datetimeoffset" },
			{ "time without time zone", "time" },
			{ "bytea", "varbinary(max)" },
			{ "uuid", "uniqueidentifier" }
		};

		private Database database;
		private DbConnection connection;
		private List<SchemaObject> objects;
		private Dictionary<string, Table> tables = new Dictionary<string, Table>();
		// By schema, table and name, and by schema and name (how foreign keys and checks name them).
		private Dictionary<string, Constraint> constraints = new Dictionary<string, Constraint>();
		private Dictionary<string, KeyValuePair<Table, Constraint>> constraintsByName = new Dictionary<string, KeyValuePair<Table, Constraint>>();
		// A routine's T-SQL parameter list, by its specific schema and name.
		private Dictionary<string, string> parameters = new Dictionary<string, string>();

		internal SchemaReader(Database database, DbConnection connection, List<SchemaObject> objects)
		{
			this.database = database;
			this.connection = connection;
			this.objects = objects;
		}

		internal void Read()
		{
			Query("Reading schemas", 10, "SELECT SCHEMA_NAME FROM INFORMATION_SCHEMA.SCHEMATA", ReadSchema);
			Query("Reading tables", 20, "SELECT TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE FROM INFORMATION_SCHEMA.TABLES", ReadTable);
			Query("Reading columns", 30, "SELECT TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, COLUMN_DEFAULT, IS_NULLABLE, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE"
				+ " FROM INFORMATION_SCHEMA.COLUMNS ORDER BY TABLE_SCHEMA, TABLE_NAME, ORDINAL_POSITION", ReadColumn);
			Query("Reading constraints", 40, "SELECT CONSTRAINT_SCHEMA, CONSTRAINT_NAME, TABLE_SCHEMA, TABLE_NAME, CONSTRAINT_TYPE FROM INFORMATION_SCHEMA.TABLE_CONSTRAINTS", ReadConstraint);
			Query("Reading keys", 50, "SELECT CONSTRAINT_SCHEMA, CONSTRAINT_NAME, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.KEY_COLUMN_USAGE"
				+ " ORDER BY CONSTRAINT_SCHEMA, CONSTRAINT_NAME, ORDINAL_POSITION", ReadKeyColumn);
			Query("Reading foreign keys", 60, "SELECT CONSTRAINT_SCHEMA, CONSTRAINT_NAME, UNIQUE_CONSTRAINT_SCHEMA, UNIQUE_CONSTRAINT_NAME, UPDATE_RULE, DELETE_RULE"
				+ " FROM INFORMATION_SCHEMA.REFERENTIAL_CONSTRAINTS", ReadReference);
			Query("Reading check constraints", 70, "SELECT CONSTRAINT_SCHEMA, CONSTRAINT_NAME, CHECK_CLAUSE FROM INFORMATION_SCHEMA.CHECK_CONSTRAINTS", ReadCheck);
			Query("Reading views", 80, "SELECT TABLE_SCHEMA, TABLE_NAME, VIEW_DEFINITION FROM INFORMATION_SCHEMA.VIEWS", ReadView);
			Query("Reading parameters", 85, "SELECT SPECIFIC_SCHEMA, SPECIFIC_NAME, PARAMETER_MODE, PARAMETER_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, NUMERIC_PRECISION, NUMERIC_SCALE"
				+ " FROM INFORMATION_SCHEMA.PARAMETERS ORDER BY SPECIFIC_SCHEMA, SPECIFIC_NAME, ORDINAL_POSITION", ReadParameter);
			Query("Reading procedures and functions", 90, "SELECT ROUTINE_SCHEMA, ROUTINE_NAME, ROUTINE_TYPE, ROUTINE_DEFINITION, DATA_TYPE, SPECIFIC_SCHEMA, SPECIFIC_NAME FROM INFORMATION_SCHEMA.ROUTINES", ReadRoutine);
			foreach (Table table in tables.Values)
			{
				// A check the server did not show, or one PostgreSQL makes of a NOT NULL column, is no
				// constraint of its own in T-SQL.
				table.Constraints.RemoveAll(c => c.Kind == "CHECK" && (c.CheckClause == null
					|| c.Name.EndsWith("_not_null", StringComparison.Ordinal) && c.CheckClause.EndsWith("IS NOT NULL", StringComparison.OrdinalIgnoreCase)));
			}
		}

		private void Query(string message, int percentage, string sql, Action<IDataRecord> readRow)
		{
			database.CheckCancelled();
			database.Report(message, percentage);
			using (DbCommand command = connection.CreateCommand())
			{
				command.CommandText = sql;
				using (DbDataReader reader = command.ExecuteReader())
				{
					while (reader.Read())
					{
						database.CheckCancelled();
						readRow(reader);
					}
				}
			}
		}

		private static string Text(IDataRecord row, int index)
		{
			return row.IsDBNull(index) ? null : Convert.ToString(row.GetValue(index), CultureInfo.InvariantCulture);
		}

		private static bool IsSystemSchema(string schema)
		{
			return string.Equals(schema, "sys", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(schema, "INFORMATION_SCHEMA", StringComparison.OrdinalIgnoreCase)
				|| string.Equals(schema, "guest", StringComparison.OrdinalIgnoreCase)
				|| schema.StartsWith("db_", StringComparison.OrdinalIgnoreCase)
				|| schema.StartsWith("pg_", StringComparison.OrdinalIgnoreCase);
		}

		private static string Key(params string[] parts)
		{
			return string.Join("\0", parts);
		}

		private void ReadSchema(IDataRecord row)
		{
			string name = Text(row, 0);
			if (!IsSystemSchema(name))
			{
				objects.Add(new SchemaObject(ObjectType.Schema, null, name));
			}
		}

		private void ReadTable(IDataRecord row)
		{
			string schema = Text(row, 0);
			if (Text(row, 2) == "BASE TABLE" && !IsSystemSchema(schema))
			{
				Table table = new Table(schema, Text(row, 1));
				tables[Key(schema, table.Name)] = table;
				objects.Add(table);
			}
		}

		private void ReadColumn(IDataRecord row)
		{
			Table table;
			if (tables.TryGetValue(Key(Text(row, 0), Text(row, 1)), out table))
			{
				Column column = new Column();
				column.Name = Text(row, 2);
				column.Default = Text(row, 3);
				column.Nullable = Text(row, 4) == "YES";
				column.DataType = TypeName(Text(row, 5), row.IsDBNull(6) ? (int?)null : Convert.ToInt32(row.GetValue(6)), Text(row, 7), Text(row, 8));
				table.Columns.Add(column);
			}
		}

		/// <summary>
		/// A column's T-SQL type: the name, with the length of a character or binary type (-1: max)
		/// and the precision and scale of an exact numeric type.
		/// </summary>
		private static string TypeName(string dataType, int? length, string precision, string scale)
		{
			string name;
			if (typeNames.TryGetValue(dataType, out name))
			{
				dataType = name;
			}
			switch (dataType.ToLowerInvariant())
			{
				case "char":
				case "varchar":
				case "nchar":
				case "nvarchar":
				case "binary":
				case "varbinary":
					return length == null ? dataType : dataType + "(" + (length < 0 ? "max" : length.ToString()) + ")";
				case "decimal":
				case "numeric":
					return precision == null ? dataType : dataType + "(" + precision + ", " + (scale ?? "0") + ")";
				default:
					return dataType;
			}
		}

		private void ReadConstraint(IDataRecord row)
		{
			Table table;
			if (tables.TryGetValue(Key(Text(row, 2), Text(row, 3)), out table))
			{
				Constraint constraint = new Constraint();
				constraint.Name = Text(row, 1);
				constraint.Kind = Text(row, 4);
				table.Constraints.Add(constraint);
				constraints[Key(table.Owner, table.Name, constraint.Name)] = constraint;
				constraintsByName[Key(Text(row, 0), constraint.Name)] = new KeyValuePair<Table, Constraint>(table, constraint);
			}
		}

		private void ReadKeyColumn(IDataRecord row)
		{
			Constraint constraint;
			if (constraints.TryGetValue(Key(Text(row, 2), Text(row, 3), Text(row, 1)), out constraint))
			{
				constraint.Columns.Add(Text(row, 4));
			}
		}

		private void ReadReference(IDataRecord row)
		{
			KeyValuePair<Table, Constraint> foreignKey;
			KeyValuePair<Table, Constraint> key;
			if (constraintsByName.TryGetValue(Key(Text(row, 0), Text(row, 1)), out foreignKey)
				&& constraintsByName.TryGetValue(Key(Text(row, 2) ?? string.Empty, Text(row, 3) ?? string.Empty), out key))
			{
				foreignKey.Value.ReferencedTable = key.Key.FullyQualifiedName;
				foreignKey.Value.ReferencedColumns.AddRange(key.Value.Columns);
				foreignKey.Value.UpdateRule = Text(row, 4);
				foreignKey.Value.DeleteRule = Text(row, 5);
			}
		}

		private void ReadCheck(IDataRecord row)
		{
			KeyValuePair<Table, Constraint> check;
			if (constraintsByName.TryGetValue(Key(Text(row, 0), Text(row, 1)), out check))
			{
				check.Value.CheckClause = Text(row, 2);
			}
		}

		private void ReadView(IDataRecord row)
		{
			string schema = Text(row, 0);
			if (!IsSystemSchema(schema))
			{
				View view = new View(schema, Text(row, 1));
				view.Definition = Definition(view, Text(row, 2), null, string.Empty);
				objects.Add(view);
			}
		}

		private void ReadRoutine(IDataRecord row)
		{
			string schema = Text(row, 0);
			ObjectType objectType = Text(row, 2) == "PROCEDURE" ? ObjectType.StoredProcedure : ObjectType.Function;
			// Of overloaded routines (PostgreSQL) only the first is kept.
			if (!IsSystemSchema(schema) && !objects.Exists(o => o.ObjectType == objectType && o.Owner == schema && o.Name == Text(row, 1)))
			{
				SchemaObject routine = new SchemaObject(objectType, schema, Text(row, 1));
				string parameterList;
				parameters.TryGetValue(Key(Text(row, 5), Text(row, 6)), out parameterList);
				routine.Definition = Definition(routine, Text(row, 3), objectType == ObjectType.Function ? Text(row, 4) : null, parameterList ?? string.Empty);
				objects.Add(routine);
			}
		}

		private void ReadParameter(IDataRecord row)
		{
			// A function's result (SQL Server) and PostgreSQL's OUT parameters are no T-SQL parameters.
			if (Text(row, 2) != "OUT")
			{
				string key = Key(Text(row, 0), Text(row, 1));
				string parameter = "@" + (Text(row, 3) ?? string.Empty).TrimStart('@') + " "
					+ TypeName(Text(row, 4), row.IsDBNull(5) ? (int?)null : Convert.ToInt32(row.GetValue(5)), Text(row, 6), Text(row, 7));
				string list;
				parameters[key] = parameters.TryGetValue(key, out list) ? list + ", " + parameter : parameter;
			}
		}

		/// <summary>
		/// The CREATE statement of a view or routine; null when the server shows no text.
		/// </summary>
		private static string Definition(SchemaObject item, string text, string returnType, string parameterList)
		{
			if (text == null || Scripter.LeadingCreate.IsMatch(text))
			{
				return text;
			}
			string header = "CREATE " + Scripter.Keyword(item.ObjectType) + " " + item.FullyQualifiedName
				+ (returnType != null ? "(" + parameterList + ")" + Scripter.NewLine + "RETURNS " + TypeName(returnType, null, null, null)
					: parameterList.Length > 0 ? " " + parameterList : string.Empty);
			return header + Scripter.NewLine + "AS" + Scripter.NewLine + text.Trim();
		}
	}
}
