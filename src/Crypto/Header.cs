using System.Runtime.InteropServices;

namespace Crypto
{
    /// <summary>
    /// Crypto header with EntryCount+1 access entries.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct Header
    {
        internal int EntryCount;
        internal AccessEntry* vAccessEntry;

        /// <summary>
        /// One access entry of the header.
        /// </summary>
        internal struct AccessEntry
        {
            internal int itemSize;
        }
    }
}
