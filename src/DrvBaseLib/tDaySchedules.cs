using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Opaque 24-byte day schedule entry.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct tDaySchedules
    {
    }
}
