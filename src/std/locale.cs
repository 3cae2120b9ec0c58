using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque locale.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct locale
    {
    }
}
