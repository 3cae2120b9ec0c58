using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque exception object.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct exception
    {
    }
}
