using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// 440-byte native log; its first word is a GC handle, so the counters start at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 440)]
    internal unsafe struct cLog
    {
        [FieldOffset(4)] internal int AccesCount;
        [FieldOffset(8)] internal int CallersCount_bigger;
        [FieldOffset(16)] internal double LastAccesssDate;
        [FieldOffset(24)] internal double lastLogDate_bigger;
        [FieldOffset(32)] internal CallerStat* CallerStats_bigger;

        /// <summary>
        /// Per-caller counter; CallerStats_bigger points at 25 of them.
        /// </summary>
        internal struct CallerStat
        {
            internal int Count;
        }
    }
}
