using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Stream buffer view of a file buffer: the read area, then the write area.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct basic_streambuf
    {
        internal sbyte* _Gfirst, _Gnext, _Gend, _Pfirst, _Pnext, _Pend;
    }
}
