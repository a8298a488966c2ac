using System;
using System.Collections;

namespace ZalriLio.DtsCompare.ObjectModel
{
    /// <summary>
    /// Defines the type of objects which enumerate over a given snapshot type, and produce
    /// <see cref="T:System.Collections.IDictionary">IDictionary</see> objects
    /// (in the form of <see cref="IWrapperObject">IWrapperObjects</see>).
    /// </summary>
    public interface ITypeHelper
    {
        /// <summary>
        /// Gets an <see cref="T:System.Collections.IDictionary">IDictionary</see>
        /// of properties for a given source object.
        /// </summary>
        /// <param name="factory">
        /// An instance of a 
        /// <see cref="IObjectFactory">IObjectFactory</see> which can be used to
        /// get CLR values for the object's properties.
        /// </param>
        /// <param name="source">
        /// The object whose properties are to be enumerated over.
        /// </param>
        /// <returns>
        /// An <c>IDictionary</c> of properties.
        /// </returns>
        IDictionary GetProperties(IObjectFactory factory, object source);
        
        /// <summary>
        /// Adds a bunch of collections from a given source object to a given
        /// <see cref="T:System.Collections.IDictionary">IDictionary</see>.
        /// </summary>
        /// <param name="factory">
        /// An instance of a 
        /// <see cref="IObjectFactory">IObjectFactory</see> which can be used to
        /// get CLR values for the object's properties.
        /// </param>
        /// <param name="source">
        /// The object whose collections are to be added.
        /// </param>
        /// <param name="properties">
        /// An <c>IDictionary</c> to which the collections are to be added.
        /// </param>
        void AddCollections(IObjectFactory factory, object source, IDictionary properties);
        
        /// <summary>
        /// Returns the wrapped COM type when given a Runtime Callable Wrapper
        /// object wrapping a COM object.
        /// </summary>
        /// <param name="source">
        /// An RCW object.
        /// </param>
        /// <returns>
        /// The COM type under the RCW.
        /// </returns>
        Type GetRuntimeCallableWrapper(object source);
    }
}
