/*
 * Event arguments for the left and right package-located events: the comparison item that was
 * matched, plus the package and version found for it.
 */
using System;
using ZalriLio.DtsCompare.Engine;

internal class PackageLocatedEventArgs : EventArgs
{
	//fields
	private ComparisonItem located;
	private IPackage foundPackage;
	private IPackageVersion foundVersion;
	private bool handled;
	private bool cancelled;

	//constructors
	public PackageLocatedEventArgs(ComparisonItem locatedPackage, IPackage package, IPackageVersion version)
	{
		located = locatedPackage;
		foundPackage = package;
		foundVersion = version;
		// Both flags start false, and this class offers only getters for them.
		handled = false;
		cancelled = false;
	}

	//public methods
	public ComparisonItem GetLocatedPackage()
	{
		return located;
	}
	public IPackage GetPackage()
	{
		return foundPackage;
	}
	public IPackageVersion GetVersion()
	{
		return foundVersion;
	}
	public bool IsHandled()
	{
		return handled;
	}
	public bool IsCancelled()
	{
		return cancelled;
	}
}
