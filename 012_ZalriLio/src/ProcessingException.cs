/*
 * Exception carrying a message and optionally the exception that caused it.
 */
using System;

internal class ProcessingException : Exception
{
    public ProcessingException(string message) : base(message) { }
    public ProcessingException(string message, Exception cause) : base(message, cause) { }
}
