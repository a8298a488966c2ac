using System.Collections;

using ZalriLio.DtsCompare.Engine;

// Summary:
//     A simple custom comparer.
internal partial class StoreOrderComparer : IComparer
{
    // Default constructor:
    //     Create an instance.
    public StoreOrderComparer()
    {
        // Zero is the default ComparisonMode value, used when no store type is given.
        this.topStoreType = 0;
    }

    // Summary:
    //     Create an instance.
    public StoreOrderComparer(ComparisonMode topStoreType)
    {
        this.topStoreType = topStoreType;
    }
}
