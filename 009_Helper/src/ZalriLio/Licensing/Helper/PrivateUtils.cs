namespace ZalriLio.Licensing.Helper
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// The helper's native class. Managed code only passes it by pointer (Module.ConstructPrivateUtils)
    /// and reads none of its members.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 1)]
    public struct PrivateUtils
    {
    }
}
