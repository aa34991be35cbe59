// Module1: the native helpers that the public classes call (strings, memory, error info, search
// results, list-index and conversion jobs) and the engine loader.
internal partial class Module1
{
    /// <summary>
    /// Native UTF-8 text to a .NET string; null for null.
    /// </summary>
    internal static unsafe string ToNetString(sbyte* s)
    {
        if (s == null)
            return null;
        // sstrlen counts bytes up to the terminator, and those bytes are decoded as UTF-8. The
        // string can therefore be shorter than n: the 3 bytes of "éa" give 2 chars.
        int n = sstrlen(s);
        return new string(s, 0, n, System.Text.Encoding.UTF8);
    }

    internal static unsafe string ToNetString(DString* s)
    {
        // A DString with no storage (slot 0) reads as "" rather than null, unlike the sbyte*
        // overload. Length is a byte count decoded as UTF-8.
        if (s->ValueSlot == 0)
            return "";
        return new string(s->Value, 0, s->Length, System.Text.Encoding.UTF8);
    }

    internal static unsafe void* AllocateMemory(uint bytes)
    {
        // Pairs with FreeMemory, which releases through DeleteArray.
        return NewArray(bytes);
    }

    internal static unsafe void FreeMemory(void* p)
    {
        DeleteArray(p);
    }

    /// <summary>
    /// Loads the engine stand-in and checks that it answers; false when it is missing.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool LoadEngine()
    {
        // Only a missing library or entry point becomes false; any other exception reaches the
        // caller. A reported major version of 0 also counts as not answering.
        try
        {
            dtsVersionInfo info = default;
            dtssVersionEx(&info);
            return info.majorVersion > 0;
        }
        catch (System.DllNotFoundException)
        {
            return false;
        }
        catch (System.EntryPointNotFoundException)
        {
            return false;
        }
    }

    // ---- dtsErrorInfo: the messages of a job.

    internal static unsafe dtsErrorInfo* dtsErrorInfo_construct(dtsErrorInfo* info, int maxMessages, int textSize)
    {
        // Zeroing first leaves Count, TextUsed and HasMessages at 0 before the buffer addresses
        // are stored as 4-byte ints.
        ZeroMemory(info, 84);
        // Four parallel tables of maxMessages ints each: the code and three text offsets per
        // message, so maxMessages 10 takes 40 bytes per table.
        info->CodesSlot = (int)NewArray((uint)(maxMessages * 4));
        info->MessagesSlot = (int)NewArray((uint)(maxMessages * 4));
        info->Args1Slot = (int)NewArray((uint)(maxMessages * 4));
        info->Args2Slot = (int)NewArray((uint)(maxMessages * 4));
        info->TextSlot = (int)NewArray((uint)textSize);
        info->MaxMessages = maxMessages;
        info->TextSize = textSize;
        ClearErrorInfo(info);
        return info;
    }

    internal static unsafe void dtsErrorInfo_destruct(dtsErrorInfo* info)
    {
        FreeErrorInfoBuffers(info);
        // The slots are zeroed after freeing, so dtsEI_handleMessage's CodesSlot check drops later
        // messages and ErrorInfoText returns null for table 0.
        info->CodesSlot = info->MessagesSlot = info->Args1Slot = info->Args2Slot = info->TextSlot = 0;
        ClearErrorInfo(info);
    }

    /// <summary>
    /// Copies s into the text buffer; its offset there, or -1 for null or when the buffer is full.
    /// </summary>
    internal static unsafe int ErrorInfoAddText(dtsErrorInfo* info, sbyte* s)
    {
        if (s == null)
            return -1;
        int n = sstrlen(s);
        // Room is needed for the bytes plus the terminator. With TextSize 16 and TextUsed 10, a
        // 5-byte text fits (10+5+1=16) and a 6-byte one gives -1.
        if (info->TextUsed + n + 1 > info->TextSize)
            return -1;
        int offset = info->TextUsed;
        sbyte* text = (sbyte*)info->TextSlot;
        memmove(text + offset, s, (uint)n);
        // Each text is terminated in place so ErrorInfoText can return a pointer straight into the
        // shared buffer.
        text[offset + n] = 0;
        info->TextUsed += n + 1;
        return offset;
    }

    internal static unsafe void dtsEI_handleMessage(dtsErrorInfo* info, int code, sbyte* message, sbyte* arg1, sbyte* arg2)
    {
        // Messages past MaxMessages, and any after destruct cleared CodesSlot, are dropped without
        // notice.
        if (info->Count >= info->MaxMessages || info->CodesSlot == 0)
            return;
        // A text that does not fit is stored as offset -1, but the message still counts; its
        // getter then returns null.
        int i = info->Count;
        ((int*)info->CodesSlot)[i] = code;
        ((int*)info->MessagesSlot)[i] = ErrorInfoAddText(info, message);
        ((int*)info->Args1Slot)[i] = ErrorInfoAddText(info, arg1);
        ((int*)info->Args2Slot)[i] = ErrorInfoAddText(info, arg2);
        // Count moves only after all four tables are filled for index i.
        info->Count = i + 1;
        info->HasMessages = 1;
    }

    internal static unsafe sbyte* ErrorInfoText(dtsErrorInfo* info, int table, int i)
    {
        // An out-of-range index or a cleared table gives null.
        if (i < 0 || i >= info->Count || table == 0)
            return null;
        int offset = ((int*)table)[i];
        return offset < 0 ? null : (sbyte*)info->TextSlot + offset;
    }

    internal static unsafe sbyte* dtsEI_getMessage(dtsErrorInfo* info, int i)
    {
        return ErrorInfoText(info, info->MessagesSlot, i);
    }

    internal static unsafe sbyte* dtsEI_getMessageArg1(dtsErrorInfo* info, int i)
    {
        return ErrorInfoText(info, info->Args1Slot, i);
    }

    internal static unsafe sbyte* dtsEI_getMessageArg2(dtsErrorInfo* info, int i)
    {
        return ErrorInfoText(info, info->Args2Slot, i);
    }

    internal static unsafe int dtsEI_getMessageCode(dtsErrorInfo* info, int i)
    {
        // An out-of-range index reads as code 0.
        return i < 0 || i >= info->Count ? 0 : ((int*)info->CodesSlot)[i];
    }

    // ---- DSearchResults.

    internal static unsafe DSearchResults* DSearchResults_construct(DSearchResults* results, int maxCount, int flags)
    {
        byte* b = (byte*)results;
        // After zeroing, the engine handle is allocated and the int at +8 is set to 1. iCurrentDoc
        // -1 means no current item.
        ZeroMemory(b, 636);
        results->handle = (int)dtsSR_Alloc(maxCount, flags);
        *(int*)(b + 8) = 1;
        results->iCurrentDoc = -1;
        return results;
    }

    /// <summary>
    /// Destructor body: frees the engine results (when owned) and the strings and sets.
    /// </summary>
    internal static unsafe void DestroySearchResults(DSearchResults* results)
    {
        // Engine results go first, then the strings, the sets at +520 and +560, and the text at
        // +604 that LoadDocInfoStrings fills.
        FreeResults((dtsSearchResults*)results);
        StringDestroy(&results->sDocDetails);
        StringDestroy(&results->sRequest);
        StringDestroy(&results->sCurrDocFile);
        StringSetClear((DStringSet*)((byte*)results + 520));
        StringSetClear((DStringSet*)((byte*)results + 560));
        StringDestroy((DString*)((byte*)results + 604));
        results->iCurrentDoc = -1;
    }

    internal static unsafe void dtsSR_deletejobData(DSearchResults* results)
    {
        DestroySearchResults(results);
    }

    /// <summary>
    /// After the handle changed: counts reloaded, no current item.
    /// </summary>
    internal static unsafe void ReloadResultsState(DSearchResults* results)
    {
        UpdateCounts((dtsSearchResults*)results, 1);
        // With iCurrentDoc at -1, the next SetCurrentItem fetches doc info again even for the
        // index it had before.
        results->iCurrentDoc = -1;
        results->iDocHits = 0;
        results->fieldsLoaded = 0;
    }

    /// <summary>
    /// Makes item i current; -1 when i is out of range.
    /// </summary>
    internal static unsafe int SetCurrentItem(DSearchResults* results, int i)
    {
        // Counts are refreshed before the range check so that iItemCount is current.
        UpdateCounts((dtsSearchResults*)results, 0);
        if (i < 0 || i >= results->iItemCount)
            return -1;
        // Asking again for the current index skips the engine call and keeps the loaded strings.
        // SetCurrentItem(3) twice calls GetDocInfo once.
        if (i != results->iCurrentDoc)
        {
            results->currItem.structSize = 190;
            // On failure iCurrentDoc keeps its previous value.
            if (GetDocInfo((dtsSearchResults*)results, i, &results->currItem) < 0)
                return -1;
            results->iCurrentDoc = i;
            results->iDocHits = results->currItem.nHitCount;
            results->fieldsLoaded = 0;
            StringAssign(&results->sCurrDocFile, results->currItem.szFilename);
            // The name/value set is cleared so LoadDocInfoStrings reloads it for the new item.
            StringSetClear((DStringSet*)((byte*)results + 560));
        }
        return 0;
    }

    /// <summary>
    /// Loads the engine's name/value strings of the current item into the set at +560 and its
    /// text into the string at +604.
    /// </summary>
    internal static unsafe void LoadDocInfoStrings(DSearchResults* results)
    {
        DStringSet* set = (DStringSet*)((byte*)results + 560);
        // The strings load once per item: a non-empty set means they are already loaded, and with
        // no current item nothing is done.
        if (results->iCurrentDoc < 0 || set->NumElements > 0)
            return;
        const int size = 65536;
        sbyte* buf = (sbyte*)NewArray(size);
        // Both leading bytes are zeroed so the buffer reads as empty if the engine writes nothing.
        buf[0] = 0;
        buf[1] = 0;
        GetDocInfoStrings((dtsSearchResults*)results, results->iCurrentDoc, buf, size);
        StringSetLoad(set, buf, -1);
        DString* text = (DString*)((byte*)results + 604);
        StringTruncate(text, 0);
        // The text is rebuilt from the set, joined with tabs: elements "a" and "b" give "a\tb".
        StringSetJoin(set, text, (sbyte)'\t', 0);
        StringPropertyRefresh((DStringProperty*)text);
        DeleteArray(buf);
    }

    /// <summary>
    /// Details of the current item, tab-delimited, in sDocDetails.
    /// </summary>
    internal static unsafe void dtsSR_makeCurrItemDisplay(DSearchResults* results)
    {
        StringTruncate(&results->sDocDetails, 0);
        LoadDocInfoStrings(results);
        // The details are a copy of the text at +604.
        StringCopy(&results->sDocDetails, (DString*)((byte*)results + 604));
    }

    // ---- List-index jobs.

    internal static unsafe DListIndexJob* dtaInitDListIndexJob(DListIndexJob* job)
    {
        return (DListIndexJob*)InitJobBase((DJobBase*)job, JobKindListIndex, 364u);
    }

    internal static unsafe void dtaListIndexJobSetOutputToString(DListIndexJob* job)
    {
        SetListIndexOutputToString(job, 1);
    }

    internal static unsafe void dtassPutStr(DString* dest, string s)
    {
        // fixed on a null string yields a null pointer, passed with length 0.
        fixed (char* w = s)
            StringAssignWide(dest, w, s == null ? 0 : s.Length);
    }

    // ---- File conversion jobs.

    internal static unsafe DFileConvertJob* dtsFileConvertJob_new()
    {
        // The job takes 3136 bytes. Its hit array at +3112 is initialised with 16, and errorInfo
        // and output point into the job itself at +8 and +400.
        DFileConvertJob* job = (DFileConvertJob*)InitJobBase((DJobBase*)@new(3136u), 0, 3136u);
        byte* b = (byte*)job;
        InitIntArray((IntArray*)(b + 3112), 16);
        job->m_job.structSize = 88;
        job->m_job.errorInfo = (int)(b + 8);
        job->m_job.output = (int)(b + 400);
        return job;
    }

    /// <summary>
    /// Takes item i of the results as the document to convert.
    /// </summary>
    internal static unsafe void dtsFileConvertJob_setInputItem(DFileConvertJob* job, DSearchResults* results, int i)
    {
        // A negative result leaves the job's previous input unchanged. Otherwise currItem now
        // holds item i.
        if (SearchResultsAt(results, i) < 0)
            return;
        dtsSearchResultsItem* item = &results->currItem;
        StringPropertyAssign(&job->m_sInputFile, item->szFilename);
        StringPropertyAssign(&job->m_sIndexRetrievedFrom, item->pCurrItemRetrievedFrom);
        job->m_iInputDocID = item->docId;
        job->m_iInputTypeId = item->eTypeId;
    }

    // ---- Report jobs.

    internal static unsafe void ClearSelectedItems(DSearchReportJob* job)
    {
        *(int*)((byte*)job + 748) &= -5;
        // First bit 4 of the flag word at +748 is cleared (-5 is ~4). Then each 32-bit word of the
        // selection at +856 is zeroed: 70 bits means 3 words.
        DBitVector* selection = (DBitVector*)((byte*)job + 856);
        int bits = *(int*)((byte*)selection + 4);
        // A selection with no data array is left as is.
        if (*(int*)selection != 0)
        {
            for (int w = 0; w < (bits + 31) / 32; w++)
                ((int*)*(int*)selection)[w] = 0;
        }
    }
}
