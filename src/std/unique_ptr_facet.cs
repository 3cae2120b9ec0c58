using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque facet holder.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct unique_ptr_facet
    {
    }
}
