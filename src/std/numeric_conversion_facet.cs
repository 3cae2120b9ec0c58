using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Numeric conversion facet.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct numeric_conversion_facet
    {
        internal locale_facet _DecConv;
    }
}
