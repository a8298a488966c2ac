/*
 * Holds package versions both in a list kept sorted by creation date and in a table keyed by
 * version ID, and both are filled only through AddVersion. Positional indexing, enumeration and
 * Latest read the sorted list. The Guid indexer reads the table and returns null for an unknown
 * ID.
 */
using System;
using System.Collections;
using System.Resources;
using ZalriLio.DtsCompare.Engine;

[Serializable]
class PackageVersionCollection : IPackageVersions, IEnumerable
{
    #region Private Fields

    private ArrayList versions;
    private IDictionary versionsById;

    internal static readonly ResourceManager resourceManager = new ResourceManager(typeof(PackageVersionCollection));

    #endregion

    #region Construction

    internal PackageVersionCollection()
    {
        versions = new ArrayList();
        this.versionsById = new Hashtable();
    }
    #endregion
    #region IPackageVersions Members

    public bool Contains(IPackageVersion version)
    {
        for (int i = 0, l = versions.Count; i < l; i++)
        {
            // Matches by reference identity, not by value equality.
            if (versions[i] == version)
                return true;
        }
        return false;
    }

    public int Count
    {
        get { return versions.Count; }
    }

    #region IEnumerable Members

    public IEnumerator GetEnumerator()
    {
        return versions.GetEnumerator();
    }

    #endregion
    #region Indexers

    public IPackageVersion this[int index]
    {
        get { return versions[index] as IPackageVersion; }
    }

    public IPackageVersion this[Guid versionId]
    {
        get { return versionsById[versionId] as IPackageVersion; }
    }

    public IPackageVersion Latest
    {
        // Relies on the ascending sort done in AddVersion, so the last item is the newest. On an
        // empty collection the index is -1 and ArrayList throws ArgumentOutOfRangeException.
        get { return versions[versions.Count - 1] as IPackageVersion; }
    }

    #endregion

    #endregion

    #region Internal Methods

    /// <summary>
    /// Adds a new version, ordering by id and ordering by date.
    /// </summary>
    /// <param name="version">New version</param>
    internal void AddVersion(IPackageVersion version)
    {
        // The table is filled first, so a duplicate VersionId makes Hashtable.Add throw before the
        // list changes, and the two stores stay in step.
        this.versionsById.Add(version.VersionId, version);
        versions.Add(version);
        // Re-sorting after every add keeps the list ascending by date. The sort is not stable, so
        // versions with equal creation dates may swap places.
        versions.Sort(new CreationDateComparer());
    }

    #endregion

    #region Implementation

    private class CreationDateComparer : IComparer
    {
        #region IComparer Members

        public int Compare(object x, object y)
        {
            return (x as IPackageVersion).CreationDate.CompareTo((y as IPackageVersion).CreationDate);
        }

        #endregion
    }

    #endregion

    #region IPackageVersions Members


    public bool ContainsVersionStoredIn(object storageLocation)
    {
        if (null == storageLocation)
            throw new ArgumentNullException(resourceManager.GetString("ERR_NULLLOCATION"));

        foreach (IPackageVersion version in versions)
        {
            // Matching uses the argument's Equals, so the argument's type decides what counts as
            // the same location.
            if (storageLocation.Equals(version.StorageLocation))
                return true;
        }
        return false;
    }
    #endregion
}
