using System.Runtime.InteropServices;

namespace ldbmisc
{
    /// <summary>
    /// Opaque 8-byte native block, accessed only through Module1 helpers.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 8)]
    internal struct Block
    {
    }
}
