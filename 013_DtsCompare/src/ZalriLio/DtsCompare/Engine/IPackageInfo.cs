/*
 * Read-only details of one package version, such as identifiers, owner, size, encryption, server
 * version and storage location. Several values sit beside a Known or Has flag of matching name,
 * which tells whether that value is present.
 */
using System;
using System.Globalization;

namespace ZalriLio.DtsCompare.Engine
{
    public interface IPackageInfo
    {
        string Name { get; }
        string Description { get; }
        Guid PackageID { get; }
        Guid VersionID { get; }
        DateTime CreationDate { get; }
        PackageArchitecture PackageArchitecture { get; }
        bool IsPackageTypeKnown { get; }
        PackageType PackageType { get; }
        bool HasOwner { get; }
        bool IsOwner { get; }
        string Owner { get; }
        bool IsPackageDataSizeKnown { get; }
        int PackageDataSize { get; }
        bool IsEncryptionStatusKnown { get; }
        bool IsVersionEncrypted { get; }
        bool HasVersionSaveDate { get; }
        DateTime VersionSaveDate { get; }
        SqlServerVersion ServerVersion { get; }
        object StorageLocation { get; }
        CultureInfo Culture { get; }
    }
}
