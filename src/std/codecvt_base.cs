using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque code conversion facet base.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct codecvt_base
    {
    }
}
