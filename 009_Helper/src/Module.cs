/*
 * Declares native entry points and one helper used by the licensing helper. The entry points cover
 * Windows security descriptors, SIDs and ACLs, C and C++ heap allocation, C++ exception runtime
 * hooks, CRT string routines, and the network-adapter and volume queries. Every member except
 * ConstructPrivateUtils is extern, so each call goes straight to native code. Results come back as
 * raw status codes or pointers, and callers must check them and release what they allocate.
 */
using ZalriLio.Licensing.Helper;
using std;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

/// <summary>
/// Static holder for the native bindings. Each one takes raw pointers, so callers must pin or
/// allocate the memory they pass.
/// </summary>
internal class Module
{
    /// <summary>
    /// SuppressUnmanagedCodeSecurity skips the runtime's unmanaged-code permission stack walk on
    /// each call. PreserveSig keeps the native return value as is, so a failure arrives as an error
    /// code here (0 means success) rather than as an exception.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern uint SetNamedSecurityInfoA(sbyte* p0, int p1, uint p2, void* p3, void* p4, _ACL* p5, _ACL* p6);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern void* FreeSid(void* p0);

    /// <summary>
    /// The new ACL written through p3 is allocated by Windows and must be released with LocalFree.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern uint SetEntriesInAclA(uint p0, _EXPLICIT_ACCESS_A* p1, _ACL* p2, _ACL** p3);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern void* LocalFree(void* p0);

    /// <summary>
    /// Returns nonzero on success. The SID written through p10 must be released with FreeSid.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern int AllocateAndInitializeSid(_SID_IDENTIFIER_AUTHORITY* p0, byte p1, uint p2, uint p3, uint p4, uint p5, uint p6, uint p7, uint p8, uint p9, void** p10);

    /// <summary>
    /// Throws a native C++ exception described by the throw info in p1. It does not return
    /// normally.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// Returns a Win32 error code. The security descriptor written through p7 owns the owner, group
    /// and ACL pointers it returns and is released with LocalFree.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern uint GetNamedSecurityInfoA(sbyte* p0, int p1, uint p2, void** p3, void** p4, _ACL** p5, _ACL** p6, void** p7);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern void delete(void* p0);

    /// <summary>
    /// Copies p2 bytes and stays correct when the source and destination overlap.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern void* memmove(void* p0, void* p1, uint p2);

    /// <summary>
    /// Counts 16-bit units up to the terminating zero, which is why the string is typed as ushort.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern uint wcslen(ushort* p0);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern void* @new(uint p0);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern void aq(_String_base* p0);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern void __CxxUnregisterExceptionObject(void* p0, int p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern int __CxxRegisterExceptionObject(void* p0, void* p1);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static extern int __CxxQueryExceptionSize();

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern int __CxxDetectRethrow(void* p0);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern void ar(_String_base* p0);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern void at(void* p0);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern void* au(uint p0);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern void free(void* p0);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern void* malloc(uint p0);

    /// <summary>
    /// p1 is in/out. If the buffer is too small, the call fails and writes the required size back,
    /// so callers retry with a larger buffer.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern uint GetAdaptersInfo(_IP_ADAPTER_INFO* p0, uint* p1);

    /// <summary>
    /// Returns nonzero on success. Output pointers may be null for values that are not wanted.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern int GetVolumeInformationA(sbyte* p0, sbyte* p1, uint p2, uint* p3, uint* p4, uint* p5, sbyte* p6, uint p7);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern uint GetDriveTypeA(sbyte* p0);

    /// <summary>
    /// Writes at most p2 bytes. An unconvertible character makes it return the all-ones value,
    /// which is 0xFFFFFFFF as uint.
    /// </summary>
    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern uint wcstombs(sbyte* p0, ushort* p1, uint p2);

    [SuppressUnmanagedCodeSecurity, MethodImpl(MethodImplOptions.Unmanaged | MethodImplOptions.PreserveSig)]
    public static unsafe extern int av(void* p0, uint p1, void* p2);

    /// <summary>
    /// Performs no initialisation and returns the same pointer it was given.
    /// </summary>
    [SpecialName]
    public static unsafe PrivateUtils* ConstructPrivateUtils(PrivateUtils* instance)
    {
        return instance;
    }
}
