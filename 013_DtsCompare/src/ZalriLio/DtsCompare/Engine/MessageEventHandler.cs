/*
 * Delegate for handlers receiving a message event and its source.
 */
namespace ZalriLio.DtsCompare.Engine
{
    public delegate void MessageEventHandler(object source, MessageEventArgs args);
}
