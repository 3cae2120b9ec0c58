/*
 * Maps the flag, length and range fields of a 232-byte native record at fixed byte offsets.
 */
using System.Runtime.InteropServices;

namespace svdidata
{
    /// <summary>
    /// 232-byte property/state record; raw token @0, data @8, length @136, instance @220.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 232)]
    internal struct SPSData
    {
        [FieldOffset(137)] internal bool isState;
        [FieldOffset(138)] internal bool isSigned;
        [FieldOffset(139)] internal bool isASCII;
        [FieldOffset(140)] internal bool isAdvUserLevel;
        [FieldOffset(141)] internal sbyte IODataLen;
        /// <summary>
        /// PMax starts at 144, so bytes 142 and 143 are not mapped and both ints sit on four-byte
        /// boundaries.
        /// </summary>
        [FieldOffset(144)] internal int PMax;
        [FieldOffset(148)] internal int PMin;
    }
}
