using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

#pragma warning disable 414

[StructLayout(LayoutKind.Sequential, Size=4), NativeCppClass]
internal struct gx
{
    [SpecialName]
    public unsafe static void CopyConstruct(gx* A_0, gx* A_1)
    {
        Module1.cuc(A_0, A_1);
    }

    [SpecialName]
    public unsafe static void Destruct(gx* A_0)
    {
        Module1.cud(A_0);
    }
}

[StructLayout(LayoutKind.Sequential, Size=4), NativeCppClass]
internal struct gy
{
    [SpecialName]
    public unsafe static void CopyConstruct(gy* A_0, gy* A_1)
    {
        Module1.cum(A_0, A_1);
    }

    [SpecialName]
    public unsafe static void Destruct(gy* A_0)
    {
        Module1.cun(A_0);
    }
}
