using System;
using System.Runtime.Serialization;
using System.ComponentModel;

namespace ZalriLio.DtsCompare.Engine.Sql2000
{
    /// <summary>
    /// An <see cref="DtsCompareEngineException"/>
    /// thrown when the <see cref="StructuredStorageFile"/>
    /// was unable to be examined for packages.
    /// </summary>
    [Serializable(), EditorBrowsable(EditorBrowsableState.Never)]
    public class StructuredStorageFileExaminationException : DtsCompareEngineException, ISerializable
    {
        /// <summary>
        /// Held by reference, and also written into serialised data under the key "File" so it
        /// survives a round trip across serialisation.
        /// </summary>
        private StructuredStorageFile file;

        /// <summary>
        /// Creates a new <see cref="StructuredStorageFileExaminationException"/>,
        /// specifying the structured storage file to which the error relates.
        /// </summary>
        /// <param name="file">The <see cref="StructuredStorageFile"/> with which
        /// the error is associated.</param>
        internal StructuredStorageFileExaminationException(StructuredStorageFile file)
        {
            // No message or inner exception is passed on, so the base type supplies the defaults.
            this.file = file;
        }

        /// <summary>
        /// Creates a new <see cref="StructuredStorageFileExaminationException"/>
        /// with the specified error message.
        /// </summary>
        /// <param name="message">The message associated with the error.</param>
        /// <param name="file">The <see cref="StructuredStorageFile"/> with which
        /// the error is associated.</param>
        internal StructuredStorageFileExaminationException(string message, StructuredStorageFile file)
            : base(message)
        {
            this.file = file;
        }

        /// <summary>
        /// Creates a new <see cref="StructuredStorageFileExaminationException"/> with the specified
        /// error message and <see cref="System.Exception"/>.
        /// </summary>
        /// <param name="message">The message associated with the error.</param>
        /// <param name="innerException">The inner <see cref="System.Exception"/>
        /// associated with the error.</param>
        /// <param name="file">The <see cref="StructuredStorageFile"/> with which
        /// the error is associated.</param>
        internal StructuredStorageFileExaminationException(string message, Exception innerException, StructuredStorageFile file)
            : base(message, innerException)
        {
            this.file = file;
        }

        /// <summary>
        /// Created by serialisation API.
        /// </summary>
        internal StructuredStorageFileExaminationException(SerializationInfo info, StreamingContext context)
            : base(info, context) {
            // Uses "as", so a stored value that is not a StructuredStorageFile ends up as null
            // rather than throwing.
            file = info.GetValue("File", typeof (StructuredStorageFile)) as StructuredStorageFile;
        }

        /// <summary>
        /// Gets the <see cref="StructuredStorageFile"/> that raised the error.
        /// </summary>
        public StructuredStorageFile File
        {
            get { return file; }
        }

        /// <exclude />
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            // The key must match the one read back in the serialisation constructor, or File comes
            // back null after deserialisation.
            info.AddValue("File", file);
            base.GetObjectData(info, context);
        }
    }
}
