/*
 * Bit flags for message categories; bits 1 to 3 and 9 to 27 have no names.
 */
using System;

namespace ZalriLio.DtsCompare.Engine
{
    [Flags]
    public enum MessageCategory
    {
        None                            = 0, // Lowest Value: Default Value
        SnapshotCreation                = 1 << 0,
        PackageXmlReporting             = 1 << 4,
        ComparisonXmlReporting          = 1 << 5,
        StructuredStorageFileLoading    = 1 << 6,
        PackageInformationLoading       = 1 << 7,
        PackageObjectLoading            = 1 << 8,
        Custom1                         = 1 << 28,
        Custom2                         = 1 << 29,
        Custom3                         = 1 << 30,
        /// <summary>
        /// int.MaxValue sets bits 0 to 30, covering every named category and every unnamed bit.
        /// </summary>
        All                             = int.MaxValue,
    }
}
