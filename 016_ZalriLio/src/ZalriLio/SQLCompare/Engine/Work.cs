using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ZalriLio.SQL.Controls;
using ZalriLio.SQL.Shared;

namespace ZalriLio.SQLCompare.Engine
{
	/// <summary>
	/// Something a synchronization script leaves to the user.
	/// </summary>
	public class Message
	{
		private string text;

		internal Message(string text)
		{
			this.text = text;
		}

		public string Text
		{
			get { return text; }
		}
	}

	public class Messages : InternalCollectionBase
	{
		internal Messages()
		{
		}
	}

	/// <summary>
	/// Scripts objects, and builds the T-SQL that makes database 2 like database 1.
	/// BuildFromDifferences reports through Status (and the progress dialog it is given) and
	/// stops with OperationCancelledException after CancelOperation.
	/// </summary>
	public class Work : ICancellable
	{
		private ExecutionBlock executionBlock;
		private Messages messages = new Messages();
		private ProgressDialog progress;
		private List<string> statements;
		private volatile bool cancelled;

		public Work()
		{
		}

		public StatusEventHandler Status { get; set; }

		public void CancelOperation()
		{
			cancelled = true;
		}

		/// <summary>
		/// The script the last BuildFromDifferences made, one statement per block.
		/// </summary>
		public ExecutionBlock ExecutionBlock
		{
			get { return executionBlock; }
		}

		/// <summary>
		/// What the last BuildFromDifferences could not script.
		/// </summary>
		public Messages Messages
		{
			get { return messages; }
		}

		/// <summary>
		/// An object's script (a SchemaObject, e.g. Difference.ObjectIn1; null gives no regions): a
		/// table's CREATE TABLE, then a region per constraint the options do not ignore; anything
		/// else in one region.
		/// </summary>
		public Regions ScriptObject(object databaseObject, Options options)
		{
			return Scripter.Script(databaseObject as SchemaObject, options);
		}

		/// <summary>
		/// Builds the T-SQL that makes database 2 like database 1 for the selected differences:
		/// drops first (views and routines, then constraints, then tables), then new schemas and
		/// tables, changed tables, foreign keys, views and routines in dependency order, and last the
		/// schemas to drop. Transactional puts it all in one transaction that an error rolls back.
		/// </summary>
		public void BuildFromDifferences(Differences differences, ProgressDialog progress, bool transactional)
		{
			cancelled = false;
			this.progress = progress;
			messages = new Messages();
			statements = new List<string>();
			Options options = differences.Options;
			List<Difference> selected = new List<Difference>();
			foreach (Difference difference in differences)
			{
				if (difference.Selected && difference.Type != DifferenceType.Equal)
				{
					selected.Add(difference);
				}
			}
			List<SchemaObject> dropped = Objects(selected, DifferenceType.OnlyIn2, false);
			List<SchemaObject> created = Objects(selected, DifferenceType.OnlyIn1, true);
			List<Difference> changedTables = selected.FindAll(d => d.Type == DifferenceType.Different && d.DatabaseObjectType == ObjectType.Table);
			if (transactional)
			{
				statements.Add("SET XACT_ABORT ON");
				statements.Add("BEGIN TRANSACTION");
			}

			Step("Dropping views and routines", 10);
			List<SchemaObject> modules = OrderByDependency(dropped.FindAll(IsModule));
			modules.Reverse();
			modules.ForEach(m => statements.Add(Scripter.Drop(m)));

			Step("Dropping constraints", 20);
			foreach (Table table in dropped.FindAll(o => o is Table))
			{
				table.Constraints.FindAll(c => c.IsForeignKey).ForEach(c => statements.Add(Scripter.DropConstraint(table, c)));
			}
			foreach (Difference difference in changedTables)
			{
				Table table1 = (Table)difference.ObjectIn1;
				Table table2 = (Table)difference.ObjectIn2;
				List<Constraint> gone = Unmatched(table2, table1, options);
				gone.Sort((a, b) => b.IsForeignKey.CompareTo(a.IsForeignKey));
				gone.ForEach(c => statements.Add(Scripter.DropConstraint(table2, c)));
			}

			Step("Dropping tables", 30);
			dropped.FindAll(o => o is Table).ForEach(t => statements.Add(Scripter.Drop(t)));

			Step("Creating schemas and tables", 40);
			created.FindAll(o => o.ObjectType == ObjectType.Schema).ForEach(s => statements.Add(Scripter.Create(s)));
			foreach (Table table in created.FindAll(o => o is Table))
			{
				statements.Add(Scripter.CreateTable(table));
				table.Constraints.FindAll(c => !c.IsForeignKey).ForEach(c => statements.Add(Scripter.AddConstraint(table, c)));
			}

			Step("Altering tables", 60);
			changedTables.ForEach(d => AlterTable((Table)d.ObjectIn1, (Table)d.ObjectIn2, options));

			Step("Adding foreign keys", 70);
			foreach (Table table in created.FindAll(o => o is Table))
			{
				table.Constraints.FindAll(c => c.IsForeignKey).ForEach(c => statements.Add(Scripter.AddConstraint(table, c)));
			}
			foreach (Difference difference in changedTables)
			{
				Table table1 = (Table)difference.ObjectIn1;
				Unmatched(table1, (Table)difference.ObjectIn2, options).FindAll(c => c.IsForeignKey).ForEach(c => statements.Add(Scripter.AddConstraint(table1, c)));
			}

			Step("Creating views and routines", 80);
			List<SchemaObject> changedModules = selected.FindAll(d => d.Type == DifferenceType.Different && IsModule(d.ObjectIn1)).ConvertAll(d => d.ObjectIn1);
			List<SchemaObject> createdOrChanged = created.FindAll(IsModule);
			createdOrChanged.AddRange(changedModules);
			foreach (SchemaObject module in OrderByDependency(createdOrChanged))
			{
				string sql = changedModules.Contains(module) ? Scripter.Alter(module) : Scripter.Create(module);
				if (sql == null)
				{
					messages.AddItem(new Message("The definition of " + module.FullyQualifiedName + " could not be read, so it is not scripted."));
				}
				else
				{
					statements.Add(sql);
				}
			}

			Step("Dropping schemas", 90);
			dropped.FindAll(o => o.ObjectType == ObjectType.Schema).ForEach(s => statements.Add(Scripter.Drop(s)));
			if (transactional)
			{
				statements.Add("COMMIT TRANSACTION");
			}
			executionBlock = new ExecutionBlock();
			statements.ForEach(executionBlock.AddBlock);
			Report("Script built", 100);
		}

		/// <summary>
		/// The objects of the differences of a type, from database 1 or 2.
		/// </summary>
		private static List<SchemaObject> Objects(List<Difference> differences, DifferenceType type, bool in1)
		{
			return differences.FindAll(d => d.Type == type).ConvertAll(d => in1 ? d.ObjectIn1 : d.ObjectIn2);
		}

		private static bool IsModule(SchemaObject item)
		{
			return item.ObjectType == ObjectType.View || item.ObjectType == ObjectType.StoredProcedure || item.ObjectType == ObjectType.Function;
		}

		/// <summary>
		/// The constraints of one table that the other lacks (by their text, with names unless
		/// IgnoreConstraintNames), leaving out those the options ignore.
		/// </summary>
		private static List<Constraint> Unmatched(Table table, Table other, Options options)
		{
			bool withNames = (options & Options.IgnoreConstraintNames) == 0;
			List<string> otherTexts = other.Constraints.ConvertAll(c => Scripter.Constraint(c, withNames));
			return table.Constraints.FindAll(c => !Scripter.IsIgnored(c, options)
				&& !otherTexts.Exists(t => string.Equals(t, Scripter.Constraint(c, withNames), StringComparison.OrdinalIgnoreCase)));
		}

		/// <summary>
		/// Makes table 2's columns and other constraints like table 1's (its foreign keys come later).
		/// </summary>
		private void AlterTable(Table table1, Table table2, Options options)
		{
			CheckCancelled();
			string alter = "ALTER TABLE " + table1.FullyQualifiedName + " ";
			foreach (Column column2 in table2.Columns)
			{
				if (FindColumn(table1, column2.Name) == null)
				{
					statements.Add(alter + "DROP COLUMN " + SchemaObject.Quote(column2.Name));
					if (column2.Default != null)
					{
						messages.AddItem(new Message("Column " + column2.Name + " of " + table1.FullyQualifiedName + " has a default whose constraint must be dropped first."));
					}
				}
			}
			StringComparison comparison = (options & Options.CaseSensitiveObjectDefinition) != 0 ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
			foreach (Column column1 in table1.Columns)
			{
				Column column2 = FindColumn(table2, column1.Name);
				if (column2 == null)
				{
					statements.Add(alter + "ADD " + Scripter.Column(column1));
					if (!column1.Nullable && column1.Default == null)
					{
						messages.AddItem(new Message("Column " + column1.Name + " of " + table1.FullyQualifiedName + " is NOT NULL without a default; adding it fails if the table has rows."));
					}
					continue;
				}
				if (!string.Equals(column1.DataType, column2.DataType, comparison) || column1.Nullable != column2.Nullable)
				{
					statements.Add(alter + "ALTER COLUMN " + SchemaObject.Quote(column1.Name) + " " + column1.DataType + (column1.Nullable ? " NULL" : " NOT NULL"));
				}
				if (!string.Equals(column1.Default, column2.Default, comparison))
				{
					messages.AddItem(new Message("The default of column " + column1.Name + " of " + table1.FullyQualifiedName + " differs; its default constraint is not scripted."));
				}
			}
			if ((options & Options.ForceColumnOrder) != 0 && ColumnOrder(table1) != ColumnOrder(table2))
			{
				messages.AddItem(new Message("The column order of " + table1.FullyQualifiedName + " differs; the table is not rebuilt."));
			}
			Unmatched(table1, table2, options).FindAll(c => !c.IsForeignKey).ForEach(c => statements.Add(Scripter.AddConstraint(table1, c)));
		}

		private static string ColumnOrder(Table table)
		{
			return string.Join(",", table.Columns.ConvertAll(c => c.Name.ToUpperInvariant()).ToArray());
		}

		private static Column FindColumn(Table table, string name)
		{
			return table.Columns.Find(c => string.Equals(c.Name, name, StringComparison.OrdinalIgnoreCase));
		}

		/// <summary>
		/// Views and routines with those each one names in its definition before it.
		/// </summary>
		private static List<SchemaObject> OrderByDependency(List<SchemaObject> items)
		{
			List<SchemaObject> ordered = new List<SchemaObject>();
			List<SchemaObject> visiting = new List<SchemaObject>();
			items.ForEach(item => Visit(item, items, ordered, visiting));
			return ordered;
		}

		private static void Visit(SchemaObject item, List<SchemaObject> items, List<SchemaObject> ordered, List<SchemaObject> visiting)
		{
			if (ordered.Contains(item) || visiting.Contains(item))
			{
				return;
			}
			visiting.Add(item);
			foreach (SchemaObject other in items)
			{
				if (other != item && item.Definition != null
					&& Regex.IsMatch(item.Definition, @"(?<![\w@#$])" + Regex.Escape(other.Name) + @"(?![\w@#$])", RegexOptions.IgnoreCase))
				{
					Visit(other, items, ordered, visiting);
				}
			}
			ordered.Add(item);
		}

		private void Step(string message, int percentage)
		{
			CheckCancelled();
			Report(message, percentage);
		}

		private void CheckCancelled()
		{
			if (cancelled)
			{
				throw new OperationCancelledException();
			}
		}

		/// <summary>
		/// Reports to Status, and to the progress dialog unless it already listens to Status.
		/// </summary>
		private void Report(string message, int percentage)
		{
			StatusEventArgs args = new StatusEventArgs(message, percentage);
			StatusEventHandler status = Status;
			bool dialogListens = false;
			if (status != null)
			{
				foreach (Delegate handler in status.GetInvocationList())
				{
					dialogListens |= handler.Target == progress;
				}
				status(this, args);
			}
			if (progress != null && !dialogListens)
			{
				progress.Update(this, args);
			}
		}
	}
}
