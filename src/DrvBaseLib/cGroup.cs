using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Opaque key group: flag byte @0 and six doubles @8.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 56)]
    internal struct cGroup
    {
    }
}
