using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Boolean conversion facet.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct jd
    {
        internal aw _BoolConv;
    }
}
