/*
 * Gathers the readable properties of a type and of all its interfaces, and checks whether a
 * property's accessors agree on its type. Collection walks the type first and then each interface
 * depth-first, keeping only the first property seen under each name. It skips Properties and
 * Parent, properties without a public getter, and getters whose TypeLibFunc attribute carries the
 * hidden flag.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;

internal static class PropertyReflector
{
	/// <summary>
	/// These names are never returned by GetReadableProperties, so code built from its results
	/// never reads them.
	/// </summary>
	private static readonly IList ExcludedPropertyNames = new string[] {  "Properties", "Parent" };

	private static bool IsVisibleGetter( MethodInfo method )
	{
		// All attributes, including inherited ones, are fetched and filtered here by type.
		object[] a = method.GetCustomAttributes( true ); // it is too expensive to request specific attributes

		TypeLibFuncAttribute func;

		foreach ( object o in a )
		{
			func = o as TypeLibFuncAttribute;

			// A getter is hidden only when the FHidden bit is set; any other TypeLibFunc flags
			// leave it visible.
			if ( func != null && ( func.Value & TypeLibFuncFlags.FHidden ) == TypeLibFuncFlags.FHidden )
			{
				return false;
			}
		}

		return true;
	}

	private static bool ContainsPropertyNamed( IList list, PropertyInfo property )
	{
		string name = property.Name;

		foreach ( PropertyInfo pi in list )
		{
			if ( pi.Name == name )
			{
				return true;
			}
		}

		return false;
	}

	private static void CollectReadableProperties( Type type, IList i )
	{
		PropertyInfo[] pi = type.GetProperties();

		if ( pi != null )
		{
			bool isPublic;
			MethodInfo[] metaInfos;

			foreach ( PropertyInfo pin in pi )
			{
				isPublic = false;

				if ( !ExcludedPropertyNames.Contains( pin.Name ) && pin.CanRead )
				{
					metaInfos = pin.GetAccessors( false ); // being false looks for only public getters and setters

					if ( metaInfos != null )
					{
						foreach ( MethodInfo mi in metaInfos )
						{
							// The prefix test is case-insensitive and stops at the first getter
							// found, whose visibility decides the property.
							if ( mi.Name.ToLower().StartsWith( "get_" ) )
							{
								isPublic = IsVisibleGetter( mi );
								break;
							}
						}
					}

					// determine if we have already added a property of this name
					if ( isPublic && !ContainsPropertyNamed( i, pin ) )
					{
						// Because a type's own properties are gathered before its interfaces are
						// visited, a class property shadows an interface property of the same
						// name.
						i.Add( pin );
					}
				}
			}
		}

		Type[] inter = type.GetInterfaces();

		if ( inter != null )
		{
			foreach ( Type t in inter )
			{
				CollectReadableProperties( t, i );
			}
		}
	}

	internal static IList GetReadableProperties( Type t )
	{
		IList list = new ArrayList();

		CollectReadableProperties( t, list );

		return list;
	}

	/// <summary>
	/// Compares the declared property type with the getter's return type and with each
	/// single-parameter setter's parameter type; setters with more parameters are ignored. For
	/// example, an int property whose getter returns object gives false. A property with no public
	/// accessors gives true.
	/// </summary>
	internal static bool HasConsistentAccessorTypes( PropertyInfo p )
	{
		Type t = p.PropertyType;

		ArrayList pis = new ArrayList();

		foreach ( MethodInfo mi in p.GetAccessors() )
		{
			if ( mi.Name.ToLower().StartsWith( "get_" ) )
			{
				pis.Add( mi.ReturnType );
			}
			else if ( mi.Name.ToLower().StartsWith( "set_" ) )
			{
				ParameterInfo[] pi = mi.GetParameters();

				if ( pi.Length == 1 )
				{
					pis.Add( pi[0].ParameterType );
				}
			}
		}

		foreach ( Type ty in pis )
		{
			if ( t != ty )
			{
				return false;
			}
		}
		return true;
	}
}
