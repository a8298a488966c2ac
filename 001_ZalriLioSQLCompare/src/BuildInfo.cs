/*
 * Loads build metadata once from the resources embedded under the BuildInfo type and exposes it
 * through static read-only properties, including a combined summary string.
 */
namespace ZalriLio.SQLCompare
{
    using System;
    using System.Resources;

    public class BuildInfo
    {
        private static string m_Version;
        private static string m_Project;
        private static DateTime m_BuildDateTime;
        private static string m_BuildNumber;

        /// <summary>
        /// Runs once, before the first property is read. If BuildDateTime is absent or not a
        /// DateTime, the unboxing cast throws and the type fails to initialize.
        /// </summary>
        static BuildInfo()
        {
            ResourceManager manager = new ResourceManager(typeof(BuildInfo));
            m_BuildNumber = manager.GetString("BuildNumber");

            m_Version = manager.GetString("Version");
            m_Project = manager.GetString("Project");
            m_BuildDateTime = (DateTime)manager.GetObject("BuildDateTime");
        }

        public static string BuildNumber
        {
            get{ return m_BuildNumber;}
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

        public static DateTime BuildDateTime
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
                // Version and BuildNumber are joined with a dot, so "Tool", "2.1" and "37" give
                // "Tool Version 2.1.37".
                return string.Format("{0} Version {1}.{2}", Project, Version, BuildNumber);
            }
        }
    }
}
