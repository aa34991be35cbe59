/*
 * Declares, in one internal partial class, a set of fixed-address static fields and a long run of
 * extern methods that call straight into native code. The native targets are Win32 functions for
 * files, memory mapping, time, registry, threads and modules; C and C++ runtime helpers for
 * strings, numbers, streams and exceptions; and the dten600 library. No method has a managed body,
 * and pointer parameters are passed without copying or conversion, so the caller owns each buffer
 * and must keep it at one address for the call. The dten600 imports follow an alloc, use, free
 * shape: an Alloc or Create call returns an opaque void* that later calls take as their first
 * argument until the matching Free or Delete. Most imports set SetLastError, so a failure's Win32
 * code can be read with Marshal.GetLastWin32Error right after the call.
 */
#pragma warning disable 1591 // disable warning for absence of doc comments
internal partial class Module1
{
    /// <summary>
    /// Static int that reads zero until some code assigns it. FixedAddressValueType keeps the
    /// field's address stable for its whole lifetime, so native code may hold a pointer to it; the
    /// attribute has that effect on every field in this class.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int initialized;

    /// <summary>
    /// Typed as Progress.State rather than bool, so it holds a value of that enum and starts at its
    /// zero value.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State initializedVtables;

    /// <summary>
    /// Plain bool that reads false until assigned.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static bool isDefaultDomain;

    /// <summary>
    /// A second Progress.State field that is independent of initializedVtables, so each records its
    /// own value and one changing never alters the other.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State initializedNative;

    /// <summary>
    /// int that starts at zero like initialized; nothing in this class ties the two values
    /// together.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int uninitialized;

    /// <summary>
    /// Progress.State value that starts at the enum's zero value; it is separate from the
    /// per-app-domain field that follows.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State initializedPerProcess;

    /// <summary>
    /// Progress.State value that starts at zero and is kept apart from initializedPerProcess, so
    /// the two can hold different values at the same time.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static CrtImplementationDetails.Progress.State initializedPerAppDomain;

    /// <summary>
    /// Unsigned count, so it cannot go negative; decrementing it at zero in an unchecked context
    /// wraps to 4294967295 instead of failing.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static uint __exit_list_size_app_domain;

    /// <summary>
    /// Points at storage of parameterless function pointers, which use the managed calling
    /// convention because no unmanaged modifier is given. For any two pointers of this type, end
    /// minus begin counts slots rather than bytes; for example, two pointers 16 bytes apart in a
    /// 64-bit process differ by 2.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitbegin_app_domain;

    /// <summary>
    /// Same type as __onexitbegin_app_domain and null until set. Reading through either pointer
    /// while it is null faults, so both must be checked before any walk between them.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe delegate*<void>* __onexitend_app_domain;

    /// <summary>
    /// Untyped pointer, null until assigned. Its type says nothing about what it points at, so any
    /// reader must cast it to the same shape the writer used.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static unsafe void* nativeStartupData;

    /// <summary>
    /// int that is zero until set. Its type does not tie it to nativeStartupData, so any rule
    /// linking the two lies with the code that writes them.
    /// </summary>
    [System.Runtime.CompilerServices.FixedAddressValueType]
    internal static int nativeStartupFlag;

    /// <summary>
    /// Reverses EncodePointer within the current process; a value decodes back to the original
    /// pointer only in the process that encoded it. The reliability contract states that the call
    /// will not corrupt state inside a constrained execution region.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "DecodePointer")]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* DecodePointer(void* Ptr);

    /// <summary>
    /// Scrambles a pointer with a per-process secret, so a stored value cannot be called directly
    /// until DecodePointer restores it. Null is encoded like any other value, so an encoded null is
    /// not zero and must be decoded before any null test.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("KERNEL32.dll", EntryPoint = "EncodePointer")]
    [System.Runtime.ConstrainedExecution.ReliabilityContract(System.Runtime.ConstrainedExecution.Consistency.WillNotCorruptState, System.Runtime.ConstrainedExecution.Cer.Success)]
    [System.Security.SecurityCritical]
    [System.Security.SuppressUnmanagedCodeSecurity()]
    public static extern unsafe void* EncodePointer(void* Ptr);

    /// <summary>
    /// Copies p2 bytes from p1 to p0 and returns p0; it gives the right result even when the two
    /// ranges overlap. The count is a uint, so a negative int cast to it becomes a huge length,
    /// while zero copies nothing. SetLastError = true makes the runtime save the thread's error
    /// code after the call for Marshal.GetLastWin32Error, and SuppressUnmanagedCodeSecurity drops
    /// the per-call permission check; both attributes recur throughout this class.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "memmove", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* memmove(void* p0, void* p1, uint p2);

    /// <summary>
    /// The @ prefix lets the C# keyword new be used as the method name. It returns p0 bytes from
    /// the native allocator, and that memory must go back through delete, not DeleteArray or any
    /// other release call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "new", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* @new(uint p0);

    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "delete", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void delete(void* p0);

    /// <summary>
    /// Unlike the imports around it, this declaration names no library or entry point, and
    /// PreserveSig returns the native result unchanged. The nothrow_t argument selects the form
    /// that returns null on failure instead of throwing, so callers must test the returned pointer.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NewArray(uint p0, std.nothrow_t* p1);

    /// <summary>
    /// Copy-constructs the std.exception at p1 into the storage at p0 and returns p0; ThisCall
    /// passes p0 as the object being built. The storage must be large enough for the native type
    /// and must later be passed to DestroyException.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "ConstructException", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.exception* ConstructException(std.exception* p0, std.exception* p1);

    /// <summary>
    /// Shares the native entry name with the copy overload; C# overload resolution picks this one
    /// when a sbyte** and an int are passed. Here p1 is the address of a pointer to a byte string.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "ConstructException", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.exception* ConstructException(std.exception* p0, sbyte** p1, int p2);

    /// <summary>
    /// Runs the destructor on the object at p0. Call it exactly once for each successful
    /// ConstructException and do not touch the object afterwards.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "DestroyException", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyException(std.exception* p0);

    /// <summary>
    /// Raises a native C++ exception, where p0 is the object being thrown and p1 describes its type
    /// for catch matching and copying. The call does not return normally, so no statement after it
    /// runs on that path.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_CxxThrowException", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void _CxxThrowException(void* p0, _s__ThrowInfo* p1);

    /// <summary>
    /// Ends the bookkeeping started by __CxxRegisterExceptionObject for one caught exception. The
    /// p0 storage must be the same block that was used for the registration.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "__CxxUnregisterExceptionObject", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __CxxUnregisterExceptionObject(void* p0, int p1);

    /// <summary>
    /// Returns an int byte size with no arguments; it pairs with the storage block passed to
    /// __CxxRegisterExceptionObject.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "__CxxQueryExceptionSize", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int __CxxQueryExceptionSize();

    /// <summary>
    /// Takes a pointer to exception data and returns an int; a nonzero result reports that the
    /// exception is a rethrow of the one already being handled.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "__CxxDetectRethrow", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxDetectRethrow(void* p0);

    /// <summary>
    /// Records the exception at p0 as the current one, using the p1 storage block. Each
    /// registration needs a later unregister with the same block; otherwise the current-exception
    /// state keeps pointing at stale data.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "__CxxRegisterExceptionObject", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxRegisterExceptionObject(void* p0, void* p1);

    /// <summary>
    /// Decides whether a native C++ exception matches a catch clause from the pointers and int it
    /// is given. The int result is returned to the exception dispatcher as the filter verdict.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "__CxxExceptionFilter", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __CxxExceptionFilter(void* p0, void* p1, int p2, void* p3);

    /// <summary>
    /// Throwing form of array allocation for p0 bytes; PreserveSig passes the native return back as
    /// is. It omits SetLastError, so Marshal.GetLastWin32Error is not refreshed by this call, and
    /// its storage must be released with DeleteArray.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "NewArray", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* NewArray(uint p0);

    /// <summary>
    /// Releases one level of ownership taken by EnterCriticalSection on the same thread. Each Enter
    /// needs exactly one Leave, and leaving a section the thread does not own corrupts it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "LeaveCriticalSection", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void LeaveCriticalSection(_RTL_CRITICAL_SECTION* p0);

    /// <summary>
    /// Blocks until the calling thread owns the section. A thread that already owns it enters again
    /// at once and must then leave as many times as it entered. The structure at p0 must stay at
    /// one address from InitializeCriticalSection until DeleteCriticalSection, so it cannot live in
    /// movable managed memory.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "EnterCriticalSection", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void EnterCriticalSection(_RTL_CRITICAL_SECTION* p0);

    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "DeleteArray", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteArray(void* p0);

    /// <summary>
    /// Moves the file pointer of p0 by a 64-bit distance, built from the low part p1 and, when p2
    /// is non-null, the high part *p2. The distance is measured from the start, the current
    /// position or the end, as chosen by p3. The new position's low 32 bits are returned and its
    /// high 32 bits are written back to *p2; for example, low 0x40000000 with high 1 is 4294967296
    /// + 1073741824 = 5368709120 bytes. A return of 0xFFFFFFFF can be a valid low part, so the
    /// saved last error is what separates failure from success.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "SetFilePointer", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint SetFilePointer(void* p0, int p1, int* p2, uint p3);

    /// <summary>
    /// Compares at most p2 UTF-16 units, stopping early at a null terminator, and returns a
    /// negative, zero or positive value. With p2 equal to zero the result is always zero.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "wcsncmp", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int wcsncmp(char* p0, char* p1, uint p2);

    /// <summary>
    /// Copies file p0 to p1; a nonzero p2 makes the call fail when p1 already exists instead of
    /// overwriting it. It returns nonzero on success, and on failure the reason is in the saved
    /// last error.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "CopyFileA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CopyFileA(sbyte* p0, sbyte* p1, int p2);

    /// <summary>
    /// Creates only the last directory level of p0. It fails when a parent is absent or when p0
    /// already exists, so nested paths must be created level by level. p1 may be null for default
    /// security.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "CreateDirectoryA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CreateDirectoryA(sbyte* p0, _SECURITY_ATTRIBUTES* p1);

    /// <summary>
    /// Fails on a read-only file, so that attribute must be cleared with SetFileAttributesA before
    /// the call; returns nonzero on success.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "DeleteFileA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int DeleteFileA(sbyte* p0);

    /// <summary>
    /// Replaces the whole attribute set of p0 with p1 rather than adding bits. To clear read-only
    /// while keeping the other bits, read them with GetFileAttributesA, mask out that bit and write
    /// the result back.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "SetFileAttributesA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetFileAttributesA(sbyte* p0, uint p1);

    /// <summary>
    /// Writes the full path of module p0 into p1, a buffer of p2 bytes; a null p0 means the
    /// process's own executable. It returns the character count without the null terminator, and a
    /// return equal to p2 means the path was cut short; for example, p2 = 260 with a 300-character
    /// path returns 260.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "GetModuleFileNameA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetModuleFileNameA(HINSTANCE__* p0, sbyte* p1, uint p2);

    /// <summary>
    /// Returns the attribute bits of p0, or 0xFFFFFFFF when the path is missing or cannot be
    /// queried. Test for that value before testing any bit, because an all-ones value would
    /// otherwise look like every attribute is set.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "GetFileAttributesA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetFileAttributesA(sbyte* p0);

    /// <summary>
    /// Opens or creates p0 using access p1, share mode p2, security p3, creation disposition p4,
    /// flags p5 and template p6. Failure returns INVALID_HANDLE_VALUE, the all-ones pointer rather
    /// than null, so a null test misses it. A handle returned on success must be closed with
    /// CloseHandle.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "CreateFileA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CreateFileA(sbyte* p0, uint p1, uint p2, _SECURITY_ATTRIBUTES* p3, uint p4, uint p5, void* p6);

    /// <summary>
    /// The size field of the structure at p0 must be set to the structure's size before the call;
    /// otherwise the call fails and returns zero.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "GetVersionExA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetVersionExA(_OSVERSIONINFOA* p0);

    /// <summary>
    /// Sets the end of file at the current file pointer, truncating or extending the file, so the
    /// pointer must be placed with SetFilePointer first. For example, a pointer at 100 in a
    /// 300-byte file leaves a 100-byte file.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "SetEndOfFile", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetEndOfFile(void* p0);

    /// <summary>
    /// Reads up to p2 bytes from handle p0 into p1 and stores the count read at p3; a null p4 makes
    /// the call synchronous. A nonzero return with *p3 equal to zero means end of file, so read
    /// loops must test the count and not just the return value.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "ReadFile", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int ReadFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

    /// <summary>
    /// Suspends the calling thread for at least p0 milliseconds. Zero gives up the rest of the
    /// current time slice to ready threads of equal priority.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "Sleep", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void Sleep(uint p0);

    /// <summary>
    /// Writes p2 bytes from p1 to handle p0 and stores the count written at p3. A successful call
    /// can still write fewer than p2 bytes, so writing a whole buffer needs a loop over the
    /// remaining bytes.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "WriteFile", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WriteFile(void* p0, void* p1, uint p2, uint* p3, _OVERLAPPED* p4);

    /// <summary>
    /// Fills the creation time (p1), last-access time (p2) and last-write time (p3) of open handle
    /// p0; any of these may be null to skip it. The values are UTC counts of 100-nanosecond ticks,
    /// so one second is 10,000,000 ticks.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "GetFileTime", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetFileTime(void* p0, _FILETIME* p1, _FILETIME* p2, _FILETIME* p3);

    /// <summary>
    /// Fills p1 with the file's attributes, times, volume serial number, link count, file index and
    /// size. The size comes as high and low 32-bit halves, so the full size is high * 4294967296 +
    /// low.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "GetFileInformationByHandle", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetFileInformationByHandle(void* p0, _BY_HANDLE_FILE_INFORMATION* p1);

    /// <summary>
    /// Sets the creation (p1), last-access (p2) and last-write (p3) times of p0, leaving a time
    /// unchanged when its pointer is null. The handle needs write-attribute access.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "SetFileTime", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetFileTime(void* p0, _FILETIME* p1, _FILETIME* p2, _FILETIME* p3);

    /// <summary>
    /// Returns the calling thread's last error code. Because most imports here use SetLastError =
    /// true, the runtime already saves that code after each such call for
    /// Marshal.GetLastWin32Error, and runtime work between two calls can change the live thread
    /// value.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "GetLastError", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern uint GetLastError();

    /// <summary>
    /// Returns processor-clock ticks since the process started, or -1 when that is unavailable.
    /// Dividing a difference by CLOCKS_PER_SEC, which is 1000 in the Microsoft runtime, gives
    /// seconds; for example, 3500 - 1000 = 2500 ticks is 2.5 seconds.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "clock", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int clock();

    /// <summary>
    /// Returns the system-wide id of this process. Ids are reused after a process ends, so an id
    /// alone does not identify a process over time.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "GetCurrentProcessId", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern uint GetCurrentProcessId();

    /// <summary>
    /// Pushes buffered writes for handle p0 to the device and returns nonzero on success; the
    /// handle needs write access.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "FlushFileBuffers", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FlushFileBuffers(void* p0);

    /// <summary>
    /// Formats time p3 into p0, a buffer of p1 bytes, using format p2, and returns the count
    /// written without the null terminator. If the result and its terminator do not fit, it returns
    /// 0; for example, %H needs 3 bytes, so p1 = 2 returns 0 and the buffer contents cannot be
    /// used.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "strftime", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint strftime(sbyte* p0, uint p1, sbyte* p2, tm* p3);

    /// <summary>
    /// Returns the seconds since the Unix epoch as a 64-bit value and also stores it at p0 unless
    /// p0 is null; -1 signals failure.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_time64", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long _time64(long* p0);

    /// <summary>
    /// Converts the time at p1 into local broken-down time at p0. It returns 0 on success or an
    /// errno code, such as EINVAL for a null pointer or a negative time, and in that case every
    /// field of p0 is set to -1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_localtime64_s", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _localtime64_s(tm* p0, long* p1);

    /// <summary>
    /// Same contract as _localtime64_s, but the result is UTC, so no time-zone or daylight-saving
    /// adjustment is applied.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_gmtime64_s", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _gmtime64_s(tm* p0, long* p1);

    /// <summary>
    /// Inverse of _gmtime64_s: it treats p0 as UTC and returns seconds since the epoch. It
    /// normalizes out-of-range fields in p0, so 90 minutes becomes 1 hour and 30 minutes, and it
    /// returns -1 when the result cannot be represented.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_mkgmtime64", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long _mkgmtime64(tm* p0);

    /// <summary>
    /// Skips leading white space, then parses an optional sign and decimal digits, stopping at the
    /// first other character. Input with no digits returns 0, so zero and bad input look the same;
    /// for example, 42x gives 42 and x gives 0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "atol", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int atol(sbyte* p0);

    /// <summary>
    /// Formats the date part of p2 for locale p0, using flags p1 and picture p3, into p4, a buffer
    /// of p5 characters. A null p2 means the current local date and a null p3 means the locale's
    /// default picture. It returns the characters written including the terminator, or 0 on
    /// failure; with p5 = 0 it writes nothing and returns the size needed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "GetDateFormatA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int GetDateFormatA(uint p0, uint p1, _SYSTEMTIME* p2, sbyte* p3, sbyte* p4, int p5);

    /// <summary>
    /// Splits a FILETIME into calendar fields without changing the time zone, so a UTC input gives
    /// UTC fields. It returns zero when the tick count has its high bit set.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "FileTimeToSystemTime", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FileTimeToSystemTime(_FILETIME* p0, _SYSTEMTIME* p1);

    /// <summary>
    /// Shifts a UTC FILETIME by the current time-zone bias. It applies the daylight-saving bias in
    /// force now, not the one at the stored time, so a winter timestamp converted in summer can be
    /// off by an hour.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "FileTimeToLocalFileTime", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FileTimeToLocalFileTime(_FILETIME* p0, _FILETIME* p1);

    /// <summary>
    /// Packs calendar fields back into 100-nanosecond ticks. Invalid fields, such as month 13, make
    /// it return zero.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "SystemTimeToFileTime", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SystemTimeToFileTime(_SYSTEMTIME* p0, _FILETIME* p1);

    /// <summary>
    /// Releases a view created by MapViewOfFile; p0 must be the exact base address that call
    /// returned. A view keeps its mapping alive until it is unmapped, even after the mapping handle
    /// has been closed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "UnmapViewOfFile", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int UnmapViewOfFile(void* p0);

    /// <summary>
    /// Closes a kernel handle such as a file, mapping or thread handle. Each handle must be closed
    /// once only, because the system can reuse a closed handle value for a new object.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "CloseHandle", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int CloseHandle(void* p0);

    /// <summary>
    /// Maps part of mapping p0 with access p1, starting at offset p2 * 4294967296 + p3, for p4
    /// bytes; p4 = 0 maps through to the end. The offset must be a multiple of the allocation
    /// granularity, typically 65536, and the call returns null on failure.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "MapViewOfFile", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* MapViewOfFile(void* p0, uint p1, uint p2, uint p3, uint p4);

    /// <summary>
    /// Creates a mapping over file handle p0 with protection p2 and maximum size p3 * 4294967296 +
    /// p4. Zero for both size parts takes the file's current size, which fails for an empty file.
    /// p5 names the mapping for sharing or is null. Failure returns null, not the all-ones value
    /// that CreateFileA returns.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "CreateFileMappingA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* CreateFileMappingA(void* p0, _SECURITY_ATTRIBUTES* p1, uint p2, uint p3, uint p4, sbyte* p5);

    /// <summary>
    /// Writes p2 raw bytes from p1 to the output stream at p0 without formatting and returns p0 for
    /// chaining; any failure shows up in the stream's state flags.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "OstreamWrite", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_ostream* OstreamWrite(std.basic_ostream* p0, sbyte* p1, long p2);

    /// <summary>
    /// Reads one character from the input stream at p0 into p1 and returns p0. At end of input
    /// nothing is stored and the fail state is set, so check the state before using *p1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "IstreamGet", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_istream* IstreamGet(std.basic_istream* p0, sbyte* p1);

    /// <summary>
    /// Reads up to p2 bytes into p1. A short read sets the stream's end-of-file and fail bits, so
    /// the number of bytes actually read must come from the stream, not from p2.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "IstreamRead", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_istream* IstreamRead(std.basic_istream* p0, sbyte* p1, long p2);

    /// <summary>
    /// Passes p2 bytes to the stream buffer at p0 and returns how many it accepted; a smaller
    /// return means the buffer could not take the rest.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "StreambufPutN", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long StreambufPutN(std.basic_streambuf* p0, sbyte* p1, long p2);

    /// <summary>
    /// Returns the fill character of the stream at p0, which is used to pad output narrower than
    /// the field width.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "IosFill", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte IosFill(std.basic_ios* p0);

    /// <summary>
    /// Sets the field width of the stream at p0 to p1 and returns the previous width; most
    /// formatted output operations reset the width to 0 after one use.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "IosWidth", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long IosWidth(std.ios_base* p0, long p1);

    /// <summary>
    /// Puts one byte into the stream buffer at p0 and returns it as an int, or EOF on failure.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "StreambufPutChar", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int StreambufPutChar(std.basic_streambuf* p0, sbyte p1);

    /// <summary>
    /// Reads the current field width without changing it. This overload shares its entry name with
    /// the setter, so only the argument count tells the two apart.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "IosWidth", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe long IosWidth(std.ios_base* p0);

    /// <summary>
    /// Returns true while a native exception has been thrown and not yet caught, for example during
    /// stack unwinding; U1 marshals the native one-byte bool.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "UncaughtException", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern bool UncaughtException();

    /// <summary>
    /// Returns the format flags of the stream at p0 as an int bit mask, leaving them unchanged.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "IosFlags", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int IosFlags(std.ios_base* p0);

    /// <summary>
    /// Runs the end-of-output step for the stream at p0, which flushes it when the stream is set to
    /// flush after each output operation.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "OstreamSuffix", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void OstreamSuffix(std.basic_ostream* p0);

    /// <summary>
    /// Returns the stream buffer behind the stream at p0, or null if none is attached; the stream,
    /// not the caller, owns that buffer.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "IosRdbuf", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_streambuf* IosRdbuf(std.basic_ios* p0);

    /// <summary>
    /// Maps a runtime error number to a pointer to its message text. The text belongs to the native
    /// runtime and must not be freed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "SyserrorMap", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* SyserrorMap(int p0);

    /// <summary>
    /// Throws a native length error with message p0 and does not return.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "ThrowLengthError", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowLengthError(sbyte* p0);

    /// <summary>
    /// Throws a native out-of-range error with message p0 and does not return.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "ThrowOutOfRange", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void ThrowOutOfRange(sbyte* p0);

    /// <summary>
    /// Throws a native allocation failure and does not return; it takes no message.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "ThrowBadAlloc", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void ThrowBadAlloc();

    /// <summary>
    /// Sets state bits p1 on the stream at p0; p2 is marshaled as a one-byte bool. If the stream's
    /// exception mask covers a bit set here, the native call throws.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "IosSetState", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void IosSetState(std.basic_ios* p0, int p1, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool p2);

    /// <summary>
    /// Flushes the buffer of the stream at p0 and returns p0; a failed flush sets the bad bit.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "OstreamFlush", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_ostream* OstreamFlush(std.basic_ostream* p0);

    /// <summary>
    /// Returns the output stream tied to p0, or null; a tied stream is flushed before each input or
    /// output operation on p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "IosTie", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std.basic_ostream* IosTie(std.basic_ios* p0);

    /// <summary>
    /// Same parsing rule as atol: leading white space, an optional sign and digits, with 0 when
    /// nothing parses; for example, -7abc gives -7.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "atoi", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int atoi(sbyte* p0);

    /// <summary>
    /// Compares two null-terminated UTF-16 strings without regard to case and returns a negative,
    /// zero or positive value; neither pointer may be null.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_wcsicmp", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wcsicmp(char* p0, char* p1);

    /// <summary>
    /// Copies environment variable p3 into p1, a buffer of p2 bytes, and stores at p0 the size
    /// needed including the terminator. A missing variable gives *p0 = 0 and a return of 0. For
    /// example, a value of abc sets *p0 to 4, so p2 must be at least 4; passing a null p1 with p2 =
    /// 0 only queries the size.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "getenv_s", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int getenv_s(uint* p0, sbyte* p1, uint p2, sbyte* p3);

    /// <summary>
    /// Writes the short form of the existing path p0 into p1, a buffer of p2 characters. Success
    /// returns the length without the terminator. A return not below p2 is the size needed with the
    /// terminator, so the buffer must be enlarged and the call repeated; 0 means failure.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "GetShortPathNameA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetShortPathNameA(sbyte* p0, sbyte* p1, uint p2);

    /// <summary>
    /// Compares two null-terminated byte strings without regard to case, returning a negative, zero
    /// or positive value.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_stricmp", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _stricmp(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Tests one character, and the argument must be EOF or a value from 0 to 255. A negative sbyte
    /// must therefore pass through byte first; for example, (byte)-23 is 233.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "isalpha", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int isalpha(int p0);

    /// <summary>
    /// Takes the buffer size first and the buffer second. Writes the temporary directory, which
    /// ends with a backslash, into p1 and returns its length without the terminator. A return
    /// greater than p0 is the size needed, and 0 means failure.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "GetTempPathA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetTempPathA(uint p0, sbyte* p1);

    /// <summary>
    /// Takes size then buffer, as GetTempPathA does. It returns the length written without the
    /// terminator, or, when p0 is too small, the size needed including it; 0 means failure. The
    /// current directory is process-wide, so any thread can change it between two calls.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "GetCurrentDirectoryA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetCurrentDirectoryA(uint p0, sbyte* p1);

    /// <summary>
    /// Returns the low 32 bits of the file size and stores the high 32 bits at p1. Because
    /// 0xFFFFFFFF is both the failure value and a valid low part, as for a 4294967295-byte file,
    /// the saved last error decides which case applies.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "GetFileSize", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint GetFileSize(void* p0, uint* p1);

    /// <summary>
    /// Finds the first p1 in p0 and returns a pointer to it, or null; the U2 attribute passes the
    /// char as a 16-bit value. Searching for zero returns the address of the terminator.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "wcschr", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* wcschr(char* p0, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U2)] char p1);

    /// <summary>
    /// Binds the wcsstr entry point: it returns a pointer to the first occurrence of p1 in p0, or
    /// null, and an empty p1 returns p0 itself.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "wcsstr", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* dik(char* p0, char* p1);

    /// <summary>
    /// Converts p0 to upper case in place. p1 is the buffer size in characters including the
    /// terminator, and the call returns 0 on success or an errno code.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_wcsupr_s", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wcsupr_s(char* p0, uint p1);

    /// <summary>
    /// Lower-case counterpart of _wcsupr_s, with the same buffer-size rule for p1 and the same
    /// return codes.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_wcslwr_s", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wcslwr_s(char* p0, uint p1);

    /// <summary>
    /// Converts p3 bytes of p2 from code page p0, with flags p1, into p4, a buffer of p5 UTF-16
    /// units, and returns the units written. With p3 = -1 the terminator is included, so abc gives
    /// 4; with p3 = 3 it gives 3 and no terminator. With p5 = 0 it returns the size needed without
    /// writing.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "MultiByteToWideChar", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int MultiByteToWideChar(uint p0, uint p1, sbyte* p2, int p3, char* p4, int p5);

    /// <summary>
    /// Compares at most p2 UTF-16 units without regard to case; with p2 equal to zero the strings
    /// always compare equal.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_wcsnicmp", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _wcsnicmp(char* p0, char* p1, uint p2);

    /// <summary>
    /// Allocates a length-prefixed string of p1 characters plus a terminator and copies p1
    /// characters from p0, or leaves them uninitialized when p0 is null. Release the result with
    /// SysFreeString; a null return means memory ran out.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "SysAllocStringLen", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe char* SysAllocStringLen(char* p0, uint p1);

    /// <summary>
    /// Returns true only when none of the end-of-file, fail or bad bits is set on the stream.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "IosGood", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe bool IosGood(std.ios_base* p0);

    /// <summary>
    /// Returns true when the fail or bad bit is set. End of file alone gives false, so a read that
    /// stopped at end of input can still count as not failed.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "IosFail", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe bool IosFail(std.ios_base* p0);

    /// <summary>
    /// Parses p0 in base p2 and stores at p1 the address of the first character not parsed. For
    /// example, 12ab in base 10 returns 12 with *p1 at a, while base 16 reads all four characters
    /// and returns 4779. Base 0 chooses 8, 10 or 16 from a 0 or 0x prefix, and overflow clamps to
    /// the limits and sets errno.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "strtol", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strtol(sbyte* p0, sbyte** p1, int p2);

    /// <summary>
    /// Same argument-range rule as isalpha; returns nonzero for letters and decimal digits.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "isalnum", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int isalnum(int p0);

    /// <summary>
    /// Binds the strstr entry point for byte strings: it returns the first occurrence of p1 in p0,
    /// or null, and an empty p1 returns p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "strstr", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* dil(sbyte* p0, sbyte* p1);

    /// <summary>
    /// Binds the strchr entry point: p1 is converted to char before the search, and searching for 0
    /// finds the terminator.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "strchr", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* dim(sbyte* p0, int p1);

    /// <summary>
    /// Converts p0 to lower case in place. p1 is the whole buffer size in bytes including the
    /// terminator, and the call returns 0 or an errno code.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_strlwr_s", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _strlwr_s(sbyte* p0, uint p1);

    /// <summary>
    /// Upper-case counterpart of _strlwr_s, with the same buffer-size rule and return codes.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_strupr_s", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _strupr_s(sbyte* p0, uint p1);

    /// <summary>
    /// Counts the bytes before the terminator but reads no more than p1 bytes, even if the buffer
    /// has no terminator. For example, abc gives 2 with p1 = 2 and 3 with p1 = 10.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "strnlen", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint strnlen(sbyte* p0, uint p1);

    /// <summary>
    /// Reverse of MultiByteToWideChar: p2 and p3 are the UTF-16 source and its length, where -1
    /// includes the terminator, and p4 and p5 are the byte buffer and its size, where 0 queries the
    /// size. p6 and p7 set and report a default character for unmappable input; for code page 65001
    /// (UTF-8) both must be null or the call fails.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "WideCharToMultiByte", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int WideCharToMultiByte(uint p0, uint p1, char* p2, int p3, sbyte* p4, int p5, sbyte* p6, int* p7);

    /// <summary>
    /// dten600 import taking a UTF-16 buffer p0 with int p1, a byte buffer p2 with int p3, and a
    /// further int p4, and returning an int. Both buffers are passed without copying, so they must
    /// stay fixed for the call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssUtf8Decode", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtssUtf8Decode(char* p0, int p1, sbyte* p2, int p3, int p4);

    /// <summary>
    /// Mirrors the signature of dtssUtf8Decode with the byte buffer first and the UTF-16 buffer
    /// second. Each pair is a pointer followed by an int, so swapping the pairs still compiles; the
    /// argument order must be checked by hand.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssUtf8Encode", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtssUtf8Encode(sbyte* p0, int p1, char* p2, int p3, int p4);

    /// <summary>
    /// Compares at most p2 bytes, stopping at a terminator; for example, abcd and abxy match for p2
    /// = 2 and differ for p2 = 3.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "strncmp", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int strncmp(sbyte* p0, sbyte* p1, uint p2);

    /// <summary>
    /// Works like strncmp but ignores case, so ABc and abd compare equal for p2 = 2.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_strnicmp", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _strnicmp(sbyte* p0, sbyte* p1, uint p2);

    /// <summary>
    /// Writes the signed 64-bit value p0 in radix p3, from 2 to 36, into p1, a buffer of p2 bytes.
    /// It returns 0, or an errno code such as ERANGE when the text plus terminator exceeds p2. A
    /// minus sign is written only in radix 10.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_i64toa_s", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _i64toa_s(long p0, sbyte* p1, uint p2, int p3);

    /// <summary>
    /// Unsigned 64-bit form that never writes a sign; 18446744073709551615 in base 10 needs 21
    /// bytes including the terminator.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_ui64toa_s", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _ui64toa_s(ulong p0, sbyte* p1, uint p2, int p3);

    /// <summary>
    /// Unsigned 32-bit form; for example, 255 in radix 16 is ff, which needs p2 of at least 3, so
    /// p2 = 2 fails with ERANGE.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_ultoa_s", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _ultoa_s(uint p0, sbyte* p1, uint p2, int p3);

    /// <summary>
    /// Signed 32-bit form; in radix 10, -5 is written as -5, but in radix 16 it is written as the
    /// unsigned bit pattern fffffffb.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_itoa_s", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int _itoa_s(int p0, sbyte* p1, uint p2, int p3);

    /// <summary>
    /// Returns the last occurrence of p1 in p0, or null; for example, searching a path for its last
    /// backslash splits off the file name, and searching for 0 returns the terminator.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "strrchr", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* strrchr(sbyte* p0, int p1);

    /// <summary>
    /// Same argument-range rule as isalpha; in the C locale it is true for space, tab, newline,
    /// vertical tab, form feed and carriage return.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("libc", EntryPoint = "isspace", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern int isspace(int p0);

    /// <summary>
    /// dten600 call that takes the opaque object pointer; once the pointer has been passed here it
    /// must not be used or passed again.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_Free", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSF_Free(void* p0);

    /// <summary>
    /// Decrements the suspend count of thread p0 and returns the count before the call, or
    /// 0xFFFFFFFF on failure. The thread runs only when the count reaches 0; for example, a thread
    /// created suspended has a count of 1, so one call returns 1 and starts it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "ResumeThread", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe uint ResumeThread(void* p0);

    /// <summary>
    /// Sets the scheduling priority of thread p0 relative to its process's priority class; p1 is a
    /// level such as 0 for normal. The handle needs set-information access, and the call returns
    /// nonzero on success.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "SetThreadPriority", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int SetThreadPriority(void* p0, int p1);

    /// <summary>
    /// Ends the calling thread with exit code p0 and does not return. It is meant for threads
    /// started with _beginthreadex and leaves their handle open for the creator to close.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_endthreadex", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _endthreadex(uint p0);

    /// <summary>
    /// Passes a job structure by address and a short* as the second argument. The native side works
    /// directly on the caller's structure, so it must stay pinned until the call returns.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssListIndex", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssListIndex(dtsListIndexJob* p0, short* p1);

    /// <summary>
    /// Takes only a request structure by address and returns void, so any output can come back only
    /// through that same structure.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssConvertPath2", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssConvertPath2(dtsConvertPathRequest* p0);

    /// <summary>
    /// Returns void and takes an opaque pointer and a job structure, so results can come back only
    /// through the job structure or the object behind p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_MakeReport", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSR_MakeReport(void* p0, dtsSearchReportJob* p1);

    /// <summary>
    /// Returns an opaque pointer built from p0 and three ints, unlike dtsSR_UrlEncodeItem, which
    /// writes into a caller buffer and returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_UrlEncodeItem2", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsSR_UrlEncodeItem2(void* p0, int p1, int p2, int p3);

    /// <summary>
    /// Takes a job structure by address plus a short*; because the return is void, outcomes reach
    /// the caller only through those two arguments.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssConvertFile2", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssConvertFile2(dtsFileConvertJob2* p0, short* p1);

    /// <summary>
    /// Same shape as dtssConvertFile2: a job structure by address and a short*, with a void return.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssDoIndexJob", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssDoIndexJob(dtsIndexJob* p0, short* p1);

    /// <summary>
    /// Takes only a verify-job structure by address; with a void return and no second pointer, any
    /// outcome must be read back from that structure.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssVerifyIndex", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssVerifyIndex(dtsIndexVerifyJob* p0);

    /// <summary>
    /// Takes only a merge-job structure by address and returns void, so results come back through
    /// that structure.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssMergeIndexes", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssMergeIndexes(dtsIndexMergeJob* p0);

    /// <summary>
    /// Job structure plus short*, like the other job calls; the structure's layout must match the
    /// native one byte for byte because it is passed without marshaling.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssDoSearchJob", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssDoSearchJob(dtsSearchJob* p0, short* p1);

    /// <summary>
    /// Takes the opaque object and a byte string and returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_AddIndex", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsSF_AddIndex(void* p0, sbyte* p1);

    /// <summary>
    /// Takes no arguments and returns an opaque pointer of the kind the other dtsSF_ imports take
    /// as p0; dtsSF_Free takes the same pointer type.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_Alloc", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsSF_Alloc();

    /// <summary>
    /// Returns an int count for the opaque array p0; use it to size the int buffer passed to
    /// dtssIntArrayGetItems.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssIntArrayGetLength", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtssIntArrayGetLength(void* p0);

    /// <summary>
    /// Fills the caller's int buffer p1, whose capacity is p2 items, and returns an int; for
    /// example, a length of 5 needs an int[5] pinned for the call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssIntArrayGetItems", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtssIntArrayGetItems(void* p0, int* p1, int p2);

    /// <summary>
    /// Releases the opaque array; reading its length or items afterwards touches freed memory.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssIntArrayDelete", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssIntArrayDelete(void* p0);

    /// <summary>
    /// Returns a new opaque pointer taken from result object p0; its void* type matches what the
    /// dtssIntArray imports accept.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_GetSelections", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsSR_GetSelections(void* p0);

    /// <summary>
    /// Writes text for item p1 of result p0 into byte buffer p2, whose capacity is p3, and returns
    /// an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_GetDocInfoStrings", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsSR_GetDocInfoStrings(void* p0, int p1, sbyte* p2, int p3);

    /// <summary>
    /// Fills the caller's dtsSearchResultsItem at p2 for item p1 of p0 and returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_GetDocInfo", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsSR_GetDocInfo(void* p0, int p1, dtsSearchResultsItem* p2);

    /// <summary>
    /// Returns the int length of the opaque string p0; size the buffer for dtssStringGetText from
    /// it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssStringGetLength", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtssStringGetLength(void* p0);

    /// <summary>
    /// Copies the text of p0 into byte buffer p1, whose capacity is p2, and returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssStringGetText", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtssStringGetText(void* p0, sbyte* p1, int p2);

    /// <summary>
    /// Releases the opaque string object; it must not be read afterwards.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssStringDelete", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssStringDelete(void* p0);

    /// <summary>
    /// Returns an opaque pointer for item p1 using byte string p2, unlike
    /// dtsSR_MakePdfHighlightFile, which returns nothing and takes two strings.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_MakePdfWebHighlightFile", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsSR_MakePdfWebHighlightFile(void* p0, int p1, sbyte* p2);

    /// <summary>
    /// Returns a second opaque result object built from p0; the copy and the original each need
    /// their own dtsSR_Free.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_Copy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsSR_Copy(void* p0);

    /// <summary>
    /// Writes three ints through p1, p2 and p3, so each must point at a writable int for the
    /// duration of the call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_GetCounts", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSR_GetCounts(void* p0, int* p1, int* p2, int* p3);

    /// <summary>
    /// Writes two ints through p1 and p2 and also returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_GetSearchFlags", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsSR_GetSearchFlags(void* p0, int* p1, int* p2);

    /// <summary>
    /// Writes into byte buffer p1, whose capacity is p2; the return is void, so the buffer is the
    /// only result.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_GetSearchRequest", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSR_GetSearchRequest(void* p0, sbyte* p1, int p2);

    /// <summary>
    /// Releases a result object obtained from dtsSR_Alloc or dtsSR_Copy; the pointer is invalid
    /// afterwards.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_Free", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSR_Free(void* p0);

    /// <summary>
    /// Reorders result p0 under int p1 and byte string p2; the return is void.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_Sort", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSR_Sort(void* p0, int p1, sbyte* p2);

    /// <summary>
    /// Creates a result object from two int arguments and returns it as an opaque pointer, which is
    /// later released with dtsSR_Free.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_Alloc", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsSR_Alloc(int p0, int p1);

    /// <summary>
    /// Passes the caller's dtsOptions by address plus a short*. dtssGetOptions has the identical
    /// signature, so one structure can be read, edited and written back.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssSetOptions", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssSetOptions(dtsOptions* p0, short* p1);

    /// <summary>
    /// Fills the caller's dtsOptions at p0; the structure must match the native layout exactly
    /// because it is passed without marshaling.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssGetOptions", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssGetOptions(dtsOptions* p0, short* p1);

    /// <summary>
    /// Releases a cache created by dtsIndexCache_Alloc; the pointer is invalid afterwards.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsIndexCache_Free", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsIndexCache_Free(void* p0);

    /// <summary>
    /// Creates a cache from two int arguments and returns an opaque pointer, which the other
    /// dtsIndexCache_ imports take as their first argument.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsIndexCache_Alloc", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsIndexCache_Alloc(int p0, int p1);

    /// <summary>
    /// Returns a new opaque pointer built from cache p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsIndexCache_GetOpenIndexes", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsIndexCache_GetOpenIndexes(void* p0);

    /// <summary>
    /// Acts on the index named by byte string p1 in cache p0 and returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsIndexCache_CloseIndex", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsIndexCache_CloseIndex(void* p0, sbyte* p1);

    /// <summary>
    /// Applies a caller-owned dtsIndexCacheOptions structure to cache p0; the structure is read
    /// through its address during the call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsIndexCache_SetOptions", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsIndexCache_SetOptions(void* p0, dtsIndexCacheOptions* p1);

    /// <summary>
    /// Fills the caller's dtsIndexCacheStatus at p1 for cache p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsIndexCache_GetStatus", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsIndexCache_GetStatus(void* p0, dtsIndexCacheStatus* p1);

    /// <summary>
    /// Takes an index path as a byte string, fills dtsIndexInfo at p1, and takes a trailing short*
    /// like the job calls.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssGetIndexInfo", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssGetIndexInfo(sbyte* p0, dtsIndexInfo* p1, short* p2);

    /// <summary>
    /// Frees the resources of an initialized section that no thread owns; the section must be
    /// initialized again before any further Enter.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "DeleteCriticalSection", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DeleteCriticalSection(_RTL_CRITICAL_SECTION* p0);

    /// <summary>
    /// Must run once before the first Enter; initializing a section that is in use corrupts it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "InitializeCriticalSection", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void InitializeCriticalSection(_RTL_CRITICAL_SECTION* p0);

    /// <summary>
    /// Returns an opaque pointer for entry p1 of object p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_GetIndexPath", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsSF_GetIndexPath(void* p0, int p1);

    /// <summary>
    /// Returns an opaque pointer for entry p1 of object p0, in the same shape as
    /// dtsSF_GetIndexPath.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_GetItems", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsSF_GetItems(void* p0, int p1);

    /// <summary>
    /// Writes object p0 to the file named by byte string p1 and returns an int; dtsSF_Read takes
    /// the same kind of name.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_Write", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsSF_Write(void* p0, sbyte* p1);

    /// <summary>
    /// Builds a new object from the named file and returns it as an opaque pointer, released with
    /// dtsSF_Free.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_Read", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsSF_Read(sbyte* p0);

    /// <summary>
    /// Compares two opaque objects and returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_Equals", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsSF_Equals(void* p0, void* p1);

    /// <summary>
    /// Returns void, so combining p1 into p0 can leave its result only in p0 or p1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_Or", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSF_Or(void* p0, void* p1);

    /// <summary>
    /// Same shape as dtsSF_Or: two objects in and no return value, so the result is stored in one
    /// of the operands.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_AndNot", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSF_AndNot(void* p0, void* p1);

    /// <summary>
    /// Same two-operand shape with a void return as dtsSF_Or and dtsSF_AndNot.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_And", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSF_And(void* p0, void* p1);

    /// <summary>
    /// Acts on entry p1 of p0 using the caller's dtsSearchJob at p2 and int p3.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_SelectItemsBySearch", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSF_SelectItemsBySearch(void* p0, int p1, dtsSearchJob* p2, int p3);

    /// <summary>
    /// Passes the uint array p2 together with uint p3 for entry p1. The array is read through its
    /// address, so it must be pinned for the call; for example, a fixed uint[4] would be passed
    /// with its first element's address.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_SetSelections", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSF_SetSelections(void* p0, int p1, uint* p2, uint p3, int p4);

    /// <summary>
    /// Acts on entry p1 of p0 with two uint values and a trailing int; unlike dtsSF_SetSelections,
    /// it takes no array.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_SelectItems", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSF_SelectItems(void* p0, int p1, uint p2, uint p3, int p4);

    /// <summary>
    /// Acts on entry p1 of object p0 with no other input.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_SelectNone", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSF_SelectNone(void* p0, int p1);

    /// <summary>
    /// Same shape as dtsSF_SelectNone: object p0 and entry p1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_SelectAll", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSF_SelectAll(void* p0, int p1);

    /// <summary>
    /// Returns a new object copied from p0; the copy and the original are released separately.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_Copy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsSF_Copy(void* p0);

    /// <summary>
    /// Returns an int count for object p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSF_GetIndexCount", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsSF_GetIndexCount(void* p0);

    /// <summary>
    /// Two result objects in and a void return, so the union is stored in one of them.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_UnionWith", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSR_UnionWith(void* p0, void* p1);

    /// <summary>
    /// Takes three opaque result objects and returns nothing, so the result is stored in one of
    /// them rather than returned.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_IntersectionOf", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSR_IntersectionOf(void* p0, void* p1, void* p2);

    /// <summary>
    /// Passes a dtsMapHitsJob, a dtsSearchResultsItem and a short*, all by address; each structure
    /// must stay fixed for the call.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssMapHitsInFile", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssMapHitsInFile(dtsMapHitsJob* p0, dtsSearchResultsItem* p1, short* p2);

    /// <summary>
    /// Acts on item p1 of p0 with two byte strings and returns void.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_MakePdfHighlightFile", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSR_MakePdfHighlightFile(void* p0, int p1, sbyte* p2, sbyte* p3);

    /// <summary>
    /// Writes item p1 of p0 into byte buffer p2, whose capacity is p3, and returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_UrlEncodeItem", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsSR_UrlEncodeItem(void* p0, int p1, sbyte* p2, int p3);

    /// <summary>
    /// Takes byte string p1 and result object p0 and returns an int; it is the decode counterpart
    /// of dtsSR_UrlEncodeItem.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_UrlDecodeItem", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsSR_UrlDecodeItem(void* p0, sbyte* p1);

    /// <summary>
    /// Returns a new opaque pointer built from p0 under int p1.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_SerializeAsXml", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsSR_SerializeAsXml(void* p0, int p1);

    /// <summary>
    /// Loads result object p0 from byte string p1; the return is void.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_SerializeFromXml", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSR_SerializeFromXml(void* p0, sbyte* p1);

    /// <summary>
    /// Sets data for item p1 of p0 from byte string p2.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_SetSortKey", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsSR_SetSortKey(void* p0, int p1, sbyte* p2);

    /// <summary>
    /// Takes byte text p1 with int p2, writes an int through p3 and returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_AddItems", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsSR_AddItems(void* p0, sbyte* p1, int p2, int* p3);

    /// <summary>
    /// Like dtsSR_AddItems but with one more int before the output pointer, which is p4 here.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsSR_AddItem", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsSR_AddItem(void* p0, sbyte* p1, int p2, int p3, int* p4);

    /// <summary>
    /// Passes a byte string and an int to the library.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssDebugLogEx", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssDebugLogEx(sbyte* p0, int p1);

    /// <summary>
    /// Hands over a caller-filled dtsCrashHandlerInfo structure by address.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssInstallCrashDiagnostics", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssInstallCrashDiagnostics(dtsCrashHandlerInfo* p0);

    /// <summary>
    /// Fills the caller's dtsVersionInfo; as with every structure pointer in this class, the layout
    /// must match the native one exactly.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssVersionEx", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssVersionEx(dtsVersionInfo* p0);

    /// <summary>
    /// Sends the null-terminated text to an attached debugger; without a debugger it has no visible
    /// effect.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "OutputDebugStringA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void OutputDebugStringA(sbyte* p0);

    /// <summary>
    /// Passes a single byte string to the library.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtssAddToLog", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtssAddToLog(sbyte* p0);

    /// <summary>
    /// Copies options from object p0 into the caller's dtsOptions.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsJO_GetOptions", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsJO_GetOptions(void* p0, dtsOptions* p1);

    /// <summary>
    /// Creates an object from a dtsOptions structure and returns it as an opaque pointer, released
    /// with dtsJO_Free.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsJO_Create", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsJO_Create(dtsOptions* p0);

    /// <summary>
    /// Releases an object from dtsJO_Create; the pointer is invalid afterwards.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsJO_Free", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsJO_Free(void* p0);

    /// <summary>
    /// Copies the exception reference at p1 into p0, so both refer to the same exception object.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "__ExceptionPtrCopy", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void __ExceptionPtrCopy(void* p0, void* p1);

    /// <summary>
    /// Builds a lock object at p0 that holds the runtime lock chosen by p1 for as long as the
    /// object exists. DestroyLockit on the same p0 releases the lock; skipping that call leaves the
    /// lock held.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "ConstructLockit", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe std._Lockit* ConstructLockit(std._Lockit* p0, int p1);

    /// <summary>
    /// Releases the lock taken by ConstructLockit for the same object; it must run exactly once for
    /// each construction.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "DestroyLockit", CallingConvention = System.Runtime.InteropServices.CallingConvention.ThisCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void DestroyLockit(std._Lockit* p0);

    /// <summary>
    /// Maps a Windows error code to message text owned by the runtime; callers must not free the
    /// result.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "WinerrorMap", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe sbyte* WinerrorMap(int p0);

    /// <summary>
    /// Closes a key opened by RegOpenKeyExA. Like RegQueryValueExA and RegOpenKeyExA, it returns
    /// its error code directly rather than through GetLastError.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "RegCloseKey", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegCloseKey(HKEY__* p0);

    /// <summary>
    /// Reads value p1 of key p0: p2 is reserved and null, p3 receives the type, p4 receives the
    /// data, and p5 holds the buffer size in bytes on entry and the data size on return.
    /// ERROR_MORE_DATA (234) means p4 was too small. String data may lack a terminator, so add one
    /// using *p5.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "RegQueryValueExA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegQueryValueExA(HKEY__* p0, sbyte* p1, uint* p2, uint* p3, byte* p4, uint* p5);

    /// <summary>
    /// Opens subkey p1 under p0 with options p2 and access mask p3, storing the new handle at p4.
    /// It returns 0 on success, and only then does *p4 need RegCloseKey.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "RegOpenKeyExA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int RegOpenKeyExA(HKEY__* p0, sbyte* p1, uint p2, uint p3, HKEY__** p4);

    /// <summary>
    /// Returns the handle of an already loaded module, or of the executable when p0 is null. It
    /// adds no reference, so the handle must not be passed to FreeLibrary.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "GetModuleHandleA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* GetModuleHandleA(sbyte* p0);

    /// <summary>
    /// Drops one reference to a module, which unloads when its count reaches zero; for example, two
    /// LoadLibraryA calls need two FreeLibrary calls.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "FreeLibrary", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int FreeLibrary(HINSTANCE__* p0);

    /// <summary>
    /// Loads p0, or adds a reference if it is already loaded; a null return means failure, with the
    /// reason in the saved last error.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "LoadLibraryA", CallingConvention = System.Runtime.InteropServices.CallingConvention.StdCall, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe HINSTANCE__* LoadLibraryA(sbyte* p0);

    /// <summary>
    /// Sets int flags on object p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_SetFlags", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsWLB_SetFlags(void* p0, int p1);

    /// <summary>
    /// Writes an entry of p0 selected by p1 into byte buffer p2, whose capacity is p3.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_GetField", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsWLB_GetField(void* p0, int p1, sbyte* p2, int p3);

    /// <summary>
    /// Writes into buffer p2, whose capacity is p3, for position p1, and also writes two ints
    /// through p4 and p5, which must point at writable ints.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_GetWord2", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsWLB_GetWord2(void* p0, int p1, sbyte* p2, int p3, int* p4, int* p5);

    /// <summary>
    /// Releases an object from dtsWLB_Alloc; the pointer is invalid afterwards.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_Free", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsWLB_Free(void* p0);

    /// <summary>
    /// Takes an int and returns a native one-byte bool, which U1 marshals.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_Sort", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe bool dtsWLB_Sort(void* p0, int p1);

    /// <summary>
    /// Acts on object p0 with a single int argument.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_ListFields", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsWLB_ListFields(void* p0, int p1);

    /// <summary>
    /// Attaches opaque object p1 to object p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_SetSearchFilter", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsWLB_SetSearchFilter(void* p0, void* p1);

    /// <summary>
    /// Takes two byte strings and an int for object p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_ListFieldValues", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsWLB_ListFieldValues(void* p0, sbyte* p1, sbyte* p2, int p3);

    /// <summary>
    /// Takes a byte string and three ints for object p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_ListMatchingWords", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsWLB_ListMatchingWords(void* p0, sbyte* p1, int p2, int p3, int p4);

    /// <summary>
    /// Returns the int number of entries in object p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_GetCount", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsWLB_GetCount(void* p0);

    /// <summary>
    /// Takes a byte string and an int for object p0.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_ListWords", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsWLB_ListWords(void* p0, sbyte* p1, int p2);

    /// <summary>
    /// Acts on object p0 alone and returns void.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_CloseIndex", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void dtsWLB_CloseIndex(void* p0);

    /// <summary>
    /// Returns an int error status held by object p0, which is separate from the Win32 last error
    /// that GetLastError reads.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_GetLastError", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsWLB_GetLastError(void* p0);

    /// <summary>
    /// Opens the index named by byte string p1 on object p0 and returns an int.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_OpenIndex", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int dtsWLB_OpenIndex(void* p0, sbyte* p1);

    /// <summary>
    /// Takes no arguments and returns the opaque object that the other dtsWLB_ imports take as p0;
    /// dtsWLB_Free releases it.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("dten600", EntryPoint = "dtsWLB_Alloc", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* dtsWLB_Alloc();

    /// <summary>
    /// Like the nothrow NewArray, this declaration names no library or entry point; PreserveSig
    /// returns the native pointer unchanged.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe void* _getFiberPtrId();

    /// <summary>
    /// Reports runtime error p0 and ends the process; it does not return.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_amsg_exit", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _amsg_exit(int p0);

    /// <summary>
    /// Sets the cookie that buffer-overrun checks compare when a function exits. It must run before
    /// any function that checks the cookie is entered; otherwise that function sees a different
    /// value at exit than at entry.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged | System.Runtime.CompilerServices.MethodImplOptions.PreserveSig)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void __security_init_cookie();

    /// <summary>
    /// Runs registered exit handlers and flushes runtime streams but leaves the process running.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "_cexit", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void _cexit();

    /// <summary>
    /// Exception filter used during unwinding; it receives the exception record and context through
    /// p0 and returns the verdict to the dispatcher.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "__FrameUnwindFilter", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern unsafe int __FrameUnwindFilter(_EXCEPTION_POINTERS* p0);

    /// <summary>
    /// Calls the current terminate handler, which by default aborts the process; it does not
    /// return.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("win32", EntryPoint = "terminate", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, SetLastError = true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
    [System.Security.SuppressUnmanagedCodeSecurity]
    internal static extern void terminate();
}
#pragma warning restore 1591
