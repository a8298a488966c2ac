using System;
using System.ComponentModel;

namespace ZalriLio.DtsCompare.ObjectModel
{
    /// <summary>
    /// Exception that is thrown when trying to retreive a type's properties.
    /// </summary>
    [Serializable,EditorBrowsable(EditorBrowsableState.Never)]
    public class CannotRetrievePropertiesForTypeException : TypeHelperException
    {
        /// <summary>
        /// Constructs a new instance of CannotRetrievePropertiesForTypeException
        /// </summary>
        /// <param name="type">The type that caused the exception to be thrown. This type will be available as a property of the exception.</param>
        internal CannotRetrievePropertiesForTypeException(Type type) : base(type)
        {
        }

        /// <summary>
        /// Constructs a new instance of CannotRetrievePropertiesForTypeException
        /// </summary>
        /// <param name="type">The type that caused the exception to be thrown. This type will be available as a property of the exception.</param>
        /// <param name="message">The message associated with this instance of CannotRetrievePropertiesForTypeException.</param>
        internal CannotRetrievePropertiesForTypeException(Type type, string message) : base(type, message)
        {
        }

        /// <summary>
        /// Constructs a new instance of CannotRetrievePropertiesForTypeException
        /// </summary>
        /// <param name="type">The type that caused the exception to be thrown. This type will be available as a property of the exception.</param>
        /// <param name="message">The message associated with this instance of CannotRetrievePropertiesForTypeException.</param>
        /// <param name="innerException">Another exception that caused this instance to be thrown.</param>
        internal CannotRetrievePropertiesForTypeException(Type type, string message, Exception innerException) : base(type, message, innerException)
        {
        }
    }
}
