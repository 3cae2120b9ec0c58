using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Stream position: pos plus off.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct fpos
    {
        internal long pos;
        internal long off;
    }
}
