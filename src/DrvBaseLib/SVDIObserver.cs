using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Transfer observer; packetsSent @8, range @12, electionduration @16 are also read raw.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 24)]
    internal struct SVDIObserver
    {
        [FieldOffset(8)] internal int packetsSent;
        [FieldOffset(12)] internal int range;
        [FieldOffset(16)] internal int electionduration;
        [FieldOffset(20)] internal int Range;
    }
}
