using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Opaque default data transfer object.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct DefaultDataTransfer
    {
    }
}
