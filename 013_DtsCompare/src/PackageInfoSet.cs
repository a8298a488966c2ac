/*
 * Groups the versions of one package, which a PackageVersionCollection keeps in creation-date
 * order, and answers name, ID and culture questions from the newest version. PackageIDs gathers
 * the distinct package IDs across all versions. GetPackageForLocation builds a new set holding
 * only the versions stored at a given location. Members that read LatestVersion need at least one
 * version added through AddVersion first.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Resources;
using ZalriLio.DtsCompare.Engine;

[Serializable]
class PackageInfoSet : IPackage
{
    #region Construction
    internal PackageInfoSet()
    {
        versions = new PackageVersionCollection();
    }
    #endregion

    #region IPackage Members

    public string Name
    {
        get { return LatestVersion.Name; }
    }

    public Guid LatestPackageID
    {
        get { return LatestVersion.PackageId; }
    }

    public IList PackageIDs
    {
        get
        {
            // A new list is built on each call in creation-date order, and IDs already seen are
            // skipped, so versions with IDs A, B, A give [A, B].
            IList tmp = new ArrayList();
            for (int x = 0, l = versions.Count; x < l; x++)
            {
                Guid id = versions[x].PackageId;
                if (!tmp.Contains(id))
                    tmp.Add(id);
            }
            return tmp;
        }
    }

    public IPackageVersion LatestVersion
    {
        get { return Versions.Latest; }
    }

    public IPackageVersions Versions
    {
        get { return versions; }
    }

    public CultureInfo Culture
    {
        get { return this.LatestVersion.PackageInfo.Culture; }
    }

    public bool ContainsVersionStoredIn(object storageLocation)
    {
        return Versions.ContainsVersionStoredIn(storageLocation);
    }

    public IPackage GetPackageForLocation(object storageLocation)
    {
        if (null == storageLocation)
            throw new ArgumentNullException(PackageVersionCollection.resourceManager.GetString("ERR_NULLLOCATION"));

        // Only versions whose storage location is accepted by the argument's Equals are added to
        // the new set.
        PackageInfoSet tmpPackage = new PackageInfoSet();

        foreach (IPackageVersion version in this.versions)
        {
            if (storageLocation.Equals(version.StorageLocation))
                tmpPackage.AddVersion(version);
        }
        // An empty result is reported as NoVersionsInStorageLocationException instead of being
        // returned as an empty set.
        if (tmpPackage.Versions.Count==0)
            throw new NoVersionsInStorageLocationException(String.Format(resources.GetString("ERR_NOVERSIONSINLOCATION"),this,storageLocation), this, storageLocation);

        return tmpPackage;
    }
    #endregion

    #region Package Internal Methods
    internal void AddVersion(IPackageVersion version)
    {
        versions.AddVersion(version);
    }
    #endregion
    #region Private Fields

    private PackageVersionCollection versions;
    static readonly ResourceManager resources = new ResourceManager(typeof(PackageInfoSet));

    #endregion
}
