using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Reader that keeps the original and the transduced device data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct cDeviceDataReader
    {
        internal int OrigLen;
        internal b_ByteBlock OriginalData;
        internal b_ByteBlock TransducedData;
    }
}
