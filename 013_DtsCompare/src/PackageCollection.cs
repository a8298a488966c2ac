using System;
using System.Collections;
using System.Text;

using ZalriLio.DtsCompare.Engine;

/// <summary>
/// A collection of <see cref="IPackage"/> objects.
/// </summary>
/// <exclude />
internal class PackageCollection : ICollection, IPackages
{
	private ArrayList	m_packages;
	/// <summary>
	/// Keys are mixed: package name strings and package Guids both map to the owning IPackage. A
	/// name and a Guid never collide because they are different key types.
	/// </summary>
	private IDictionary m_lookup;
	/// <summary>
	/// Cache of filtered collections keyed by storage location. It is created on first use and
	/// dropped by Clear.
	/// </summary>
	private IDictionary m_storageLocationFilter;

	internal PackageCollection()
	{
		m_packages = new ArrayList();
		m_lookup = new Hashtable();
	}

	/// <seealso cref="System.Collections.ICollection.IsSynchronized"/>
	public bool IsSynchronized
	{
		get
		{
			return m_packages.IsSynchronized;
		}
	}

	/// <summary>
	/// The number of <see cref="IPackage">packages</see> in this collection.
	/// </summary>
	public int Count
	{
		get
		{
			return m_packages.Count;
		}
	}

	/// <seealso cref="System.Collections.ICollection.CopyTo"/>
	public void CopyTo(Array array, int index)
	{
		m_packages.CopyTo(array, index);
	}

	/// <seealso cref="System.Collections.ICollection.SyncRoot"/>
	public object SyncRoot
	{
		get
		{
			return m_packages.SyncRoot;
		}
	}

	/// <seealso cref="System.Collections.ICollection.GetEnumerator"/>
	public IEnumerator GetEnumerator()
	{
		return m_packages.GetEnumerator();
	}

	/// <summary>
	/// Returns the <see cref="IPackage">package</see> at the given index in this collection.
	/// </summary>
	public IPackage this[int index]
	{
		get
		{
			// A slot that holds something other than an IPackage reads back as null.
			return m_packages[index] as IPackage;
		}
		set
		{
			m_packages[index] = value;
		}
	}

	/// <summary>
	/// Returns the <see cref="IPackage">package</see> whose <see cref="IPackage.PackageId">PackageId</see> matches <paramref name="packageId"/> from this collection, or <see langword="null"/> if no such <see cref="IPackage">package</see> exists.
	/// </summary>
	public IPackage this[Guid packageId]
	{
		get
		{
			// Hashtable returns null for a missing key, so an unknown id gives null rather than
			// throwing.
			return m_lookup[packageId] as IPackage;
		}
	}

	/// <summary>
	/// Returns the <see cref="IPackage">package</see> of the specified name from this collection, or <see langword="null"/> if no such <see cref="IPackage">package</see> exists.
	/// </summary>
	public IPackage this[string packageName]
	{
		get
		{
			return m_lookup[packageName] as IPackage;
		}
	}

	/// <summary>
	/// Returns the <see cref="IPackageVersion">version</see> of the <see cref="IPackage">package</see> whose <see cref="IPackage.PackageId">PackageId</see> matches <paramref name="packageId"/> with a <see cref="IPackageVersion.VersionId">VersionId</see> that matches <paramref name="versionId"/> from this collection, or <see langword="null"/> if no such <see cref="IPackageVersion">version</see> exists.
	/// </summary>
	public IPackageVersion this[Guid packageId, Guid versionId]
	{
		get
		{
			IPackage package = this[packageId];
			// A missing package yields null before Versions is touched.
			return package == null ? null : package.Versions[versionId];
		}
	}

	/// <summary>
	/// Returns the <see cref="IPackageVersion">version</see> of the <see cref="IPackage">package</see> with the specified name with a <see cref="IPackageVersion.VersionId">VersionId</see> that matches <paramref name="versionId"/> from this collection, or <see langword="null"/> if no such <see cref="IPackageVersion">version</see> exists.
	/// </summary>
	public IPackageVersion this[string packageName, Guid versionId]
	{
		get
		{
			IPackage package = this[packageName];
			return package == null ? null : package.Versions[versionId];
		}
	}

	/// <summary>
	/// Returns this collection of packages filtered to only those stored in the storage location.
	/// </summary>
	/// <param name="storageLocation">The storage location to filter by.</param>
	/// <remarks>
	/// This operation will copy the packages into a new collection, which will have
	/// an extra overhead after first use for the lifetime of this <see cref="IPackages"/> collection.
	/// </remarks>
	public IPackages GetPackagesStoredIn(object storageLocation)
	{
		if (storageLocation == null)
			throw new ArgumentNullException(PackageVersionCollection.resourceManager.GetString("ERR_NULLLOCATION"));

		// Once built, a filtered collection is returned for every later call with an equal storage
		// location key.
		if (m_storageLocationFilter == null)
			m_storageLocationFilter = new Hashtable();
		PackageCollection ret = m_storageLocationFilter[storageLocation] as PackageCollection;
		if (ret == null)
		{
			ret = new PackageCollection();
			foreach (IPackage sourcePackage in this)
			{
				if (sourcePackage.ContainsVersionStoredIn(storageLocation))
				{
					// AddPackage maps only the name and LatestPackageID. The loop below also maps
					// every version's PackageId, so the copy can be looked up by any id of the
					// package.
					ret.AddPackage(sourcePackage);
					foreach (IPackageVersion sourcePackageVersion in sourcePackage.Versions)
					{
						// Hashtable.Add throws on a duplicate key. The check skips ids already
						// mapped, such as the LatestPackageID that AddPackage added.
						if (! ret.m_lookup.Contains(sourcePackageVersion.PackageId))
						{
							ret.m_lookup.Add(sourcePackageVersion.PackageId, sourcePackage);
						}
					}
				}
			}
			m_storageLocationFilter.Add(storageLocation, ret);
		}
		return ret;
	}

	/// <summary>
	/// Examines whether a given package is in this <see cref="PackageCollection">Packages</see> collection.
	/// </summary>
	/// <param name="package">The package to look for in this collection.</param>
	/// <returns>true if the specified package exists in this collection.</returns>
	public bool Contains(IPackage package)
	{
		// Matching is by exact, case-sensitive Name, not by reference. A different object with the
		// same name counts as contained, unlike IndexOf.
		for (int i = 0, len = Count; i < len; i++)
		{
			if (this[i].Name == package.Name)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Removes all the current <see cref="IPackage">packages</see> contained in this
	/// <see cref="PackageCollection">Packages</see> collection.
	/// </summary>
	public void Clear()
	{
		m_packages.Clear();
		m_lookup.Clear();
		// Forces filtered collections to be rebuilt from the emptied list on next request.
		m_storageLocationFilter = null;
	}

	/// <summary>
	/// Searches for the specified <paramref name="package"/> in this <see cref="PackageCollection">Packages</see>
	/// collection and returns the zero-based index of the first occurrence.
	/// </summary>
	/// <param name="package">A package contained in this collection.</param>
	/// <returns>The zero-based index of the specified <paramref name="package"/>
	/// in this collection.</returns>
	public int IndexOf(IPackage package)
	{
		return m_packages.IndexOf(package);
	}

	/// <summary>
	/// Inserts a package into the collection maintaining the appropriate sort order.
	/// </summary>
	/// <param name="package">The package to insert.</param>
	private void AddPackage(IPackage package)
	{
		// The whole list is re-sorted after every insert, so it always stays in name order. Each
		// add costs a full sort.
		m_packages.Add(package);
		m_packages.Sort(new PackageNameComparer());
		// Hashtable.Add throws if the name is already present. AddVersion looks the name up first
		// for this reason.
		m_lookup.Add(package.Name, package);
		// If another package already claimed this Guid, the first mapping is kept.
		if (! m_lookup.Contains(package.LatestPackageID))
		{
			m_lookup.Add(package.LatestPackageID, package);
		}
	}

	/// <summary>
	/// Inserts a package version into the collection creating a package of the same name if appropriate.
	/// </summary>
	/// <param name="packageVersion">The package version to insert.</param>
	public void AddVersion(IPackageVersion packageVersion)
	{
		string versionName = packageVersion.Name;
		// Versions are grouped by name: every version with the same name joins one PackageInfoSet.
		PackageInfoSet package1 = this[versionName] as PackageInfoSet;
		if (package1 == null)
		{
			package1 = new PackageInfoSet();
			// The set gets its first version before AddPackage reads its Name and LatestPackageID.
			package1.AddVersion(packageVersion);
			
			AddPackage(package1);
		}
		else
		{
			package1.AddVersion(packageVersion);
		
			// A version can carry a PackageId not yet mapped. The first package to claim an id
			// keeps it.
			if (m_lookup[packageVersion.PackageId] == null)
			{
				m_lookup.Add(packageVersion.PackageId, package1);
			}
		}
	}

	/// <summary>
	/// Private implementation class that represents an <see cref="IComparer"/> for sorting
	/// the packages in a <see cref="PackageCollection"/> collection.
	/// </summary>
	private class PackageNameComparer : IComparer
	{
		/// <seealso cref="System.Collections.IComparer.Compare"/>
		public int Compare(object x,object y)
		{
			// Each name is lowered with its own package's culture before comparing. For example,
			// "beta" and "Alpha" compare as "beta" and "alpha", so Alpha sorts first. A null
			// package would throw NullReferenceException.
			return (x as IPackage).Name.ToLower((x as IPackage).Culture).CompareTo((y as IPackage).Name.ToLower((y as IPackage).Culture));
		}
	}

	/// <seealso cref="System.Collections.IList.IsFixedSize"/>
	public bool IsFixedSize
	{
		get
		{
			return m_packages.IsFixedSize;
		}
	}
}
