using System;
using System.Runtime.Serialization;
using ZalriLio.DtsCompare.Engine;

namespace ZalriLio.DtsCompare.ObjectModel
{
    /// <summary>
    /// Base class for excptions that occur during Reflection parsing.
    /// </summary>
    [Serializable]
    abstract public class TypeHelperException : DtsCompareEngineException
    {
        private Type fType;

        /// <summary>
        /// Creates a new instance of TypeHelperException.
        /// </summary>
        /// <param name="type">The type that casused the exception.</param>
        /// <seealso cref="System.Type"/>
        internal TypeHelperException(Type type)
            : base()
        {
            fType = type;
        }

        /// <summary>
        /// Creates a new instance of TypeHelperException.
        /// </summary>
        /// <param name="type">The type that casused the exception.</param>
        /// <param name="message">The message associated with this exception.</param>
        /// <seealso cref="System.Type"/>
        internal TypeHelperException(Type type, string message)
            : base(message)
        {
            fType = type;
        }

        /// <summary>
        /// Creates a new instance of TypeHelperException.
        /// </summary>
        /// <param name="type">The type that casused the exception.</param>
        /// <param name="message">The message associated with this exception.</param>
        /// <param name="innerException">Another exception that caused this exception to be thrown.</param>
        /// <seealso cref="System.Type"/>
        internal TypeHelperException(Type type, string message, System.Exception innerException)
            : base(message, innerException)
        {
            fType = type;
        }

        /// <summary>
        /// Sets up the exception with serialized data.
        /// </summary>
        /// <param name="info">Holds the serialized data to be used for initialization.</param>
        /// <param name="context">Describes the source and destination of the stream.</param>
        internal TypeHelperException (SerializationInfo info, StreamingContext context) : base (info, context)
        {
            // The key "Type" must match the one written in GetObjectData. The 'as' cast leaves the
            // field null if the stored value is not a Type.
            fType = info.GetValue("Type", typeof(Type)) as Type;
        }

        /// <summary>
        /// Adds the exception's data to the serialization information.
        /// </summary>
        /// <param name="info">Receives the data to be serialized.</param>
        /// <param name="context">Describes the source and destination of the stream.</param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The Type is stored with an explicit declared type, so a null value can be written
            // and read back.
            info.AddValue("Type", this.fType, typeof(Type));
            // The base call adds the message and inner exception. Without it those would be lost
            // on deserialization.
            base.GetObjectData (info, context);
        }

        /// <summary>
        /// Property returning the type that caused the exception to be thrown.
        /// </summary>
        public Type Type
        {
            get
            {
                // This may be null when the exception was built with a null type or deserialized
                // without one.
                return fType;
            }
        }
    }
}
