using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Opaque 440-byte native layout with no managed fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 440)]
    internal struct cLog
    {

    }
}
