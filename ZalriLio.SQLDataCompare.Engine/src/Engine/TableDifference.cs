using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalriLio.SQLDataCompare.Engine
{
	/// <summary>
	/// A table to compare and how: its name ("schema.table", or just "table"), and the columns that
	/// match a row of database 1 with one of database 2 (null: the primary key). Tag is the
	/// comparison key as text; the session sets it to the key columns, joined by ", ", unless it
	/// was given.
	/// </summary>
	public class TableComparisonSetting
	{
		private readonly string name;
		private string[] key;
		private object tag;

		public TableComparisonSetting(string name)
		{
			this.name = name;
		}

		public TableComparisonSetting(string name, string[] key) : this(name)
		{
			this.key = key;
		}

		public string Name
		{
			get { return name; }
		}

		public string[] Key
		{
			get { return key; }
			set { key = value; }
		}

		public object Tag
		{
			get { return tag; }
			set { tag = value; }
		}
	}

	/// <summary>
	/// The result of comparing one table: its rows sorted into four stores. Name is the table as
	/// T-SQL writes it, e.g. [dbo].[Orders]. Selected says whether synchronisation takes it.
	/// </summary>
	public class TableDifference
	{
		private readonly string name;
		private readonly TableComparisonSetting setting;
		private bool selected = true;
		internal readonly SqlField[] Fields;
		internal bool Identity1;
		internal bool Identity2;
		internal ResultsStore Identical;
		internal ResultsStore Different;
		internal ResultsStore In1;
		internal ResultsStore In2;

		internal TableDifference(string name, TableComparisonSetting setting, SqlField[] fields)
		{
			this.name = name;
			this.setting = setting;
			Fields = fields;
		}

		public string Name
		{
			get { return name; }
		}

		public bool Selected
		{
			get { return selected; }
			set { selected = value; }
		}

		public TableComparisonSetting TableComparisonSetting
		{
			get { return setting; }
		}

		/// <summary>
		/// Rows equal in both databases, with their values.
		/// </summary>
		public ResultsStore IdenticalRecords
		{
			get { return Identical; }
		}

		/// <summary>
		/// Rows whose key is in both databases but whose other values differ: each key column once,
		/// then each other column twice, database 1's value before database 2's.
		/// </summary>
		public ResultsStore DifferentRecords
		{
			get { return Different; }
		}

		/// <summary>
		/// Rows only database 1 has.
		/// </summary>
		public ResultsStore In1Records
		{
			get { return In1; }
		}

		/// <summary>
		/// Rows only database 2 has.
		/// </summary>
		public ResultsStore In2Records
		{
			get { return In2; }
		}

		public int SameCount
		{
			get { return (int)Identical.RowCount; }
		}

		public int DifferentCount
		{
			get { return (int)Different.RowCount; }
		}

		public int In1Count
		{
			get { return (int)In1.RowCount; }
		}

		public int In2Count
		{
			get { return (int)In2.RowCount; }
		}
	}

	/// <summary>
	/// The compared tables of a session in the order they were compared, also found by name.
	/// </summary>
	public class TableDifferences : IEnumerable
	{
		private readonly List<TableDifference> list = new List<TableDifference>();

		internal void Add(TableDifference difference)
		{
			list.Add(difference);
		}

		public int Count
		{
			get { return list.Count; }
		}

		public TableDifference this[int index]
		{
			get { return list[index]; }
		}

		/// <summary>
		/// The table of this name (as Name gives it, any case); null when none.
		/// </summary>
		public TableDifference this[string name]
		{
			get { return list.Find(delegate(TableDifference d) { return string.Equals(d.Name, name, StringComparison.OrdinalIgnoreCase); }); }
		}

		public IEnumerator GetEnumerator()
		{
			return list.GetEnumerator();
		}
	}
}
