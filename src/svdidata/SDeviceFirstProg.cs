using System.Runtime.InteropServices;

namespace svdidata
{
    /// <summary>
    /// Opaque record holding a little-endian ushort in bytes 0-1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 2)]
    internal struct SDeviceFirstProg
    {
    }
}
