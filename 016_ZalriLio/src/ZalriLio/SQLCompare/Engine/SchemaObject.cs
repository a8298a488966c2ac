using System.Collections.Generic;

namespace ZalriLio.SQLCompare.Engine
{
	/// <summary>
	/// One object of a database's schema as the engine holds it: a schema, table, view, stored
	/// procedure or function. Views and routines keep their CREATE statement as Definition (null
	/// when the server did not show it).
	/// </summary>
	public class SchemaObject
	{
		private ObjectType objectType;
		private string owner;
		private string name;

		internal SchemaObject(ObjectType objectType, string owner, string name)
		{
			this.objectType = objectType;
			this.owner = owner;
			this.name = name;
		}

		public ObjectType ObjectType
		{
			get { return objectType; }
		}

		/// <summary>
		/// The schema the object belongs to; null for a schema.
		/// </summary>
		public string Owner
		{
			get { return owner; }
		}

		public string Name
		{
			get { return name; }
		}

		/// <summary>
		/// The T-SQL name, e.g. [dbo].[Orders] (a schema: [dbo]).
		/// </summary>
		public string FullyQualifiedName
		{
			get { return owner == null ? Quote(name) : Quote(owner) + "." + Quote(name); }
		}

		public string Definition { get; internal set; }

		internal static string Quote(string identifier)
		{
			return "[" + identifier.Replace("]", "]]") + "]";
		}
	}

	public class View : SchemaObject
	{
		internal View(string owner, string name) : base(ObjectType.View, owner, name)
		{
		}
	}

	internal class Table : SchemaObject
	{
		internal List<Column> Columns = new List<Column>();
		internal List<Constraint> Constraints = new List<Constraint>();

		internal Table(string owner, string name) : base(ObjectType.Table, owner, name)
		{
		}
	}

	internal class Column
	{
		internal string Name;
		/// <summary>T-SQL type, e.g. varchar(50).</summary>
		internal string DataType;
		internal bool Nullable;
		/// <summary>The default expression as the server shows it, or null.</summary>
		internal string Default;
	}

	internal class Constraint
	{
		internal string Name;
		/// <summary>PRIMARY KEY, UNIQUE, FOREIGN KEY or CHECK.</summary>
		internal string Kind;
		internal List<string> Columns = new List<string>();
		internal string ReferencedTable;
		internal List<string> ReferencedColumns = new List<string>();
		internal string DeleteRule;
		internal string UpdateRule;
		internal string CheckClause;

		internal bool IsForeignKey
		{
			get { return Kind == "FOREIGN KEY"; }
		}
	}
}
