using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Numeric conversion facet.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct jc
    {
        internal aw _DecConv;
    }
}
