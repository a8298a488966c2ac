using System;
using ZalriLio.DtsCompare.Engine;
using ZalriLio.DtsCompare.Lang;
using ZalriLio.DtsCompare.ObjectModel;

namespace ZalriLio.DtsCompare.Comparison
{
    /// <summary>
    /// One node of a comparison tree: two compared values, their flags, a name and value type, and
    /// child results, each writable as XML.
    /// </summary>
    public interface IComparisonResult: IXmlSpitter {
        
        object Value1 { get; }
        object Value2 { get; }

        /// <summary>
        /// The Is... members below name the cases of ComparisonResultFlags.
        /// </summary>
        ComparisonResultFlags Flags { get; }
        bool IsComparisonResultUnknown { get; }
        bool IsIgnored { get; }
        bool IsIdentical { get; }
        bool IsOnlyIn1 { get; }
        bool IsOnlyIn2 { get; }
        bool IsDifferent { get; }
        bool IsValueObject { get; }
        bool IsValueCollection { get; }
        bool IsValueProperty { get; }
        bool IsValueOriginUnknown { get; }

        string Name { get; }
        string ComparedValueType { get; }
        bool IsQuick { get; }

        /// <summary>
        /// Contains a value indicating whether this result has child 
        /// properties. If this value contains <see cref="T:ZalriLio.DtsCompare.Lang.TriState">ZalriLio.DtsCompare.Lang.TriState</see>.<see cref="F:ZalriLio.DtsCompare.Lang.TriState.Unknown">TriState.Unknown</see>
        /// then the comparison process has not yet touched this property/object.
        /// </summary>
        TriState HasChildren { get; }

        ComparisonResults Children { get; }
    }
}
