using System.Runtime.InteropServices;

// Native string, string-set and file-name objects of Module1 (Module1.StringsAndPaths.cs,
// Module1.Strings.cs and the files beside them). Addresses are kept in 4-byte slots, as the 32-bit
// code that reads them at fixed offsets expects (the memory comes from libwin32's allocator, below
// 2 GiB); a property of the pointer type widens the slot where the code reads it by name.

/// <summary>
/// Narrow string: length at +4, capacity at +8 (without the terminator), char* at +12, owns byte at
/// +16.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
public unsafe struct DString
{
    [FieldOffset(4)] public int Length;
    [FieldOffset(8)] public int MaxLength;
    [FieldOffset(12)] public int ValueSlot;
    [FieldOffset(16)] public sbyte Owns;
    public sbyte* Value { get { return (sbyte*)ValueSlot; } set { ValueSlot = (int)value; } }
}

/// <summary>
/// DString with a cached char* at +20.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal unsafe struct DStringProperty
{
    [FieldOffset(0)] public DString Str;
    [FieldOffset(20)] public int CachedSlot;

    /// <summary>
    /// The text as a .NET string (null when no buffer is allocated).
    /// </summary>
    public string GetString()
    {
        return Module1.ToNetString((sbyte*)Str.ValueSlot);
    }
}

/// <summary>
/// File name: a DString whose text is a path.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
internal unsafe struct DFilename
{
    [FieldOffset(4)] public int Length;
    [FieldOffset(8)] public int MaxLength;
    [FieldOffset(12)] public int ValueSlot;
    public sbyte* Value { get { return (sbyte*)ValueSlot; } set { ValueSlot = (int)value; } }
}

/// <summary>
/// URL: a file name (char* at +12) viewed through URL.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
internal unsafe struct DUrl
{
    [FieldOffset(0)] public DFilename Name;
    public DFilename* URL { get { fixed (DFilename* p = &Name) { return p; } } }
}

/// <summary>
/// Wide string: wchar_t* at +0, length at +4, capacity at +8, its WideBuffer buffer at +12 (data at +16).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal unsafe struct DWString
{
    [FieldOffset(0)] public int ValueSlot;
    [FieldOffset(4)] public int Length;
    [FieldOffset(8)] public int AllocatedLen;
    [FieldOffset(12)] public WideBuffer Buffer;
    public char* Value { get { return (char*)ValueSlot; } set { ValueSlot = (int)value; } }
}

/// <summary>
/// List of strings kept one after another, each NUL-terminated: count at +4, buffer size at +8,
/// buffer at +12, bytes in use at +16.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
internal unsafe struct DStringSet
{
    [FieldOffset(4)] public int NumElements;
    [FieldOffset(8)] public int BytesAllocated;
    [FieldOffset(12)] public int PSlot;
    [FieldOffset(16)] public int BytesUsed;
    public sbyte* p { get { return (sbyte*)PSlot; } set { PSlot = (int)value; } }
}

/// <summary>
/// DStringSet used as a property.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct DStringSetProperty
{
    [FieldOffset(0)] public DStringSet Set;
}

/// <summary>
/// Name/value set of a document's fields (a DStringSet of pairs).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
internal struct DFieldSet
{
    [FieldOffset(0)] public DStringSet Set;
}

/// <summary>
/// Wide form of DStringSet (UTF-16 strings, sizes in bytes).
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
internal unsafe struct DWStringSet
{
    [FieldOffset(4)] public int NumElements;
    [FieldOffset(8)] public int BytesAllocated;
    [FieldOffset(12)] public int PSlot;
    [FieldOffset(16)] public int BytesUsed;
    public char* p { get { return (char*)PSlot; } set { PSlot = (int)value; } }
}

/// <summary>
/// Name/value map: a table of name pointers viewed as StringArray at +0 (capacity at +4, table at +8,
/// pointers in use at +16), the pairs in a DStringSet at +48, the pair count at +88.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 92)]
internal struct DStringMap
{
    [FieldOffset(4)] public int MaxPairs;
    [FieldOffset(16)] public int NumPointers;
    [FieldOffset(48)] public DStringSet Pairs;
    [FieldOffset(88)] public int NumPairs;
}

/// <summary>
/// A path split into its components (a DStringSet) with a flag at +40.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 44)]
internal struct TokenizedFilename
{
    [FieldOffset(0)] public DStringSet Parts;
    [FieldOffset(4)] public int NumElements;
    [FieldOffset(40)] public int Flags;
}
