using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Boolean conversion facet.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct boolean_conversion_facet
    {
        internal locale_facet _BoolConv;
    }
}
