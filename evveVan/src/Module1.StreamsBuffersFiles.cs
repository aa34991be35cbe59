internal partial class Module1
{
    /// <summary>
    /// Installs p in the holder and returns the holder so calls can be chained. When p is already
    /// the stored pointer nothing happens; without that comparison the object it then keeps would
    /// first go through FreeMemoryStream. After a change, the byte at offset 4 is 1 for a non-null
    /// p and 0 for null.
    /// </summary>
    internal static unsafe MemoryInputStreamPtr* AssignMemoryStream(MemoryInputStreamPtr* holder, DMemoryInputStream* p)
    {
        if ((nint)p != *(int*)holder)
        {
            // The current target goes through FreeMemoryStream before the first slot is
            // overwritten, so the old pointer is handled while the holder still refers to it.
            FreeMemoryStream(holder);
            FreeMemoryStream(holder);
            *(DMemoryInputStream**)holder = p;
            // The flag mirrors whether a pointer is held. For example, assigning null stores 0 in
            // both the slot and the flag, so IsMemoryStreamNull then reports true.
            int hasTarget;
            if ((nint)p == 0)
            {
                hasTarget = 0;
            }
            else
            {
                hasTarget = 1;
            }
            int owns = hasTarget;
            *(sbyte*)((nint)holder + 4) = (sbyte)owns;
        }
        return holder;
    }

    /// <summary>
    /// Reads the pointer in the first slot. The holder keeps it, so the caller gets no ownership.
    /// </summary>
    internal static unsafe DMemoryInputStream* GetMemoryStream(MemoryInputStreamPtr* holder)
    {
        return *(DMemoryInputStream**)holder;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsMemoryStreamNull(MemoryInputStreamPtr* holder)
    {
        // Only the first four bytes of the slot are tested; the flag at offset 4 plays no part in
        // the answer.
        return (byte)(*(int*)holder == 0 ? 1 : 0) != 0;
    }

    /// <summary>
    /// Returns the same slot as GetMemoryStream.
    /// </summary>
    internal static unsafe DMemoryInputStream* MemoryStreamTarget(MemoryInputStreamPtr* holder)
    {
        return *(DMemoryInputStream**)holder;
    }

    /// <summary>
    /// Same pattern as AssignMemoryStream for file streams. A repeated pointer is a no-op;
    /// otherwise the old target goes through FreeFileStream, p is stored and the offset-4 flag
    /// records whether p is non-null.
    /// </summary>
    internal static unsafe FileInputStreamPtr* AssignFileStream(FileInputStreamPtr* holder, DFileInputStream* p)
    {
        if ((nint)p != *(int*)holder)
        {
            FreeFileStream(holder);
            FreeFileStream(holder);
            *(DFileInputStream**)holder = p;
            int hasTarget;
            if ((nint)p == 0)
            {
                hasTarget = 0;
            }
            else
            {
                hasTarget = 1;
            }
            int owns = hasTarget;
            *(sbyte*)((nint)holder + 4) = (sbyte)owns;
        }
        return holder;
    }

    internal static unsafe DFileInputStream* GetFileStream(FileInputStreamPtr* holder)
    {
        return *(DFileInputStream**)holder;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsFileStreamNull(FileInputStreamPtr* holder)
    {
        // True when the first four bytes of the holder are zero.
        return (byte)(*(int*)holder == 0 ? 1 : 0) != 0;
    }

    internal static unsafe DFileInputStream* FileStreamTarget(FileInputStreamPtr* holder)
    {
        return *(DFileInputStream**)holder;
    }

    /// <summary>
    /// Unlike AssignMemoryStream, nothing is compared first: FreeMemoryStream runs on the current
    /// target every time, then p is stored and the flag set. It returns p rather than the holder.
    /// </summary>
    internal static unsafe DMemoryInputStream* ResetMemoryStream(MemoryInputStreamPtr* holder, DMemoryInputStream* p)
    {
        FreeMemoryStream(holder);
        *(int*)holder = (int)p;
        int hasTarget;
        if ((nint)p == 0)
        {
            hasTarget = 0;
        }
        else
        {
            hasTarget = 1;
        }
        int owns = hasTarget;
        *(sbyte*)((nint)holder + 4) = (sbyte)owns;
        return p;
    }

    /// <summary>
    /// File-stream counterpart of ResetMemoryStream. It frees unconditionally, stores p, sets the
    /// flag to 1 for non-null and 0 for null, and returns p.
    /// </summary>
    internal static unsafe DFileInputStream* ResetFileStream(FileInputStreamPtr* holder, DFileInputStream* p)
    {
        FreeFileStream(holder);
        *(DFileInputStream**)holder = p;
        int hasTarget;
        if ((nint)p == 0)
        {
            hasTarget = 0;
        }
        else
        {
            hasTarget = 1;
        }
        int owns = hasTarget;
        *(sbyte*)((nint)holder + 4) = (sbyte)owns;
        return p;
    }

    /// <summary>
    /// Reads the text pointer at offset 12, the same offset that StringText and StringIsBlank read
    /// from a DString.
    /// </summary>
    internal static unsafe sbyte* StringPropertyText(DStringProperty* property)
    {
        return *(sbyte**)((nint)property + 12);
    }

    /// <summary>
    /// Passes the string and the fCheckUnique setting straight through, and returns whatever
    /// StringSetPropertyAppend returns.
    /// </summary>
    internal static unsafe int StringSetPropertyAdd(DStringSetProperty* property, sbyte* s, int fCheckUnique)
    {
        return StringSetPropertyAppend(property, s, fCheckUnique);
    }

    /// <summary>
    /// The property pointer is used as a DStringSet directly, so the set's data must begin at the
    /// start of the property.
    /// </summary>
    internal static unsafe int StringSetPropertyCount(DStringSetProperty* property)
    {
        return StringSetCount((DStringSet*)property);
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool _IsSpace(sbyte c)
    {
        if (c > 32)
        {
            return false;
        }
        int isSpace;
        // For example, c = 10 gives true, c = 31 gives false and c = -96 gives false.
        if (c != 32 && (c < 9 || c > 13))
        {
            isSpace = 0;
        }
        else
        {
            isSpace = 1;
        }
        return (byte)isSpace != 0;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool strIsBlank(sbyte* p)
    {
        if (p != null)
        {
            sbyte current = *p;
            if (current != 0)
            {
                // A first byte outside 0 to 32 means the text cannot be blank, so it returns false
                // at once without entering the loop.
                if (current <= 32 && current >= 0)
                {
                    // The loop walks over whitespace. Reaching the terminator returns true, and
                    // the first non-space byte breaks out to return false. For example, "  \t" is
                    // blank, while " a" stops at 'a'.
                    while (true)
                    {
                        sbyte ch = current;
                        if (ch > 32)
                        {
                            break;
                        }
                        int isSpace;
                        if (ch != 32 && (ch < 9 || ch > 13))
                        {
                            isSpace = 0;
                        }
                        else
                        {
                            isSpace = 1;
                        }
                        byte spaceFlag = (byte)isSpace;
                        if (spaceFlag == 0)
                        {
                            break;
                        }
                        // Advances one byte and rereads, so the terminator test runs on each new
                        // position before it is classified.
                        p = (sbyte*)((nint)p + 1);
                        current = *p;
                        if (current == 0)
                        {
                            return true;
                        }
                    }
                    return false;
                }
                return false;
            }
        }
        return true;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool StringIsBlank(DString* str)
    {
        // Applies strIsBlank to the DString's text pointer at offset 12, so a DString whose buffer
        // is null counts as blank.
        return strIsBlank(*(sbyte**)((nint)str + 12));
    }

    internal static unsafe int StringPropertyIsBlank(DStringProperty* property)
    {
        // Same test as StringIsBlank, but it returns 1 or 0 as an int.
        return strIsBlank(*(sbyte**)((nint)property + 12)) ? 1 : 0;
    }

    internal static unsafe sbyte* StringText(DString* str)
    {
        return *(sbyte**)((nint)str + 12);
    }

    /// <summary>
    /// The stream embeds a DFile at offset 1872. This returns the error code that the file last
    /// saved at its offset 32.
    /// </summary>
    internal static unsafe int FileInputStreamError(DFileInputStream* stream)
    {
        return FileError((DFile*)((nint)stream + 1872));
    }

    /// <summary>
    /// Appends s to str. A negative byte count means the length is measured up to the NUL
    /// terminator: for example, "abc" with bytes = -1 appends 3 bytes. A null s appends nothing. A
    /// count of zero or more is used as given.
    /// </summary>
    internal static unsafe void AppendBytes(DString* str, sbyte* s, int bytes)
    {
        if (s != null)
        {
            if (bytes < 0)
            {
                sbyte* end = s;
                if (*s != 0)
                {
                    do
                    {
                        end = (sbyte*)((nint)end + 1);
                    }
                    while (*end != 0);
                }
                bytes = (int)((nint)end - (nint)s);
            }
            StringAppend(str, s, bytes);
        }
    }

    /// <summary>
    /// Appends a NUL-terminated string and returns str for chaining. A null s leaves str unchanged.
    /// </summary>
    internal static unsafe DString* Append(DString* str, sbyte* s)
    {
        if (s != null)
        {
            sbyte* end = s;
            if (*s != 0)
            {
                do
                {
                    end = (sbyte*)((nint)end + 1);
                }
                while (*end != 0);
            }
            int length = (int)((nint)end - (nint)s);
            StringAppend(str, s, length);
        }
        return str;
    }

    /// <summary>
    /// Checks the handle of the DFile embedded at offset 1872, the same embedded file that
    /// FileInputStreamError reads.
    /// </summary>
    internal static unsafe int FileInputStreamFileState(DFileInputStream* stream)
    {
        return FileHandleIsValid((DFile*)((nint)stream + 1872));
    }

    /// <summary>
    /// Copies the scalar fields at offsets 8 through 36 one-for-one. It then copies the text behind
    /// other's pointer at offset 4 into the DString at offset 112 that the status owns.
    /// </summary>
    internal static unsafe void CopyVerifyStatus(InternalApiIndexJob.CVerifyStatusWithBuffers* status, dtsVerifyStatusInfo* other)
    {
        *(int*)((nint)status + 32) = *(int*)((nint)other + 32);
        *(int*)((nint)status + 36) = *(int*)((nint)other + 36);
        *(int*)((nint)status + 28) = *(int*)((nint)other + 28);
        *(int*)((nint)status + 24) = *(int*)((nint)other + 24);
        *(int*)((nint)status + 20) = *(int*)((nint)other + 20);
        *(int*)((nint)status + 16) = *(int*)((nint)other + 16);
        *(int*)((nint)status + 12) = *(int*)((nint)other + 12);
        *(int*)((nint)status + 8) = *(int*)((nint)other + 8);
        // The string must be copied before the next line. Offset 124 is that DString's text
        // pointer (112 + 12), so field 4 ends up pointing into the status's own copy and stays
        // valid after other goes away.
        StringAssign((DString*)((nint)status + 112), *(sbyte**)((nint)other + 4));
        *(int*)((nint)status + 4) = *(int*)((nint)status + 124);
    }

    /// <summary>
    /// Copies the text first, for the same reason as in CopyVerifyStatus: field 4 is then pointed
    /// at the owned DString buffer (112 + 12 = 124). After that, the ints at offsets 8 through 44
    /// are copied at matching offsets.
    /// </summary>
    internal static unsafe void CopyMergeStatus(InternalApiIndexJob.CMergeStatusWithBuffers* status, dtsMergeStatusInfo* other)
    {
        StringAssign((DString*)((nint)status + 112), *(sbyte**)((nint)other + 4));
        *(int*)((nint)status + 4) = *(int*)((nint)status + 124);
        *(int*)((nint)status + 8) = *(int*)((nint)other + 8);
        *(int*)((nint)status + 12) = *(int*)((nint)other + 12);
        *(int*)((nint)status + 16) = *(int*)((nint)other + 16);
        *(int*)((nint)status + 20) = *(int*)((nint)other + 20);
        *(int*)((nint)status + 24) = *(int*)((nint)other + 24);
        *(int*)((nint)status + 28) = *(int*)((nint)other + 28);
        *(int*)((nint)status + 32) = *(int*)((nint)other + 32);
        *(int*)((nint)status + 36) = *(int*)((nint)other + 36);
        *(int*)((nint)status + 40) = *(int*)((nint)other + 40);
        *(int*)((nint)status + 44) = *(int*)((nint)other + 44);
    }

    /// <summary>
    /// Copies an index progress record. Seven strings are copied into DStrings that the record
    /// owns, spaced 20 bytes apart from offset 280. The numeric fields are then copied at identical
    /// offsets, including 16-bit fields at 84 and 86 and 64-bit fields at 184 through 200.
    /// </summary>
    internal static unsafe void CopyIndexProgress(InternalApiIndexJob.CIndexProgressWithBuffers* progress, dtsIndexProgressInfo* other)
    {
        // Note the pairing: source offset 68 goes to the DString at 380 and source 64 to the one
        // at 400. RefreshIndexProgressText keeps that same pairing when it repoints the fields.
        StringAssign((DString*)((nint)progress + 280), *(sbyte**)((nint)other + 8));
        StringAssign((DString*)((nint)progress + 300), *(sbyte**)((nint)other + 12));
        StringAssign((DString*)((nint)progress + 320), *(sbyte**)((nint)other + 16));
        StringAssign((DString*)((nint)progress + 340), *(sbyte**)((nint)other + 56));
        StringAssign((DString*)((nint)progress + 360), *(sbyte**)((nint)other + 60));
        StringAssign((DString*)((nint)progress + 380), *(sbyte**)((nint)other + 68));
        StringAssign((DString*)((nint)progress + 400), *(sbyte**)((nint)other + 64));
        *(int*)progress = *(int*)other;
        *(int*)((nint)progress + 4) = *(int*)((nint)other + 4);
        *(int*)((nint)progress + 20) = *(int*)((nint)other + 20);
        *(int*)((nint)progress + 24) = *(int*)((nint)other + 24);
        *(int*)((nint)progress + 28) = *(int*)((nint)other + 28);
        *(int*)((nint)progress + 32) = *(int*)((nint)other + 32);
        *(int*)((nint)progress + 36) = *(int*)((nint)other + 36);
        *(int*)((nint)progress + 40) = *(int*)((nint)other + 40);
        *(int*)((nint)progress + 44) = *(int*)((nint)other + 44);
        *(int*)((nint)progress + 48) = *(int*)((nint)other + 48);
        *(int*)((nint)progress + 52) = *(int*)((nint)other + 52);
        *(int*)((nint)progress + 72) = *(int*)((nint)other + 72);
        *(int*)((nint)progress + 76) = *(int*)((nint)other + 76);
        *(short*)((nint)progress + 84) = *(short*)((nint)other + 84);
        *(ushort*)((nint)progress + 86) = *(ushort*)((nint)other + 86);
        *(int*)((nint)progress + 108) = *(int*)((nint)other + 108);
        *(int*)((nint)progress + 112) = *(int*)((nint)other + 112);
        *(int*)((nint)progress + 116) = *(int*)((nint)other + 116);
        *(int*)((nint)progress + 120) = *(int*)((nint)other + 120);
        *(int*)((nint)progress + 124) = *(int*)((nint)other + 124);
        *(int*)((nint)progress + 128) = *(int*)((nint)other + 128);
        *(int*)((nint)progress + 132) = *(int*)((nint)other + 132);
        *(int*)((nint)progress + 136) = *(int*)((nint)other + 136);
        *(int*)((nint)progress + 140) = *(int*)((nint)other + 140);
        *(int*)((nint)progress + 144) = *(int*)((nint)other + 144);
        *(int*)((nint)progress + 148) = *(int*)((nint)other + 148);
        *(int*)((nint)progress + 152) = *(int*)((nint)other + 152);
        *(int*)((nint)progress + 24) = *(int*)((nint)other + 24);
        *(int*)((nint)progress + 156) = *(int*)((nint)other + 156);
        *(int*)((nint)progress + 160) = *(int*)((nint)other + 160);
        *(int*)((nint)progress + 108) = *(int*)((nint)other + 108);
        *(long*)((nint)progress + 184) = *(long*)((nint)other + 184);
        *(long*)((nint)progress + 192) = *(long*)((nint)other + 192);
        *(long*)((nint)progress + 200) = *(long*)((nint)other + 200);
        *(int*)((nint)progress + 176) = *(int*)((nint)other + 176);
        // Must run after the string copies above. Otherwise the text-pointer fields would still
        // hold other's pointers and not those of the buffers just filled.
        RefreshIndexProgressText(progress);
    }

    /// <summary>
    /// Points each text field at its owned DString's buffer, at DString offset + 12. For example,
    /// field 8 gets the pointer at 292, which is the text of the DString at 280. Call it whenever
    /// those DStrings may have been reallocated.
    /// </summary>
    internal static unsafe void RefreshIndexProgressText(InternalApiIndexJob.CIndexProgressWithBuffers* progress)
    {
        *(int*)((nint)progress + 8) = *(int*)((nint)progress + 292);
        *(int*)((nint)progress + 12) = *(int*)((nint)progress + 312);
        *(int*)((nint)progress + 16) = *(int*)((nint)progress + 332);
        *(int*)((nint)progress + 56) = *(int*)((nint)progress + 352);
        *(int*)((nint)progress + 60) = *(int*)((nint)progress + 372);
        *(int*)((nint)progress + 68) = *(int*)((nint)progress + 392);
        *(int*)((nint)progress + 64) = *(int*)((nint)progress + 412);
    }

    /// <summary>
    /// Treats the start of the job status as an index progress block. It records kind 1 at offset
    /// 700, sets the index flag at 684 and adds one to the update counter at 696.
    /// </summary>
    internal static unsafe void UpdateJobStatus(InternalApiIndexJob.CJobStatus* status, dtsIndexProgressInfo* other)
    {
        CopyIndexProgress((InternalApiIndexJob.CIndexProgressWithBuffers*)status, other);
        *(int*)((nint)status + 700) = 1;
        *(int*)((nint)status + 684) = 1;
        *(int*)((nint)status + 696) = *(int*)((nint)status + 696) + 1;
    }

    /// <summary>
    /// The merge block sits at offset 420. This overload records kind 2 and sets the flag at 688.
    /// The counter at 696 is shared by all three overloads, so it rises with each update of any
    /// kind.
    /// </summary>
    internal static unsafe void UpdateJobStatus(InternalApiIndexJob.CJobStatus* status, dtsMergeStatusInfo* other)
    {
        CopyMergeStatus((InternalApiIndexJob.CMergeStatusWithBuffers*)((nint)status + 420), other);
        *(int*)((nint)status + 700) = 2;
        *(int*)((nint)status + 688) = 1;
        *(int*)((nint)status + 696) = *(int*)((nint)status + 696) + 1;
    }

    /// <summary>
    /// The verify block sits at offset 552. This overload records kind 3 and sets the flag at 692.
    /// None of these methods clears a flag once it is set.
    /// </summary>
    internal static unsafe void UpdateJobStatus(InternalApiIndexJob.CJobStatus* status, dtsVerifyStatusInfo* other)
    {
        CopyVerifyStatus((InternalApiIndexJob.CVerifyStatusWithBuffers*)((nint)status + 552), other);
        *(int*)((nint)status + 700) = 3;
        *(int*)((nint)status + 692) = 1;
        *(int*)((nint)status + 696) = *(int*)((nint)status + 696) + 1;
    }

    /// <summary>
    /// The queue's JobArray lives at offset 124. The whole of that array goes through
    /// DestroyJobArray.
    /// </summary>
    internal static unsafe void ClearJobQueue(InternalApiIndexJob.CJobQueue* queue)
    {
        DestroyJobArray((JobArray*)((nint)queue + 124));
    }

    /// <summary>
    /// Copies two strings, taken through pointers at offsets 44 and 76, into fixed 512-byte buffers
    /// at 670 and 158; the buffers are adjacent, since 158 + 512 = 670. Two seven-byte dates are
    /// then copied into 1186 and 1193.
    /// </summary>
    internal static unsafe void CopyInputStreamMakerFields(InternalApiIndexJob.CInputStreamMaker* maker)
    {
        strCopy((sbyte*)((nint)maker + 670), (sbyte*)*(int*)((nint)maker + 44), 512u);
        strCopy((sbyte*)((nint)maker + 158), (sbyte*)*(int*)((nint)maker + 76), 512u);
        InternalApiIndexJob.CInputStreamMaker* secondDate;
        InternalApiIndexJob.CInputStreamMaker* firstDate = (InternalApiIndexJob.CInputStreamMaker*)((nint)maker + 144);
        CopyFileDate((dtsFileDate*)((nint)maker + 1186), (dtsFileDate*)firstDate);
        secondDate = (InternalApiIndexJob.CInputStreamMaker*)((nint)maker + 151);
        // A second date whose 16-bit year is zero counts as unset, which is the state
        // ClearFileDate leaves. In that case the first date fills both destination slots. For
        // example, a second year of 0 makes 1193 a copy of the date at 144.
        if (*(ushort*)secondDate != 0)
        {
            CopyFileDate((dtsFileDate*)((nint)maker + 1193), (dtsFileDate*)secondDate);
        }
        else
        {
            CopyFileDate((dtsFileDate*)((nint)maker + 1193), (dtsFileDate*)firstDate);
        }
    }

    /// <summary>
    /// Returns the address of element i in the pointer array at offset 8, checked against the count
    /// at offset 4. Any index out of range returns the address of a slot at offset 12 inside the
    /// array object instead. For example, with a count of 3, i = 3 or i = -1 gets that slot and
    /// never a null.
    /// </summary>
    internal static unsafe DJobBase** JobArrayItem(JobArray* array, int i)
    {
        if (i >= 0 && i < *(int*)((nint)array + 4))
        {
            return *(DJobBase***)((nint)array + 8) + i;
        }
        return (DJobBase**)((nint)array + 12);
    }

    /// <summary>
    /// Offset 4 is the count that JobArrayItem uses for bounds checks. Offset 0 holds the size
    /// given to ReplaceJobArrayStorage.
    /// </summary>
    internal static unsafe int JobArrayCount(JobArray* array)
    {
        return *(int*)((nint)array + 4);
    }

    internal static unsafe void ClearJobArray(JobArray* array)
    {
        DestroyJobArray(array);
    }

    /// <summary>
    /// Same assign pattern for the base input-stream holder. A repeated pointer is a no-op;
    /// otherwise the old target goes through FreeInputStream, p is stored and the offset-4 flag is
    /// set for a non-null p.
    /// </summary>
    internal static unsafe InputStreamPtr* AssignInputStream(InputStreamPtr* holder, DInputStreamBase* p)
    {
        if ((nint)p != *(int*)holder)
        {
            FreeInputStream(holder);
            FreeInputStream(holder);
            *(DInputStreamBase**)holder = p;
            int hasTarget;
            if ((nint)p == 0)
            {
                hasTarget = 0;
            }
            else
            {
                hasTarget = 1;
            }
            int owns = hasTarget;
            *(sbyte*)((nint)holder + 4) = (sbyte)owns;
        }
        return holder;
    }

    internal static unsafe DInputStreamBase* GetInputStream(InputStreamPtr* holder)
    {
        return *(DInputStreamBase**)holder;
    }

    /// <summary>
    /// Hands the pointer back and zeroes both the slot and the flag without calling
    /// FreeInputStream, so the object passes to the caller.
    /// </summary>
    internal static unsafe DInputStreamBase* ReleaseInputStream(InputStreamPtr* holder)
    {
        DInputStreamBase* target = *(DInputStreamBase**)holder;
        *(int*)holder = 0;
        *(sbyte*)((nint)holder + 4) = 0;
        return target;
    }

    /// <summary>
    /// Like ResetInputStream, except that the flag is set to 0 even for a non-null p. That flag
    /// value is the only difference between the two methods.
    /// </summary>
    internal static unsafe DInputStreamBase* AttachInputStream(InputStreamPtr* holder, DInputStreamBase* p)
    {
        FreeInputStream(holder);
        *(sbyte*)((nint)holder + 4) = 0;
        *(DInputStreamBase**)holder = p;
        return p;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool IsInputStreamNull(InputStreamPtr* holder)
    {
        // True when the first four bytes of the slot are zero. The flag is not consulted.
        return (byte)(*(int*)holder == 0 ? 1 : 0) != 0;
    }

    internal static unsafe DInputStreamBase* ResetInputStream(InputStreamPtr* holder, DInputStreamBase* p)
    {
        // Frees unconditionally, then stores p with a flag of 1 for non-null and 0 for null, and
        // returns p.
        FreeInputStream(holder);
        *(DInputStreamBase**)holder = p;
        int hasTarget;
        if ((nint)p == 0)
        {
            hasTarget = 0;
        }
        else
        {
            hasTarget = 1;
        }
        int owns = hasTarget;
        *(sbyte*)((nint)holder + 4) = (sbyte)owns;
        return p;
    }

    /// <summary>
    /// Deletes the pointer array at offset 8 and nulls it. The size at 0 and the count at 4 keep
    /// their values.
    /// </summary>
    internal static unsafe void FreeJobArrayStorage(JobArray* array)
    {
        void* items = *(void**)((nint)array + 8);
        if (items != null)
        {
            DeleteArray(items);
            *(int*)((nint)array + 8) = 0;
        }
    }

    /// <summary>
    /// Installs tempNewArray as the storage and records aSize at offset 0; the count at 4 is left
    /// alone. The old array is deleted first, so callers must copy its entries into tempNewArray
    /// before the call.
    /// </summary>
    internal static unsafe void ReplaceJobArrayStorage(JobArray* array, int aSize,
    DJobBase** tempNewArray)
    {
        void* items = *(void**)((nint)array + 8);
        if (items != null)
        {
            DeleteArray(items);
            *(int*)((nint)array + 8) = 0;
        }
        *(DJobBase***)((nint)array + 8) = tempNewArray;
        *(int*)array = aSize;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AllocHandlerFlag(DAllocHandler* handler)
    {
        // True when the first byte of the handler is nonzero.
        return *(byte*)handler != 0;
    }

    /// <summary>
    /// Measures a NUL-terminated UTF-16 string in 16-bit units, halving the byte distance. For
    /// example, "hi" spans 4 bytes, giving 2. A null text passes a length of 0 with the null
    /// pointer. The result is StringAssignWide's.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool SetWideText(DString* str, char* text)
    {
        char* end;
        int length;
        if (text != null)
        {
            end = text;
            if (*(short*)text != 0)
            {
                do
                {
                    end = (char*)((nint)end + 2);
                }
                while (*(short*)end != 0);
            }
            length = (int)((nint)end - (nint)text >> 1);
        }
        else
        {
            length = 0;
        }
        return StringAssignWide(str, text, length);
    }

    internal static unsafe void SetInputStreamFileInfo(DInputStreamBase* stream, dtsFileInfo* info)
    {
        // The stream embeds its dtsFileInfo at offset 52, the same block that InputStreamSize
        // reads.
        CopyFileInfo((dtsFileInfo*)((nint)stream + 52), info);
    }

    internal static unsafe sbyte* ByteBufferData(ByteBuffer* buffer)
    {
        return *(sbyte**)((nint)buffer + 4);
    }

    /// <summary>
    /// Offset 1872 is the data pointer of the ByteBuffer at 1868 (1868 + 4), which
    /// AllocateMemoryInputStreamBuffer fills.
    /// </summary>
    internal static unsafe sbyte* MemoryInputStreamData(DMemoryInputStream* stream)
    {
        return *(sbyte**)((nint)stream + 1872);
    }

    /// <summary>
    /// Deletes the data only when the owned flag at offset 8 is set. Data that is not owned is
    /// dropped without deletion. The pointer, the flag and the count at offset 0 are zeroed in
    /// every case.
    /// </summary>
    internal static unsafe void FreeByteBuffer(ByteBuffer* buffer)
    {
        void* data = (void*)*(int*)((nint)buffer + 4);
        if (data != null && *(byte*)((nint)buffer + 8) != 0)
        {
            DeleteArray(data);
        }
        *(int*)((nint)buffer + 4) = 0;
        *(sbyte*)((nint)buffer + 8) = 0;
        *(int*)buffer = 0;
    }

    /// <summary>
    /// Replaces any current data with a new array of aCount bytes. On success the owned flag and
    /// the count are set and it returns true. On failure the buffer stays empty from
    /// FreeByteBuffer, count 0.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AllocateByteBuffer(ByteBuffer* buffer, int aCount)
    {
        FreeByteBuffer(buffer);
        void* data = NewArray((uint)aCount);
        *(void**)((nint)buffer + 4) = data;
        if (data != null)
        {
            *(sbyte*)((nint)buffer + 8) = 1;
            *(int*)buffer = aCount;
            return true;
        }
        // A failed request above 3 bytes falls back to a 3-byte allocation, but the method still
        // returns false.
        if (aCount > 3)
        {
            AllocateByteBuffer(buffer, 3);
        }
        return false;
    }

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AllocateMemoryInputStreamBuffer(DMemoryInputStream* stream, int size)
    {
        // The stream's ByteBuffer lives at offset 1868, so its data pointer is what
        // MemoryInputStreamData reads at 1872.
        return AllocateByteBuffer((ByteBuffer*)((nint)stream + 1868), size);
    }

    /// <summary>
    /// The 64-bit size at 1606 takes precedence, and zero there falls back to the 32-bit size at
    /// 1024. For example, a 64-bit value of 5,000,000,000 is returned as is; if it is 0, the int
    /// field is used.
    /// </summary>
    internal static unsafe long FileInfoSize(dtsFileInfo* info)
    {
        long size64 = *(long*)((nint)info + 1606);
        if (size64 != 0L)
        {
            return size64;
        }
        return *(int*)((nint)info + 1024);
    }

    internal static unsafe long InputStreamSize(DInputStreamBase* stream)
    {
        // Applies the FileInfoSize rule to the dtsFileInfo embedded at offset 52, so its fields
        // sit at 52 + 1606 and 52 + 1024.
        long size64 = *(long*)((nint)stream + 52 + 1606);
        long size;
        if (size64 != 0L)
        {
            size = size64;
        }
        else
        {
            size = *(int*)((nint)stream + 52 + 1024);
        }
        return size;
    }

    /// <summary>
    /// Writes both size fields. A size above the int range stores 0 in the 32-bit field, leaving
    /// the 64-bit field as the only record. For example, s = 3,000,000,000 gives a 32-bit 0, while
    /// s = 100 stores 100 in both.
    /// </summary>
    internal static unsafe void SetFileInfoSize(dtsFileInfo* info, long s)
    {
        *(long*)((nint)info + 1606) = s;
        if (s > 2147483647L)
        {
            *(int*)((nint)info + 1024) = 0;
        }
        else
        {
            *(int*)((nint)info + 1024) = (int)s;
        }
    }

    /// <summary>
    /// Zeroes the count, pointer and owned flag without looking at the old pointer, which suits
    /// uninitialized memory; FreeWideBuffer is the one that deletes.
    /// </summary>
    internal static unsafe void InitWideBuffer(WideBuffer* buffer)
    {
        *(int*)buffer = 0;
        *(int*)((nint)buffer + 4) = 0;
        *(sbyte*)((nint)buffer + 8) = 0;
    }

    internal static unsafe WideBuffer* ConstructWideBuffer(WideBuffer* buffer, int aSize)
    {
        *(int*)buffer = 0;
        *(int*)((nint)buffer + 4) = 0;
        *(sbyte*)((nint)buffer + 8) = 0;
        // A size of zero or below leaves an empty buffer. The result of AllocateWideBuffer is not
        // checked, so a failed allocation also leaves the buffer empty.
        if (aSize > 0)
        {
            AllocateWideBuffer(buffer, aSize);
        }
        return buffer;
    }

    /// <summary>
    /// The count is in 16-bit characters, so the byte request is aCount * 2: for example, 10
    /// characters request 20 bytes. The count field at offset 0 stores characters, not bytes. On
    /// success the owned flag is set.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool AllocateWideBuffer(WideBuffer* buffer, int aCount)
    {
        FreeWideBuffer(buffer);
        int byteCount;
        // A negative aCount fails this unsigned test and gives a byte count of -1.
        if ((uint)aCount <= 2147483647u)
        {
            byteCount = aCount << 1;
        }
        else
        {
            byteCount = -1;
        }
        void* data = NewArray((uint)byteCount);
        *(void**)((nint)buffer + 4) = data;
        if (data != null)
        {
            *(sbyte*)((nint)buffer + 8) = 1;
            *(int*)buffer = aCount;
            return true;
        }
        // As in AllocateByteBuffer, a failed request above 3 falls back to 3 characters, and the
        // method still returns false.
        if (aCount > 3)
        {
            AllocateWideBuffer(buffer, 3);
        }
        return false;
    }

    internal static unsafe void FreeWideBuffer(WideBuffer* buffer)
    {
        // Deletes only owned, non-null data, then zeroes the pointer, flag and count whether or
        // not anything was deleted.
        void* data = (void*)*(int*)((nint)buffer + 4);
        if (data != null && *(byte*)((nint)buffer + 8) != 0)
        {
            DeleteArray(data);
        }
        *(int*)((nint)buffer + 4) = 0;
        *(sbyte*)((nint)buffer + 8) = 0;
        *(int*)buffer = 0;
    }

    internal static unsafe void DestroyWideBuffer(WideBuffer* buffer)
    {
        FreeWideBuffer(buffer);
    }

    /// <summary>
    /// Counts 16-bit units up to the terminator. A null pointer gives 0.
    /// </summary>
    internal static unsafe int swcslen(char* s)
    {
        if (s != null)
        {
            char* end = s;
            if (*(short*)s != 0)
            {
                do
                {
                    end = (char*)((nint)end + 2);
                }
                while (*(short*)end != 0);
            }
            return (int)((nint)end - (nint)s >> 1);
        }
        return 0;
    }

    /// <summary>
    /// Returns false at the first unit above 127; for example, a unit of 233 fails. A negative len
    /// means the string is measured to its terminator first. A len of 0, or an empty string,
    /// returns true without reading any character.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool strIsLowChars(char* s,
    int len)
    {
        char* end;
        if (len < 0)
        {
            end = s;
            if (*(short*)s != 0)
            {
                do
                {
                    end = (char*)((nint)end + 2);
                }
                while (*(short*)end != 0);
            }
            len = (int)((nint)end - (nint)s >> 1);
        }
        int index = 0;
        if (0 < len)
        {
            do
            {
                if (*(ushort*)s > 127u)
                {
                    return false;
                }
                s = (char*)((nint)s + 2);
                index = index + 1;
            }
            while (index < len);
        }
        return true;
    }

    internal static unsafe int ConvertedStringLength(CConvertedDotNetString* str)
    {
        // Reads the length stored at offset 16, beside the character pointer at offset 8 that
        // ConvertedStringChars returns.
        return *(int*)((nint)str + 16);
    }

    internal static unsafe char* WideBufferData(WideBuffer* buffer)
    {
        return *(char**)((nint)buffer + 4);
    }

    internal static unsafe char* ConvertedStringChars(CConvertedDotNetString* str)
    {
        return *(char**)((nint)str + 8);
    }

    /// <summary>
    /// Appends one byte and returns str so appends can be chained.
    /// </summary>
    internal static unsafe DString* Append(DString* str, sbyte c)
    {
        StringAppendChar(str, c);
        return str;
    }

    /// <summary>
    /// Copies the seven-byte date: a 16-bit year, then month, day, hour, minute and second as
    /// single bytes, in the layout that SetFileDate writes. It returns date.
    /// </summary>
    internal static unsafe dtsFileDate* CopyFileDate(dtsFileDate* date, dtsFileDate* other)
    {
        *(ushort*)date = *(ushort*)other;
        *(sbyte*)((nint)date + 2) = *(sbyte*)((nint)other + 2);
        *(sbyte*)((nint)date + 3) = *(sbyte*)((nint)other + 3);
        *(sbyte*)((nint)date + 4) = *(sbyte*)((nint)other + 4);
        *(sbyte*)((nint)date + 5) = *(sbyte*)((nint)other + 5);
        *(sbyte*)((nint)date + 6) = *(sbyte*)((nint)other + 6);
        return date;
    }

    internal static unsafe int VerifyJobIsBlank(DIndexVerifyJob* job)
    {
        // Tests the text pointer at offset 136 of the job with strIsBlank, so a null or
        // all-whitespace value gives 1.
        return strIsBlank(*(sbyte**)((nint)job + 136)) ? 1 : 0;
    }

    internal static unsafe int MergeJobIsEmpty(DIndexMergeJob* job)
    {
        // The job's string set lives at offset 124. An empty set gives 1.
        return StringSetCount((DStringSet*)((nint)job + 124)) == 0 ? 1 : 0;
    }

    internal static unsafe int IndexJobIsEmpty(DIndexJob* job)
    {
        int result;
        // The job counts as empty only when all five 16-bit fields from 1126 to 1134 are zero. Any
        // one nonzero field gives 0.
        if (*(short*)((nint)job + 1128) == 0 && *(short*)((nint)job + 1130) == 0 && *(short*)((nint)job + 1134) == 0 && *(short*)((nint)job + 1132) == 0 && *(short*)((nint)job + 1126) == 0)
        {
            result = 1;
        }
        else
        {
            result = 0;
        }
        return result;
    }

    internal static unsafe int JobBaseValue(DJobBase* job)
    {
        return *(int*)((nint)job + 92);
    }

    internal static unsafe void CopyStringSet(DStringSet* set, DStringSet* other)
    {
        StringSetAssign(set, other);
    }

    /// <summary>
    /// Zeroes all seven bytes. The zero year is what CopyInputStreamMakerFields treats as an unset
    /// second date.
    /// </summary>
    internal static unsafe void ClearFileDate(dtsFileDate* date)
    {
        *(short*)date = 0;
        *(sbyte*)((nint)date + 2) = 0;
        *(sbyte*)((nint)date + 3) = 0;
        *(sbyte*)((nint)date + 4) = 0;
        *(sbyte*)((nint)date + 5) = 0;
        *(sbyte*)((nint)date + 6) = 0;
    }

    internal static unsafe void ReleaseLock(DCriticalSection.Lock* lockState)
    {
        // Leaves the section pointer that AcquireLock stored in the lock state, so each acquire
        // must be matched by exactly one release on the same lock state.
        LeaveCriticalSection(*(_RTL_CRITICAL_SECTION**)lockState);
    }

    /// <summary>
    /// Records the section before entering it, so ReleaseLock can find it later. The
    /// DCriticalSection pointer is passed to EnterCriticalSection directly, so the Win32 critical
    /// section must be at its start.
    /// </summary>
    internal static unsafe DCriticalSection.Lock* AcquireLock(DCriticalSection.Lock* lockState,
    DCriticalSection* section)
    {
        *(DCriticalSection**)lockState = section;
        EnterCriticalSection((_RTL_CRITICAL_SECTION*)section);
        return lockState;
    }

    internal static unsafe sbyte* StringBuffer(DString* str)
    {
        return *(sbyte**)((nint)str + 12);
    }

    /// <summary>
    /// The text is deleted only when the owned byte at offset 16 is set, and that byte is cleared
    /// after the deletion. The text pointer is nulled in every case.
    /// </summary>
    internal static unsafe void FreeStringBuffer(DString* str)
    {
        void* text = *(void**)((nint)str + 12);
        if (text != null && *(byte*)((nint)str + 16) != 0)
        {
            DeleteArray(text);
            *(sbyte*)((nint)str + 16) = 0;
        }
        *(int*)((nint)str + 12) = 0;
    }

    /// <summary>
    /// Returns the cached view at offset 136 when there is one, so repeated calls share a single
    /// mapping. Otherwise it creates a mapping on the handle at offset 8 and keeps that mapping at
    /// 140. Zero sizes cover the file at its current length.
    /// </summary>
    internal static unsafe void* MapView(DMemoryMappedFile* file)
    {
        void* mapping;
        void* view = *(void**)((nint)file + 136);
        if (view != null)
        {
            return view;
        }
        mapping = CreateFileMappingA(*(void**)((nint)file + 8), null, 2u, 0u, 0u, null);
        *(void**)((nint)file + 140) = mapping;
        // If mapping the view fails, the mapping handle is closed and zeroed, leaving the view
        // slot null so a later call retries. The method then returns null.
        if (mapping != null)
        {
            *(void**)((nint)file + 136) = MapViewOfFile(mapping, 4u, 0u, 0u, 0u);
            if (*(void**)((nint)file + 136) == null)
            {
                CloseHandle(mapping);
                *(int*)((nint)file + 140) = 0;
            }
        }
        else
        {
            CloseHandle(null);
            *(int*)((nint)file + 140) = 0;
        }
        return *(void**)((nint)file + 136);
    }

    /// <summary>
    /// Does nothing when no view exists. Otherwise it unmaps, closes the mapping handle and clears
    /// both slots, so the next MapView creates them again.
    /// </summary>
    internal static unsafe void UnmapView(DMemoryMappedFile* file)
    {
        void* view = *(void**)((nint)file + 136);
        if (view != null)
        {
            UnmapViewOfFile(view);
            CloseHandle(*(void**)((nint)file + 140));
            *(int*)((nint)file + 140) = 0;
            *(int*)((nint)file + 136) = 0;
        }
    }

    /// <summary>
    /// Fills the date from a Win32 SYSTEMTIME: year, month, day (skipping the day of the week at
    /// offset 4), hour, minute and second. Each 16-bit value except the year is narrowed to one
    /// byte.
    /// </summary>
    internal static unsafe void SetFileDate(DFileDate* date, _SYSTEMTIME* st)
    {
        *(sbyte*)((nint)date + 3) = (sbyte)(*(ushort*)((nint)st + 6));
        *(sbyte*)((nint)date + 2) = (sbyte)(*(ushort*)((nint)st + 2));
        *(ushort*)date = *(ushort*)st;
        *(sbyte*)((nint)date + 4) = (sbyte)(*(ushort*)((nint)st + 8));
        *(sbyte*)((nint)date + 5) = (sbyte)(*(ushort*)((nint)st + 10));
        *(sbyte*)((nint)date + 6) = (sbyte)(*(ushort*)((nint)st + 12));
    }

    /// <summary>
    /// Converts a C tm. tm_mon counts from 0, so 1 is added: tm_mon 0 becomes month 1. A tm_year
    /// below 500 is read as an offset from 1900 and gets 1900 added, while larger values are kept
    /// as full years.
    /// </summary>
    internal static unsafe void SetFileDate(DFileDate* date, tm* t)
    {
        *(sbyte*)((nint)date + 4) = (sbyte)(*(int*)((nint)t + 8));
        *(sbyte*)((nint)date + 5) = (sbyte)(*(int*)((nint)t + 4));
        *(sbyte*)((nint)date + 6) = (sbyte)(*(int*)t);
        ushort year = (ushort)(*(int*)((nint)t + 20));
        *(ushort*)date = year;
        if (year < 500u)
        {
            *(short*)date = (short)(year + 1900);
        }
        *(sbyte*)((nint)date + 2) = (sbyte)((sbyte)(*(int*)((nint)t + 16)) + 1);
        *(sbyte*)((nint)date + 3) = (sbyte)(*(int*)((nint)t + 12));
    }

    /// <summary>
    /// Returns the error code saved at offset 32 by FlushFile, SaveLastFileError or
    /// ReportFileError.
    /// </summary>
    internal static unsafe int FileError(DFile* file)
    {
        return *(int*)((nint)file + 32);
    }

    /// <summary>
    /// A handle value of -1 means no file is open, so it returns -1 without recording an error.
    /// Otherwise it returns 0 on a successful flush, or saves GetLastError and returns -1.
    /// </summary>
    internal static unsafe int FlushFile(DFile* file)
    {
        int handle = *(int*)((nint)file + 8);
        if (handle != -1)
        {
            if (FlushFileBuffers(*(void**)((nint)file + 8)) != 0)
            {
                return 0;
            }
            *(int*)((nint)file + 32) = (int)GetLastError();
            return -1;
        }
        return -1;
    }

    /// <summary>
    /// Offset 124 is the text pointer of the name DString at 112, the same string that CloseFile
    /// searches.
    /// </summary>
    internal static unsafe sbyte* FileName(DFile* file)
    {
        return *(sbyte**)((nint)file + 124);
    }

    /// <summary>
    /// The position advances only through successful FileWrite calls.
    /// </summary>
    internal static unsafe long FilePosition(DFile* file)
    {
        return *(long*)((nint)file + 40);
    }

    /// <summary>
    /// Closes any current handle, then stores the new handle and whether to close it. It applies
    /// the access flags before OnFileOpened runs, and that call is made only for a handle other
    /// than -1.
    /// </summary>
    internal static unsafe void AttachFileHandle(DFile* file, void* handle,
    int access,
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool fShouldClose)
    {
        CloseFileHandle(file);
        *(void**)((nint)file + 8) = handle;
        *(bool*)((nint)file + 12) = fShouldClose;
        SetFileAccess(file, access);
        if (*(int*)((nint)file + 8) != -1)
        {
            OnFileOpened(file);
        }
    }

    /// <summary>
    /// Rebuilds the flag word at offset 28 from the access bits and then stores the raw access at
    /// 16. Each `x ^ ((bit &lt;&lt; n ^ x) &amp; mask)` step sets one bit to the given value and
    /// keeps the others. For example, access = 1 sets bits 8 and 128 but not 16, while access = 3
    /// sets 8 and 16 and leaves 128 clear.
    /// </summary>
    internal static unsafe void SetFileAccess(DFile* file, int access)
    {
        uint flagsE;
        uint flagsC;
        uint flagsB;
        uint flagsF;
        uint flagsD;
        int writeAccess;
        uint flagsA;
        int readBit = access & 1;
        *(int*)((nint)file + 28) = *(int*)((nint)file + 28) ^ (readBit << 3 ^ *(int*)((nint)file + 28)) & 8;
        flagsA = (uint)(*(int*)((nint)file + 28));
        writeAccess = access & 2;
        int writeBit;
        if (writeAccess == 0)
        {
            writeBit = 0;
        }
        else
        {
            writeBit = 1;
        }
        // Flag 16 follows access bit 2. It is the writable flag that FileWrite and CloseFile test.
        flagsB = ((uint)(writeBit << 4) ^ flagsA) & 16u ^ flagsA;
        *(int*)((nint)file + 28) = (int)flagsB;
        // Flag 32 is set only when both access bits 2 and 4 are present. For example, access 6
        // sets it, while 2 alone does not.
        flagsC = ((uint)((access & 6) == 6 ? 1 : 0) << 5 ^ flagsB) & 32u ^ flagsB;
        *(int*)((nint)file + 28) = (int)flagsC;
        flagsD = ((uint)((access >>> 5 & 1) << 6) ^ flagsC) & 64u ^ flagsC;
        *(int*)((nint)file + 28) = (int)flagsD;
        // The mask clears flags 128, 256 and 512, and then flag 512 is set from access bit 256.
        // Clearing first keeps flags from an earlier access setting from carrying over.
        flagsE = (uint)((access >>> 8 & 1 & 1) << 9) | flagsD & 4294966399u;
        *(int*)((nint)file + 28) = (int)flagsE;
        if ((flagsE & 16u) == 0u)
        {
            *(int*)((nint)file + 28) = (int)flagsE | 128;
        }
        if ((access & 64) != 0)
        {
            *(int*)((nint)file + 28) = *(int*)((nint)file + 28) | 256;
        }
        if ((access & 128) != 0)
        {
            *(int*)((nint)file + 28) = *(int*)((nint)file + 28) | 128;
        }

        // Access bit 1024 always adds flag 128. It adds flag 256 only when the file is not
        // writable.
        if ((access & 1024) != 0)
        {
            *(int*)((nint)file + 28) = *(int*)((nint)file + 28) | 128;
            flagsF = (uint)(*(int*)((nint)file + 28));
            if ((flagsF & 16u) == 0u)
            {
                *(int*)((nint)file + 28) = (int)flagsF | 256;
            }
        }
        if (writeAccess == 0)
        {
            *(int*)((nint)file + 28) = *(int*)((nint)file + 28) | 128;
        }
        *(int*)((nint)file + 16) = access;
    }

    /// <summary>
    /// Closes the handle first. Then, only when the byte at offset 13 is set and the file was
    /// writable, it deletes the file on disk if the name at 112 contains oi. Finally it clears flag
    /// 2 and resets the stored access to 0; the other flags remain.
    /// </summary>
    internal static unsafe void CloseFile(DFile* file)
    {
        CloseFileHandle(file);
        if (*(byte*)((nint)file + 13) != 0 && (*(int*)((nint)file + 28) & 16) != 0)
        {
            int found;
            // Find gives a negative result when oi does not occur in the name, so only a match
            // leads to the deletion.
            if (Find((DString*)((nint)file + 112), oi, 0) < 0)
            {
                found = 0;
            }
            else
            {
                found = 1;
            }
            if ((byte)found != 0)
            {
                WinApiDeleteFile(*(sbyte**)((nint)file + 124));
            }
        }
        *(int*)((nint)file + 28) = *(int*)((nint)file + 28) & -3;
        *(int*)((nint)file + 16) = 0;
    }

    internal static unsafe int FileIsOpen(DFile* file)
    {
        int isOpen;
        // -1 is the closed-handle value that FlushFile and AttachFileHandle also test.
        if (*(int*)((nint)file + 8) == -1)
        {
            isOpen = 0;
        }
        else
        {
            isOpen = 1;
        }
        return isOpen;
    }

    /// <summary>
    /// Writes only when flag 16 is set; otherwise it returns -1 without calling FileWriteAt. A
    /// negative result leaves the position as it was.
    /// </summary>
    internal static unsafe long FileWrite(DFile* file, void* buf, long len)
    {
        if ((*(int*)((nint)file + 28) & 16) != 0)
        {
            long written = FileWriteAt(file, buf, len);
            if (written >= 0L)
            {
                *(long*)((nint)file + 40) = *(long*)((nint)file + 40) + written;
            }
            // The length at 104 is raised when the position passes it. For example, position 90
            // with a length of 100 and 20 bytes written gives position 110 and length 110.
            long position = *(long*)((nint)file + 40);
            if (*(long*)((nint)file + 104) < position)
            {
                *(long*)((nint)file + 104) = position;
            }
            return written;
        }
        return -1L;
    }

    internal static unsafe long FileLength(DFile* file)
    {
        // Returns the length that FileWrite tracks, not a value queried from the file system.
        return *(long*)((nint)file + 104);
    }

    internal static unsafe void SaveLastFileError(DFile* file)
    {
        *(int*)((nint)file + 32) = (int)GetLastError();
    }

    internal static unsafe void FormatFileError(DFile* file, DString* dest, sbyte* cmt, long val, uint error)
    {
    }

    /// <summary>
    /// Saves GetLastError into the error field read by FileError and returns -1, the same failure
    /// value that FlushFile and FileWrite use.
    /// </summary>
    internal static unsafe int ReportFileError(DFile* file, sbyte* comment, long val,
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool bCritical)
    {
        *(int*)((nint)file + 32) = (int)GetLastError();
        return -1;
    }

    internal static unsafe void LogFileError(DFile* file, uint code, sbyte* cmt, long val,
    [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    bool bOK)
    {
    }
}
