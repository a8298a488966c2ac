/*
 * A package source that also carries settable connection properties.
 */
namespace ZalriLio.DtsCompare.Engine
{
    public interface IServer : IPackageSource {
        ConnectionProperties ConnectionProperties { get; set; }
    }
}
