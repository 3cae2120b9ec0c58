using System.Runtime.InteropServices;

namespace svdidata
{
    /// <summary>
    /// Opaque 16-byte native layout with no managed fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    internal struct SIOfflineBlacklistItems
    {
    }
}
