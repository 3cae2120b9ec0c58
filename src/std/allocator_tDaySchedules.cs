using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque vector allocator.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct allocator_tDaySchedules
    {
    }
}
