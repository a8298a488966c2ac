/*
 * A disposable place packages come from: LoadPackageInformation gathers their data, Packages and
 * the indexers find them by name or GUID, and the CanDeploy members tell whether packages can be
 * deployed from or to it.
 */
using System;
using System.Resources;

namespace ZalriLio.DtsCompare.Engine {
	public interface IPackageSource : IDisposable {

        void LoadPackageInformation();

        System.Globalization.CultureInfo Culture { get; }
        IPackages Packages { get; }
        IPackages GetPackagesStoredIn(object storageLocation);

        bool CanDeployFrom { get; }
        bool CanDeployTo(PackageArchitecture packageArchitecture);
        bool CanDeployTo(IPackage package);
        bool CanDeployTo(IPackageVersion packageVersion);

        IPackage this[string packageName] { get; }
        IPackage this[Guid packageId] { get; }
        IPackageVersion this[string packageName, Guid versionId] { get; }
        IPackageVersion this[Guid packageId, Guid versionId] { get; }
    }
}
