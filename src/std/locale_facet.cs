using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque locale facet.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct locale_facet
    {
    }
}
