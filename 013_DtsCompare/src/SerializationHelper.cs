/*
 * Treats a type as serializable when it implements ISerializable or carries the Serializable flag
 * in its type attributes.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

internal static class SerializationHelper
{
	public static bool IsSerializableType( Type type )
	{
		if ( typeof( ISerializable ).IsAssignableFrom( type ) )
		{
			return true;
		}
		return ( type.Attributes & TypeAttributes.Serializable ) == TypeAttributes.Serializable;
	}
}
