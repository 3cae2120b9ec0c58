using System.Runtime.InteropServices;

namespace ldbmisc
{
    /// <summary>
    /// 8-byte native block: data address @0 and int length @4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct Block
    {
        internal nint adr;
        internal int Length;
    }
}
