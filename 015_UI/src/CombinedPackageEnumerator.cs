using System.Collections;

using ZalriLio.DtsCompare.Engine;

// Summary:
//     An enumerator that iterates both source and target packages.
internal class CombinedPackageEnumerator : IEnumerator
{
    IEnumerator sourceEnumerator;
    IEnumerator targetEnumerator;
    bool onTarget;
    // Summary:
    //     Default constructor:
    public CombinedPackageEnumerator()
    {
        // Both enumerators are taken at construction, so changing either source's packages
        // afterwards affects this enumeration.
        sourceEnumerator = ((IEnumerable)ComparisonApp.GetActivityLog().GetLeftPackageSource().Packages).GetEnumerator();
        targetEnumerator = ((IEnumerable)ComparisonApp.GetActivityLog().GetRightPackageSource().Packages).GetEnumerator();
        onTarget = false;
    }

    // Returns:
    //     The current element in the collection.
    object System.Collections.IEnumerator.Current
    {
        get
        {
            if (onTarget == false)
            {
                return sourceEnumerator.Current;
            }
            else
            {
                return targetEnumerator.Current;
            }
        }
    }

    // Returns:
    //     true if the enumerator was successfully advanced to the next element; false
    //     if the enumerator has passed the end of the collection.
    bool System.Collections.IEnumerator.MoveNext()
    {
        // Once onTarget is set the left enumerator is never advanced again, so each side is walked
        // exactly once in order.
        if (onTarget == false && sourceEnumerator.MoveNext() == true)
        {
            return true;
        }

        onTarget = true;

        return targetEnumerator.MoveNext();
    }

    // Summary:
    //     Sets the enumerator to its initial position, which is before the first
    //     element in the collection.
    void System.Collections.IEnumerator.Reset()
    {
        // Reset rewinds both sides and goes back to the left source.
        sourceEnumerator.Reset();
        targetEnumerator.Reset();
        onTarget = false;
    }
}
