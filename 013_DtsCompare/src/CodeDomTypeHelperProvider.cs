/*
 * Builds CodeDOM method declarations for a helper class that mirrors the signatures of
 * ITypeHelper. The GetProperties dispatcher tests its argument against each candidate type and
 * returns a name-to-value dictionary. AddCollections copies factory-wrapped collection properties
 * into a caller-supplied store. GetRuntimeCallableWrapper maps an object to the first candidate
 * type it matches. EmitDictionaries chooses between reading each type's own Properties collection
 * and emitting one private reader method per interface type. Parameter names and return types are
 * read from ITypeHelper by reflection, because the emitted snippets refer to those parameters by
 * name.
 */
using System;
using System.Collections;
using System.Reflection;
using System.CodeDom;
using ZalriLio.DtsCompare.ObjectModel;

internal class CodeDomTypeHelperProvider : TypeHelperProvider
{
	private ObjectGraph graph;
	private System.Type typeHelperType;
	/// <summary>
	/// Holds CollectionMapping entries; it is not null-checked here and is enumerated each time
	/// GetIgnoredCollections runs.
	/// </summary>
	private IList ignoreCollections;
	private EnumReplacementMap enumReplacementMap;
	/// <summary>
	/// True selects the Properties-collection strategy in GetProperties and AddCollections; false
	/// selects per-type reader methods and leaves AddCollections with an empty body.
	/// </summary>
	private bool emitDictionaries = true;

	internal CodeDomTypeHelperProvider( AssemblyTypeEnumerator possibleTypes, ObjectGraph graph, IList ignoreCollections )
	{
		if ( possibleTypes == null )
		{
			throw new System.ArgumentNullException( "possibleTypes" );
		}
		if ( graph == null )
		{
			throw new System.ArgumentNullException( "graph" );
		}

		// The map is built once, here, by creating an EnumPropertyMap for every enumerated type.
		this.enumReplacementMap = new EnumReplacementMap( possibleTypes );
		this.graph = graph;
		this.typeHelperType = typeof(ZalriLio.DtsCompare.ObjectModel.ITypeHelper);
		this.ignoreCollections = ignoreCollections;
	}

	internal bool EmitDictionaries
	{
		get
		{
			return emitDictionaries;
		}
		set
		{
			emitDictionaries = value;
		}
	}

	public EnumReplacementMap EnumReplacementMap
	{
		get
		{
			return this.enumReplacementMap;
		}
	}

	private string GetPropertiesMethodName( Type type )
	{
		// Each dot in the full name becomes an underscore, so type A.B.C gives
		// GetPropertiesFor_A_B_C. The same name is used for the declaration and for the call
		// emitted in CreateGetPropertiesMethods, so both must keep using this method.
		return "GetPropertiesFor_" + type.FullName.Replace( '.', '_' );
	}

	/// <summary>
	/// Emits a private method that takes the factory and a typed source. It stores each readable
	/// property of the type in a Hashtable under the property's name.
	/// </summary>
	private CodeMemberMethod CreatePropertiesMethod( Type type )
	{
		CodeMemberMethod mm = new CodeMemberMethod();

		mm.Name = this.GetPropertiesMethodName( type );
		mm.Attributes = MemberAttributes.Private | MemberAttributes.Final;
		mm.ReturnType = new CodeTypeReference( typeof( IDictionary ) );
		mm.Parameters.Add( new CodeParameterDeclarationExpression( typeof( IObjectFactory ), "factory" ) );
		mm.Parameters.Add( new CodeParameterDeclarationExpression( type, "source" ) );

		CodeStatementCollection statements = mm.Statements;

		statements.Add( new CodeVariableDeclarationStatement(
			typeof( Hashtable ),
			"dictionary",	// name
			new CodeObjectCreateExpression( typeof( Hashtable ) ) ) );

		// Returns only public, non-hidden getters from the type and its interfaces, one per name,
		// without Properties and Parent.
		IList properties = PropertyReflector.GetReadableProperties( type );
		string code;
		string propGet;

		foreach ( PropertyInfo item in properties )
		{
			code = string.Format( "\"{0}\"", item.Name );

			// COM-typed values are passed through factory.CreateObject so the dictionary holds
			// factory-made objects, not the raw values.
			if ( InteropRules.IsComObject( item ) )
			{
				propGet = string.Format( "factory.CreateObject( source.{0} )",
					PropertyReflector.HasConsistentAccessorTypes( item ) ? item.Name : string.Format( "get_{0}()", item.Name ) );
			}
			else
			{
				propGet = "source." + ( PropertyReflector.HasConsistentAccessorTypes( item ) ? item.Name : string.Format( "get_{0}()", item.Name ) );
			}

			// Each property gets its own try block, so one failing getter stores its exception as
			// that key's value and the remaining properties are still read. Out-of-memory,
			// stack-overflow and execution-engine exceptions are rethrown.
			statements.Add( new CodeSnippetStatement(
@"try
            {
                dictionary[ " + code + @" ] = " + propGet + @";
            }
            catch ( System.OutOfMemoryException )
            {
                throw;
            }
            catch ( System.StackOverflowException )
            {
                throw;
            }
			catch ( System.ExecutionEngineException )
            {
                throw;
            }
            catch ( System.Exception e )
            {
                dictionary[ " + code + @" ] = e;
            }"
			) );
		}

		statements.Add( new CodeMethodReturnStatement(
			new CodeVariableReferenceExpression( "dictionary" )
		) );

		return mm;
	}

	/// <summary>
	/// Looks for a public property named Properties on the type. If there is none, it searches each
	/// interface depth-first and returns the first match, or null when none is found.
	/// </summary>
	private static PropertyInfo FindPropertiesProperty( Type type )
	{
		PropertyInfo pi = type.GetProperty( "Properties" );

		if ( pi == null)
		{
			Type[] inter = type.GetInterfaces();

			if ( inter != null && inter.Length > 0)
			{
				foreach ( Type t in inter )
				{
					pi = FindPropertiesProperty( t );

					if ( pi != null )
					{
						break;
					}
				}
			}
		}

		return pi;
	}

	private static bool HasPropertiesProperty( Type type )
	{
		return !( null == FindPropertiesProperty( type ) );
	}

	private static IList FilterTypesWithProperties( IList types )
	{
		IList list = new ArrayList();

		foreach ( System.Type item in types )
		{
			if ( HasPropertiesProperty( item ) )
			{
				list.Add( item );
			}
		}

		return list;
	}

	/// <summary>
	/// Keeps interfaces only, dropping those that InteropRules treats as COM objects; the per-type
	/// reader methods are built from this list.
	/// </summary>
	private static IList FilterPlainInterfaces( IList types )
	{
		IList list = new ArrayList();

		foreach ( System.Type item in types )
		{
			if ( item.IsInterface && !InteropRules.IsComObject( item ) )
			{
				list.Add( item );
			}
		}

		return list;
	}

	/// <summary>
	/// Returns the per-type reader methods, which exist only when dictionaries are off, followed by
	/// the public GetProperties dispatcher as the last element.
	/// </summary>
	private IList CreateGetPropertiesMethods( IList types )
	{
		IList memberMethods = new ArrayList();

		MethodInfo mi = this.typeHelperType.GetMethod( "GetProperties" );
		ParameterInfo[] pi = mi.GetParameters();
		// The emitted conditions and casts refer to ITypeHelper.GetProperties' second parameter by
		// name, so the declared parameter reuses that exact name; the interface method must have
		// at least two parameters.
		string param = pi[1].Name; // get parameter name

		CodeMemberMethod meth = new CodeMemberMethod();

		meth.Name = "GetProperties";
		meth.Attributes = MemberAttributes.Public | MemberAttributes.Final;
		meth.ReturnType = new CodeTypeReference( mi.ReturnType );
		// The first parameter is always named factory because the snippets and the per-type calls
		// use that literal name.
		meth.Parameters.Add( new CodeParameterDeclarationExpression( typeof( IObjectFactory ), "factory" ) );
		meth.Parameters.Add( new CodeParameterDeclarationExpression( pi[1].ParameterType, param ) );

		CodeStatementCollection methStatements = meth.Statements;

		// returnValue is declared once at the top of the method, and the dictionary-mode branches
		// both fill it and return it.
		if ( emitDictionaries )
		{
			methStatements.Add( new CodeVariableDeclarationStatement(
				typeof( Hashtable ),
				"returnValue",	// name
				new CodeObjectCreateExpression( typeof( Hashtable ) )
			) );
		}
		IList possibleTypes = emitDictionaries ? FilterTypesWithProperties( types ) : FilterPlainInterfaces( types );

		CodeConditionStatement condition;
		CodeStatementCollection trueStatements;
		System.Type item;

		foreach ( System.Type current in possibleTypes )
		{
			item = current as System.Type;

			condition = new CodeConditionStatement();
			// Produces a test such as " item is Ns.Widget ". Tests run in list order and each
			// branch returns, so the first matching type decides the result.
			condition.Condition = new CodeSnippetExpression( string.Format( " {0} is {1} ", param, item.FullName ) );

			trueStatements = condition.TrueStatements;
			if ( emitDictionaries )
			{
				// The local takes the declared type of the Properties property that was found. The
				// loop below names its element type as Property in that type's namespace.
				trueStatements.Add( new CodeVariableDeclarationStatement(
					FindPropertiesProperty( item ).PropertyType,
					"properties",	// name
					new CodeSnippetExpression( string.Format( "( {0} as {1} ).Properties", param, item.FullName ) )
				) );

				// Copies each entry's Value under its Name. A property whose Value throws stores
				// the exception instead, and the three fatal exception kinds are rethrown.
				trueStatements.Add( new CodeSnippetStatement(
@"foreach ( " + FindPropertiesProperty( item ).PropertyType.Namespace + @".Property property in properties )
					{
						try
						{
							returnValue[ property.Name ] = property.Value;
						}
						catch ( System.OutOfMemoryException )
						{
							throw;
						}
						catch ( System.StackOverflowException )
						{
							throw;
						}
						catch ( System.ExecutionEngineException )
						{
							throw;
						}
						catch ( System.Exception e )
						{
							returnValue[ property.Name ] = e;
						}
					}"
				) );

				trueStatements.Add( new CodeMethodReturnStatement(
					new CodeVariableReferenceExpression( "returnValue" )
				) );
			}
			else
			{
				// The private reader method is created alongside the branch that calls it, so
				// every emitted call has a matching declaration in the returned list.
				memberMethods.Add( CreatePropertiesMethod( item ) );

				trueStatements.Add( new CodeMethodReturnStatement(
					new CodeMethodInvokeExpression(
						new CodeMethodReferenceExpression(
							new CodeSnippetExpression( "this" ),
							this.GetPropertiesMethodName( item ) ),
						new CodeSnippetExpression( "factory" ),	// arguments
						new CodeSnippetExpression( string.Format( "{0} as {1}", param, item.FullName ) )
					)
				) );
			}

			methStatements.Add( condition );
		}

		// Reached only when no type test matched, so callers receive null for unknown objects.
		meth.Statements.Add( new CodeMethodReturnStatement(
					new CodeSnippetExpression( "null" )
				) );

		memberMethods.Add( meth );

		return memberMethods;
	}

	/// <summary>
	/// Compares with Type equality, so a mapping applies to exactly that type and not to types that
	/// derive from it or implement it.
	/// </summary>
	private IList GetIgnoredCollections( Type type )
	{
		IList memberNames = new ArrayList();

		foreach ( CollectionMapping mapping in ignoreCollections )
		{
			if ( mapping.ComType == type )
			{
				memberNames.Add( mapping.CollectionName );
			}
		}

		return memberNames;
	}

	/// <summary>
	/// Adds matching properties of the type, then recurses into every interface, appending to the
	/// same result list.
	/// </summary>
	private void CollectCollectionProperties( Type type, IList result )
	{
		IList ignoredCollections = this.GetIgnoredCollections( type );

		// get all the public properties of the type
		PropertyInfo[] pis = type.GetProperties();

		// every non-system IEnumerable property is treated as a collection
		foreach ( PropertyInfo pi in pis )
		{
			// A property counts as a collection when its type is IEnumerable and its full name
			// does not start with "System.". For example, a string property is skipped because its
			// type is System.String. Properties named Properties, names starting with an
			// underscore, and names in the ignore list are also skipped.
			if ( typeof( IEnumerable ).IsAssignableFrom( pi.PropertyType ) && !pi.PropertyType.FullName.StartsWith( "System." )
				&& pi.Name != "Properties" && pi.Name[0] != '_' && !ignoredCollections.Contains( pi.Name ) )
			{
				result.Add( pi );
			}
		}

		// recurse
		Type[] inter = type.GetInterfaces();

		if ( inter != null )
		{
			foreach ( Type t in inter )
			{
				this.CollectCollectionProperties( t, result );
			}
		}
	}

	private IList GetCollectionProperties( Type type )
	{
		IList p = new ArrayList();

		this.CollectCollectionProperties( type, p );

		return p;
	}

	/// <summary>
	/// In dictionary mode, for each type with a Properties property and at least one collection
	/// property, emits a branch that casts the second parameter to obj. Each collection property is
	/// then stored in the third parameter under its own name, after being wrapped by CreateObject
	/// on the first parameter.
	/// </summary>
	private CodeMemberMethod CreateAddCollectionsMethod( IList types )
	{
		CodeMemberMethod result = new CodeMemberMethod();
		MethodInfo mi = this.typeHelperType.GetMethod( "AddCollections" );
		ParameterInfo[] parameters = mi.GetParameters();

		result.Name = "AddCollections";
		result.Attributes = MemberAttributes.Public | MemberAttributes.Final;
		result.ReturnType = new CodeTypeReference( mi.ReturnType );
		result.Parameters.Add( new CodeParameterDeclarationExpression( parameters[0].ParameterType, parameters[0].Name ) );
		result.Parameters.Add( new CodeParameterDeclarationExpression( parameters[1].ParameterType, parameters[1].Name ) );
		result.Parameters.Add( new CodeParameterDeclarationExpression( parameters[2].ParameterType, parameters[2].Name ) );

		if ( emitDictionaries )
		{
			CodeStatementCollection methStatements = result.Statements;
			CodeStatementCollection trueStatements;
			CodeConditionStatement condition;
			CodeTryCatchFinallyStatement tryLock;
			CodeCatchClause cc;
			IList typedObjs = FilterTypesWithProperties( types );
			IList typedProperties;

			foreach ( Type comType in typedObjs )
			{
				typedProperties = GetCollectionProperties( comType );

				// Types with no collection properties get no branch, so objects of those types
				// fall through to the end of the method.
				if ( typedProperties.Count == 0 )
				{
					continue;
				}

				condition = new CodeConditionStatement();
				condition.Condition = new CodeSnippetExpression( string.Format( " {0} is {1} ", parameters[1].Name, comType.FullName ) );
				trueStatements = condition.TrueStatements;

				trueStatements.Add( new CodeVariableDeclarationStatement(
					comType,
					"obj",	// name
					new CodeSnippetExpression( string.Format( "{0} as {1}", parameters[1].Name, comType ) )
				) );

				foreach ( PropertyInfo pi in typedProperties )
				{
					tryLock = new CodeTryCatchFinallyStatement();

					// try
					tryLock.TryStatements.Add( new CodeAssignStatement(
						new CodeSnippetExpression( string.Format( "{0}[ \"{1}\" ]", parameters[2].Name, pi.Name ) ),
						new CodeSnippetExpression( string.Format( "{0}.CreateObject( obj.{1} )", parameters[0].Name, pi.Name ) )
					) );

					// The three fatal exception kinds are rethrown. Any other exception is stored
					// under the collection's key, so one failing collection does not stop the
					// rest.
					cc = new CodeCatchClause( "oome", new CodeTypeReference( typeof( System.OutOfMemoryException ) ) );
					cc.Statements.Add( new CodeThrowExceptionStatement() ); // no args, do a rethrow
					tryLock.CatchClauses.Add( cc );

					cc = new CodeCatchClause( "soe", new CodeTypeReference( typeof( System.StackOverflowException ) ) );
					cc.Statements.Add( new CodeThrowExceptionStatement() ); // no args, do a rethrow
					tryLock.CatchClauses.Add( cc );

					cc = new CodeCatchClause( "eee", new CodeTypeReference( typeof( System.ExecutionEngineException ) ) );
					cc.Statements.Add( new CodeThrowExceptionStatement() ); // no args, do a rethrow
					tryLock.CatchClauses.Add( cc );

					cc = new CodeCatchClause( "e", new CodeTypeReference( typeof( System.Exception ) ) );
					cc.Statements.Add( new CodeAssignStatement(
						new CodeSnippetExpression( string.Format( "{0}[ \"{1}\" ]", parameters[2].Name, pi.Name ) ),
						new CodeSnippetExpression( "e" )
					) );

					tryLock.CatchClauses.Add( cc );

					trueStatements.Add( tryLock );
				}
				// The bare return ends the method after the first matching type, so later type
				// tests never run for that object.
				trueStatements.Add( new CodeMethodReturnStatement() );

				methStatements.Add( condition );
			}
		}

		return result;
	}

	/// <summary>
	/// Emits one test per type in the list's order, such as "if (x is Ns.Widget) return
	/// typeof(Ns.Widget);". An object that matches none returns its own GetType().
	/// </summary>
	private CodeMemberMethod CreateGetRuntimeCallableWrapperMethod( IList types )
	{
		MethodInfo mi = this.typeHelperType.GetMethod( "GetRuntimeCallableWrapper" );
		ParameterInfo[] pi = mi.GetParameters();
		string param = pi[0].Name;

		CodeMemberMethod meth = new CodeMemberMethod();

		meth.Name = "GetRuntimeCallableWrapper";
		meth.Attributes = MemberAttributes.Public | MemberAttributes.Final;
		meth.ReturnType = new CodeTypeReference( mi.ReturnType );
		meth.Parameters.Add( new CodeParameterDeclarationExpression( pi[0].ParameterType, param ) ); // one param

		CodeStatementCollection methStatements = meth.Statements;

		CodeConditionStatement cond;
		System.Type item;
		for ( int i = 0, count = types.Count; i < count; ++i )
		{
			item = types[i] as System.Type;
			cond = new CodeConditionStatement();
			cond.Condition = new CodeSnippetExpression( string.Format( " {0} is {1} ", param, item.FullName ) );

			cond.TrueStatements.Add( new CodeMethodReturnStatement( new CodeSnippetExpression( string.Format( "typeof( {0} )", item.FullName ) ) ) );
			methStatements.Add( cond );
		}

		meth.Statements.Add( new CodeMethodReturnStatement(
			new CodeSnippetExpression( string.Format( "{0}.GetType()", param ) )
		) );

		return meth;
	}

	/// <summary>
	/// Each call builds a new ObjectPropertyReader from the filters; none of the CodeDOM builders
	/// above run on this path.
	/// </summary>
	public ITypeHelper CreateTypeHelperInstance( ZalriLio.DtsCompare.Comparison.Filter.FilterManager filters )
	{
		return new ObjectPropertyReader( filters );
	}
}
