using System;
using System.ComponentModel;
using System.Collections;

using ZalriLio.DtsCompare.Engine;

// Summary:
//     A read-only bindable list of packages matched by name across two package sources.
internal partial class PackageBindingList : IBindingList,IList,ICollection,IEnumerable
{
    /// <summary>
    /// Holds ComparisonItem rows, one per distinct package name across both sources; filled by
    /// LoadPackages or CopyPackages.
    /// </summary>
    private ArrayList packages;
    /// <summary>
    /// Starts at zero and the setter clamps negatives to zero, so zero also stands for "no
    /// selection".
    /// </summary>
    private int selectedIndex;
    private ListChangedEventHandler listChanged;

    private PackageBindingList(DisplayMode order, ComparisonMode topStoreType)
    {
        // Package list.
        packages = new ArrayList();

        // No selection index.
        selectedIndex = 0;

        // Properties
        listOrder = order;
        listStoreType = topStoreType;
    }

    // Returns:
    //     A new list holding the packages of both sources.
    public static PackageBindingList CreateFromSources(IPackageSource source, IPackageSource target, DisplayMode order, ComparisonMode topStoreType)
    {
        PackageBindingList result;


        // The list is built empty with its order and store type fixed first, then loaded, then
        // sorted, so the sort sees the final order setting.
        result = new PackageBindingList(order, topStoreType);

        result.LoadPackages(source,
                 target);

        // Hashtable enumeration order is unspecified, so this sort is what gives the rows a stable
        // display order.
        result.SortPackages();

        // Return the result.
        return result;
    }

    // Returns:
    //     A new list filled from an existing one, keeping its order and store type.
    public static PackageBindingList CreateFromList(PackageBindingList source, ComparisonMode topStoreType)
    {
        PackageBindingList result;


        // Result.
        result = new PackageBindingList(source.Order,
                        source.TopStoreType);

        // The new list takes the source's order and store type, while topStoreType is only passed
        // to the copy step.
        result.CopyPackages(source,
                 topStoreType);

        return result;
    }

    // Returns:
    //     A new list filled from an existing one, with the given order and store type.
    public static PackageBindingList CreateMerged(PackageBindingList source, ComparisonMode topStoreType, DisplayMode order, ComparisonMode topStoreType2)
    {
        // The constructor gets order and topStoreType2, while the copy step gets topStoreType; the
        // two store types can differ.
        PackageBindingList result;

        // Create a package list.
        result = new PackageBindingList(order,
                        topStoreType2);

        // Fill package list.
        result.CopyPackages(source,
                 topStoreType);

        return result;
    }

    // Returns:
    //     The order of the list.
    public DisplayMode Order
    {
        get
        {
            return listOrder;
        }
    }

    // Returns:
    //     The store type of the list.
    public ComparisonMode TopStoreType
    {
        get
        {
            return listStoreType;
        }
    }

    /// <summary>
    /// Merges by package name: a name on one side only gives a row with a null package on the other
    /// side. Example: left {A,B} and right {B,C} give rows A(left only), B(both), C(right only).
    /// </summary>
    private void LoadPackages(IPackageSource source, IPackageSource target)
    {
        // Clear current packages
        packages.Clear();

        // Merge package sources.
        Hashtable collection;
        ComparisonItem current;

        collection = new Hashtable();

        // Source packages: Just store them in the table.
        if (source != null)
        {
            // A duplicate name within the left source overwrites the earlier entry, so only the
            // last one is kept.
            foreach (IPackage package in source.Packages)
            {
                current = new ComparisonItem(package,
                                 null);
                collection[package.Name] = current;
            }
        }

        // Target packages: Match them against what we have in the table.
        if (target != null)
        {
            foreach (IPackage package in target.Packages)
            {
                // See if a matching package exists in the set.
                current = (ComparisonItem) collection[package.Name];

                // No matching package, add a new one.
                if (current == null)
                {
                    current = new ComparisonItem(null,
                                     package);
                    collection[package.Name] = current;
                }
                else
                {
                    // Some matching, create a new one that is completed.
                    current = new ComparisonItem(current.LeftPackage,
                                     package);
                    collection[package.Name] = current;
                }
            }
        }

        // Fill in package list.
        foreach (DictionaryEntry entry in collection)
        {
            // Rows come out in Hashtable order here; SortPackages is relied on to order them
            // afterwards.
            packages.Add(((ComparisonItem) entry.Value));
        }

    }

    // Returns:
    //     The selected index, never below zero.
    public int SelectedIndex
    {
        get
        {
            return selectedIndex;
        }
        set
        {
            // Negative values become zero, so the selection never points before the first row.
            selectedIndex = Math.Max(0,
                         value);
        }
    }

    // Returns:
    //     A System.Collections.IEnumerator that can be used to iterate through the collection.
    public IEnumerator GetEnumerator()
    {
        return packages.GetEnumerator();
    }

    // Exceptions:
    //   System.NotSupportedException:
    public void AddIndex(PropertyDescriptor property)
    {
        throw new NotSupportedException();
    }

    // Returns:
    //     true if System.ComponentModel.IBindingList.AddNew can be used to add items
    //     to the list; otherwise, false.
    public bool AllowNew
    {
        get
        {
            return false;
        }
    }

    // Exceptions:
    //   System.NotSupportedException:
    public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    public PropertyDescriptor SortProperty
    {
        get
        {
            throw new NotSupportedException();
        }
    }

    // Exceptions:
    //   System.NotSupportedException:
    public int Find(PropertyDescriptor property, object key)
    {
        throw new NotSupportedException();
    }

    // Returns:
    //     true if the list supports sorting; otherwise, false. The default is false.
    public bool SupportsSorting
    {
        get
        {
            return false;
        }
    }

    // Returns:
    //     true if the list is sorted; otherwise, false. The default is false.
    public bool IsSorted
    {
        get
        {
            return false;
        }
    }

    // Returns:
    //     true if items can be removed from the list; otherwise, false.
    public bool AllowRemove
    {
        get
        {
            return false;
        }
    }

    // Returns:
    //     true if the list supports searching; otherwise, false. The default is false.
    public bool SupportsSearching
    {
        get
        {
            return false;
        }
    }

    // Returns:
    //     One of the System.ComponentModel.ListSortDirection values.
    public ListSortDirection SortDirection
    {
        get
        {
            return ListSortDirection.Ascending;
        }
    }

    // Summary:
    //     Occurs when the list changes or an item in the list changes.
    public event ListChangedEventHandler ListChanged
    {
        // Synchronized locks on the instance so concurrent subscribe and unsubscribe do not lose
        // handlers.
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        add
        {
            listChanged += value;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        remove
        {
            listChanged -= value;
        }
    }

    /// <summary>
    /// Sends a Reset notice so bound controls reload every row; nothing is sent when there are no
    /// subscribers.
    /// </summary>
    private void RaiseListReset()
    {
        if (listChanged != null)
        {
            listChanged(this,
                       new ListChangedEventArgs(ListChangedType.Reset,
                                               0,
                                               0));
        }
    }

    // Returns:
    //     true if this list provides events for change notification; otherwise, false.
    public bool SupportsChangeNotification
    {
        get
        {
            // Reports false even though ListChanged can be raised, so binders may not subscribe to
            // it.
            return false;
        }
    }

    // Exceptions:
    //   System.NotSupportedException:
    public void RemoveSort()
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    public object AddNew()
    {
        throw new NotSupportedException();
    }

    // Returns:
    //     true if editing is supported on the index; otherwise, false.
    public bool AllowEdit
    {
        get
        {
            return false;
        }
    }

    // Exceptions:
    //   System.NotSupportedException:
    public void RemoveIndex(System.ComponentModel.PropertyDescriptor property)
    {
        throw new NotSupportedException();
    }

    // Returns:
    //     true if the System.Collections.IList is read-only; otherwise, false.
    public bool IsReadOnly
    {
        get
        {
            return true;
        }
    }

    // Arguments:
    //   index:
    //     The index of element to get or set.
    //
    // Returns:
    //     The element at the specified index.
    public object this[int index]
    {
        get
        {
            return packages[index];
        }
        set
        {
            // The setter and RemoveAt still change the list although IsReadOnly reports true.
            packages[index] = value;
        }
    }

    // Arguments:
    //   index:
    //     The zero-based index of the item to remove.
    public void RemoveAt(int index)
    {
        packages.RemoveAt(index);
    }

    // Exceptions:
    //   System.NotSupportedException:
    public void Insert(int index, object value)
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    public void Remove(object value)
    {
        throw new NotSupportedException();
    }

    // Arguments:
    //   value:
    //     The System.Object to locate in the System.Collections.IList.
    //
    // Returns:
    //     true if the System.Object is found in the System.Collections.IList; otherwise,
    //     false.
    public bool Contains(object value)
    {
        return packages.Contains(value);
    }

    // Exceptions:
    //   System.NotSupportedException:
    public void Clear()
    {
        throw new NotSupportedException();
    }

    // Arguments:
    //   value:
    //     The System.Object to locate in the System.Collections.IList.
    //
    // Returns:
    //     The index of value if found in the list; otherwise, -1.
    public int IndexOf(object value)
    {
        return packages.IndexOf(value);
    }

    // Exceptions:
    //   System.NotSupportedException:
    public int Add(object value)
    {
        throw new NotSupportedException();
    }

    // Returns:
    //     true if the System.Collections.IList has a fixed size; otherwise, false.
    public bool IsFixedSize
    {
        get
        {
            return false;
        }
    }

    // Returns:
    //     true if access to the System.Collections.ICollection is synchronized (thread-safe);
    //     otherwise, false.
    public bool IsSynchronized
    {
        get
        {
            return false;
        }
    }

    // Returns:
    //     The number of elements contained in the System.Collections.ICollection.
    public int Count
    {
        get
        {
            return packages.Count;
        }
    }

    // Exceptions:
    //   System.NotSupportedException:
    public void CopyTo(Array array, int index)
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    public object SyncRoot
    {
        get
        {
            throw new NotSupportedException();
        }
    }
}
