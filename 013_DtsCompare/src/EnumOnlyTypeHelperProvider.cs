/*
 * Supplies only the enum replacement map, which is built once from every enumerated type in the
 * constructor. It hands out a new ObjectPropertyReader for each filter set and generates no code.
 */
using System.CodeDom;
using ZalriLio.DtsCompare.ObjectModel;

internal class EnumOnlyTypeHelperProvider : TypeHelperProvider
{
	private EnumReplacementMap enumReplacementMap;

	internal EnumOnlyTypeHelperProvider( AssemblyTypeEnumerator possibleTypes )
	{
		if ( null == possibleTypes )
		{
			throw new System.ArgumentNullException( "possibleTypes" );
		}

		enumReplacementMap = new EnumReplacementMap( possibleTypes );
	}

	public EnumReplacementMap EnumReplacementMap
	{
		get
		{
			return this.enumReplacementMap;
		}
	}

	public ITypeHelper CreateTypeHelperInstance( ZalriLio.DtsCompare.Comparison.Filter.FilterManager filters )
	{
		return new ObjectPropertyReader( filters );
	}
}
