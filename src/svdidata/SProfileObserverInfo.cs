using System.Runtime.InteropServices;

namespace svdidata
{
    /// <summary>
    /// Opaque profile observer record; a Block sits at offset 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Size = 12)]
    internal struct SProfileObserverInfo
    {
    }
}
