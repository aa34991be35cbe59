// Module1: string, string-set, map and wide-string helpers that the other parts of Module1 call.
// Addresses live in 4-byte slots, as in the rest of Module1.
internal partial class Module1
{
    /// <summary>
    /// Walks to the terminating NUL and returns a pointer to it, not a length; StringSetAt uses
    /// this, adding one to step over the NUL to the next packed string.
    /// </summary>
    internal static unsafe sbyte* strend(sbyte* s)
    {
        while (*s != 0)
            s++;
        return s;
    }

    /// <summary>
    /// The UTF-16 overload works the same way, stopping at a zero char, and WideStringSetAt walks a
    /// wide set with it.
    /// </summary>
    internal static unsafe char* strend(char* s)
    {
        while (*s != 0)
            s++;
        return s;
    }

    /// <summary>
    /// Makes room for at least n bytes plus the terminator, keeping the text.
    /// </summary>
    internal static unsafe void StringReserve(DString* self, int n)
    {
        // Returns early only when the capacity already fits n and a buffer exists, so a string
        // with no buffer always gets one allocated, even when n is 0.
        if (n <= self->MaxLength && self->ValueSlot != 0)
            return;
        // Capacity at least doubles, with a floor of 15. For example, MaxLength 20 and n 25 give
        // 40, while MaxLength 0 and n 3 give 15; one more byte is allocated for the terminator.
        int size = self->MaxLength * 2 > n ? self->MaxLength * 2 : n;
        if (size < 15)
            size = 15;
        sbyte* buf = (sbyte*)NewArray((uint)(size + 1));
        int len = self->ValueSlot != 0 ? self->Length : 0;
        if (len > 0)
            memmove(buf, self->Value, (uint)len);
        buf[len] = 0;
        // The old buffer is deleted only if this string owns it; a borrowed buffer is left alone.
        // After this step the string always owns its new buffer.
        if (self->ValueSlot != 0 && self->Owns != 0)
            DeleteArray(self->Value);
        self->ValueSlot = (int)buf;
        self->Owns = 1;
        self->MaxLength = size;
        self->Length = len;
    }

    internal static unsafe void StringAppend(DString* self, sbyte* source, int bytes)
    {
        // Even with nothing to add, the reserve still runs, so afterwards Value points at a real
        // NUL-terminated buffer rather than being 0.
        if (source == null || bytes <= 0)
        {
            StringReserve(self, self->Length);
            return;
        }
        StringReserve(self, self->Length + bytes);
        memmove(self->Value + self->Length, source, (uint)bytes);
        self->Length += bytes;
        self->Value[self->Length] = 0;
    }

    internal static unsafe DString* StringAppend(DString* self, int v)
    {
        NumImage n;
        // The number is formatted by FormatInt64 into a stack NumImage and appended as text, so 42
        // adds the two bytes "42".
        return Append(self, NumImageText(FormatInt64(&n, v)));
    }

    internal static unsafe void StringAppendChar(DString* self, sbyte c)
    {
        StringAppend(self, &c, 1);
    }

    internal static unsafe DString* StringAssign(DString* self, sbyte* s)
    {
        // Assigning a string its own buffer must do nothing; truncating first would write a NUL
        // over the very text about to be copied.
        if (s != null && self->ValueSlot == (int)s)
            return self;
        StringTruncate(self, 0);
        return Append(self, s);
    }

    internal static unsafe void StringCopy(DString* self, DString* other)
    {
        StringTruncate(self, 0);
        // A source with no buffer leaves self empty but still allocated, because of the truncate.
        if (other->ValueSlot != 0)
            StringAppend(self, other->Value, other->Length);
    }

    internal static unsafe void StringTruncate(DString* self, int n)
    {
        // A string with no buffer is left untouched. Truncation never grows the string, so n past
        // Length does nothing.
        if (self->ValueSlot == 0)
            return;
        if (n < 0)
            n = 0;
        if (n < self->Length)
        {
            self->Length = n;
            self->Value[n] = 0;
        }
    }

    internal static unsafe void StringDestroy(DString* self)
    {
        if (self->ValueSlot != 0 && self->Owns != 0)
            DeleteArray(self->Value);
        self->ValueSlot = 0;
        self->Owns = 0;
        self->Length = 0;
        self->MaxLength = 0;
    }

    internal static unsafe void StringInsert(DString* self, sbyte* s, int pos)
    {
        int n = sstrlen(s);
        if (pos < 0 || pos > self->Length || n == 0)
            return;
        StringReserve(self, self->Length + n);
        // The move covers the tail plus its terminator. Inserting "XY" at 1 in "abc" moves "bc\0"
        // up two bytes, then copies "XY" in, which gives "aXYbc".
        memmove(self->Value + pos + n, self->Value + pos, (uint)(self->Length - pos + 1));
        memmove(self->Value + pos, s, (uint)n);
        self->Length += n;
    }

    internal static unsafe void StringRemove(DString* self, int pos, int n)
    {
        // Out-of-range positions and empty inserts or removals are ignored instead of clamped.
        // Only n is clamped, so removing 10 at 2 from "abcdef" removes 4 and leaves "ab".
        if (pos < 0 || pos >= self->Length || n <= 0)
            return;
        if (pos + n > self->Length)
            n = self->Length - pos;
        // The + 1 carries the terminator along, so the string stays NUL-terminated without another
        // write.
        memmove(self->Value + pos, self->Value + pos + n, (uint)(self->Length - pos - n + 1));
        self->Length -= n;
    }

    internal static unsafe void StringTrimEnd(DString* self)
    {
        // Length can drop even when there is no buffer, since a zero Length stops the loop; the
        // terminator is written only when a buffer exists.
        while (self->Length > 0 && _IsSpace(self->Value[self->Length - 1]))
            self->Length--;
        if (self->ValueSlot != 0)
            self->Value[self->Length] = 0;
    }

    /// <summary>
    /// Trims blanks at the end, and also at the start when fLeading is set.
    /// </summary>
    internal static unsafe void StringTrim(DString* self, bool fLeading)
    {
        // Trimming the end first means the leading scan stops at Length and never counts trailing
        // blanks twice. On an all-blank string it removes nothing, because Length is already 0.
        StringTrimEnd(self);
        if (fLeading && self->ValueSlot != 0)
        {
            int n = 0;
            while (n < self->Length && _IsSpace(self->Value[n]))
                n++;
            StringRemove(self, 0, n);
        }
    }

    /// <summary>
    /// Appends v with at least digits digits, padded with zeros.
    /// </summary>
    internal static unsafe void StringAppendZeroPadded(DString* self, int v, int digits)
    {
        NumImage n;
        sbyte* buf = NumImageText(FormatInt64(&n, v));
        // Zeros are added until the formatted text reaches the requested width, so 7 with 3 digits
        // gives "007". Text already that long, such as 1234, gets no padding.
        for (int i = sstrlen(buf); i < digits; i++)
            StringAppendChar(self, (sbyte)'0');
        Append(self, buf);
    }

    /// <summary>
    /// Sets the string from UTF-16 text of the given length (-1: up to the terminator), as UTF-8.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringAssignWide(DString* self, char* text, int length)
    {
        StringTruncate(self, 0);
        if (text == null)
            return true;
        if (length < 0)
            length = swcslen(text);
        // The UTF-16 text goes through a managed string and is re-encoded as UTF-8, so one char
        // can become up to three bytes. The shown code returns true on every path.
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(new string(text, 0, length));
        fixed (byte* b = bytes)
            StringAppend(self, (sbyte*)b, bytes.Length);
        return true;
    }

    /// <summary>
    /// Sets dest from an engine string handle, deleting the handle when fRelease is set.
    /// </summary>
    internal static unsafe void StringAssignFromHandle(DString* dest, void* hString, int fRelease)
    {
        StringTruncate(dest, 0);
        if (hString == null)
            return;
        int len = dtssStringGetLength(hString);
        // Room for len bytes plus the terminator is reserved, so the engine may write len + 1
        // bytes. Length is then measured with sstrlen rather than taken from len.
        StringReserve(dest, len);
        dtssStringGetText(hString, dest->Value, len + 1);
        dest->Length = sstrlen(dest->Value);
        // The handle is deleted only after its text has been copied, and only when fRelease is
        // nonzero. Otherwise the caller still owns it.
        if (fRelease != 0)
            dtssStringDelete(hString);
    }

    internal static unsafe void StringPropertyRefresh(DStringProperty* self)
    {
        // The cached slot mirrors the buffer address. Any operation that may reallocate, such as
        // StringReserve, leaves it stale until this runs again, which is why the property setters
        // below call it after assigning.
        self->CachedSlot = self->Str.ValueSlot;
    }

    internal static unsafe void StringPropertyAssign(DStringProperty* self, sbyte* s)
    {
        StringAssign((DString*)self, s);
        StringPropertyRefresh(self);
    }

    internal static unsafe void StringPropertyAssignWide(DStringProperty* self, char* ws)
    {
        StringAssignWide((DString*)self, ws, -1);
        StringPropertyRefresh(self);
    }

    // ---- DStringSet: strings one after another in p, each NUL-terminated, then a final NUL.

    internal static unsafe void StringSetConstruct(DStringSet* self)
    {
        // Only zeroes the fields. Unlike StringSetClear, it frees nothing, so it is meant for raw
        // memory and not for a set that already holds a buffer.
        self->NumElements = 0;
        self->BytesAllocated = 0;
        self->PSlot = 0;
        self->BytesUsed = 0;
    }

    internal static unsafe void StringSetClear(DStringSet* self)
    {
        StringSetFreeBuffer(self);
        self->NumElements = 0;
        self->BytesAllocated = 0;
        self->BytesUsed = 0;
    }

    internal static unsafe void SetReserve(DStringSet* self, int bytes)
    {
        // The + 1 keeps room for the final NUL that ends the packed list.
        if (bytes + 1 <= self->BytesAllocated)
            return;
        // Growth either doubles or, when doubling is too small, allocates 64 bytes of slack. An
        // empty set reserving 6 bytes gets 70.
        int size = self->BytesAllocated * 2 > bytes + 1 ? self->BytesAllocated * 2 : bytes + 64;
        sbyte* buf = (sbyte*)NewArray((uint)size);
        if (self->BytesUsed > 0)
            memmove(buf, self->p, (uint)self->BytesUsed);
        // Writing the final NUL at BytesUsed keeps the copied list properly terminated before the
        // old buffer is freed.
        buf[self->BytesUsed] = 0;
        StringSetFreeBuffer(self);
        self->p = buf;
        self->BytesAllocated = size;
    }

    internal static unsafe void StringSetAdd(DStringSet* self, sbyte* s, int len)
    {
        // A null source adds an empty element. StringSetLoad stops at an empty string, so such an
        // element ends any list later loaded from this buffer.
        if (s == null)
            len = 0;
        else if (len < 0)
            len = sstrlen(s);
        // Reserves the string, its NUL and, through SetReserve's + 1, the final list NUL. Adding
        // "ab" to an empty set makes p "ab\0\0" with BytesUsed 3; BytesUsed never counts the final
        // NUL.
        SetReserve(self, self->BytesUsed + len + 1);
        if (len > 0)
            memmove(self->p + self->BytesUsed, s, (uint)len);
        self->BytesUsed += len;
        self->p[self->BytesUsed++] = 0;
        self->p[self->BytesUsed] = 0;
        self->NumElements++;
    }

    internal static unsafe void StringSetAdd(DStringSet* self, int v)
    {
        NumImage n;
        StringSetAdd(self, NumImageText(FormatInt64(&n, v)), -1);
    }

    internal static unsafe sbyte* StringSetAt(DStringSet* self, int i)
    {
        // Lookup is a linear walk from the start, so each call costs time in proportion to i. An
        // out-of-range index gives null.
        if (i < 0 || i >= self->NumElements)
            return null;
        sbyte* s = self->p;
        while (i-- > 0)
            s = strend(s) + 1;
        return s;
    }

    internal static unsafe void StringSetRemoveAt(DStringSet* self, int i)
    {
        sbyte* s = StringSetAt(self, i);
        if (s == null)
            return;
        int n = sstrlen(s) + 1;
        sbyte* end = self->p + self->BytesUsed;
        // The move includes the final list NUL (+ 1), so the list stays terminated after the
        // element and its own NUL are removed.
        memmove(s, s + n, (uint)(end - (s + n) + 1));
        self->BytesUsed -= n;
        self->NumElements--;
    }

    /// <summary>
    /// Loads the set from a buffer of NUL-terminated strings; len -1 means the buffer ends with an
    /// empty string (a double NUL).
    /// </summary>
    internal static unsafe void StringSetLoad(DStringSet* self, sbyte* buf, int len)
    {
        // Counts are reset but the buffer is kept for reuse. Its first byte is cleared so the set
        // reads as empty even if buf is null.
        self->NumElements = 0;
        self->BytesUsed = 0;
        if (self->PSlot != 0)
            self->p[0] = 0;
        if (buf == null)
            return;
        // With len -1, StringListSize measures the buffer, and one is subtracted so the loop ends
        // before the final NUL.
        if (len < 0)
            len = StringListSize(buf) - 1;
        sbyte* s = buf;
        // Loading stops at len or at the first empty string, whichever comes first. Each string
        // found is copied in with StringSetAdd.
        while (s < buf + len && *s != 0)
        {
            sbyte* e = s;
            while (e < buf + len && *e != 0)
                e++;
            StringSetAdd(self, s, (int)(e - s));
            s = e + 1;
        }
    }

    internal static unsafe void StringSetLoad(DStringSet* self, int buf, int len)
    {
        // The int form takes an address held in a 4-byte slot.
        StringSetLoad(self, (sbyte*)buf, len);
    }

    internal static unsafe void StringSetAssign(DStringSet* self, DStringSet* other)
    {
        // Loading a set from itself would reset BytesUsed and then rewrite the buffer being read,
        // so self-assignment returns early.
        if (self == other)
            return;
        StringSetLoad(self, other->p, other->BytesUsed);
    }

    internal static unsafe int StringSetPropertyAppend(DStringSetProperty* self, sbyte* s, int fCheckUnique)
    {
        DStringSet* set = (DStringSet*)self;
        if (fCheckUnique != 0)
        {
            // When StringSetFindNoCase returns an index of 0 or more, that index is returned and
            // nothing is added. Otherwise the new element's index, NumElements - 1, is returned.
            int ix = StringSetFindNoCase(set, s);
            if (ix >= 0)
                return ix;
        }
        StringSetAdd(set, s, -1);
        return set->NumElements - 1;
    }

    // ---- DStringMap: pairs in the set at +48, name pointers in the StringArray table at +0.

    /// <summary>
    /// Rebuilds the name table: entry n points at the name of pair n.
    /// </summary>
    internal static unsafe void StringMapBuildTables(DStringMap* self)
    {
        DStringSet* set = &self->Pairs;
        // Elements alternate name, value, so an odd trailing element is not counted as a pair.
        int pairs = set->NumElements / 2;
        if (pairs > self->MaxPairs)
            ReserveStringArray((StringArray*)self, pairs);
        // The table pointer at +8 is read after the reserve, because ReserveStringArray may
        // replace the table. The entries point into the set's buffer, so any later add that
        // reallocates it means the tables must be rebuilt.
        sbyte** table = *(sbyte***)((byte*)self + 8);
        for (int ix = 0; ix < pairs; ix++)
            table[ix] = StringSetAt(set, 2 * ix);
        self->NumPointers = pairs;
        self->NumPairs = pairs;
    }

    internal static unsafe int StringMapFind(DStringMap* self, sbyte* name, int iStart)
    {
        // The search is case-insensitive and returns a pair index, not a set index. Passing a
        // previous match + 1 as iStart finds the next pair with the same name, and a negative
        // start counts as 0.
        for (int ix = iStart < 0 ? 0 : iStart; ix < self->NumPairs; ix++)
        {
            if (_stricmp(name, StringSetAt(&self->Pairs, 2 * ix)) == 0)
                return ix;
        }
        return -1;
    }

    /// <summary>
    /// Makes the name table hold at least n pointers, keeping the entries.
    /// </summary>
    internal static unsafe void ReserveStringArray(StringArray* self, int n)
    {
        // The layout is capacity at +0, count at +4 and items at +8. An existing table with enough
        // capacity is kept.
        if (n <= *(int*)self && *(int*)((byte*)self + 8) != 0)
            return;
        sbyte** items = (sbyte**)NewArray((uint)(n * sizeof(sbyte*)));
        int count = *(int*)((byte*)self + 4);
        sbyte** old = GetStringItems(self);
        // The first count entries are copied and the rest set to null, so the new table never
        // holds stray pointers.
        for (int i = 0; i < n; i++)
            items[i] = (old != null && i < count) ? old[i] : null;
        ReplaceStringItems(self, n, items);
    }

    internal static unsafe void ReserveWideStringArray(WideStringArray* self, int n)
    {
        if (n <= *(int*)self && *(int*)((byte*)self + 8) != 0)
            return;
        char** items = (char**)NewArray((uint)(n * sizeof(char*)));
        int count = *(int*)((byte*)self + 4);
        char** old = *(char***)((byte*)self + 8);
        for (int i = 0; i < n; i++)
            items[i] = (old != null && i < count) ? old[i] : null;
        ReplaceWideStringItems(self, n, items);
    }

    // ---- Wide strings and wide string sets (UTF-16, sizes of sets in bytes).

    internal static unsafe void WideStringAppend(DWString* self, char* s, int n)
    {
        // Unlike StringAppend, a null or empty append returns without reserving, so a wide string
        // with no buffer still has none.
        if (s == null || n <= 0)
            return;
        WideStringReserve(self, self->Length + n);
        // Lengths here are in chars, so byte counts are doubled for memmove.
        memmove(self->Value + self->Length, s, (uint)(n * 2));
        self->Length += n;
        self->Value[self->Length] = '\0';
    }

    internal static unsafe void WideStringAppendChar(DWString* self, char c)
    {
        WideStringAppend(self, &c, 1);
    }

    internal static unsafe void WideStringAppend(DWString* self, int v)
    {
        NumImage n;
        AppendToWString(self, NumImageText(FormatInt64(&n, v)));
    }

    internal static unsafe void WideStringInsert(DWString* self, char* s, int pos)
    {
        int n = swcslen(s);
        if (pos < 0 || pos > self->Length || n == 0)
            return;
        WideStringReserve(self, self->Length + n);
        // As in StringInsert, the tail plus its terminator moves, measured in chars × 2.
        memmove(self->Value + pos + n, self->Value + pos, (uint)((self->Length - pos + 1) * 2));
        memmove(self->Value + pos, s, (uint)(n * 2));
        self->Length += n;
    }

    internal static unsafe void WideStringRemove(DWString* self, int pos, int n)
    {
        if (pos < 0 || pos >= self->Length || n <= 0)
            return;
        if (pos + n > self->Length)
            n = self->Length - pos;
        memmove(self->Value + pos, self->Value + pos + n, (uint)((self->Length - pos - n + 1) * 2));
        self->Length -= n;
    }

    internal static unsafe void WideStringTrimEnd(DWString* self)
    {
        while (self->Length > 0 && char.IsWhiteSpace(self->Value[self->Length - 1]))
            self->Length--;
        if (self->ValueSlot != 0)
            self->Value[self->Length] = '\0';
    }

    internal static unsafe void WideStringTrimStart(DWString* self)
    {
        int n = 0;
        while (n < self->Length && char.IsWhiteSpace(self->Value[n]))
            n++;
        WideStringRemove(self, 0, n);
    }

    internal static unsafe void WideStringSetAdd(DWStringSet* self, char* s, int len)
    {
        if (s == null)
            len = 0;
        else if (len < 0)
            len = swcslen(s);
        // Sizes are in bytes: the string, its NUL and the final list NUL. Adding "ab" to an empty
        // set needs 8 bytes; with no capacity it gets 8 + 128 = 136.
        int need = self->BytesUsed + (len + 2) * 2;
        if (need > self->BytesAllocated)
        {
            int size = self->BytesAllocated * 2 > need ? self->BytesAllocated * 2 : need + 128;
            char* buf = (char*)NewArray((uint)size);
            if (self->BytesUsed > 0)
                memmove(buf, self->p, (uint)self->BytesUsed);
            if (self->PSlot != 0)
                DeleteArray(self->p);
            self->p = buf;
            self->BytesAllocated = size;
        }
        char* d = (char*)((byte*)self->p + self->BytesUsed);
        if (len > 0)
            memmove(d, s, (uint)(len * 2));
        d[len] = '\0';
        d[len + 1] = '\0';
        // BytesUsed grows by the string and one NUL only, so the final NUL written just above sits
        // outside the count, as in the narrow set.
        self->BytesUsed += (len + 1) * 2;
        self->NumElements++;
    }

    internal static unsafe void WideStringSetAddUtf8(DWStringSet* self, sbyte* s)
    {
        // A null source, or a null result from ToNetString, adds an empty element.
        string text = ToNetString(s) ?? "";
        fixed (char* t = text)
            WideStringSetAdd(self, t, text.Length);
    }

    internal static unsafe char* WideStringSetAt(DWStringSet* self, int i)
    {
        if (i < 0 || i >= self->NumElements)
            return null;
        char* s = self->p;
        while (i-- > 0)
            s = strend(s) + 1;
        return s;
    }

    internal static unsafe void WideStringSetAssign(DWStringSet* self, DWStringSet* other)
    {
        if (self == other)
            return;
        // Counts are reset and the buffer is reused. The self check above matters because
        // resetting first would lose the entries being copied.
        self->NumElements = 0;
        self->BytesUsed = 0;
        for (int ix = 0; ix < other->NumElements; ix++)
            WideStringSetAdd(self, WideStringSetAt(other, ix), -1);
    }

    // ---- File names.

    internal static unsafe int StartsWithDoubleSlash(sbyte* s)
    {
        // Both leading characters must be the same delimiter, so "//" and "\\\\" count but a mixed
        // "\\/" does not.
        return s != null && (s[0] == '\\' || s[0] == '/') && s[1] == s[0] ? 1 : 0;
    }

    internal static unsafe int StartsWithDoubleSlash(char* s)
    {
        return s != null && (s[0] == '\\' || s[0] == '/') && s[1] == s[0] ? 1 : 0;
    }

    /// <summary>
    /// Appends a path component, with one delimiter between it and the name.
    /// </summary>
    internal static unsafe void FilenameAppendComponent(DFilename* self, DString* tail)
    {
        DString* name = (DString*)self;
        if (tail->ValueSlot == 0 || tail->Length == 0)
            return;
        sbyte* t = tail->Value;
        int n = tail->Length;
        // Exactly one delimiter joins the parts. "c:\dir" plus "f" gives "c:\dir\f", "c:\dir\"
        // plus "\f" drops one delimiter, and an empty name takes the tail as it is.
        if (name->Length > 0)
        {
            sbyte last = name->Value[name->Length - 1];
            bool endsDelim = last == '\\' || last == '/';
            bool startsDelim = *t == '\\' || *t == '/';
            if (endsDelim && startsDelim)
            {
                t++;
                n--;
            }
            else if (!endsDelim && !startsDelim)
                StringAppendChar(name, (sbyte)'\\');
        }
        StringAppend(name, t, n);
    }

    /// <summary>
    /// Puts path (with a delimiter) in front of the name.
    /// </summary>
    internal static unsafe void FilenamePrependPath(DFilename* self, DString* path)
    {
        DString* name = (DString*)self;
        if (path->ValueSlot == 0 || path->Length == 0)
            return;
        // The result is built in a temporary string because the name's own text is appended into
        // it. The temporary is copied back and then destroyed, which frees its buffer.
        DString joined = default;
        StringCopy(&joined, path);
        sbyte last = path->Value[path->Length - 1];
        // A backslash is added only if neither side already has a delimiter and the name is not
        // empty; "c:\dir" with "f.txt" gives "c:\dir\f.txt".
        if (last != '\\' && last != '/' && name->Length > 0 && name->Value[0] != '\\' && name->Value[0] != '/')
            StringAppendChar(&joined, (sbyte)'\\');
        if (name->ValueSlot != 0)
            StringAppend(&joined, name->Value, name->Length);
        StringCopy(name, &joined);
        StringDestroy(&joined);
    }

    /// <summary>
    /// Writes v in the radix, right-aligned in nChars characters padded with pad.
    /// </summary>
    internal static unsafe void strFormatNumI32(int v, sbyte* buf, uint nChars, int pad, int radix)
    {
        // v is treated as unsigned, so -1 in radix 16 with 8 chars gives "FFFFFFFF". The buffer
        // must hold nChars + 1 bytes for the terminator.
        uint u = (uint)v;
        int i = (int)nChars;
        buf[i] = 0;
        do
        {
            int d = (int)(u % (uint)radix);
            // Digits above 9 are uppercase letters. For 255 in radix 16 with 4 chars and pad '0',
            // this writes F, then F, then pads to "00FF".
            buf[--i] = (sbyte)(d < 10 ? '0' + d : 'A' + d - 10);
            u /= (uint)radix;
        }
        while (u != 0 && i > 0);
        while (i > 0)
            buf[--i] = (sbyte)pad;
    }
}
