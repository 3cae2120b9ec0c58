using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Opaque device data passed by value.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct tDevData
    {
    }
}
