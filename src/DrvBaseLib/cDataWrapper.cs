using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Byte block that views a host block; host pointer @20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct cDataWrapper
    {
        internal byte mask;
        internal byte* physStart;
        internal ushort L_space;
        internal ushort physCapacity;
        internal ushort logStart;
        internal ushort logEnd;
        internal ushort j;
        internal b_ByteBlock* HostBuf;
    }
}
