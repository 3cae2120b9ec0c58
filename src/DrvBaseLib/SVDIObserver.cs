using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Transfer observer; phi @8, phiExtension @12 and dataset @16 are also read raw.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct SVDIObserver
    {
        [FieldOffset(8)] internal int phi;
        [FieldOffset(12)] internal int phiExtension;
        [FieldOffset(16)] internal int dataset;
        [FieldOffset(20)] internal int total;
    }
}
