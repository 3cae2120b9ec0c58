using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Device data: the firmware int at 8 and the device class ushort at 715 are read raw.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 720)]
    internal unsafe struct cDevData
    {
        [FieldOffset(0)] internal int OptionField;
        [FieldOffset(4)] internal DevClassTag devClassTag;
        [FieldOffset(12)] internal fixed byte SnHexNr[32];

        /// <summary>
        /// Device class tag with its variant.
        /// </summary>
        internal struct DevClassTag
        {
            internal int variant;
        }
    }
}
