using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque code conversion facet.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct codecvt
    {
    }
}
