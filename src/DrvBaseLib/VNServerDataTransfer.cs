using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Opaque VN server data transfer object.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct VNServerDataTransfer
    {
    }
}
