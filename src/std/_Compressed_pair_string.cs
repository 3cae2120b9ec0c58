using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque string storage view.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _Compressed_pair_string
    {
    }
}
