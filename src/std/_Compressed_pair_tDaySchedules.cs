using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque vector pair view.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _Compressed_pair_tDaySchedules
    {
    }
}
