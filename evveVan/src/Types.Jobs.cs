using System.Runtime.InteropServices;

// Native job, results and status objects of Module1 and of the public classes, with the layout
// their users imply (32-bit offsets, addresses and handles in 4-byte slots).

/// <summary>
/// Job base: its kind (in place of a C++ vtable, Module1.RunJob) at +0, type tag 1126240820 at +4, dtsErrorInfo at +8, failed code at +92, running at +96,
/// done at +100, abort value for the engine at +104 (an AbortValue), parent job at +120.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 124)]
public struct DJobBase
{
    [FieldOffset(0)] public int Kind;
    [FieldOffset(4)] public int Tag;
    [FieldOffset(8)] public dtsErrorInfo ErrorInfo;
    [FieldOffset(92)] public int Failed;
    [FieldOffset(96)] public int Running;
    [FieldOffset(100)] public int Done;
    [FieldOffset(104)] public int Abort;
    [FieldOffset(120)] public int ParentSlot;
}

/// <summary>
/// Error messages of a job (84 bytes, @new(84) in NetJobBase): owner job at +4; five buffers at +8
/// (codes), +12 (message offsets), +16 and +20 (argument offsets) and +24 (text); capacity at
/// +28, text size at +32, message count at +36, text in use at +40, set-once flag at +44. The
/// engine reports a message by writing it to +56 (code), +60, +68 and +76 (text and two arguments,
/// pointer-sized) and calling the callback at +48 (pointer-sized) with this block.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 84)]
public struct dtsErrorInfo
{
    [FieldOffset(4)] public int JobSlot;
    [FieldOffset(8)] public int CodesSlot;
    [FieldOffset(12)] public int MessagesSlot;
    [FieldOffset(16)] public int Args1Slot;
    [FieldOffset(20)] public int Args2Slot;
    [FieldOffset(24)] public int TextSlot;
    [FieldOffset(28)] public int MaxMessages;
    [FieldOffset(32)] public int TextSize;
    [FieldOffset(36)] public int Count;
    [FieldOffset(40)] public int TextUsed;
    [FieldOffset(44)] public int HasMessages;
    [FieldOffset(48)] public nint Handler;
    [FieldOffset(56)] public int PendingCode;
    [FieldOffset(60)] public nint PendingMessage;
    [FieldOffset(68)] public nint PendingArg1;
    [FieldOffset(76)] public nint PendingArg2;
}

/// <summary>
/// Packed date: year, then month, day, hour, minute and second bytes.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 7)]
public struct dtsFileDate
{
    [FieldOffset(0)] public ushort year;
    [FieldOffset(2)] public byte month;
    [FieldOffset(3)] public byte day;
    [FieldOffset(4)] public byte hour;
    [FieldOffset(5)] public byte minute;
    [FieldOffset(6)] public byte second;
}

/// <summary>
/// One item of a search results list (size-versioned, 190 bytes, packed): structSize at +0, name at
/// +8, title at +12, display name at +16, type id at +67, user fields at +151, hits at +183.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 190)]
public unsafe struct dtsSearchResultsItem
{
    [FieldOffset(0)] public int structSize;
    [FieldOffset(4)] public int whichIndex;
    [FieldOffset(8)] public int szFilenameSlot;
    [FieldOffset(12)] public int titleSlot;
    [FieldOffset(16)] public int displayNameSlot;
    [FieldOffset(20)] public int szLocationSlot;
    [FieldOffset(24)] public int szShortNameSlot;
    [FieldOffset(28)] public int nWordCount;
    [FieldOffset(32)] public int size;
    [FieldOffset(36)] public int indexedBy;
    [FieldOffset(40)] public int nHitCount;
    [FieldOffset(44)] public int score;
    [FieldOffset(48)] public int nScorePercent;
    [FieldOffset(53)] public dtsFileDate modifiedDate;
    [FieldOffset(60)] public dtsFileDate createdDate;
    [FieldOffset(67)] public int eTypeId;
    [FieldOffset(71)] public int docId;
    [FieldOffset(75)] public int nPhraseCount;
    [FieldOffset(79)] public int pCurrItemRetrievedFromSlot;
    [FieldOffset(83)] public int pCurrItemSynopsisSlot;
    [FieldOffset(87)] public int pHitStringsSlot;
    [FieldOffset(91)] public int pExtendedHitInfoSlot;
    [FieldOffset(151)] public int pUserFieldsSlot;
    [FieldOffset(183)] public int hitsSlot;
    public sbyte* szFilename { get { return (sbyte*)szFilenameSlot; } }
    public sbyte* title { get { return (sbyte*)titleSlot; } }
    public sbyte* displayName { get { return (sbyte*)displayNameSlot; } }
    public sbyte* szLocation { get { return (sbyte*)szLocationSlot; } }
    public sbyte* szShortName { get { return (sbyte*)szShortNameSlot; } }
    public sbyte* pCurrItemRetrievedFrom { get { return (sbyte*)pCurrItemRetrievedFromSlot; } }
    public sbyte* pCurrItemSynopsis { get { return (sbyte*)pCurrItemSynopsisSlot; } }
    public sbyte* pHitStrings { get { return (sbyte*)pHitStringsSlot; } }
    public sbyte* pExtendedHitInfo { get { return (sbyte*)pExtendedHitInfoSlot; } }
    public sbyte* pUserFields { get { return (sbyte*)pUserFieldsSlot; } }
    public int* hits { get { return (int*)hitsSlot; } }
}

/// <summary>
/// Wrapper of an engine results handle: handle at +4, owned flag at +8, counts at +12 (documents),
/// +16 (hits) and +20, counts-loaded flag at +24, search flags at +36 and +40.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 44)]
internal struct dtsSearchResults
{
    [FieldOffset(4)] public int Handle;
    [FieldOffset(8)] public int Owned;
    [FieldOffset(12)] public int iItemCount;
    [FieldOffset(16)] public int iTotalHits;
    [FieldOffset(20)] public int iCount;
    [FieldOffset(24)] public int CountsLoaded;
    [FieldOffset(36)] public int SearchFlags;
    [FieldOffset(40)] public int SearchFlags2;
}

/// <summary>
/// Search results behind SearchResults (636 bytes, @new(636) in SearchResults): a dtsSearchResults
/// at +0, the current item at +56 (its user fields at +207, its hits at +239), the current item
/// index at +488, fields-loaded flag at +517, field sets at +520 and +560, a string at +604.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 636)]
public unsafe struct DSearchResults
{
    [FieldOffset(4)] public int handle;
    [FieldOffset(12)] public int iItemCount;
    [FieldOffset(16)] public int iTotalHits;
    [FieldOffset(56)] public dtsSearchResultsItem currItem;
    [FieldOffset(246)] public DString sDocDetails;
    [FieldOffset(266)] public DString sRequest;
    [FieldOffset(286)] public DString sCurrDocFile;
    [FieldOffset(488)] public int iCurrentDoc;
    [FieldOffset(492)] public int iDocHits;
    [FieldOffset(517)] public byte fieldsLoaded;

    /// <summary>
    /// The engine's results handle.
    /// </summary>
    public void* getHandle() { return (void*)handle; }

    /// <summary>
    /// The hit offsets of the current item.
    /// </summary>
    public int* getHits() { return currItem.hits; }
}

/// <summary>
/// Report job: DOutputBase (dtsOutputInfo at +400), its own strings from +544, dtsSearchReportJob at
/// +704 (pointer to the dtsOutputInfo at +744, context flags at +748 and amount at +752), selection
/// DBitVector at +856.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 864)]
public struct DSearchReportJob
{
    [FieldOffset(544)] internal DStringProperty m_fileHeader;
    [FieldOffset(568)] internal DStringProperty m_fileFooter;
    [FieldOffset(592)] internal DStringProperty m_contextHeader;
    [FieldOffset(616)] internal DStringProperty m_contextFooter;
    [FieldOffset(640)] internal DStringProperty m_contextSeparator;
    [FieldOffset(704)] internal dtsSearchReportJob m_job;
    [FieldOffset(748)] public int ContextFlags;
    [FieldOffset(752)] public int ContextAmount;
}

/// <summary>
/// List-index job (364 bytes, @new(364) in ListIndexJob): DJobBase, four strings from +124, the
/// dtsListIndexJob at +248 (list flags at +272, output to string at +288, maximum output size at
/// +292).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 364)]
internal struct DListIndexJob
{
    [FieldOffset(0)] public DJobBase Base;
    [FieldOffset(124)] public DString m_indexPath;
    [FieldOffset(144)] public DString m_toMatch;
    [FieldOffset(164)] public DString m_outputFile;
    [FieldOffset(184)] public DString m_outputStr;
    [FieldOffset(248)] public dtsListIndexJob job;
    [FieldOffset(272)] public int m_listIndexFlags;
    [FieldOffset(292)] public int m_outputStringMaxSize;
}

/// <summary>
/// File-conversion job: DOutputBase, dtsFileConvertJob2 at +704 (options at +744, type id at +752,
/// doc id at +756, detected type at +764, extraction options pointer at +776 to the
/// DExtractionOptions at +792), input strings from +1080, input text stream holder at +1152, the
/// strings of the HTML options from +1160, hit array at +3112.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 3136)]
internal struct DFileConvertJob
{
    [FieldOffset(0)] public DJobBase Base;
    [FieldOffset(704)] public dtsFileConvertJob2 m_job;
    [FieldOffset(752)] public int m_iInputTypeId;
    [FieldOffset(756)] public int m_iInputDocID;
    [FieldOffset(1080)] public DStringProperty m_sInputFile;
    [FieldOffset(1104)] public DStringProperty m_sAlphabetLocation;
    [FieldOffset(1128)] public DStringProperty m_sIndexRetrievedFrom;
    [FieldOffset(1152)] public MemoryInputStreamPtr m_input;
    [FieldOffset(1160)] public DStringProperty m_sBaseHRef;
    [FieldOffset(1184)] public DStringProperty m_sDocTypeTag;
    [FieldOffset(1208)] public DStringProperty m_sHtmlHead;
    [FieldOffset(1232)] public DStringProperty m_sInputFields;
    [FieldOffset(1256)] public DStringSetProperty m_hitsByWord;
}

/// <summary>
/// Wrapper of an engine index-cache handle: owns byte at +0, handle at +4.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
public struct dtsIndexCache
{
    [FieldOffset(0)] public byte Owns;
    [FieldOffset(4)] public int Handle;
}

/// <summary>
/// Wrapper of an engine search-filter handle at +0.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4)]
public struct dtsSearchFilter
{
    [FieldOffset(0)] public int Handle;
}

/// <summary>
/// Wrapper of an engine word-list builder handle at +0, index-open byte at +4.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
public struct dtsWordListBuilder
{
    [FieldOffset(0)] public int Handle;
    [FieldOffset(4)] public byte Open;
}

/// <summary>
/// Index job behind IndexJob: a DIndexJob, then the indexes to merge (+3296), the merge and verify
/// actions (+3320/+3324), the gcroots of the status handler at +4712 and of the progress object at
/// +4720, and a CNetDataSource at +4728.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 4976)]
public struct CApiIndexJobForNet
{
    [FieldOffset(3296)] internal DStringSetProperty indexesToMerge;
    [FieldOffset(3320)] public int actionMerge;
    [FieldOffset(3324)] public int actionVerify;
    [FieldOffset(4712)] public int StatusHandlerRoot;
    [FieldOffset(4720)] public int ProgressRoot;
}

namespace evveVan.Engine
{
    /// <summary>
    /// Native adapter of a DataSource, a DDataSourceBase (tag at +4): the dtsDataSource it hands to
    /// the engine at +8, the gcroot of the DataSource at +56, the current document's input stream
    /// (owned) at +60, the gcroots of the document's Stream at +68 and of the buffer it is read
    /// through at +72, error flag at +226, error text (DString) at +228.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 248)]
    internal struct CNetDataSource
    {
        [FieldOffset(4)] public int Tag;
        [FieldOffset(8)] public dtsDataSource Source;
        [FieldOffset(56)] public DataSourceRoot Root;
        [FieldOffset(60)] public MemoryInputStreamPtr Stream;
        [FieldOffset(68)] public StreamRoot DocStream;
        [FieldOffset(72)] public BufferRoot Buffer;
        [FieldOffset(226)] public byte HasError;
        [FieldOffset(228)] public DString Error;
    }
}

/// <summary>
/// Index progress (size-versioned, 279 bytes; its size field is at +220).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 279)]
internal unsafe struct dtsIndexProgressInfo
{
    [FieldOffset(0)] public int updateType;
    [FieldOffset(4)] public int step;
    [FieldOffset(8)] public int nameSlot;
    [FieldOffset(12)] public int locationSlot;
    [FieldOffset(16)] public int fullnameSlot;
    [FieldOffset(20)] public int percentDone;
    [FieldOffset(24)] public int docId;
    [FieldOffset(28)] public int size;
    [FieldOffset(32)] public int wordsInFile;
    [FieldOffset(36)] public int bytesRead;
    [FieldOffset(40)] public int filesToIndex;
    [FieldOffset(44)] public int filesRead;
    [FieldOffset(48)] public int docsRead;
    [FieldOffset(52)] public int filesToCheck;
    [FieldOffset(56)] public int typeSlot;
    [FieldOffset(60)] public int openFailMsgSlot;
    [FieldOffset(64)] public int displayNameSlot;
    [FieldOffset(68)] public int indexPathSlot;
    [FieldOffset(72)] public int filesChecked;
    [FieldOffset(76)] public int openFailCount;
    [FieldOffset(84)] public short typeId;
    [FieldOffset(86)] public ushort fileFlags;
    [FieldOffset(108)] public int docsInIndex;
    [FieldOffset(112)] public int wordsInIndex;
    [FieldOffset(116)] public int bytesReadKB;
    [FieldOffset(120)] public int bytesToIndexKB;
    [FieldOffset(124)] public int docBytesReadKB;
    [FieldOffset(128)] public int binaryCount;
    [FieldOffset(132)] public int protectedCount;
    [FieldOffset(136)] public int partiallyProtectedCount;
    [FieldOffset(140)] public int percentDone2;
    [FieldOffset(144)] public int partiallyCorruptCount;
    [FieldOffset(148)] public int indexPercentFull;
    [FieldOffset(152)] public int elapsedSeconds;
    [FieldOffset(156)] public int estRemainingSeconds;
    [FieldOffset(160)] public int currMergePercent;
    [FieldOffset(184)] public long bytesToIndex64;
    [FieldOffset(192)] public long docBytesRead64;
    [FieldOffset(200)] public long bytesRead64;
    [FieldOffset(220)] public int structSize;
    public sbyte* name { get { return (sbyte*)nameSlot; } }
    public sbyte* location { get { return (sbyte*)locationSlot; } }
    public sbyte* fullname { get { return (sbyte*)fullnameSlot; } }
    public sbyte* type { get { return (sbyte*)typeSlot; } }
    public sbyte* openFailMsg { get { return (sbyte*)openFailMsgSlot; } }
    public sbyte* displayName { get { return (sbyte*)displayNameSlot; } }
    public sbyte* indexPath { get { return (sbyte*)indexPathSlot; } }
}

/// <summary>
/// Verify status: text at +4, percentDone and other counts from +8.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 40)]
internal struct dtsVerifyStatusInfo
{
    [FieldOffset(4)] public int textSlot;
    [FieldOffset(8)] public int percentDone;
}

/// <summary>
/// Merge status: text at +4, percentDone and other counts from +8.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct dtsMergeStatusInfo
{
    [FieldOffset(4)] public int textSlot;
    [FieldOffset(8)] public int percentDone;
}

/// <summary>
/// Engine version, filled by dtssVersionEx.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
internal struct dtsVersionInfo
{
    [FieldOffset(0)] public int majorVersion;
    [FieldOffset(4)] public int minorVersion;
    [FieldOffset(8)] public int build;
}

/// <summary>
/// Critical section wrapper (the _RTL_CRITICAL_SECTION at +0).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct DCriticalSection
{
    [FieldOffset(0)] public _RTL_CRITICAL_SECTION Section;

    /// <summary>
    /// Scoped lock: the DCriticalSection it holds at +0.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 4)]
    internal struct Lock
    {
        [FieldOffset(0)] public int SectionSlot;
    }
}

/// <summary>
/// Holder of the engine's string-size type (alias target in Module1.StringsAndPaths.cs).
/// </summary>
internal struct dtStr9size
{
    internal struct STR9SIZE
    {
        public uint Value;
    }
}

namespace CrtImplementationDetails
{
    internal static class Progress
    {
        internal enum State
        {
            Uninitialized,
            Started,
            Completed
        }
    }
}
