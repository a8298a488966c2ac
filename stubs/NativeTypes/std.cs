// Stand-in for the C++ standard library namespace std as the licensing helper (009) sees it:
// one opaque native type that its extern signatures take by pointer.
using System.Runtime.InteropServices;

namespace std
{
	[StructLayout(LayoutKind.Sequential, Size = 1)]
	public struct _String_base { }
}
