/*
 * Reads build metadata once from resources embedded with this type and exposes it through
 * read-only static properties, plus a combined Summary string.
 */
namespace ZalriLio.SQLPackager
{
    using System;

    public class BuildInfo
    {
        private static DateTime m_BuildDateTime;
        private static string m_BuildNumber;
        private static string m_Project;
        private static string m_Version;

        /// <summary>
        /// Runs once before the first member access; if the BuildDateTime entry is absent, unboxing
        /// null to DateTime throws, and every later access fails with TypeInitializationException.
        /// </summary>
        static BuildInfo()
        {
            System.Resources.ResourceManager manager = new System.Resources.ResourceManager(typeof(BuildInfo));
            m_BuildNumber = manager.GetString("BuildNumber");
            m_Version = manager.GetString("Version");
            m_Project = manager.GetString("Project");
            m_BuildDateTime = (DateTime) manager.GetObject("BuildDateTime");
        }

        public static DateTime BuildDateTime
        {
            get
            {
                return m_BuildDateTime;
            }
        }

        public static string BuildNumber
        {
            get
            {
                return m_BuildNumber;
            }
        }

        public static string Project
        {
            get
            {
                return m_Project;
            }
        }

        public static string Summary
        {
            get
            {
                // Joins version and build number with a dot, so Project "Pkg", Version "1.2" and
                // BuildNumber "34" give "Pkg Version 1.2.34".
                return string.Format("{0} Version {1}.{2}", Project, Version, BuildNumber);
            }
        }

        public static string Version
        {
            get
            {
                return m_Version;
            }
        }
    }
}
