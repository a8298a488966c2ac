using System;
using System.Collections;

/// <summary>
/// Orders package rows by name, ignoring case.
/// </summary>
internal partial class StoreComparer
{
    private ComparisonMode topStoreType;

    public int Compare(object x, object y)
    {
        return string.Compare(((ComparisonItem)x).Name, ((ComparisonItem)y).Name, StringComparison.OrdinalIgnoreCase);
    }
}

/// <summary>
/// Orders package rows by state (pending, different, identical, only in one, only in two), then by name.
/// </summary>
internal partial class StoreOrderComparer
{
    private ComparisonMode topStoreType;

    public int Compare(object x, object y)
    {
        ComparisonItem a = (ComparisonItem)x;
        ComparisonItem b = (ComparisonItem)y;
        int order = a.GetState().CompareTo(b.GetState());
        if (order != 0)
        {
            return order;
        }
        return string.Compare(a.Name, b.Name, StringComparison.OrdinalIgnoreCase);
    }
}
