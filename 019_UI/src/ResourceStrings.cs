/*
 * Looks up localized strings by RESOURCES enum name from the resources tied to ResourceStrings,
 * with overloads that format the result with up to four arguments. A missing or failing lookup
 * does not throw to the caller: it is logged through EventLogger and a placeholder is returned.
 */
using System;
using System.Resources;
using System.Text;
using System.Diagnostics;
using ZalriLio.SQLDataCompare.UI;

internal class ResourceStrings {
    internal static string GetText(RESOURCES name) {
        string text = "??";
        try {
            text = _resourceManager.GetString(name.ToString());
            if (text == null) {
                text = "?????";
                // Throwing here sends a missing key through the same logging path as a failing
                // lookup, with the placeholder already set as the return value.
                throw new NullReferenceException("Invalid String");
            }
        }
        catch (Exception e) {
            string stackTrace = "";
            // The current call stack is captured because the exception's own trace stops at this
            // method and does not show which caller asked for the string.
            StackTrace theStackTrace = new StackTrace(true);
            for (int frameNumber = 0; frameNumber < theStackTrace.FrameCount; frameNumber++) {
                StackFrame sf = theStackTrace.GetFrame(frameNumber);
                stackTrace += String.Format("{0}", sf.ToString());
            }

            string sSource = e.Source;
            string sLog = "Missing String {0}\r\nError:{1}\r\nStack Trace{2}\r\n-----\r\n{3}";

            EventLogger.Log(sSource, String.Format(sLog, name.ToString(), e.Message, e.StackTrace, stackTrace), EventLogEntryType.Error);
        }

        return text;
    }

    internal static string GetText(RESOURCES name, object[] args) {
        // A placeholder has no format items, so the arguments are then ignored; a resource string
        // naming more placeholders than were supplied makes String.Format throw.
        return String.Format(GetText(name), args);
    }

    internal static string GetText(RESOURCES name, object arg1) {
        return GetText(name, new object[] { arg1 });
    }

    internal static string GetText(RESOURCES name, object arg1, object arg2) {
        return GetText(name, new object[] { arg1, arg2 });
    }

    internal static string GetText(RESOURCES name, object arg1, object arg2, object arg3) {
        return GetText(name, new object[] { arg1, arg2, arg3 });
    }

    internal static string GetText(RESOURCES name, object arg1, object arg2, object arg3, object arg4) {
        return GetText(name, new object[] { arg1, arg2, arg3, arg4 });
    }

    static ResourceManager _resourceManager = new ResourceManager(typeof(ResourceStrings));
}
