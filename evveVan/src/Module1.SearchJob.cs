using evveVan.Engine;

// Module1: the native search job that NetJobBase.ExecuteJob runs (NetSearchJob): its
// construction, its run on the engine (dtssDoSearchJob), the messages the engine sends it while
// it searches, and its destruction; the results and filters that the engine hands back.
internal partial class Module1
{
    internal const int JobKindSearch = 5;

    /// <summary>
    /// A search job with its status handler, item and progress handler gcroots (empty).
    /// </summary>
    internal static unsafe NetSearchJob* NewNetSearchJob()
    {
        NetSearchJob* job = (NetSearchJob*)InitJobBase((DJobBase*)@new(4060u), JobKindSearch, 4060u);
        InitSearchStatusHandlerRoot((SearchStatusHandlerRoot*)&job->StatusHandlerRoot);
        InitSearchResultsItemRoot((SearchResultsItemRoot*)&job->ItemRoot);
        InitSearchStatusHandler2Root((SearchStatusHandler2Root*)&job->StatusHandler2Root);
        return job;
    }

    internal static unsafe void DestroySearchJob(NetSearchJob* job)
    {
        DSearchJob* s = (DSearchJob*)job;
        StringDestroy((DString*)&s->request);
        StringDestroy((DString*)&s->booleanConditions);
        StringDestroy((DString*)&s->fileConditions);
        StringDestroy((DString*)&s->fieldWeights);
        StringSetClear((DStringSet*)&s->indexesToSearch);
        StringSetClear((DStringSet*)&s->foldersToSearch);
        StringSetClear((DStringSet*)&s->includeFilters);
        StringSetClear((DStringSet*)&s->excludeFilters);
        ResetResultsPtr((SearchResultsPtr*)((byte*)s + 3728));
        ResetFilterPtr((SearchFilterPtr*)((byte*)s + 3744));
        FreeSearchStatusHandlerRoot((SearchStatusHandlerRoot*)&job->StatusHandlerRoot);
        FreeSearchResultsItemRoot((SearchResultsItemRoot*)&job->ItemRoot);
        FreeSearchStatusHandler2Root((SearchStatusHandler2Root*)&job->StatusHandler2Root);
    }

    /// <summary>
    /// Runs the search; the results (and, when asked for, the results as a filter) go to their
    /// holders at +3728 and +3744, the totals to +3780/+3784.
    /// </summary>
    internal static unsafe void ExecuteSearchJob(NetSearchJob* job)
    {
        DSearchJob* s = (DSearchJob*)job;
        dtsSearchJob* d = GetSearchJobStruct(s);
        d->structSize = 3254;
        SetJobCallbacks((DJobBase*)job, &d->pReportCallBack, &d->pReportData, &d->errorHandler);
        d->request = s->request.Str.ValueSlot;
        d->indexesToSearch = s->indexesToSearch.Set.PSlot;
        d->foldersToSearch = s->foldersToSearch.Set.PSlot;
        d->includeFilters = s->includeFilters.Set.PSlot;
        d->excludeFilters = s->excludeFilters.Set.PSlot;
        d->wantResultsAsFilter = *(int*)((byte*)s + 3740);
        d->booleanConditions = s->booleanConditions.Str.ValueSlot;
        d->fileConditions = s->fileConditions.Str.ValueSlot;
        d->fieldWeights = s->fieldWeights.Str.ValueSlot;
        d->unindexedSearchFlags = *(int*)((byte*)s + 3716);
        d->results = 0;
        d->resultsAsFilter = 0;
        short failed = 0;
        dtssDoSearchJob(d, &failed);
        if (d->results != 0)
        {
            DSearchResults* results = SetResults((SearchResultsPtr*)((byte*)s + 3728), MakeSearchResults(d->results));
            job->FileCount = ((dtsSearchResults*)results)->iCount;
            job->HitCount = results->iTotalHits;
        }
        if (d->resultsAsFilter != 0)
        {
            dtsSearchFilter* filter = (dtsSearchFilter*)@new(4u);
            filter->Handle = d->resultsAsFilter;
            SetFilter((SearchFilterPtr*)((byte*)s + 3744), filter);
        }
        SetJobDone((DJobBase*)job, failed);
    }

    /// <summary>
    /// A message of the engine to a search job: a found item (OnFound; its veto goes back in the
    /// message), the index or file being searched (OnSearchingIndex, OnSearchingFile), or the
    /// progress; after each of the first three the status handler is asked whether to stop (an
    /// abort value for the engine).
    /// </summary>
    internal static unsafe void HandleSearchJobMessage(DSearchJob* job, dtsMessage* msg)
    {
        NetSearchJob* self = (NetSearchJob*)job;
        switch ((MessageCode)msg->command)
        {
            case MessageCode.dtsnSearchFound:
                *((sbyte*)job + 3752) = 0;
                OnFound(self, msg->arg1, msg->arg2, (sbyte*)msg->text, msg->arg3, (dtsSearchResultsItem*)msg->ptrParam);
                msg->result = *((sbyte*)job + 3752);
                break;
            case MessageCode.dtsnSearchingIndex:
                OnSearchingIndex(self, (sbyte*)msg->text);
                break;
            case MessageCode.dtsnSearchingFile:
                OnSearchingFile(self, (sbyte*)msg->text, msg->arg1, msg->arg2);
                break;
            case MessageCode.dtsnSearchProgress:
                OnSearchProgress(self, (dtsSearchProgressInfo*)msg->ptrParam);
                return;
        }
        ISearchStatusHandler handler = GetSearchStatusHandlerRootTarget((SearchStatusHandlerRoot*)((byte*)job + 4048));
        if (handler != null)
        {
            AbortValue v = handler.CheckForAbort();
            if (v != AbortValue.Continue)
                job->Base.Abort = (int)v;
        }
    }

    /// <summary>
    /// A DSearchResults that owns the engine's results handle, with its counts and request.
    /// </summary>
    internal static unsafe DSearchResults* MakeSearchResults(int handle)
    {
        DSearchResults* results = DSearchResults_construct((DSearchResults*)@new(636u), 256, 0);
        FreeResults((dtsSearchResults*)results);
        results->handle = handle;
        *(int*)((byte*)results + 8) = 1;
        RefreshResults(results);
        const int size = 4096;
        sbyte* buf = (sbyte*)NewArray(size);
        GetSearchRequest((dtsSearchResults*)results, buf, size);
        StringAssign(&results->sRequest, buf);
        DeleteArray(buf);
        return results;
    }

    /// <summary>
    /// NetSearchJob's OnSearchProgress: the progress goes to the ISearchStatusHandler2, if any.
    /// </summary>
    internal static unsafe void OnSearchProgress(NetSearchJob* job, dtsSearchProgressInfo* info)
    {
        ISearchStatusHandler2 handler = GetSearchStatusHandler2RootTarget((SearchStatusHandler2Root*)&job->StatusHandler2Root);
        if (handler == null)
            return;
        SearchProgressInfo progress = new SearchProgressInfo();
        progress.UpdateType = (MessageCode)info->updateType;
        progress.IndexPath = Converters.MakeNetString(info->indexPath);
        progress.File.Name = Converters.MakeNetString(info->fileName);
        progress.File.Type = Converters.MakeNetString(info->fileType);
        progress.File.OpenFailMessage = Converters.MakeNetString(info->openFailMessage);
        progress.File.Size = info->fileSize;
        progress.File.WordCount = info->wordCount;
        progress.File.TypeId = (TypeId)info->typeId;
        progress.File.Flags = (FileInfoFlags)info->fileFlags;
        progress.FilesToSearch = (uint)info->filesToSearch;
        progress.FilesSearched = (uint)info->filesSearched;
        progress.TotalHitCount = (uint)info->totalHitCount;
        progress.TotalFileCount = (uint)info->totalFileCount;
        handler.OnProgressUpdate(progress);
    }

    /// <summary>
    /// A native copy of s (UTF-8, NUL-terminated; null for null), to free with FreeMemory.
    /// </summary>
    internal static unsafe sbyte* NativeString(string s)
    {
        if (s == null)
            return null;
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(s);
        sbyte* p = (sbyte*)AllocateMemory((uint)bytes.Length + 1);
        System.Runtime.InteropServices.Marshal.Copy(bytes, 0, (System.IntPtr)p, bytes.Length);
        p[bytes.Length] = 0;
        return p;
    }

    internal static unsafe void StringSetPropertyAdd(DStringSetProperty* property, System.Collections.IEnumerable strings)
    {
        StringSetClear((DStringSet*)property);
        if (strings == null)
            return;
        foreach (string s in strings)
        {
            sbyte* p = NativeString(s);
            StringSetPropertyAdd(property, p, 0);
            FreeMemory(p);
        }
    }
}
