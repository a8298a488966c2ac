/*
 * A comparison result that writes XML and runs its comparison on Compare.
 */
using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.Engine;

internal interface ComparisonBase : IComparisonResult, IXmlSpitter {
	void Compare();
}
