using System.Collections;

/// <summary>
/// The other half of PackageBindingList: its order and filter, sorting and filtered copies.
/// </summary>
internal partial class PackageBindingList
{
    private DisplayMode listOrder;
    private ComparisonMode listStoreType;

    /// <summary>
    /// A copy of the list with the rows the mode lets through (0 lets every row through).
    /// </summary>
    public static PackageBindingList CreateFiltered(PackageBindingList source, int mode)
    {
        PackageBindingList result = new PackageBindingList(DisplayMode.ByName, (ComparisonMode)mode);
        if (source != null)
        {
            result.CopyPackages(source, (ComparisonMode)mode);
        }
        return result;
    }

    public static PackageBindingList CreateFiltered(PackageBindingList source, int mode, DisplayMode order, ComparisonMode topStoreType)
    {
        PackageBindingList result = new PackageBindingList(order, topStoreType);
        if (source != null)
        {
            result.CopyPackages(source, (ComparisonMode)mode);
        }
        return result;
    }

    /// <summary>
    /// Whether the mode lets the row through: OnlyIn1, OnlyIn2 and InBoth name the three kinds of
    /// row; mode 0 lets all through.
    /// </summary>
    public static bool IsShown(ComparisonItem item, ComparisonMode mode)
    {
        if (mode == ComparisonMode.None)
        {
            return true;
        }
        if (item.InOrigin && item.InModified)
        {
            return (mode & ComparisonMode.InBoth) != 0;
        }
        return (mode & (item.InOrigin ? ComparisonMode.OnlyIn1 : ComparisonMode.OnlyIn2)) != 0;
    }

    private void CopyPackages(PackageBindingList source, ComparisonMode topStoreType)
    {
        packages.Clear();
        foreach (ComparisonItem item in source)
        {
            if (IsShown(item, topStoreType))
            {
                packages.Add(item);
            }
        }
        selectedIndex = source.SelectedIndex;
        SortPackages();
    }

    private void SortPackages()
    {
        if (listOrder == DisplayMode.ByState)
        {
            packages.Sort(new StoreOrderComparer(listStoreType));
        }
        else
        {
            packages.Sort(new StoreComparer(listStoreType));
        }
        RaiseListReset();
    }
}
