using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque runtime error exception.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct runtime_error
    {
    }
}
