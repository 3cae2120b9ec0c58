using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Character pointer iterator.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct jg
    {
        internal sbyte* _Current;
    }
}
