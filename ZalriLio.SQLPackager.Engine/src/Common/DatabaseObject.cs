using System;
using System.Collections;
using System.Collections.Generic;
using ZalriLio.SQLCompare.Engine;

namespace ZalriLio.SQLPackager.Common
{
	/// <summary>
	/// One object of the source database (or of the database a package upgrades) and whether the
	/// package carries it and its data.
	/// </summary>
	public class DatabaseObject
	{
		internal DatabaseObject(ObjectType objectType, string name, DifferenceType differenceType)
		{
			ObjectType = objectType;
			Name = name;
			DifferenceType = differenceType;
		}

		/// <summary>
		/// The object of a comparison of the source (database 1) with the database the package
		/// upgrades (database 2); without an upgrade every object is created.
		/// </summary>
		public DatabaseObject(Difference difference, bool isUpgradeExisting)
			: this(difference.DatabaseObjectType, difference.Name, ToDifferenceType(difference.Type, isUpgradeExisting))
		{
		}

		private static DifferenceType ToDifferenceType(ZalriLio.SQLCompare.Engine.DifferenceType type, bool isUpgradeExisting)
		{
			if (!isUpgradeExisting)
			{
				return DifferenceType.Create;
			}
			switch (type)
			{
				case ZalriLio.SQLCompare.Engine.DifferenceType.Equal:
					return DifferenceType.Equal;
				case ZalriLio.SQLCompare.Engine.DifferenceType.Different:
					return DifferenceType.Alter;
				case ZalriLio.SQLCompare.Engine.DifferenceType.OnlyIn1:
					return DifferenceType.Create;
				default:
					return DifferenceType.Drop;
			}
		}

		public ObjectType ObjectType { get; private set; }

		public string Name { get; private set; }

		public DifferenceType DifferenceType { get; private set; }

		public bool IncludeInPackage { get; set; }

		public bool IncludeDataInPackage { get; set; }

		/// <summary>
		/// Whether the object is in the source database, so that there is something to copy
		/// into the package; an object only in the upgraded database has none.
		/// </summary>
		public bool IsDataCopyAllowed
		{
			get { return DifferenceType != DifferenceType.Drop; }
		}

		internal DatabaseObject Clone()
		{
			return (DatabaseObject)MemberwiseClone();
		}

		internal bool IsEquivalentTo(DatabaseObject other)
		{
			return other != null && ObjectType == other.ObjectType && Name == other.Name && DifferenceType == other.DifferenceType
				&& IncludeInPackage == other.IncludeInPackage && IncludeDataInPackage == other.IncludeDataInPackage;
		}
	}

	/// <summary>
	/// The objects of a packager project, in the order added.
	/// </summary>
	public class DatabaseObjects : IEnumerable, ICloneable
	{
		private readonly List<DatabaseObject> objects = new List<DatabaseObject>();

		public void Add(DatabaseObject databaseObject)
		{
			objects.Add(databaseObject);
		}

		/// <summary>
		/// The object of that type and name, or null.
		/// </summary>
		public DatabaseObject this[ObjectType objectType, string name]
		{
			get { return objects.Find(o => o.ObjectType == objectType && o.Name == name); }
		}

		/// <summary>
		/// The table of that name (tables are listed by name alone), or null.
		/// </summary>
		public DatabaseObject this[string name]
		{
			get { return this[ObjectType.Table, name]; }
		}

		public IEnumerator GetEnumerator()
		{
			return objects.GetEnumerator();
		}

		/// <summary>
		/// A deep copy: the objects' ticks can be changed without touching this list.
		/// </summary>
		public object Clone()
		{
			DatabaseObjects copy = new DatabaseObjects();
			foreach (DatabaseObject databaseObject in objects)
			{
				copy.Add(databaseObject.Clone());
			}
			return copy;
		}

		/// <summary>
		/// True when both hold the same objects with the same ticks, in the same order; two nulls
		/// are equivalent.
		/// </summary>
		public static bool AreEquivalent(DatabaseObjects a, DatabaseObjects b)
		{
			if (a == null || b == null)
			{
				return a == b;
			}
			if (a.objects.Count != b.objects.Count)
			{
				return false;
			}
			for (int i = 0; i < a.objects.Count; i++)
			{
				if (!a.objects[i].IsEquivalentTo(b.objects[i]))
				{
					return false;
				}
			}
			return true;
		}
	}
}
