using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque facet holder view.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _Compressed_pair_facet_ptr
    {
    }
}
