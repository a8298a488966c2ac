using System;
using System.Collections.Generic;

namespace ZalriLio.SQLCompare.Engine
{
	/// <summary>
	/// One object of a comparison: the object in each database (null where it is missing) and how
	/// they stand to each other.
	/// </summary>
	public class Difference
	{
		private SchemaObject objectIn1;
		private SchemaObject objectIn2;
		private DifferenceType type;

		internal Difference(SchemaObject objectIn1, SchemaObject objectIn2, DifferenceType type)
		{
			this.objectIn1 = objectIn1;
			this.objectIn2 = objectIn2;
			this.type = type;
			Selected = type != DifferenceType.Equal;
		}

		/// <summary>
		/// The object's T-SQL name, e.g. [dbo].[Orders].
		/// </summary>
		public string Name
		{
			get { return (objectIn1 ?? objectIn2).FullyQualifiedName; }
		}

		public ObjectType DatabaseObjectType
		{
			get { return (objectIn1 ?? objectIn2).ObjectType; }
		}

		public DifferenceType Type
		{
			get { return type; }
		}

		/// <summary>
		/// Whether a synchronization script includes the object; at first every object that is not
		/// equal.
		/// </summary>
		public bool Selected { get; set; }

		public SchemaObject ObjectIn1
		{
			get { return objectIn1; }
		}

		public SchemaObject ObjectIn2
		{
			get { return objectIn2; }
		}
	}

	/// <summary>
	/// The result of a comparison, in order of object type and name.
	/// </summary>
	public class Differences : InternalCollectionBase
	{
		private Database database1;
		private Database database2;
		private Options options;

		internal Differences(Database database1, Database database2, Options options)
		{
			this.database1 = database1;
			this.database2 = database2;
			this.options = options;
		}

		public Difference this[int index]
		{
			get { return (Difference)InnerList[index]; }
		}

		public Database Database1
		{
			get { return database1; }
		}

		public Database Database2
		{
			get { return database2; }
		}

		internal Options Options
		{
			get { return options; }
		}

		internal void Add(Difference difference)
		{
			AddItem(difference);
		}
	}

	/// <summary>
	/// Compares database 1 with database 2 (null: an empty database) by the options database 1 was
	/// registered with, or those given. Progress and cancelling go through database 1.
	/// </summary>
	public class DatabaseComparer
	{
		private Database database1;
		private Database database2;
		private Options options;
		private Differences differences;

		public DatabaseComparer(Database database1, Database database2) : this(database1, database2, database1.Options)
		{
		}

		internal DatabaseComparer(Database database1, Database database2, Options options)
		{
			this.database1 = database1;
			this.database2 = database2;
			this.options = options;
		}

		public void Compare()
		{
			Differences result = new Differences(database1, database2, options);
			List<SchemaObject> objects1 = database1.Objects;
			List<SchemaObject> objects2 = database2 == null ? new List<SchemaObject>() : database2.Objects;
			// Object names match whatever their case, as on a server with the usual collation.
			Dictionary<string, SchemaObject> unmatched = new Dictionary<string, SchemaObject>(StringComparer.OrdinalIgnoreCase);
			foreach (SchemaObject item in objects2)
			{
				unmatched[Key(item)] = item;
			}
			List<Difference> found = new List<Difference>();
			for (int i = 0; i < objects1.Count; i++)
			{
				database1.CheckCancelled();
				database1.Report("Comparing " + objects1[i].FullyQualifiedName, i * 100 / objects1.Count);
				SchemaObject item2;
				if (unmatched.TryGetValue(Key(objects1[i]), out item2))
				{
					unmatched.Remove(Key(objects1[i]));
					bool equal = Scripter.AreEqual(objects1[i], item2, options);
					found.Add(new Difference(objects1[i], item2, equal ? DifferenceType.Equal : DifferenceType.Different));
				}
				else
				{
					found.Add(new Difference(objects1[i], null, DifferenceType.OnlyIn1));
				}
			}
			foreach (SchemaObject item in objects2)
			{
				if (unmatched.ContainsKey(Key(item)))
				{
					found.Add(new Difference(null, item, DifferenceType.OnlyIn2));
				}
			}
			found.Sort((a, b) => a.DatabaseObjectType != b.DatabaseObjectType ? a.DatabaseObjectType.CompareTo(b.DatabaseObjectType)
				: string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase));
			found.ForEach(result.Add);
			database1.Report("Compared", 100);
			differences = result;
		}

		private static string Key(SchemaObject item)
		{
			return item.ObjectType + " " + item.FullyQualifiedName;
		}

		/// <summary>
		/// The differences Compare found (null before Compare).
		/// </summary>
		public Differences GetDifferences()
		{
			return differences;
		}
	}
}
