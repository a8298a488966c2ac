/*
 * Chooses between the two provider kinds. The simple one only builds the enum map, while the graph
 * one also takes an object graph and an ignored-collection list for its CodeDOM builders.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;

internal static class TypeHelperProviderFactory
{
	public static TypeHelperProvider CreateSimpleProvider( AssemblyTypeEnumerator possibleTypes )
	{
		return new EnumOnlyTypeHelperProvider( possibleTypes );
	}

	public static TypeHelperProvider CreateGraphProvider( AssemblyTypeEnumerator possibleTypes, ObjectGraph graph, IList ignoreCollections )
	{
		return new CodeDomTypeHelperProvider( possibleTypes, graph, ignoreCollections );
	}
}
