using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Iterator tag passed by value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _Trivially_copyable_ptr_iterator_tag
    {
    }
}
