using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Iterator tag passed by value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _Really_trivial_ptr_iterator_tag
    {
    }
}
