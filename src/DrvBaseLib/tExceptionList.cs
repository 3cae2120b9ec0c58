using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Opaque 13-byte exception list entry.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 13)]
    internal struct tExceptionList
    {
    }
}
