using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using evveVan.Engine;

// Module1: the data source of an index job (CNetDataSource), which hands the documents of a
// DataSource to the engine as input streams, and the callbacks through which the engine takes
// them and reads them.
internal partial class Module1
{
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal unsafe delegate int DataSourceCallback(void* pData);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal unsafe delegate dtsInputStream* DataSourceStreamCallback(void* pData);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal unsafe delegate int InputStreamReadCallback(void* pData, void* dest, int bytes);

    // The delegates stay referenced here for as long as the engine may call them.
    private static readonly unsafe DataSourceCallback nextDocCallback = NetDataSourceNextDoc;
    private static readonly unsafe DataSourceCallback rewindCallback = NetDataSourceRewind;
    private static readonly unsafe DataSourceStreamCallback docStreamCallback = NetDataSourceDocStream;
    private static readonly unsafe InputStreamReadCallback readCallback = ReadInputStream;
    internal static readonly IntPtr NextDocFn = Marshal.GetFunctionPointerForDelegate(nextDocCallback);
    internal static readonly IntPtr RewindFn = Marshal.GetFunctionPointerForDelegate(rewindCallback);
    internal static readonly IntPtr DocStreamFn = Marshal.GetFunctionPointerForDelegate(docStreamCallback);
    internal static readonly nint ReadFn = Marshal.GetFunctionPointerForDelegate(readCallback);

    /// <summary>
    /// Constructs the data source of an index job around ds and attaches it to the job, which
    /// hands its dtsDataSource to the engine.
    /// </summary>
    internal static unsafe void SetNetDataSource(CApiIndexJobForNet* job, DataSource ds)
    {
        CNetDataSource* source = (CNetDataSource*)((byte*)job + 4728);
        source->Tag = 33686018;
        InitDataSourceRoot(&source->Root, ds);
        InitStreamRoot(&source->DocStream);
        InitBufferRoot(&source->Buffer);
        SetIndexDataSource((DIndexJob*)job, (DDataSourceBase*)source, 0);
    }

    /// <summary>
    /// Destructor of an index job's data source (nothing when the job has none).
    /// </summary>
    internal static unsafe void DestroyNetDataSource(CNetDataSource* source)
    {
        if (source->Tag == 0)
            return;
        FreeDataSourceRoot(&source->Root);
        FreeStreamRoot(&source->DocStream);
        FreeBufferRoot(&source->Buffer);
        FreeMemoryStream(&source->Stream);
        StringDestroy(&source->Error);
    }

    /// <summary>
    /// Next document of the data source: GetNextDoc, again while DocName is blank; a document with
    /// WasDocError, or whose file cannot be read, is skipped and its error kept. DocId gets the id
    /// of the document indexed before. 1 when the document's stream is ready, 0 when there are no
    /// more, -1 when the data source threw.
    /// </summary>
    internal static unsafe int NetDataSourceNextDoc(void* pData)
    {
        CNetDataSource* source = (CNetDataSource*)DataSourceFromData(pData);
        if (source == null)
            return -1;
        try
        {
            DataSource ds = GetDataSourceRootTarget(&source->Root);
            while (true)
            {
                ds.DocId = source->Source.docId;
                source->Source.docId = 0;
                if (!ds.GetNextDoc())
                    return 0;
                if (string.IsNullOrWhiteSpace(ds.DocName))
                    continue;
                if (ds.WasDocError)
                {
                    NetDataSourceError(source, ds.DocError + ": " + ds.DocName);
                    continue;
                }
                DMemoryInputStream* stream = MakeDocStream(source, ds);
                if (stream == null)
                    continue;
                ResetMemoryStream(&source->Stream, stream);
                return 1;
            }
        }
        catch (Exception e)
        {
            NetDataSourceError(source, e.Message);
            return -1;
        }
    }

    /// <summary>
    /// Rewind of the data source: 1 or 0 as it answers, -1 when it threw.
    /// </summary>
    internal static unsafe int NetDataSourceRewind(void* pData)
    {
        CNetDataSource* source = (CNetDataSource*)DataSourceFromData(pData);
        if (source == null)
            return -1;
        try
        {
            return GetDataSourceRootTarget(&source->Root).Rewind() ? 1 : 0;
        }
        catch (Exception e)
        {
            NetDataSourceError(source, e.Message);
            return -1;
        }
    }

    /// <summary>
    /// The engine input stream of the current document (freed by the engine), made by an input
    /// stream maker: the document's name, display name and dates become the stream's file info.
    /// </summary>
    internal static unsafe dtsInputStream* NetDataSourceDocStream(void* pData)
    {
        CNetDataSource* source = (CNetDataSource*)DataSourceFromData(pData);
        DMemoryInputStream* stream = source == null ? null : (DMemoryInputStream*)*(int*)&source->Stream;
        if (stream == null)
            return null;
        DataSource ds = GetDataSourceRootTarget(&source->Root);
        InternalApiIndexJob.CInputStreamMaker maker = default(InternalApiIndexJob.CInputStreamMaker);
        dtassPutStr(&maker.DisplayName, ds.DocDisplayName);
        dtassPutStr(&maker.Name, ds.DocName);
        putFileDate(&maker.Modified, ds.DocModifiedDate);
        putFileDate(&maker.Created, ds.DocCreatedDate);
        maker.Stream = (int)stream;
        CopyInputStreamMakerFields(&maker);
        SetFileInfoTypeId(&maker.FileInfo, ds.DocTypeId, null);
        *(int*)((byte*)stream + 1860) = ds.DocWordCount;
        SetInputStreamFileInfo((DInputStreamBase*)stream, &maker.FileInfo);
        SetMemoryInputStreamSize(stream, GetMemoryInputStreamSize(stream));
        StringDestroy(&maker.DisplayName);
        StringDestroy(&maker.Name);
        return MakeInputStream(&maker);
    }

    /// <summary>
    /// Read callback of an engine input stream: bytes read into dest, 0 at the end, -1 when the
    /// document's Stream threw. A stream that names its data source at +1864 reads the Stream
    /// rooted there, through the source's buffer; any other reads its memory.
    /// </summary>
    internal static unsafe int ReadInputStream(void* pData, void* dest, int bytes)
    {
        DInputStreamBase* stream = InputStreamFromData(pData);
        if (stream == null)
            return -1;
        CNetDataSource* source = (CNetDataSource*)DataSourceFromData((void*)*(int*)((byte*)stream + 1864));
        if (source == null)
            return ReadMemoryInputStream((DMemoryInputStream*)stream, dest, bytes);
        try
        {
            byte[] buffer = GetBufferRootTarget(&source->Buffer);
            if (buffer == null || buffer.Length < bytes)
                AssignBufferRoot(&source->Buffer, buffer = new byte[bytes]);
            int n = GetStreamRootTarget(&source->DocStream).Read(buffer, 0, bytes);
            Marshal.Copy(buffer, 0, (IntPtr)dest, n);
            return n;
        }
        catch (Exception e)
        {
            NetDataSourceError(source, e.Message);
            return -1;
        }
    }

    // The error flag and text of the data source; each error is a line of the text.
    private static unsafe void NetDataSourceError(CNetDataSource* source, string message)
    {
        if (source->HasError != 0)
            message = ToNetString(&source->Error) + "\n" + message;
        fixed (byte* s = Encoding.UTF8.GetBytes(message + "\0"))
            StringAssign(&source->Error, (sbyte*)s);
        source->HasError = 1;
    }

    /// <summary>
    /// The document of ds as a memory input stream with its fields (the tab-separated name=value
    /// pairs of DocFields): DocText, else DocBytes when HaveDocBytes, copied into it; else DocStream
    /// from its start, rooted in the data source and read when the engine reads; else, when
    /// DocIsFile, the file DocName names (null, with the error kept, when it cannot be read).
    /// </summary>
    private static unsafe DMemoryInputStream* MakeDocStream(CNetDataSource* source, DataSource ds)
    {
        byte[] data = !string.IsNullOrEmpty(ds.DocText) ? Encoding.UTF8.GetBytes(ds.DocText) : ds.HaveDocBytes ? ds.DocBytes : null;
        if (data == null && ds.DocStream == null && ds.DocIsFile)
        {
            try
            {
                data = File.ReadAllBytes(ds.DocName);
            }
            catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
            {
                NetDataSourceError(source, e.Message);
                return null;
            }
        }
        DMemoryInputStream* stream = InitMemoryInputStream((DMemoryInputStream*)@new(1888u));
        FreeStreamRoot(&source->DocStream);
        InitStreamRoot(&source->DocStream, data == null ? ds.DocStream : null);
        if (data != null)
        {
            fixed (byte* p = data)
                SetMemoryInputStreamData(stream, (sbyte*)p, data.Length);
        }
        else if (ds.DocStream != null)
        {
            if (ds.DocStream.CanSeek)
                ds.DocStream.Position = 0;
            *(int*)((byte*)stream + 1864) = (int)source;
            SetMemoryInputStreamSize(stream, ds.DocStream.CanSeek ? (int)ds.DocStream.Length : 0);
        }
        foreach (string pair in (ds.DocFields ?? "").Split('\t'))
        {
            int eq = pair.IndexOf('=');
            if (eq <= 0 || eq == pair.Length - 1)
                continue;
            fixed (byte* name = Encoding.UTF8.GetBytes(pair.Substring(0, eq) + "\0"))
                StringSetAdd((DStringSet*)((byte*)stream + 4), (sbyte*)name, -1);
            fixed (byte* value = Encoding.UTF8.GetBytes(pair.Substring(eq + 1) + "\0"))
                StringSetAdd((DStringSet*)((byte*)stream + 4), (sbyte*)value, -1);
        }
        return stream;
    }

    // A boxed DateTime as a dtsFileDate; anything else leaves the date blank.
    private static unsafe void putFileDate(dtsFileDate* date, ValueType v)
    {
        if (!(v is DateTime t))
            return;
        date->year = (ushort)t.Year;
        date->month = (byte)t.Month;
        date->day = (byte)t.Day;
        date->hour = (byte)t.Hour;
        date->minute = (byte)t.Minute;
        date->second = (byte)t.Second;
    }
}
