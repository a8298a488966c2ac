using ZalriLio.DtsCompare.Comparison;
using ZalriLio.DtsCompare.ObjectModel;

namespace ZalriLio.DtsCompare.Engine
{
    /// <summary>
    /// Collects messages. The overloads take category, severity and short text, optionally with a
    /// longer description, or a ready-made Message.
    /// </summary>
    public interface IMessageHandler
    {
        /// <summary>
        /// Adds a note to the notices list.
        /// </summary>
        /// <param name="category">
        /// The kind of note.
        /// </param>
        /// <param name="severity">
        /// The note's severity.
        ///</param>
        /// <param name="shortText">
        /// The note that is to be added.
        /// </param>
        void AddMessage(MessageCategory category,
                        MessageSeverity severity,
                        string shortText);

        void AddMessage(MessageCategory category,
                        MessageSeverity severity,
                        string shortText,
                        string additionalDescription);

        void AddMessage(Message message);
    }
}
