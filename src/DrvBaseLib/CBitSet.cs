using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Bit set made of word items.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CBitSet
    {
        /// <summary>
        /// Word item: ushort word index @0, uint mask @4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 8)]
        internal struct SItem
        {
        }
    }
}
