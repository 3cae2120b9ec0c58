using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque locale facet base.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _Facet_base
    {
    }
}
