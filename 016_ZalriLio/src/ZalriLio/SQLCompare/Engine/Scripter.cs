using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace ZalriLio.SQLCompare.Engine
{
	/// <summary>
	/// The T-SQL the engine writes for its objects, and the text it compares them by.
	/// </summary>
	internal static class Scripter
	{
		internal const string NewLine = "\r\n";

		// CREATE, after any leading white space and comments.
		internal static readonly Regex LeadingCreate = new Regex(@"^((?:\s*(?:--[^\n]*\n|/\*.*?\*/))*\s*)CREATE\b", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		private static readonly Regex comments = new Regex(@"--[^\r\n]*|/\*.*?\*/", RegexOptions.Singleline);
		private static readonly Regex whiteSpace = new Regex(@"\s+");

		internal static string Column(Column column)
		{
			string text = SchemaObject.Quote(column.Name) + " " + column.DataType + (column.Nullable ? " NULL" : " NOT NULL");
			return column.Default == null ? text : text + " DEFAULT " + column.Default;
		}

		internal static string Constraint(Constraint constraint, bool withName)
		{
			StringBuilder text = new StringBuilder();
			if (withName)
			{
				text.Append("CONSTRAINT ").Append(SchemaObject.Quote(constraint.Name)).Append(' ');
			}
			text.Append(constraint.Kind);
			if (constraint.Kind == "CHECK")
			{
				string clause = constraint.CheckClause.Trim();
				return text.Append(clause.StartsWith("(") ? " " + clause : " (" + clause + ")").ToString();
			}
			text.Append(" (").Append(QuoteList(constraint.Columns)).Append(')');
			if (constraint.IsForeignKey)
			{
				text.Append(" REFERENCES ").Append(constraint.ReferencedTable);
				text.Append(" (").Append(QuoteList(constraint.ReferencedColumns)).Append(')');
				AppendRule(text, "DELETE", constraint.DeleteRule);
				AppendRule(text, "UPDATE", constraint.UpdateRule);
			}
			return text.ToString();
		}

		private static void AppendRule(StringBuilder text, string action, string rule)
		{
			// RESTRICT (which SQL Server lacks) behaves as NO ACTION, the default.
			if (rule != null && rule != "NO ACTION" && rule != "RESTRICT")
			{
				text.Append(" ON ").Append(action).Append(' ').Append(rule);
			}
		}

		private static string QuoteList(List<string> names)
		{
			return string.Join(", ", names.ConvertAll(SchemaObject.Quote).ToArray());
		}

		internal static string CreateTable(Table table)
		{
			return "CREATE TABLE " + table.FullyQualifiedName + NewLine + "(" + NewLine
				+ string.Join("," + NewLine, table.Columns.ConvertAll(Column).ToArray()) + NewLine + ")";
		}

		internal static string AddConstraint(Table table, Constraint constraint)
		{
			return "ALTER TABLE " + table.FullyQualifiedName + " ADD " + Constraint(constraint, true);
		}

		internal static string DropConstraint(Table table, Constraint constraint)
		{
			return "ALTER TABLE " + table.FullyQualifiedName + " DROP CONSTRAINT " + SchemaObject.Quote(constraint.Name);
		}

		/// <summary>
		/// The CREATE statement of a schema, view or routine (null: its definition is unknown).
		/// </summary>
		internal static string Create(SchemaObject item)
		{
			return item.ObjectType == ObjectType.Schema ? "CREATE SCHEMA " + item.FullyQualifiedName : item.Definition;
		}

		internal static string Alter(SchemaObject item)
		{
			return item.Definition == null ? null : LeadingCreate.Replace(item.Definition, "$1ALTER", 1);
		}

		internal static string Drop(SchemaObject item)
		{
			return "DROP " + Keyword(item.ObjectType) + " " + item.FullyQualifiedName;
		}

		internal static string Keyword(ObjectType objectType)
		{
			switch (objectType)
			{
				case ObjectType.StoredProcedure:
					return "PROCEDURE";
				default:
					return objectType.ToString().ToUpperInvariant();
			}
		}

		/// <summary>
		/// The object's script as named regions: a table's CREATE TABLE under the table's name, then
		/// each constraint the options do not ignore under its own name; anything else in one region.
		/// </summary>
		internal static Regions Script(SchemaObject item, Options options)
		{
			Regions regions = new Regions();
			if (item == null)
			{
				return regions;
			}
			Table table = item as Table;
			if (table == null)
			{
				regions.AddRegion(new Region(item.FullyQualifiedName, Batch(Create(item) ?? "-- The definition of " + item.FullyQualifiedName + " could not be read.")));
				return regions;
			}
			regions.AddRegion(new Region(table.FullyQualifiedName, Batch(CreateTable(table))));
			foreach (Constraint constraint in table.Constraints)
			{
				if (IsIgnored(constraint, options))
				{
					continue;
				}
				regions.AddRegion(new Region(constraint.Name, Batch(AddConstraint(table, constraint))));
			}
			return regions;
		}

		/// <summary>
		/// Whether the options leave a constraint out of comparisons (IgnoreChecks, IgnoreKeys).
		/// </summary>
		internal static bool IsIgnored(Constraint constraint, Options options)
		{
			return (options & (constraint.Kind == "CHECK" ? Options.IgnoreChecks : Options.IgnoreKeys)) != 0;
		}

		private static string Batch(string sql)
		{
			return sql.TrimEnd() + NewLine + "GO" + NewLine;
		}

		/// <summary>
		/// The text two objects of the same name are compared by: a table's columns (in name order
		/// unless ForceColumnOrder) and the constraints the options leave in; the definition of
		/// anything else.
		/// </summary>
		internal static string ComparisonText(SchemaObject item, Options options)
		{
			Table table = item as Table;
			if (table == null)
			{
				return item.Definition ?? string.Empty;
			}
			List<string> columns = table.Columns.ConvertAll(Column);
			if ((options & Options.ForceColumnOrder) == 0)
			{
				columns.Sort(StringComparer.Ordinal);
			}
			List<string> constraints = new List<string>();
			foreach (Constraint constraint in table.Constraints)
			{
				if (!IsIgnored(constraint, options))
				{
					constraints.Add(Constraint(constraint, (options & Options.IgnoreConstraintNames) == 0));
				}
			}
			constraints.Sort(StringComparer.Ordinal);
			return string.Join(NewLine, columns.ToArray()) + NewLine + string.Join(NewLine, constraints.ToArray());
		}

		/// <summary>
		/// Whether two objects of the same name count as the same: their comparison texts, without
		/// comments if IgnoreComments, with every run of white space as one space if IgnoreWhiteSpace,
		/// compared case-sensitively only if CaseSensitiveObjectDefinition.
		/// </summary>
		internal static bool AreEqual(SchemaObject item1, SchemaObject item2, Options options)
		{
			string text1 = Normalize(ComparisonText(item1, options), options);
			string text2 = Normalize(ComparisonText(item2, options), options);
			bool caseSensitive = (options & Options.CaseSensitiveObjectDefinition) != 0;
			return string.Equals(text1, text2, caseSensitive ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);
		}

		private static string Normalize(string text, Options options)
		{
			if ((options & Options.IgnoreComments) != 0)
			{
				text = comments.Replace(text, " ");
			}
			if ((options & Options.IgnoreWhiteSpace) != 0)
			{
				text = whiteSpace.Replace(text, " ").Trim();
			}
			return text;
		}
	}
}
