using System.Runtime.InteropServices;

namespace svdidata
{
    /// <summary>
    /// Device data with its data block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SDevData
    {
        internal ldbmisc.Block pBlk;
    }
}
