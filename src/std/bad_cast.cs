using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque bad cast exception.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct bad_cast
    {
    }
}
