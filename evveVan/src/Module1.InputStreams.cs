/*
 * Reads and writes native engine structures at fixed byte offsets. The copy helpers work in three
 * ways: some copy a fixed byte count, some copy up to a size field stored in the structure itself,
 * and the string setters copy into bounded buffers. Reader and file-info helpers take the name,
 * dates and size out of an input stream embedded in a reader. GCHandle-backed roots keep managed
 * Stream, byte[] and DataSource objects reachable from native memory until they are freed. The
 * remaining helpers guard index-cache calls on a nonzero handle, copy job status in parts, and
 * pass index, merge and verify updates into one managed progress object before notifying a
 * handler.
 */
using evveVan.Engine;
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Zeroes the ten 32-bit fields at byte offsets 4 through 40 and leaves the field at offset 0
    /// as it was. GetResultsCount later reads one of these fields, offset 20, after UpdateCounts
    /// has refreshed it.
    /// </summary>
    internal unsafe static void InitSearchResults(dtsSearchResults* results)
    {
        *(int*)((IntPtr)results + 4) = 0;
        *(int*)((IntPtr)results + 8) = 0;
        *(int*)((IntPtr)results + 12) = 0;
        *(int*)((IntPtr)results + 16) = 0;
        *(int*)((IntPtr)results + 20) = 0;
        *(int*)((IntPtr)results + 24) = 0;
        *(int*)((IntPtr)results + 28) = 0;
        *(int*)((IntPtr)results + 32) = 0;
        *(int*)((IntPtr)results + 36) = 0;
        *(int*)((IntPtr)results + 40) = 0;
    }

    /// <summary>
    /// Passes a message on only when the job's Kind equals JobKindSearch, treating the job pointer
    /// as a NetSearchJob; messages from every other kind of job stop here.
    /// </summary>
    internal unsafe static void OnJobMessage(DJobBase* job, dtsMessage* message)
    {
        if (job->Kind == JobKindSearch)
            OnSearchJobMessage((NetSearchJob*)job, message);
    }

    internal unsafe static void OnJobError(DJobBase* job, int code, sbyte* arg1, sbyte* arg2, sbyte* arg3)
    {
    }

    internal unsafe static int OnJobQuery(DJobBase* job, int code, sbyte* arg1, sbyte* arg2, sbyte* arg3)
    {
        return 0;
    }

    /// <summary>
    /// Copies the zero-terminated string t into the buffer s of len bytes, writing at most len - 1
    /// characters followed by a terminator. Example: len 4 and t "abcdef" leave "abc" and a zero in
    /// s. When t is non-null the terminator is written even for len 0 or 1, because the loop breaks
    /// before copying anything; when t is null, s gets a terminator only if len is positive.
    /// </summary>
    internal unsafe static void CopyString(sbyte* s, sbyte* t, int len)
    {
        if (t != null)
        {
            if (s != null)
            {
                sbyte ch = *t;
                if (ch != 0)
                {
                    sbyte next;
                    // Because offset is t minus s, the loop reads the matching source byte as *(s
                    // + offset) while advancing only s.
                    int offset = (int)((long)(byte*)t - (long)(byte*)s);
                    do
                    {
                        int remaining = len;
                        len = len - 1;
                        // The loop stops when one byte of room is left, and the terminator written
                        // after it takes that byte.
                        if (remaining <= 1)
                        {
                            break;
                        }
                        *s = ch;
                        s = s + 1;
                        next = *(s + offset);
                        ch = next;
                    }
                    while (next != 0);
                }
                *s = 0;
            }
        }
        else if (s != null && len > 0)
        {
            *s = 0;
        }
    }

    /// <summary>
    /// A bookmark is copied as a fixed 21-byte block and carries no size field of its own.
    /// </summary>
    internal unsafe static dtsBookMark* CopyBookMark(dtsBookMark* bookMark, dtsBookMark* other)
    {
        memmove(bookMark, other, 21u);
        return bookMark;
    }

    /// <summary>
    /// Copies into a destination that has its own buffer. The byte count at offset 0 is clamped to
    /// the destination capacity at offset 4, and that many bytes move between the buffers whose
    /// 32-bit pointers sit at offset 8. Example: a source count of 500 and a capacity of 256 copy
    /// 256 bytes and store 256 as the count. The destination keeps its own buffer pointer and
    /// capacity. Only the int at offset 33 and the 21 bytes at offset 12 are copied as plain
    /// fields.
    /// </summary>
    internal unsafe static void CopyTextBlock(dtsTextBlock* block, dtsTextBlock* other)
    {
        int size = *(int*)other;
        int capacity = *(int*)((IntPtr)block + 4);
        int copySize;
        if (size <= capacity)
        {
            copySize = size;
        }
        else
        {
            copySize = capacity;
        }
        size = copySize;
        // No bytes move for a count of zero or less, but that count is still stored in the
        // destination.
        if (size > 0)
        {
            memmove((void*)*(int*)((IntPtr)block + 8), (void*)*(int*)((IntPtr)other + 8), (uint)size);
        }
        *(int*)block = size;
        *(int*)((IntPtr)block + 33) = *(int*)((IntPtr)other + 33);
        memmove((void*)((IntPtr)block + 12), (void*)((IntPtr)other + 12), 21u);
    }

    /// <summary>
    /// Passes 74 as the size used when either stream's size field is zero; CopySizedInputStream
    /// picks the actual copy length.
    /// </summary>
    internal unsafe static dtsInputStream* CopyInputStream(dtsInputStream* stream, dtsInputStream* other)
    {
        CopySizedInputStream(stream, other, 74);
        return stream;
    }

    /// <summary>
    /// Always stores the length in the 64-bit field at offset 86, and stores it in the 32-bit field
    /// at offset 8 only when it fits. Example: 3,000,000,000 is more than int.MaxValue, so offset 8
    /// becomes 0; readers such as GetReaderSize64 use the 64-bit field whenever it is positive.
    /// </summary>
    internal unsafe static void SetInputStreamSize(dtsInputStream* stream, long s)
    {
        *(long*)((IntPtr)stream + 86) = s;
        if (s > int.MaxValue)
        {
            *(int*)((IntPtr)stream + 8) = 0;
        }
        else
        {
            *(int*)((IntPtr)stream + 8) = (int)s;
        }
    }

    /// <summary>
    /// Reports every stream as valid without reading the pointer.
    /// </summary>
    internal unsafe static int InputStreamIsValid(dtsInputStream* stream)
    {
        return 1;
    }

    internal unsafe static dtsFileInfo* CopyFileInfo(dtsFileInfo* info, dtsFileInfo* other)
    {
        // Passes 1622 as the size used when either file info's size field at offset 1602 is zero.
        CopySizedFileInfo(info, other, 1622);
        return info;
    }

    /// <summary>
    /// Updates the 16-bit type id at offset 1554 and the 40-byte type name at offset 1558, and does
    /// nothing when the stored id already equals aTypeId. The stored id is read as unsigned, so a
    /// negative aTypeId never matches and is written again on every call.
    /// </summary>
    internal unsafe static void SetFileInfoTypeId(dtsFileInfo* info, int aTypeId, sbyte* aTypeName)
    {
        if (*(ushort*)((IntPtr)info + 1554) != aTypeId)
        {
            *(short*)((IntPtr)info + 1554) = (short)aTypeId;
            // A non-empty name from the caller is used first. Otherwise the name comes from
            // GetTypeName for the id.
            if (aTypeName != null && *aTypeName != 0)
            {
                // Forty bytes of room hold at most 39 characters plus the terminator.
                int remaining = 40;
                sbyte* target = (sbyte*)((IntPtr)info + 1558);
                sbyte* dest = target;
                if (target != null)
                {
                    // The distance from the target field to aTypeName lets *(dest + offset) read
                    // the source character that lines up with dest.
                    int offset = (int)((long)(byte*)aTypeName - (long)(byte*)target);
                    do
                    {
                        int left = remaining;
                        remaining = remaining - 1;
                        if (left <= 1)
                        {
                            break;
                        }
                        *dest = *(dest + offset);
                        dest = dest + 1;
                    }
                    while (*(dest + offset) != 0);
                    *dest = 0;
                }
            }
            else
            {
                int remaining = 40;
                // GetTypeName may return null; in that case the target field is set to an empty
                // string.
                sbyte* typeName = GetTypeName(aTypeId);
                sbyte* source = typeName;
                sbyte* target = (sbyte*)((IntPtr)info + 1558);
                sbyte* dest = target;
                if (typeName != null)
                {
                    if (target != null)
                    {
                        if (*typeName != 0)
                        {
                            do
                            {
                                int left = remaining;
                                remaining = remaining - 1;
                                if (left <= 1)
                                {
                                    break;
                                }
                                *dest = *source;
                                dest = dest + 1;
                                source = source + 1;
                            }
                            while (*source != 0);
                        }
                        *dest = 0;
                    }
                }
                else if (target != null)
                {
                    *target = 0;
                }
            }
        }
    }

    /// <summary>
    /// A recognition signature is copied as a fixed 14-byte block.
    /// </summary>
    internal unsafe static dtsRecognitionSignature* CopyRecognitionSignature(dtsRecognitionSignature* signature, dtsRecognitionSignature* other)
    {
        memmove(signature, other, 14u);
        return signature;
    }

    internal unsafe static dtsViewerInfo* CopyViewerInfo(dtsViewerInfo* info, dtsViewerInfo* other)
    {
        // Viewer info is copied as a fixed 247-byte block, which includes the name field at offset
        // 4 and the description field at offset 46.
        memmove(info, other, 247u);
        return info;
    }

    /// <summary>
    /// Writes s into the 40-byte description field at offset 46 and cuts it at 39 characters. A
    /// null or empty s leaves an empty string.
    /// </summary>
    internal unsafe static void SetViewerInfoDescription(dtsViewerInfo* info, sbyte* s)
    {
        int remaining = 40;
        sbyte* target = (sbyte*)((IntPtr)info + 46);
        sbyte* dest = target;
        if (s != null)
        {
            if (target != null)
            {
                if (*s != 0)
                {
                    // Same offset method as CopyString: dest + offset points at the source
                    // character that pairs with dest.
                    int offset = (int)((long)(byte*)s - (long)(byte*)target);
                    do
                    {
                        int left = remaining;
                        remaining = remaining - 1;
                        if (left <= 1)
                        {
                            break;
                        }
                        *dest = *(dest + offset);
                        dest = dest + 1;
                    }
                    while (*(dest + offset) != 0);
                }
                *dest = 0;
            }
        }
        else if (target != null)
        {
            *target = 0;
        }
    }

    /// <summary>
    /// Writes s into the 40-byte name field at offset 4, so a 50-character name is stored as its
    /// first 39 characters plus a terminator. A null or empty s leaves an empty string.
    /// </summary>
    internal unsafe static void SetViewerInfoName(dtsViewerInfo* info, sbyte* s)
    {
        int remaining = 40;
        sbyte* target = (sbyte*)((IntPtr)info + 4);
        sbyte* dest = target;
        if (s != null)
        {
            if (target != null)
            {
                if (*s != 0)
                {
                    int offset = (int)((long)(byte*)s - (long)(byte*)target);
                    do
                    {
                        int left = remaining;
                        remaining = remaining - 1;
                        if (left <= 1)
                        {
                            break;
                        }
                        *dest = *(dest + offset);
                        dest = dest + 1;
                    }
                    while (*(dest + offset) != 0);
                }
                *dest = 0;
            }
        }
        else if (target != null)
        {
            *target = 0;
        }
    }

    /// <summary>
    /// After the sized copy, the item size is worked out again so that both size fields agree with
    /// the destination's layout. A size field at offset 1602 below 2162 (compared unsigned) marks a
    /// layout without the 64-bit size at offset 2154. In that case the source size comes from the
    /// 32-bit field at offset 2134, and it does the same when the 64-bit value is zero.
    /// </summary>
    internal unsafe static dtsContainerItemInfo* CopyContainerItemInfo(dtsContainerItemInfo* info, dtsContainerItemInfo* other)
    {
        CopySizedContainerItemInfo(info, other, 2162);
        long size;
        if ((uint)(*(int*)((IntPtr)other + 1602)) < 2162u)
        {
            size = *(int*)((IntPtr)other + 2134);
        }
        else
        {
            long size64 = *(long*)((IntPtr)other + 2154);
            if (size64 != 0L)
            {
                size = size64;
            }
            else
            {
                size = *(int*)((IntPtr)other + 2134);
            }
        }
        // Only a destination whose size field is at least 2162 holds the 64-bit field; a smaller
        // one keeps only the 32-bit value.
        if ((uint)(*(int*)((IntPtr)info + 1602)) >= 2162u)
        {
            *(long*)((IntPtr)info + 2154) = size;
        }
        // A size of int.MaxValue or more stores 0 in the 32-bit field, so 2,147,483,647 stores 0
        // here. SetInputStreamSize keeps exactly int.MaxValue.
        if (size < int.MaxValue)
        {
            *(int*)((IntPtr)info + 2134) = (int)size;
        }
        else
        {
            *(int*)((IntPtr)info + 2134) = 0;
        }
        return info;
    }

    /// <summary>
    /// The reader holds its own copy of the stream at offset 4, so every reader accessor below adds
    /// 4 to the stream's offsets. The read position at offset 146 starts at zero.
    /// </summary>
    internal unsafe static void InitInputStreamReader(dtsInputStreamReader* reader, dtsInputStream* aStream)
    {
        CopySizedInputStream((dtsInputStream*)((IntPtr)reader + 4), aStream, 74);
        *(long*)((IntPtr)reader + 146) = 0L;
    }

    internal unsafe static dtsInputStream* GetReaderStream(dtsInputStreamReader* reader)
    {
        // Returns a pointer into the reader itself, so it stays valid only as long as the reader
        // does.
        return (dtsInputStream*)((IntPtr)reader + 4);
    }

    /// <summary>
    /// Uses the 64-bit size at stream offset 86 when it is positive, otherwise the 32-bit size at
    /// stream offset 8. Example: a 64-bit value of 0 and a 32-bit value of 4096 give 4096.
    /// </summary>
    internal unsafe static long GetReaderSize64(dtsInputStreamReader* reader)
    {
        long size64 = *(long*)((IntPtr)reader + 4 + 86);
        long result = ((size64 > 0) ? size64 : *(int*)((IntPtr)reader + 4 + 8));
        return result;
    }

    /// <summary>
    /// Makes the same choice as GetReaderSize64, then casts to int without a check. A 64-bit size
    /// of 5,000,000,000 keeps only its low 32 bits and returns 705,032,704.
    /// </summary>
    internal unsafe static int GetReaderSize(dtsInputStreamReader* reader)
    {
        long size64 = *(long*)((IntPtr)reader + 4 + 86);
        long size = ((size64 > 0) ? size64 : (*(int*)((IntPtr)reader + 4 + 8)));
        return (int)size;
    }

    internal unsafe static sbyte* GetReaderFilename(dtsInputStreamReader* reader)
    {
        // The stream's first field, at reader offset 4, is read as a 32-bit pointer to the file
        // name.
        return (sbyte*)*(int*)((IntPtr)reader + 4);
    }

    internal unsafe static dtsFileDate* GetReaderModified(dtsInputStreamReader* reader)
    {
        // The modified date is at stream offset 12 (reader offset 16), and the created date is
        // seven bytes later at reader offset 23. FillFileInfo copies both from these same offsets.
        return (dtsFileDate*)((IntPtr)reader + 16);
    }

    internal unsafe static dtsFileDate* GetReaderCreated(dtsInputStreamReader* reader)
    {
        return (dtsFileDate*)((IntPtr)reader + 23);
    }

    internal unsafe static long GetReaderPosition(dtsInputStreamReader* reader)
    {
        // This is the position that InitInputStreamReader sets to zero.
        return *(long*)((IntPtr)reader + 146);
    }

    /// <summary>
    /// Fills a file info from the reader. The file name goes into the first 512 bytes, a display
    /// name into the next 512, the dates to offsets 1028 and 1035, the size to offsets 1606 and
    /// 1024, and the byte at offset 1042 is cleared.
    /// </summary>
    internal unsafe static void FillFileInfo(dtsInputStreamReader* reader, dtsFileInfo* fi)
    {
        // Each 512-byte name field holds at most 511 characters plus a terminator.
        int remaining = 512;
        sbyte* source = (sbyte*)*(int*)((IntPtr)reader + 4);
        sbyte* dest = (sbyte*)fi;
        if (source != null)
        {
            if (fi != null)
            {
                sbyte ch = *source;
                if (ch != 0)
                {
                    do
                    {
                        int left = remaining;
                        remaining = remaining - 1;
                        if (left <= 1)
                        {
                            break;
                        }
                        *dest = ch;
                        dest = dest + 1;
                        source = source + 1;
                        ch = *source;
                    }
                    while (ch != 0);
                }
                *dest = 0;
            }
        }
        else if (fi != null)
        {
            *(sbyte*)fi = 0;
        }
        // The display-name pointer is at reader offset 46 (stream offset 42). When it is zero, the
        // file name is copied into the second field as well, so that field is never left with old
        // data.
        uint displayName = (uint)(*(int*)((IntPtr)reader + 46));
        if (displayName != 0u)
        {
            int displayRemaining = 512;
            sbyte* displaySource = (sbyte*)displayName;
            sbyte* displayDest = (sbyte*)((IntPtr)fi + 512);
            if (displayDest != null)
            {
                sbyte ch = *displaySource;
                if (ch != 0)
                {
                    do
                    {
                        int left = displayRemaining;
                        displayRemaining = displayRemaining - 1;
                        if (left <= 1)
                        {
                            break;
                        }
                        *displayDest = ch;
                        displayDest = displayDest + 1;
                        displaySource = displaySource + 1;
                        ch = *displaySource;
                    }
                    while (ch != 0);
                }
                *displayDest = 0;
            }
        }
        else
        {
            int nameRemaining = 512;
            sbyte* nameSource = (sbyte*)*(int*)((IntPtr)reader + 4);
            sbyte* nameDest = (sbyte*)((IntPtr)fi + 512);
            if (nameSource != null)
            {
                if (fi != null)
                {
                    sbyte ch = *nameSource;
                    if (ch != 0)
                    {
                        do
                        {
                            int left = nameRemaining;
                            nameRemaining = nameRemaining - 1;
                            if (left <= 1)
                            {
                                break;
                            }
                            *nameDest = ch;
                            nameDest = nameDest + 1;
                            nameSource = nameSource + 1;
                            ch = *nameSource;
                        }
                        while (ch != 0);
                    }
                    *nameDest = 0;
                }
            }
            else if (fi != null)
            {
                *(sbyte*)((IntPtr)fi + 512) = 0;
            }
        }
        // The modified and created dates sit seven bytes apart on both sides, which matches
        // GetReaderModified and GetReaderCreated.
        CopyFileDate((dtsFileDate*)((IntPtr)fi + 1028), (dtsFileDate*)((IntPtr)reader + 16));
        CopyFileDate((dtsFileDate*)((IntPtr)fi + 1035), (dtsFileDate*)((IntPtr)reader + 23));
        // Uses the same size choice as GetReaderSize64. The 32-bit copy at offset 1024 gets 0 when
        // the size is more than int.MaxValue, while offset 1606 keeps the full value.
        long size64 = *(long*)((IntPtr)reader + 4 + 86);
        long size;
        if (size64 > 0L)
        {
            size = size64;
        }
        else
        {
            size = *(int*)((IntPtr)reader + 4 + 8);
        }
        *(long*)((IntPtr)fi + 1606) = size;
        if (size > int.MaxValue)
        {
            *(int*)((IntPtr)fi + 1024) = 0;
        }
        else
        {
            *(int*)((IntPtr)fi + 1024) = (int)size;
        }
        *(sbyte*)((IntPtr)fi + 1042) = 0;
    }

    internal unsafe static void CopyDataSource(dtsDataSource* source, dtsDataSource* other)
    {
        // A data source keeps its size field at offset 0, and 48 is used when that field is zero.
        CopySizedDataSource(source, other, 48);
    }

    internal unsafe static void CopyEngineFunctions(dtsEngineFunctions* functions, dtsEngineFunctions* other)
    {
        // The engine function table is copied as a fixed 476-byte block.
        memmove(functions, other, 476u);
    }

    internal unsafe static void CopyDataSourceFileInfo(dtsDataSourceFileInfo* info, dtsDataSourceFileInfo* other)
    {
        // A data-source file info keeps its size field at offset 0, and 74 is used when that field
        // is zero.
        CopySizedDataSourceFileInfo(info, other, 74);
    }

    /// <summary>
    /// Copies the smaller of the two declared sizes, read from the int at offset 54, with zero
    /// meaning defaultSize, so neither structure is read or written past its own declared length.
    /// Example: a destination field of 0 (treated as 74) and a source field of 100 copy 74 bytes.
    /// </summary>
    internal unsafe static void CopySizedInputStream(dtsInputStream* dest, dtsInputStream* source, int defaultSize)
    {
        int destSize = *(int*)((IntPtr)dest + 54);
        int destEffective;
        if (destSize == 0)
        {
            destEffective = defaultSize;
        }
        else
        {
            destEffective = destSize;
        }
        int sourceSize = *(int*)((IntPtr)source + 54);
        int sourceEffective;
        if (sourceSize == 0)
        {
            sourceEffective = defaultSize;
        }
        else
        {
            sourceEffective = sourceSize;
        }
        int copySize;
        if (destEffective >= sourceEffective)
        {
            copySize = sourceEffective;
        }
        else
        {
            copySize = destEffective;
        }
        // The memmove overwrites the destination's size field with the source's value. Putting the
        // original value back, zero included, keeps that field describing the destination's own
        // layout.
        memmove(dest, source, (uint)copySize);
        *(int*)((IntPtr)dest + 54) = destSize;
    }

    /// <summary>
    /// Same rule for file info, with the size field at offset 1602. Example: a destination field of
    /// 1622 and a source field of 0 (treated as the default) copy 1622 bytes when the default is
    /// 1622.
    /// </summary>
    internal unsafe static void CopySizedFileInfo(dtsFileInfo* dest, dtsFileInfo* source, int defaultSize)
    {
        int destSize = *(int*)((IntPtr)dest + 1602);
        int destEffective;
        if (destSize == 0)
        {
            destEffective = defaultSize;
        }
        else
        {
            destEffective = destSize;
        }
        int sourceSize = *(int*)((IntPtr)source + 1602);
        int sourceEffective;
        if (sourceSize == 0)
        {
            sourceEffective = defaultSize;
        }
        else
        {
            sourceEffective = sourceSize;
        }
        int copySize;
        if (destEffective >= sourceEffective)
        {
            copySize = sourceEffective;
        }
        else
        {
            copySize = destEffective;
        }
        memmove(dest, source, (uint)copySize);
        *(int*)((IntPtr)dest + 1602) = destSize;
    }

    /// <summary>
    /// Container item info uses the same size-field offset, 1602, as file info;
    /// CopyContainerItemInfo passes 2162 as the default.
    /// </summary>
    internal unsafe static void CopySizedContainerItemInfo(dtsContainerItemInfo* dest, dtsContainerItemInfo* source, int defaultSize)
    {
        int destSize = *(int*)((IntPtr)dest + 1602);
        int destEffective;
        if (destSize == 0)
        {
            destEffective = defaultSize;
        }
        else
        {
            destEffective = destSize;
        }
        int sourceSize = *(int*)((IntPtr)source + 1602);
        int sourceEffective;
        if (sourceSize == 0)
        {
            sourceEffective = defaultSize;
        }
        else
        {
            sourceEffective = sourceSize;
        }
        int copySize;
        if (destEffective >= sourceEffective)
        {
            copySize = sourceEffective;
        }
        else
        {
            copySize = destEffective;
        }
        memmove(dest, source, (uint)copySize);
        *(int*)((IntPtr)dest + 1602) = destSize;
    }

    /// <summary>
    /// Here the size field is the first int of the structure. It is overwritten by the memmove and
    /// written back afterwards.
    /// </summary>
    internal unsafe static void CopySizedDataSource(dtsDataSource* dest, dtsDataSource* source, int defaultSize)
    {
        int destSize = *(int*)dest;
        int destEffective;
        if (destSize == 0)
        {
            destEffective = defaultSize;
        }
        else
        {
            destEffective = destSize;
        }
        int sourceSize = *(int*)source;
        int sourceEffective;
        if (sourceSize == 0)
        {
            sourceEffective = defaultSize;
        }
        else
        {
            sourceEffective = sourceSize;
        }
        int copySize;
        if (destEffective >= sourceEffective)
        {
            copySize = sourceEffective;
        }
        else
        {
            copySize = destEffective;
        }
        memmove(dest, source, (uint)copySize);
        *(int*)dest = destSize;
    }

    /// <summary>
    /// Same rule for data-source file info, with the size field also at offset 0.
    /// </summary>
    internal unsafe static void CopySizedDataSourceFileInfo(dtsDataSourceFileInfo* dest, dtsDataSourceFileInfo* source, int defaultSize)
    {
        int destSize = *(int*)dest;
        int destEffective;
        if (destSize == 0)
        {
            destEffective = defaultSize;
        }
        else
        {
            destEffective = destSize;
        }
        int sourceSize = *(int*)source;
        int sourceEffective;
        if (sourceSize == 0)
        {
            sourceEffective = defaultSize;
        }
        else
        {
            sourceEffective = sourceSize;
        }
        int copySize;
        if (destEffective >= sourceEffective)
        {
            copySize = sourceEffective;
        }
        else
        {
            copySize = destEffective;
        }
        memmove(dest, source, (uint)copySize);
        *(int*)dest = destSize;
    }

    /// <summary>
    /// When the size field is below 2162 (compared unsigned, so zero counts as below), only the
    /// 32-bit size at offset 2134 exists. Larger layouts use the 64-bit size at offset 2154 when it
    /// is nonzero. Example: size field 2162, 64-bit 0 and 32-bit 1000 return 1000.
    /// </summary>
    internal unsafe static long GetContainerItemSize(dtsContainerItemInfo* info)
    {
        if ((uint)(*(int*)((IntPtr)info + 1602)) < 2162u)
        {
            return *(int*)((IntPtr)info + 2134);
        }
        long size64 = *(long*)((IntPtr)info + 2154);
        if (size64 != 0L)
        {
            return size64;
        }
        return *(int*)((IntPtr)info + 2134);
    }

    /// <summary>
    /// Writes the 64-bit field only when the layout has it. The 32-bit field gets 0 for values of
    /// int.MaxValue and above, the same limit CopyContainerItemInfo uses.
    /// </summary>
    internal unsafe static void SetContainerItemSize(dtsContainerItemInfo* info, long v)
    {
        if ((uint)(*(int*)((IntPtr)info + 1602)) >= 2162u)
        {
            *(long*)((IntPtr)info + 2154) = v;
        }
        if (v < int.MaxValue)
        {
            *(int*)((IntPtr)info + 2134) = (int)v;
        }
        else
        {
            *(int*)((IntPtr)info + 2134) = 0;
        }
    }

    internal unsafe static dtsInputStream* MakeInputStream(InternalApiIndexJob.CInputStreamMaker* maker)
    {
        // Builds an engine input stream from the int at maker offset 1784. The owner pointer
        // returned by GetInputStreamMakerOwner sits just before it, at offset 1780.
        return MakeEngineInputStream(*(int*)((IntPtr)maker + 1784));
    }

    /// <summary>
    /// The holder is cleared before FreeInputStream runs on it, so FreeInputStream never sees leftover values. The owned
    /// flag is then set only for a non-null p.
    /// </summary>
    internal unsafe static InputStreamPtr* InitStreamHolder(InputStreamPtr* holder, DInputStreamBase* p)
    {
        *(sbyte*)((IntPtr)holder + 4) = 0;
        *(int*)holder = 0;
        FreeInputStream(holder);
        *(int*)holder = (int)p;
        // The holder stores the pointer at offset 0 and this owned flag in the byte at offset 4.
        int owned;
        if (p != null)
        {
            owned = 1;
        }
        else
        {
            owned = 0;
        }
        int ownedFlag = owned;
        *(sbyte*)((IntPtr)holder + 4) = (sbyte)ownedFlag;
        return holder;
    }

    internal unsafe static void ReleaseStreamHolder(InputStreamPtr* holder)
    {
        // Releasing goes through FreeInputStream, the same call InitStreamHolder makes on a holder
        // it has just cleared.
        FreeInputStream(holder);
    }

    /// <summary>
    /// Stores the value of a normal, unpinned GCHandle in the root's first 32-bit field, so the
    /// Stream stays reachable until FreeStreamRoot frees that handle.
    /// </summary>
    internal unsafe static StreamRoot* InitStreamRoot(StreamRoot* root, Stream t)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(t);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    [SpecialName]
    internal unsafe static StreamRoot* InitStreamRoot(StreamRoot* root, StreamRoot* r)
    {
        // Allocates a second handle to the same target, so each root frees its own handle. If the
        // two shared one handle, freeing one root would break the other.
        IntPtr sourceHandle = new IntPtr(*(int*)r);
        GCHandle gcHandle = (GCHandle)sourceHandle;
        IntPtr handle = (IntPtr)GCHandle.Alloc(gcHandle.Target);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeStreamRoot(StreamRoot* root)
    {
        // Frees the handle and zeroes the field. Each root set up by an InitStreamRoot overload
        // needs exactly one call here, and its target cannot be read afterwards.
        IntPtr handle = new IntPtr(*(int*)root);
        GCHandle gcHandle = (GCHandle)handle;
        gcHandle.Free();
        *(int*)root = 0;
    }

    /// <summary>
    /// Reuses the handle that root already has and only changes its target to r's Stream. Root must
    /// therefore hold a live handle, and nothing is allocated or freed.
    /// </summary>
    internal unsafe static StreamRoot* AssignStreamRoot(StreamRoot* root, StreamRoot* r)
    {
        IntPtr handle = default(IntPtr);
        Stream t = GetStreamRootTarget(r);
        handle = new IntPtr(*(int*)root);
        GCHandle gcHandle = (GCHandle)handle;
        gcHandle.Target = t;
        return root;
    }

    /// <summary>
    /// Same scheme for byte arrays. The handle is not pinned, so the garbage collector may still
    /// move the array, and its address is not fixed by this root.
    /// </summary>
    internal unsafe static BufferRoot* InitBufferRoot(BufferRoot* root, byte[] t)
    {
        IntPtr handle = (IntPtr)GCHandle.Alloc(t);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static void FreeBufferRoot(BufferRoot* root)
    {
        // Frees the array's handle and zeroes the field; each initialised buffer root needs
        // exactly one call here.
        IntPtr handle = new IntPtr(*(int*)root);
        GCHandle gcHandle = (GCHandle)handle;
        gcHandle.Free();
        *(int*)root = 0;
    }

    internal unsafe static BufferRoot* AssignBufferRoot(BufferRoot* root, BufferRoot* r)
    {
        // Changes the target of root's existing handle to r's array; root must already hold a live
        // handle.
        IntPtr handle = default(IntPtr);
        byte[] t = GetBufferRootTarget(r);
        handle = new IntPtr(*(int*)root);
        GCHandle gcHandle = (GCHandle)handle;
        gcHandle.Target = t;
        return root;
    }

    /// <summary>
    /// Drops the pointer and the owned flag without calling FreeInputStream, so the stream it held
    /// is not freed here.
    /// </summary>
    internal unsafe static void ClearStreamHolder(InputStreamPtr* holder)
    {
        *(sbyte*)((IntPtr)holder + 4) = 0;
        *(int*)holder = 0;
    }

    [SecuritySafeCritical]
    internal unsafe static Stream GetStreamRootTarget(StreamRoot* root)
    {
        IntPtr handle = new IntPtr(*(int*)root);
        GCHandle gcHandle = (GCHandle)handle;
        return (Stream)gcHandle.Target;
    }

    [SecuritySafeCritical]
    internal unsafe static byte[] GetBufferRootTarget(BufferRoot* root)
    {
        IntPtr handle = new IntPtr(*(int*)root);
        GCHandle gcHandle = (GCHandle)handle;
        return (byte[])gcHandle.Target;
    }

    internal unsafe static TypeId GetConvertJobTypeId(DFileConvertJob* job)
    {
        // Reads the int at offset 764 as a TypeId; it is separate from the type set by
        // SetConvertJobType at offset 752.
        return (TypeId)(*(int*)((IntPtr)job + 764));
    }

    internal unsafe static dtsErrorInfo* GetJobErrorInfo(DJobBase* job)
    {
        // The error info is part of the job, at offset 8, so the pointer is valid only while the
        // job is.
        return (dtsErrorInfo*)((IntPtr)job + 8);
    }

    internal unsafe static void CopyExtractionOptions(DExtractionOptions* options, DExtractionOptions* other)
    {
        // Takes the options struct embedded at offset 236 of other and applies it through
        // SetExtractionOptionsStruct.
        SetExtractionOptionsStruct(options, (dtsExtractionOptions*)((IntPtr)other + 236));
    }

    internal unsafe static dtsExtractionOptions* GetExtractionOptionsStruct(DExtractionOptions* options)
    {
        return (dtsExtractionOptions*)((IntPtr)options + 236);
    }

    /// <summary>
    /// Copies the options into the DExtractionOptions embedded at job offset 792, then stores at
    /// offset 776 a 32-bit pointer to offset 1028. Since 1028 is 792 + 236, that pointer refers to
    /// the options struct inside the job's own copy.
    /// </summary>
    internal unsafe static void SetConvertJobExtractionOptions(DFileConvertJob* job, DExtractionOptions* opts)
    {
        SetExtractionOptionsStruct((DExtractionOptions*)((IntPtr)job + 792), (dtsExtractionOptions*)((IntPtr)opts + 236));
        *(int*)((IntPtr)job + 776) = (int)((IntPtr)job + 1028);
    }

    /// <summary>
    /// The flags are the int at offset 240, four bytes past the start of the embedded struct at
    /// offset 236.
    /// </summary>
    internal unsafe static void SetExtractionOptionsFlags(DExtractionOptions* options, int f)
    {
        *(int*)((IntPtr)options + 240) = f;
    }

    /// <summary>
    /// The document id is the int at job offset 756, which GetConvertJobDocId reads back.
    /// </summary>
    internal unsafe static void SetConvertJobDocId(DFileConvertJob* job, int docId)
    {
        *(int*)((IntPtr)job + 756) = docId;
    }

    /// <summary>
    /// The job type is the int at job offset 752, which GetConvertJobType reads back.
    /// </summary>
    internal unsafe static void SetConvertJobType(DFileConvertJob* job, int t)
    {
        *(int*)((IntPtr)job + 752) = t;
    }

    internal unsafe static int GetConvertJobType(DFileConvertJob* job)
    {
        return *(int*)((IntPtr)job + 752);
    }

    internal unsafe static int GetConvertJobDocId(DFileConvertJob* job)
    {
        return *(int*)((IntPtr)job + 756);
    }

    /// <summary>
    /// An index at offset 488 below zero means there is no current item, and null is returned.
    /// Otherwise the 32-bit pointer at offset 239 is returned.
    /// </summary>
    internal unsafe static int* GetCurrentResultsItem(DSearchResults* results)
    {
        if (*(int*)((IntPtr)results + 488) > -1)
        {
            return (int*)*(int*)((IntPtr)results + 239);
        }
        return null;
    }

    internal unsafe static int* GetCurrentResultsItemOrNull(DSearchResults* results)
    {
        // Returns the same result as GetCurrentResultsItem.
        int* result = ((*(int*)((IntPtr)results + 488) > -1) ? (int*)*(int*)((IntPtr)results + 239) : null);
        return result;
    }

    internal unsafe static int GetResultsCount(dtsSearchResults* results)
    {
        // Counts are refreshed first so that the value read from offset 20 is current.
        UpdateCounts(results, 0);
        return *(int*)((IntPtr)results + 20);
    }

    internal unsafe static DStringProperty* GetResultsStringProperty(DSearchResults* results)
    {
        // LoadDocInfoStrings fills in the strings before the property at offset 604 is returned.
        LoadDocInfoStrings(results);
        return (DStringProperty*)((IntPtr)results + 604);
    }

    internal unsafe static string StringPropertyToString(DStringProperty* property)
    {
        // The property's storage starts with a DString, which is converted directly.
        DString* value = (DString*)property;
        return ToNetString(value);
    }

    /// <summary>
    /// Destroys the options in every case. Bit 0 of flags also frees their memory: flags 1 destroys
    /// and deletes, and flags 0 only destroys, as for an embedded object.
    /// </summary>
    internal unsafe static void* DeleteOptions(DOptions* options, uint flags)
    {
        DestroyOptions(options);
        if ((flags & 1u) != 0)
        {
            delete(options);
        }
        return options;
    }

    /// <summary>
    /// Frees the error info's buffers in every case, and deletes the structure itself only when bit
    /// 0 of flags is set.
    /// </summary>
    internal unsafe static void* DeleteErrorInfo(dtsErrorInfo* info, uint flags)
    {
        FreeErrorInfoBuffers(info);
        if ((flags & 1u) != 0)
        {
            delete(info);
        }
        return info;
    }

    /// <summary>
    /// An index cache keeps its native handle at offset 4 and an ownership byte at offset 0. The
    /// handle is freed only when both are set, but both fields are cleared whenever the handle is
    /// nonzero. A cache that did not own its handle therefore forgets it without freeing it, and a
    /// second call does nothing.
    /// </summary>
    internal unsafe static void FreeIndexCache(dtsIndexCache* cache)
    {
        if (*(int*)((IntPtr)cache + 4) != 0)
        {
            if (*(byte*)cache != 0)
            {
                dtsIndexCache_Free((void*)(uint)(*(int*)((IntPtr)cache + 4)));
            }
            *(int*)((IntPtr)cache + 4) = 0;
            *(sbyte*)cache = 0;
        }
    }

    internal unsafe static void GetIndexCacheStatus(dtsIndexCache* cache, dtsIndexCacheStatus* status)
    {
        // With no handle the call is skipped and status is left as it was.
        if (*(int*)((IntPtr)cache + 4) != 0)
        {
            dtsIndexCache_GetStatus((void*)(uint)(*(int*)((IntPtr)cache + 4)), status);
        }
    }

    internal unsafe static void SetIndexCacheOptions(dtsIndexCache* cache, dtsIndexCacheOptions* options)
    {
        // Options are ignored while the cache has no handle.
        if (*(int*)((IntPtr)cache + 4) != 0)
        {
            dtsIndexCache_SetOptions((void*)(uint)(*(int*)((IntPtr)cache + 4)), options);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool CloseCachedIndex(dtsIndexCache* cache, sbyte* filenamePattern)
    {
        // Returns false without calling the engine when there is no handle.
        if (*(int*)((IntPtr)cache + 4) != 0)
        {
            return dtsIndexCache_CloseIndex((void*)(uint)(*(int*)((IntPtr)cache + 4)), filenamePattern) != 0;
        }
        return false;
    }

    internal unsafe static void* GetOpenIndexes(dtsIndexCache* cache)
    {
        // Returns null when the cache has no handle.
        if (*(int*)((IntPtr)cache + 4) != 0)
        {
            return dtsIndexCache_GetOpenIndexes((void*)(uint)(*(int*)((IntPtr)cache + 4)));
        }
        return null;
    }

    /// <summary>
    /// Starts with no handle and no ownership, which every other index-cache helper treats as an
    /// empty cache.
    /// </summary>
    internal unsafe static void InitIndexCache(dtsIndexCache* cache)
    {
        *(sbyte*)cache = 0;
        *(int*)((IntPtr)cache + 4) = 0;
    }

    internal unsafe static void DestroyIndexCache(dtsIndexCache* cache)
    {
        // Uses the same release steps as FreeIndexCache, so calling it again does nothing.
        if (*(int*)((IntPtr)cache + 4) != 0)
        {
            if (*(byte*)cache != 0)
            {
                dtsIndexCache_Free((void*)(uint)(*(int*)((IntPtr)cache + 4)));
            }
            *(int*)((IntPtr)cache + 4) = 0;
            *(sbyte*)cache = 0;
        }
    }

    internal unsafe static void* DeleteIndexCache(dtsIndexCache* cache, uint flags)
    {
        // Uses the same release steps as FreeIndexCache, then frees the cache structure itself
        // when bit 0 of flags is set.
        if (*(int*)((IntPtr)cache + 4) != 0)
        {
            if (*(byte*)cache != 0)
            {
                dtsIndexCache_Free((void*)(uint)(*(int*)((IntPtr)cache + 4)));
            }
            *(int*)((IntPtr)cache + 4) = 0;
            *(sbyte*)cache = 0;
        }
        if ((flags & 1u) != 0)
        {
            delete(cache);
        }
        return cache;
    }

    /// <summary>
    /// Job status holds index progress at offset 0, merge status at 420 and verify status at 552.
    /// The ints at 684, 688 and 692 mark which parts are present, the int at 696 is compared by
    /// lazy copies, and the int at 700 is copied along with them. All of these are cleared.
    /// </summary>
    internal unsafe static void ClearJobStatus(InternalApiIndexJob.CJobStatus* status)
    {
        ClearIndexProgress((InternalApiIndexJob.CIndexProgressWithBuffers*)status);
        ClearMergeStatus((InternalApiIndexJob.CMergeStatusWithBuffers*)((IntPtr)status + 420));
        ClearVerifyStatus((InternalApiIndexJob.CVerifyStatusWithBuffers*)((IntPtr)status + 552));
        *(int*)((IntPtr)status + 688) = 0;
        *(int*)((IntPtr)status + 692) = 0;
        *(int*)((IntPtr)status + 684) = 0;
        *(int*)((IntPtr)status + 700) = 0;
        *(int*)((IntPtr)status + 696) = 0;
    }

    internal unsafe static void CopyJobStatus(InternalApiIndexJob.CJobStatus* status, InternalApiIndexJob.CJobStatus* other, int fLazy)
    {
        // With fLazy nonzero, nothing is copied unless the values at offset 696 differ. Example:
        // fLazy 1 and 7 at offset 696 on both sides copies nothing. The presence flags are copied
        // first because they decide which of the three parts follow, and offset 696 is updated
        // last.
        if (fLazy == 0 || *(int*)((IntPtr)status + 696) != *(int*)((IntPtr)other + 696))
        {
            *(int*)((IntPtr)status + 684) = *(int*)((IntPtr)other + 684);
            *(int*)((IntPtr)status + 688) = *(int*)((IntPtr)other + 688);
            *(int*)((IntPtr)status + 692) = *(int*)((IntPtr)other + 692);
            *(int*)((IntPtr)status + 700) = *(int*)((IntPtr)other + 700);
            if (*(int*)((IntPtr)status + 684) != 0)
            {
                CopyIndexProgress((InternalApiIndexJob.CIndexProgressWithBuffers*)status, (dtsIndexProgressInfo*)other);
            }
            if (*(int*)((IntPtr)status + 688) != 0)
            {
                CopyMergeStatus((InternalApiIndexJob.CMergeStatusWithBuffers*)((IntPtr)status + 420), (dtsMergeStatusInfo*)((IntPtr)other + 420));
            }
            if (*(int*)((IntPtr)status + 692) != 0)
            {
                CopyVerifyStatus((InternalApiIndexJob.CVerifyStatusWithBuffers*)((IntPtr)status + 552), (dtsVerifyStatusInfo*)((IntPtr)other + 552));
            }
            *(int*)((IntPtr)status + 696) = *(int*)((IntPtr)other + 696);
        }
    }

    internal unsafe static void OnIndexProgress(InternalApiIndexJob.CApiIndexJob* job, dtsIndexProgressInfo* info)
    {
    }

    internal unsafe static void OnMergeStatus(InternalApiIndexJob.CApiIndexJob* job, dtsMergeStatusInfo* info)
    {
    }

    internal unsafe static void OnVerifyStatus(InternalApiIndexJob.CApiIndexJob* job, dtsVerifyStatusInfo* info)
    {
    }

    internal unsafe static void OnJobIdle(InternalApiIndexJob.CApiIndexJob* job)
    {
    }

    internal unsafe static void* GetInputStreamMakerOwner(InternalApiIndexJob.CInputStreamMaker* maker)
    {
        // Reads the owner as the 32-bit pointer at maker offset 1780.
        return (void*)*(int*)((IntPtr)maker + 1780);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool GetNetDataSourceError(evveVan.Engine.CNetDataSource* source, DString* dest)
    {
        // The byte at offset 226 says whether an error is present. When it is set, the text whose
        // pointer is at 240 (228 + 12) and whose length is at 232 (228 + 4) is appended to dest.
        // Dest's existing contents are kept, not replaced.
        if (*(byte*)((IntPtr)source + 226) != 0)
        {
            StringAppend(dest, (sbyte*)*(int*)((IntPtr)source + 228 + 12), *(int*)((IntPtr)source + 228 + 4));
        }
        return *(byte*)((IntPtr)source + 226) != 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool GetIndexJobDataSourceError(CApiIndexJobForNet* job, DString* dest)
    {
        // The data source is embedded at job offset 4728, so the flag and text are read with the
        // same offsets as GetNetDataSourceError, shifted by 4728.
        if (*(byte*)((IntPtr)job + 4728 + 226) != 0)
        {
            StringAppend(dest, (sbyte*)*(int*)((IntPtr)job + 4728 + 228 + 12), *(int*)((IntPtr)job + 4728 + 228 + 4));
        }
        return *(byte*)((IntPtr)job + 4728 + 226) != 0;
    }

    internal unsafe static void OnIndexJobProgress(CApiIndexJobForNet* job, dtsIndexProgressInfo* info)
    {
        // The job keeps a root for the status handler at offset 4712 and a root for a managed
        // progress object at offset 4720. Progress is copied into that object and the handler is
        // then notified; both steps are skipped when the handler is null.
        CApiIndexJobForNet* callback = (CApiIndexJobForNet*)((IntPtr)job + 4712);
        if (GetIndexStatusHandlerRootTarget((IndexStatusHandlerRoot*)callback) != null)
        {
            CopyIndexJobProgress(job, info);
            GetIndexStatusHandlerRootValue((IndexStatusHandlerRoot*)callback).OnProgressUpdate(GetIndexProgressInfoRootTarget((IndexProgressInfoRoot*)((IntPtr)job + 4720)));
        }
    }

    internal unsafe static void OnIndexJobMergeStatus(CApiIndexJobForNet* job, dtsMergeStatusInfo* info)
    {
        CApiIndexJobForNet* progress;
        CApiIndexJobForNet* callback = (CApiIndexJobForNet*)((IntPtr)job + 4712);
        if (GetIndexStatusHandlerRootTarget((IndexStatusHandlerRoot*)callback) != null)
        {
            // Merge status is copied by InternalIndexJobUtil.CopyInfo into the same progress
            // object that index progress uses. The handler therefore gets that same object through
            // OnProgressUpdate for this kind of update too.
            progress = (CApiIndexJobForNet*)((IntPtr)job + 4720);
            InternalIndexJobUtil.CopyInfo(GetIndexProgressInfoRootTarget((IndexProgressInfoRoot*)progress), info);
            GetIndexStatusHandlerRootValue((IndexStatusHandlerRoot*)callback).OnProgressUpdate(GetIndexProgressInfoRootTarget((IndexProgressInfoRoot*)progress));
        }
    }

    internal unsafe static void OnIndexJobVerifyStatus(CApiIndexJobForNet* job, dtsVerifyStatusInfo* info)
    {
        CApiIndexJobForNet* progress;
        CApiIndexJobForNet* callback = (CApiIndexJobForNet*)((IntPtr)job + 4712);
        if (GetIndexStatusHandlerRootTarget((IndexStatusHandlerRoot*)callback) != null)
        {
            // Verify status goes into the same shared progress object before the handler is
            // notified.
            progress = (CApiIndexJobForNet*)((IntPtr)job + 4720);
            InternalIndexJobUtil.CopyInfo(GetIndexProgressInfoRootTarget((IndexProgressInfoRoot*)progress), info);
            GetIndexStatusHandlerRootValue((IndexStatusHandlerRoot*)callback).OnProgressUpdate(GetIndexProgressInfoRootTarget((IndexProgressInfoRoot*)progress));
        }
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static StreamRoot* InitStreamRoot(StreamRoot* root)
    {
        // Allocates a handle whose target is null, so AssignStreamRoot can later retarget it. The
        // handle still needs FreeStreamRoot.
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    [SecuritySafeCritical]
    internal unsafe static Stream GetStreamRootValue(StreamRoot* root)
    {
        // Returns the same result as GetStreamRootTarget.
        IntPtr handle = new IntPtr(*(int*)root);
        GCHandle gcHandle = (GCHandle)handle;
        return (Stream)gcHandle.Target;
    }

    [SecuritySafeCritical]
    [DebuggerStepThrough]
    internal unsafe static BufferRoot* InitBufferRoot(BufferRoot* root)
    {
        // Allocates an empty handle so that AssignBufferRoot can retarget it without allocating.
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    [SecurityCritical]
    [DebuggerStepThrough]
    internal unsafe static BufferRoot* AssignBufferRoot(BufferRoot* root, byte[] t)
    {
        // Sets root's existing handle to t directly. Root must have been set up by an
        // InitBufferRoot overload.
        IntPtr handle = new IntPtr(*(int*)root);
        GCHandle gcHandle = (GCHandle)handle;
        gcHandle.Target = t;
        return root;
    }

    [DebuggerStepThrough]
    [SecuritySafeCritical]
    internal unsafe static DataSourceRoot* InitDataSourceRoot(DataSourceRoot* root)
    {
        // Allocates a handle with a null target for a DataSource that is assigned later.
        IntPtr handle = (IntPtr)GCHandle.Alloc(null);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    internal unsafe static DataSourceRoot* InitDataSourceRoot(DataSourceRoot* root, evveVan.Engine.DataSource t)
    {
        // Keeps the DataSource reachable through a normal handle stored in the root's first 32-bit
        // field.
        IntPtr handle = (IntPtr)GCHandle.Alloc(t);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }

    [SpecialName]
    internal unsafe static DataSourceRoot* InitDataSourceRoot(DataSourceRoot* root, DataSourceRoot* r)
    {
        // Gives the new root its own handle to r's target, so each root is freed on its own.
        IntPtr sourceHandle = new IntPtr(*(int*)r);
        GCHandle gcHandle = (GCHandle)sourceHandle;
        IntPtr handle = (IntPtr)GCHandle.Alloc(gcHandle.Target);
        *(int*)root = (int)handle.ToPointer();
        return root;
    }
}
