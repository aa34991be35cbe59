using System.Runtime.InteropServices;

/// <summary>
/// UTF-16 copy of a .NET string (ptr at +8, length at +16)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
internal struct CConvertedDotNetString
{
}

/// <summary>
/// table of 7 Win32 function pointers (+0..+24, ANSI or W set) + wide flag at +28; filled from globals pa..pn
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 32)]
internal struct CUnicodeWinApi
{
}

/// <summary>
/// allocation-failure handler object; one flag byte at +0
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1)]
internal struct DAllocHandler
{
}

/// <summary>
/// bit set: +0 count, +4 data pointer(int slot)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct DBitVector
{
}

/// <summary>
/// wrapper of dtsConvertPathRequest; +104 flags (48=local etc.), +120 siteId
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 124)]
internal struct DConvertPathRequest
{
}

/// <summary>
/// wrapper of dtsCrashHandlerInfo
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct DCrashHandlerInfo
{
}

/// <summary>
/// C++ base of data sources; tag 33686018 at +4 (vtable presumably at +0)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct DDataSourceBase
{
}

/// <summary>
/// extended data source; second tag 50529027 at +224
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct DDataSourceBase2
{
}

/// <summary>
/// file info for data sources: +8 size64, +24/+31 dates, +76/+108 DStringProperty
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 132)]
internal struct DDataSourceFileInfo
{
}

/// <summary>
/// wrapper: dtsExtractionOptions embedded at +236
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 288)]
internal struct DExtractionOptions
{
}

/// <summary>
/// Win32 file wrapper: +8 HANDLE, +12 owns byte, +13 delete-on-close byte, +16 access, +28 flags, +32 last error, +40/+104 int64 position/size, +112 DString name (+124 = its char*)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 129)]
internal struct DFile
{
}

/// <summary>
/// 7-byte date (year i16 + 5 bytes)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 7)]
internal struct DFileDate
{
}

/// <summary>
/// 8-byte status + 1024-byte message at +8
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1032)]
internal struct DFileException
{
}

/// <summary>
/// file input stream: DFile at +1872, int64 at +2008
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 2016)]
internal struct DFileInputStream
{
}

/// <summary>
/// wrapper: dtsIndexInfo (size 452) at +4, DString/DStringProperty at +456
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 473)]
internal struct DIndexInfo
{
}

/// <summary>
/// index job: dtsIndexJob flags as i16 at +1126..+1140, +3232..+3252 data-source glue, +3288 gb holder
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 3296)]
internal struct DIndexJob
{
}

/// <summary>
/// merge job: +92/+96/+100 DJobBase status, +124 DStringSet, +168 dtsIndexMergeJob
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 228)]
internal struct DIndexMergeJob
{
}

/// <summary>
/// verify job: +136 pointer, +156 dtsIndexVerifyJob
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 200)]
internal struct DIndexVerifyJob
{
}

/// <summary>
/// input stream base: tag 2004313702 at +48, dtsFileInfo at +52, +1828 char* (int slot), +1836 error code, +1840 DString
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1864)]
internal struct DInputStreamBase
{
}

/// <summary>
/// int array (view of k)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
internal struct DIntArray
{
}

/// <summary>
/// thread wrapper: +8 thread HANDLE(int), +12 job pointer(int)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct DJobThread
{
}

/// <summary>
/// memory input stream (1888 bytes): ce buffer at +1868 (+1872 data ptr, +1880, +1884 size)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1888)]
internal struct DMemoryInputStream
{
}

/// <summary>
/// memory-mapped file: +8 file HANDLE, +136 mapping HANDLE, +140 view pointer
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 144)]
internal struct DMemoryMappedFile
{
}

/// <summary>
/// options object (dtsOptions copy); +264 int
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 268)]
internal struct DOptions
{
}

/// <summary>
/// output job base: dtsOutputInfo at +400, +424/+536/+540 ints
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 544)]
internal struct DOutputBase
{
}

/// <summary>
/// search job: dtsSearchJob at +460, flags i16 at +3654.., pointers(int) at +3670/+3702/+3728/+3744
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 3753)]
internal struct DSearchJob
{
}

/// <summary>
/// UTF-8 conversion buffer; char* at +12
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct DUtf8StringFromUiString
{
}

/// <summary>
/// wide conversion buffer (DWString view)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct DWStringFromUiString
{
}

/// <summary>
/// flags bytes +0..+3 and three FILETIMEs at +4/+12/+20
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct FileTimes
{
}

/// <summary>
/// Win32 module handle type (opaque)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct HINSTANCE__
{
}

/// <summary>
/// Win32 registry key handle type (opaque)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct HKEY__
{
}

/// <summary>
/// number-)hex text buffer
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct HexNum
{
}

/// <summary>
/// native search job subclass with managed callbacks: gcroot(ISearchStatusHandler) (gx) / gcroot(SearchResultsItem) (gz) at +4048/+4052
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4053)]
internal struct NetSearchJob
{
}

/// <summary>
/// number-)text buffer
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct NumImage
{
}

/// <summary>
/// zero-padded hex text buffer
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct PadHexNum
{
}

/// <summary>
/// status object containing a critical section
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct SearchJobStatus
{
}

/// <summary>
/// filename buffer: char* at +0
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct TCFilenameBuf
{
}

/// <summary>
/// va_list stand-in (alias only, Module1.4)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct VALIST_MARSHALER
{
}

/// <summary>
/// Win32 struct (52 bytes); FILETIMEs read at +4/+12/+20
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 52)]
internal struct _BY_HANDLE_FILE_INFORMATION
{
}

/// <summary>
/// Win32 SEH struct (opaque here)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct _EXCEPTION_POINTERS
{
}

/// <summary>
/// Win32 FILETIME {low, high}
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct _FILETIME
{
}

/// <summary>
/// Win32 struct for GetVersionExA
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 148)]
internal struct _OSVERSIONINFOA
{
}

/// <summary>
/// Win32 struct (only null passed)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct _OVERLAPPED
{
}

/// <summary>
/// Win32 CRITICAL_SECTION (24 bytes x86 / 40 x64)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct _RTL_CRITICAL_SECTION
{
}

/// <summary>
/// Win32 struct (only null passed)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct _SECURITY_ATTRIBUTES
{
}

/// <summary>
/// Win32 SYSTEMTIME, i16 fields read at +0..+12
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct _SYSTEMTIME
{
}

/// <summary>
/// MSVC C++ throw-info descriptor for _CxxThrowException
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct _s__ThrowInfo
{
}

/// <summary>
/// auto-pointer(DMemoryInputStream): +0 ptr (int slot), +4 owns byte (8 bytes on x86)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 5)]
internal struct ae
{
}

/// <summary>
/// auto-pointer(DFileInputStream): same layout as ae
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 5)]
internal struct af
{
}

/// <summary>
/// array of uint: +4 count, +8 items ptr(int), +16, +20 flag
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 21)]
internal struct br
{
}

/// <summary>
/// array of DJobBase*: +0, +4 count, +8 items ptr, +12 inline, +16, +20 flag
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 136)]
internal struct bx
{
}

/// <summary>
/// auto-pointer(DInputStreamBase): same layout
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 5)]
internal struct bz
{
}

/// <summary>
/// byte buffer: +0 count, +4 data ptr(int), +8 shouldDelete
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 9)]
internal struct ce
{
}

/// <summary>
/// wide-char buffer: +0 count, +4 data ptr(int), +8 shouldDelete
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
internal struct cf
{
}

/// <summary>
/// array of char*: +4 count, +8 items, +16, +20
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct dk
{
}

/// <summary>
/// array of wchar_t*: same layout as dk
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct dl
{
}

/// <summary>
/// qsort comparator typedef; alias only (qcomp/qscmp), never used
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct dt_qsort_cmp
{
}

/// <summary>
/// 21-byte bookmark (memmove 21)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 21)]
internal struct dtsBookMark
{
}

/// <summary>
/// container item info, size 2162; +1602/+2134 ints, +2154 int64
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 2162)]
internal struct dtsContainerItemInfo
{
}

/// <summary>
/// dtssConvertPath2 argument
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct dtsConvertPathRequest
{
}

/// <summary>
/// size-versioned (368), dtssInstallCrashDiagnostics argument
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 368)]
internal struct dtsCrashHandlerInfo
{
}

/// <summary>
/// data-source callback struct (size 48): +0 size, +32/+36/+40 callback fn-ptrs (int slots)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct dtsDataSource
{
}

/// <summary>
/// size 74: +4/+20 char*
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 74)]
internal struct dtsDataSourceFileInfo
{
}

/// <summary>
/// 476-byte function table (memmove 476)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 476)]
internal struct dtsEngineFunctions
{
}

/// <summary>
/// size-versioned (52)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 52)]
internal struct dtsExtractionOptions
{
}

/// <summary>
/// dtssConvertFile2 argument
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct dtsFileConvertJob2
{
}

/// <summary>
/// size 1622, packed: name[512] +0, +512 string, +1024 size32, +1028/+1035 dates, +1554 i16, +1558 type name[40], +1602 int, +1606 size64
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1622)]
internal struct dtsFileInfo
{
}

/// <summary>
/// 32-byte entry (memmove 32)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 32)]
internal struct dtsFileMapEntry
{
}

/// <summary>
/// 1568-byte spec (memmove 1568, includes pointers)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1568)]
internal struct dtsFileSpec
{
}

/// <summary>
/// 4 ints
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct dtsHitLocation
{
}

/// <summary>
/// dtsIndexCache_SetOptions argument
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct dtsIndexCacheOptions
{
    [FieldOffset(0)] public int autoReopenTime;
    [FieldOffset(4)] public int autoCloseTime;
}

/// <summary>
/// dtsIndexCache_GetStatus argument
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct dtsIndexCacheStatus
{
    [FieldOffset(0)] public int openIndexCount;
    [FieldOffset(4)] public int inUseCount;
}

/// <summary>
/// size-versioned (452)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 452)]
internal struct dtsIndexInfo
{
}

/// <summary>
/// size-versioned (2752), dtssDoIndexJob argument
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 2752)]
internal struct dtsIndexJob
{
}

/// <summary>
/// dtssMergeIndexes argument
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct dtsIndexMergeJob
{
}

/// <summary>
/// dtssVerifyIndex argument
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct dtsIndexVerifyJob
{
}

/// <summary>
/// size 74, packed (2-byte): +0 fileInfo*, +4 name*, +8 size32, +12/+19 dates, +26 pData, +30/+34/+38/+78/+94 callbacks, +42 ptr, +46 fields*, +50..+62 ints, +86 size64
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 98)]
internal struct dtsInputStream
{
}

/// <summary>
/// C++ reader wrapper: dtsInputStream copy at +4, dates +16/+23, +146 int64 position
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 154)]
internal struct dtsInputStreamReader
{
}

/// <summary>
/// wrapper of a dtsJO_* handle at +0 (int slot)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct dtsJobOptions
{
}

/// <summary>
/// dtssListIndex argument
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct dtsListIndexJob
{
}

/// <summary>
/// map-hits job; +40 buffer ptr(int), +44 count
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct dtsMapHitsJob
{
}

/// <summary>
/// engine callback message
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct dtsMessage
{
}

/// <summary>
/// size-versioned (6988)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 6988)]
internal struct dtsOptions
{
}

/// <summary>
/// size-versioned (136)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 136)]
internal struct dtsOutputInfo
{
}

/// <summary>
/// 14 bytes (memmove 14)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 14)]
internal struct dtsRecognitionSignature
{
}

/// <summary>
/// retrieved-file entry (date fields)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 7)]
internal struct dtsRetrievedFile
{
}

/// <summary>
/// table: +0/+4 arrays (int slots), +8 count, +12 max
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct dtsRetrievedFileTable
{
}

/// <summary>
/// size-versioned (3254), dtssDoSearchJob argument
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 3254)]
internal struct dtsSearchJob
{
}

/// <summary>
/// size-versioned (56)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 56)]
internal struct dtsSearchProgressInfo
{
}

/// <summary>
/// size-versioned (152)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 152)]
internal struct dtsSearchReportJob
{
}

/// <summary>
/// +8 data ptr(int), +12 21-byte bookmark, +33 int
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 37)]
internal struct dtsTextBlock
{
}

/// <summary>
/// 247 bytes: +4 and +46 strings
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 247)]
internal struct dtsViewerInfo
{
}

/// <summary>
/// auto-pointer(DSearchResults): +0 ptr(int), +4 owns
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct fz
{
}

/// <summary>
/// auto-pointer(dtsSearchFilter): +0 ptr(int), +4 owns
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct ga
{
}

/// <summary>
/// auto-pointer(DDataSourceBase): +0 ptr(int), +4 owns
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct gb
{
}

/// <summary>
/// gcroot(System.IO.Stream): GCHandle in a 4-byte int slot
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct gi
{
}

/// <summary>
/// gcroot(byte[])
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct gj
{
}

/// <summary>
/// gcroot(DataSource)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct gk
{
}

/// <summary>
/// gcroot(IIndexStatusHandler)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct go
{
}

/// <summary>
/// gcroot(IndexProgressInfo)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct gp
{
}

/// <summary>
/// gcroot(IndexFileInfo)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct gq
{
}

/// <summary>
/// auto-pointer(CJobStatus): +0 ptr(int), +4 owns
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 5)]
internal struct gr
{
}

/// <summary>
/// auto-pointer(DOptions): +0 ptr(int), +4 owns
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 5)]
internal struct gw
{
}

/// <summary>
/// gcroot(SearchResultsItem)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct gz
{
}

/// <summary>
/// array of int: +4 count, +8 items ptr(int), +16, +20 flag
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct k
{
}

/// <summary>
/// C struct tm (ints +0..+20 read)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 36)]
internal struct tm
{
}

internal static class std
{
    /// <summary>
    /// std::_Iterator_base12 (two pointers +0/+4)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct _Iterator_base12
    {
    }

    /// <summary>
    /// std::_Lockit
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct _Lockit
    {
    }

    /// <summary>
    /// std::basic_ios(char)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct basic_ios
    {
    }

    /// <summary>
    /// std::basic_istream(char)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct basic_istream
    {
    }

    /// <summary>
    /// std::basic_ostream(char)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct basic_ostream
    {
    }

    /// <summary>
    /// std::basic_streambuf(char)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct basic_streambuf
    {
    }

    /// <summary>
    /// std::ostream (operator(( targets of bgs)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct dj
    {
    }

    /// <summary>
    /// std::string (x86 MSVC layout: 16-byte buffer/ptr +0, size +16, capacity +20)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct dx
    {
    }

    /// <summary>
    /// std::_String_val(char) (size +16, capacity +20)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct ea
    {
    }

    /// <summary>
    /// std::_String_val/_Compressed_pair variant
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct eb
    {
    }

    /// <summary>
    /// std::allocator(char)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct ec
    {
    }

    /// <summary>
    /// std::allocator(char) (second instantiation)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct eg
    {
    }

    /// <summary>
    /// std::error_category
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct error_category
    {
    }

    /// <summary>
    /// std::error_code {int value +0, category* +4}
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct error_code
    {
    }

    /// <summary>
    /// std::error_condition {int value +0, category* +4}
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct error_condition
    {
    }

    /// <summary>
    /// std::exception
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct exception
    {
    }

    /// <summary>
    /// std::exception_ptr
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct exception_ptr
    {
    }

    /// <summary>
    /// empty std helper (DestroyEmpty)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct ey
    {
    }

    /// <summary>
    /// empty std helper with copy (StdHwCopy)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct hw
    {
    }

    /// <summary>
    /// std::ios_base
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct ios_base
    {
        /// <summary>
        /// std::ios_base::failure
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = 4)]
        internal struct failure
        {
        }
    }

    /// <summary>
    /// empty std helper with copy (StdJfCopy)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct jf
    {
    }

    /// <summary>
    /// std::nothrow_t
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct nothrow_t
    {
    }

    /// <summary>
    /// std::runtime_error
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct runtime_error
    {
    }

    /// <summary>
    /// std::system_error
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct system_error
    {
    }

}

namespace InternalApiIndexJob
{
    /// <summary>
    /// native index job used by the callbacks OnIndexProgress/OnMergeStatus/OnVerifyStatus/OnJobIdle
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct CApiIndexJob
    {
    }

    /// <summary>
    /// dtsIndexProgressInfo copy (ints +0..+200) plus 7 DStrings at +280..+400 whose char* (+12) are re-pointed into it
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 417)]
    internal struct CIndexProgressWithBuffers
    {
    }

    /// <summary>
    /// input-stream factory: +44/+76 ptrs, +144/+151 dates, +158/+670 strings, +1186/+1193 dates, +1780 ptr, +1784 id
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 1788)]
    internal struct CInputStreamMaker
    {
    }

    /// <summary>
    /// job queue: bx job array at +124
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 260)]
    internal struct CJobQueue
    {
    }

    /// <summary>
    /// CIndexProgressWithBuffers at +0, CMergeStatusWithBuffers at +420, CVerifyStatusWithBuffers at +552, status ints +684..+700
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 704)]
    internal struct CJobStatus
    {
    }

    /// <summary>
    /// dtsMergeStatusInfo copy + DString at +112
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 129)]
    internal struct CMergeStatusWithBuffers
    {
    }

    /// <summary>
    /// dtsVerifyStatusInfo copy + DString at +112
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 129)]
    internal struct CVerifyStatusWithBuffers
    {
    }

}
