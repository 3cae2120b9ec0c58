using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque vector iterator.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _Vector_const_iterator_tDaySchedules
    {
    }
}
