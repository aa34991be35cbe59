internal partial class Module1 {
    /// <summary>
    /// Calls UpdateCounts with 0 before reading, then returns the int stored 16 bytes into the
    /// object, so the value returned is whatever UpdateCounts has just left there.
    /// </summary>
    internal static unsafe int SearchResultsGetCount(dtsSearchResults* self)
    {
        UpdateCounts(self, 0);
        return *(int*)((byte*)self + 16);
    }

    /// <summary>
    /// Hands the held filter to the caller. It reads the 32-bit handle at offset 0, zeroes it and
    /// clears the flag byte at offset 4, so the wrapper no longer refers to the filter. Pointers
    /// are held as 32-bit ints here and in the rest of this file, so addresses must fit in 32 bits.
    /// </summary>
    internal static unsafe dtsSearchFilter* ReleaseFilterPointer(SearchFilterPtr* self)
    {
        int result;
        result = *(int*)self;
        *(int*)self = 0;
        *(sbyte*)((byte*)self + 4) = 0;
        return (dtsSearchFilter*)result;
    }

    /// <summary>
    /// Same release pattern as ReleaseFilterPointer, applied to the filter slot inside a search
    /// job: handle at offset 3744, flag byte at 3748. After the call the job holds zero in both.
    /// </summary>
    internal static unsafe dtsSearchFilter* DetachSearchFilter(DSearchJob* self)
    {
        int result = *(int*)((byte*)self + 3744);
        *(int*)((byte*)self + 3744) = 0;
        *(sbyte*)((byte*)self + 3748) = 0;
        return (dtsSearchFilter*)result;
    }

    /// <summary>
    /// Identical to ReleaseFilterPointer apart from the returned pointer type: it reads the handle
    /// at offset 0, then zeroes it and the flag byte at offset 4.
    /// </summary>
    internal static unsafe DSearchResults* ReleaseResultsPointer(SearchResultsPtr* self)
    {
        int result;
        result = *(int*)self;
        *(int*)self = 0;
        *(sbyte*)((byte*)self + 4) = 0;
        return (DSearchResults*)result;
    }

    /// <summary>
    /// Releases the results slot of a search job (handle at 3728, flag byte at 3732); the caller
    /// takes over the returned pointer.
    /// </summary>
    internal static unsafe DSearchResults* DetachSearchResults(DSearchJob* self)
    {
        int result = *(int*)((byte*)self + 3728);
        *(int*)((byte*)self + 3728) = 0;
        *(sbyte*)((byte*)self + 3732) = 0;
        return (DSearchResults*)result;
    }

    /// <summary>
    /// Does exactly the same as DetachSearchResults, so a second call on the same job after either
    /// one returns null.
    /// </summary>
    internal static unsafe DSearchResults* TakeSearchResults(DSearchJob* self)
    {
        int result = *(int*)((byte*)self + 3728);
        *(int*)((byte*)self + 3728) = 0;
        *(sbyte*)((byte*)self + 3732) = 0;
        return (DSearchResults*)result;
    }
    
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SearchFilterIsOk(dtsSearchFilter* self)
    {
        int ok;

        // Only a negative index count from the engine counts as failure. A filter whose handle
        // reports 0 indexes is still treated as OK.
        if (dtsSF_GetIndexCount((void*)*(int*)self) < 0)
            ok = 0;
        else
            ok = 1;
        return (byte)ok != 0;
    }
    /// <summary>
    /// Checks only whether the handle at offset 0 is non-zero and does not call into the engine,
    /// unlike SearchFilterIsOk.
    /// </summary>
    internal static unsafe int SearchFilterHasHandle(dtsSearchFilter* self)
    {
        int result;

        if (*(int*)self != 0)
            result = 1;
        else
            result = 0;
        return result;
    }

    /// <summary>
    /// Sets the job's byte flag at offset 3752 to 1; no method in this file clears it.
    /// </summary>
    internal static unsafe void SetSearchJobFlag(DSearchJob* self)
    {
        *(sbyte*)((byte*)self + 3752) = 1;
    }
    
    /// <summary>
    /// Paired with GetReportJobSetting, which reads back the same int at offset 748.
    /// </summary>
    internal static unsafe void SetReportJobSetting(DSearchReportJob* self, int v)
    {
        *(int*)((byte*)self + 748) = v;
    }

    internal static unsafe int GetReportJobSetting(DSearchReportJob* self)
    {
        return *(int*)((byte*)self + 748);
    }

    /// <summary>
    /// The "second" value sits at offset 784, after the "first" value at 780.
    /// </summary>
    internal static unsafe void SetReportJobSecondValue(DSearchReportJob* self, int n)
    {
        *(int*)((byte*)self + 784) = n;
    }
    
    internal static unsafe void SetReportJobFirstValue(DSearchReportJob* self, int n)
    {
        *(int*)((byte*)self + 780) = n;
    }
    
    internal static unsafe void SearchResultsUnionWith(dtsSearchResults* self, dtsSearchResults* other)
    {
        // The native results handle lives at offset 4 of each wrapper. Other's set is merged into
        // self's.
        dtsSR_UnionWith((void*)*(int*)((byte*)self + 4), (void*)*(int*)((byte*)other + 4));
        // The set has changed, so UpdateCounts is called with 1 to refresh self's cached counters.
        UpdateCounts(self, 1);
    }

    internal static unsafe void SearchResultsIntersectionOf(dtsSearchResults* self, dtsSearchResults* A, dtsSearchResults* B)
    {
      // Self receives the intersection of A and B, and its counters are then refreshed the same
      // way as after a union.
      dtsSR_IntersectionOf((void*)*(int*)((byte*)self + 4), (void*)*(int*)((byte*)A + 4), (void*)*(int*)((byte*)B + 4));
      UpdateCounts(self, 1);
    }

    internal static unsafe DWString* AppendToWString(DWString* self, sbyte* s)
    {
        // A null s appends nothing and still returns self, so calls can be chained.
        if (s != null)
        {
          do
          {
            sbyte ch = *s;
            if (ch == 0)
              break;
            // Each byte is widened by a signed cast: 'A' (65) becomes U+0041, but a byte such as
            // 0xE9 is -23 as sbyte and becomes U+FFE9, not U+00E9.
            WideStringAppendChar(self, (char)ch);
            s += 1;
          }
          while (s != null);
        }
        // Copying stops at the first zero byte; the terminator itself is not appended.
        return self;
    }

    internal static unsafe DWString* AppendToWString(DWString* self, sbyte c)
    {
        // Uses the same signed widening as the string overload, so bytes of 128 and above map into
        // the U+FF80 to U+FFFF range.
        WideStringAppendChar(self, (char)c);
        return self;
    }
    
    internal static unsafe int SearchResultsAt(DSearchResults* self, int i)
    {
        // Forwards to SetCurrentItem and returns its result unchanged.
        return SetCurrentItem(self, i);
    }

    internal static unsafe void SearchResultsMakePdfHighlightFile(dtsSearchResults* self, int iItem, sbyte* fn, sbyte* tempFilename)
    {
        // Passes the native handle at offset 4 together with the item index and both file names
        // directly to the engine.
        dtsSR_MakePdfHighlightFile((void*)*(int*)((byte*)self + 4), iItem, fn, tempFilename); return;
    }

    internal static unsafe int SearchResultsUrlEncodeItem(dtsSearchResults* self, int iItem, sbyte* dest, int maxLen)
    {
        // Dest must hold maxLen bytes. The engine's return value is passed through.
        return dtsSR_UrlEncodeItem((void*)*(int*)((byte*)self + 4), iItem, dest, maxLen);
    }

    internal static unsafe int SearchResultsUrlDecodeItem(dtsSearchResults* self, sbyte* str)
    {
        int res = dtsSR_UrlDecodeItem((void*)*(int*)((byte*)self + 4), str);
        // Decoding can change the contents, so the counters are refreshed before the engine's
        // result is returned.
        UpdateCounts(self, 1);
        return res;
    }

    internal static unsafe void* SearchResultsSerializeAsXml(dtsSearchResults* self, int iItem)
    {
        // The engine's returned pointer is handed back as is.
        return dtsSR_SerializeAsXml((void*)*(int*)((byte*)self + 4), iItem);
    }

    internal static unsafe void SearchResultsSerializeFromXml(dtsSearchResults* self, sbyte* s)
    {
        // After loading from XML, the int at offset 24 is reset to 0. This overload does not call
        // UpdateCounts.
        dtsSR_SerializeFromXml((void*)*(int*)((byte*)self + 4), s);
        *(int*)((byte*)self + 24) = 0;
    }

    /// <summary>
    /// Unlike the dtsSearchResults overload, this one also runs ReloadResultsState after resetting offset 24.
    /// </summary>
    internal static unsafe void ResultsSerializeFromXml(DSearchResults* self, sbyte* s)
    {
        dtsSR_SerializeFromXml((void*)*(int*)((byte*)self + 4), s);
        *(int*)((byte*)self + 24) = 0;
        ReloadResultsState(self);
    }

    internal static unsafe void SearchResultsSetSortKey(dtsSearchResults* self, int iItem, sbyte* key)
    {
        // Sets the sort key of item iItem through the native handle; no counters are touched.
        dtsSR_SetSortKey((void*)*(int*)((byte*)self + 4), iItem, key);
    }

    internal static unsafe int SearchResultsAddItems(dtsSearchResults* self, sbyte* indexRetrievedFrom, int count, int* docIds)
    {
        *(int*)((byte*)self + 24) = 0;
        // Offset 24 is zeroed before adding, as in SerializeFromXml. DocIds must point to count
        // ints.
        return dtsSR_AddItems((void*)*(int*)((byte*)self + 4), indexRetrievedFrom, count, docIds);
    }

    internal static unsafe int SearchResultsAddItem(dtsSearchResults* self, sbyte* indexRetrievedFrom, int docId, int hitCount, int* hits)
    {
        *(int*)((byte*)self + 24) = 0;
        // Hits must point to hitCount ints. Unlike union or decode, no UpdateCounts follows.
        return dtsSR_AddItem((void*)*(int*)((byte*)self + 4), indexRetrievedFrom, docId, hitCount, hits); 
    }

    internal static unsafe void debugLog(sbyte* s)
    {
        // Logging is skipped when gfLoggingEnabled is 0 or when strIsBlank reports s blank, so
        // empty messages never reach dtssAddToLog.
        if (gfLoggingEnabled != 0 && !strIsBlank(s))
        {
          dtssAddToLog(s);
        }
    }

    /// <summary>
    /// The handle is zeroed before JobOptionsCopy runs, so JobOptionsCopy never sees an uninitialized handle in the new
    /// object.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe dtsJobOptions* JobOptionsCopyConstruct(dtsJobOptions* self, dtsJobOptions* other)
    {
        *(int*)self = 0;
        // Returns self so the caller can use the newly built object directly.
        JobOptionsCopy(self, other);
        return self;
    }
    
    internal static unsafe void JobOptionsFree(dtsJobOptions* self)
    {
        // A zero handle means nothing is allocated, so a second call is a no-op because the handle
        // was zeroed by the first.
        uint handle = (uint)(*(int*)self);
        if (handle != 0u)
        {
          dtsJO_Free((void*)handle);
          *(int*)self = 0;
        }
    }
    
    internal static unsafe void JobOptionsCreate(dtsJobOptions* self, dtsOptions* options)
    {
        // Any engine object already held is freed and the slot zeroed before dtsJO_Create's handle
        // is stored, so repeated calls replace rather than stack handles.
        uint handle = (uint)(*(int*)self);
        if (handle != 0u)
        {
          dtsJO_Free((void*)handle);
          *(int*)self = 0;
        }
        *(int*)self = (int)dtsJO_Create(options);
    }
    
    internal static unsafe void JobOptionsGetOptions(dtsJobOptions* self, dtsOptions* options)
    {
        uint handle;

        // With a zero handle, options is left untouched.
        handle = (uint)(*(int*)self);
        if (handle != 0u)
            dtsJO_GetOptions((void*)handle, options);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.exception_ptr* ExceptionPtrCopy(std.exception_ptr* self, std.exception_ptr* _Rhs)
    {
        // All the work is done by __ExceptionPtrCopy; self is returned for chaining.
        __ExceptionPtrCopy(self, _Rhs);
        return self;
    }

    /// <summary>
    /// The object's state is a single byte, copied here and in AllocHandlerAssign.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe DAllocHandler* AllocHandlerCopyConstruct(DAllocHandler* self, DAllocHandler* other)
    {
        *(byte*)self = *(byte*)other;
        return self;
    }

    internal static unsafe void AllocHandlerAssign(DAllocHandler* self, DAllocHandler* other)
    {
        *(sbyte*)self = *(sbyte*)other;
    }

    /// <summary>
    /// Both 32-bit words are zeroed before IteratorBaseCopy runs, so it starts from an empty
    /// iterator rather than whatever memory held.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std._Iterator_base12* IteratorBaseCopyConstruct(
            std._Iterator_base12* self,
            std._Iterator_base12* _Right)
    {
        *(int*)self = 0;
        *(int*)((byte*)self + 4) = 0;
        IteratorBaseCopy(self, _Right);
        return self;
    }

    /// <summary>
    /// Releases nothing.
    /// </summary>
    internal static unsafe void IteratorBaseDestroy(std._Iterator_base12* self)
    {
    }

    /// <summary>
    /// No bytes are copied; the object is returned as is. AllocatorCopy and StdJfCopy below do the
    /// same.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.hw* StdHwCopy(std.hw* self, std.hw* source)
    {
        return self;
    }

    /// <summary>
    /// Copies the 8-byte value at offset 0, then the string at offset 8, limited to 1024 bytes by
    /// strCopy.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe DFileException* FileExceptionCopyConstruct(DFileException* self, DFileException* other)
    {
        *(long*)self = *(long*)other;
        strCopy((sbyte*)((byte*)self + 8), (sbyte*)((byte*)other + 8), 1024u);
        return self;
    }

    /// <summary>
    /// Same two copies as FileExceptionCopyConstruct, without returning self.
    /// </summary>
    internal static unsafe void FileExceptionAssign(DFileException* self, DFileException* other)
    {
        *(long*)self = *(long*)other;
        strCopy((sbyte*)((byte*)self + 8), (sbyte*)((byte*)other + 8), 1024u);
    }
    
    /// <summary>
    /// Offset 4 is always set to the constant 452 rather than copied, and offset 0 is not written
    /// at all. The other fields are copied one by one.
    /// </summary>
    internal static unsafe void IndexInfoCopy(DIndexInfo* self, DIndexInfo* other)
    {
        *(int*)((byte*)self + 4) = 452;
        *(int*)((byte*)self + 8) = *(int*)((byte*)other + 8);
        *(int*)((byte*)self + 12) = *(int*)((byte*)other + 12);
        *(int*)((byte*)self + 16) = *(int*)((byte*)other + 16);
        *(int*)((byte*)self + 20) = *(int*)((byte*)other + 20);
        *(int*)((byte*)self + 24) = *(int*)((byte*)other + 24);
        strCopy((sbyte*)((byte*)self + 28), (sbyte*)((byte*)other + 28), 40u);
        // The three dates at 68, 75 and 82 are 7 bytes apart.
        CopyFileDate((dtsFileDate*)((byte*)self + 68), (dtsFileDate*)((byte*)other + 68));
        CopyFileDate((dtsFileDate*)((byte*)self + 75), (dtsFileDate*)((byte*)other + 75));
        CopyFileDate((dtsFileDate*)((byte*)self + 82), (dtsFileDate*)((byte*)other + 82));
        *(sbyte*)((byte*)self + 89) = *(sbyte*)((byte*)other + 89);
        *(sbyte*)((byte*)self + 90) = *(sbyte*)((byte*)other + 90);
        *(int*)((byte*)self + 92) = *(int*)((byte*)other + 92);
        *(long*)((byte*)self + 128) = *(long*)((byte*)other + 128);
        // The 32-byte string at 96 ends at 127, just before the long at 128, so copying the long
        // first touches no byte of the string.
        strCopy((sbyte*)((byte*)self + 96), (sbyte*)((byte*)other + 96), 32u);
        // The string property at offset 456 is copied through StringAssign first and then refreshed through
        // StringPropertyRefresh.
        DIndexInfo* property = (DIndexInfo*)((byte*)self + 456);
        StringAssign((DString*)property, (DString*)((byte*)other + 456));
        StringPropertyRefresh((DStringProperty*)property);
    }

    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.allocator* AllocatorCopy(std.allocator* self, std.allocator* source)
    {
        return self;
    }
    
    [System.Runtime.CompilerServices.SpecialName]
    internal static unsafe std.jf* StdJfCopy(std.jf* self, std.jf* source)
    {
        return self;
    }

    internal static unsafe void CleanupUIntArray(UIntArray* self)
    {
        // Forwards to FreeUIntArrayData.
        FreeUIntArrayData(self);
    }
    
    internal static unsafe void* WordListBuilderDelete(dtsWordListBuilder* self, uint flags)
    {
        // The engine handle is always freed; the wrapper memory is freed only when bit 0 of flags
        // is set. For example, flags 1 frees both and flags 0 frees only the handle.
        dtsWLB_Free((void*)*(int*)self);
        if ((flags & 1u) != 0u)
          delete(self);
        return self;
    }

    internal static unsafe void WordListBuilderSetFlags(dtsWordListBuilder* self, int wordListBuilderFlags)
    {
        dtsWLB_SetFlags((void*)*(int*)self, wordListBuilderFlags);
    }

    internal static unsafe void WordListBuilderGetField(dtsWordListBuilder* self, int iWord, sbyte* buf, int bufSize)
    {
        dtsWLB_GetField((void*)*(int*)self, iWord, buf, bufSize);
    }

    internal static unsafe void WordListBuilderGetWord(dtsWordListBuilder* self, int iWord, sbyte* buf, int bufSize, int* count, int* docCount)
    {
        // Fills buf with word iWord, up to bufSize bytes, and writes its counts through count and
        // docCount.
        dtsWLB_GetWord2((void*)*(int*)self, iWord, buf, bufSize, count, docCount);
    }

    internal static unsafe void WordListBuilderFree(dtsWordListBuilder* self)
    {
        dtsWLB_Free((void*)*(int*)self);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool WordListBuilderSort(dtsWordListBuilder* self, int sortFlags)
    {
        // The engine's result is returned as a bool.
        return dtsWLB_Sort((void*)*(int*)self, sortFlags);
    }

    internal static unsafe void WordListBuilderListFields(dtsWordListBuilder* self, int maxCount)
    {
        dtsWLB_ListFields((void*)*(int*)self, maxCount);
    }

    internal static unsafe void WordListBuilderSetSearchFilter(dtsWordListBuilder* self, void* hFilter)
    {
        dtsWLB_SetSearchFilter((void*)*(int*)self, hFilter);
    }

    internal static unsafe void WordListBuilderListFieldValues(dtsWordListBuilder* self, sbyte* fieldName, sbyte* toMatch, int maxWords)
    {
        dtsWLB_ListFieldValues((void*)*(int*)self, fieldName, toMatch, maxWords);
    }

    internal static unsafe void WordListBuilderListMatchingWords(dtsWordListBuilder* self, sbyte* toMatch, int maxWords, int searchFlags, int fuzziness)
    {
        dtsWLB_ListMatchingWords((void*)*(int*)self, toMatch, maxWords, searchFlags, fuzziness);
    }

    internal static unsafe int WordListBuilderGetCount(dtsWordListBuilder* self)
    {
        return dtsWLB_GetCount((void*)*(int*)self);
    }

    internal static unsafe void WordListBuilderListWords(dtsWordListBuilder* self, sbyte* cursorWord, int aRange)
    {
        dtsWLB_ListWords((void*)*(int*)self, cursorWord, aRange);
    }

    internal static unsafe void WordListBuilderCloseIndex(dtsWordListBuilder* self)
    {
        // Clears the open flag at offset 4 that WordListBuilderOpenIndex sets.
        dtsWLB_CloseIndex((void*)*(int*)self);
        *(sbyte*)((byte*)self + 4) = 0;
    }
    
    internal static unsafe int WordListBuilderGetLastError(dtsWordListBuilder* self)
    {
        return dtsWLB_GetLastError((void*)*(int*)self);
    }

    internal static unsafe int WordListBuilderOpenIndex(dtsWordListBuilder* self, sbyte* indexPath)
    {
        int result = dtsWLB_OpenIndex((void*)*(int*)self, indexPath);
        *(sbyte*)((byte*)self + 4) = (sbyte)(result == 0 ? 1 : 0);
        return result;
    }

    internal static unsafe dtsWordListBuilder* WordListBuilderConstruct(dtsWordListBuilder* self)
    {
        *(int*)self = (int)dtsWLB_Alloc();
        *(sbyte*)((byte*)self + 4) = 0;
        return self;
    }
}
