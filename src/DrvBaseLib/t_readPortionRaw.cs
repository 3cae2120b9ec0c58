using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Opaque 12-byte read portion: handle @0.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct t_readPortionRaw
    {
    }
}
