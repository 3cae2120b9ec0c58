using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque string iterator.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _String_iterator
    {
    }
}
