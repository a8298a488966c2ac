using System;
using System.Collections;

// Finds the enum-typed properties of a type so that raw numeric property
// values can be converted back to their enum types.
internal class EnumPropertyMap
{
	private System.Type wrappedType;
	private IDictionary enumProperties;

	/// <summary>
	/// Throws if the same property name appears twice among readable properties, though the
	/// reflector keeps names unique.
	/// </summary>
	internal EnumPropertyMap( System.Type type )
	{
		if ( null == type )
		{
			throw new ArgumentNullException( "type" );
		}

		wrappedType = type;
		enumProperties = new Hashtable();

		// use reflection to get recursively all readable properties of the type

		// Note the assumptions made:
		// 1. properties only (so this class will not work with backing fields)
		// 2. all properties based on an enum have a public property getter

		IList properties = PropertyReflector.GetReadableProperties( type );
		Type type_return;
		System.Reflection.MethodInfo get;

		foreach ( System.Reflection.PropertyInfo propInfo in properties )
		{
			if ( PropertyReflector.HasConsistentAccessorTypes( propInfo ) )
			{
				type_return = propInfo.PropertyType;
			}
			else
			{
				// accessor types differ, so use the public getter's return type, or skip the property
				get = propInfo.GetGetMethod( false );

				if ( null == get )
				{
					continue;
				}

				type_return = get.ReturnType;
			}

			// if the type is an enum, identify it and store it for later replacement
			if ( type_return.IsEnum )
			{
				enumProperties.Add( propInfo.Name, type_return );
			}
		}
	}

	internal System.Type WrappedType
	{
		get
		{
			return this.wrappedType;
		}
	}

	internal int Count
	{
		get
		{
			return this.enumProperties.Count;
		}
	}

	/// <summary>
	/// Only non-null value types are converted, e.g. an int 2 becomes the enum member with value 2
	/// of the stored enum type.
	/// </summary>
	internal void ApplyEnumValues( PropertyBagWrapper wrapper )
	{
		object value;
		System.Type type;

		foreach ( string name in enumProperties.Keys )
		{
			if ( wrapper.Contains( name ) )
			{
				value = wrapper[ name ];

				if ( null != value )
				{
					if ( value is System.ValueType )
					{
						type = enumProperties[ name ] as System.Type;
						try
						{
							wrapper.SetProperty( name, System.Enum.ToObject( type, value ) );
						}
						catch ( ArgumentException )
						{
							// values that cannot be converted are left unchanged
						}
					}
				}
			}
		}
	}
}
