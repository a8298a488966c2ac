/*
 * Keeps a list of package infos that is filled through AddPackageInfo and read by index or by
 * enumeration. SortPackageInfos reorders that list in place by lower-cased name, so an index taken
 * before sorting may point at a different entry afterwards.
 */
using System;
using System.Collections;
using ZalriLio.DtsCompare.Engine;

[Serializable]
class PackageInfoCollection : IPackageInfos, IEnumerable
{
    #region Private Fields

    private ArrayList infos;

    #endregion

    #region Construction
    internal PackageInfoCollection()
    {
        infos = new ArrayList();
    }
    #endregion
    #region IPackageInfos Members

    public int Count
    {
        get { return infos.Count; }
    }

    public IPackageInfo this[int index]
    {
        // The as cast yields null instead of throwing when the stored item is not an IPackageInfo.
        get { return infos[index] as IPackageInfo; }
    }

    #region IEnumerable Members

    public IEnumerator GetEnumerator()
    {
        return infos.GetEnumerator();
    }

    #endregion
    #endregion

    #region Internal Methods
    /// <summary>
    /// Adds a new package info to the list. Used internally
    /// </summary>
    internal void AddPackageInfo(IPackageInfo info)
    {
        infos.Add(info);
    }

    /// <summary>
    /// Sorts packages by name, using culture-specific comparison.
    /// </summary>
    internal void SortPackageInfos()
    {
        infos.Sort(new PackageInfoNameComparer());
    }
    #endregion

    private class PackageInfoNameComparer : IComparer
    {
        #region IComparer Members

        public int Compare(object x, object y)
        {
            // Each name is lower-cased with its own package's culture and then compared with
            // String.CompareTo, so "Beta" and "beta" both become "beta" and compare as 0.
            return (x as IPackageInfo).Name.ToLower((x as IPackageInfo).Culture).CompareTo((y as IPackageInfo).Name.ToLower((y as IPackageInfo).Culture));
        }

        #endregion
    }
}
