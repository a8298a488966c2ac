using System;
using System.Text;

namespace ZalriLio.SQLDataCompare.Engine
{
	/// <summary>
	/// A column both tables have. The ordinals say where its values sit in the table's
	/// DifferentRecords store: a key column has one place (both ordinals equal), any other column
	/// one place per database. -1 means the column is not there for that database.
	/// </summary>
	public class Field
	{
		private readonly string name;
		internal int OrdinalInResults1Value = -1;
		internal int OrdinalInResults2Value = -1;

		internal Field(string name)
		{
			this.name = name;
		}

		public string Name
		{
			get { return name; }
		}

		public int OrdinalInResults1
		{
			get { return OrdinalInResults1Value; }
		}

		public int OrdinalInResults2
		{
			get { return OrdinalInResults2Value; }
		}
	}

	/// <summary>
	/// A column with its SQL type in database 1 (SqlType) and database 2 (SqlType2).
	/// </summary>
	public class SqlField : Field
	{
		private readonly SqlType sqlType;
		private readonly SqlType sqlType2;
		internal readonly bool IsKey;

		internal SqlField(string name, SqlType sqlType, SqlType sqlType2, bool isKey) : base(name)
		{
			this.sqlType = sqlType;
			this.sqlType2 = sqlType2;
			IsKey = isKey;
		}

		public SqlType SqlType
		{
			get { return sqlType; }
		}

		public SqlType SqlType2
		{
			get { return sqlType2; }
		}

		/// <summary>
		/// The kind of value, from the type in database 1.
		/// </summary>
		public FieldType BaseType
		{
			get
			{
				switch (sqlType)
				{
					case SqlType.Binary:
					case SqlType.VarBinary:
					case SqlType.Image:
					case SqlType.Timestamp:
						return FieldType.image;
					case SqlType.Char:
					case SqlType.NChar:
					case SqlType.VarChar:
					case SqlType.NVarChar:
					case SqlType.Text:
					case SqlType.NText:
					case SqlType.Xml:
						return FieldType.text;
					case SqlType.BigInt:
					case SqlType.Bit:
					case SqlType.Decimal:
					case SqlType.Float:
					case SqlType.Int:
					case SqlType.Money:
					case SqlType.Real:
					case SqlType.SmallInt:
					case SqlType.SmallMoney:
					case SqlType.TinyInt:
						return FieldType.number;
					case SqlType.Date:
					case SqlType.DateTime:
					case SqlType.DateTime2:
					case SqlType.DateTimeOffset:
					case SqlType.SmallDateTime:
					case SqlType.Time:
						return FieldType.datetime;
					default:
						return FieldType.other;
				}
			}
		}

		/// <summary>
		/// The SQL type for a type name as INFORMATION_SCHEMA.COLUMNS.DATA_TYPE gives it, from SQL
		/// Server or PostgreSQL.
		/// </summary>
		internal static SqlType ParseType(string dataType)
		{
			switch (dataType.ToLowerInvariant())
			{
				case "bigint": return SqlType.BigInt;
				case "binary": return SqlType.Binary;
				case "bit":
				case "boolean": return SqlType.Bit;
				case "char":
				case "character": return SqlType.Char;
				case "date": return SqlType.Date;
				case "datetime": return SqlType.DateTime;
				case "datetime2":
				case "timestamp without time zone": return SqlType.DateTime2;
				case "datetimeoffset":
				case "timestamp with time zone": return SqlType.DateTimeOffset;
				case "decimal":
				case "numeric": return SqlType.Decimal;
				case "float":
				case "double precision": return SqlType.Float;
				case "image": return SqlType.Image;
				case "int":
				case "integer": return SqlType.Int;
				case "money": return SqlType.Money;
				case "nchar": return SqlType.NChar;
				case "ntext": return SqlType.NText;
				case "nvarchar": return SqlType.NVarChar;
				case "real": return SqlType.Real;
				case "smalldatetime": return SqlType.SmallDateTime;
				case "smallint": return SqlType.SmallInt;
				case "smallmoney": return SqlType.SmallMoney;
				case "text": return SqlType.Text;
				case "time":
				case "time without time zone": return SqlType.Time;
				case "timestamp":
				case "rowversion": return SqlType.Timestamp;
				case "tinyint": return SqlType.TinyInt;
				case "uniqueidentifier":
				case "uuid": return SqlType.UniqueIdentifier;
				case "varbinary":
				case "bytea": return SqlType.VarBinary;
				case "varchar":
				case "character varying": return SqlType.VarChar;
				case "sql_variant": return SqlType.Variant;
				case "xml": return SqlType.Xml;
				default: return SqlType.Unknown;
			}
		}
	}

	/// <summary>
	/// One column of a results store: its title, the kind of its values and the table column it
	/// shows.
	/// </summary>
	public class ResultField
	{
		private readonly SqlField originalField;

		internal ResultField(SqlField originalField)
		{
			this.originalField = originalField;
		}

		public string Name
		{
			get { return originalField.Name; }
		}

		public FieldType Type
		{
			get { return originalField.BaseType; }
		}

		public Field OriginalField
		{
			get { return originalField; }
		}
	}

	/// <summary>
	/// A binary value.
	/// </summary>
	public class Blob
	{
		private readonly byte[] bytes;

		public Blob(byte[] bytes)
		{
			this.bytes = bytes;
		}

		public byte[] Bytes
		{
			get { return bytes; }
		}

		public override bool Equals(object obj)
		{
			Blob other = obj as Blob;
			if (other == null || other.bytes.Length != bytes.Length)
			{
				return false;
			}
			for (int i = 0; i < bytes.Length; i++)
			{
				if (bytes[i] != other.bytes[i])
				{
					return false;
				}
			}
			return true;
		}

		public override int GetHashCode()
		{
			int hash = bytes.Length;
			foreach (byte b in bytes)
			{
				hash = hash * 31 + b;
			}
			return hash;
		}

		/// <summary>
		/// The bytes in hexadecimal, as a T-SQL binary literal writes them after 0x.
		/// </summary>
		public override string ToString()
		{
			StringBuilder text = new StringBuilder(bytes.Length * 2);
			foreach (byte b in bytes)
			{
				text.Append(b.ToString("X2"));
			}
			return text.ToString();
		}
	}

	/// <summary>
	/// One row of a results store. Its bookmark is its place in the store before any sort, and
	/// stays with it through sorting.
	/// </summary>
	public class Row
	{
		private readonly object[] values;
		private readonly long bookmark;

		internal Row(object[] values, long bookmark)
		{
			this.values = values;
			this.bookmark = bookmark;
		}

		/// <summary>
		/// The values in the order of the store's fields; null for a NULL.
		/// </summary>
		public object[] Values
		{
			get { return values; }
		}

		public long Bookmark
		{
			get { return bookmark; }
		}
	}

	/// <summary>
	/// A row to synchronise: which store of its table it is in, and its bookmark there.
	/// </summary>
	public class SynchronizationRecord
	{
		private readonly ResultsStoreType resultsStoreType;
		private readonly long bookmark;

		public SynchronizationRecord(ResultsStoreType resultsStoreType, long bookmark)
		{
			this.resultsStoreType = resultsStoreType;
			this.bookmark = bookmark;
		}

		public ResultsStoreType ResultsStoreType
		{
			get { return resultsStoreType; }
		}

		public long Bookmark
		{
			get { return bookmark; }
		}
	}
}
