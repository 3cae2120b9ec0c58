using System.Runtime.InteropServices;

namespace ATL
{
    /// <summary>
    /// Opaque class factory release record.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CAtlReleaseManagedClassFactories
    {
    }
}
