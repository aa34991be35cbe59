/*
 * Helpers over native job, search-results, filter and output structures that reach fields by fixed
 * byte offsets and call the engine's dtsSR_, dtsSF_ and dtss functions through handles held in
 * those fields. HandleJobMessage and the FromData lookups accept a raw pointer only when a tag
 * word matches a fixed constant: offset 4 for job and output objects, offset 0 for job threads.
 * Most search option setters change an int flag word and then copy its low 16 bits into a short
 * beside it. Owning holders pair a pointer at offset 0 with an ownership byte at offset 4, and
 * that byte decides whether a reset frees the target. Pointers and handles are kept in 32-bit int
 * fields.
 */
using System.Runtime.InteropServices;

internal partial class Module1
{
	internal unsafe static int HandleJobMessage(void* pData, dtsMessage* msg)
	{
		DJobBase* job = null;
		// The int at offset 4 must equal the fixed tag before pData is treated as a job; a null or
		// untagged pointer leaves job null, and the method returns 0 without dispatching.
		if (pData != null && *(int*)((byte*)pData + 4) == 1126240820)
		{
			job = (DJobBase*)pData;
		}
		int result = 0;
		if (job != null)
		{
			result = DispatchJobMessage(job, msg);
		}
		return result;
	}
	/// <summary>
	/// Marks a job finished: offset 96 (the value IsJobRunning returns) goes to 0, offset 100 to 1,
	/// and offset 92 takes aFailed. ExecuteMergeJob and ExecuteVerifyJob write the same three
	/// fields inline.
	/// </summary>
	internal unsafe static void SetJobDone(DJobBase* job, int aFailed)
	{
		*(int*)((byte*)job + 96) = 0;
		*(int*)((byte*)job + 100) = 1;
		*(int*)((byte*)job + 92) = aFailed;
	}
	internal unsafe static int IsJobRunning(DJobBase* job)
	{
		return *(int*)((byte*)job + 96);
	}
	internal static int IsAvailable()
	{
		return 1;
	}
	internal unsafe static void GetJobErrorMessage(DJobBase* job, DString* dest)
	{
		FormatErrorMessages(dest, (dtsErrorInfo*)((byte*)job + 8), 65536);
	}
	internal unsafe static DSearchResults* CopySearchResults(DSearchResults* results, DSearchResults* other)
	{
		// The object's own engine handle at offset 4 is released before it takes a copy of the
		// other's handle, and then ReloadResultsState runs against the new handle.
		dtsSR_Free((void*)*(int*)((byte*)results + 4));
		*(int*)((byte*)results + 4) = (int)dtsSR_Copy((void*)*(int*)((byte*)other + 4));
		ReloadResultsState(results);
		return results;
	}
	internal unsafe static void MakeHighlightFileForCurrentItem(DSearchResults* results, DString* dest)
	{
		// Offset 488 holds the current item index, which GetCurrentItem reads and
		// SortSearchResults resets to -1. The returned string handle is released after it is
		// copied into dest, because flag 1 is passed.
		int item = *(int*)((byte*)results + 488);
		void* hFile = dtsSR_MakePdfWebHighlightFile((void*)*(int*)((byte*)results + 4), item, null);
		StringAssignFromHandle(dest, hFile, 1);
	}
	internal unsafe static void GetSelections(DSearchResults* results, DIntArray* dest)
	{
		void* selections = dtsSR_GetSelections((void*)*(int*)((byte*)results + 4));
		// A null selection handle gives an empty dest; otherwise the items are copied and the
		// handle is released.
		if (selections != null)
		{
			CopyFromHandle(dest, selections, 1);
		}
		else
		{
			EmptyIntArray((IntArray*)dest);
		}
	}
	internal unsafe static void LoadDocFields(DSearchResults* results)
	{
		// Byte 517 is a load-once flag: the field string set at offset 520 is filled from the
		// value at offset 207 only on the first call, and later calls reuse it.
		if (*((byte*)results + 517) == 0)
		{
			StringSetLoad((DStringSet*)((byte*)results + 520), *(int*)((byte*)results + 207), -1);
			*((sbyte*)results + 517) = 1;
		}
	}
	internal unsafe static int GetDocField(DSearchResults* results, sbyte* fieldName, DString* dest)
	{
		// Names starting with '_' (95) are looked up in the doc info strings at offset 560, which
		// LoadDocInfoStrings loads first; other names go to the field set at 520. Both sets hold
		// name/value pairs, so a hit at index i returns the value at i+1. The method returns 0
		// when the name is found and -1 otherwise, leaving dest untouched in that case.
		if (*fieldName == 95)
		{
			LoadDocInfoStrings(results);
			int index = FindName((DStringSetProperty*)((byte*)results + 560), fieldName);
			if (index > -1)
			{
				StringAssign(dest, StringSetAt((DStringSet*)((byte*)results + 560), index + 1));
				return 0;
			}
			return -1;
		}
		else
		{
			// Same load-once step as LoadDocFields, repeated inline.
			if (*((byte*)results + 517) == 0)
			{
				StringSetLoad((DStringSet*)((byte*)results + 520), *(int*)((byte*)results + 207), -1);
				*((sbyte*)results + 517) = 1;
			}
			DSearchResults* fields = (DSearchResults*)((byte*)results + 520);
			int index2 = StringSetFindNoCase((DStringSet*)fields, fieldName);
			if (index2 > -1)
			{
				StringAssign(dest, StringSetAt((DStringSet*)fields, index2 + 1));
				return 0;
			}
			return -1;
		}
	}
	internal unsafe static sbyte* GetDisplayName(dtsSearchResultsItem* item, int fPdfTitleAsName, int fHtmlTitleAsName)
	{
		return PickDisplayName(item, fPdfTitleAsName, fHtmlTitleAsName);
	}
	internal unsafe static void ReleaseFieldSet(DFieldSet* fields)
	{
		StringSetClear((DStringSet*)fields);
	}
	internal unsafe static void SetSearchFlag(DSearchJob* job, int flag, int value)
	{
		// Bit flags live in the int at offset 3666; after each change the short at 3658 receives
		// its low 16 bits, so the two stay in step.
		if (value != 0)
		{
			*(int*)((byte*)job + 3666) |= flag;
		}
		else
		{
			*(int*)((byte*)job + 3666) &= ~flag;
		}
		*(short*)((byte*)job + 3658) = (short)(*(int*)((byte*)job + 3666));
	}
	/// <summary>
	/// Unlike the single-bit setters, this writes the whole int flag word and sets the short at
	/// 3658 to 0 rather than copying the flags into it.
	/// </summary>
	internal unsafe static void SetSearchFlags(DSearchJob* job, int flags)
	{
		*(int*)((byte*)job + 3666) = flags;
		*(short*)((byte*)job + 3658) = 0;
	}
	internal unsafe static void ClearSearchFlags(DSearchJob* job)
	{
		*(int*)((byte*)job + 3666) = 0;
		*(short*)((byte*)job + 3658) = 0;
	}
	internal unsafe static void SetFuzziness(DSearchJob* job, int fuzziness)
	{
		// Any positive fuzziness sets bit 1; zero or negative clears it (-2 is ~1). The level
		// itself goes to the short at 3660, so fuzziness 3 sets bit 1 and stores 3.
		if (fuzziness > 0)
		{
			*(int*)((byte*)job + 3666) |= 1;
		}
		else
		{
			*(int*)((byte*)job + 3666) &= -2;
		}
		*(short*)((byte*)job + 3658) = (short)(*(int*)((byte*)job + 3666));
		*(short*)((byte*)job + 3660) = (short)fuzziness;
	}
	internal unsafe static void SetPhonic(DSearchJob* job, int v)
	{
		// Phonic uses bit 2 (-3 is ~2); stemming and natural language below follow the same
		// set-or-clear-then-copy pattern with bits 4 and 8.
		if (v != 0)
		{
			*(int*)((byte*)job + 3666) |= 2;
		}
		else
		{
			*(int*)((byte*)job + 3666) &= -3;
		}
		*(short*)((byte*)job + 3658) = (short)(*(int*)((byte*)job + 3666));
	}
	internal unsafe static void SetStemming(DSearchJob* job, int v)
	{
		if (v != 0)
		{
			*(int*)((byte*)job + 3666) |= 4;
		}
		else
		{
			*(int*)((byte*)job + 3666) &= -5;
		}
		*(short*)((byte*)job + 3658) = (short)(*(int*)((byte*)job + 3666));
	}
	internal unsafe static void SetMaxFiles(DSearchJob* job, int aMaxFiles)
	{
		// Negative counts become 0. Values below 32767 also go into the short at 3654; larger ones
		// leave that short at 0 while the int at 3678 keeps the full value. For example, 50000
		// stores short 0 and int 50000.
		if (aMaxFiles < 0)
		{
			aMaxFiles = 0;
		}
		if (aMaxFiles < 32767)
		{
			*(short*)((byte*)job + 3654) = (short)aMaxFiles;
		}
		else
		{
			*(short*)((byte*)job + 3654) = 0;
		}
		*(int*)((byte*)job + 3678) = aMaxFiles;
	}
	internal unsafe static int GetMaxFiles(DSearchJob* job)
	{
		// The int at 3678 is returned when it is nonzero, with the short at 3654 as the fallback;
		// after SetMaxFiles(50000) this returns 50000.
		int maxFiles = *(int*)((byte*)job + 3678);
		if (maxFiles != 0)
		{
			return maxFiles;
		}
		return *(short*)((byte*)job + 3654);
	}
	internal unsafe static void SetSynonyms(DSearchJob* job, int v, int fWordNet, int fUserSynonyms, int fWordNetRelated)
	{
		if (v != 0)
		{
			*(int*)((byte*)job + 3666) |= 16;
		}
		else
		{
			*(int*)((byte*)job + 3666) &= -17;
		}
		// Each option is applied to the flag word re-read after the previous step, and the word is
		// copied to the short after each one: 16 follows v, 64 follows fWordNet, 128 follows
		// fWordNetRelated and 32 follows fUserSynonyms.
		int flags = *(int*)((byte*)job + 3666);
		*(short*)((byte*)job + 3658) = (short)flags;
		if (fWordNet != 0)
		{
			*(int*)((byte*)job + 3666) = (flags | 64);
		}
		else
		{
			*(int*)((byte*)job + 3666) = (flags & -65);
		}
		flags = *(int*)((byte*)job + 3666);
		*(short*)((byte*)job + 3658) = (short)flags;
		if (fWordNetRelated != 0)
		{
			*(int*)((byte*)job + 3666) = (flags | 128);
		}
		else
		{
			*(int*)((byte*)job + 3666) = (flags & -129);
		}
		flags = *(int*)((byte*)job + 3666);
		*(short*)((byte*)job + 3658) = (short)flags;
		if (fUserSynonyms != 0)
		{
			*(int*)((byte*)job + 3666) = (flags | 32);
		}
		else
		{
			*(int*)((byte*)job + 3666) = (flags & -33);
		}
		*(short*)((byte*)job + 3658) = (short)(*(int*)((byte*)job + 3666));
	}
	internal unsafe static void SetNaturalLanguage(DSearchJob* job, int v)
	{
		if (v != 0)
		{
			*(int*)((byte*)job + 3666) |= 8;
		}
		else
		{
			*(int*)((byte*)job + 3666) &= -9;
		}
		*(short*)((byte*)job + 3658) = (short)(*(int*)((byte*)job + 3666));
	}
	internal unsafe static void SetMergeTarget(DIndexMergeJob* job, int iTarget, int fShouldClear)
	{
		*(int*)((byte*)job + 208) = iTarget;
		*(int*)((byte*)job + 216) = fShouldClear;
	}
	internal unsafe static void ExecuteMergeJob(DIndexMergeJob* job)
	{
		PrepareJob((DJobBase*)job);
		// The engine merge struct is embedded at offset 168. After the call the job is marked
		// done, with the value at offset 220 copied into the failed field at 92.
		dtssMergeIndexes((dtsIndexMergeJob*)((byte*)job + 168));
		*(int*)((byte*)job + 96) = 0;
		*(int*)((byte*)job + 100) = 1;
		*(int*)((byte*)job + 92) = *(int*)((byte*)job + 220);
	}
	internal unsafe static void ExecuteVerifyJob(DIndexVerifyJob* job)
	{
		PrepareJob((DJobBase*)job);
		// Same completion steps as ExecuteMergeJob, using the verify struct at offset 156 and
		// taking the outcome from offset 196.
		dtssVerifyIndex((dtsIndexVerifyJob*)((byte*)job + 156));
		*(int*)((byte*)job + 96) = 0;
		*(int*)((byte*)job + 100) = 1;
		*(int*)((byte*)job + 92) = *(int*)((byte*)job + 196);
	}
	internal unsafe static void PrepareOutputJob(DOutputBase* output)
	{
		// The output info embedded at offset 400 is initialized before the base job preparation
		// runs.
		InitOutputInfo((dtsOutputInfo*)((byte*)output + 400));
		PrepareJobBase((DJobBase*)output);
	}
	internal unsafe static void SetOutputToCallbacks(DOutputBase* output)
	{
		*(int*)((byte*)output + 536) = 2;
		UpdateOutputInfo(output);
	}
	/// <summary>
	/// The maximum length is stored before the mode is switched to 1 and UpdateOutputInfo is
	/// called, so the update sees both values; callback output uses mode 2 at the same offset.
	/// </summary>
	internal unsafe static void SetOutputToString(DOutputBase* output, int aMaxLen)
	{
		*(int*)((byte*)output + 540) = aMaxLen;
		*(int*)((byte*)output + 536) = 1;
		UpdateOutputInfo(output);
	}
	internal unsafe static void SetOutputFormat(DOutputBase* output, int fmtId)
	{
		*(int*)((byte*)output + 424) = fmtId;
	}
	internal unsafe static DOutputBase* OutputBaseFromData(void* pData)
	{
		// Same tag test as HandleJobMessage; null or untagged data returns null.
		if (pData == null || *(int*)((byte*)pData + 4) != 1126240820)
		{
			return null;
		}
		return (DOutputBase*)pData;
	}
	internal unsafe static void SetHits(DFileConvertJob* job, int* hits, int ct)
	{
		// The hit list at offset 3112 is replaced, not extended: it is emptied, then the ct values
		// from hits are appended in order. A ct of 0 or less leaves it empty, and
		// UpdateConvertJobHits runs either way.
		IntArray* hitArray = (IntArray*)((byte*)job + 3112);
		EmptyIntArray(hitArray);
		if (0 < ct)
		{
			int* hit = hits;
			int remaining = ct;
			do
			{
				AppendToIntArray(hitArray, hit);
				hit++;
				remaining--;
			}
			while (remaining > 0);
		}
		UpdateConvertJobHits(job);
	}
	internal unsafe static void SetInputText(DFileConvertJob* job, sbyte* text, sbyte* aFn, int aTypeId)
	{
		// The length comes from scanning to the terminating zero, so it excludes the terminator;
		// "abc" gives 3 and an empty string gives 0.
		sbyte* end = text;
		if (*text != 0)
		{
			do
			{
				end++;
			}
			while (*end != 0);
		}
		int length = (int)(end - text);
		SetConvertJobInputBytes(job, text, length, aFn, aTypeId);
	}
	internal unsafe static void PrepareSearchReport(DSearchReportJob* job)
	{
		// After the output info is updated, the address of the output info at offset 400 is stored
		// in the int at 744.
		UpdateOutputInfo((DOutputBase*)job);
		*(int*)((byte*)job + 744) = (int)((byte*)job + 400);
	}
	internal unsafe static void SetContextWords(DSearchReportJob* job, int n, int fExact)
	{
		// Context modes are bits 1 (paragraphs), 2 (words) and 8 (sentence). -10 is ~9, which
		// clears bits 1 and 8 before bit 2 is set. Bit 16 is added when fExact is nonzero, and n
		// goes to offset 752.
		int flags = (*(int*)((byte*)job + 748) & -10) | 2;
		*(int*)((byte*)job + 748) = flags;
		if (fExact != 0)
		{
			*(int*)((byte*)job + 748) = (flags | 16);
		}
		*(int*)((byte*)job + 752) = n;
	}
	/// <summary>
	/// -4 is ~3, which clears bits 1 and 2 before bit 8 is set; the count at 752 is left as it was.
	/// </summary>
	internal unsafe static void SetContextSentence(DSearchReportJob* job)
	{
		*(int*)((byte*)job + 748) = ((*(int*)((byte*)job + 748) & -4) | 8);
	}
	/// <summary>
	/// -11 is ~10, which clears bits 2 and 8 before bit 1 is set. For example, flags 0x1A become
	/// 0x11.
	/// </summary>
	internal unsafe static void SetContextParagraphs(DSearchReportJob* job, int n)
	{
		*(int*)((byte*)job + 748) = ((*(int*)((byte*)job + 748) & -11) | 1);
		*(int*)((byte*)job + 752) = n;
	}
	/// <summary>
	/// Bit 4 of the same word means all items; SelectItems clears it.
	/// </summary>
	internal unsafe static void SelectAllItems(DSearchReportJob* job)
	{
		*(int*)((byte*)job + 748) |= 4;
	}
	internal unsafe static void SelectItems(DSearchReportJob* job, int nFirst, int nLast)
	{
		*(int*)((byte*)job + 748) &= -5;
		int item = nFirst;
		// Marks each item from nFirst to nLast inclusive in the bit vector at offset 856. When
		// nFirst > nLast nothing is set, and bits set by earlier calls are not cleared.
		if (nFirst <= nLast)
		{
			DSearchReportJob* selection = (DSearchReportJob*)((byte*)job + 856);
			do
			{
				SetBit((DBitVector*)selection, item);
				item++;
			}
			while (item <= nLast);
		}
	}
	/// <summary>
	/// The conversion kind is written at offset 104 before ConvertPath reads the request: 48 here
	/// and 8 for UNC.
	/// </summary>
	internal unsafe static void MakeLocal(DConvertPathRequest* request)
	{
		*(int*)((byte*)request + 104) = 48;
		ConvertPath(request);
	}
	/// <summary>
	/// Virtual conversion uses 2, or 66 (2 plus bit 64) when readFromRegistry is true, and siteId
	/// goes to offset 120; MakePhysical does the same with 1 and 65.
	/// </summary>
	internal unsafe static void MakeVirtual(DConvertPathRequest* request, int siteId, [MarshalAs(UnmanagedType.U1)] bool readFromRegistry)
	{
		*(int*)((byte*)request + 104) = 2;
		if (readFromRegistry)
		{
			*(int*)((byte*)request + 104) = 66;
		}
		*(int*)((byte*)request + 120) = siteId;
		ConvertPath(request);
	}
	internal unsafe static void MakePhysical(DConvertPathRequest* request, int siteId, [MarshalAs(UnmanagedType.U1)] bool readFromRegistry)
	{
		*(int*)((byte*)request + 104) = 1;
		if (readFromRegistry)
		{
			*(int*)((byte*)request + 104) = 65;
		}
		*(int*)((byte*)request + 120) = siteId;
		ConvertPath(request);
	}
	internal unsafe static void MakeUnc(DConvertPathRequest* request)
	{
		*(int*)((byte*)request + 104) = 8;
		ConvertPath(request);
	}
	/// <summary>
	/// Writes a fixed tag word at offset 0 so JobThreadFromData accepts the block, clears the three
	/// state bytes at 4 to 6, and stores the job at 12 with no thread handle yet at 8.
	/// </summary>
	internal unsafe static DJobThread* InitJobThread(DJobThread* thread, DJobBase* aJob)
	{
		*(int*)thread = 1986483269;
		*((sbyte*)thread + 4) = 0;
		*((sbyte*)thread + 5) = 0;
		*((sbyte*)thread + 6) = 0;
		*(int*)((byte*)thread + 12) = (int)aJob;
		*(int*)((byte*)thread + 8) = 0;
		return thread;
	}
	internal unsafe static void DestroyJobThread(DJobThread* thread)
	{
		// The handle slot is zeroed before CloseHandle, so a later destroy or close will not close
		// it again. Clearing the tag afterward makes JobThreadFromData reject this block.
		uint handle = (uint)(*(int*)((byte*)thread + 8));
		if (handle != 0u)
		{
			*(int*)((byte*)thread + 8) = 0;
			CloseHandle((void*)handle);
		}
		*(int*)thread = 0;
	}
	internal unsafe static DJobThread* JobThreadFromData(void* pData)
	{
		DJobThread* result;
		if (pData != null && *(int*)pData == 1986483269)
		{
			result = (DJobThread*)pData;
		}
		else
		{
			result = null;
		}
		return result;
	}
	/// <summary>
	/// Bytes 5 and 4 are set first because _endthreadex ends the calling thread and does not
	/// return.
	/// </summary>
	internal unsafe static void ExitJobThread(DJobThread* thread)
	{
		*((sbyte*)thread + 5) = 1;
		*((sbyte*)thread + 4) = 1;
		_endthreadex(0u);
	}
	internal unsafe static uint JobThreadProc(void* pData)
	{
		RunJobThread(pData);
		return 0u;
	}
	internal unsafe static void CloseJobThreadHandle(DJobThread* thread)
	{
		uint handle = (uint)(*(int*)((byte*)thread + 8));
		if (handle != 0u)
		{
			*(int*)((byte*)thread + 8) = 0;
			CloseHandle((void*)handle);
		}
	}
	internal unsafe static void StartJobThread(DJobThread* thread)
	{
		// Starts the thread by calling ResumeJobThread with 0.
		ResumeJobThread(thread, 0);
	}
	internal unsafe static DCrashHandlerInfo* CopyCrashHandlerInfo(DCrashHandlerInfo* info, dtsCrashHandlerInfo* other)
	{
		SetCrashHandlerInfoStruct(info, other);
		return info;
	}
	internal unsafe static int* GetArrayData(IntArray* array)
	{
		// The element buffer pointer is kept at offset 8, while the count is at offset 4
		// (GetArrayCount).
		return (int*)(*(int*)((byte*)array + 8));
	}
	internal unsafe static SearchResultsPtr* InitResultsPtr(SearchResultsPtr* holder, DSearchResults* p)
	{
		*((sbyte*)holder + 4) = 0;
		*(int*)holder = 0;
		// The fields are zeroed first, so this reset finds no ownership and frees nothing. The
		// holder then owns p only when p is non-null.
		ResetResultsPtr(holder);
		*(int*)holder = (int)p;
		int owns;
		if (p == null)
		{
			owns = 0;
		}
		else
		{
			owns = 1;
		}
		*((sbyte*)holder + 4) = (sbyte)owns;
		return holder;
	}
	internal unsafe static void ResetResultsPtr(SearchResultsPtr* holder)
	{
		// Only an owning holder destroys and deletes its target, and it clears the pointer before
		// the destruction. Both fields end zeroed whether or not it owned the target.
		if (*((byte*)holder + 4) != 0)
		{
			DSearchResults* results = (DSearchResults*)(*(int*)holder);
			*(int*)holder = 0;
			if (results != null)
			{
				DestroySearchResults(results);
				delete(results);
			}
		}
		*(int*)holder = 0;
		*((sbyte*)holder + 4) = 0;
	}
	internal unsafe static void DestroyResultsPtr(SearchResultsPtr* holder)
	{
		ResetResultsPtr(holder);
	}
	internal unsafe static SearchResultsPtr* AssignResultsPtr(SearchResultsPtr* holder, DSearchResults* p)
	{
		// Assigning the pointer already held does nothing, so an owned object is not freed while
		// it is still being held.
		if (p != (DSearchResults*)(*(int*)holder))
		{
			ResetResultsPtr(holder);
			ResetResultsPtr(holder);
			*(int*)holder = (int)p;
			int owns;
			if (p == null)
			{
				owns = 0;
			}
			else
			{
				owns = 1;
			}
			*((sbyte*)holder + 4) = (sbyte)owns;
		}
		return holder;
	}
	internal unsafe static DSearchResults* GetResults(SearchResultsPtr* holder)
	{
		return (DSearchResults*)(*(int*)holder);
	}
	internal unsafe static DSearchResults* DerefResults(SearchResultsPtr* holder)
	{
		return (DSearchResults*)(*(int*)holder);
	}
	internal unsafe static SearchFilterPtr* InitFilterPtr(SearchFilterPtr* holder, dtsSearchFilter* p)
	{
		*((sbyte*)holder + 4) = 0;
		*(int*)holder = 0;
		// Same zero-then-reset order as InitResultsPtr; ResetFilterPtr frees nothing at this
		// point.
		ResetFilterPtr(holder);
		*(int*)holder = (int)p;
		int owns;
		if (p == null)
		{
			owns = 0;
		}
		else
		{
			owns = 1;
		}
		*((sbyte*)holder + 4) = (sbyte)owns;
		return holder;
	}
	internal unsafe static void DestroyFilterPtr(SearchFilterPtr* holder)
	{
		ResetFilterPtr(holder);
	}
	internal unsafe static dtsSearchFilter* GetFilter(SearchFilterPtr* holder)
	{
		return (dtsSearchFilter*)(*(int*)holder);
	}
	/// <summary>
	/// Frees any owned filter first, then takes ownership of a non-null p and returns it.
	/// </summary>
	internal unsafe static dtsSearchFilter* SetFilter(SearchFilterPtr* holder, dtsSearchFilter* p)
	{
		ResetFilterPtr(holder);
		*(int*)holder = (int)p;
		int owns;
		if (p == null)
		{
			owns = 0;
		}
		else
		{
			owns = 1;
		}
		*((sbyte*)holder + 4) = (sbyte)owns;
		return p;
	}
	internal unsafe static DataSourcePtr* InitDataSourcePtr(DataSourcePtr* holder, DDataSourceBase* p)
	{
		*((sbyte*)holder + 4) = 0;
		*(int*)holder = 0;
		// Zeroed fields mean FreeDataSource has nothing owned to release before p is stored.
		FreeDataSource(holder);
		*(int*)holder = (int)p;
		int owns;
		if (p == null)
		{
			owns = 0;
		}
		else
		{
			owns = 1;
		}
		*((sbyte*)holder + 4) = (sbyte)owns;
		return holder;
	}
	internal unsafe static void DestroyDataSourcePtr(DataSourcePtr* holder)
	{
		FreeDataSource(holder);
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDataSourceNull(DataSourcePtr* holder)
	{
		// IsDataSourceNull and IsDataSourceEmpty both test only the pointer at offset 0.
		return (byte)((*(int*)holder == 0) ? 1 : 0) != 0;
	}
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsDataSourceEmpty(DataSourcePtr* holder)
	{
		return (byte)((*(int*)holder == 0) ? 1 : 0) != 0;
	}
	internal unsafe static void* DeleteSearchResults(DSearchResults* results, uint flags)
	{
		DestroySearchResults(results);
		// Bit 1 of flags decides whether the memory itself is freed after the destroy; when it is
		// clear, the object is only torn down.
		if ((flags & 1u) != 0u)
		{
			delete(results);
		}
		return results;
	}
	internal unsafe static DSearchResults* SetResults(SearchResultsPtr* holder, DSearchResults* p)
	{
		ResetResultsPtr(holder);
		*(int*)holder = (int)p;
		int owns;
		if (p == null)
		{
			owns = 0;
		}
		else
		{
			owns = 1;
		}
		*((sbyte*)holder + 4) = (sbyte)owns;
		return p;
	}
	internal unsafe static void InitEmptyResultsPtr(SearchResultsPtr* holder)
	{
		*((sbyte*)holder + 4) = 0;
		*(int*)holder = 0;
	}
	internal unsafe static void ResetFilterPtr(SearchFilterPtr* holder)
	{
		if (*((byte*)holder + 4) != 0)
		{
			dtsSearchFilter* filter = (dtsSearchFilter*)(*(int*)holder);
			*(int*)holder = 0;
			if (filter != null)
			{
				// An owned filter's engine handle at offset 0 is freed and zeroed before the
				// filter object is deleted.
				uint handle = (uint)(*(int*)filter);
				if (handle != 0u)
				{
					*(int*)filter = 0;
					dtsSF_Free((void*)handle);
				}
				delete(filter);
			}
		}
		*(int*)holder = 0;
		*((sbyte*)holder + 4) = 0;
	}
	internal unsafe static void InitEmptyFilterPtr(SearchFilterPtr* holder)
	{
		*((sbyte*)holder + 4) = 0;
		*(int*)holder = 0;
	}
	internal unsafe static void InitEmptyDataSourcePtr(DataSourcePtr* holder)
	{
		*((sbyte*)holder + 4) = 0;
		*(int*)holder = 0;
	}
	internal unsafe static void* DeleteSearchFilter(dtsSearchFilter* filter, uint flags)
	{
		uint handle = (uint)(*(int*)filter);
		if (handle != 0u)
		{
			*(int*)filter = 0;
			dtsSF_Free((void*)handle);
		}
		if ((flags & 1u) != 0u)
		{
			delete(filter);
		}
		return filter;
	}
	/// <summary>
	/// Sorting reorders the items, so the current item index at 488 is reset to -1 first;
	/// SortResults calls dtsSR_Sort without this reset.
	/// </summary>
	internal unsafe static void SortSearchResults(DSearchResults* results, int flags, sbyte* userField)
	{
		*(int*)((byte*)results + 488) = -1;
		dtsSR_Sort((void*)*(int*)((byte*)results + 4), flags, userField);
	}
	internal unsafe static void FreeFilterHandle(dtsSearchFilter* filter)
	{
		uint handle = (uint)(*(int*)filter);
		if (handle != 0u)
		{
			*(int*)filter = 0;
			dtsSF_Free((void*)handle);
		}
	}
	internal unsafe static void DestroySearchFilter(dtsSearchFilter* filter)
	{
		uint handle = (uint)(*(int*)filter);
		if (handle != 0u)
		{
			*(int*)filter = 0;
			dtsSF_Free((void*)handle);
		}
	}
	internal unsafe static NumImage* FormatInt64(NumImage* image, long v)
	{
		// Writes v in base 10 into the image's own buffer, limited to 64 bytes.
		I64_to_A(v, (sbyte*)image, 64, 10);
		return image;
	}
	internal unsafe static void SetStringFromHandle(DStringProperty* property, void* hStr, int fReleaseHandle)
	{
		// The property is refreshed after the string changes; AssignStringProperty follows the
		// same order.
		StringAssignFromHandle((DString*)property, hStr, fReleaseHandle);
		StringPropertyRefresh(property);
	}
	internal unsafe static void MakeReport(dtsSearchResults* results, dtsSearchReportJob* aJob)
	{
		dtsSR_MakeReport((void*)*(int*)((byte*)results + 4), aJob);
	}
	internal unsafe static void GetBitPosition(DBitVector* bits, int iBit, int* iArrayElement, int* mask)
	{
		// Out-of-range bits (negative, or at least the size at offset 4) fall back to bit 0. The
		// element is iBit / 32 and the mask is 1 << (iBit % 32), so iBit 37 gives element 1 and
		// mask 2 << 4 = 32.
		if (iBit >= *(int*)((byte*)bits + 4) || iBit < 0)
		{
			iBit = 0;
		}
		*iArrayElement = iBit >> 5;
		int bit = iBit % 32;
		if (bit == 0)
		{
			*mask = 1;
		}
		else
		{
			if (bit == 1)
			{
				*mask = 2;
			}
			else
			{
				*mask = 2 << bit - 1;
			}
		}
	}
	internal unsafe static void FreeBitVector(DBitVector* bits)
	{
		// Frees the word buffer at offset 0 when present and zeroes the bit count at 4 either way.
		uint data = (uint)(*(int*)bits);
		if (data != 0u)
		{
			DeleteArray((void*)data);
			*(int*)bits = 0;
		}
		*(int*)((byte*)bits + 4) = 0;
	}
	internal unsafe static DBitVector* InitBitVector(DBitVector* bits, int ct)
	{
		*(int*)bits = 0;
		*(int*)((byte*)bits + 4) = 0;
		// The fields are zeroed before AllocateBitVector, so it starts from an empty vector of ct
		// bits.
		AllocateBitVector(bits, ct);
		return bits;
	}
	internal unsafe static void SetFileConvertOption(DFileConvertJob* job, int v)
	{
		*(int*)((byte*)job + 744) = v;
	}
	internal unsafe static void* UrlEncodeItem(dtsSearchResults* results, int iItem, int maxLen, int flags)
	{
		return dtsSR_UrlEncodeItem2((void*)*(int*)((byte*)results + 4), iItem, maxLen, flags);
	}
	internal unsafe static int GetCurrentItem(DSearchResults* results)
	{
		return *(int*)((byte*)results + 488);
	}
	internal unsafe static sbyte* GetStringValue(DStringProperty* property)
	{
		return (sbyte*)(*(int*)((byte*)property + 12));
	}
	internal unsafe static int GetArrayCount(IntArray* array)
	{
		return *(int*)((byte*)array + 4);
	}
	internal unsafe static void DestroyIntArray(IntArray* array)
	{
		// Frees the buffer at 8, then zeroes offsets 0 and 4; InitIntArray also zeroes offset 16
		// and byte 20.
		uint data = (uint)(*(int*)((byte*)array + 8));
		if (data != 0u)
		{
			DeleteArray((void*)data);
			*(int*)((byte*)array + 8) = 0;
		}
		*(int*)array = 0;
		*(int*)((byte*)array + 4) = 0;
	}
	internal unsafe static IntArray* InitIntArray(IntArray* array, int aSize)
	{
		*(int*)array = 0;
		*(int*)((byte*)array + 4) = 0;
		*(int*)((byte*)array + 8) = 0;
		*(int*)((byte*)array + 16) = 0;
		*((sbyte*)array + 20) = 0;
		int size;
		// Sizes below 1 are raised to 1 before reserving, so aSize 0 reserves one slot.
		if (aSize >= 1)
		{
			size = aSize;
		}
		else
		{
			size = 1;
		}
		aSize = size;
		ReserveIntArray(array, aSize);
		return array;
	}
	/// <summary>
	/// Only the address of the caller's pointer is kept, at offset 20.
	/// </summary>
	internal unsafe static void BindStringValue(DStringProperty* property, sbyte** apValue)
	{
		*(int*)((byte*)property + 20) = (int)apValue;
	}
	/// <summary>
	/// Empty hook; each On handler in this file has an empty body.
	/// </summary>
	internal unsafe static void OnOutputStart(DOutputBase* output)
	{
	}
	internal unsafe static void OnOutputEnd(DOutputBase* output)
	{
	}
	internal unsafe static void OnOutputTag(DOutputBase* output, int kind, sbyte* text1, sbyte* text2, sbyte* text3)
	{
	}
	internal unsafe static void OnOutputText(DOutputBase* output, sbyte* text, int length)
	{
	}
	internal unsafe static void OnOutputValue(DOutputBase* output, int value)
	{
	}
	internal unsafe static void OnIndexProgress(DIndexJob* job, dtsIndexProgressInfo* info)
	{
	}
	internal unsafe static DDataSourceBase* SetDataSource(DataSourcePtr* holder, DDataSourceBase* p)
	{
		FreeDataSource(holder);
		*(int*)holder = (int)p;
		int owns;
		if (p == null)
		{
			owns = 0;
		}
		else
		{
			owns = 1;
		}
		*((sbyte*)holder + 4) = (sbyte)owns;
		return p;
	}
	internal unsafe static DDataSourceBase* AttachDataSource(DataSourcePtr* holder, DDataSourceBase* p)
	{
		// Frees any owned source, then stores p with ownership byte 0, so a later reset of this
		// holder leaves p alive; SetDataSource takes ownership instead.
		FreeDataSource(holder);
		*((sbyte*)holder + 4) = 0;
		*(int*)holder = (int)p;
		return p;
	}
	internal unsafe static DDataSourceBase* GetDataSource(DataSourcePtr* holder)
	{
		return (DDataSourceBase*)(*(int*)holder);
	}
	internal unsafe static void SetIndexDataSource(DIndexJob* job, DDataSourceBase* ds, int fShouldDelete)
	{
		DataSourcePtr* holder;
		// fShouldDelete chooses owning storage (as in SetDataSource) or non-owning storage (as in
		// AttachDataSource) in the holder at 3288. The engine data source at 3232 is then taken
		// from the stored source, or set to 0 when ds is null.
		if (fShouldDelete != 0)
		{
			holder = (DataSourcePtr*)((byte*)job + 3288);
			FreeDataSource(holder);
			*(int*)holder = (int)ds;
			int owns;
			if (ds == null)
			{
				owns = 0;
			}
			else
			{
				owns = 1;
			}
			*((sbyte*)holder + 4) = (sbyte)owns;
		}
		else
		{
			holder = (DataSourcePtr*)((byte*)job + 3288);
			FreeDataSource(holder);
			*((sbyte*)holder + 4) = 0;
			*(int*)holder = (int)ds;
		}
		if (ds != null)
		{
			DDataSourceBase* source = (DDataSourceBase*)(*(int*)holder);
			*(int*)((byte*)job + 3232) = GetEngineDataSource(source);
			return;
		}
		*(int*)((byte*)job + 3232) = 0;
	}
	internal unsafe static void OnVerifyStatus(DIndexVerifyJob* job, dtsVerifyStatusInfo* info)
	{
	}
	internal unsafe static void OnMergeStatus(DIndexMergeJob* job, dtsMergeStatusInfo* info)
	{
	}
	internal unsafe static void RefreshResults(DSearchResults* results)
	{
		ReloadResultsState(results);
	}
	internal unsafe static int AddFilterIndex(dtsSearchFilter* filter, sbyte* indexPath)
	{
		// The engine filter handle is allocated on first use, so a filter with no handle can still
		// take indexes.
		if (*(int*)filter == 0)
		{
			*(int*)filter = (int)dtsSF_Alloc();
		}
		return dtsSF_AddIndex((void*)*(int*)filter, indexPath);
	}
	internal unsafe static void* GetFilterHandle(dtsSearchFilter* filter)
	{
		return (void*)(*(int*)filter);
	}
	/// <summary>
	/// A new handle is allocated every time, overwriting whatever offset 0 held.
	/// </summary>
	internal unsafe static dtsSearchFilter* InitSearchFilter(dtsSearchFilter* filter)
	{
		*(int*)filter = (int)dtsSF_Alloc();
		return filter;
	}
	internal unsafe static void* GetResultsHandle(dtsSearchResults* results)
	{
		return (void*)(*(int*)((byte*)results + 4));
	}
	internal unsafe static void OnSearchProgress(DSearchJob* job, dtsSearchProgressInfo* info)
	{
	}
	internal unsafe static void OnSearchingFile(DSearchJob* job, sbyte* name, int value1, int value2)
	{
	}
	internal unsafe static void OnSearchingIndex(DSearchJob* job, sbyte* text)
	{
	}
	internal unsafe static void OnFound(DSearchJob* job, int value1, int value2, sbyte* name, int value3, dtsSearchResultsItem* item)
	{
	}
	internal unsafe static void OnJobIdle(DJobBase* job)
	{
	}
	internal unsafe static int FindField(DFieldSet* fields, sbyte* fieldName)
	{
		// Pairs are stored as name then value, so only even indexes are compared,
		// case-insensitively through _stricmp. The result is the name's index, or -1 when the name
		// is absent or the set is empty; FindName uses the same scan.
		int index = 0;
		if (0 < StringSetCount((DStringSet*)fields))
		{
			do
			{
				if (_stricmp(fieldName, StringSetAt((DStringSet*)fields, index)) == 0)
				{
					return index;
				}
				index += 2;
			}
			while (index < StringSetCount((DStringSet*)fields));
		}
		return -1;
	}
	internal unsafe static void AddField(DFieldSet* fields, sbyte* name, int value)
	{
		// The name is added before the value, so each field takes two adjacent slots, matching the
		// step of 2 in FindField.
		StringSetAdd((DStringSet*)fields, name, -1);
		StringSetAdd((DStringSet*)fields, value);
	}
	internal unsafe static DFieldSet* InitFieldSet(DFieldSet* fields)
	{
		StringSetConstruct((DStringSet*)fields);
		return fields;
	}
	internal unsafe static void GetStringAt(DStringSetProperty* set, int i, DString* dest)
	{
		StringAssign(dest, StringSetAt((DStringSet*)set, i));
	}
	internal unsafe static int FindName(DStringSetProperty* set, sbyte* fn)
	{
		int index = 0;
		if (0 < StringSetCount((DStringSet*)set))
		{
			do
			{
				if (_stricmp(fn, StringSetAt((DStringSet*)set, index)) == 0)
				{
					return index;
				}
				index += 2;
			}
			while (index < StringSetCount((DStringSet*)set));
		}
		return -1;
	}
	internal unsafe static void ClearIntArray(IntArray* array)
	{
		EmptyIntArray(array);
	}
	internal unsafe static void FreeArrayData(IntArray* array)
	{
		uint data = (uint)(*(int*)((byte*)array + 8));
		if (data != 0u)
		{
			DeleteArray((void*)data);
			*(int*)((byte*)array + 8) = 0;
		}
	}
	/// <summary>
	/// Frees the old buffer and adopts tempNewArray, writing aSize to offset 0 while leaving the
	/// count at offset 4 unchanged.
	/// </summary>
	internal unsafe static void ReplaceArrayData(IntArray* array, int aSize, int* tempNewArray)
	{
		uint data = (uint)(*(int*)((byte*)array + 8));
		if (data != 0u)
		{
			DeleteArray((void*)data);
			*(int*)((byte*)array + 8) = 0;
		}
		*(int*)((byte*)array + 8) = (int)tempNewArray;
		*(int*)array = aSize;
	}
	internal unsafe static void CopyFromHandle(DIntArray* array, void* hArray, int fReleaseHandle)
	{
		EmptyIntArray((IntArray*)array);
		// A length of 0 or less leaves the array empty. Otherwise space is reserved, the items are
		// copied straight into the buffer at 8 and the count is set. The handle is released
		// afterward when fReleaseHandle is nonzero, even when it was empty.
		int length = dtssIntArrayGetLength(hArray);
		if (length > 0)
		{
			ReserveIntArray((IntArray*)array, length);
			dtssIntArrayGetItems(hArray, (int*)*(int*)((byte*)array + 8), length);
			*(int*)((byte*)array + 4) = length;
		}
		if (fReleaseHandle != 0)
		{
			dtssIntArrayDelete(hArray);
		}
	}
	internal unsafe static void* GetSelectionsHandle(dtsSearchResults* results)
	{
		return dtsSR_GetSelections((void*)*(int*)((byte*)results + 4));
	}
	internal unsafe static sbyte* GetStringAt(DStringSetProperty* set, int i)
	{
		return StringSetAt((DStringSet*)set, i);
	}
	internal unsafe static int GetDocInfoStrings(dtsSearchResults* results, int iItem, sbyte* buf, int bufSize)
	{
		return dtsSR_GetDocInfoStrings((void*)*(int*)((byte*)results + 4), iItem, buf, bufSize);
	}
	internal unsafe static int GetDocInfo(dtsSearchResults* results, int iItem, dtsSearchResultsItem* item)
	{
		return dtsSR_GetDocInfo((void*)*(int*)((byte*)results + 4), iItem, item);
	}
	internal unsafe static int GetDocCount(dtsSearchResults* results)
	{
		// Counts are fetched lazily, so after at most one engine call GetDocCount reads the stored
		// value at 12.
		UpdateCounts(results, 0);
		return *(int*)((byte*)results + 12);
	}
	internal unsafe static void* MakePdfWebHighlightFile(dtsSearchResults* results, int iItem, sbyte* tempFilename)
	{
		return dtsSR_MakePdfWebHighlightFile((void*)*(int*)((byte*)results + 4), iItem, tempFilename);
	}
	internal unsafe static DStringProperty* AssignStringProperty(DStringProperty* property, DStringProperty* other)
	{
		StringAssign((DString*)property, (DString*)other);
		StringPropertyRefresh(property);
		return property;
	}
	internal unsafe static void UpdateCounts(dtsSearchResults* results, int fForceUpdate)
	{
		// The counts at 12, 16 and 20 and the search flags at 36 and 40 are fetched when forced or
		// when the flag at 24 is 0. The flag is then set, so later unforced calls reuse the stored
		// values.
		if (fForceUpdate != 0 || *(int*)((byte*)results + 24) == 0)
		{
			dtsSR_GetCounts((void*)*(int*)((byte*)results + 4), (int*)((byte*)results + 12), (int*)((byte*)results + 16), (int*)((byte*)results + 20));
			dtsSR_GetSearchFlags((void*)*(int*)((byte*)results + 4), (int*)((byte*)results + 36), (int*)((byte*)results + 40));
		}
		*(int*)((byte*)results + 24) = 1;
	}
	internal unsafe static int GetStringLength(DString* str)
	{
		return *(int*)((byte*)str + 8);
	}
	internal unsafe static void GetSearchRequest(dtsSearchResults* results, sbyte* dest, int maxLen)
	{
		dtsSR_GetSearchRequest((void*)*(int*)((byte*)results + 4), dest, maxLen);
	}
	internal unsafe static void FreeResults(dtsSearchResults* results)
	{
		// The handle at 4 is freed only when the flag at 8 is set. Both fields are zeroed either
		// way before InitSearchResults reinitializes the object.
		if (*(int*)((byte*)results + 8) != 0)
		{
			dtsSR_Free((void*)*(int*)((byte*)results + 4));
		}
		*(int*)((byte*)results + 4) = 0;
		*(int*)((byte*)results + 8) = 0;
		InitSearchResults(results);
	}
	internal unsafe static void SortResults(dtsSearchResults* results, int flags, sbyte* userField)
	{
		dtsSR_Sort((void*)*(int*)((byte*)results + 4), flags, userField);
	}
}
