using System.Runtime.InteropServices;

namespace svdidata
{
    /// <summary>
    /// Opaque lock info record, written by raw offsets up to byte 49.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56)]
    internal struct SReadPublicLockG2Info
    {
    }
}
