namespace ZalriLio.DtsCompare.ObjectModel
{
    /// <summary>
    /// Defines a factory class which can create <see cref="IWrapper">Wrappers</see>.
    /// </summary>
    public interface IObjectFactory
    {
        /// <summary>
        /// Gets the <see cref="ITypeHelper">TypeHelper</see> for the snapshot type 
        /// which this instance can create wrappers for.
        /// </summary>
        /// <value>A <see cref="ITypeHelper">TypeHelper</see> instance.</value>
        ITypeHelper TypeHelper { get; }
        
        /// <summary>
        /// Creates a <see cref="IWrapper">Wrapper</see> instance from a given source object.
        /// </summary>
        /// <param name="source">
        /// The source object for which to create a wrapper.
        /// </param>
        /// <returns>
        /// A <see cref="IWrapperObject">WrapperObject</see> 
        /// or a <see cref="IWrapperCollection">WrapperCollection</see> instance.
        /// </returns>
        IWrapper CreateObject(object source);
    }
}
