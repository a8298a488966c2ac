namespace ZalriLio.DtsCompare.Engine {
    public enum PackageAccessProtection
    {
        /// <summary>
        /// Unknown is zero here, so an unset value reads as unknown, never as unprotected.
        /// </summary>
        Unknown = 0,
        None,
        PasswordProtected
    }

    /// <summary>
    /// Describes the server version
    /// from which a package was taken.
    /// </summary>
    public enum SqlServerVersion {
        Unknown = 0,
        Sql70,
        Sql2000,
        Sql2005
    }

    public enum PackageType {
        Default = 0,

        DtsWizard,
        DtsDesigner,
        SqlReplication,
        ActiveDirectory
    }
}
