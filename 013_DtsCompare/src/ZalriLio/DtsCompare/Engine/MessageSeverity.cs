/*
 * Values rise from ExtraInformation at 0 to CriticalError at 4, ordering severity.
 */
namespace ZalriLio.DtsCompare.Engine
{
    public enum MessageSeverity
    {
        ExtraInformation = 0, // Lowest Value: Default Value
        Information,
        Warning,
        NonCriticalError,
        CriticalError,
    }
}
