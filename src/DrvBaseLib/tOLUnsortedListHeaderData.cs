using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Opaque unsorted object list header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct tOLUnsortedListHeaderData
    {
    }
}
