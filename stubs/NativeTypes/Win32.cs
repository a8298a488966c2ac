// Stand-in for native Windows SDK and C++ runtime types that the licensing helper (009) declares
// in its extern signatures. They are opaque here: managed code only passes pointers to them.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Sequential, Size = 8)]
public struct _ACL { }

[StructLayout(LayoutKind.Sequential, Size = 32)]
public struct _EXPLICIT_ACCESS_A { }

[StructLayout(LayoutKind.Sequential, Size = 6)]
public struct _SID_IDENTIFIER_AUTHORITY { }

[StructLayout(LayoutKind.Sequential, Size = 640)]
public struct _IP_ADAPTER_INFO { }

[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct _s__ThrowInfo { }
