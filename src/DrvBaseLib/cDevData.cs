using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Device data.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct cDevData
    {
        internal int OptionField;
        internal DevClassTag devClassTag;
        internal fixed byte SnHexNr[32];

        /// <summary>
        /// Device class tag with its variant.
        /// </summary>
        internal struct DevClassTag
        {
            internal int variant;
        }
    }
}
