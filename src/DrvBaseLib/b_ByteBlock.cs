using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Byte block: flag byte @0, buffer @4, headroom @8, capacity @10, start @12, end @14, cursor @16.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct b_ByteBlock
    {
        internal byte mask;
        internal byte* physStart;
        internal ushort L_space;
        internal ushort physCapacity;
        internal ushort logStart;
        internal ushort logEnd;
        internal ushort j;
        internal byte* blkAddr;
        internal int offset;
    }
}
