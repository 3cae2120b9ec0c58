using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque vector pair view.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct hv
    {
    }
}
