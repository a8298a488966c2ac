using System;
using System.Collections;
using ZalriLio.DtsCompare.Engine;

namespace ZalriLio.DtsCompare.ObjectModel
{
    /// <summary>
    /// Defines an <see cref="T:System.Collections.IDictionary">IDictionary</see> object, with some extra
    /// properties, which acts as a wrapper around some given source object.
    /// </summary>
    /// <remarks>
    /// <para>A wrapper object is an
    /// <see cref="T:System.Collections.IDictionary">IDictionary</see>
    /// and allows a user to enumerate over the properties of the object
    /// that it wraps around.
    /// </para>
    /// </remarks>
    public interface IWrapperObject : IWrapper, IXmlSpitter, System.Collections.IDictionary
    {
        /// <summary>
        /// Gets a value indicating whether the wrapped object represents a
        /// real object.
        /// </summary>
        /// <value>A <see cref="System.Boolean">Boolean</see> value.</value>
        /// <remarks>
        /// <para>In some cases wrapper objects are required as a way of grouping
        /// a bunch of other objects - this property distinguishes between the
        /// two kinds of object.</para>
        /// </remarks>
        bool IsIdentifiable { get; }

        /// <summary>
        /// Gets the name of the wrapped type instance.
        /// </summary>
        /// <value>A <c>string</c> value.</value>
        string Name { get; }
    
        /// <summary>
        /// Determines whether a given wrapper object is
        /// a representation of the same object as this instance.
        /// </summary>
        /// <param name="obj">
        /// The <c>WrapperObject</c> to compare to this instance.
        /// </param>
        /// <returns>
        /// <c>true</c> if <paramref name="obj" /> represents the
        /// same object as this instance; otherwise <c>false</c>.
        /// </returns>
        bool IsSameObject(IWrapperObject obj);
    }
}
