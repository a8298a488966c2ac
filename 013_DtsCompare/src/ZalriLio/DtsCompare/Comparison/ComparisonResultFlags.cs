/*
 * Bit flags describing a comparison result, stored in a 16-bit short.
 */
using System;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Lang;

namespace ZalriLio.DtsCompare.Comparison
{
    [Flags()]
    public enum ComparisonResultFlags : short
    {
        NotYetCompared              = 0, // Lowest Value: Default Value

        Unknown                     = 1 << 0, // Next lowest value

        Ignored                     = 1 << 1,
        
        Identical                   = 1 << 2,
        OnlyIn1                     = 1 << 3,
        OnlyIn2                     = 1 << 4,
        /// <summary>
        /// Combines both bits (8 | 16 = 24), so test Different by equality; a check for either bit
        /// also matches OnlyIn1 or OnlyIn2 alone.
        /// </summary>
        Different                   = OnlyIn1 | OnlyIn2,

        IsObject                    = 1 << 5,
        IsCollection                = 1 << 6,
        IsProperty                  = 1 << 7,
        /// <summary>
        /// All three origin bits set, 32 | 64 | 128 = 224.
        /// </summary>
        IsOriginUnknown             = IsObject | IsCollection | IsProperty,

        IsQuickCompare              = 1 << 8,
    }
}
