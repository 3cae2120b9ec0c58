using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque vector data view (first/last/end pointers).
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _Vector_alloc_tExceptionList
    {
    }
}
