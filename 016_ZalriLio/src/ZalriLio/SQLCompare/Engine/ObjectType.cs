namespace ZalriLio.SQLCompare.Engine
{
	/// <summary>
	/// The kinds of database object a comparison can list. The engine reads schemas, tables, views,
	/// stored procedures and functions; the other kinds are named for the programs' lists and icons.
	/// </summary>
	public enum ObjectType
	{
		Table,
		View,
		StoredProcedure,
		Function,
		User,
		Role,
		Schema,
		Default,
		UDT,
		Assembly,
		Contract,
		EventNotification,
		Rule,
		MessageType,
		Queue,
		Route,
		Service,
		ServiceBinding,
		XmlSchemaCollection,
		AsymmetricKey,
		SymmetricKey,
		Certificate,
		Trigger,
		PartitionFunction,
		PartitionScheme,
		Index,
		Catalog,
		Synonym,
		// Kinds the engine lists none of, named by SQL Compare's report and SQL Packager's wizard
		Database,
		Key,
		SqlInlineTableFunction,
		SqlTableFunction,
		ExtendedProperty
	}

	/// <summary>
	/// How an object of database 1 stands to the object of the same name in database 2.
	/// </summary>
	public enum DifferenceType
	{
		/// <summary>In both databases, the same under the comparison's options.</summary>
		Equal,
		/// <summary>In both databases, not the same.</summary>
		Different,
		/// <summary>Only in database 1 (missing from database 2).</summary>
		OnlyIn1,
		/// <summary>Only in database 2 (additional in database 2).</summary>
		OnlyIn2
	}
}
