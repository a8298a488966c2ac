using System;

namespace ZalriLio.SQLDataCompare.Engine
{
	/// <summary>
	/// The kind of value a field holds, as the value viewers need it: image is any binary value
	/// (held as a Blob), text any character value.
	/// </summary>
	public enum FieldType
	{
		other,
		text,
		number,
		datetime,
		image
	}

	/// <summary>
	/// The SQL Server type of a column. A PostgreSQL column gets the nearest SQL Server type.
	/// </summary>
	public enum SqlType
	{
		Unknown,
		BigInt,
		Binary,
		Bit,
		Char,
		Date,
		DateTime,
		DateTime2,
		DateTimeOffset,
		Decimal,
		Float,
		Image,
		Int,
		Money,
		NChar,
		NText,
		NVarChar,
		Real,
		SmallDateTime,
		SmallInt,
		SmallMoney,
		Text,
		Time,
		Timestamp,
		TinyInt,
		UniqueIdentifier,
		VarBinary,
		VarChar,
		Variant,
		Xml
	}

	/// <summary>
	/// The four classes of rows a table comparison sorts rows into.
	/// </summary>
	public enum ResultsStoreType
	{
		IdenticalRecords,
		DifferentRecords,
		In1Records,
		In2Records
	}

	/// <summary>
	/// Which classes of rows a session shows.
	/// </summary>
	[Flags]
	public enum ComparisonOptions
	{
		Identical = 1,
		Different = 2,
		Missing = 4,
		Additional = 8
	}

	/// <summary>
	/// Options of the synchronisation script.
	/// </summary>
	[Flags]
	public enum SqlOptions
	{
		/// <summary>Foreign key and check constraints are off while a table's rows change.</summary>
		DisableKeys = 2,
		/// <summary>Triggers are off while a table's rows change.</summary>
		DisableTriggers = 4,
		/// <summary>The whole script runs in one transaction, rolled back on the first error.</summary>
		UseTransactions = 8,
		/// <summary>Identity seeds are left as they are. Always so here: inserting explicit identity values moves the seed on its own.</summary>
		IgnoreIdentitySeedIncrementDifferences = 16,
		/// <summary>The script is built on the client from the compared rows. Always so here.</summary>
		RunAtClientSide = 32
	}
}
