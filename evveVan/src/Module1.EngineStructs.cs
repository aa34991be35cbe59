internal partial class Module1
{
	/// <summary>
	/// Forces *val into the closed range lowBound..highBound; the high check runs second, so when
	/// lowBound exceeds highBound the result is highBound.
	/// </summary>
	internal unsafe static void ClampValue(int* val, int lowBound, int highBound)
	{
		if (*val < lowBound)
		{
			*val = lowBound;
		}
		if (*val > highBound)
		{
			*val = highBound;
		}
	}

	/// <summary>
	/// Clamps seven int fields of the options block in place, each to its own fixed range. Values
	/// already in range are left unchanged.
	/// </summary>
	internal unsafe static void ClampOptions(dtsOptions* self)
	{
		byte* options = (byte*)self;
		// The int at offset 1808 is kept within 16..524288; for example, 10 becomes 16 and 600000
		// becomes 524288.
		if (*(int*)(options + 1808) < 16)
		{
			*(int*)(options + 1808) = 16;
		}
		else if (*(int*)(options + 1808) > 524288)
		{
			*(int*)(options + 1808) = 524288;
		}
		if (*(int*)(options + 1812) < 4)
		{
			*(int*)(options + 1812) = 4;
		}
		else if (*(int*)(options + 1812) > 8192)
		{
			*(int*)(options + 1812) = 8192;
		}
		// The field at 5932 is checked out of offset order, between 1812 and 1816; each clamp is
		// independent, so the order does not change the result.
		if (*(int*)(options + 5932) < 1)
		{
			*(int*)(options + 5932) = 1;
		}
		else if (*(int*)(options + 5932) > 32)
		{
			*(int*)(options + 5932) = 32;
		}
		if (*(int*)(options + 1816) < 4)
		{
			*(int*)(options + 1816) = 4;
		}
		else if (*(int*)(options + 1816) > 2048)
		{
			*(int*)(options + 1816) = 2048;
		}
		if (*(int*)(options + 2332) < 4)
		{
			*(int*)(options + 2332) = 4;
		}
		else if (*(int*)(options + 2332) > 128)
		{
			*(int*)(options + 2332) = 128;
		}
		// The largest range in this method: 1024 up to 20971520.
		if (*(int*)(options + 6728) < 1024)
		{
			*(int*)(options + 6728) = 1024;
		}
		else if (*(int*)(options + 6728) > 20971520)
		{
			*(int*)(options + 6728) = 20971520;
		}
		// Zero at offset 6740 is kept as zero instead of being raised to 3. Any nonzero value goes
		// through the 3..1024 clamp, so 1 becomes 3 and -5 also becomes 3.
		if (*(int*)(options + 6740) == 0)
		{
			return;
		}
		if (*(int*)(options + 6740) < 3)
		{
			*(int*)(options + 6740) = 3;
		}
		else if (*(int*)(options + 6740) > 1024)
		{
			*(int*)(options + 6740) = 1024;
		}
	}

	/// <summary>
	/// Delegates to CopySizedOptions with 6988 as the default size. That size is used when either
	/// side's leading size field is zero, and the destination keeps its own size field.
	/// </summary>
	internal unsafe static void CopyOptions(dtsOptions* self, dtsOptions* other)
	{
		CopySizedOptions(self, other, 6988);
	}

	[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	internal unsafe static bool OptionsEqual(dtsOptions* self, dtsOptions* other)
	{
		// The first int of each block is its declared size. Blocks that declare different sizes
		// are never equal.
		byte* left = (byte*)self;
		byte* right = (byte*)other;
		int structSize = *(int*)left;
		if (*(int*)right != structSize)
		{
			return false;
		}
		// With equal declared sizes, the whole block is first compared byte by byte over that many
		// bytes. A full match, or a declared size of zero, returns true without looking at
		// individual fields.
		uint remaining = (uint)structSize;
		if (remaining == 0)
		{
			return true;
		}
		// cursor walks the right block, and the matching left byte is read at the fixed distance
		// delta from it.
		int delta = (int)(left - right);
		byte* cursor = right;
		byte leftByte = *left;
		byte rightByte = *cursor;
		while (leftByte == rightByte)
		{
			if (remaining == 1)
			{
				return true;
			}
			remaining--;
			cursor++;
			leftByte = *(cursor + delta);
			rightByte = *cursor;
		}
		// A byte mismatch does not decide the result. The code falls back to comparing selected
		// fields: ints, nul-terminated strings, seven single bytes and a 256-byte block. Bytes
		// outside those fields, including bytes after a string's terminator, do not affect the
		// result.
		if (*(int*)(left + 4) != *(int*)(right + 4))
		{
			return false;
		}
		sbyte* leftText = (sbyte*)(left + 8);
		sbyte* rightText = (sbyte*)(right + 8);
		// The strcmp-style loop stops at the first differing byte or at the shared terminator. The
		// check that follows is false only when the strings really differ.
		while (*leftText == *rightText && *leftText != 0)
		{
			leftText++;
			rightText++;
		}
		if (*leftText != *rightText)
		{
			return false;
		}
		if (*(int*)(left + 264) != *(int*)(right + 264))
		{
			return false;
		}
		leftText = (sbyte*)(left + 268);
		rightText = (sbyte*)(right + 268);
		while (*leftText == *rightText && *leftText != 0)
		{
			leftText++;
			rightText++;
		}
		if (*leftText != *rightText)
		{
			return false;
		}
		if (*(int*)(left + 780) != *(int*)(right + 780))
		{
			return false;
		}
		leftText = (sbyte*)(left + 784);
		rightText = (sbyte*)(right + 784);
		while (*leftText == *rightText && *leftText != 0)
		{
			leftText++;
			rightText++;
		}
		if (*leftText != *rightText)
		{
			return false;
		}
		leftText = (sbyte*)(left + 1296);
		rightText = (sbyte*)(right + 1296);
		while (*leftText == *rightText && *leftText != 0)
		{
			leftText++;
			rightText++;
		}
		if (*leftText != *rightText)
		{
			return false;
		}
		if (*(int*)(left + 1808) != *(int*)(right + 1808))
		{
			return false;
		}
		if (*(int*)(left + 1812) != *(int*)(right + 1812))
		{
			return false;
		}
		if (*(int*)(left + 1816) != *(int*)(right + 1816))
		{
			return false;
		}
		leftText = (sbyte*)(left + 1820);
		rightText = (sbyte*)(right + 1820);
		while (*leftText == *rightText && *leftText != 0)
		{
			leftText++;
			rightText++;
		}
		if (*leftText != *rightText)
		{
			return false;
		}
		if (*(int*)(left + 2332) != *(int*)(right + 2332))
		{
			return false;
		}
		leftText = (sbyte*)(left + 2336);
		rightText = (sbyte*)(right + 2336);
		while (*leftText == *rightText && *leftText != 0)
		{
			leftText++;
			rightText++;
		}
		if (*leftText != *rightText)
		{
			return false;
		}
		leftText = (sbyte*)(left + 2848);
		rightText = (sbyte*)(right + 2848);
		while (*leftText == *rightText && *leftText != 0)
		{
			leftText++;
			rightText++;
		}
		if (*leftText != *rightText)
		{
			return false;
		}
		leftText = (sbyte*)(left + 3360);
		rightText = (sbyte*)(right + 3360);
		while (*leftText == *rightText && *leftText != 0)
		{
			leftText++;
			rightText++;
		}
		if (*leftText != *rightText)
		{
			return false;
		}
		leftText = (sbyte*)(left + 3880);
		rightText = (sbyte*)(right + 3880);
		while (*leftText == *rightText && *leftText != 0)
		{
			leftText++;
			rightText++;
		}
		if (*leftText != *rightText)
		{
			return false;
		}
		leftText = (sbyte*)(left + 4392);
		rightText = (sbyte*)(right + 4392);
		while (*leftText == *rightText && *leftText != 0)
		{
			leftText++;
			rightText++;
		}
		if (*leftText != *rightText)
		{
			return false;
		}
		leftText = (sbyte*)(left + 4904);
		rightText = (sbyte*)(right + 4904);
		while (*leftText == *rightText && *leftText != 0)
		{
			leftText++;
			rightText++;
		}
		if (*leftText != *rightText)
		{
			return false;
		}
		leftText = (sbyte*)(left + 5416);
		rightText = (sbyte*)(right + 5416);
		while (*leftText == *rightText && *leftText != 0)
		{
			leftText++;
			rightText++;
		}
		if (*leftText != *rightText)
		{
			return false;
		}
		if (*(int*)(left + 5928) != *(int*)(right + 5928))
		{
			return false;
		}
		if (*(int*)(left + 5932) != *(int*)(right + 5932))
		{
			return false;
		}
		leftText = (sbyte*)(left + 5948);
		rightText = (sbyte*)(right + 5948);
		while (*leftText == *rightText && *leftText != 0)
		{
			leftText++;
			rightText++;
		}
		if (*leftText != *rightText)
		{
			return false;
		}
		// Seven consecutive one-byte fields at offsets 6460 to 6466 are compared one at a time.
		if (*(sbyte*)(left + 6460) != *(sbyte*)(right + 6460))
		{
			return false;
		}
		if (*(sbyte*)(left + 6461) != *(sbyte*)(right + 6461))
		{
			return false;
		}
		if (*(sbyte*)(left + 6462) != *(sbyte*)(right + 6462))
		{
			return false;
		}
		if (*(sbyte*)(left + 6463) != *(sbyte*)(right + 6463))
		{
			return false;
		}
		if (*(sbyte*)(left + 6464) != *(sbyte*)(right + 6464))
		{
			return false;
		}
		if (*(sbyte*)(left + 6465) != *(sbyte*)(right + 6465))
		{
			return false;
		}
		if (*(sbyte*)(left + 6466) != *(sbyte*)(right + 6466))
		{
			return false;
		}
		if (*(int*)(left + 6468) != *(int*)(right + 6468))
		{
			return false;
		}
		// The 256 bytes from offset 6472 are compared raw, so they are treated as a fixed block
		// rather than a string.
		for (int index = 0; index < 256; index++)
		{
			if (left[6472 + index] != right[6472 + index])
			{
				return false;
			}
		}
		if (*(int*)(left + 6728) != *(int*)(right + 6728))
		{
			return false;
		}
		if (*(int*)(left + 6732) != *(int*)(right + 6732))
		{
			return false;
		}
		if (*(int*)(left + 6740) != *(int*)(right + 6740))
		{
			return false;
		}
		// The last compared field is the int at 6748; when every listed field matches, the blocks
		// count as equal.
		return *(int*)(left + 6748) == *(int*)(right + 6748);
	}

	/// <summary>
	/// Zeroes all four fields before AllocateRetrievedFileTable, because AllocateRetrievedFileTable
	/// frees any non-zero array pointer it finds.
	/// </summary>
	internal unsafe static dtsRetrievedFileTable* InitRetrievedFileTable(dtsRetrievedFileTable* self, int aMaxCount)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		// AllocateRetrievedFileTable sets the capacity at offset 8 to aMaxCount, while the count
		// at offset 12 stays zero.
		AllocateRetrievedFileTable(self, aMaxCount);
		return self;
	}

	/// <summary>
	/// Makes self match other. It copies the count at offset 12, then reallocates self to other's
	/// capacity at offset 8, which frees self's old arrays. Next it copies capacity × 795 bytes of
	/// entries and capacity × 4 bytes of the second array. With capacity 10 that is 7950 and 40
	/// bytes.
	/// </summary>
	internal unsafe static void CopyRetrievedFileTable(dtsRetrievedFileTable* self, dtsRetrievedFileTable* other)
	{
		*(int*)((byte*)self + 12) = *(int*)((byte*)other + 12);
		AllocateRetrievedFileTable(self, *(int*)((byte*)other + 8));
		memmove((void*)*(int*)self, (void*)*(int*)other, (uint)(*(int*)((byte*)other + 8) * 795));
		memmove((void*)*(int*)((byte*)self + 4), (void*)*(int*)((byte*)other + 4), (uint)(*(int*)((byte*)other + 8) << 2));
	}

	/// <summary>
	/// Frees both arrays if present and, for a nonzero aMaxSize, allocates aMaxSize 795-byte
	/// entries plus aMaxSize four-byte slots. The capacity at offset 8 is then set to aMaxSize,
	/// even when it is zero. FreeRetrievedFileTable relies on the zero case to release everything.
	/// </summary>
	internal unsafe static void AllocateRetrievedFileTable(dtsRetrievedFileTable* self, int aMaxSize)
	{
		// Each pointer is zeroed right after it is freed, so a later call never frees the same
		// array twice.
		uint files = (uint)(*(int*)self);
		if (files != 0)
		{
			DeleteArray((void*)files);
			*(int*)self = 0;
		}
		uint indexes = (uint)(*(int*)((byte*)self + 4));
		if (indexes != 0)
		{
			DeleteArray((void*)indexes);
			*(int*)((byte*)self + 4) = 0;
		}
		if (aMaxSize != 0)
		{
			long filesSize;
			// 5402474 is the largest count whose product with 795 still fits in a uint: 4294966830
			// bytes. A larger count, or a negative one (which casts to a huge uint), requests
			// uint.MaxValue bytes instead of a wrapped-around size.
			if ((uint)aMaxSize <= 5402474u)
			{
				filesSize = aMaxSize * 795;
			}
			else
			{
				filesSize = -1L;
			}
			dtsRetrievedFile* allocated = (dtsRetrievedFile*)NewArray((uint)filesSize);
			bool completed = false;
			dtsRetrievedFile* retVal;
			try
			{
				// A null allocation is stored as a null entry array; the method does not throw.
				if (allocated == null)
				{
					retVal = null;
					completed = true;
				}
				else
				{
					// Only the first seven bytes of each 795-byte entry are zeroed, the same
					// fields InitRetrievedFile resets.
					int remaining = aMaxSize - 1;
					// remaining counts down from aMaxSize - 1 to 0, so exactly aMaxSize entries
					// are touched. ptr starts 3 bytes into the first entry, so ptr - 3 through ptr
					// + 3 cover bytes 0..6.
					if (remaining >= 0)
					{
						byte* ptr = (byte*)allocated + 3;
						do
						{
							*(short*)(ptr - 3) = 0;
							*(sbyte*)(ptr - 1) = 0;
							*(sbyte*)ptr = 0;
							*(sbyte*)(ptr + 1) = 0;
							*(sbyte*)(ptr + 2) = 0;
							*(sbyte*)(ptr + 3) = 0;
							ptr = ptr + 795;
							remaining--;
						}
						while (remaining >= 0);
					}
					retVal = allocated;
					completed = true;
				}
			}
			finally
			{
				// completed is set on both normal paths. The block frees the allocation only if an
				// exception leaves the try early.
				if (!completed)
				{
					DeleteArray(allocated);
				}
			}
			*(int*)self = (int)retVal;
			uint indexesSize;
			// 1073741823 is the largest count whose product with 4 still fits in a uint; a larger
			// or negative count requests uint.MaxValue bytes.
			if ((uint)aMaxSize <= 1073741823u)
			{
				indexesSize = (uint)(aMaxSize << 2);
			}
			else
			{
				indexesSize = uint.MaxValue;
			}
			*(int*)((byte*)self + 4) = (int)NewArray(indexesSize);
		}
		*(int*)((byte*)self + 8) = aMaxSize;
	}

	/// <summary>
	/// Zeroes the first seven bytes of one entry, the same bytes AllocateRetrievedFileTable clears
	/// for each new entry. The other 788 bytes are left unchanged.
	/// </summary>
	internal unsafe static dtsRetrievedFile* InitRetrievedFile(dtsRetrievedFile* self)
	{
		*(short*)self = 0;
		*(sbyte*)((byte*)self + 2) = 0;
		*(sbyte*)((byte*)self + 3) = 0;
		*(sbyte*)((byte*)self + 4) = 0;
		*(sbyte*)((byte*)self + 5) = 0;
		*(sbyte*)((byte*)self + 6) = 0;
		return self;
	}

	internal unsafe static void FreeRetrievedFileTable(dtsRetrievedFileTable* self)
	{
		AllocateRetrievedFileTable(self, 0);
	}

	/// <summary>
	/// Resets only the count at offset 12. Both arrays and the capacity stay allocated for reuse.
	/// </summary>
	internal unsafe static void ClearRetrievedFileTable(dtsRetrievedFileTable* self)
	{
		*(int*)((byte*)self + 12) = 0;
	}

	/// <summary>
	/// The sized copy uses 279 as the default size, and the size field sits at offset 220 instead
	/// of offset 0. Eight int fields are then zeroed, so those values are not carried over from
	/// other.
	/// </summary>
	internal unsafe static void CopyIndexProgressInfo(dtsIndexProgressInfo* self, dtsIndexProgressInfo* other)
	{
		CopySizedIndexProgressInfo(self, other, 279);
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		*(int*)((byte*)self + 16) = 0;
		*(int*)((byte*)self + 247) = 0;
		*(int*)((byte*)self + 56) = 0;
		*(int*)((byte*)self + 60) = 0;
		*(int*)((byte*)self + 64) = 0;
		*(int*)((byte*)self + 68) = 0;
	}

	/// <summary>
	/// Frees the array pointed to at offset 40, then zeroes that pointer and the int at 44 beside
	/// it.
	/// </summary>
	internal unsafe static void FreeMapHitsJobBuffer(dtsMapHitsJob* self)
	{
		DeleteArray((void*)*(int*)((byte*)self + 40));
		*(int*)((byte*)self + 40) = 0;
		*(int*)((byte*)self + 44) = 0;
	}

	/// <summary>
	/// Zeroes the ints at 36, 40 and 44. ErrorInfoHasMessages then returns 0 and GetErrorInfoCount
	/// returns 0, while the five arrays freed by FreeErrorInfoBuffers are left in place.
	/// </summary>
	internal unsafe static void ClearErrorInfo(dtsErrorInfo* self)
	{
		*(int*)((byte*)self + 36) = 0;
		*(int*)((byte*)self + 40) = 0;
		*(int*)((byte*)self + 44) = 0;
	}

	/// <summary>
	/// Frees the five arrays at offsets 8 to 24 but does not zero the pointers.
	/// </summary>
	internal unsafe static void FreeErrorInfoBuffers(dtsErrorInfo* self)
	{
		DeleteArray((void*)*(int*)((byte*)self + 8));
		DeleteArray((void*)*(int*)((byte*)self + 12));
		DeleteArray((void*)*(int*)((byte*)self + 16));
		DeleteArray((void*)*(int*)((byte*)self + 20));
		DeleteArray((void*)*(int*)((byte*)self + 24));
	}

	internal unsafe static int ErrorInfoHasMessages(dtsErrorInfo* self)
	{
		return ((*(int*)((byte*)self + 44) != 0) ? 1 : 0);
	}

	internal unsafe static int GetErrorInfoCount(dtsErrorInfo* self)
	{
		return *(int*)((byte*)self + 36);
	}

	internal unsafe static void CopySearchResultsItem(dtsSearchResultsItem* self, dtsSearchResultsItem* other)
	{
		CopySizedSearchResultsItem(self, other, 190);
	}

	/// <summary>
	/// Returns 1 for null, empty or all-whitespace text, and 0 otherwise.
	/// </summary>
	internal unsafe static int IsBlank(sbyte* p)
	{
		int result;
		if (p != null)
		{
			sbyte current;
			current = *p;
			if (current != 0)
			{
				// The first character decides the fast path: anything above 32 or negative is not
				// blank. For example, "a" returns 0 immediately, while "  " scans to the
				// terminator and returns 1.
				if (current <= 32 && current >= 0)
				{
					// A character from 0..32 that isspace rejects, such as a control character,
					// ends the loop and returns 0. Negative bytes are never passed to isspace.
					while (current >= 0 && isspace(current) != 0)
					{
						p = p + 1;
						current = *p;
						if (current == 0)
						{
							return 1;
						}
					}
					return 0;
				}
				return 0;
			}
		}
		result = 1;
		return result;
	}

	/// <summary>
	/// Returns a pointer into fn just after its last '\' or '/', so "dir\sub/name.txt" yields
	/// "name.txt". Null or empty input yields null, and a name with no separator yields fn itself.
	/// </summary>
	internal unsafe static sbyte* GetFileNamePart(sbyte* fn)
	{
		if (fn != null && *fn != 0)
		{
			sbyte* end;
			end = fn;
			do
			{
				end++;
			}
			while (*end != 0);
			uint lastIndex;
			// lastIndex is strlen(fn) - 1. A one-character name returns fn unchanged, even when
			// that character is a separator.
			lastIndex = (uint)(end - fn - 1);
			if (lastIndex == 0)
			{
				return fn;
			}
			int index;
			index = (int)lastIndex;
			if ((int)lastIndex >= 0)
			{
				while (true)
				{
					// 92 and 47 are the ASCII codes for backslash and slash. The scan runs from
					// the end toward the start.
					switch (*(fn + index))
					{
					case 92:
					case 47:
						break;
					default:
						index += -1;
						if (index >= 0)
						{
							continue;
						}
						return fn;
					}
					break;
				}
				// A trailing separator returns a pointer to the terminator, which is an empty
				// name.
				return fn + index + 1;
			}
			return fn;
		}
		return null;
	}

	/// <summary>
	/// Returns the title when it is non-blank and differs from the stored name, ignoring case.
	/// Otherwise it returns the file-name part of the name at offset 8. For the type ids 227 and
	/// 226, the title is used only when the matching flag parameter is nonzero.
	/// </summary>
	internal unsafe static sbyte* PickDisplayName(dtsSearchResultsItem* self, int fPdfUseTitleAsName, int fHtmlUseTitleAsName)
	{
		sbyte* value;
		value = (sbyte*)*(int*)((byte*)self + 8);
		sbyte* title = (sbyte*)*(int*)((byte*)self + 12);
		sbyte* ptr;
		// A null or empty name at offset 8 is returned unchanged.
		ptr = GetFileNamePart(value);
		if (ptr == null)
		{
			return value;
		}
		// A name part containing both '>' (62) and '|' (124) is cut to the text after the last
		// '|'. For example, "a>b|c" becomes "c".
		if (strchr(ptr, 62) != null && strchr(ptr, 124) != null)
		{
			ptr = strrchr(ptr, 124) + 1;
		}
		int useTitle;
		useTitle = ((IsBlank(title) == 0 && _stricmp(title, value) != 0) ? 1 : 0);
		// The int at offset 67 is an unaligned read; only the ids 227 and 226 have their own
		// branches.
		int typeId = *(int*)((byte*)self + 67);
		if (typeId == 227)
		{
			if (fPdfUseTitleAsName != 0 && useTitle != 0)
			{
				ptr = title;
			}
			return ptr;
		}
		if (typeId == 226)
		{
			if (fHtmlUseTitleAsName != 0 && useTitle != 0)
			{
				ptr = title;
			}
			return ptr;
		}
		if (useTitle != 0)
		{
			ptr = title;
		}
		return ptr;
	}

	/// <summary>
	/// Picks the display title. For the two types handled by PickDisplayName, when the caller did not ask for
	/// the title to be used as the name, a non-blank title overrides the stored value; otherwise
	/// the field at offset 16 is returned.
	/// </summary>
	internal unsafe static sbyte* bxi(dtsSearchResultsItem* self, int fPdfUseTitleAsName, int fHtmlUseTitleAsName)
	{
		sbyte* val;
		val = (sbyte*)*(int*)((byte*)self + 16);
		sbyte* title = (sbyte*)*(int*)((byte*)self + 12);
		// The title replaces the field at offset 16 only when the matching flag is zero. With the
		// flag set, PickDisplayName may take the title as the name, and this method keeps the
		// field at offset 16.
		if (*(int*)((byte*)self + 67) == 227 && fPdfUseTitleAsName == 0 && IsBlank(title) == 0)
		{
			val = title;
		}
		if (*(int*)((byte*)self + 67) == 226 && fHtmlUseTitleAsName == 0 && IsBlank(title) == 0)
		{
			val = title;
		}
		return val;
	}

	/// <summary>
	/// Only the first int decides equality; the other 28 bytes of the 32-byte entry are ignored.
	/// </summary>
	internal unsafe static int FileMapEntriesEqual(dtsFileMapEntry* self, dtsFileMapEntry* other)
	{
		return ((*(int*)self == *(int*)other) ? 1 : 0);
	}

	[System.Runtime.CompilerServices.SpecialName]
	internal unsafe static dtsFileMapEntry* FileMapEntryCopyConstruct(dtsFileMapEntry* self, dtsFileMapEntry* other)
	{
		// A flat 32-byte copy; any pointers inside the entry are copied as values, so both entries
		// then hold the same addresses.
		memmove(self, other, 32u);
		return self;
	}

	internal unsafe static dtsFileMapEntry* FileMapEntryAssign(dtsFileMapEntry* self, dtsFileMapEntry* other)
	{
		memmove(self, other, 32u);
		return self;
	}

	internal unsafe static void CopyExtractionOptionsStruct(dtsExtractionOptions* self, dtsExtractionOptions* other)
	{
		CopySizedExtractionOptions(self, other, 52);
	}

	internal unsafe static void CopyOutputInfo(dtsOutputInfo* self, dtsOutputInfo* other)
	{
		CopySizedOutputInfo(self, other, 136);
	}

	internal unsafe static void CopySearchReportJob(dtsSearchReportJob* self, dtsSearchReportJob* other)
	{
		CopySizedSearchReportJob(self, other, 152);
	}

	internal unsafe static void CopyCrashHandlerInfoStruct(dtsCrashHandlerInfo* self, dtsCrashHandlerInfo* other)
	{
		CopySizedCrashHandlerInfo(self, other, 368);
	}

	internal unsafe static void CopyIndexInfo(dtsIndexInfo* self, dtsIndexInfo* other)
	{
		CopySizedIndexInfo(self, other, 452);
	}

	internal unsafe static void CopySearchProgressInfo(dtsSearchProgressInfo* self, dtsSearchProgressInfo* other)
	{
		CopySizedSearchProgressInfo(self, other, 56);
	}

	/// <summary>
	/// Shared shape of every CopySized* method: the destination keeps its own leading size field,
	/// and the byte count is the smaller of the two declared sizes. A declared size of zero means
	/// defaultSize. For example, if dest declares 0 and source declares 4000 with a default of
	/// 6988, 4000 bytes are copied and dest's size field is restored to 0.
	/// </summary>
	internal unsafe static void CopySizedIndexJob(dtsIndexJob* dest, dtsIndexJob* source, int defaultSize)
	{
		int savedSize = *(int*)dest;
		int destSize = (savedSize == 0) ? defaultSize : savedSize;
		int sourceSize = (*(int*)source == 0) ? defaultSize : *(int*)source;
		int copySize = (destSize >= sourceSize) ? sourceSize : destSize;
		memmove(dest, source, (uint)copySize);
		*(int*)dest = savedSize;
	}

	internal unsafe static void CopySizedSearchJob(dtsSearchJob* dest, dtsSearchJob* source, int defaultSize)
	{
		int savedSize = *(int*)dest;
		int destSize = (savedSize == 0) ? defaultSize : savedSize;
		int sourceSize = (*(int*)source == 0) ? defaultSize : *(int*)source;
		int copySize = (destSize >= sourceSize) ? sourceSize : destSize;
		memmove(dest, source, (uint)copySize);
		*(int*)dest = savedSize;
	}

	internal unsafe static void CopySizedOptions(dtsOptions* dest, dtsOptions* source, int defaultSize)
	{
		int savedSize = *(int*)dest;
		int destSize = (savedSize == 0) ? defaultSize : savedSize;
		int sourceSize = (*(int*)source == 0) ? defaultSize : *(int*)source;
		int copySize = (destSize >= sourceSize) ? sourceSize : destSize;
		memmove(dest, source, (uint)copySize);
		*(int*)dest = savedSize;
	}

	/// <summary>
	/// Same rule as the other sized copies, except the size field is the int at offset 220. memmove
	/// starts at offset 0, so the byte count includes the 220 bytes before the size field.
	/// </summary>
	internal unsafe static void CopySizedIndexProgressInfo(dtsIndexProgressInfo* dest, dtsIndexProgressInfo* source, int defaultSize)
	{
		int savedSize = *(int*)((byte*)dest + 220);
		int destSize = (savedSize == 0) ? defaultSize : savedSize;
		int sourceSize = (*(int*)((byte*)source + 220) == 0) ? defaultSize : *(int*)((byte*)source + 220);
		int copySize = (destSize >= sourceSize) ? sourceSize : destSize;
		memmove(dest, source, (uint)copySize);
		*(int*)((byte*)dest + 220) = savedSize;
	}

	internal unsafe static void CopySizedSearchResultsItem(dtsSearchResultsItem* dest, dtsSearchResultsItem* source, int defaultSize)
	{
		int savedSize = *(int*)dest;
		int destSize = (savedSize == 0) ? defaultSize : savedSize;
		int sourceSize = (*(int*)source == 0) ? defaultSize : *(int*)source;
		int copySize = (destSize >= sourceSize) ? sourceSize : destSize;
		memmove(dest, source, (uint)copySize);
		*(int*)dest = savedSize;
	}

	internal unsafe static void CopySizedExtractionOptions(dtsExtractionOptions* dest, dtsExtractionOptions* source, int defaultSize)
	{
		int savedSize = *(int*)dest;
		int destSize = (savedSize == 0) ? defaultSize : savedSize;
		int sourceSize = (*(int*)source == 0) ? defaultSize : *(int*)source;
		int copySize = (destSize >= sourceSize) ? sourceSize : destSize;
		memmove(dest, source, (uint)copySize);
		*(int*)dest = savedSize;
	}

	internal unsafe static void CopySizedOutputInfo(dtsOutputInfo* dest, dtsOutputInfo* source, int defaultSize)
	{
		int savedSize = *(int*)dest;
		int destSize = (savedSize == 0) ? defaultSize : savedSize;
		int sourceSize = (*(int*)source == 0) ? defaultSize : *(int*)source;
		int copySize = (destSize >= sourceSize) ? sourceSize : destSize;
		memmove(dest, source, (uint)copySize);
		*(int*)dest = savedSize;
	}

	internal unsafe static void CopySizedSearchReportJob(dtsSearchReportJob* dest, dtsSearchReportJob* source, int defaultSize)
	{
		int savedSize = *(int*)dest;
		int destSize = (savedSize == 0) ? defaultSize : savedSize;
		int sourceSize = (*(int*)source == 0) ? defaultSize : *(int*)source;
		int copySize = (destSize >= sourceSize) ? sourceSize : destSize;
		memmove(dest, source, (uint)copySize);
		*(int*)dest = savedSize;
	}

	internal unsafe static void CopySizedCrashHandlerInfo(dtsCrashHandlerInfo* dest, dtsCrashHandlerInfo* source, int defaultSize)
	{
		int savedSize = *(int*)dest;
		int destSize = (savedSize == 0) ? defaultSize : savedSize;
		int sourceSize = (*(int*)source == 0) ? defaultSize : *(int*)source;
		int copySize = (destSize >= sourceSize) ? sourceSize : destSize;
		memmove(dest, source, (uint)copySize);
		*(int*)dest = savedSize;
	}

	internal unsafe static void CopySizedIndexInfo(dtsIndexInfo* dest, dtsIndexInfo* source, int defaultSize)
	{
		int savedSize = *(int*)dest;
		int destSize = (savedSize == 0) ? defaultSize : savedSize;
		int sourceSize = (*(int*)source == 0) ? defaultSize : *(int*)source;
		int copySize = (destSize >= sourceSize) ? sourceSize : destSize;
		memmove(dest, source, (uint)copySize);
		*(int*)dest = savedSize;
	}

	internal unsafe static void CopySizedSearchProgressInfo(dtsSearchProgressInfo* dest, dtsSearchProgressInfo* source, int defaultSize)
	{
		int savedSize = *(int*)dest;
		int destSize = (savedSize == 0) ? defaultSize : savedSize;
		int sourceSize = (*(int*)source == 0) ? defaultSize : *(int*)source;
		int copySize = (destSize >= sourceSize) ? sourceSize : destSize;
		memmove(dest, source, (uint)copySize);
		*(int*)dest = savedSize;
	}

	/// <summary>
	/// Zeroes the four ints of the 16-byte location.
	/// </summary>
	internal unsafe static dtsHitLocation* InitHitLocation(dtsHitLocation* self)
	{
		*(int*)self = 0;
		*(int*)((byte*)self + 4) = 0;
		*(int*)((byte*)self + 8) = 0;
		*(int*)((byte*)self + 12) = 0;
		return self;
	}

	/// <summary>
	/// Reads the int at offset 264; bzw writes the same field.
	/// </summary>
	internal unsafe static int bzv(DOptions* self)
	{
		return *(int*)((byte*)self + 264);
	}

	internal unsafe static void bzw(DOptions* self, int v)
	{
		*(int*)((byte*)self + 264) = v;
	}

	/// <summary>
	/// Accepts pData as a job only when the int at offset 4 holds this fixed marker value; any
	/// other block, or null, gives null.
	/// </summary>
	internal unsafe static DJobBase* JobFromData(void* pData)
	{
		DJobBase* result;
		if (pData != null && *(int*)((byte*)pData + 4) == 1126240820)
		{
			return (DJobBase*)pData;
		}
		result = null;
		return result;
	}

	/// <summary>
	/// Null error info, or one whose job pointer fails the same marker test as JobFromData, yields 0
	/// without calling DispatchJobError.
	/// </summary>
	internal unsafe static int HandleJobError(dtsErrorInfo* pErrorInfo)
	{
		int result;
		if (pErrorInfo == null)
		{
			result = 0;
			return result;
		}
		DJobBase* job;
		// The job pointer is taken from offset 4 of the error info and checked with the same
		// marker test as JobFromData.
		void* data = (void*)*(int*)((byte*)pErrorInfo + 4);
		if (data != null && *(int*)((byte*)data + 4) == 1126240820)
		{
			job = (DJobBase*)data;
		}
		else
		{
			job = null;
		}
		result = 0;
		if (job != null)
		{
			// The result is whatever DispatchJobError returns for a recognized job.
			result = DispatchJobError(job, pErrorInfo);
		}
		return result;
	}

	/// <summary>
	/// Stores the parent pointer as an int at offset 120, with no marker check on either job.
	/// </summary>
	internal unsafe static void SetParentJob(DJobBase* self, DJobBase* parent)
	{
		*(int*)((byte*)self + 120) = (int)parent;
	}
}
