using System;
using System.Runtime.InteropServices;
using evveVan.Engine;

// Module1: the native jobs that NetJobBase.ExecuteJob runs (index, merge, verify and list-index
// jobs): their construction, their run on the engine and their destruction, and the callbacks
// through which the engine reports messages and errors to them.
internal partial class Module1
{
    // ---- Kinds of job: DJobBase+0 holds one, in place of a C++ vtable.

    internal const int JobKindIndex = 1;
    internal const int JobKindListIndex = 2;
    internal const int JobKindMerge = 3;
    internal const int JobKindVerify = 4;

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal unsafe delegate int JobMessageCallback(void* pData, dtsMessage* msg);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    internal unsafe delegate int ErrorInfoCallback(dtsErrorInfo* info);

    // The delegates stay referenced here for as long as the engine may call them.
    private static readonly unsafe JobMessageCallback jobMessageCallback = HandleJobMessage;
    private static readonly unsafe ErrorInfoCallback errorInfoCallback = HandleJobError;
    internal static readonly IntPtr JobMessageFn = Marshal.GetFunctionPointerForDelegate(jobMessageCallback);
    internal static readonly IntPtr ErrorInfoFn = Marshal.GetFunctionPointerForDelegate(errorInfoCallback);

    /// <summary>
    /// Sets size bytes at p to 0.
    /// </summary>
    internal static unsafe void ZeroMemory(void* p, uint size)
    {
        for (uint i = 0; i < size; i++)
            ((byte*)p)[i] = 0;
    }

    /// <summary>
    /// Constructs the job base of a size-byte block: zeroed, its kind, the job tag, and its error
    /// info (which reports to the job through HandleJobError).
    /// </summary>
    internal static unsafe DJobBase* InitJobBase(DJobBase* job, int kind, uint size)
    {
        ZeroMemory(job, size);
        job->Kind = kind;
        job->Tag = 1126240820;
        dtsErrorInfo_construct(&job->ErrorInfo, 100, 8192);
        job->ErrorInfo.JobSlot = (int)job;
        job->ErrorInfo.Handler = ErrorInfoFn;
        return job;
    }

    /// <summary>
    /// Points an engine job's callback, callback data and error info at job.
    /// </summary>
    internal static unsafe void SetJobCallbacks(DJobBase* job, nint* callback, int* data, int* errorHandler)
    {
        *callback = JobMessageFn;
        *data = (int)job;
        *errorHandler = (int)&job->ErrorInfo;
    }

    /// <summary>
    /// Runs a job of any kind; it ends with SetJobDone.
    /// </summary>
    internal static unsafe void RunJob(DJobBase* job)
    {
        PrepareJob(job);
        switch (job->Kind)
        {
            case JobKindIndex:
                ExecuteIndexJob((CApiIndexJobForNet*)job);
                break;
            case JobKindListIndex:
                ExecuteListIndexJob((DListIndexJob*)job);
                break;
            case JobKindMerge:
                ExecuteMergeJob((DIndexMergeJob*)job);
                break;
            case JobKindVerify:
                ExecuteVerifyJob((DIndexVerifyJob*)job);
                break;
            case JobKindSearch:
                ExecuteSearchJob((NetSearchJob*)job);
                break;
        }
    }

    /// <summary>
    /// Destructor of a job of any kind, and its memory.
    /// </summary>
    internal static unsafe void DeleteJob(DJobBase* job)
    {
        switch (job->Kind)
        {
            case JobKindIndex:
                DestroyIndexJob((CApiIndexJobForNet*)job);
                break;
            case JobKindListIndex:
                DListIndexJob* list = (DListIndexJob*)job;
                StringDestroy(&list->m_indexPath);
                StringDestroy(&list->m_toMatch);
                StringDestroy(&list->m_outputFile);
                StringDestroy(&list->m_outputStr);
                break;
            case JobKindMerge:
                StringSetClear(&((DIndexMergeJob*)job)->indexes);
                break;
            case JobKindVerify:
                StringDestroy(&((DIndexVerifyJob*)job)->indexPath);
                break;
            case JobKindSearch:
                DestroySearchJob((NetSearchJob*)job);
                break;
        }
        dtsErrorInfo_destruct(&job->ErrorInfo);
        delete(job);
    }

    // ---- Index jobs.

    internal static unsafe CApiIndexJobForNet* NewIndexJobForNet()
    {
        return (CApiIndexJobForNet*)InitJobBase((DJobBase*)@new(4976u), JobKindIndex, 4976u);
    }

    internal static unsafe void DestroyIndexJob(CApiIndexJobForNet* job)
    {
        DIndexJob* ix = (DIndexJob*)job;
        StringDestroy((DString*)&ix->indexPath);
        StringDestroy((DString*)&ix->tempFileDir);
        StringDestroy((DString*)&ix->toRemoveListName);
        StringDestroy((DString*)&ix->toAddFileListName);
        StringSetClear((DStringSet*)&ix->foldersToIndex);
        StringSetClear((DStringSet*)&ix->includeFilters);
        StringSetClear((DStringSet*)&ix->excludeFilters);
        StringSetClear((DStringSet*)&ix->storedFields);
        StringSetClear((DStringSet*)&ix->enumerableFields);
        StringSetClear((DStringSet*)&job->indexesToMerge);
        if (job->StatusHandlerRoot != 0)
            FreeIndexStatusHandlerRoot((IndexStatusHandlerRoot*)((byte*)job + 4712));
        if (job->ProgressRoot != 0)
            FreeIndexProgressInfoRoot((IndexProgressInfoRoot*)((byte*)job + 4720));
        DestroyNetDataSource((CNetDataSource*)((byte*)job + 4728));
    }

    /// <summary>
    /// The index actions (dtssDoIndexJob), then merge and verify as jobs of their own that report
    /// to this one; each runs only when the one before succeeded.
    /// </summary>
    internal static unsafe void ExecuteIndexJob(CApiIndexJobForNet* job)
    {
        DIndexJob* ix = (DIndexJob*)job;
        short failed = 0;
        if (IndexJobIsEmpty(ix) == 0)
        {
            dtsIndexJob* d = &ix->job;
            d->structSize = 2752;
            SetJobCallbacks((DJobBase*)job, &d->pReportCallBack, &d->pReportData, &d->errorHandler);
            d->indexPath = ix->indexPath.Str.ValueSlot;
            d->tempFileDir = ix->tempFileDir.Str.ValueSlot;
            d->toRemoveListName = ix->toRemoveListName.Str.ValueSlot;
            d->toAddFileListName = ix->toAddFileListName.Str.ValueSlot;
            d->foldersToIndex = ix->foldersToIndex.Set.PSlot;
            d->includeFilters = ix->includeFilters.Set.PSlot;
            d->excludeFilters = ix->excludeFilters.Set.PSlot;
            d->storedFields = ix->storedFields.Set.PSlot;
            d->enumerableFields = ix->enumerableFields.Set.PSlot;
            dtssDoIndexJob(d, &failed);
        }
        int result = failed;
        if (result == 0 && job->actionMerge != 0)
        {
            DIndexMergeJob* merge = (DIndexMergeJob*)InitJobBase((DJobBase*)@new(228u), JobKindMerge, 228u);
            StringSetAdd(&merge->indexes, ix->indexPath.Str.Value, -1);
            StringSetAdd(&merge->indexes, (DStringSet*)&job->indexesToMerge);
            SetMergeTarget(merge, 0, 0);
            dtsIndexMergeJob* d = &merge->job;
            d->structSize = 60;
            d->indexes = merge->indexes.PSlot;
            SetJobCallbacks((DJobBase*)job, &d->pReportCallBack, &d->pReportData, &d->errorHandler);
            result = RunSubJob((DJobBase*)merge);
        }
        if (result == 0 && job->actionVerify != 0)
        {
            DIndexVerifyJob* verify = (DIndexVerifyJob*)InitJobBase((DJobBase*)@new(200u), JobKindVerify, 200u);
            StringCopy(&verify->indexPath, (DString*)&ix->indexPath);
            dtsIndexVerifyJob* d = &verify->job;
            d->structSize = 44;
            d->indexPath = verify->indexPathSlot;
            SetJobCallbacks((DJobBase*)job, &d->pReportCallBack, &d->pReportData, &d->errorHandler);
            result = RunSubJob((DJobBase*)verify);
        }
        SetJobDone((DJobBase*)job, result);
    }

    /// <summary>
    /// Runs a merge or verify job and frees it; its result.
    /// </summary>
    internal static unsafe int RunSubJob(DJobBase* job)
    {
        RunJob(job);
        int result = JobBaseValue(job);
        DeleteJob(job);
        return result;
    }

    // ---- List-index jobs.

    internal static unsafe void ExecuteListIndexJob(DListIndexJob* job)
    {
        dtsListIndexJob* d = &job->job;
        d->structSize = 56;
        SetJobCallbacks((DJobBase*)job, &d->pReportCallBack, &d->pReportData, &d->errorHandler);
        d->indexPath = job->m_indexPath.ValueSlot;
        d->toMatch = job->m_toMatch.ValueSlot;
        d->outputFile = job->m_outputFile.ValueSlot;
        d->outputString = 0;
        d->outputStringLength = 0;
        short failed = 0;
        dtssListIndex(d, &failed);
        if (d->outputString != 0)
        {
            StringTruncate(&job->m_outputStr, 0);
            StringAppend(&job->m_outputStr, (sbyte*)d->outputString, d->outputStringLength);
            delete((void*)d->outputString);
            d->outputString = 0;
        }
        SetJobDone((DJobBase*)job, failed);
    }
}
