/*
 * Package formats, with Unknown as zero and the default.
 */
namespace ZalriLio.DtsCompare.Engine {
    public enum PackageArchitecture {
        Unknown = 0,
        Dts2000,
        Ssis2005
    }
}
