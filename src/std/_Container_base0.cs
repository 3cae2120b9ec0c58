using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque container base tag.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _Container_base0
    {
    }
}
