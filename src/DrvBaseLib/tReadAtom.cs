using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Opaque 28-byte read atom: handle @8, offset @16, length @20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 28)]
    internal struct tReadAtom
    {
    }
}
