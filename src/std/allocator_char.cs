using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque string storage view.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct allocator_char
    {
    }
}
