using System;
using ZalriLio.DtsCompare.Engine;

namespace ZalriLio.DtsCompare.ObjectModel
{
    /// <summary>
    /// Classes which implement this interface represent a type
    /// (or collection) of <see langword="class" /> which acts as
    /// a wrapper around some given object.
    /// </summary>
    public interface IWrapper: IXmlSpitter {
        /// <summary>
        /// The COM type under this wrapper, given both as a Type and as a name.
        /// </summary>
        Type WrappedComType { get; }
        string WrappedComTypeName { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is a collection
        /// of <see cref="IWrapperObject">IWrapperObjects</see>
        /// </summary>
        /// <value>A <see cref="T:System.Boolean">Boolean</see> value.</value>
        bool IsCollection { get; }
    }
}
