/*
 * One stored version of a package with its identity, selection, password state and load state;
 * QuickLoad and FullLoad return the loaded object as a wrapper, and Loaded and LoadingFailed
 * events accompany loading.
 */
using System;
using ZalriLio.DtsCompare.ObjectModel;

namespace ZalriLio.DtsCompare.Engine
{
    public interface IPackageVersion
    {
        string Name { get; }
        Guid PackageId { get; }
        Guid VersionId { get; }
        string Description { get; }
        DateTime CreationDate { get; }
        object StorageLocation { get; }
        IPackageInfo PackageInfo { get; }
        bool IsSelected { get; set; }

        PackageAccessProtection AccessProtection { get; }
        string Password { get; set; }
        bool NeedsPassword { get; }
        bool IsPasswordCorrect();

        event EventHandler Loaded;
        event EventHandler LoadingFailed;

        bool FailedToLoad { get; }
        PackageLoaderException LoadException { get; }
        bool IsLoaded { get; }

        IWrapper QuickLoad(bool forceReload);
        IWrapper FullLoad(bool forceReload);
    }
}
