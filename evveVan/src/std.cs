/*
 * Two four-byte native struct wrappers whose copy and destroy hooks forward to Module1 init and
 * free routines, one pair per root type.
 */
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

#pragma warning disable 414

[StructLayout(LayoutKind.Sequential, Size=4), NativeCppClass]
internal struct SearchStatusHandlerRoot
{
    [SpecialName]
    public unsafe static void CopyConstruct(SearchStatusHandlerRoot* A_0, SearchStatusHandlerRoot* A_1)
    {
        // Copy construction passes both destination and source to the init routine instead of
        // copying the four bytes directly.
        Module1.InitSearchStatusHandlerRoot(A_0, A_1);
    }

    [SpecialName]
    public unsafe static void Destruct(SearchStatusHandlerRoot* A_0)
    {
        // Releases through the free routine that matches the init routine called in CopyConstruct.
        Module1.FreeSearchStatusHandlerRoot(A_0);
    }
}

[StructLayout(LayoutKind.Sequential, Size=4), NativeCppClass]
internal struct SearchStatusHandler2Root
{
    [SpecialName]
    public unsafe static void CopyConstruct(SearchStatusHandler2Root* A_0, SearchStatusHandler2Root* A_1)
    {
        Module1.InitSearchStatusHandler2Root(A_0, A_1);
    }

    [SpecialName]
    public unsafe static void Destruct(SearchStatusHandler2Root* A_0)
    {
        Module1.FreeSearchStatusHandler2Root(A_0);
    }
}
