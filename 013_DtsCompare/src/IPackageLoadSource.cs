/*
 * Checks a package version's load and password state, and loads it quickly or fully, optionally
 * forcing a reload, returning a wrapper object.
 */
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.ObjectModel;

internal interface IPackageLoadSource {
	bool IsLoaded(IPackageVersion packageVersion);
	bool IsPasswordCorrect(IPackageVersion packageVersion);
	IWrapperObject QuickLoad(IPackageVersion packageVersion, bool forceReload);
	IWrapperObject FullLoad(IPackageVersion packageVersion, bool forceReload);
}
