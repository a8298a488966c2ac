/*
 * Enumerable set of packages looked up by position, GUID or name, with versions reachable by
 * package and version ID and a subset selected by storage location.
 */
using System;
using System.Collections;

namespace ZalriLio.DtsCompare.Engine
{
    public interface IPackages : IEnumerable
    {
        bool Contains(IPackage package);
        int Count { get; }
        IPackage this[int index] { get; }
        IPackage this[Guid packageId] { get; }
        IPackage this[string packageName] { get; }
        IPackageVersion this[Guid packageId, Guid versionId] { get; }
        IPackageVersion this[string packageName, Guid versionId] { get; }
        IPackages GetPackagesStoredIn(object storageLocation);
    }
}
