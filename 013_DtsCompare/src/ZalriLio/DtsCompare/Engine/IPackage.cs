/*
 * A named package with all its versions and IDs, the latest one singled out, plus lookups by
 * storage location.
 */
using System;
using System.Collections;
using System.Globalization;

namespace ZalriLio.DtsCompare.Engine
{
    public interface IPackage
    {
        string Name { get; }
        Guid LatestPackageID { get; }
        IList PackageIDs { get; }
        IPackageVersion LatestVersion { get; }
        IPackageVersions Versions { get; }
        CultureInfo Culture { get; }

        bool ContainsVersionStoredIn(object storageLocation);
        IPackage GetPackageForLocation(object storageLocation);
    }
}
