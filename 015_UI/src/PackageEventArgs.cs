/*
 * Event arguments carrying the comparison item for the package-selected event.
 */
using System;
using ZalriLio.SQL.Shared;

internal class PackageEventArgs : EventArgs
{
	//fields
	private ComparisonItem item;

	// constructor
	public PackageEventArgs(ComparisonItem package)
	{
		item = package;
	}

	public ComparisonItem GetPackage()
	{
		return item;
	}
}
