using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Iterator tag passed by value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct random_access_iterator_tag
    {
    }
}
