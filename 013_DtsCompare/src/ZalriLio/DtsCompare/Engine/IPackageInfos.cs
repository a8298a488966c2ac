/*
 * Enumerable, read-only list of IPackageInfo items with count and index access.
 */
using System.Collections;

namespace ZalriLio.DtsCompare.Engine
{
    public interface IPackageInfos : IEnumerable
    {
        int Count { get; }
        IPackageInfo this[int index] { get; }
    }
}
