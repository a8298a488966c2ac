/*
 * Indexes EnumPropertyMap objects by both the full and the short type name, keeping only types
 * that have at least one enum-typed property. The maps are then used to turn raw numeric values in
 * a property bag back into enum values.
 */
using System.Collections;

internal class EnumReplacementMap
{
	private IDictionary byFullName;
	private IDictionary byName;

	internal EnumReplacementMap( AssemblyTypeEnumerator types )
	{
		this.byFullName = new Hashtable();
		this.byName = new Hashtable();

		EnumPropertyMap item;

		foreach ( System.Type current in types )
		{
			item = new EnumPropertyMap( current );

			if ( item.Count != 0)
			{
				byFullName.Add( current.FullName, item );
				// Hashtable.Add throws ArgumentException on a duplicate key, so two qualifying
				// types with the same short name in different namespaces make construction fail.
				this.byName.Add( current.Name, item );
			}
		}
	}

	internal void ApplyReplacements( PropertyBagWrapper wrapper )
	{
		// The Hashtable indexer returns null for a missing key, so the full-name lookup is tried
		// first and the short-name lookup serves as the fallback.
		EnumPropertyMap erb = ( byFullName[ wrapper.WrappedComTypeName ] as EnumPropertyMap );
		if ( null != erb )
		{
			erb.ApplyEnumValues( wrapper );
			return;
		}

		erb = ( this.byName[ wrapper.WrappedComTypeName ] as EnumPropertyMap );
		if ( null != erb )
		{
			erb.ApplyEnumValues( wrapper );
		}
	}
}
