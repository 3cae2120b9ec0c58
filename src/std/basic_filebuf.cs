using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// File stream buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct basic_filebuf
    {
        internal basic_streambuf _Sb;
        internal nint _Myfile;
        internal codecvt* _Pcvt;
        internal sbyte _Mysavebuf;
        internal sbyte* _Mysaveptr;
        internal sbyte* _Mysavecnt;

        /// <summary>
        /// Initialization mode of the file buffer.
        /// </summary>
        internal enum _Initfl
        {
            _Newfl = 0,
            _Openfl = 1,
            _Closefl = 2,
        }
    }
}
