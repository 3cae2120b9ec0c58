using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque facet holder view.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct default_delete_facet
    {
    }
}
