/*
 * Loads build details once from the resources embedded under the BuildInfo type's name and exposes
 * them as static read-only properties. Summary joins three of them into one display string.
 */
using System;
using System.Text;

namespace ZalriLio.CommandLine
{
    public class BuildInfo
    {
        static BuildInfo()
        {
            System.Resources.ResourceManager manager = new System.Resources.ResourceManager(typeof(ZalriLio.CommandLine.BuildInfo));
            m_BuildNumber = manager.GetString("BuildNumber");
            m_Version = manager.GetString("Version");
            m_Project = manager.GetString("Project");
            // The unboxing cast throws if the entry is missing or is not a DateTime. An exception
            // here surfaces as TypeInitializationException on every later use of BuildInfo.
            m_BuildDateTime = (DateTime)manager.GetObject("BuildDateTime");
        }

        static string m_Version;
        static string m_Project;
        static System.DateTime m_BuildDateTime;
        static string m_BuildNumber;

        public static string BuildNumber
        {
            get
            {
                return m_BuildNumber;
            }
        }

        public static string Version
        {
            get
            {
                return m_Version;
            }
        }

        public static string Project
        {
            get
            {
                return m_Project;
            }
        }

        public static System.DateTime BuildDateTime
        {
            get
            {
                return m_BuildDateTime;
            }
        }

        public static string Summary
        {
            get
            {
                // With Project "Tool", Version "1.2" and BuildNumber "34", this yields "Tool
                // Version 1.2.34". A missing string entry formats as empty.
                return string.Format("{0} Version {1}.{2}", Project, Version, BuildNumber);
            }
        }

    }
}
