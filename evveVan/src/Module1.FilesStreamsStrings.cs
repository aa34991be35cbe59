internal partial class Module1
{
    /// <summary>
    /// Returns 1 when the handle slot at offset 8 holds anything other than -1, and 0 when it holds
    /// -1. CloseFileHandle and ReopenFile use -1 in that slot to mean no handle.
    /// </summary>
    internal unsafe static int FileHandleIsValid(DFile* self)
    {
        int return_value;
        if (*(int*)((nint)self + 8) == -1)
        {
            return_value = 0;
        }
        else
        {
            return_value = 1;
        }

        return return_value;
    }

    /// <summary>
    /// The number of open files is not stored anywhere: it is the difference of two running
    /// counters. For example, 5 opens and 3 closes give 2.
    /// </summary>
    internal static int CountOpenFiles()
    {
        return FilesOpened - FilesClosed;
    }

    /// <summary>
    /// Opens the file by name with the first access mask, applies the times and closes it. If that
    /// open fails and bit 0 of the file's attributes is set, it clears that bit, retries with the
    /// narrower mask, and sets the bit back afterwards. Every failure ends silently, and the caller
    /// gets no result.
    /// </summary>
    internal unsafe static void SetFileTimesByName(sbyte* filename, FileTimes* fileTimes)
    {
        void* handle;
        handle = WinApiCreateFile(filename, 3221225472U, 3U, 0, 3U, 0U, 0);
        if ((nint)handle != -1)
        {
            ApplyFileTimes(fileTimes, handle);
            CloseHandle(handle);
        }
        else
        {
            uint attrs;
            attrs = WinApiGetFileAttributes(filename);
            // 4294967295U is all bits set, the failure value of WinApiGetFileAttributes. Testing
            // for it first keeps that value's bits from being read as real attributes.
            if (attrs != 4294967295U && (attrs & 1U) != 0U)
            {
                // 4294967294U is every bit except bit 0, so only that one bit is cleared. If
                // clearing fails, nothing more is tried and the attributes stay as they were.
                if (WinApiSetFileAttributes(filename, attrs & 4294967294U) != 0)
                {
                    handle = WinApiCreateFile(filename, 1073741824U, 3U, 0, 3U, 0U, 0);
                    if ((nint)handle != -1)
                    {
                        ApplyFileTimes(fileTimes, handle);
                        CloseHandle(handle);
                    }

                    // Bit 0 is restored whether or not the second open succeeded, so the
                    // attributes end as they were found once clearing has worked.
                    WinApiSetFileAttributes(filename, attrs | 1U);
                }
            }
        }
    }

    /// <summary>
    /// Closes the current handle and calls OpenFile on the same object. The result is 0 when the
    /// handle slot is valid afterwards and -1 when it still holds -1.
    /// </summary>
    internal unsafe static int ReopenFile(DFile* self)
    {
        CloseFileHandle(self);
        uint flags;
        flags = (uint)(*(int*)((nint)self + 28));
        int preserved_flags;
        // Bit 6 is saved here because it is cleared around the call to OpenFile below and restored
        // after it.
        preserved_flags = (int)flags >> 6 & 1;
        *(int*)((nint)self + 28) = (int)flags & -65;
        OpenFile(self);
        *(int*)((nint)self + 28) = *(int*)((nint)self + 28) ^ (preserved_flags << 6 ^ *(int*)((nint)self + 28)) & 64;
        int return_value;
        return_value = 0;
        if (*(int*)((nint)self + 8) == -1)
        {
            // ~0 is -1, the failure result.
            return_value = ~return_value;
        }

        return return_value;
    }

    /// <summary>
    /// Does nothing when the slot already holds -1, so a second call is harmless. The byte at
    /// offset 12 decides whether the handle is actually closed here or only forgotten.
    /// </summary>
    internal unsafe static void CloseFileHandle(DFile* self)
    {
        uint h;
        h = (uint)(*(int*)((nint)self + 8));
        if (h != 4294967295)
        {
            // A zero byte at offset 12 means the slot is only reset to -1: CloseHandle is not
            // called and FilesClosed is not counted.
            if (*(sbyte*)((nint)self + 12) == 0)
            {
                *(int*)((nint)self + 8) = -1;
            }
            else
            {
                // Counts each close so that CountOpenFiles can report opens minus closes.
                FilesClosed = FilesClosed + 1;
                // The slot and the byte at offset 12 are reset even when CloseHandle fails. The
                // code from GetLastError, stored at offset 32, is then the only record of the
                // failure.
                if (CloseHandle((void*)h) == 0)
                {
                    *(int*)((nint)self + 32) = (int)GetLastError();
                }

                *(int*)((nint)self + 8) = -1;
                *(sbyte*)((nint)self + 12) = 0;
            }
        }
    }

    /// <summary>
    /// Construction is only the function selection. It returns self so it can be used in an
    /// expression.
    /// </summary>
    internal unsafe static CUnicodeWinApi* UnicodeWinApiConstruct(CUnicodeWinApi* self)
    {
        SelectWinApiFunctions(self);
        return self;
    }

    /// <summary>
    /// UseWideWinApi chooses which of two sets of seven module-level values fills the int slots at
    /// offsets 0 to 24, and the choice (1 or 0) is kept at offset 28. The second set is not in name
    /// order, so when editing, match each slot to its counterpart in the first set one by one.
    /// </summary>
    internal unsafe static void SelectWinApiFunctions(CUnicodeWinApi* self)
    {
        int wide;
        wide = UseWideWinApi() ? 1 : 0;
        *(int*)((nint)self + 28) = wide;
        if (wide != 0)
        {
            *(int*)self = ph;
            *(int*)((nint)self + 4) = pi;
            *(int*)((nint)self + 8) = pj;
            *(int*)((nint)self + 12) = pk;
            *(int*)((nint)self + 16) = pl;
            *(int*)((nint)self + 20) = pm;
            *(int*)((nint)self + 24) = pn;
        }
        else
        {
            *(int*)self = pa;
            *(int*)((nint)self + 4) = pb;
            *(int*)((nint)self + 8) = pd;
            *(int*)((nint)self + 12) = pe;
            *(int*)((nint)self + 16) = pg;
            *(int*)((nint)self + 20) = pf;
            *(int*)((nint)self + 24) = pc;
        }
    }

    /// <summary>
    /// True for any path whose attributes can be read, whether file or directory. The all-ones
    /// failure value means the path is missing.
    /// </summary>
    internal unsafe static bool PathExists(sbyte* fn)
    {
        return WinApiGetFileAttributes(fn) != 4294967295;
    }

    /// <summary>
    /// True only when the attributes can be read and bit 4 is clear. DirectoryExists requires the
    /// same bit to be set, so for a readable path exactly one of the two is true, and for a missing
    /// path both are false.
    /// </summary>
    internal unsafe static bool FileExists(sbyte* fn)
    {
        uint attrs;
        attrs = WinApiGetFileAttributes(fn);
        if (attrs == 4294967295)
        {
            return false;
        }

        return (~(attrs >> 4) & 1U) != 0U;
    }

    internal unsafe static bool DirectoryExists(sbyte* fn)
    {
        uint attrs;
        attrs = WinApiGetFileAttributes(fn);
        if (attrs == 4294967295)
        {
            return false;
        }

        return (attrs >> 4 & 1U) != 0U;
    }

    /// <summary>
    /// Copies the 8-byte time as two 32-bit halves, high half first.
    /// </summary>
    internal unsafe static void CopyFileTime(_FILETIME* dest, _FILETIME* source)
    {
        *(int*)((nint)dest + 4) = *(int*)((nint)source + 4);
        *(int*)dest = *(int*)source;
    }

    /// <summary>
    /// Copies the three 8-byte times from _BY_HANDLE_FILE_INFORMATION (creation at 4, last access
    /// at 12, last write at 20) into offsets 12, 4 and 20 of FileTimes, half by half. It then sets
    /// all four flag bytes at offsets 0 to 3 to 1.
    /// </summary>
    internal unsafe static void SetFileTimesFromInfo(FileTimes* self, _BY_HANDLE_FILE_INFORMATION* bhfi)
    {
        *(int*)((nint)self + 12 + 4) = *(int*)((nint)bhfi + 4 + 4);
        *(int*)((nint)self + 12) = *(int*)((nint)bhfi + 4);
        *(int*)((nint)self + 20 + 4) = *(int*)((nint)bhfi + 20 + 4);
        *(int*)((nint)self + 20) = *(int*)((nint)bhfi + 20);
        *(int*)((nint)self + 4 + 4) = *(int*)((nint)bhfi + 12 + 4);
        *(int*)((nint)self + 4) = *(int*)((nint)bhfi + 12);
        *(sbyte*)((nint)self + 2) = 1;
        *(sbyte*)((nint)self + 1) = 1;
        *(sbyte*)((nint)self + 3) = 1;
        *(sbyte*)self = 1;
    }

    /// <summary>
    /// Only forwards to CloseFileHandle, so the same rules apply: it does nothing on a -1 handle
    /// and does not call CloseHandle when byte 12 is zero.
    /// </summary>
    internal unsafe static void bch(DFile* self)
    {
        CloseFileHandle(self);
    }

    /// <summary>
    /// Returns true for any argument; self is not read.
    /// </summary>
    internal unsafe static bool bci(DFile* self)
    {
        return true;
    }

    /// <summary>
    /// Readability is bit 3 of the flags word at offset 28, and writability (FileCanWrite) is bit
    /// 4. The same word holds the bit 6 that ReopenFile preserves. For example, flags 0x18 allow
    /// both reading and writing.
    /// </summary>
    internal unsafe static bool FileCanRead(DFile* self)
    {
        return (*(int*)((nint)self + 28) >> 3 & 1) != 0;
    }

    internal unsafe static bool FileCanWrite(DFile* self)
    {
        return (*(int*)((nint)self + 28) >> 4 & 1) != 0;
    }

    /// <summary>
    /// The length is the int at offset 4. WriteString for DWString reads the same field as a
    /// character count and doubles it to get bytes.
    /// </summary>
    internal unsafe static int WideStringLength(DWString* self)
    {
        return *(int*)((nint)self + 4);
    }

    /// <summary>
    /// A null text gives a length of 0, but StringAssignWide is still called with the null pointer.
    /// Otherwise the scan finds the terminating zero character.
    /// </summary>
    internal unsafe static void AssignWideText(DString* self, char* text)
    {
        int text_chars;
        if (text != null)
        {
            char* p;
            p = text;
            // The do-while moves forward before it tests, so this check keeps an empty string's
            // terminator from being stepped over.
            if (*p != 0)
            {
                do
                {
                    p = p + 1;
                }
                while (*(short*)p != 0);
            }

            // The byte distance is halved because each char takes two bytes. For example, "ab"
            // ends 4 bytes in, giving 2 chars.
            text_chars = (int)(((nint)p - (nint)text) >> 1);
        }
        else
        {
            text_chars = 0;
        }

        StringAssignWide(self, text, text_chars);
    }

    internal unsafe static void* FileHandle(DFile* self)
    {
        return (void*)*(int*)((nint)self + 8);
    }

    /// <summary>
    /// Searches from offset 0 and treats any non-negative index as found. Find returns -1 for a
    /// null or empty substring, so those give false.
    /// </summary>
    internal unsafe static bool StringContains(DString* self, sbyte* substr)
    {
        return Find(self, substr, 0) >= 0;
    }

    internal unsafe static sbyte* Utf8StringText(DUtf8StringFromUiString* self)
    {
        return (sbyte*)*(int*)((nint)self + 12);
    }

    /// <summary>
    /// The HexNum object is itself the text buffer: up to 64 bytes of base-16 digits are written
    /// from its start, and HexNumText returns that same address. For example, 255 becomes "ff".
    /// I64_to_A clears the first byte before converting, and its success result is not checked
    /// here.
    /// </summary>
    internal unsafe static HexNum* InitHexNum(HexNum* self, long v)
    {
        I64_to_A(v, (sbyte*)self, 64, 16);
        return self;
    }

    internal unsafe static sbyte* HexNumText(HexNum* self)
    {
        return (sbyte*)self;
    }

    /// <summary>
    /// Always calls the 64-bit CRT time function, so the seconds value is not limited to 32 bits.
    /// </summary>
    internal unsafe static long time(long* _Time)
    {
        return _time64(_Time);
    }

    /// <summary>
    /// Zeroes the 2-byte year and the five one-byte fields at offsets 2 to 6. The validity checks
    /// read these as month, day, hour, minute and second. A zeroed date fails FileDateHasValidDate
    /// because year 0 and month 0 are out of range, but passes FileDateHasValidTime.
    /// </summary>
    internal unsafe static dtsFileDate* InitFileDate(dtsFileDate* self)
    {
        *(short*)self = 0;
        *(sbyte*)((nint)self + 2) = 0;
        *(sbyte*)((nint)self + 3) = 0;
        *(sbyte*)((nint)self + 4) = 0;
        *(sbyte*)((nint)self + 5) = 0;
        *(sbyte*)((nint)self + 6) = 0;
        return self;
    }

    /// <summary>
    /// Same 7-byte reset for DFileDate, field by field.
    /// </summary>
    internal unsafe static DFileDate* InitFileDate(DFileDate* self)
    {
        *(short*)self = 0;
        *(sbyte*)((nint)self + 2) = 0;
        *(sbyte*)((nint)self + 3) = 0;
        *(sbyte*)((nint)self + 4) = 0;
        *(sbyte*)((nint)self + 5) = 0;
        *(sbyte*)((nint)self + 6) = 0;
        return self;
    }

    /// <summary>
    /// Hour is at offset 4, minute at 5 and second at 6, with accepted ranges 0–23, 0–59 and 0–59.
    /// The fields are signed bytes, so stored values above 127 read as negative and fail. A second
    /// of 60 is rejected.
    /// </summary>
    internal unsafe static bool FileDateHasValidTime(dtsFileDate* self)
    {
        sbyte secs;
        sbyte mins;
        sbyte hr;
        hr = *(sbyte*)((nint)self + 4);
        if (hr >= 0 && hr < 24)
        {
            mins = *(sbyte*)((nint)self + 5);
            if (mins >= 0 && mins < 60)
            {
                secs = *(sbyte*)((nint)self + 6);
                if (secs >= 0 && secs < 60)
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// The year is an unsigned 16-bit value at offset 0 and must lie in 1001–3999. The month at
    /// offset 2 must be 1–12. The day at offset 3 must be between 1 and DaysInMonth, which counts
    /// leap years: 2024-02-29 passes and 2023-02-29 fails. The year and month checks come first so
    /// that DaysInMonth, which throws on an out-of-range argument, only gets valid values.
    /// </summary>
    internal unsafe static bool FileDateHasValidDate(dtsFileDate* self)
    {
        sbyte day;
        sbyte month;
        ushort year;
        year = *(ushort*)self;
        if (year > 1000 && year < 4000)
        {
            month = *(sbyte*)((nint)self + 2);
            if (month >= 1 && month <= 12)
            {
                day = *(sbyte*)((nint)self + 3);
                if (day >= 1 && day <= System.DateTime.DaysInMonth(year, month))
                {
                    return true;
                }
            }
        }

        return false;
    }

    /// <summary>
    /// Both checks must pass, and the time is checked first.
    /// </summary>
    internal unsafe static bool FileDateIsValid(dtsFileDate* self)
    {
        return FileDateHasValidTime(self) && FileDateHasValidDate(self);
    }

    /// <summary>
    /// Forwards to the 64-bit CRT variant, which returns 0 on success.
    /// </summary>
    internal unsafe static int gmtime_s(tm* _Tm, long* _Time)
    {
        return _gmtime64_s(_Tm, _Time);
    }

    internal unsafe static void DestroyWStringFromUiString(DWStringFromUiString* self)
    {
        WideStringDestroy((DWString*)self);
    }

    /// <summary>
    /// The character buffer pointer is the int at offset 0, and the length is at offset 4.
    /// </summary>
    internal unsafe static char* WideStringBuffer(DWString* self)
    {
        return (char*)*(int*)self;
    }

    /// <summary>
    /// The unsigned count is reinterpreted as int, so counts above int.MaxValue arrive as negative
    /// values.
    /// </summary>
    internal unsafe static void StringAppend(DString* self, sbyte* source, uint bytes)
    {
        StringAppend(self, source, (int)bytes);
    }

    /// <summary>
    /// Appends the other string's buffer (offset 12) using its stored length (offset 4) rather than
    /// scanning for a zero, so bytes after an embedded zero are kept. Returns self for chaining.
    /// </summary>
    internal unsafe static DString* StringAppend(DString* self, DString* ds)
    {
        StringAppend(self, (sbyte*)*(int*)((nint)ds + 12), *(int*)((nint)ds + 4));
        return self;
    }

    /// <summary>
    /// Accepts pData only when the int at offset 48 equals the fixed marker value. Null, or any
    /// other value, gives null.
    /// </summary>
    internal unsafe static DInputStreamBase* InputStreamFromData(void* pData)
    {
        if (pData != null && *(int*)((nint)pData + 48) == 2004313702)
        {
            return (DInputStreamBase*)pData;
        }

        return null;
    }

    /// <summary>
    /// The code goes to offset 1836 and the message to the string at 1840. FillEngineInputStream
    /// copies the code into dest at offset 62.
    /// </summary>
    internal unsafe static void SetInputStreamError(DInputStreamBase* self, int code, sbyte* msg)
    {
        *(int*)((nint)self + 1836) = code;
        StringAssign((DString*)((nint)self + 1840), msg);
    }

    /// <summary>
    /// The offsets written into dest (26, 30, 38, …) are unaligned, so dest is a packed layout.
    /// Several of the values stored are 32-bit pointers into self's own storage (file info at 52,
    /// the area at 564), so dest is only usable while self is alive.
    /// </summary>
    internal unsafe static void FillEngineInputStream(DInputStreamBase* self, dtsInputStream* dest)
    {
        *(int*)((nint)dest + 26) = (int)self;
        *(int*)((nint)dest + 30) = rd;
        *(int*)((nint)dest + 94) = qw;
        *(int*)((nint)dest + 38) = qx;
        *(int*)((nint)dest + 78) = qv;
        *(nint*)((nint)dest + 66) = ReadFn;
        DInputStreamBase* info;
        info = (DInputStreamBase*)((nint)self + 52);
        *(int*)dest = (int)info;
        *(int*)((nint)dest + 42) = (int)((nint)self + 564);
        // A blank name is passed as 0 rather than as a pointer to blank text.
        if (!strIsBlank((sbyte*)*(int*)((nint)self + 1828)))
        {
            *(int*)((nint)dest + 4) = *(int*)((nint)self + 1828);
        }
        else
        {
            *(int*)((nint)dest + 4) = 0;
        }

        long info_filesize;
        info_filesize = *(long*)((nint)info + 1606);
        // The 64-bit size at info offset 1606 wins when it is nonzero; otherwise the 32-bit size
        // at 1024 is used. For example, 0 and 4096 give 4096. GetInputStreamSize later reads the
        // resulting pair from dest at offsets 86 and 8.
        SetInputStreamSize(dest, (info_filesize != 0) ? info_filesize : *(int*)((nint)info + 1024));
        // The two dates sit 7 bytes apart, matching the 7-byte layout that InitFileDate clears.
        CopyFileDate((dtsFileDate*)((nint)dest + 12), (dtsFileDate*)((nint)self + 1080));
        CopyFileDate((dtsFileDate*)((nint)dest + 19), (dtsFileDate*)((nint)self + 1087));
        *(int*)((nint)dest + 46) = (int)StringSetBuffer((DStringSet*)((nint)self + 4));
        *(int*)((nint)dest + 62) = *(int*)((nint)self + 1836);
        *(int*)((nint)dest + 58) = *(int*)((nint)self + 1852);
        *(int*)((nint)dest + 50) = *(int*)((nint)self + 1860);
    }

    /// <summary>
    /// The size is at offset 1884 and the data pointer at 1872. An offset at or past the size
    /// changes nothing. A range that fits shifts the tail down: size 10, offset 2, bytes 3 moves 5
    /// bytes from index 5 to index 2 and leaves size 7. A range running past the end just cuts at
    /// the offset: offset 8, bytes 5 leaves size 8. The read position at 1880 is not adjusted.
    /// </summary>
    internal unsafe static void RemoveMemoryInputStreamBytes(DMemoryInputStream* self, int offset, int bytes)
    {
        int a_Size;
        a_Size = *(int*)((nint)self + 1884);
        if (offset < a_Size)
        {
            if (offset + bytes <= a_Size)
            {
                sbyte* p;
                p = (sbyte*)*(int*)((nint)self + 1872) + offset;
                memmove(p, p + bytes, (uint)(a_Size - offset - bytes));
                *(int*)((nint)self + 1884) = *(int*)((nint)self + 1884) - bytes;
            }
            else
            {
                *(int*)((nint)self + 1884) = offset;
            }
        }
    }

    /// <summary>
    /// The buffer at offset 1868 has the ByteBuffer layout (count at 0, data at 4, flag at 8).
    /// After freeing the old contents, it is pointed at the caller's data with the flag byte
    /// cleared, the same as AttachByteBuffer with shouldDelete false. The size is then set to
    /// bytes.
    /// </summary>
    internal unsafe static void AttachMemoryInputStreamData(DMemoryInputStream* self, void* pData, int bytes)
    {
        DMemoryInputStream* buffer;
        buffer = (DMemoryInputStream*)((nint)self + 1868);
        FreeByteBuffer((ByteBuffer*)buffer);
        *(int*)((nint)buffer + 4) = (int)pData;
        *(int*)buffer = bytes;
        *(sbyte*)((nint)buffer + 8) = 0;
        SetMemoryInputStreamSize(self, bytes);
    }

    /// <summary>
    /// Allocates and initialises a new 1888-byte stream, then copies the file info, error code,
    /// both strings and the data. The data goes into a fresh buffer sized to the current size at
    /// offset 1884. The read position at 1880 is not copied, so the copy keeps whatever position
    /// InitMemoryInputStream set.
    /// </summary>
    internal unsafe static DMemoryInputStream* CloneMemoryInputStream(DMemoryInputStream* self)
    {
        DMemoryInputStream* return_value;
        DMemoryInputStream* mem;
        mem = (DMemoryInputStream*)@new(1888U);

        bool try_initialized;
        try_initialized = false;
        try
        {
            if (mem != null)
            {
                return_value = InitMemoryInputStream(mem);
            }
            else
            {
                return_value = null;
            }

            try_initialized = true;
        }
        finally
        {
            // The new block is freed only if InitMemoryInputStream throws; when it succeeds, ownership passes to the
            // copy.
            if (!try_initialized)
            {
                delete(mem);
            }
        }

        CopyFileInfo((dtsFileInfo*)((nint)return_value + 52), (dtsFileInfo*)((nint)self + 52));
        *(int*)((nint)return_value + 1836) = *(int*)((nint)self + 1836);
        StringAssign((DString*)((nint)return_value + 1840), (DString*)((nint)self + 1840));
        StringAssign((DString*)((nint)return_value + 1816), (DString*)((nint)self + 1816));
        AllocateByteBuffer((ByteBuffer*)((nint)return_value + 1868), *(int*)((nint)self + 1884));
        SetMemoryInputStreamData(return_value, (sbyte*)*(int*)((nint)self + 1872), *(int*)((nint)self + 1884));
        return return_value;
    }

    /// <summary>
    /// When the request reaches or passes the end, the count is cut to what remains. For example,
    /// position 6, size 10 and a request of 8 read 4 bytes and leave the position at 10. At the
    /// end, 0 is returned and nothing is copied.
    /// </summary>
    internal unsafe static int ReadMemoryInputStream(DMemoryInputStream* self, void* dest, int bytes)
    {
        int pos, bytes_read;
        pos = *(int*)((nint)self + 1880);
        bytes_read = *(int*)((nint)self + 1884);
        if (pos + bytes >= bytes_read)
        {
            bytes = bytes_read - pos;
        }

        if (bytes > 0)
        {
            memmove(dest, (sbyte*)*(int*)((nint)self + 1872) + pos, (uint)bytes);
        }

        *(int*)((nint)self + 1880) = *(int*)((nint)self + 1880) + bytes;
        return bytes;
    }

    /// <summary>
    /// Only the low 32 bits of where are stored, and no range check is made here.
    /// </summary>
    internal unsafe static void SeekMemoryInputStream(DMemoryInputStream* self, long where)
    {
        *(int*)((nint)self + 1880) = (int)where;
    }

    /// <summary>
    /// The full 64-bit value is stored at offset 2008, the slot that GetFileInputStreamPosition
    /// reads.
    /// </summary>
    internal unsafe static void SeekFileInputStream(DFileInputStream* self, long where)
    {
        *(long*)((nint)self + 2008) = where;
    }

    /// <summary>
    /// Accepts pData only when the int at offset 4 equals the fixed marker value.
    /// DataSource2FromData checks the same marker plus a second one at offset 224, so every pointer
    /// it accepts is also accepted here.
    /// </summary>
    internal unsafe static DDataSourceBase* DataSourceFromData(void* pData)
    {
        if (pData != null && *(int*)((nint)pData + 4) == 33686018)
        {
            return (DDataSourceBase*)pData;
        }

        return null;
    }

    /// <summary>
    /// The base fill runs first, so the three values written after it at offsets 32, 36 and 40
    /// replace anything the base wrote there.
    /// </summary>
    internal unsafe static void FillEngineDataSource(DDataSourceBase2* self, dtsDataSource* dest)
    {
        FillEngineDataSource((DDataSourceBase*)self, dest);
        *(int*)((nint)dest + 32) = ra;
        *(int*)((nint)dest + 36) = rb;
        *(int*)((nint)dest + 40) = rc;
    }

    internal unsafe static DDataSourceBase2* DataSource2FromData(void* pData)
    {
        if (pData != null && *(int*)((nint)pData + 4) == 33686018 && *(int*)((nint)pData + 224) == 50529027)
        {
            return (DDataSourceBase2*)pData;
        }

        return null;
    }

    /// <summary>
    /// The bulk copy runs first. The two string properties at offsets 76 and 108 are then set
    /// through StringPropertyAssign from other's text pointers at offsets 4 and 20, rather than
    /// left as the bulk copy wrote them.
    /// </summary>
    internal unsafe static void AssignDataSourceFileInfo(DDataSourceFileInfo* self, dtsDataSourceFileInfo* other)
    {
        CopyDataSourceFileInfo((dtsDataSourceFileInfo*)self, other);
        StringPropertyAssign((DStringProperty*)((nint)self + 76), (sbyte*)*(int*)((nint)other + 4));
        StringPropertyAssign((DStringProperty*)((nint)self + 108), (sbyte*)*(int*)((nint)other + 20));
    }

    /// <summary>
    /// Takes the name from the stream's pointer at offset 0 and the two dates at 12 and 19. The
    /// size follows the same rule as GetInputStreamSize: the 64-bit field if positive, otherwise
    /// the 32-bit one.
    /// </summary>
    internal unsafe static void SetDataSourceFileInfoFromStream(DDataSourceFileInfo* self, dtsInputStream* stream)
    {
        StringPropertyAssign((DStringProperty*)((nint)self + 76), (sbyte*)*(int*)stream);
        CopyFileDate((dtsFileDate*)((nint)self + 24), (dtsFileDate*)((nint)stream + 12));
        CopyFileDate((dtsFileDate*)((nint)self + 31), (dtsFileDate*)((nint)stream + 19));
        *(long*)((nint)self + 8) = (*(long*)((nint)stream + 86) > 0) ? *(long*)((nint)stream + 86) : *(int*)((nint)stream + 8);
    }

    /// <summary>
    /// Zeroes the count, data pointer and flag first. Storage is allocated only for a positive
    /// size, so 0 or a negative size leaves an empty buffer.
    /// </summary>
    internal unsafe static ByteBuffer* ConstructByteBuffer(ByteBuffer* self, int aSize)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(sbyte*)((nint)self + 8) = 0;
        if (aSize > 0)
        {
            AllocateByteBuffer(self, aSize);
        }

        return self;
    }

    internal unsafe static void DestroyByteBuffer(ByteBuffer* self)
    {
        FreeByteBuffer(self);
    }

    /// <summary>
    /// Frees the old contents first, so attaching replaces rather than leaks them. The shouldDelete
    /// value is recorded in the flag byte at offset 8.
    /// </summary>
    internal unsafe static void AttachByteBuffer(ByteBuffer* self, sbyte* pData, int aCount, bool shouldDelete)
    {
        FreeByteBuffer(self);
        *(int*)((nint)self + 4) = (int)pData;
        *(int*)self = aCount;
        *(bool*)((nint)self + 8) = shouldDelete;
    }

    /// <summary>
    /// The holder is zeroed before FreeFileStream so that the call sees an empty holder instead of
    /// whatever memory was there. The flag byte becomes 1 only for a non-null p.
    /// </summary>
    internal unsafe static FileInputStreamPtr* InitFileStreamHolder(FileInputStreamPtr* self, DFileInputStream* p)
    {
        *(sbyte*)((nint)self + 4) = 0;
        *(int*)self = 0;
        FreeFileStream(self);
        *(int*)self = (int)p;
        *(sbyte*)((nint)self + 4) = (sbyte)(((nint)p != 0) ? 1 : 0);
        return self;
    }

    internal unsafe static void DestroyFileStreamHolder(FileInputStreamPtr* self)
    {
        FreeFileStream(self);
    }

    /// <summary>
    /// Hands the pointer back and leaves the holder empty (null pointer, flag 0), so the stream now
    /// belongs to the caller alone.
    /// </summary>
    internal unsafe static DFileInputStream* ReleaseFileStream(FileInputStreamPtr* self)
    {
        DFileInputStream* return_value;
        return_value = (DFileInputStream*)*(int*)self;
        *(int*)self = 0;
        *(sbyte*)((nint)self + 4) = 0;
        return return_value;
    }

    /// <summary>
    /// Same pattern as InitFileStreamHolder: the holder is zeroed before FreeMemoryStream, and the
    /// flag is set only for a non-null p.
    /// </summary>
    internal unsafe static MemoryInputStreamPtr* InitMemoryStreamHolder(MemoryInputStreamPtr* self, DMemoryInputStream* p)
    {
        *(sbyte*)((nint)self + 4) = 0;
        *(int*)self = 0;
        FreeMemoryStream(self);
        *(int*)self = (int)p;
        *(sbyte*)((nint)self + 4) = (sbyte)(((nint)p != 0) ? 1 : 0);
        return self;
    }

    internal unsafe static void DestroyMemoryStreamHolder(MemoryInputStreamPtr* self)
    {
        FreeMemoryStream(self);
    }

    /// <summary>
    /// Returns the pointer and empties the holder, as ReleaseFileStream does.
    /// </summary>
    internal unsafe static DMemoryInputStream* ReleaseMemoryStream(MemoryInputStreamPtr* self)
    {
        DMemoryInputStream* return_value;
        return_value = (DMemoryInputStream*)*(int*)self;
        *(int*)self = 0;
        *(sbyte*)((nint)self + 4) = 0;
        return return_value;
    }

    /// <summary>
    /// Gives the same empty state as ConstructByteBuffer with a size of 0.
    /// </summary>
    internal unsafe static void InitByteBuffer(ByteBuffer* self)
    {
        *(int*)self = 0;
        *(int*)((nint)self + 4) = 0;
        *(sbyte*)((nint)self + 8) = 0;
    }

    /// <summary>
    /// Resets the fields without calling FreeFileStream, so whatever stream was held is not
    /// released here.
    /// </summary>
    internal unsafe static void ClearFileStreamHolder(FileInputStreamPtr* self)
    {
        *(sbyte*)((nint)self + 4) = 0;
        *(int*)self = 0;
    }

    /// <summary>
    /// Resets the fields without calling FreeMemoryStream.
    /// </summary>
    internal unsafe static void ClearMemoryStreamHolder(MemoryInputStreamPtr* self)
    {
        *(sbyte*)((nint)self + 4) = 0;
        *(int*)self = 0;
    }

    /// <summary>
    /// The body is empty, so the call has no effect.
    /// </summary>
    internal unsafe static void bgb(DDataSourceBase* self)
    {
    }

    internal unsafe static long GetFileInputStreamPosition(DFileInputStream* self)
    {
        return *(long*)((nint)self + 2008);
    }

    /// <summary>
    /// The memory position is stored as 32 bits and widened here.
    /// </summary>
    internal unsafe static long GetMemoryInputStreamPosition(DMemoryInputStream* self)
    {
        return *(int*)((nint)self + 1880);
    }

    /// <summary>
    /// The 64-bit size at offset 86 is used when positive; otherwise the 32-bit size at offset 8 is
    /// used. For example, 0 and 512 give 512.
    /// </summary>
    internal unsafe static long GetInputStreamSize(dtsInputStream* self)
    {
        return (*(long*)((nint)self + 86) > 0) ? *(long*)((nint)self + 86) : *(int*)((nint)self + 8);
    }

    internal unsafe static void GetInputStreamFileInfo(DInputStreamBase* self, dtsFileInfo* info)
    {
        CopyFileInfo(info, (dtsFileInfo*)((nint)self + 52));
    }

    internal unsafe static int GetMemoryInputStreamSize(DMemoryInputStream* self)
    {
        return *(int*)((nint)self + 1884);
    }

    internal unsafe static sbyte* StringSetPropertyBuffer(DStringSetProperty* self)
    {
        return StringSetBuffer((DStringSet*)self);
    }

    /// <summary>
    /// Widens each byte to a char with the same value. buffSize counts chars including the
    /// terminator, so at most buffSize - 1 are copied and the terminator is written only when
    /// buffSize &gt; 0. For example, "abc" with buffSize 3 gives "ab" and returns 2. With buffSize
    /// 0, nothing is written.
    /// </summary>
    internal unsafe static int AnsiToUnicode(char* dest, sbyte* aSource, int buffSize)
    {
        byte* src;
        int chars_transferred;
        src = (byte*)aSource;
        chars_transferred = 0;
        if (*src != 0)
        {
            while (buffSize > 1)
            {
                *(short*)dest = *src;
                dest = dest + 1;
                src = src + 1;
                --buffSize;
                ++chars_transferred;
                if (*src == 0)
                {
                    break;
                }
            }
        }

        if (buffSize > 0)
        {
            *(short*)dest = 0;
        }

        return chars_transferred;
    }

    /// <summary>
    /// Keeps only the low byte of each char, so 0x0141 becomes 0x41. The size rules match
    /// AnsiToUnicode: at most buffSize - 1 chars, then a terminator when room remains.
    /// </summary>
    internal unsafe static int UnicodeToAnsi(sbyte* aDest, char* source, int buffSize)
    {
        ushort cur;
        byte* dest;
        int chars_transferred;
        dest = (byte*)aDest;
        chars_transferred = 0;
        cur = *(ushort*)source;
        if (cur != 0)
        {
            while (buffSize > 1)
            {
                *(sbyte*)dest = (sbyte)cur;
                dest = dest + 1;
                source = source + 1;
                --buffSize;
                ++chars_transferred;
                cur = *(ushort*)source;
                if (cur == 0)
                {
                    break;
                }
            }
        }

        if (buffSize > 0)
        {
            *(sbyte*)dest = 0;
        }

        return chars_transferred;
    }

    /// <summary>
    /// The first byte is cleared before the CRT call, which succeeds when it returns 0. bufSize
    /// must leave room for the terminator. The other three converters follow the same pattern.
    /// </summary>
    internal unsafe static bool I32_to_A(int v, sbyte* buf, int bufSize, int radix)
    {
        *buf = 0;
        return _itoa_s(v, buf, (uint)bufSize, radix) == 0;
    }

    internal unsafe static bool U32_to_A(uint v, sbyte* buf, int bufSize, int radix)
    {
        *buf = 0;
        return _ultoa_s(v, buf, (uint)bufSize, radix) == 0;
    }

    internal unsafe static bool U64_to_A(ulong v, sbyte* buf, int bufSize, int radix)
    {
        *buf = 0;
        return _ui64toa_s(v, buf, (uint)bufSize, radix) == 0;
    }

    internal unsafe static bool I64_to_A(long v, sbyte* buf, int bufSize, int radix)
    {
        *buf = 0;
        return _i64toa_s(v, buf, (uint)bufSize, radix) == 0;
    }

    /// <summary>
    /// Returns null when either string is null or empty. At each start position, sub_length chars
    /// are compared case-insensitively. For example, "Hello" and "LL" return a pointer to index 2.
    /// </summary>
    internal unsafe static sbyte* stristr(sbyte* s, sbyte* sub)
    {
        if (sub != null && *sub != 0 && s != null && *s != 0)
        {
            sbyte* sub_end;
            sub_end = sub;
            do
            {
                sub_end = sub_end + 1;
            }
            while (*sub_end != 0);

            uint sub_length;
            sub_length = (uint)(int)((nint)sub_end - (nint)sub);
            do
            {
                if (_strnicmp(s, sub, sub_length) == 0)
                {
                    return s;
                }

                s = s + 1;
            }
            while (*s != 0);
        }

        return null;
    }

    /// <summary>
    /// Finds the last case-sensitive match by starting at end minus sub_length and stepping back to
    /// text. For example, "abcabc" and "bc" first test index 4 and return it. If sub is longer than
    /// text, the start lies before text and the loop never runs.
    /// </summary>
    internal unsafe static sbyte* strrstr(sbyte* text, sbyte* sub)
    {
        if (sub != null && *sub != 0 && text != null && *text != 0)
        {
            sbyte* rp;
            sbyte* p;
            sbyte* sub_end;
            sub_end = sub;
            do
            {
                sub_end = sub_end + 1;
            }
            while (*sub_end != 0);

            uint sub_length;
            sub_length = (uint)(int)((nint)sub_end - (nint)sub);
            rp = text;
            do
            {
                rp = rp + 1;
            }
            while (*rp != 0);
            p = rp - (int)sub_length;
            while ((nuint)(nint)p >= (nuint)(nint)text)
            {
                if (strncmp(p, sub, sub_length) == 0)
                {
                    return p;
                }

                --p;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns 1 for null, for an empty string, and for a string made only of spaces and codes
    /// 9–13. Any other char gives 0.
    /// </summary>
    internal unsafe static int wcsIsBlank(char* p)
    {
        if (p == null)
        {
            return 1;
        }

        ushort cur;
        cur = *(ushort*)p;
        while (cur != 0)
        {
            char c;
            c = (char)cur;
            bool ws;
            ws = c == ' ' || (c >= 9 && c <= 13);
            if (!ws)
            {
                return 0;
            }

            p = p + 1;
            cur = *(ushort*)p;
        }

        return 1;
    }

    /// <summary>
    /// cch counts chars, so it is doubled to bytes. memmove allows the source and destination to
    /// overlap.
    /// </summary>
    internal unsafe static void wcsmove(char* dest, char* source, int cch)
    {
        memmove(dest, source, (uint)(cch << 1));
    }

    internal unsafe static std.ostream* WriteString(std.ostream* @out, DString* s)
    {
        OstreamWriteText(@out, (sbyte*)*(int*)((nint)s + 12));
        return @out;
    }

    /// <summary>
    /// The length at offset 4 counts chars, so it is doubled to get the byte count.
    /// </summary>
    internal unsafe static std.ostream* WriteString(std.ostream* @out, DWString* ws)
    {
        OstreamWriteWide(@out, (char*)*(int*)ws, (uint)(*(int*)((nint)ws + 4) << 1));
        return @out;
    }

    /// <summary>
    /// The capacity is set to 0 before allocating, so a failed allocation leaves an empty string
    /// with no owned buffer. One extra byte holds the terminator. The length field at offset 4 is
    /// not touched here.
    /// </summary>
    internal unsafe static void AllocateString(DString* self, int aSize)
    {
        StringDestroy(self);
        *(int*)((nint)self + 8) = 0;
        void* buffer;
        buffer = NewArray((uint)(aSize + 1));
        *(int*)((nint)self + 12) = (int)buffer;
        if (buffer != null)
        {
            *(sbyte*)((nint)self + 16) = 1;
            *(sbyte*)buffer = 0;
            *(int*)((nint)self + 8) = aSize;
        }
    }

    /// <summary>
    /// Computes 5 × wchars + 12; for example, 10 gives 62.
    /// </summary>
    internal static int bgv(int wchars)
    {
        return wchars * 5 + 12;
    }

    /// <summary>
    /// A negative len means measure up to the terminator. Bytes above 127 and bytes 0–8 are
    /// rejected, while tab, newline and 127 pass. Empty text returns true.
    /// </summary>
    internal unsafe static bool IsAsciiText(sbyte* s, int len)
    {
        if (len < 0)
        {
            sbyte* p;
            p = s;
            if (*s != 0)
            {
                do
                {
                    p = p + 1;
                }
                while (*p != 0);
            }

            len = (int)((nint)p - (nint)s);
        }

        int i;
        byte* q;
        q = (byte*)s;
        i = 0;
        while (i < len)
        {
            byte c;
            c = *q;
            q = q + 1;
            if (c > 127)
            {
                return false;
            }

            if (c < 9)
            {
                return false;
            }

            ++i;
        }

        return true;
    }

    /// <summary>
    /// When bSkipSpaces is set, leading spaces and codes 9–13 are skipped. Then len(s) chars are
    /// compared case-insensitively. An empty s matches any string, because a count of 0 compares
    /// equal.
    /// </summary>
    internal unsafe static bool StringStartsWithNoCase(DString* self, sbyte* s, bool bSkipSpaces)
    {
        sbyte* ap;
        sbyte* p;
        sbyte c;
        ap = (sbyte*)*(int*)((nint)self + 12);
        if (bSkipSpaces)
        {
            c = *ap;
            while (c != 0)
            {
                bool ws;
                ws = c == 32 || (c >= 9 && c <= 13);
                if (!ws)
                {
                    break;
                }

                ap = ap + 1;
                c = *ap;
            }
        }

        p = s;
        if (*s != 0)
        {
            do
            {
                p = p + 1;
            }
            while (*p != 0);
        }

        int len;
        len = (int)((nint)p - (nint)s);
        return _strnicmp(ap, s, (uint)len) == 0;
    }

    /// <summary>
    /// Decodes length + 1 bytes so the terminator is converted too.
    /// </summary>
    internal unsafe static void GetWideText(DString* self, char* dest, int maxLen)
    {
        dtssUtf8Decode(dest, maxLen, (sbyte*)*(int*)((nint)self + 12), *(int*)((nint)self + 4) + 1, 0);
    }

    /// <summary>
    /// One char per byte plus the terminator. For example, length 5 gives 6 chars and 12 bytes. A
    /// char count above int.MaxValue saturates the byte request to all ones instead of wrapping to
    /// a small value. The caller owns the returned array.
    /// </summary>
    internal unsafe static char* GetWideText(DString* self)
    {
        char* return_value;
        char* text;
        uint chars;
        uint bytes;
        chars = (uint)(*(int*)((nint)self + 4) + 1);
        bytes = ((chars <= 2147483647U) ? (chars << 1) : 4294967295U);
        text = (char*)NewArray(bytes);
        {
            int text_chars;
            text_chars = *(int*)((nint)self + 4) + 1;
            dtssUtf8Decode(text, text_chars, (sbyte*)*(int*)((nint)self + 12), text_chars, 0);
        }

        return_value = text;
        return return_value;
    }

    /// <summary>
    /// When both strings share the same buffer pointer, including self-assignment, no copy is made.
    /// </summary>
    internal unsafe static DString* StringAssign(DString* self, DString* other)
    {
        if (*(int*)((nint)self + 12) != *(int*)((nint)other + 12))
        {
            StringCopy(self, other);
        }

        return self;
    }

    /// <summary>
    /// Uses capacity + 1 as the buffer size, matching the aSize + 1 bytes that AllocateString
    /// reserves.
    /// </summary>
    internal unsafe static void StringToUpper(DString* self)
    {
        _strupr_s((sbyte*)*(int*)((nint)self + 12), (uint)(*(int*)((nint)self + 8) + 1));
    }

    /// <summary>
    /// Skipped when the length is 0.
    /// </summary>
    internal unsafe static void StringToLower(DString* self)
    {
        if (*(int*)((nint)self + 4) > 0)
        {
            _strlwr_s((sbyte*)*(int*)((nint)self + 12), (uint)(*(int*)((nint)self + 8) + 1));
        }
    }

    /// <summary>
    /// A null or empty needle gives -1. Start positions run from offset up to length minus the
    /// needle length, inclusive: length 10 with a 3-byte needle tries up to index 7. An offset past
    /// that gives -1.
    /// </summary>
    internal unsafe static int FindNoCase(DString* self, sbyte* s, int offset)
    {
        if (s == null)
        {
            return -1;
        }

        int a_size;
        sbyte* p;
        p = s;
        if (*s != 0)
        {
            do
            {
                p = p + 1;
            }
            while (*p != 0);
        }

        a_size = (int)((nint)p - (nint)s);
        if (a_size == 0)
        {
            return -1;
        }

        int start_at;
        start_at = offset;
        while (start_at <= *(int*)((nint)self + 4) - a_size)
        {
            if (_strnicmp(s, (sbyte*)*(int*)((nint)self + 12) + start_at, (uint)a_size) == 0)
            {
                return start_at;
            }

            ++start_at;
        }

        return -1;
    }

    internal unsafe static int Find(DString* self, sbyte c)
    {
        // A zero char is refused because strchr would otherwise match the terminator.
        if (c == 0)
        {
            return -1;
        }

        sbyte* p;
        p = strchr((sbyte*)*(int*)((nint)self + 12), c);
        if (p != null)
        {
            return (int)((nint)p - *(int*)((nint)self + 12));
        }

        return -1;
    }

    /// <summary>
    /// Case-sensitive counterpart of FindNoCase, with the same null, empty and range rules.
    /// </summary>
    internal unsafe static int Find(DString* self, sbyte* s, int offset)
    {
        if (s == null)
        {
            return -1;
        }

        int a_size;
        sbyte* p;
        p = s;
        if (*s != 0)
        {
            do
            {
                p = p + 1;
            }
            while (*p != 0);
        }

        a_size = (int)((nint)p - (nint)s);
        if (a_size == 0)
        {
            return -1;
        }

        int start_at;
        start_at = offset;
        while (start_at <= *(int*)((nint)self + 4) - a_size)
        {
            if (strncmp(s, (sbyte*)*(int*)((nint)self + 12) + start_at, (uint)a_size) == 0)
            {
                return start_at;
            }

            ++start_at;
        }

        return -1;
    }

    /// <summary>
    /// Uses the same matching as strrstr, so a null or empty s gives -1.
    /// </summary>
    internal unsafe static int FindLast(DString* self, sbyte* s)
    {
        sbyte* b;
        b = strrstr((sbyte*)*(int*)((nint)self + 12), s);
        if (b != null)
        {
            return (int)((nint)b - *(int*)((nint)self + 12));
        }

        return -1;
    }

    /// <summary>
    /// Cuts at the first match, dropping the match and everything after it; for example,
    /// "key=value" with "=" becomes "key". With no match, the string is unchanged.
    /// </summary>
    internal unsafe static void TruncateAt(DString* self, sbyte* s)
    {
        sbyte* b;
        b = strstr((sbyte*)*(int*)((nint)self + 12), s);
        if (b != null)
        {
            StringTruncate(self, (int)((nint)b - *(int*)((nint)self + 12)));
        }
    }

    /// <summary>
    /// Cuts at the first occurrence of ch. With no occurrence, the string is unchanged.
    /// </summary>
    internal unsafe static void TruncateAt(DString* self, sbyte ch)
    {
        sbyte* pos;
        pos = strchr((sbyte*)*(int*)((nint)self + 12), ch);
        if (pos != null)
        {
            StringTruncate(self, (int)((nint)pos - *(int*)((nint)self + 12)));
        }
    }
}
