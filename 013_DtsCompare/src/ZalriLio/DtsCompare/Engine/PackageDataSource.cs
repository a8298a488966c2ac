namespace ZalriLio.DtsCompare.Engine {
    public enum PackageDataSource : int {
        /// <summary>
        /// Sql2000Local is zero, so an unset source reads as local.
        /// </summary>
        Sql2000Local = 0,                 // Lowest Value: Default Value
        Sql2000Repository,
        StorageFile,
    }
}
