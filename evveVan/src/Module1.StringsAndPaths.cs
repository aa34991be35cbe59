/*
 * Provides in-place editing, searching, trimming and path tests for native string, wide-string,
 * filename, string-set and string-map structures, all through raw pointers. Many helpers read
 * fields at fixed byte offsets: 12 and 16 in a wide string, 12 in a string set, and 48, 60, 8 and
 * 88 in a map. Those offsets must match the native layouts. Text edits are built from
 * StringRemove, StringInsert and the append helpers. A map keeps each name and its value as two
 * adjacent elements of a string set embedded at offset 48, and most map edits rebuild its lookup
 * tables with StringMapBuildTables. Path predicates return 1 or 0 rather than bool.
 */
using System;
using System.Runtime;
using System.Runtime.InteropServices;

using size_t = System.UInt32;
using U1 = System.Byte;
using U8 = System.Byte;
using U2 = System.UInt16;
using U4 = System.UInt32;
using dtBool = System.Byte; // ** must mirror what DTSYS_BOOL_32BIT is set to!! **
using dtReserved = System.UInt32; // must mirror type that index.h defines for reserved values
using DTPOS = System.UInt32;
using UCHR = System.Byte;
using TEXT = System.SByte;
using WCHR = System.UInt16;
using WTEXT = System.Char;
using DSO = System.UInt32;
using DSHANDLE = System.UInt32;
using DSLIST = System.UInt32;
using DSWLIST = System.UInt32;

using SIZE64 = System.UInt64;
using va_list = VALIST_MARSHALER; // only used for pointers in this file

using qcomp = dt_qsort_cmp;
using qscmp = dt_qsort_cmp;

using str9size = dtStr9size.STR9SIZE;
using FEATURECODE = dtStr9size.STR9SIZE;
using BOOLCODE = dtStr9size.STR9SIZE;

partial class Module1
{
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsUtf8NoBreakSpace(TEXT* s)
    {
        // Because of short-circuiting, s[1] is read only when s[0] is 0xC2. A string whose first
        // byte is the terminator therefore stops after one read.
        return (U8)s[0] == 0xC2 && (U8)s[1] == 0xA0;
    }
    /// <summary>
    /// Removes leading ASCII whitespace only, counting bytes and then deleting them in a single StringRemove
    /// call from position 0.
    /// </summary>
    internal static unsafe void StringTrimStart(DString* a)
    {
        var s = a->Value;
        var numLeadingSpaces = 0;
        // Only bytes that _IsSpace accepts are counted, so a leading UTF-8 no-break space stays in
        // place; StringTrimStartUtf8 handles that case.
        while (_IsSpace(*(s)))
        {
            s++;
            numLeadingSpaces++;
        }
        // Nothing is removed when the first byte is not whitespace, so the string is left exactly
        // as it was.
        if (numLeadingSpaces > 0)
            StringRemove(a, 0, numLeadingSpaces);
    }
    /// <summary>
    /// Like StringTrimStart, but also treats the UTF-8 no-break space pair C2 A0 as leading whitespace,
    /// counting two bytes per pair. For "\xC2\xA0 x", 3 bytes are removed.
    /// </summary>
    internal static unsafe void StringTrimStartUtf8(DString* a)
    {
        var p = a->Value;
        var numLeadingSpaces = 0;
        var ch = *p;
        // The loop also stops at the terminator, so a string made only of whitespace is emptied.
        // For "  " the count is 2, and StringRemove(a, 0, 2) removes both bytes.
        while (ch != 0)
        {
            if (_IsSpace(ch))
            {
                numLeadingSpaces++;
                p = p + 1;
            }
            else if ((U8)ch == 0xC2 && (byte)*(p + 1) == 0xA0)
            {
                numLeadingSpaces += 2;
                p = p + 2;
            }
            else
                break;
            ch = *p;
        }
        if (numLeadingSpaces > 0)
            StringRemove(a, 0, numLeadingSpaces);
    }
    internal static unsafe void StringTrimBoth(DString* a) // trim whitespace
    {
        // Both steps use StringTrimStart and StringTrimEnd, so a leading no-break space pair is
        // not trimmed here.
        StringTrimEnd(a); // delete trailing spaces
        StringTrimStart(a);   // skip over leading spaces
    }
    internal static unsafe void StringUpdateLength(DString* a)
    {
        // Recomputes Length after code has written into Value directly. strnlen stops at
        // MaxLength, so a buffer with no zero in range gets Length equal to MaxLength.
        a->Length = (int)(strnlen(a->Value, (size_t)a->MaxLength));
    }
    internal static unsafe void WideStringCollapseSpaces(DWString* a) // collapse whitespace runs, skipping leading whitespace
    {
        WTEXT ch;
        bool prevCharIsWhitespace, isWhitespace;
        // The read and write pointers share one buffer. Each character read writes at most one
        // character, so writes never overtake reads.
        var newStr = a->Value;
        var writePtr = newStr;
        var readPtr = newStr;
        // A run of trailing whitespace still leaves one space. For "  a \t b  " the result is "a b
        // " with Length 4.
        prevCharIsWhitespace = true; // true because I want to skip over any initial leading space(s)
        ch = *(readPtr);
        while (ch != 0)
        {
            readPtr = readPtr + 1;
            // The unsigned wrap sends characters below 0x09 to huge values, so one comparison
            // covers tab through carriage return (0x09 to 0x0D). Space is checked separately.
            isWhitespace = (U4)(ch - 0x09) <= (0x0d - 0x09) || ch == 0x20; // tab, linefeed, return, ' ' etc..
            if (!isWhitespace)
            {
                *(writePtr) = ch;
                writePtr = writePtr + 1;
                prevCharIsWhitespace = false;
            }
            else
            {
                if (!prevCharIsWhitespace)
                {
                    prevCharIsWhitespace = true;
                    *(writePtr) = ' ';
                    writePtr = writePtr + 1;
                }
            }
            ch = *(readPtr);
        }
        *(writePtr) = '\0';
        // Length counts the characters kept, not the terminator written above.
        a->Length = (int)(writePtr - a->Value);
    }
    internal static unsafe void StringReplaceNoCase(DString* a, TEXT* from, TEXT* to)
    {
        var lenFrom = (int)(strend(from) - from);
        // Replacement is skipped entirely when 'to' contains 'from', ignoring case. Each pass
        // searches again from the start, so such a pair would match its own inserted text forever.
        if (stristr(to, from) == null)
        {
            // Because each search starts again from position 0, matches formed by a replacement
            // are also replaced. Replacing "ab" with "b" in "aab" gives "ab" and then "b".
            var found = stristr(a->Value, from);
            if (found != null)
            {
                do
                {
                    // The position is taken before the edits, and found is looked up again from
                    // a->Value afterwards. This way no pointer into the old text is reused after
                    // StringRemove and StringInsert change it.
                    var pos = (int)(found - a->Value);
                    StringRemove(a, pos, lenFrom); // delete the 'from' string
                    StringInsert(a, to, pos);      // insert the 'to' string in its place
                } while ((found = stristr(a->Value, from)) != null);
            }
        }
    }
    internal static unsafe DString* AppendNumber(DString* a, int i)
    {
        // Returns the same string so calls can be chained.
        StringAppend(a, i);
        return a;
    }
    internal static unsafe int StringToInt(DString* a)
    {
        return atol(a->Value);
    }
    internal static unsafe void StringAppendDate(DString* a, int y, int m, int d, TEXT sep)
    {
        // Writes year, month and day with widths 4, 2 and 2, placing sep between them and not
        // after the day.
        StringAppendZeroPadded(a, y, 4);       // y
        StringAppendChar(a, sep);
        StringAppendZeroPadded(a, m, 2);       // m
        StringAppendChar(a, sep);
        StringAppendZeroPadded(a, d, 2);       // d
    }
    internal static unsafe void StringAppendTime(DString* a, int h, int m, int s)
    {
        // Writes hours, minutes and seconds, each with width 2, separated by ':' characters.
        StringAppendZeroPadded(a, h, 2);       // h
        StringAppendChar(a, (TEXT)':');
        StringAppendZeroPadded(a, m, 2);       // m
        StringAppendChar(a, (TEXT)':');
        StringAppendZeroPadded(a, s, 2);       // s
    }
    internal static unsafe void WideStringDestroy(DWString* a)
    {
        // The wide string's buffer header starts at byte offset 12. Only that buffer is freed; the
        // Value and AllocatedLen fields are not reset here.
        FreeWideBuffer((WideBuffer*)((U8*)a + 12));
    }
    internal static unsafe char* WideStringToBstr(DWString* a)
    {
        // The explicit Length is passed, so the BSTR holds exactly Length characters. The caller
        // owns the result and releases it with SysFreeString.
        return SysAllocStringLen(a->Value, (U4)(a->Length));
    }
    internal static unsafe int WideStringFindNoCase(DWString* a, char* s, int offset)  // 0 for s means search value is zero-len string
    {
        // A null or empty search string returns -1 and is never reported as a match at offset.
        var retVal = -1;
        if (s != null)
        {
            var searchStrLen = (int)(strend(s) - s);
            if (searchStrLen > 0)
            {
                // The last start tried is Length - searchStrLen. For Length 5 and a match of 2
                // characters, positions offset through 3 are compared. An offset past that limit
                // returns -1.
                for (var pos = offset; pos <= a->Length - searchStrLen; pos++)
                {
                    if (_wcsnicmp(s, a->Value + pos, (U4)searchStrLen) == 0)
                    {
                        retVal = pos;
                        break;
                    }
                }
            }
        }
        return retVal;
    }
    /// <summary>
    /// Same as WideStringFindNoCase but case-sensitive.
    /// </summary>
    internal static unsafe int WideStringFind(DWString* a, char* s, int offset)  // 0 for s means search value is zero-len string
    {
        var retVal = -1;
        if (s != null)
        {
            var searchStrLen = (int)(strend(s) - s);
            if (searchStrLen > 0)
            {
                // The bounds are the same as in WideStringFindNoCase: the first exact match at or
                // after offset wins.
                for (var pos = offset; pos <= a->Length - searchStrLen; pos++)
                {
                    if (wcsncmp(s, a->Value + pos, (U4)searchStrLen) == 0)
                    {
                        retVal = pos;
                        break;
                    }
                }
            }
        }
        return retVal;
    }
    internal static unsafe void WideStringReserve(DWString* a, int newLen)
    {
        // Growth happens even when newLen equals AllocatedLen, so the buffer always keeps room for
        // newLen characters plus a terminator.
        if (a->AllocatedLen <= newLen)
        {
            var buf = (WideBuffer*)((U8*)a + 12);
            // GrowBuffer is asked for one extra slot, for the terminator. If it fails, the string
            // is left unchanged and nothing is reported.
            if (GrowBuffer(buf, newLen + 1) == 0)  // Reallocate the heap block
            {
                a->Value = *(WTEXT**)((U8*)a + 16);
                // The new pointer is reloaded from offset 16, and the capacity comes from the
                // header's first int minus one. With newLen 10, an 11-slot header gives
                // AllocatedLen 10.
                a->AllocatedLen = *(int*)buf - 1;
            }
        }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool WideStringTryReserve(DWString* a, int newLen)
    {
        // Unlike WideStringReserve, a newLen equal to AllocatedLen counts as enough here and does
        // not grow the buffer.
        if (a->AllocatedLen < newLen)
        {
            var buf = (WideBuffer*)((U8*)a + 12);
            if (GrowBuffer(buf, newLen + 1) != 0)  // Reallocate the heap block
                return false;
            a->Value = *(WTEXT**)((U8*)a + 16);
            a->AllocatedLen = *(int*)buf - 1;
        }
        return true;
    }
    internal static unsafe void WideStringToLower(DWString* a)
    {
        // The buffer size passed counts the terminator as well as Length characters. The
        // conversion is done in place.
        _wcslwr_s(a->Value, (size_t)a->Length + 1);
    }
    internal static unsafe void WideStringToUpper(DWString* a)
    {
        _wcsupr_s(a->Value, (size_t)a->Length + 1);
    }
    /// <summary>
    /// Wide, case-sensitive form of StringReplaceNoCase, with the same guard against 'to'
    /// containing 'from'.
    /// </summary>
    internal static unsafe void WideStringReplace(DWString* a, char* from, char* to)
    {
        var lenFrom = (int)(strend(from) - from);
        if (wcsstr(to, from) == null)
        {
            var found = wcsstr(a->Value, from);
            if (found != null)
            {
                // Each pass removes and inserts through a->Value and then searches the edited text
                // from its start, as in StringReplaceNoCase.
                do
                {
                    var pos = (int)(found - a->Value);
                    WideStringRemove(a, pos, lenFrom);   // delete the 'from' string
                    WideStringInsert(a, to, pos);        // insert the 'to' string in its place
                } while ((found = wcsstr(a->Value, from)) != null);
            }
        }
    }
    internal static unsafe void WideStringTrim(DWString* a)
    {
        // The order is start then end, the reverse of StringTrimBoth.
        WideStringTrimStart(a);
        WideStringTrimEnd(a);
    }
    internal static unsafe DWString* AppendNumber(DWString* a, int i)
    {
        WideStringAppend(a, i);
        return a;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool WideStringIsBlank(DWString* a)
    {
        // A null string, a null buffer and an empty string all count as blank.
        if (a == null)
            return true;
        var s = a->Value;
        if (s == null || *(s) == 0)
            return true;
        var ch = *(s);
        while (ch != 0)
        {
            // Only tab through carriage return and space are accepted. Any other control
            // character, such as 0x01, makes the string non-blank, and so does U+00A0.
            if (ch > 32)  // anything control/space related is 32 or less
                return false;
            else if (ch != 32
            && (U4)(ch - 0x09) > (0x0d - 0x09) // not tab-newline-vertical tab-formfeed-return range (0x09-0x0d)
            )
                return false;
            s = s + 1;
            ch = *(s);
        }
        return true;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool IsUnicodeSpace([MarshalAs(UnmanagedType.U2)] char ch) // IsWhiteSpace_WCHR
    {
        // Matches U+00A0, U+2000 through U+200A (the unsigned wrap sends lower characters out of
        // range), U+205F and U+3000. ASCII whitespace is not included.
        return ch == 160 || (U2)(ch - 0x2000) <= 10 || ch == 8287 || ch == 12288;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool WideStringIsUnicodeBlank(DWString* a)
    {
        if (a == null)
            return true;
        WTEXT ch;
        var s = a->Value;
        if (s == null || *(s) == 0)
            return true;
        ch = *(s);
        while (ch != 0)
        {
            // ASCII whitespace passes as in WideStringIsBlank. Other characters must be in the
            // IsUnicodeSpace set, which is repeated inline below.
            if (ch > 32  // anything control/space related is 32 or less
            || (ch != 32
            && (U4)(ch - 0x09) > (0x0d - 0x09))) // not tab-newline-vertical tab-formfeed-return range (0x09-0x0d)
            {
                if (ch != '\u00a0'
                    && (U2)(ch - 0x2000) > 10
                    && ch != '\u205f'
                    && ch != '\u3000')
                    return false;
            }
            s = s + 1;
            ch = *(s);
        }
        return true;
    }
    internal static unsafe void FilenameRemoveQuery(DFilename* a)
    {
        // Cuts at the first '?', so "a.txt?x=1" becomes "a.txt". The cast relies on DFilename
        // starting with the same fields as DString.
        var s = strchr(a->Value, '?');
        if (s != null)
        {
            var pos = (int)(s - a->Value);
            if (pos >= 0)
                StringTruncate((DString*)a, pos);
        }
    }
    internal static unsafe TEXT* FindNamePart(TEXT* fn, int fZeroLenOK)
    {
        // Returns the text after the last '\\' or '/', fn itself when there is no separator, and
        // null for null or empty input.
        if (fn != null && *fn != '\0')
        {
            var fnLen = (int)(strend(fn) - fn) - 1;
            // When fZeroLenOK is zero, the last character is not examined, so a trailing separator
            // is skipped. "a/b/" then gives "b/" rather than a pointer to the terminator, and a
            // one-character name gives null.
            if (fZeroLenOK == 0)
                fnLen--;
            if (fnLen < 0)
                return (TEXT*)0;
            else
            {
                for (var pos = fnLen; pos >= 0; pos--)
                {
                    var ch = *(pos + fn);
                    if (ch == (TEXT)'\\' || ch == (TEXT)'/')
                        return fn + pos + 1;
                }
            }
            return fn;
        }
        return (TEXT*)0;
    }
    /// <summary>
    /// A dot is added only if s does not start with one, so "txt" and ".txt" both append ".txt". An
    /// empty s appends a lone ".".
    /// </summary>
    internal static unsafe void FilenameAppendExtension(DFilename* a, TEXT* s)
    {
        if (*(s) != '.') // need a '.' separator
            StringAppendChar((DString*)a, (TEXT)'.');
        var t = strend(s);
        var extLen = (int)(t - s);
        StringAppend((DString*)a, s, extLen);
    }
    /// <summary>
    /// The tail is appended before the path is prefixed, so FilenamePrependPath sees the full tail when deciding on
    /// a delimiter.
    /// </summary>
    internal static unsafe void FilenameAddPathAndTail(DFilename* a, DString* path, DString* tail)
    {
        FilenameAppendComponent(a, tail); // append tail
        FilenamePrependPath(a, path); // insert ending path delimiter if needed; then add path prefix
    }
    internal static unsafe int IsUncPath(TEXT* s)
    {
        TEXT* punc;
        // Returns 1 only for at least four characters that start with two backslashes, where the
        // third is not a backslash and another backslash follows. "\\\\server\\share" gives 1,
        // "\\\\server" gives 0, and forward slashes never match.
        if (s != null && *(s) != 0)
        {
            if (strend(s) - s >= 4)
            {
                if (*(s) == '\\' && *((TEXT*)((U1*)s) + 1) == '\\')
                {
                    punc = s + 2;
                    if (*(punc) == '\\')
                        return 0;
                    return strchr(punc, '\\') != null ? 1 : 0;
                }
                return 0;
            }
        }
        return 0;
    }
    internal static unsafe int IsUncPath(WTEXT* s)
    {
        WTEXT* punc;
        // Applies the same rules as the narrow overload to wide text.
        if (s != null && *(s) != 0)
        {
            if (strend(s) - s >= 4)
            {
                if (*(s) == '\\' && *(s + 1) == '\\')
                {
                    punc = s + 2;
                    if (*(punc) == '\\')
                        return 0;
                    return wcschr(punc, '\\') != null ? 1 : 0;
                }
                return 0;
            }
        }
        return 0;
    }
    internal static unsafe int HasDrivePrefix(TEXT* s)
    {
        // Needs at least three characters: a letter (by Ascii_IsAlpha), a colon, then '\\' or '/'.
        // "C:\\" and "C:/x" match; "C:" and "C:x" do not.
        if (s != null && *(s) != 0)
        {
            if (strend(s) - s >= 3)
            {
                return Ascii_IsAlpha((char)*(s)) && *((TEXT*)((U1*)s) + 1) == ':' && ((*((TEXT*)((U1*)s) + 2) == '\\') || (*((TEXT*)((U1*)s) + 2) == '/')) ? 1 : 0;
            }
        }
        return 0;
    }
    /// <summary>
    /// Relative means no leading slash and none of the drive, \\\\ share or StartsWithDoubleSlash forms. s must be
    /// non-null because it is read before any check.
    /// </summary>
    internal static unsafe int IsRelativePath(TEXT* s)
    {
        // For example, "dir\\f" is relative, while "/x" and "C:/x" are not.
        if (*(s) == '\\' || *(s) == '/') // leading slash
            return 0;
        return HasDrivePrefix(s) == 0 && IsUncPath(s) == 0 && StartsWithDoubleSlash(s) == 0 ? 1 : 0;  // not "C:\"    // not "UNC-path"   // not "\\"
    }
    internal static unsafe int HasDrivePrefix(WTEXT* s)
    {
        if (s != null && *(s) != 0)
        {
            if (strend(s) - s >= 3)
            {
                return Ascii_IsAlpha(*(s)) && *(s + 1) == ':' && ((*(s + 2) == '\\') || (*(s + 2) == '/')) ? 1 : 0;
            }
        }
        return 0;
    }
    internal static unsafe int IsRelativePath(WTEXT* s)
    {
        // s must be non-null, as in the narrow form, because its first character is read before
        // any check.
        if (*(s) == '\\' || *(s) == '/') // leading slash
            return 0;
        return HasDrivePrefix(s) == 0 && IsUncPath(s) == 0 && StartsWithDoubleSlash(s) == 0 ? 1 : 0;  // not "C:\"    // not "UNC-path"   // not "\\"
    }
    internal static unsafe int IsParentDirName(TEXT* s)
    {
        TEXT* end;
        // Only the exact two-character name ".." matches; "..." and "../" return 0.
        return s != null && (end = strend(s)) - s == 2 && *s == '.' && *(s + 1) == '.' ? 1 : 0;
    }
    internal static unsafe int IsCurrentDirName(TEXT* s)
    {
        TEXT* end;
        // Only the exact name "." matches.
        return s != null && (end = strend(s)) - s == 1 && *s == '.' ? 1 : 0;
    }
    internal static unsafe int TokenizedFilenameCount(TokenizedFilename* a)
    {
        return a->NumElements;
    }
    internal static unsafe TEXT* TokenizedFilenameAt(TokenizedFilename* a, int iPos)
    {
        // Indexes outside 0 through NumElements - 1 return null instead of reaching StringSetAt.
        // The tokenized filename is used as a string set.
        return iPos < 0 || iPos >= a->NumElements ? (TEXT*)0 : StringSetAt((DStringSet*)a, iPos);
    }
    internal static unsafe int TokenizedFilenameFlags(TokenizedFilename* a)
    {
        // The flags are the int stored at byte offset 40 of the structure.
        return *(int*)((U8*)a + 40);
    }
    internal static unsafe void TokenizedFilenameClear(TokenizedFilename* a)
    {
        StringSetClear((DStringSet*)a);
    }
    internal static unsafe int StartsWithParentDir(TEXT* p)
    {
        // Matches a "..\\" or "../" prefix. Short-circuiting stops the reads at the terminator for
        // shorter strings, but p itself must be non-null.
        return *p == '.' && *(p + 1) == '.' && ((*(p + 2) == '\\') || (*(p + 2) == '/')) ? 1 : 0;
    }
    internal static unsafe int StringSetEquals(DStringSet* a, DStringSet* other)
    {
        // Sets with different counts are unequal. Two empty sets are equal.
        if (a->NumElements != other->NumElements)
            return 0;
        for (var ix = 0; ix < a->NumElements; ix++)
        {
            var otherStr = StringSetAt(other, ix);
            var thisStr = StringSetAt(a, ix);
            var thisChar = *thisStr;
            var otherChar = *otherStr;
            if (thisChar < otherChar)
                return 0;
            // diff lets one advancing pointer reach the matching character of both strings. Any
            // difference in either direction returns 0, and reaching a shared terminator moves on
            // to the next element.
            var diff = (int)(thisStr - otherStr);
            while (true)
            {
                if (thisChar > otherChar)
                    return 0;
                if (thisChar == 0)
                    break;
                otherStr = otherStr + 1;
                thisChar = *(diff + otherStr);
                otherChar = *otherStr;
                if (thisChar < otherChar)
                    return 0;
            }
        }
        return 1;
    }
    internal static unsafe void StringSetJoin(DStringSet* a, DString* dest, TEXT delimiter, TEXT quote)
    {
        // A zero delimiter means a space.
        if (delimiter == 0)
            delimiter = (TEXT)' ';
        for (var ix = 0; ix < a->NumElements; ix++)
        {
            if (ix > 0)
                StringAppendChar(dest, delimiter);
            // An element that contains the delimiter is wrapped in quote when quote is nonzero;
            // quote characters inside it are not escaped. Joining {"a","b c"} with delimiter 0 and
            // quote '"' gives a "b c".
            var needsQuoting = strchr(StringSetAt(a, ix), delimiter) != null;
            if (needsQuoting && quote != 0)
                StringAppendChar(dest, quote);
            var pStr = StringSetAt(a, ix);
            if (pStr != null)
            {
                var pStrEnd = strend(pStr);
                var pStrLen = (int)(pStrEnd - pStr);
                StringAppend(dest, pStr, pStrLen);
            }
            if (needsQuoting && quote != 0)
                StringAppendChar(dest, quote);
        }
    }
    internal static unsafe int StringListSize(TEXT* ptr)
    {
        var p = ptr;
        // Walks a list of zero-terminated strings that ends with an empty string.
        while (*(ptr) != 0)
            ptr = strend(ptr) + 1; // skip over to next string
        // The size counts the final zero. For "ab\0c\0\0" it is 6, and for a list holding only the
        // final zero it is 1.
        return (int)((UCHR*)ptr - (UCHR*)p + 1);
    }
    internal static unsafe void StringSetAddField(DStringSet* a, TEXT* f, TEXT* v)
    {
        // Both name and value are added, or neither. Pairs therefore stay adjacent, which
        // StringSetGetValue relies on.
        if (!strIsBlank(f) && !strIsBlank(v))
        {
            StringSetAdd(a, f, -1);
            StringSetAdd(a, v, -1);
        }
    }
    internal static unsafe void WideStringSetAddField(DWStringSet* a, TEXT* f, TEXT* v)
    {
        if (!strIsBlank(f) && !strIsBlank(v))
        {
            // Same rule as StringSetAddField, with the UTF-8 input converted into the wide set.
            WideStringSetAddUtf8(a, f);
            WideStringSetAddUtf8(a, v);
        }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool StringSetGetValue(DStringSet* a, TEXT* f, DString* v)
    {
        int ix;
        int ixNext;
        // The first element matching f with ASCII case ignored is taken, whatever its index, and
        // the element after it is returned as the value.
        var pos = StringSetFindNoCase(a, f);
        if (pos < 0)
            return false;

        ix = pos;
        ixNext = ix + 1;
        // A match in the last element has no value, so the result is false and v is left
        // untouched.
        if (ixNext >= a->NumElements)
            return false;
        else
        {
            StringAssign(v, StringSetAt(a, ixNext));
            return true;
        }
    }
    internal static unsafe int StringSetIntAt(DStringSet* a, int i)
    {
        var s = StringSetAt(a, i);
        // A blank element gives -1, so -1 cannot be told apart from a stored "-1".
        return strIsBlank(s) ? -1 : atol(s);
    }
    internal static unsafe void StringSetFreeBuffer(DStringSet* a)
    {
        if (a->p != null)
        {
            DeleteArray(a->p);
            // Setting p to null makes a second call do nothing.
            a->p = null;
        }
    }
    internal static unsafe int StringSetCount(DStringSet* a)
    {
        return a->NumElements;
    }
    internal static unsafe int StringSetFind(DStringSet* a, TEXT* s)
    {
        for (var ix = 0; ix < a->NumElements; ix++)
        {
            var str = StringSetAt(a, ix);
            // Exact, case-sensitive match; the first matching index wins. The first-character test
            // skips elements early, and the inner loop leaves on any difference. It returns only
            // when both strings end together.
            var curr = *s;
            var other = *str;
            if (curr >= other)
            {
                var diff = (int)(s - str);
                while (curr <= other)
                {
                    if (curr == 0)
                        return ix;
                    ++str;
                    curr = *(diff + str);
                    other = *str;
                    if (curr < other)
                        break;
                }
            }
        }
        return -1;
    }
    internal static unsafe int StringSetFindNoCase(DStringSet* a, TEXT* s)
    {
        for (var ix = 0; ix < a->NumElements; ix++)
        {
            var pStr = StringSetAt(a, ix);
            // First match with ASCII case ignored, or -1.
            if (Ascii_stricmp(s, pStr) == 0)
                return ix;
        }
        return -1;
    }
    internal static unsafe int StringSetFindPrefix(DStringSet* a, TEXT* s)
    {
        var searchStrEnd = strend(s);
        var searchStrLen = (U4)((U1*)searchStrEnd - (U1*)s);
        for (var ix = 0; ix < a->NumElements; ix++)
        {
            var pStr = StringSetAt(a, ix);
            // The compare length is the byte length of s, so "ab" matches "abc" but not "a". An
            // empty s matches the first element.
            if (strncmp(s, pStr, searchStrLen) == 0)
                return ix;
        }
        return -1;
    }
    /// <summary>
    /// Like StringSetFindPrefix, but the last element that starts with s wins.
    /// </summary>
    internal static unsafe int StringSetFindLastPrefix(DStringSet* a, TEXT* s) // find match by searching last to first string in set  
    {
        var searchStrEnd = strend(s);
        var searchStrLen = (int)((U1*)searchStrEnd - (U1*)s);
        // Scans from the last index down to 0.
        for (var ix = a->NumElements - 1; ix >= 0; ix--)
        {
            var pStr = StringSetAt(a, ix);
            if (strncmp(s, pStr, (U4)searchStrLen) == 0)
                return ix;
        }
        return -1;
    }
    internal static unsafe int StringSetFindPrefixNoCase(DStringSet* a, TEXT* s) // find match by searching first to last  
    {
        var searchStrEnd = strend(s);
        var searchStrLen = (U4)((U1*)searchStrEnd - (U1*)s);
        for (var ix = 0; ix < a->NumElements; ix++)
        {
            var pStr = StringSetAt(a, ix);
            // Same rules as StringSetFindPrefix, with case ignored by _strnicmp.
            if (_strnicmp(s, pStr, searchStrLen) == 0)
                return ix;
        }
        return -1;
    }
    internal static unsafe TEXT* StringSetBuffer(DStringSet* a)
    {
        // The 32-bit value at byte offset 12 is returned as the buffer address.
        return (TEXT*)*(int*)((U8*)a + 12);
    }
    internal static unsafe int StringSetAllocatedSize(DStringSet* a)
    {
        return a->BytesAllocated;
    }
    internal static unsafe void StringSetAdd(DStringSet* a, DStringSet* other)
    {
        // Appends every element of other in order. Duplicates are kept.
        for (var ix = 0; ix < other->NumElements; ix++)
            StringSetAdd(a, StringSetAt(other, ix), -1);
    }
    /// <summary>
    /// The map's string list sits at offset 48 and its raw buffer at 60; after copying, the lookup
    /// tables must be rebuilt by StringMapBuildTables.
    /// </summary>
    internal static unsafe DStringMap* StringMapAssign(DStringMap* a, DStringMap* other)
    {
        StringSetLoad((DStringSet*)((U8*)a + 48), *(TEXT**)((U8*)other + 60), -1); // copy the other map's strings
        StringMapBuildTables(a);
        return a;
    }
    internal static unsafe void CopyStringMap(DStringMap* a, DStringMap* other)
    {
        // Does the same work as StringMapAssign, with no return value.
        StringSetLoad((DStringSet*)((U8*)a + 48), *(TEXT**)((U8*)other + 60), -1); // copy the other map's strings
        StringMapBuildTables(a); // Build its tables
    }
    internal static unsafe void StringMapSet(DStringMap* a, TEXT* aName, TEXT* aValue, int valueLen)
    {
        // Removing first keeps a single pair for the name. The new pair goes at the end, so the
        // pair's position can change.
        StringMapRemove(a, aName);
        StringSetAdd((DStringSet*)((U8*)a + 48), aName, -1);
        StringSetAdd((DStringSet*)((U8*)a + 48), aValue, valueLen);
        StringMapBuildTables(a);  // Rebuild its tables
    }
    internal static unsafe void StringMapRemove(DStringMap* a, TEXT* aName)
    {
        var hasFound = StringMapFind(a, aName, 0);
        if (hasFound >= 0)
        {
            // A pair index is doubled to get the element index of its name. After the name is
            // removed, the value shifts down into the same index, so the same index is removed
            // twice. Pair 2 uses elements 4 and 5, and both go through index 4.
            var index = hasFound << 1;
            StringSetRemoveAt((DStringSet*)((U8*)a + 48), index);
            StringSetRemoveAt((DStringSet*)((U8*)a + 48), index);
            StringMapBuildTables(a);
        }
    }
    /// <summary>
    /// Appends without removing duplicates; with fBuildTables at zero the caller must call StringMapBuildTables
    /// before lookups.
    /// </summary>
    internal static unsafe void StringMapAdd(DStringMap* a, TEXT* aName, TEXT* aValue, int valueLen, int fBuildTables)
    {
        StringSetAdd((DStringSet*)((U8*)a + 48), aName, -1);
        StringSetAdd((DStringSet*)((U8*)a + 48), aValue, valueLen);
        if (fBuildTables != 0)
            StringMapBuildTables(a);
    }
    internal static unsafe void StringMapLoad(DStringMap* a, TEXT* buf, int aLen)
    {
        // aLen is passed through to StringSetLoad unchanged. The tables are rebuilt afterwards so
        // lookups see the loaded content.
        StringSetLoad((DStringSet*)((U8*)a + 48), buf, aLen);
        StringMapBuildTables(a);
    }
    internal static unsafe TEXT* StringMapBuffer(DStringMap* a)
    {
        // This is the same buffer pointer at offset 60 that StringMapAssign reads from the source
        // map.
        return *(TEXT**)((U8*)a + 60);
    }
    internal static unsafe int StringMapCount(DStringMap* a)
    {
        return a->NumPairs;
    }
    internal static unsafe int StringMapCountName(DStringMap* a, TEXT* name)
    {
        var count = 0;
        // The loop bound is the int at byte offset 88, and the entries come from the pointer array
        // at offset 8. Before entry ix is read, the array is grown if needed and NumPointers is
        // raised to cover ix.
        for (var ix = 0; ix < *(int*)((U8*)a + 88); ix++)
        {
            if (ix >= a->MaxPairs)
                ReserveStringArray((StringArray*)a, ix + 1);
            if (ix >= a->NumPointers)
                a->NumPointers = ix + 1;
            var pStr = (*(TEXT***)((U8*)a + 8))[ix];
            // Every entry equal to name, ignoring ASCII case, is counted.
            if (Ascii_stricmp(name, pStr) == 0)
                ++count;
        }
        return count;
    }
    internal static unsafe DWStringSet* CopyWideStringSet(DWStringSet* a, DWStringSet* other)
    {
        // Returns a so calls can be chained.
        WideStringSetAssign(a, other);
        return a;
    }
    /// <summary>
    /// Same pair rule as StringSetAddField, for wide strings.
    /// </summary>
    internal static unsafe void WideStringSetAddField(DWStringSet* a, WTEXT* f, WTEXT* v)
    {
        if (!strIsBlank(f) && !strIsBlank(v))
        {
            WideStringSetAdd(a, f, -1); // field name
            WideStringSetAdd(a, v, -1); // field value (string)
        }
    }
    internal static unsafe void WideStringSetJoin(DWStringSet* a, DWString* dest, [MarshalAs(UnmanagedType.U2)] char delimiter, [MarshalAs(UnmanagedType.U2)] char quote)
    {
        if (delimiter == 0)
            delimiter = ' ';
        for (var ix = 0; ix < a->NumElements; ix++)
        {
            if (ix > 0)
                WideStringAppendChar(dest, delimiter);
            // Same quoting rule as StringSetJoin, for wide text.
            var needsQuoting = wcschr(WideStringSetAt(a, ix), delimiter) != null;
            if (needsQuoting && quote != 0)
                WideStringAppendChar(dest, quote);
            var pStr = WideStringSetAt(a, ix);
            AppendWide(dest, pStr);
            if (needsQuoting && quote != 0)
                WideStringAppendChar(dest, quote);
        }
    }
    internal static unsafe int WideStringSetCount(DWStringSet* a)
    {
        return a->NumElements;
    }
    /// <summary>
    /// Wide form of StringSetFind.
    /// </summary>
    internal static unsafe int WideStringSetFind(DWStringSet* a, WTEXT* s)
    {
        for (var ix = 0; ix < a->NumElements; ix++)
        {
            var str = WideStringSetAt(a, ix);
            var curr = *s;
            var other = *str;
            if (curr >= other)
            {
                // Uses the same diff technique as StringSetFind, stepping one character at a time.
                var diff = (int)(s - str);
                while (curr <= other)
                {
                    if (curr == 0)
                        return ix;
                    str = str + 1;
                    curr = *(diff + str);
                    other = *str;
                    if (curr < other)
                        break;
                }
            }
        }
        return -1;
    }
    internal static unsafe int WideStringSetFindNoCase(DWStringSet* a, WTEXT* s)
    {
        for (var ix = 0; ix < a->NumElements; ix++)
        {
            var pStr = WideStringSetAt(a, ix);
            // First match with _wcsicmp, or -1.
            if (_wcsicmp(s, pStr) == 0)
                return ix;
        }
        return -1;
    }
    internal static unsafe int WideStringSetFindPrefix(DWStringSet* a, WTEXT* s)
    {
        var searchStrEnd = strend(s);
        // The byte distance is halved to get a character count, because WTEXT is two bytes wide.
        // For example, "ab" spans 4 bytes, giving 2.
        var searchStrLen = ((U4)((U1*)searchStrEnd - (U1*)s)) >> 1;
        for (var ix = 0; ix < a->NumElements; ix++)
        {
            var pStr = WideStringSetAt(a, ix);
            if (wcsncmp(s, pStr, searchStrLen) == 0)
                return ix;
        }
        return -1;
    }
    internal static unsafe WTEXT* WideStringSetBuffer(DWStringSet* a)
    {
        // The full pointer stored at byte offset 12 is returned.
        return *(WTEXT**)((U8*)a + 12);
    }
    internal static unsafe int WideStringSetAllocatedSize(DWStringSet* a)
    {
        return a->BytesAllocated;
    }
    internal static unsafe void WideStringSetAdd(DWStringSet* a, DWStringSet* other)
    {
        for (var ix = 0; ix < other->NumElements; ix++)
            WideStringSetAdd(a, WideStringSetAt(other, ix), -1);
    }
    internal static unsafe int UrlStartsWithDoubleSlash(DUrl* a)
    {
        // Any nonzero result from StartsWithDoubleSlash is turned into 1.
        return StartsWithDoubleSlash(a->URL) != 0 ? 1 : 0;
    }
}
