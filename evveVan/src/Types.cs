using System.Runtime.InteropServices;

/// <summary>
/// UTF-16 copy of a .NET string (ptr at +8, length at +16)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
internal struct CConvertedDotNetString
{
    [FieldOffset(8)] public int at8;
    [FieldOffset(16)] public int at16;
}

/// <summary>
/// table of 7 Win32 function pointers (+0..+24, ANSI or W set) + wide flag at +28; filled from globals pa..pn
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 32)]
internal struct CUnicodeWinApi
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
    [FieldOffset(12)] public int at12;
    [FieldOffset(16)] public int at16;
    [FieldOffset(20)] public int at20;
    [FieldOffset(24)] public int at24;
    [FieldOffset(28)] public int at28;
}

/// <summary>
/// allocation-failure handler object; one flag byte at +0
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1)]
internal struct DAllocHandler
{
    [FieldOffset(0)] public sbyte at0;
}

/// <summary>
/// bit set: +0 count, +4 data pointer(int slot)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct DBitVector
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
}

/// <summary>
/// wrapper of dtsConvertPathRequest; +104 flags (48=local etc.), +120 siteId
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 124)]
internal struct DConvertPathRequest
{
    [FieldOffset(104)] public int at104;
    [FieldOffset(120)] public int at120;
}

/// <summary>
/// wrapper of dtsCrashHandlerInfo
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 368)]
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
    [FieldOffset(8)] public long at8;
    [FieldOffset(24)] public dtsFileDate at24;
    [FieldOffset(31)] public dtsFileDate at31;
    [FieldOffset(76)] public DStringProperty at76;
    [FieldOffset(108)] public DStringProperty at108;
}

/// <summary>
/// wrapper: the seven strings of ExtractionOptions from +0, dtsExtractionOptions embedded at +236
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 288)]
internal struct DExtractionOptions
{
    [FieldOffset(0)] public DStringProperty m_outputLocation;
    [FieldOffset(24)] public DStringProperty m_outputReference;
    [FieldOffset(48)] public DStringProperty m_outputFileListName;
    [FieldOffset(72)] public DStringProperty m_filenamePrefix;
    [FieldOffset(96)] public DStringProperty m_unnamedAttachmentLinkText;
    [FieldOffset(120)] public DStringProperty m_allowedExtensions;
    [FieldOffset(144)] public DStringProperty m_defaultExtension;
    [FieldOffset(236)] public dtsExtractionOptions m_extractionOptions;
    [FieldOffset(240)] public int at240;
}

/// <summary>
/// Win32 file wrapper: +8 HANDLE, +12 owns byte, +13 delete-on-close byte, +16 access, +28 flags, +32 last error, +40/+104 int64 position/size, +112 DString name (+124 = its char*)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 132)]
internal struct DFile
{
    [FieldOffset(8)] public int at8;
    [FieldOffset(12)] public sbyte at12;
    [FieldOffset(13)] public sbyte at13;
    [FieldOffset(16)] public int at16;
    [FieldOffset(28)] public int at28;
    [FieldOffset(32)] public int at32;
    [FieldOffset(40)] public long at40;
    [FieldOffset(104)] public long at104;
    [FieldOffset(112)] public DString at112;
    [FieldOffset(124)] public int at124;
}

/// <summary>
/// 7-byte date (year i16 + 5 bytes)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 7)]
internal struct DFileDate
{
    [FieldOffset(0)] public short at0;
    [FieldOffset(2)] public sbyte at2;
    [FieldOffset(3)] public sbyte at3;
    [FieldOffset(4)] public sbyte at4;
    [FieldOffset(5)] public sbyte at5;
    [FieldOffset(6)] public sbyte at6;
}

/// <summary>
/// 8-byte status + 1024-byte message at +8
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1032)]
internal struct DFileException
{
    [FieldOffset(0)] public long at0;
}

/// <summary>
/// file input stream: DFile at +1872, int64 at +2008
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 2016)]
internal struct DFileInputStream
{
    [FieldOffset(1872)] public DFile at1872;
    [FieldOffset(2008)] public long at2008;
}

/// <summary>
/// wrapper: dtsIndexInfo (size 452) at +4, DString/DStringProperty at +456
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 476)]
internal struct DIndexInfo
{
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
    [FieldOffset(12)] public int at12;
    [FieldOffset(16)] public int at16;
    [FieldOffset(20)] public int at20;
    [FieldOffset(24)] public int at24;
    [FieldOffset(68)] public dtsFileDate at68;
    [FieldOffset(75)] public dtsFileDate at75;
    [FieldOffset(82)] public dtsFileDate at82;
    [FieldOffset(89)] public sbyte at89;
    [FieldOffset(90)] public sbyte at90;
    [FieldOffset(92)] public int at92;
    [FieldOffset(128)] public long at128;
    [FieldOffset(456)] public DString at456;
}

/// <summary>
/// Index job: DJobBase, then the strings and string sets of the job (+124..+340) whose text the
/// engine reads through the dtsIndexJob embedded at +504 (its action flags, i16, fall at
/// +1126..+1140, its data source at +3232, indexing flags at +3240, starting doc id at +3252),
/// and the data-source holder at +3288.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 3296)]
internal struct DIndexJob
{
    [FieldOffset(0)] public DJobBase Base;
    [FieldOffset(124)] public DStringProperty indexPath;
    [FieldOffset(148)] public DStringProperty tempFileDir;
    [FieldOffset(172)] public DStringProperty toRemoveListName;
    [FieldOffset(196)] public DStringProperty toAddFileListName;
    [FieldOffset(220)] public DStringSetProperty foldersToIndex;
    [FieldOffset(244)] public DStringSetProperty includeFilters;
    [FieldOffset(268)] public DStringSetProperty excludeFilters;
    [FieldOffset(292)] public DStringSetProperty storedFields;
    [FieldOffset(316)] public DStringSetProperty enumerableFields;
    [FieldOffset(504)] public dtsIndexJob job;
    [FieldOffset(1126)] public short at1126;
    [FieldOffset(1128)] public short at1128;
    [FieldOffset(1130)] public short at1130;
    [FieldOffset(1132)] public short at1132;
    [FieldOffset(1134)] public short at1134;
    [FieldOffset(1136)] public short at1136;
    [FieldOffset(1138)] public short at1138;
    [FieldOffset(1140)] public short at1140;
    [FieldOffset(3232)] public int at3232;
    [FieldOffset(3240)] public int at3240;
    [FieldOffset(3252)] public int at3252;
    [FieldOffset(3288)] public DataSourcePtr at3288;
}

/// <summary>
/// Merge job: DJobBase (+92/+96/+100 its status), the indexes (DStringSet) at +124, the
/// dtsIndexMergeJob at +168 (target +208, clear flag +216, result +220, +224).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 228)]
internal struct DIndexMergeJob
{
    [FieldOffset(0)] public DJobBase Base;
    [FieldOffset(92)] public int at92;
    [FieldOffset(96)] public int at96;
    [FieldOffset(100)] public int at100;
    [FieldOffset(124)] public DStringSet indexes;
    [FieldOffset(168)] public dtsIndexMergeJob job;
    [FieldOffset(208)] public int at208;
    [FieldOffset(216)] public int at216;
    [FieldOffset(220)] public int at220;
    [FieldOffset(224)] public int at224;
}

/// <summary>
/// Verify job: DJobBase, the index path (DString, its char* at +136) at +124, the
/// dtsIndexVerifyJob at +156 (result +196).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 200)]
internal struct DIndexVerifyJob
{
    [FieldOffset(0)] public DJobBase Base;
    [FieldOffset(92)] public int at92;
    [FieldOffset(96)] public int at96;
    [FieldOffset(100)] public int at100;
    [FieldOffset(124)] public DString indexPath;
    [FieldOffset(136)] public int indexPathSlot;
    [FieldOffset(156)] public dtsIndexVerifyJob job;
    [FieldOffset(196)] public int at196;
}

/// <summary>
/// input stream base: tag 2004313702 at +48, dtsFileInfo at +52, +1828 char* (int slot), +1836 error code, +1840 DString, +1860 word count
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1864)]
internal struct DInputStreamBase
{
    [FieldOffset(4)] public DStringSet at4;
    [FieldOffset(52)] public dtsFileInfo at52;
    [FieldOffset(1024)] public int at1024;
    [FieldOffset(1080)] public dtsFileDate at1080;
    [FieldOffset(1087)] public dtsFileDate at1087;
    [FieldOffset(1606)] public long at1606;
    [FieldOffset(1828)] public int at1828;
    [FieldOffset(1836)] public int at1836;
    [FieldOffset(1840)] public DString at1840;
    [FieldOffset(1852)] public int at1852;
    [FieldOffset(1860)] public int at1860;
}

/// <summary>
/// int array (view of IntArray)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
internal struct DIntArray
{
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
}

/// <summary>
/// thread wrapper: +8 thread HANDLE(int), +12 job pointer(int)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct DJobThread
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(5)] public int at5;
    [FieldOffset(6)] public int at6;
    [FieldOffset(8)] public int at8;
    [FieldOffset(12)] public int at12;
}

/// <summary>
/// memory input stream (1888 bytes): ByteBuffer buffer at +1868 (+1872 data ptr, +1880, +1884 size)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1888)]
internal struct DMemoryInputStream
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public sbyte at8;
    [FieldOffset(52)] public dtsFileInfo at52;
    [FieldOffset(1816)] public DString at1816;
    [FieldOffset(1836)] public int at1836;
    [FieldOffset(1840)] public DString at1840;
    [FieldOffset(1868)] public ByteBuffer at1868;
    [FieldOffset(1872)] public int at1872;
    [FieldOffset(1880)] public int at1880;
    [FieldOffset(1884)] public int at1884;
}

/// <summary>
/// memory-mapped file: +8 file HANDLE, +136 mapping HANDLE, +140 view pointer
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 144)]
internal struct DMemoryMappedFile
{
    [FieldOffset(8)] public int at8;
    [FieldOffset(136)] public int at136;
    [FieldOffset(140)] public int at140;
}

/// <summary>
/// options object (dtsOptions copy); +264 int
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 268)]
internal struct DOptions
{
    [FieldOffset(264)] public int at264;
}

/// <summary>
/// output job base: output captured as a string at +124, the output strings from +144,
/// dtsOutputInfo at +400 (its format at +424), destination at +536 (0 file, 1 string, 2 callbacks),
/// string limit at +540
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 544)]
internal struct DOutputBase
{
    [FieldOffset(124)] public DString m_outputString;
    [FieldOffset(144)] public DStringProperty m_outputFile;
    [FieldOffset(168)] public DStringProperty m_beforeHit;
    [FieldOffset(192)] public DStringProperty m_afterHit;
    [FieldOffset(216)] public DStringProperty m_header;
    [FieldOffset(240)] public DStringProperty m_footer;
    [FieldOffset(400)] public dtsOutputInfo m_outputInfo;
    [FieldOffset(424)] public int at424;
    [FieldOffset(536)] public int m_outputTo;
    [FieldOffset(540)] public int at540;
}

/// <summary>
/// Search job: DJobBase, then the strings and string sets of the job (+124..+316) whose text the
/// engine reads through the dtsSearchJob embedded at +460 (its flags i16 at +3654.., filter and
/// cache handles at +3670/+3702), then unindexed search flags (+3716), want-results-as-filter
/// (+3740) and the holders of the results and of the results as a filter (+3728/+3744), and the
/// veto byte (+3752).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 3753)]
internal struct DSearchJob
{
    [FieldOffset(0)] public DJobBase Base;
    [FieldOffset(124)] public DStringProperty request;
    [FieldOffset(148)] public DStringSetProperty indexesToSearch;
    [FieldOffset(172)] public DStringSetProperty foldersToSearch;
    [FieldOffset(196)] public DStringSetProperty includeFilters;
    [FieldOffset(220)] public DStringSetProperty excludeFilters;
    [FieldOffset(244)] public DStringProperty booleanConditions;
    [FieldOffset(268)] public DStringProperty fileConditions;
    [FieldOffset(292)] public DStringProperty fieldWeights;
    [FieldOffset(460)] public dtsSearchJob at460;
    [FieldOffset(3654)] public short at3654;
    [FieldOffset(3656)] public short at3656;
    [FieldOffset(3658)] public short at3658;
    [FieldOffset(3660)] public short at3660;
    [FieldOffset(3662)] public int at3662;
    [FieldOffset(3666)] public int at3666;
    [FieldOffset(3670)] public int at3670;
    [FieldOffset(3678)] public int at3678;
    [FieldOffset(3702)] public int at3702;
    [FieldOffset(3716)] public int at3716;
    [FieldOffset(3728)] public int at3728;
    [FieldOffset(3732)] public sbyte at3732;
    [FieldOffset(3740)] public int at3740;
    [FieldOffset(3744)] public int at3744;
    [FieldOffset(3748)] public sbyte at3748;
    [FieldOffset(3752)] public sbyte at3752;
}

/// <summary>
/// UTF-8 conversion buffer; char* at +12
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
internal struct DUtf8StringFromUiString
{
    [FieldOffset(12)] public int at12;
}

/// <summary>
/// wide conversion buffer (DWString view)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct DWStringFromUiString
{
}

/// <summary>
/// flags bytes +0..+3 and three FILETIMEs at +4/+12/+20
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct FileTimes
{
    [FieldOffset(0)] public sbyte at0;
    [FieldOffset(1)] public sbyte at1;
    [FieldOffset(2)] public sbyte at2;
    [FieldOffset(3)] public sbyte at3;
    [FieldOffset(4)] public int at4;
    [FieldOffset(12)] public int at12;
    [FieldOffset(20)] public int at20;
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
[StructLayout(LayoutKind.Explicit, Size = 64)]
internal struct HexNum
{
}

/// <summary>
/// native search job subclass with managed callbacks: gcroot(ISearchStatusHandler)
/// (SearchStatusHandlerRoot) / gcroot(SearchResultsItem) (SearchResultsItemRoot) at +4048/+4052,
/// gcroot(ISearchStatusHandler2) (SearchStatusHandler2Root) at +4056; total files and hits at +3780/+3784
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4060)]
internal struct NetSearchJob
{
    [FieldOffset(0)] public DSearchJob Base;
    [FieldOffset(3752)] public sbyte at3752;
    [FieldOffset(3780)] public int FileCount;
    [FieldOffset(3784)] public int HitCount;
    [FieldOffset(4048)] public int StatusHandlerRoot;
    [FieldOffset(4052)] public int ItemRoot;
    [FieldOffset(4056)] public int StatusHandler2Root;
}

/// <summary>
/// number-)text buffer
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 64)]
internal struct NumImage
{
}

/// <summary>
/// zero-padded hex text buffer
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 64)]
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
    [FieldOffset(0)] public int at0;
}

/// <summary>
/// va_list stand-in (alias only, Module1.StringsAndPaths.cs)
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
    [FieldOffset(4)] public int at4;
    [FieldOffset(12)] public int at12;
    [FieldOffset(20)] public int at20;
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
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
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
    [FieldOffset(0)] public short at0;
    [FieldOffset(2)] public short at2;
    [FieldOffset(6)] public short at6;
    [FieldOffset(8)] public short at8;
    [FieldOffset(10)] public short at10;
    [FieldOffset(12)] public short at12;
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
internal struct MemoryInputStreamPtr
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public sbyte at4;
}

/// <summary>
/// auto-pointer(DFileInputStream): same layout as MemoryInputStreamPtr
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 5)]
internal struct FileInputStreamPtr
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public sbyte at4;
}

/// <summary>
/// array of uint: +4 count, +8 items ptr(int), +16, +20 flag
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 21)]
internal struct UIntArray
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
    [FieldOffset(16)] public int at16;
    [FieldOffset(20)] public sbyte at20;
}

/// <summary>
/// array of DJobBase*: +0, +4 count, +8 items ptr, +12 inline, +16, +20 flag
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 136)]
internal struct JobArray
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
    [FieldOffset(12)] public DJobBase at12;
    [FieldOffset(16)] public int at16;
    [FieldOffset(20)] public sbyte at20;
}

/// <summary>
/// auto-pointer(DInputStreamBase): same layout
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 5)]
internal struct InputStreamPtr
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public sbyte at4;
}

/// <summary>
/// byte buffer: +0 count, +4 data ptr(int), +8 shouldDelete
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
internal struct ByteBuffer
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public sbyte at8;
}

/// <summary>
/// wide-char buffer: +0 count, +4 data ptr(int), +8 shouldDelete
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
internal struct WideBuffer
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
}

/// <summary>
/// array of char*: +4 count, +8 items, +16, +20
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct StringArray
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
    [FieldOffset(16)] public int at16;
    [FieldOffset(20)] public int at20;
}

/// <summary>
/// array of wchar_t*: same layout as StringArray
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct WideStringArray
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
    [FieldOffset(16)] public int at16;
    [FieldOffset(20)] public int at20;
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
    [FieldOffset(1602)] public int at1602;
    [FieldOffset(2134)] public int at2134;
    [FieldOffset(2154)] public long at2154;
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
    [FieldOffset(0)] public int structSize;
}

/// <summary>
/// data-source callback struct (size 48): +0 size, +4 the data source (handed to its callbacks),
/// callbacks +8 next document (1 a document, 0 no more, -1 failed), +16 rewind, +24 the document's
/// input stream (a dtsInputStream the engine frees); +32/+36/+40 callback fn-ptrs (int slots) of an
/// extended source; +44 the id the engine gave the document last indexed.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct dtsDataSource
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(4)] public int pData;
    [FieldOffset(8)] public nint getNextDoc;
    [FieldOffset(16)] public nint rewind;
    [FieldOffset(24)] public nint getDocStream;
    [FieldOffset(44)] public int docId;
    [FieldOffset(32)] public int at32;
    [FieldOffset(36)] public int at36;
    [FieldOffset(40)] public int at40;
}

/// <summary>
/// size 74: +4/+20 char*
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 74)]
internal struct dtsDataSourceFileInfo
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(4)] public int at4;
    [FieldOffset(20)] public int at20;
}

/// <summary>
/// 476-byte function table (memmove 476)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 476)]
internal struct dtsEngineFunctions
{
}

/// <summary>
/// size-versioned (52): flags, then the seven strings of ExtractionOptions (char* slots)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 52)]
internal struct dtsExtractionOptions
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(4)] public int flags;
    [FieldOffset(8)] public int outputLocation;
    [FieldOffset(12)] public int outputReference;
    [FieldOffset(16)] public int outputFileListName;
    [FieldOffset(20)] public int filenamePrefix;
    [FieldOffset(24)] public int unnamedAttachmentLinkText;
    [FieldOffset(28)] public int allowedExtensions;
    [FieldOffset(32)] public int defaultExtension;
}

/// <summary>
/// dtssConvertFile2 argument, embedded at +704 of DFileConvertJob (88 bytes; addresses in int
/// slots). The engine reads the input (a file, or bytes in memory), the hits, the flags (+744 of the
/// job), the type and doc id (+752, +756), the extraction options (+776) and the options of
/// FileConverter from +32; it writes the detected type (+764) and adds its errors to errorInfo.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 88)]
internal struct dtsFileConvertJob2
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(4)] public int errorInfo;
    [FieldOffset(8)] public int output;
    [FieldOffset(12)] public int inputFile;
    [FieldOffset(16)] public int inputBytes;
    [FieldOffset(20)] public int inputBytesLength;
    [FieldOffset(24)] public int hits;
    [FieldOffset(28)] public int hitCount;
    [FieldOffset(32)] public int alphabetLocation;
    [FieldOffset(36)] public int indexRetrievedFrom;
    [FieldOffset(40)] public int flags;
    [FieldOffset(44)] public int timeoutSeconds;
    [FieldOffset(48)] public int typeId;
    [FieldOffset(52)] public int docId;
    [FieldOffset(56)] public int baseHRef;
    [FieldOffset(60)] public int detectedTypeId;
    [FieldOffset(64)] public int docTypeTag;
    [FieldOffset(68)] public int htmlHead;
    [FieldOffset(72)] public int extractionOptions;
    [FieldOffset(76)] public int inputFields;
    [FieldOffset(80)] public int hitsByWord;
}

/// <summary>
/// size 1622, packed: name[512] +0, +512 string, +1024 size32, +1028/+1035 dates, +1554 i16, +1558 type name[40], +1602 int, +1606 size64
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 1622)]
internal struct dtsFileInfo
{
    [FieldOffset(0)] public sbyte at0;
    [FieldOffset(1024)] public int at1024;
    [FieldOffset(1028)] public dtsFileDate at1028;
    [FieldOffset(1035)] public dtsFileDate at1035;
    [FieldOffset(1042)] public sbyte at1042;
    [FieldOffset(1554)] public short at1554;
    [FieldOffset(1602)] public int at1602;
    [FieldOffset(1606)] public long at1606;
}

/// <summary>
/// 32-byte entry (memmove 32)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 32)]
internal struct dtsFileMapEntry
{
    [FieldOffset(0)] public int at0;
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
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
    [FieldOffset(12)] public int at12;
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
/// Index information (size-versioned, 452 bytes), filled by dtssGetIndexInfo: documents +4, words
/// +8, fragmentation +12, obsolete documents +16, percent full +20, dates created +64, updated +71,
/// compressed +78, indexing flags +88, size in bytes +124, structure version +160, last and starting
/// doc ids +164/+168, words (64-bit) +176.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 452)]
internal struct dtsIndexInfo
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(4)] public int docCount;
    [FieldOffset(8)] public int wordCount;
    [FieldOffset(12)] public int fragmentation;
    [FieldOffset(16)] public int obsoleteCount;
    [FieldOffset(20)] public int percentFull;
    [FieldOffset(64)] public dtsFileDate createdDate;
    [FieldOffset(71)] public dtsFileDate updatedDate;
    [FieldOffset(78)] public dtsFileDate compressedDate;
    [FieldOffset(88)] public int indexingFlags;
    [FieldOffset(124)] public long indexSize;
    [FieldOffset(160)] public int structureVersion;
    [FieldOffset(164)] public int lastDocId;
    [FieldOffset(168)] public int startingDocId;
    [FieldOffset(176)] public long wordCount64;
}

/// <summary>
/// dtssDoIndexJob argument (size-versioned, 2752 bytes), embedded in DIndexJob at +504: the
/// engine's callback and its data (the job) at +8/+16, the job's error info at +24, strings and
/// NUL-separated string lists (4-byte slots) from +32, and the fields that DIndexJob's setters
/// write (action flags +622..+636, data source +2728, indexing flags +2736, starting doc id +2748).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 2752)]
internal struct dtsIndexJob
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(8)] public nint pReportCallBack;
    [FieldOffset(16)] public int pReportData;
    [FieldOffset(24)] public int errorHandler;
    [FieldOffset(32)] public int indexPath;
    [FieldOffset(36)] public int tempFileDir;
    [FieldOffset(40)] public int toRemoveListName;
    [FieldOffset(44)] public int toAddFileListName;
    [FieldOffset(48)] public int foldersToIndex;
    [FieldOffset(52)] public int includeFilters;
    [FieldOffset(56)] public int excludeFilters;
    [FieldOffset(60)] public int storedFields;
    [FieldOffset(64)] public int enumerableFields;
    [FieldOffset(68)] public int maxMemToUseMB;
    [FieldOffset(72)] public int autoCommitIntervalMB;
}

/// <summary>
/// dtssMergeIndexes argument (60 bytes, at DIndexMergeJob+168): the indexes (NUL-separated list)
/// at +4, callback and its data at +8/+16, error info at +20, the target's place in the list at +40,
/// the clear-target flag at +48, the result at +52.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 60)]
internal struct dtsIndexMergeJob
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(4)] public int indexes;
    [FieldOffset(8)] public nint pReportCallBack;
    [FieldOffset(16)] public int pReportData;
    [FieldOffset(20)] public int errorHandler;
}

/// <summary>
/// dtssVerifyIndex argument (44 bytes, at DIndexVerifyJob+156): index path at +4, callback and its
/// data at +8/+16, error info at +20, the result at +40.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 44)]
internal struct dtsIndexVerifyJob
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(4)] public int indexPath;
    [FieldOffset(8)] public nint pReportCallBack;
    [FieldOffset(16)] public int pReportData;
    [FieldOffset(20)] public int errorHandler;
}

/// <summary>
/// size 74, packed (2-byte): +0 fileInfo* (its name first), +4 name*, +8 size32, +12/+19 dates, +26 pData, +30/+38/+78/+94 callbacks, +42 display name*, +46 fields*, +50 word count, +54..+62 ints (+54 size), +66 read callback (pData, dest, bytes) -> bytes read, +86 size64
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 98)]
internal struct dtsInputStream
{
    [FieldOffset(0)] public int fileInfo;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
    [FieldOffset(12)] public dtsFileDate at12;
    [FieldOffset(19)] public dtsFileDate at19;
    [FieldOffset(26)] public int at26;
    [FieldOffset(30)] public int at30;
    [FieldOffset(34)] public int at34;
    [FieldOffset(38)] public int at38;
    [FieldOffset(42)] public int at42;
    [FieldOffset(46)] public int at46;
    [FieldOffset(50)] public int at50;
    [FieldOffset(54)] public int at54;
    [FieldOffset(58)] public int at58;
    [FieldOffset(62)] public int at62;
    [FieldOffset(66)] public nint read;
    [FieldOffset(78)] public int at78;
    [FieldOffset(86)] public long at86;
    [FieldOffset(94)] public int at94;
}

/// <summary>
/// C++ reader wrapper: dtsInputStream copy at +4, dates +16/+23, +146 int64 position
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 154)]
internal struct dtsInputStreamReader
{
    [FieldOffset(4)] public dtsInputStream at4;
    [FieldOffset(16)] public dtsFileDate at16;
    [FieldOffset(23)] public dtsFileDate at23;
    [FieldOffset(46)] public int at46;
    [FieldOffset(146)] public long at146;
}

/// <summary>
/// wrapper of a dtsJO_* handle at +0 (int slot)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct dtsJobOptions
{
    [FieldOffset(0)] public int at0;
}

/// <summary>
/// dtssListIndex argument (56 bytes, at DListIndexJob+248): index path +4, callback and its data
/// +8/+16, error info +20, list flags +24, words to match +28, output file +32; the listing the
/// engine hands back (low memory, freed by the caller) +36 and its length +48; output to string
/// +40 and its maximum size +44.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 56)]
internal struct dtsListIndexJob
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(4)] public int indexPath;
    [FieldOffset(8)] public nint pReportCallBack;
    [FieldOffset(16)] public int pReportData;
    [FieldOffset(20)] public int errorHandler;
    [FieldOffset(24)] public int listIndexFlags;
    [FieldOffset(28)] public int toMatch;
    [FieldOffset(32)] public int outputFile;
    [FieldOffset(36)] public int outputString;
    [FieldOffset(40)] public int outputToString;
    [FieldOffset(44)] public int outputStringMaxSize;
    [FieldOffset(48)] public int outputStringLength;
}

/// <summary>
/// map-hits job; +40 buffer ptr(int), +44 count
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct dtsMapHitsJob
{
    [FieldOffset(40)] public int at40;
    [FieldOffset(44)] public int at44;
}

/// <summary>
/// Message of the engine to a job's callback: a MessageCode at +0 and the address of its status
/// block (dtsIndexProgressInfo, dtsMergeStatusInfo, dtsVerifyStatusInfo, dtsSearchResultsItem,
/// dtsSearchProgressInfo), pointer-sized, at +8; for search messages also a text (pointer-sized) at
/// +16, three numbers at +24..+32 and the job's answer (a veto) at +36.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal struct dtsMessage
{
    [FieldOffset(0)] public int command;
    [FieldOffset(8)] public nint ptrParam;
    [FieldOffset(16)] public nint text;
    [FieldOffset(24)] public int arg1;
    [FieldOffset(28)] public int arg2;
    [FieldOffset(32)] public int arg3;
    [FieldOffset(36)] public int result;
}

/// <summary>
/// size-versioned (6988)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 6988)]
internal struct dtsOptions
{
    [FieldOffset(0)] public int structSize;
}

/// <summary>
/// size-versioned (136)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 136)]
internal struct dtsOutputInfo
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(4)] public int outputTo;
    [FieldOffset(8)] public int outputStringMaxSize;
    [FieldOffset(12)] public int outputFile;
    [FieldOffset(16)] public int beforeHit;
    [FieldOffset(20)] public int afterHit;
    [FieldOffset(24)] public int outputFormat;
    [FieldOffset(28)] public int header;
    [FieldOffset(32)] public int footer;
    /// <summary>
    /// Set by the engine: a string handle (dtssString*) holding output made to a string.
    /// </summary>
    [FieldOffset(36)] public int outputString;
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
    [FieldOffset(0)] public short at0;
    [FieldOffset(2)] public sbyte at2;
    [FieldOffset(3)] public int at3;
    [FieldOffset(4)] public sbyte at4;
    [FieldOffset(5)] public sbyte at5;
    [FieldOffset(6)] public sbyte at6;
}

/// <summary>
/// table: +0/+4 arrays (int slots), +8 max, +12 count
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct dtsRetrievedFileTable
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
    [FieldOffset(12)] public int at12;
}

/// <summary>
/// dtssDoSearchJob argument (size-versioned, 3254 bytes), embedded in DSearchJob at +460: the
/// engine's callback and its data (the job) at +8/+16, the job's error info at +20, the request
/// and the NUL-separated string lists (4-byte slots) from +24, the results and results-as-filter
/// handles the engine hands back at +44/+52 (the latter when +48 is set), the boolean conditions,
/// file conditions and field weights (4-byte slots) and unindexed search flags at +56..+68, and
/// the fields that DSearchJob's setters write (max files i16 +3194 and int +3218, auto-stop limit
/// i16 +3196, flags +3198/+3206, fuzziness +3200, timeout in seconds +3202, filter +3210, index
/// cache +3242).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 3254)]
internal struct dtsSearchJob
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(8)] public nint pReportCallBack;
    [FieldOffset(16)] public int pReportData;
    [FieldOffset(20)] public int errorHandler;
    [FieldOffset(24)] public int request;
    [FieldOffset(28)] public int indexesToSearch;
    [FieldOffset(32)] public int foldersToSearch;
    [FieldOffset(36)] public int includeFilters;
    [FieldOffset(40)] public int excludeFilters;
    [FieldOffset(44)] public int results;
    [FieldOffset(48)] public int wantResultsAsFilter;
    [FieldOffset(52)] public int resultsAsFilter;
    [FieldOffset(56)] public int booleanConditions;
    [FieldOffset(60)] public int fileConditions;
    [FieldOffset(64)] public int fieldWeights;
    [FieldOffset(68)] public int unindexedSearchFlags;
}

/// <summary>
/// Search progress (size-versioned, 56 bytes): the MessageCode of the step at +4, index path and
/// file name (4-byte slots) at +8/+12, the file's type and open-fail message at +16/+20, its size,
/// words, type id and flags at +24..+36, files to search and searched at +40/+44, total hits and
/// files at +48/+52.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 56)]
internal unsafe struct dtsSearchProgressInfo
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(4)] public int updateType;
    [FieldOffset(8)] public int indexPathSlot;
    [FieldOffset(12)] public int fileNameSlot;
    [FieldOffset(16)] public int fileTypeSlot;
    [FieldOffset(20)] public int openFailMessageSlot;
    [FieldOffset(24)] public int fileSize;
    [FieldOffset(28)] public int wordCount;
    [FieldOffset(32)] public int typeId;
    [FieldOffset(36)] public int fileFlags;
    [FieldOffset(40)] public int filesToSearch;
    [FieldOffset(44)] public int filesSearched;
    [FieldOffset(48)] public int totalHitCount;
    [FieldOffset(52)] public int totalFileCount;
    public sbyte* indexPath { get { return (sbyte*)indexPathSlot; } }
    public sbyte* fileName { get { return (sbyte*)fileNameSlot; } }
    public sbyte* fileType { get { return (sbyte*)fileTypeSlot; } }
    public sbyte* openFailMessage { get { return (sbyte*)openFailMessageSlot; } }
}

/// <summary>
/// size-versioned (152), embedded at +704 of DSearchReportJob (so output is its +744, flags +748,
/// amount +752, timeout +756, first and second values +780 and +784); strings and addresses in int slots.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 152)]
internal struct dtsSearchReportJob
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(4)] public int errorInfo;
    [FieldOffset(8)] public int fileHeader;
    [FieldOffset(12)] public int fileFooter;
    [FieldOffset(16)] public int contextHeader;
    [FieldOffset(20)] public int contextFooter;
    [FieldOffset(24)] public int contextSeparator;
    /// <summary>
    /// Bits of the selected items (the job's DBitVector) and their count.
    /// </summary>
    [FieldOffset(28)] public int selection;
    [FieldOffset(32)] public int selectionCount;
    /// <summary>
    /// Set by the engine: 0, or the error code of the report.
    /// </summary>
    [FieldOffset(36)] public int result;
    [FieldOffset(40)] public int output;
    [FieldOffset(44)] public int flags;
    [FieldOffset(48)] public int amount;
    [FieldOffset(52)] public int timeoutSeconds;
    [FieldOffset(76)] public int maxContextBlocks;
    [FieldOffset(80)] public int maxWordsToRead;
}

/// <summary>
/// +8 data ptr(int), +12 21-byte bookmark, +33 int
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 37)]
internal struct dtsTextBlock
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
    [FieldOffset(33)] public int at33;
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
internal struct SearchResultsPtr
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
}

/// <summary>
/// auto-pointer(dtsSearchFilter): +0 ptr(int), +4 owns
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct SearchFilterPtr
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
}

/// <summary>
/// auto-pointer(DDataSourceBase): +0 ptr(int), +4 owns
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct DataSourcePtr
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
}

/// <summary>
/// gcroot(System.IO.Stream): GCHandle in a 4-byte int slot
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct StreamRoot
{
    [FieldOffset(0)] public int at0;
}

/// <summary>
/// gcroot(byte[])
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct BufferRoot
{
    [FieldOffset(0)] public int at0;
}

/// <summary>
/// gcroot(DataSource)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct DataSourceRoot
{
    [FieldOffset(0)] public int at0;
}

/// <summary>
/// gcroot(IIndexStatusHandler)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct IndexStatusHandlerRoot
{
    [FieldOffset(0)] public int at0;
}

/// <summary>
/// gcroot(IndexProgressInfo)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct IndexProgressInfoRoot
{
    [FieldOffset(0)] public int at0;
}

/// <summary>
/// gcroot(IndexFileInfo)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct IndexFileInfoRoot
{
    [FieldOffset(0)] public int at0;
}

/// <summary>
/// auto-pointer(CJobStatus): +0 ptr(int), +4 owns
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 5)]
internal struct JobStatusPtr
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public sbyte at4;
}

/// <summary>
/// auto-pointer(DOptions): +0 ptr(int), +4 owns
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 5)]
internal struct OptionsPtr
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public sbyte at4;
}

/// <summary>
/// gcroot(SearchResultsItem)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
internal struct SearchResultsItemRoot
{
    [FieldOffset(0)] public int at0;
}

/// <summary>
/// array of int: +4 count, +8 items ptr(int), +16, +20 flag
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct IntArray
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
    [FieldOffset(16)] public int at16;
    [FieldOffset(20)] public int at20;
}

/// <summary>
/// C struct tm (ints +0..+20 read)
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 36)]
internal struct tm
{
    [FieldOffset(0)] public int at0;
    [FieldOffset(4)] public int at4;
    [FieldOffset(8)] public int at8;
    [FieldOffset(12)] public int at12;
    [FieldOffset(16)] public int at16;
    [FieldOffset(20)] public int at20;
}

internal static class std
{
    /// <summary>
    /// std::_Iterator_base12 (two pointers +0/+4)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct _Iterator_base12
    {
        [FieldOffset(0)] public int at0;
        [FieldOffset(4)] public int at4;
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
    /// std::ostream (operator(( targets of WriteString)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct ostream
    {
    }

    /// <summary>
    /// std::string (x86 MSVC layout: 16-byte buffer/ptr +0, size +16, capacity +20)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct basic_string
    {
        [FieldOffset(0)] public int at0;
        [FieldOffset(16)] public int at16;
        [FieldOffset(20)] public int at20;
    }

    /// <summary>
    /// std::_String_val(char) (size +16, capacity +20)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct ea
    {
        [FieldOffset(16)] public int at16;
        [FieldOffset(20)] public int at20;
    }

    /// <summary>
    /// std::_String_val/_Compressed_pair variant
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct eb
    {
        [FieldOffset(16)] public int at16;
        [FieldOffset(20)] public int at20;
    }

    /// <summary>
    /// std::allocator(char)
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct allocator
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
        [FieldOffset(0)] public int at0;
        [FieldOffset(4)] public int at4;
    }

    /// <summary>
    /// std::error_condition {int value +0, category* +4}
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 8)]
    internal struct error_condition
    {
        [FieldOffset(0)] public int at0;
        [FieldOffset(4)] public int at4;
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
    [StructLayout(LayoutKind.Explicit, Size = 420)]
    internal struct CIndexProgressWithBuffers
    {
        [FieldOffset(0)] public int at0;
        [FieldOffset(4)] public int at4;
        [FieldOffset(8)] public int at8;
        [FieldOffset(12)] public int at12;
        [FieldOffset(16)] public int at16;
        [FieldOffset(20)] public int at20;
        [FieldOffset(24)] public int at24;
        [FieldOffset(28)] public int at28;
        [FieldOffset(32)] public int at32;
        [FieldOffset(36)] public int at36;
        [FieldOffset(40)] public int at40;
        [FieldOffset(44)] public int at44;
        [FieldOffset(48)] public int at48;
        [FieldOffset(52)] public int at52;
        [FieldOffset(56)] public int at56;
        [FieldOffset(60)] public int at60;
        [FieldOffset(64)] public int at64;
        [FieldOffset(68)] public int at68;
        [FieldOffset(72)] public int at72;
        [FieldOffset(76)] public int at76;
        [FieldOffset(84)] public short at84;
        [FieldOffset(86)] public short at86;
        [FieldOffset(108)] public int at108;
        [FieldOffset(112)] public int at112;
        [FieldOffset(116)] public int at116;
        [FieldOffset(120)] public int at120;
        [FieldOffset(124)] public int at124;
        [FieldOffset(128)] public int at128;
        [FieldOffset(132)] public int at132;
        [FieldOffset(136)] public int at136;
        [FieldOffset(140)] public int at140;
        [FieldOffset(144)] public int at144;
        [FieldOffset(148)] public int at148;
        [FieldOffset(152)] public int at152;
        [FieldOffset(156)] public int at156;
        [FieldOffset(160)] public int at160;
        [FieldOffset(176)] public int at176;
        [FieldOffset(184)] public long at184;
        [FieldOffset(192)] public long at192;
        [FieldOffset(200)] public long at200;
        [FieldOffset(280)] public DString at280;
        [FieldOffset(292)] public int at292;
        [FieldOffset(300)] public DString at300;
        [FieldOffset(312)] public int at312;
        [FieldOffset(320)] public DString at320;
        [FieldOffset(332)] public int at332;
        [FieldOffset(340)] public DString at340;
        [FieldOffset(352)] public int at352;
        [FieldOffset(360)] public DString at360;
        [FieldOffset(372)] public int at372;
        [FieldOffset(380)] public DString at380;
        [FieldOffset(392)] public int at392;
        [FieldOffset(400)] public DString at400;
        [FieldOffset(412)] public int at412;
    }

    /// <summary>
    /// input-stream factory: display name and name (DStrings, text at +44/+76), modified and created
    /// dates +144/+151, the file info they go to at +158 (strings +158/+670, dates +1186/+1193),
    /// +1780 ptr, +1784 the input stream it makes a dtsInputStream of
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 1788)]
    internal struct CInputStreamMaker
    {
        [FieldOffset(0)] public short at0;
        [FieldOffset(32)] public DString DisplayName;
        [FieldOffset(64)] public DString Name;
        [FieldOffset(144)] public dtsFileDate Modified;
        [FieldOffset(151)] public dtsFileDate Created;
        [FieldOffset(158)] public dtsFileInfo FileInfo;
        [FieldOffset(1186)] public dtsFileDate at1186;
        [FieldOffset(1193)] public dtsFileDate at1193;
        [FieldOffset(1780)] public int at1780;
        [FieldOffset(1784)] public int Stream;
    }

    /// <summary>
    /// job queue: JobArray job array at +124
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 260)]
    internal struct CJobQueue
    {
        [FieldOffset(124)] public JobArray at124;
    }

    /// <summary>
    /// CIndexProgressWithBuffers at +0, CMergeStatusWithBuffers at +420, CVerifyStatusWithBuffers at +552, status ints +684..+700
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 704)]
    internal struct CJobStatus
    {
        [FieldOffset(420)] public dtsMergeStatusInfo at420;
        [FieldOffset(552)] public dtsVerifyStatusInfo at552;
        [FieldOffset(684)] public int at684;
        [FieldOffset(688)] public int at688;
        [FieldOffset(692)] public int at692;
        [FieldOffset(696)] public int at696;
        [FieldOffset(700)] public int at700;
    }

    /// <summary>
    /// dtsMergeStatusInfo copy + DString at +112
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 132)]
    internal struct CMergeStatusWithBuffers
    {
        [FieldOffset(4)] public int at4;
        [FieldOffset(8)] public int at8;
        [FieldOffset(12)] public int at12;
        [FieldOffset(16)] public int at16;
        [FieldOffset(20)] public int at20;
        [FieldOffset(24)] public int at24;
        [FieldOffset(28)] public int at28;
        [FieldOffset(32)] public int at32;
        [FieldOffset(36)] public int at36;
        [FieldOffset(40)] public int at40;
        [FieldOffset(44)] public int at44;
        [FieldOffset(112)] public DString at112;
        [FieldOffset(124)] public int at124;
    }

    /// <summary>
    /// dtsVerifyStatusInfo copy + DString at +112
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 132)]
    internal struct CVerifyStatusWithBuffers
    {
        [FieldOffset(4)] public int at4;
        [FieldOffset(8)] public int at8;
        [FieldOffset(12)] public int at12;
        [FieldOffset(16)] public int at16;
        [FieldOffset(20)] public int at20;
        [FieldOffset(24)] public int at24;
        [FieldOffset(28)] public int at28;
        [FieldOffset(32)] public int at32;
        [FieldOffset(36)] public int at36;
        [FieldOffset(112)] public DString at112;
        [FieldOffset(124)] public int at124;
    }

}
