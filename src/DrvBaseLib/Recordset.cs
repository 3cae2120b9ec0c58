using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Opaque 24-byte recordset: row index @12, flag byte @16, instance @20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct Recordset
    {
    }
}
