using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque facet holder view.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _Unique_ptr_base_facet
    {
    }
}
