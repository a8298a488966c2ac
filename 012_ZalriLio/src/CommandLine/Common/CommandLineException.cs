/*
 * Exception carrying a message and, optionally, the inner exception that caused it; derives from
 * ApplicationException.
 */
using System;

namespace ZalriLio.CommandLine.Common
{
    public class CommandLineException : ApplicationException
    {
        public CommandLineException(string message) : base(message) { }

        public CommandLineException(string message, Exception cause) : base(message, cause) { }
    }
}
