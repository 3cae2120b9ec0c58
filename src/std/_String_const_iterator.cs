using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Character pointer iterator.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct _String_const_iterator
    {
        internal sbyte* _Current;
    }
}
