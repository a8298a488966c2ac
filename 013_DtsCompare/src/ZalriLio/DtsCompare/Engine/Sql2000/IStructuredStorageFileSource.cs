/*
 * Package source whose structured storage files can be read and set.
 */
using ZalriLio.DtsCompare.Engine.Sql2000;

namespace ZalriLio.DtsCompare.Engine.Sql2000
{
    public interface IStructuredStorageFileSource : IPackageSource
    {
        StructuredStorageFiles StorageFiles { get; set; }
    }
}
