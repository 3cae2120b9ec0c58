using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque vector of day schedules.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct vector_tDaySchedules
    {
    }
}
