/*
 * Supplies an enum replacement map and creates type helpers for a filter manager.
 */
using ZalriLio.DtsCompare.Comparison.Filter;
using ZalriLio.DtsCompare.ObjectModel;

internal interface TypeHelperProvider {
	EnumReplacementMap EnumReplacementMap { get; }
	ITypeHelper CreateTypeHelperInstance(FilterManager filters);
}
