// Module1: buffer, array, holder, file, date and job helpers that the other parts of Module1 call.
// Addresses live in 4-byte slots, as in the rest of Module1.
internal partial class Module1
{
    // Opened and closed file handle counters (CountOpenFiles reports the difference).
    internal static int FilesOpened;
    internal static int FilesClosed;

    // Debug logging switch of debugLog.
    internal static int gfLoggingEnabled;

    // Marker searched for in a file's name before CloseFile deletes it: empty, so the
    // delete-on-close byte alone decides.
    private static unsafe sbyte* emptyMarker;
    internal static unsafe sbyte* oi
    {
        get
        {
            if (emptyMarker == null)
            {
                sbyte* p = (sbyte*)NewArray(1u);
                *p = 0;
                emptyMarker = p;
            }
            return emptyMarker;
        }
    }

    // The seven file functions of CUnicodeWinApi, wide (ph..pn) and ANSI (pa..pg) sets. The
    // native function table is not used in this process; WinApiCreateFile,
    // WinApiGetFileAttributes, WinApiSetFileAttributes and WinApiDeleteFile call the ANSI
    // functions directly.
    internal static int ph, pi, pj, pk, pl, pm, pn;
    internal static int pa, pb, pd, pe, pg, pf, pc;

    // Native callback addresses written into dtsInputStream (rd, qv..qx) and dtsDataSource
    // (ra..rc) slots; the jobs that hand streams and data sources to the engine fill them. The read
    // callback ReadFn is in Module1.NetDataSource.cs.
    internal static int rd, qv, qw, qx;
    internal static int ra, rb, rc;

    // ---- Arrays (IntArray: int, UIntArray: uint, JobArray: DJobBase*; capacity +0, count +4, items +8).

    internal static unsafe void EmptyIntArray(IntArray* self)
    {
        *(int*)((byte*)self + 4) = 0;
    }

    internal static unsafe void ReserveIntArray(IntArray* self, int n)
    {
        if (n <= *(int*)self && *(int*)((byte*)self + 8) != 0)
            return;
        int* items = (int*)NewArray((uint)(n * 4));
        int count = *(int*)((byte*)self + 4);
        if (count > 0)
            memmove(items, (void*)*(int*)((byte*)self + 8), (uint)(count * 4));
        ReplaceArrayData(self, n, items);
    }

    internal static unsafe void AppendToIntArray(IntArray* self, int* value)
    {
        int count = *(int*)((byte*)self + 4);
        if (count >= *(int*)self)
            ReserveIntArray(self, count * 2 + 8);
        ((int*)*(int*)((byte*)self + 8))[count] = *value;
        *(int*)((byte*)self + 4) = count + 1;
    }

    internal static unsafe void ReserveUIntArray(UIntArray* self, int n)
    {
        if (n <= *(int*)self && *(int*)((byte*)self + 8) != 0)
            return;
        uint* items = (uint*)NewArray((uint)(n * 4));
        int count = *(int*)((byte*)self + 4);
        if (count > 0)
            memmove(items, (void*)*(int*)((byte*)self + 8), (uint)(count * 4));
        ReplaceUIntArrayData(self, n, items);
    }

    internal static unsafe void ReserveJobArray(JobArray* self, int n)
    {
        if (n <= *(int*)self && *(int*)((byte*)self + 8) != 0)
            return;
        DJobBase** items = (DJobBase**)NewArray((uint)(n * sizeof(DJobBase*)));
        int count = *(int*)((byte*)self + 4);
        DJobBase** old = *(DJobBase***)((byte*)self + 8);
        for (int i = 0; i < n; i++)
            items[i] = (old != null && i < count) ? old[i] : null;
        ReplaceJobArrayStorage(self, n, items);
    }

    // ---- Bit vector (data +0, bit count +4).

    internal static unsafe void AllocateBitVector(DBitVector* self, int n)
    {
        FreeBitVector(self);
        if (n < 1)
            n = 1;
        int words = (n + 31) / 32;
        int* data = (int*)NewArray((uint)(words * 4));
        ZeroMemory(data, (uint)(words * 4));
        *(int*)self = (int)data;
        *(int*)((byte*)self + 4) = n;
    }

    internal static unsafe void SetBit(DBitVector* self, int i)
    {
        if (*(int*)self == 0 || i < 0 || i >= *(int*)((byte*)self + 4))
            return;
        int element, mask;
        GetBitPosition(self, i, &element, &mask);
        ((int*)*(int*)self)[element] |= mask;
    }

    // ---- Owning holders (target +0, owns byte +4).

    internal static unsafe void FreeMemoryStream(MemoryInputStreamPtr* self)
    {
        DMemoryInputStream* p = (DMemoryInputStream*)*(int*)self;
        if (*((byte*)self + 4) != 0 && p != null)
        {
            FreeByteBuffer((ByteBuffer*)((byte*)p + 1868));
            StringSetClear((DStringSet*)((byte*)p + 4));
            delete(p);
        }
        *(int*)self = 0;
        *((byte*)self + 4) = 0;
    }

    internal static unsafe void FreeFileStream(FileInputStreamPtr* self)
    {
        DFileInputStream* p = (DFileInputStream*)*(int*)self;
        if (*((byte*)self + 4) != 0 && p != null)
        {
            CloseFile((DFile*)((byte*)p + 1872));
            delete(p);
        }
        *(int*)self = 0;
        *((byte*)self + 4) = 0;
    }

    internal static unsafe void FreeInputStream(InputStreamPtr* self)
    {
        DInputStreamBase* p = (DInputStreamBase*)*(int*)self;
        if (*((byte*)self + 4) != 0 && p != null)
            delete(p);
        *(int*)self = 0;
        *((byte*)self + 4) = 0;
    }

    internal static unsafe void FreeDataSource(DataSourcePtr* self)
    {
        DDataSourceBase* p = (DDataSourceBase*)*(int*)self;
        if (*((byte*)self + 4) != 0 && p != null)
            delete(p);
        *(int*)self = 0;
        *((byte*)self + 4) = 0;
    }

    // ---- Memory input streams and data sources.

    internal static unsafe DMemoryInputStream* InitMemoryInputStream(DMemoryInputStream* self)
    {
        byte* b = (byte*)self;
        ZeroMemory(b, 1888);
        *(int*)(b + 48) = 2004313702;
        *(int*)(b + 52 + 1602) = 1622;
        return self;
    }

    internal static unsafe void SetMemoryInputStreamData(DMemoryInputStream* self, sbyte* data, int n)
    {
        ByteBuffer* buffer = (ByteBuffer*)((byte*)self + 1868);
        if (*(int*)buffer < n)
            AllocateByteBuffer(buffer, n);
        if (n > 0)
            memmove((void*)*(int*)((byte*)buffer + 4), data, (uint)n);
        SetMemoryInputStreamSize(self, n);
    }

    internal static unsafe void SetMemoryInputStreamSize(DMemoryInputStream* self, int n)
    {
        *(int*)((byte*)self + 1884) = n;
        *(int*)((byte*)self + 1880) = 0;
        SetFileInfoSize((dtsFileInfo*)((byte*)self + 52), n);
    }

    /// <summary>
    /// The engine input stream of the stream whose address the maker holds.
    /// </summary>
    internal static unsafe dtsInputStream* MakeEngineInputStream(int stream)
    {
        DInputStreamBase* p = InputStreamFromData((void*)stream);
        if (p == null)
            return null;
        dtsInputStream* s = (dtsInputStream*)@new(98u);
        FillEngineInputStream(p, s);
        return s;
    }

    /// <summary>
    /// The dtsDataSource that a data source hands to the engine, built in the source.
    /// </summary>
    internal static unsafe int GetEngineDataSource(DDataSourceBase* self)
    {
        dtsDataSource* ds = (dtsDataSource*)((byte*)self + 8);
        if (*(int*)((byte*)self + 224) == 50529027)
            FillEngineDataSource((DDataSourceBase2*)self, ds);
        else
            FillEngineDataSource(self, ds);
        return (int)ds;
    }

    internal static unsafe void FillEngineDataSource(DDataSourceBase* self, dtsDataSource* dest)
    {
        byte* d = (byte*)dest;
        ZeroMemory(d, 48);
        *(int*)dest = 48;
        *(int*)(d + 4) = (int)self;
        dest->getNextDoc = NextDocFn;
        dest->rewind = RewindFn;
        dest->getDocStream = DocStreamFn;
    }

    // ---- Files (DFile: handle +8, owns +12, access +16, flags +28, error +32, position +40,
    // size +104, name +112).

    internal static unsafe void OnFileOpened(DFile* self)
    {
        uint high;
        uint low = GetFileSize((void*)*(int*)((byte*)self + 8), &high);
        *(long*)((byte*)self + 104) = ((long)high << 32) | low;
        *(long*)((byte*)self + 40) = 0;
        FilesOpened = FilesOpened + 1;
    }

    /// <summary>
    /// Opens the file by its stored name with the stored access: bit 16 for writing, bit 64 to
    /// create it.
    /// </summary>
    internal static unsafe void OpenFile(DFile* self)
    {
        int flags = *(int*)((byte*)self + 28);
        uint access = (flags & 16) != 0 ? 3221225472U : 2147483648U;
        uint disposition = (flags & 64) != 0 ? 2U : ((flags & 16) != 0 ? 4U : 3U);
        void* h = WinApiCreateFile((sbyte*)*(int*)((byte*)self + 124), access, 3U, 0, disposition, 128U, 0);
        if ((nint)h == -1)
        {
            *(int*)((byte*)self + 32) = (int)GetLastError();
            *(int*)((byte*)self + 8) = -1;
            return;
        }
        *(int*)((byte*)self + 8) = (int)h;
        *((byte*)self + 12) = 1;
        OnFileOpened(self);
    }

    internal static unsafe long FileWriteAt(DFile* self, void* buf, long len)
    {
        void* h = (void*)*(int*)((byte*)self + 8);
        SetFilePointer(h, (int)*(long*)((byte*)self + 40), null, 0U);
        uint written;
        if (WriteFile(h, buf, (uint)len, &written, null) == 0)
        {
            *(int*)((byte*)self + 32) = (int)GetLastError();
            return -1L;
        }
        return written;
    }

    internal static unsafe void* WinApiCreateFile(sbyte* name, uint access, uint share, int sa, uint disposition, uint flags, int template)
    {
        return CreateFileA(name, access, share, null, disposition, flags, null);
    }

    internal static unsafe uint WinApiGetFileAttributes(sbyte* name)
    {
        return GetFileAttributesA(name);
    }

    internal static unsafe int WinApiSetFileAttributes(sbyte* name, uint attrs)
    {
        return SetFileAttributesA(name, attrs);
    }

    internal static unsafe void WinApiDeleteFile(sbyte* name)
    {
        DeleteFileA(name);
    }

    /// <summary>
    /// The wide file functions are not used in this process.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool UseWideWinApi()
    {
        return false;
    }

    /// <summary>
    /// Applies the times whose flag bytes (+1..+3) are set: created +4, accessed +12, modified +20.
    /// </summary>
    internal static unsafe void ApplyFileTimes(FileTimes* self, void* handle)
    {
        byte* t = (byte*)self;
        SetFileTime(handle, t[1] != 0 ? (_FILETIME*)(t + 4) : null, t[2] != 0 ? (_FILETIME*)(t + 12) : null, t[3] != 0 ? (_FILETIME*)(t + 20) : null);
    }

    // ---- Stream output (std::ostream) and std::string pieces.

    /// <summary>
    /// The stream object is the DString that collects what is written to it.
    /// </summary>
    internal static unsafe void OstreamWriteText(std.ostream* @out, sbyte* s)
    {
        Append((DString*)@out, s);
    }

    internal static unsafe void OstreamWriteWide(std.ostream* @out, char* s, uint bytes)
    {
        if (s != null)
            StringAppend((DString*)@out, (sbyte*)s, (int)bytes);
    }

    internal static unsafe std.basic_string* AssignString(std.basic_string* str, sbyte* s, uint n)
    {
        ResetString(str, true, 0u);
        sbyte* buf = (sbyte*)NewArray(n + 1);
        if (n > 0)
            memmove(buf, s, n);
        buf[n] = 0;
        *(int*)str = (int)buf;
        *(int*)((byte*)str + 16) = (int)n;
        *(int*)((byte*)str + 20) = (int)n;
        return str;
    }

    internal static unsafe void ResetString(std.basic_string* str, bool built, uint newSize)
    {
        if (built && *(int*)((byte*)str + 20) > 15 && *(int*)str != 0)
            DeleteArray((void*)*(int*)str);
        *(int*)str = 0;
        *(int*)((byte*)str + 16) = (int)newSize;
        *(int*)((byte*)str + 20) = 15;
        *(byte*)str = 0;
    }

    internal static unsafe void IteratorBaseCopy(std._Iterator_base12* self, std._Iterator_base12* other)
    {
        *(int*)self = *(int*)other;
        *(int*)((byte*)self + 4) = 0;
    }

    /// <summary>
    /// Copies the engine options behind other into a new options handle.
    /// </summary>
    internal static unsafe void JobOptionsCopy(dtsJobOptions* self, dtsJobOptions* other)
    {
        *(int*)self = 0;
        if (*(int*)other == 0)
            return;
        dtsOptions options;
        *(int*)&options = 6988;
        JobOptionsGetOptions(other, &options);
        JobOptionsCreate(self, &options);
    }

    /// <summary>
    /// Type name of an engine type id. No table of type names ships with this build, so none is
    /// found and SetFileInfoTypeId leaves the name empty.
    /// </summary>
    internal static unsafe sbyte* GetTypeName(int typeId)
    {
        return null;
    }

    internal static unsafe void InitOutputInfo(dtsOutputInfo* self)
    {
        ZeroMemory(self, 136);
        *(int*)self = 136;
    }

    internal static unsafe void SetExtractionOptionsStruct(DExtractionOptions* self, dtsExtractionOptions* other)
    {
        CopySizedExtractionOptions((dtsExtractionOptions*)((byte*)self + 236), other, 52);
    }

    internal static unsafe void SetCrashHandlerInfoStruct(DCrashHandlerInfo* self, dtsCrashHandlerInfo* other)
    {
        CopySizedCrashHandlerInfo((dtsCrashHandlerInfo*)self, other, 368);
    }

    // ---- Index job status copies.

    internal static unsafe void ClearIndexProgress(InternalApiIndexJob.CIndexProgressWithBuffers* self)
    {
        ZeroMemory(self, 280);
        for (int off = 280; off <= 400; off += 20)
            StringTruncate((DString*)((byte*)self + off), 0);
    }

    internal static unsafe void ClearMergeStatus(InternalApiIndexJob.CMergeStatusWithBuffers* self)
    {
        ZeroMemory(self, 112);
        StringTruncate((DString*)((byte*)self + 112), 0);
    }

    internal static unsafe void ClearVerifyStatus(InternalApiIndexJob.CVerifyStatusWithBuffers* self)
    {
        ZeroMemory(self, 112);
        StringTruncate((DString*)((byte*)self + 112), 0);
    }

    internal static unsafe void DestroyJobStatus(InternalApiIndexJob.CJobStatus* self)
    {
        for (int off = 280; off <= 400; off += 20)
            StringDestroy((DString*)((byte*)self + off));
        StringDestroy((DString*)((byte*)self + 420 + 112));
        StringDestroy((DString*)((byte*)self + 552 + 112));
    }

    /// <summary>
    /// Progress of an index job: copies it into the job's IndexProgressInfo (OnIndexJobProgress
    /// then passes that to the status handler).
    /// </summary>
    internal static unsafe void CopyIndexJobProgress(CApiIndexJobForNet* job, dtsIndexProgressInfo* info)
    {
        InternalIndexJobUtil.CopyInfo(GetIndexProgressInfoRootTarget((IndexProgressInfoRoot*)((byte*)job + 4720)), info, null);
    }

    internal static unsafe void DestroyOptions(DOptions* self)
    {
    }

    // ---- Job hooks: the base versions pass on to the job's handlers.

    /// <summary>
    /// Passes an engine message to the job: an index job's progress, merge and verify status go to
    /// its status handler, which is then asked whether to stop. The answer to the engine is the
    /// job's abort value (0 goes on).
    /// </summary>
    internal static unsafe int DispatchJobMessage(DJobBase* job, dtsMessage* msg)
    {
        if (job->Kind != JobKindIndex)
        {
            OnJobMessage(job, msg);
            return job->Abort;
        }
        CApiIndexJobForNet* indexJob = (CApiIndexJobForNet*)job;
        switch ((evveVan.Engine.MessageCode)msg->command)
        {
            case evveVan.Engine.MessageCode.dtsnIndexProgress:
                OnIndexJobProgress(indexJob, (dtsIndexProgressInfo*)msg->ptrParam);
                break;
            case evveVan.Engine.MessageCode.dtsnIndexMergeJobProgress:
                OnIndexJobMergeStatus(indexJob, (dtsMergeStatusInfo*)msg->ptrParam);
                break;
            case evveVan.Engine.MessageCode.dtsnIndexVerifyProgress:
                OnIndexJobVerifyStatus(indexJob, (dtsVerifyStatusInfo*)msg->ptrParam);
                break;
        }
        evveVan.Engine.IIndexStatusHandler handler = GetIndexStatusHandlerRootTarget((IndexStatusHandlerRoot*)((byte*)job + 4712));
        if (handler != null)
        {
            evveVan.Engine.AbortValue answer = handler.CheckForAbort();
            if (answer != evveVan.Engine.AbortValue.Continue)
                job->Abort = (int)answer;
        }
        return job->Abort;
    }

    /// <summary>
    /// The engine reported an error (left at the end of info): it joins the job's messages and
    /// goes to the job's error hook.
    /// </summary>
    internal static unsafe int DispatchJobError(DJobBase* job, dtsErrorInfo* info)
    {
        sbyte* message = (sbyte*)info->PendingMessage;
        sbyte* arg1 = (sbyte*)info->PendingArg1;
        sbyte* arg2 = (sbyte*)info->PendingArg2;
        dtsEI_handleMessage(info, info->PendingCode, message, arg1, arg2);
        OnJobError(job, info->PendingCode, message, arg1, arg2);
        return 0;
    }

    /// <summary>
    /// Prepares a job to run: running, not done, no failure, no errors.
    /// </summary>
    internal static unsafe void PrepareJob(DJobBase* job)
    {
        *(int*)((byte*)job + 92) = 0;
        *(int*)((byte*)job + 96) = 1;
        *(int*)((byte*)job + 100) = 0;
        *(int*)((byte*)job + 104) = 0;
        ClearErrorInfo((dtsErrorInfo*)((byte*)job + 8));
        *(int*)((byte*)job + 8 + 4) = (int)job;
    }

    internal static unsafe void PrepareJobBase(DJobBase* job)
    {
        PrepareJob(job);
    }

    /// <summary>
    /// Hands the output settings (destination +536, maximum size +540) to the engine's
    /// dtsOutputInfo at +400, which holds the format itself (+424).
    /// </summary>
    internal static unsafe void UpdateOutputInfo(DOutputBase* output)
    {
        *(int*)((byte*)output + 400 + 4) = *(int*)((byte*)output + 536);
        *(int*)((byte*)output + 400 + 8) = *(int*)((byte*)output + 540);
    }

    /// <summary>
    /// Formats the messages of info, one a line, into dest (at most maxLen bytes).
    /// </summary>
    internal static unsafe void FormatErrorMessages(DString* dest, dtsErrorInfo* info, int maxLen)
    {
        StringTruncate(dest, 0);
        for (int i = 0; i < GetErrorInfoCount(info); i++)
        {
            sbyte* s = dtsEI_getMessage(info, i);
            if (s == null)
                continue;
            int n = sstrlen(s);
            if (dest->Length + n + 1 > maxLen)
                break;
            if (i > 0)
                StringAppendChar(dest, (sbyte)'\n');
            StringAppend(dest, s, n);
        }
    }

    internal static unsafe void ConvertPath(DConvertPathRequest* request)
    {
        dtssConvertPath2((dtsConvertPathRequest*)request);
    }

    internal static unsafe void ResumeJobThread(DJobThread* thread, int priority)
    {
        void* h = (void*)*(int*)((byte*)thread + 8);
        if (h != null)
        {
            SetThreadPriority(h, priority);
            ResumeThread(h);
        }
    }

    /// <summary>
    /// Body of a native job thread: prepares the thread's job and marks the thread finished.
    /// </summary>
    internal static unsafe void RunJobThread(void* pData)
    {
        DJobThread* thread = (DJobThread*)pData;
        DJobBase* job = (DJobBase*)*(int*)((byte*)thread + 12);
        if (job != null)
            PrepareJob(job);
        *((sbyte*)thread + 5) = 1;
        *((sbyte*)thread + 4) = 1;
    }

    // ---- File conversion jobs.

    /// <summary>
    /// Hands the hit array at +3112 to the engine.
    /// </summary>
    internal static unsafe void UpdateConvertJobHits(DFileConvertJob* job)
    {
        job->m_job.hits = *(int*)((byte*)job + 3112 + 8);
        job->m_job.hitCount = GetArrayCount((IntArray*)((byte*)job + 3112));
    }

    internal static unsafe void SetConvertJobInputBytes(DFileConvertJob* job, sbyte* text, int length, sbyte* name, int typeId)
    {
        DMemoryInputStream* stream = (DMemoryInputStream*)@new(1888u);
        InitMemoryInputStream(stream);
        AllocateMemoryInputStreamBuffer(stream, length);
        SetMemoryInputStreamData(stream, text, length);
        StringPropertyAssign((DStringProperty*)((byte*)stream + 1816), name);
        *(int*)((byte*)stream + 52 + 1602) = typeId;
        SetConvertJobType(job, typeId);
        ResetMemoryStream((MemoryInputStreamPtr*)((byte*)job + 1152), stream);
    }
}
