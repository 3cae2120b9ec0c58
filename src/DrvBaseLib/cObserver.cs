using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Profile observer with profile and priority strings behind GC handles.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct cObserver
    {
        internal int inizF;
        internal GcHandleHolder defPrio;
        internal GcHandleHolder defProf;
        internal int relOk;
        internal int relNot;
    }
}
