using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque iterator base tag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _Iterator_base0
    {
    }
}
