/*
 * Turns RESOURCES enum values into text from the resources embedded for this class, looking each
 * up by the enum member's name. A failed or missing lookup is never thrown to the caller: it
 * writes an Error event-log entry and returns a question-mark placeholder instead.
 */
using System;
using System.Resources;
using System.Diagnostics;
using ZalriLio.SQLPackager.UI;

/// <summary>
/// Provides the localized strings of the application.
/// </summary>
internal class Localizer
{
    #region private shared vars
    private static ResourceManager 
        _resourceManager=new ResourceManager(typeof(Localizer));
    #endregion
    #region public methods

    internal static string GetString(RESOURCES resource)
    {
        // Stays this shorter placeholder only when the lookup itself throws; an absent key yields
        // the longer one set below.
        string returnValue="??";
        try
        {
            returnValue=_resourceManager.GetString(resource.ToString());
            if(returnValue==null)
            {
                returnValue="?????";
                // Thrown only to reach the logging in the catch block; the placeholder just set is
                // still what gets returned.
                throw new NullReferenceException("Invalid String");
            }
        }
        catch(Exception e)
        {
            string strStackTrace="";
            // Taken at the logging point, so the entry records the full caller chain, with file
            // and line data where available, not only the frames of the caught exception.
            StackTrace stackTrace=new StackTrace(true);
            int i;
            StackFrame stackFrame;
            for (i=0;i<stackTrace.FrameCount;i++)
            {
                stackFrame = stackTrace.GetFrame(i);
                strStackTrace+=$"{stackFrame}";
            }


            HelpUtilities.WriteEventLog(e.Source, 
                string.Format("Missing String {0}\r\nError:{1}\r\nStack Trace{2}\r\n-----\r\n{3}",
                resource.ToString(),
                e.Message,
                e.StackTrace,
                strStackTrace),
            EventLogEntryType.Error
                );
        }

        return returnValue;
    }


    internal static string GetString(RESOURCES resource, 
                        object[] values)
    {
        // The looked-up text is used as the format string; a placeholder return has no braces and
        // passes through unchanged.
        return string.Format(GetString(resource),
            values);
    }

    internal static string GetString(RESOURCES resource, 
        object value)
    {
        return GetString(resource,new object[]{value});
    }
    internal static string GetString(RESOURCES resource,
                        object value1, object value2)
    {
        return GetString(resource,new object[]{value1,value2});
    }

    internal static string GetString(RESOURCES resource, 
        object value1, object value2, object value3)
    {
        return GetString(resource,new object[]{
                                value1,value2,value3});
    }
    internal static string GetString(RESOURCES resource,
        object value1, object value2, object value3,object value4)
    {
        return GetString(resource,new object[]{value1,
                                value2,value3,value4});
    }
    #endregion
}
