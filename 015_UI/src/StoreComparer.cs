using System.Collections;

using ZalriLio.DtsCompare.Engine;

internal partial class StoreComparer : IComparer
{
    // Default constructor:
    //     Create an instance.
    public StoreComparer()
    {
        // Zero is the default ComparisonMode value.
        this.topStoreType = 0;
    }

    // Summary:
    //     Create an instance.
    public StoreComparer(ComparisonMode topStoreType)
    {
        this.topStoreType = topStoreType;
    }
}
