using System;
using System.ComponentModel;
using System.Collections;

// Summary:
//     Exposes the packages of both compared sources as one read-only list.
internal class CombinedPackageList : System.ComponentModel.IBindingList,System.Collections.IList,System.Collections.ICollection,System.Collections.IEnumerable
{
    private ListChangedEventHandler listChanged;

    // Summary:
    //     Occurs when the list changes or an item in the list changes.
    public event ListChangedEventHandler ListChanged
    {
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

    // Returns:
    //     An System.Collections.IEnumerator that can be used to iterate through
    //     the System.Collections.IEnumerable.
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
        // Each call gives a fresh enumerator over the left packages followed by the right ones.
        return new CombinedPackageEnumerator();
    }

    // Exceptions:
    //   System.NotSupportedException:
    void System.Collections.ICollection.CopyTo(System.Array array, int index)
    {
        throw new NotSupportedException();
    }

    // Returns:
    //     The number of elements contained in the
    //     System.Collections.ICollection.
    int System.Collections.ICollection.Count
    {
        get
        {
            // Counts both sides with no merge by name, so a package present on both sides is
            // counted twice. Example: 3 left and 2 right give 5.
            return ComparisonApp.GetActivityLog().GetLeftPackageSource().Packages.Count+ComparisonApp.GetActivityLog().GetRightPackageSource().Packages.Count;
        }
    }

    // Returns:
    //     true if access to the System.Collections.ICollection is
    //     synchronized (thread-safe); otherwise, false.
    bool System.Collections.ICollection.IsSynchronized
    {
        get
        {
            return false;
        }
    }

    // Returns:
    //     An object that can be used to synchronize access to
    //     the System.Collections.ICollection.
    object System.Collections.ICollection.SyncRoot
    {
        get
        {
            // No sync root is offered, so callers cannot lock on it.
            return null;
        }
    }

    // Exceptions:
    //   System.NotSupportedException:
    int System.Collections.IList.Add(object obj)
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    void System.Collections.IList.Clear()
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    bool System.Collections.IList.Contains(object obj)
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    int System.Collections.IList.IndexOf(object obj)
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    void System.Collections.IList.Insert(int i, object obj)
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    void System.Collections.IList.Remove(object obj)
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    void System.Collections.IList.RemoveAt(int i)
    {
        throw new NotSupportedException();
    }

    // Returns:
    //     true if the System.Collections.IList has a fixed size;
    //     otherwise, false.
    bool System.Collections.IList.IsFixedSize
    {
        get
        {
            return false;
        }
    }

    // Returns:
    //     true if the System.Collections.IList is read-only; otherwise,
    //     false.
    bool System.Collections.IList.IsReadOnly
    {
        get
        {
            return true;
        }
    }

    // Arguments:
    //   i:
    //     The zero-based index of the element to get or set.
    //
    // Returns:
    //     The element at the specified index.
    //
    // Exceptions:
    //   System.NotSupportedException:
    public object this[int i]
    {
        get
        {
            // Indexes run through the left packages first and then the right ones. Example: with 3
            // left packages, index 4 maps to right index 1.
            int sourcePackageCount;

            sourcePackageCount = ComparisonApp.GetActivityLog().GetLeftPackageSource().Packages.Count;

            // An index past both sides, or a negative one, is left to the underlying collections
            // to reject.
            if (i < sourcePackageCount)
            {
                return ComparisonApp.GetActivityLog().GetLeftPackageSource().Packages[i];
            }
            else
            {
                return ComparisonApp.GetActivityLog().GetRightPackageSource().Packages[i - sourcePackageCount];
            }
        }
        set
        {
            throw new NotSupportedException();
        }
    }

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

    // IBindingList implementation.
    // Returns:
    //     true if editing is supported on the index; otherwise,
    //     false.
    bool System.ComponentModel.IBindingList.AllowEdit
    {
        get
        {
            return false;
        }
    }

    // Returns:
    //     true if System.ComponentModel.IBindingList.AddNew can be
    //     used to add items to the list; otherwise, false.
    bool System.ComponentModel.IBindingList.AllowNew
    {
        get
        {
            return false;
        }
    }

    // Returns:
    //     true if items can be removed from the list; otherwise,
    //     false.
    bool System.ComponentModel.IBindingList.AllowRemove
    {
        get
        {
            return false;
        }
    }

    // Exceptions:
    //   System.NotSupportedException:
    bool System.ComponentModel.IBindingList.IsSorted
    {
        get
        {
            // Unlike SupportsSorting, IsSorted throws instead of returning false, so a binder that
            // reads it gets an exception.
            throw new NotSupportedException();
        }
    }

    // Exceptions:
    //   System.NotSupportedException:
    System.ComponentModel.ListSortDirection System.ComponentModel.IBindingList.SortDirection
    {
        get
        {
            throw new NotSupportedException();
        }
    }

    // Exceptions:
    //   System.NotSupportedException:
    System.ComponentModel.PropertyDescriptor System.ComponentModel.IBindingList.SortProperty
    {
        get
        {
            throw new NotSupportedException();
        }
    }

    // Returns:
    //     true if this list provides events for change notification;
    //     otherwise, false.
    bool System.ComponentModel.IBindingList.SupportsChangeNotification
    {
        get
        {
            return false;
        }
    }

    // Returns:
    //     true if the list supports searching; otherwise, false.
    //     The default is false.
    bool System.ComponentModel.IBindingList.SupportsSearching
    {
        get
        {
            return false;
        }
    }

    // Returns:
    //     true if the list supports sorting; otherwise, false.
    //     The default is false.
    bool System.ComponentModel.IBindingList.SupportsSorting
    {
        get
        {
            return false;
        }
    }

    // Exceptions:
    //   System.NotSupportedException:
    void System.ComponentModel.IBindingList.AddIndex(PropertyDescriptor property)
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    object System.ComponentModel.IBindingList.AddNew()
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    void System.ComponentModel.IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection dir)
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    int System.ComponentModel.IBindingList.Find(PropertyDescriptor property, object key)
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    void System.ComponentModel.IBindingList.RemoveIndex(System.ComponentModel.PropertyDescriptor property)
    {
        throw new NotSupportedException();
    }

    // Exceptions:
    //   System.NotSupportedException:
    void System.ComponentModel.IBindingList.RemoveSort()
    {
        throw new NotSupportedException();
    }
}
