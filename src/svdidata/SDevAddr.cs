using System.Runtime.InteropServices;

namespace svdidata
{
    /// <summary>
    /// Opaque device address; sbyte partition at offset 8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct SDevAddr
    {
    }
}
