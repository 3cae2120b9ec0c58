using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Object list header whose first word is the root EA handle.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct tOLHeaderData
    {
        internal GcHandleHolder rootEA;
    }
}
