using System.Runtime.InteropServices;

namespace std
{
    /// <summary>
    /// Opaque vector value view.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct _Vector_val_tExceptionList
    {
    }
}
