/*
 * Enumerable set of package versions, reachable by position, by version GUID, or as the latest.
 */
using System;
using System.Collections;

namespace ZalriLio.DtsCompare.Engine
{
    public interface IPackageVersions : IEnumerable
    {
        bool Contains(IPackageVersion version);
        int Count { get; }
        IPackageVersion this[int index] { get; }
        IPackageVersion this[Guid versionId] { get; }
        IPackageVersion Latest { get; }
        bool ContainsVersionStoredIn(object storageLocation);
    }
}
