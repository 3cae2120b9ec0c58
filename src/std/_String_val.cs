using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// 24-byte string storage: inline bytes or heap pointer @0, size @16, capacity @20.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)]
    internal struct _String_val
    {
        /// <summary>
        /// 16-byte inline buffer or heap pointer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 16)]
        internal struct _Bxty
        {
        }
    }
}
