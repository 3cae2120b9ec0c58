using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// String allocator tag passed by value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct al
    {
    }
}
