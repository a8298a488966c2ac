/*
 * Places a SQL Server 2000 package may be stored; SqlServer is zero and the default.
 */
using ZalriLio.DtsCompare.ObjectModel;

namespace ZalriLio.DtsCompare.Engine.Sql2000
{
    public enum Sql2000PackageStorageLocation
    {
        SqlServer = 0, // Lowest Value: Default Value
        MetaDataServicesRepository,
        StructuredStorageFile,
    }
}
