internal partial class Module1
{
    // Returns the first occurrence of ch in str, or the terminating null when ch is absent
    internal static unsafe sbyte* StrChrOrEnd(sbyte* str, sbyte ch)
    {
        // A null input returns null at once, before strchr is asked to read anything.
        if (str == null)
        {
            return null;
        }
        sbyte* found = strchr(str, ch);
        // On a miss the pointer is moved to the terminating zero, so searching "abc" for 'x'
        // returns str + 3 and a miss still yields a position inside the string.
        if (found == null)
        {
            found = str;
            while (*found != 0)
            {
                found++;
            }
        }
        return found;
    }

    internal static unsafe void strCopy(sbyte* s, sbyte* t, uint len)
    {
        // len counts destination bytes including the terminator, so at most len - 1 characters are
        // copied; copying "hello" with len 4 leaves "hel" followed by a zero. A null source still
        // leaves an empty string in s when len is above zero.
        if (t != null)
        {
            if (s != null)
            {
                // The loop stops at the source terminator or when one byte of room is left, and
                // the zero written afterwards ends the copy in either case.
                while (*t != 0 && len > 1u)
                {
                    *s = *t;
                    s++;
                    t++;
                    len--;
                }
                *s = 0;
            }
        }
        else if (s != null && len > 0u)
        {
            *s = 0;
        }
    }

    internal static unsafe void strCopy(char* s, char* t, uint len)
    {
        // Same rules as the byte version, for two-byte characters: len counts characters, not
        // bytes, and the terminator is a zero character.
        if (t != null)
        {
            if (s != null)
            {
                while (*t != 0 && len > 1u)
                {
                    *s = *t;
                    s++;
                    t++;
                    len--;
                }
                *s = '\0';
            }
        }
        else if (s != null && len > 0u)
        {
            *s = '\0';
        }
    }

    internal static int ScaleValue(int num, int denom, int scale)
    {
        // Any zero argument gives 0, which also keeps denom from being used as a zero divisor.
        if (denom != 0 && scale != 0 && num != 0)
        {
            // The product is formed in 64 bits so num * scale cannot wrap before the division; num
            // 3, scale 1000 and denom 4 give 750, truncated toward zero before narrowing to int.
            return (int)(num * (long)scale / denom);
        }
        return 0;
    }

    internal static int ScaleValue64(long num, long denom, int scale)
    {
        if (denom != 0L && scale != 0 && num != 0L)
        {
            // scale is widened to long by num, so product and quotient are 64-bit; num 5000000000,
            // denom 10000000000 and scale 100 give 50, then narrowed to int.
            return (int)(scale * num / denom);
        }
        return 0;
    }

    internal static unsafe bool TryGrowBuffer(WideBuffer* buffer, int newSize)
    {
        // GrowBuffer's 0 becomes true and its -1 becomes false.
        return GrowBuffer(buffer, newSize) == 0;
    }

    internal static unsafe sbyte** GetStringSlot(StringArray* array, int i)
    {
        // The array keeps its capacity at offset 0, the used count at offset 4 and the item
        // pointer at offset 8, the same layout the other array helpers here use.
        int count = *(int*)((byte*)array + 4);
        sbyte** items = *(sbyte***)((byte*)array + 8);
        // An index outside 0 to count - 1 returns the first slot instead of failing, so index 5 in
        // a three-item array refers to item 0.
        if (i >= 0 && i < count)
        {
            return items + i;
        }
        return items;
    }

    internal static unsafe sbyte** GetStringItems(StringArray* array)
    {
        // Raw item pointer; only the first GetStringCount entries are in use.
        return *(sbyte***)((byte*)array + 8);
    }

    internal static unsafe int GetStringCount(StringArray* array)
    {
        return *(int*)((byte*)array + 4);
    }

    internal static unsafe char** GetWideStringSlot(WideStringArray* array, int i)
    {
        // Same layout and out-of-range fallback as GetStringSlot, for two-byte character strings.
        int count = *(int*)((byte*)array + 4);
        char** items = *(char***)((byte*)array + 8);
        if (i >= 0 && i < count)
        {
            return items + i;
        }
        return items;
    }

    internal static unsafe int GetWideStringCount(WideStringArray* array)
    {
        return *(int*)((byte*)array + 4);
    }

    // Grows the wide character buffer to hold at least newSize characters; returns 0 on success, -1 when out of memory
    internal static unsafe int GrowBuffer(WideBuffer* buffer, int newSize)
    {
        int* size = (int*)buffer;
        // A request no larger than the current size succeeds without touching the data.
        if (*size >= newSize)
        {
            return 0;
        }
        uint byteCount;
        // newSize is a character count and each char takes two bytes, so 10 characters need 20
        // bytes; a negative newSize, cast to uint, lands in the else branch.
        if ((uint)newSize <= 2147483647u)
        {
            byteCount = (uint)(newSize << 1);
        }
        else
        {
            byteCount = uint.MaxValue;
        }
        // Allocation comes before anything is released, so on failure the buffer keeps its old
        // data and size.
        char* data = (char*)NewArray(byteCount);
        if (data == null)
        {
            return -1;
        }
        // The data pointer is read through a 32-bit field at offset 4, the same field AttachBuffer
        // writes.
        char* old = (char*)*(int*)((byte*)buffer + 4);
        // Only the old size is copied, since the new tail holds no data yet; an old size of 4
        // characters copies 8 bytes.
        if (old != null && *size > 0)
        {
            memmove(data, old, (uint)(*size << 1));
        }
        // The old contents are copied out before FreeWideBuffer runs, and the new pointer is
        // stored after it, so FreeWideBuffer sees the old pointer, size and flag; the flag byte at
        // offset 8 is then set to 1, the byte AttachBuffer fills from shouldDelete.
        FreeWideBuffer(buffer);
        *(char**)((byte*)buffer + 4) = data;
        *size = newSize;
        *((byte*)buffer + 8) = 1;
        return 0;
    }

    internal static unsafe StringArray* InitStringArray(StringArray* array, int aSize)
    {
        *(int*)array = 0;
        *(int*)((byte*)array + 4) = 0;
        *(int*)((byte*)array + 8) = 0;
        *(int*)((byte*)array + 16) = 0;
        *((byte*)array + 20) = 0;
        // All fields are zeroed first so ReserveStringArray starts from no capacity, no count and
        // a null item pointer; any aSize below one, such as 0 or -3, reserves one slot.
        if (aSize < 1)
        {
            aSize = 1;
        }
        ReserveStringArray(array, aSize);
        return array;
    }

    internal static unsafe void ClearStringArray(StringArray* array)
    {
        // Items are released and capacity and count both drop to zero, so the next StringSlotAt
        // must reserve again.
        FreeStringItems(array);
        *(int*)array = 0;
        *(int*)((byte*)array + 4) = 0;
    }

    internal static unsafe sbyte** StringSlotAt(StringArray* array, int i)
    {
        // Offset 0 holds the capacity; an index at or beyond it reserves i + 1 slots.
        if (i >= *(int*)array)
        {
            ReserveStringArray(array, i + 1);
        }
        int* count = (int*)((byte*)array + 4);
        // The count only grows: with capacity 4 and count 2, index 6 reserves 7 slots and sets the
        // count to 7, while index 1 leaves both unchanged.
        if (i >= *count)
        {
            *count = i + 1;
        }
        // The item pointer is read after any reserve, since reserving may have replaced it.
        return *(sbyte***)((byte*)array + 8) + i;
    }

    internal static unsafe WideStringArray* InitWideStringArray(WideStringArray* array, int aSize)
    {
        *(int*)array = 0;
        *(int*)((byte*)array + 4) = 0;
        *(int*)((byte*)array + 8) = 0;
        *(int*)((byte*)array + 16) = 0;
        *((byte*)array + 20) = 0;
        // As for byte strings, a size below one is raised to one.
        if (aSize < 1)
        {
            aSize = 1;
        }
        ReserveWideStringArray(array, aSize);
        return array;
    }

    internal static unsafe void ClearWideStringArray(WideStringArray* array)
    {
        FreeWideStringItems(array);
        *(int*)array = 0;
        *(int*)((byte*)array + 4) = 0;
    }

    internal static unsafe char** WideStringSlotAt(WideStringArray* array, int i)
    {
        // Same growth rules as StringSlotAt, for two-byte character string slots.
        if (i >= *(int*)array)
        {
            ReserveWideStringArray(array, i + 1);
        }
        int* count = (int*)((byte*)array + 4);
        if (i >= *count)
        {
            *count = i + 1;
        }
        return *(char***)((byte*)array + 8) + i;
    }

    internal static unsafe void FreeStringItems(StringArray* array)
    {
        sbyte*** items = (sbyte***)((byte*)array + 8);
        // Clearing the pointer after DeleteArray lets this run again, or be followed by
        // ReplaceStringItems, without releasing the same block twice.
        if (*items != null)
        {
            DeleteArray(*items);
            *items = null;
        }
    }

    internal static unsafe void FreeWideStringItems(WideStringArray* array)
    {
        char*** items = (char***)((byte*)array + 8);
        // Same clearing rule as FreeStringItems.
        if (*items != null)
        {
            DeleteArray(*items);
            *items = null;
        }
    }

    internal static unsafe void ReplaceStringItems(StringArray* array, int aSize, sbyte** tempNewArray)
    {
        // tempNewArray becomes the item pointer after the old items are released and aSize becomes
        // the capacity; the count at offset 4 is left as it was.
        FreeStringItems(array);
        *(sbyte***)((byte*)array + 8) = tempNewArray;
        *(int*)array = aSize;
    }

    internal static unsafe void ReplaceWideStringItems(WideStringArray* array, int aSize, char** tempNewArray)
    {
        FreeWideStringItems(array);
        *(char***)((byte*)array + 8) = tempNewArray;
        *(int*)array = aSize;
    }

    internal static unsafe DAllocHandler* InitAllocHandler(DAllocHandler* handler)
    {
        *(byte*)handler = 0;
        return handler;
    }

    internal static unsafe void AttachBuffer(WideBuffer* buffer, char* pData, int aCount, bool shouldDelete)
    {
        // The previous data goes to FreeWideBuffer first; shouldDelete lands in the same flag byte
        // that GrowBuffer sets to 1 for storage it allocates itself.
        FreeWideBuffer(buffer);
        *(char**)((byte*)buffer + 4) = pData;
        *(int*)buffer = aCount;
        *(bool*)((byte*)buffer + 8) = shouldDelete;
    }

    internal static int NoPosition()
    {
        // -1 serves as the no-position value.
        return -1;
    }

    internal static unsafe bool ValuesEqual(int* left, int* right)
    {
        // Compares the pointed-to values, not the pointers.
        return *left == *right;
    }

    internal static unsafe void DestroyEmpty(std.ey* value)
    {
    }

    internal static unsafe std.ea* InitStringValue(std.ea* value)
    {
        *(int*)((byte*)value + 16) = 0;
        *(int*)((byte*)value + 20) = 0;
        return value;
    }

    internal static unsafe std.eb* InitStringValue(std.eb* value, std.allocator* allocator)
    {
        *(int*)((byte*)value + 16) = 0;
        *(int*)((byte*)value + 20) = 0;
        return value;
    }

    // True when ptr points into the characters held by str
    internal static unsafe bool IsInside(std.basic_string* str, sbyte* ptr)
    {
        if (ptr == null)
        {
            return false;
        }
        // The capacity at offset 20 decides where the characters live: at 16 or more the first
        // field points to separate storage, below 16 the characters sit inside the object itself.
        uint reserved = *(uint*)((byte*)str + 20);
        sbyte* data = 16u <= reserved ? *(sbyte**)str : (sbyte*)str;
        int size = *(int*)((byte*)str + 16);
        // The end bound is exclusive, so with size 5, data + 4 is inside while data + 5, the
        // terminator slot, is not.
        return ptr >= data && ptr < data + size;
    }

    internal static unsafe uint StringSize(std.basic_string* str)
    {
        // The length stored at offset 16 as a signed int is reinterpreted as unsigned.
        return (uint)(*(int*)((byte*)str + 16));
    }

    internal static unsafe sbyte* CopyChars(sbyte* first1, sbyte* first2, uint count)
    {
        // A zero count returns the destination without calling memmove.
        if (count == 0u)
        {
            return first1;
        }
        return (sbyte*)memmove(first1, first2, count);
    }

    internal static unsafe uint MaxAllocSize(std.allocator* allocator)
    {
        // Reports the whole uint range as the largest allocation.
        return uint.MaxValue;
    }

    internal static unsafe uint AllocatorTraitsMaxSize(std.allocator* allocator)
    {
        return uint.MaxValue;
    }

    internal static unsafe uint MaxAllocSize(std.eg* allocator)
    {
        return uint.MaxValue;
    }

    internal static unsafe uint StringMaxSize(std.basic_string* str)
    {
        // uint.MaxValue less one.
        return 4294967294u;
    }

    internal static unsafe sbyte* AllocateChars(uint count, sbyte* hint)
    {
        void* memory = null;
        // A zero count returns null without allocating; a failed allocation calls ThrowBadAlloc before
        // returning null.
        if (count != 0u)
        {
            memory = @new(count);
            if (memory == null)
            {
                ThrowBadAlloc();
                return null;
            }
        }
        return (sbyte*)memory;
    }

    internal static unsafe sbyte* Allocate(std.allocator* allocator, uint count)
    {
        void* memory = null;
        // Same zero-count and failure rules as AllocateChars.
        if (count != 0u)
        {
            memory = @new(count);
            if (memory == null)
            {
                ThrowBadAlloc();
                return null;
            }
        }
        return (sbyte*)memory;
    }

    internal static unsafe sbyte* Allocate(std.eg* allocator, uint count)
    {
        void* memory = null;
        if (count != 0u)
        {
            memory = @new(count);
            if (memory == null)
            {
                ThrowBadAlloc();
                return null;
            }
        }
        return (sbyte*)memory;
    }

    internal static unsafe void* @new(uint size, void* where)
    {
        // Placement form: no memory is obtained and the given address is handed back.
        return where;
    }

    /// <summary>
    /// Matching placement release, which has nothing to undo.
    /// </summary>
    internal static unsafe void delete(void* memory, void* where)
    {
    }

    internal static unsafe void Construct(std.allocator* allocator, sbyte** ptr, sbyte** value)
    {
        // The value is stored only when the target slot exists; a null ptr is ignored.
        if (ptr != null)
        {
            *ptr = *value;
        }
    }

    internal static unsafe void TraitsConstruct(std.allocator* allocator, sbyte** ptr, sbyte** value)
    {
        if (ptr != null)
        {
            *ptr = *value;
        }
    }

    internal static unsafe sbyte** Forward(sbyte** arg)
    {
        return arg;
    }

    internal static unsafe void Construct(std.eg* allocator, sbyte** ptr, sbyte** value)
    {
        if (ptr != null)
        {
            *ptr = *value;
        }
    }

    internal static unsafe uint CharLength(sbyte* first)
    {
        // Counts bytes up to the first zero, so "abc" gives 3.
        sbyte* end = first;
        while (*end != 0)
        {
            end++;
        }
        return (uint)(end - first);
    }

    internal static unsafe std.basic_string* AssignString(std.basic_string* str, sbyte* ptr)
    {
        // The length is measured once here and passed on, so the three-argument AssignString
        // receives an explicit count.
        return AssignString(str, ptr, CharLength(ptr));
    }

    internal static unsafe std.basic_string* ConstructString(std.basic_string* str, sbyte* ptr)
    {
        *(int*)((byte*)str + 16) = 0;
        *(int*)((byte*)str + 20) = 0;
        // Size and capacity are zeroed first so ResetString and the assignment start from an empty
        // string held inside the object.
        ResetString(str, false, 0u);
        AssignString(str, ptr, CharLength(ptr));
        return str;
    }

    internal static unsafe void Destroy(std.allocator* allocator, sbyte** ptr)
    {
    }

    internal static unsafe void TraitsDestroy(std.allocator* allocator, sbyte** ptr)
    {
    }

    internal static unsafe void Destroy(std.eg* allocator, sbyte** ptr)
    {
    }

    internal static unsafe void Deallocate(std.allocator* allocator, sbyte* ptr, uint count)
    {
        // Only the pointer goes to delete; count plays no part in the release.
        delete(ptr);
    }

    internal static unsafe void Deallocate(std.eg* allocator, sbyte* ptr, uint count)
    {
        delete(ptr);
    }

    internal static unsafe std.allocator* SelectAllocator(std.allocator* allocator)
    {
        return allocator;
    }

    internal static unsafe std.eg* SelectAllocator(std.eg* allocator)
    {
        return allocator;
    }

    internal static unsafe std.eg* GetAllocator(std.eb* value, std.eg* result)
    {
        // The caller's result argument is returned as given.
        return result;
    }

    internal static unsafe void AssignChar(sbyte* left, sbyte* right)
    {
        *left = *right;
    }

    internal static unsafe sbyte* Forward(sbyte* value)
    {
        return value;
    }

    internal static unsafe void DestroyString(std.basic_string* str)
    {
        ResetString(str, true, 0u);
    }

    internal static unsafe std.error_category* ErrorCodeCategory(std.error_code* code)
    {
        // An error code holds its value at offset 0 and its category pointer at offset 4.
        return *(std.error_category**)((byte*)code + 4);
    }

    internal static unsafe int ErrorCodeValue(std.error_code* code)
    {
        return *(int*)code;
    }

    internal static unsafe bool CategoryEquivalent(std.error_category* category, std.error_code* code, int errval)
    {
        // A match needs the very same category object, compared by address, and the value errval.
        return category == *(std.error_category**)((byte*)code + 4) && *(int*)code == errval;
    }

    internal static unsafe bool CategoriesEqual(std.error_category* left, std.error_category* right)
    {
        return left == right;
    }

    internal static unsafe std.error_category* ErrorConditionCategory(std.error_condition* condition)
    {
        return *(std.error_category**)((byte*)condition + 4);
    }

    internal static unsafe int ErrorConditionValue(std.error_condition* condition)
    {
        return *(int*)condition;
    }

    internal static unsafe bool ErrorConditionsEqual(std.error_condition* left, std.error_condition* right)
    {
        // Two conditions are equal when both category address and value match.
        return *(std.error_category**)((byte*)left + 4) == *(std.error_category**)((byte*)right + 4)
            && *(int*)left == *(int*)right;
    }

    internal static unsafe std.error_condition* InitErrorCondition(std.error_condition* condition, int value, std.error_category* category)
    {
        *(int*)condition = value;
        *(std.error_category**)((byte*)condition + 4) = category;
        return condition;
    }

    /// <summary>
    /// Fills result with errval and the given category, in the layout InitErrorCondition uses.
    /// </summary>
    internal static unsafe std.error_condition* DefaultErrorCondition(std.error_category* category, std.error_condition* result, int errval)
    {
        *(int*)result = errval;
        *(std.error_category**)((byte*)result + 4) = category;
        return result;
    }

    internal static unsafe void DestroyFailure(std.ios_base.failure* failure)
    {
        // Each destroy helper here casts to the base exception type and shares DestroyException.
        DestroyException((std.exception*)failure);
    }

    internal static unsafe void DestroySystemError(std.system_error* error)
    {
        DestroyException((std.exception*)error);
    }

    internal static unsafe void DestroyRuntimeError(std.runtime_error* error)
    {
        DestroyException((std.exception*)error);
    }

    internal static unsafe sbyte* GetUrlString(DUrl* url)
    {
        // The URL's text pointer sits at offset 12.
        return *(sbyte**)((byte*)url + 12);
    }

    // True for a null or empty string or one made only of white space
    internal static unsafe bool strIsBlank(char* p)
    {
        if (p == null)
        {
            return true;
        }
        while (*p != 0)
        {
            if (!_IsSpace(*p))
            {
                return false;
            }
            p++;
        }
        return true;
    }

    internal static unsafe int sstrlen(sbyte* s)
    {
        // A null pointer counts as length 0 rather than being read.
        if (s == null)
        {
            return 0;
        }
        sbyte* end = s;
        while (*end != 0)
        {
            end++;
        }
        return (int)(end - s);
    }

    internal static int IsPathSeparator(char c)
    {
        // Backslash and forward slash both count, reported as 1 or 0.
        return (c == '\\' || c == '/') ? 1 : 0;
    }

    internal static bool Ascii_IsAlpha(char c)
    {
        // Only the 26 unaccented letters of each case qualify; no locale is consulted.
        return (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z');
    }

    internal static unsafe int FilenameBufCapacity(TCFilenameBuf* buf)
    {
        // The same capacity comes back for every buffer.
        return 4094;
    }

    internal static unsafe sbyte* FilenameBufText(TCFilenameBuf* buf)
    {
        return *(sbyte**)buf;
    }

    internal static unsafe uint GetCurrentDirectory(uint nBufferLength, sbyte* lpBuffer)
    {
        // Forwards to the Win32 ANSI call, which returns the characters written without the
        // terminator, the size needed including it when nBufferLength is too small, or 0 on
        // failure.
        return GetCurrentDirectoryA(nBufferLength, lpBuffer);
    }

    internal static unsafe void FreeFilenameBuf(TCFilenameBuf* buf)
    {
        // The pointer is cleared after freeing so a repeated call passes null to DeleteArray.
        DeleteArray(*(sbyte**)buf);
        *(sbyte**)buf = null;
    }

    // Case-insensitive comparison of ASCII strings
    internal static unsafe int Ascii_stricmp(sbyte* a, sbyte* b)
    {
        sbyte c = *a;
        sbyte d = *b;
        // Runs until a ends, checking b for its end on each round.
        while (c != 0)
        {
            if (d == 0)
            {
                // a is the longer string here, so "ab" against "a" gives 1.
                return 1;
            }
            // Characters are compared after uppercasing, so "abc" against "ABD" gives 'C' - 'D' =
            // -1.
            int diff = AsciiToUpper(c) - AsciiToUpper(d);
            if (diff != 0)
            {
                return diff;
            }
            a++;
            b++;
            c = *a;
            d = *b;
        }
        // If b still has characters it is the longer one and the result is -1.
        return d == 0 ? 0 : -1;
    }

    internal static unsafe int StartsWithDoubleSlash(DFilename* name)
    {
        // The filename's text pointer is at offset 12; the byte-string overload does the test.
        return StartsWithDoubleSlash(*(sbyte**)((byte*)name + 12));
    }

    internal static unsafe int IsUncPath(DFilename* name)
    {
        return IsUncPath(*(sbyte**)((byte*)name + 12));
    }

    internal static unsafe int HasDrivePrefix(DFilename* name)
    {
        return HasDrivePrefix(*(sbyte**)((byte*)name + 12));
    }

    internal static int IsPathSeparator(sbyte c)
    {
        return (c == '\\' || c == '/') ? 1 : 0;
    }

    internal static unsafe DWString* Append(DWString* str, char wc)
    {
        // Returns str so appends can be chained.
        WideStringAppendChar(str, wc);
        return str;
    }

    internal static unsafe DWString* Append(DWString* str, char* ws)
    {
        AppendWide(str, ws);
        return str;
    }

    internal static unsafe char* wcsstr(char* _Str, char* _SubStr)
    {
        return dik(_Str, _SubStr);
    }

    internal static unsafe int BufferSize(WideBuffer* buffer)
    {
        return *(int*)buffer;
    }

    /// <summary>
    /// The pointer at offset 0 goes back to the pointer stored at offset 16, and the int at offset
    /// 8 becomes the int at offset 12 less one, so 256 there yields 255.
    /// </summary>
    internal static unsafe void Rewind(DWString* str)
    {
        *(char**)str = *(char**)((byte*)str + 16);
        *(int*)((byte*)str + 8) = *(int*)((byte*)str + 12) - 1;
    }

    internal static unsafe void AppendWide(DWString* str, char* s)
    {
        // Null and empty strings append nothing; otherwise the length is measured first so
        // WideStringAppend gets the whole run in one call.
        if (s != null && *s != 0)
        {
            char* end = s;
            while (*end != 0)
            {
                end++;
            }
            WideStringAppend(str, s, (int)(end - s));
        }
    }

    internal static unsafe void AppendChars(DString* str, sbyte* s)
    {
        // Appends one byte at a time up to the terminator.
        while (*s != 0)
        {
            StringAppendChar(str, *s);
            s++;
        }
    }

    internal static unsafe void StringTrim(DString* str)
    {
        // Forwards with true as the second argument.
        StringTrim(str, true);
    }

    internal static unsafe void ReplaceChar(DString* str, sbyte from, sbyte to)
    {
        // Data sits at offset 12 and length at offset 4; the scan is bounded by the length, not a
        // zero byte, so every stored byte is examined, and replacing '\\' with '/' in "a\\b" gives
        // "a/b".
        sbyte* p = *(sbyte**)((byte*)str + 12);
        sbyte* end = p + *(int*)((byte*)str + 4);
        for (; p < end; p++)
        {
            if (*p == from)
            {
                *p = to;
            }
        }
    }

    internal static unsafe sbyte* NumImageText(NumImage* image)
    {
        return (sbyte*)image;
    }

    // True when no byte is above 127 or an escape character; a negative len means null-terminated
    internal static unsafe bool strIsLowChars(byte* s, int len)
    {
        // With a negative len the length is found by scanning to the first zero; "abc" with -1
        // checks 3 bytes.
        if (len < 0)
        {
            len = 0;
            while (s[len] != 0)
            {
                len++;
            }
        }
        for (int i = 0; i < len; i++)
        {
            byte c = s[i];
            if (c > 127 || c == 27)
            {
                return false;
            }
        }
        return true;
    }

    internal static unsafe bool strIsLowChars(sbyte* s, int len)
    {
        // Reinterpreting as unsigned bytes makes values above 127 compare as such instead of as
        // negatives.
        return strIsLowChars((byte*)s, len);
    }

    internal static bool Ascii_IsDigit(char c)
    {
        return c >= '0' && c <= '9';
    }

    internal static bool Ascii_IsXDigit(char c)
    {
        // Both cases of the letters a to f count.
        return Ascii_IsDigit(c) || (c >= 'a' && c <= 'f') || (c >= 'A' && c <= 'F');
    }

    internal static uint _Min(uint a, uint b)
    {
        return a <= b ? a : b;
    }

    internal static sbyte AsciiToUpper(sbyte ch)
    {
        // ASCII lower and upper case letters are 32 apart, so 'a' (97) becomes 'A' (65); every
        // other byte is returned as is.
        if (ch >= 'a' && ch <= 'z')
        {
            return (sbyte)(ch - 32);
        }
        return ch;
    }

    internal static unsafe void Ascii_strupr(sbyte* s)
    {
        while (*s != 0)
        {
            *s = AsciiToUpper(*s);
            s++;
        }
    }

    internal static unsafe PadHexNum* InitPadHexNum(PadHexNum* num, int v, uint nChars, bool bCaps)
    {
        // nChars is capped at 63 before formatting.
        if (nChars > 63u)
        {
            nChars = 63u;
        }
        strFormatNumI32(v, (sbyte*)num, nChars, 48, 16);
        // Uppercasing afterwards turns any lowercase ASCII letters in the formatted text into
        // capitals.
        if (bCaps)
        {
            Ascii_strupr((sbyte*)num);
        }
        return num;
    }

    internal static unsafe sbyte* PadHexNumText(PadHexNum* num)
    {
        // The text is the struct's own bytes.
        return (sbyte*)num;
    }

    internal static unsafe DString* AppendByte(DString* str, byte c)
    {
        // The byte is reinterpreted as signed before appending.
        StringAppendChar(str, (sbyte)c);
        return str;
    }

    internal static unsafe sbyte* strstr(sbyte* _Str, sbyte* _SubStr)
    {
        return dil(_Str, _SubStr);
    }

    internal static unsafe sbyte* strchr(sbyte* _Str, int _Ch)
    {
        return dim(_Str, _Ch);
    }

    internal static unsafe int StringLength(DString* str)
    {
        return *(int*)((byte*)str + 4);
    }

    internal static unsafe char* WideStringText(DWString* str)
    {
        return *(char**)str;
    }

    internal static bool _IsSpace(char c)
    {
        // Space plus codes 9 through 13: tab, line feed, vertical tab, form feed and carriage
        // return.
        return c == ' ' || (c >= 9 && c <= 13);
    }

    internal static unsafe void strCopyLen(sbyte* s, sbyte* t, int len)
    {
        // Same rules as strCopy with an int length: at most len - 1 bytes are copied, then a
        // terminator.
        if (t != null)
        {
            if (s != null)
            {
                while (*t != 0 && len > 1)
                {
                    *s = *t;
                    s++;
                    t++;
                    len--;
                }
                *s = 0;
            }
        }
        else if (s != null && len > 0)
        {
            *s = 0;
        }
    }

    internal static unsafe dtsFileSpec* CopyFileSpec(dtsFileSpec* spec, dtsFileSpec* other)
    {
        // A raw byte copy of the whole structure with a fixed size; no field is handled on its
        // own.
        memmove(spec, other, 1568u);
        return spec;
    }

    internal static unsafe bool FileDatesEqual(dtsFileDate* date, dtsFileDate* other)
    {
        sbyte* left = (sbyte*)date;
        sbyte* right = (sbyte*)other;
        // Equal only when the ushort at offset 0 and each byte at offsets 2 through 6 match.
        return left[3] == right[3]
            && left[2] == right[2]
            && *(ushort*)date == *(ushort*)other
            && left[4] == right[4]
            && left[5] == right[5]
            && left[6] == right[6];
    }

    internal static unsafe bool FileDatesDiffer(dtsFileDate* date, dtsFileDate* other)
    {
        return !FileDatesEqual(date, other);
    }

    internal static unsafe bool FileDateIsLater(dtsFileDate* date, dtsFileDate* other)
    {
        // The ushort at offset 0 is compared first and decides alone when it differs.
        ushort year = *(ushort*)date;
        ushort otherYear = *(ushort*)other;
        if (year != otherYear)
        {
            return year > otherYear;
        }
        sbyte* left = (sbyte*)date;
        sbyte* right = (sbyte*)other;
        // Otherwise bytes 2 through 6 are compared in order as signed values and the first
        // difference decides; byte 2 holding 3 against 5 gives false, and identical dates give
        // false.
        for (int offset = 2; offset <= 6; offset++)
        {
            if (left[offset] != right[offset])
            {
                return left[offset] > right[offset];
            }
        }
        return false;
    }

    internal static unsafe dtsIndexJob* CopyIndexJob(dtsIndexJob* job, dtsIndexJob* other)
    {
        // The copy is delegated with a fixed byte size.
        CopySizedIndexJob(job, other, 2752);
        return job;
    }

    internal static unsafe dtsSearchJob* CopySearchJob(dtsSearchJob* job, dtsSearchJob* other)
    {
        // Same delegation as CopyIndexJob, with this job's own fixed size.
        CopySizedSearchJob(job, other, 3254);
        return job;
    }
}
