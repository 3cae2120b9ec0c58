/*
 * Declares an opaque string record with no fields of its own.
 */
using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Size reserves 24 bytes even though no fields are declared.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct basic_string
    {
    }
}
