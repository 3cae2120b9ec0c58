using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Byte block that owns a 600-byte malloc buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct cByteBlock600
    {
        internal byte mask;
        internal byte* physStart;
        internal ushort L_space;
        internal ushort physCapacity;
        internal ushort logStart;
        internal ushort logEnd;
        internal ushort j;
    }
}
