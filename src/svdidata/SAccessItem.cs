using System.Runtime.InteropServices;

namespace svdidata
{
    /// <summary>
    /// Opaque 24-byte access item.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct SAccessItem
    {
    }
}
