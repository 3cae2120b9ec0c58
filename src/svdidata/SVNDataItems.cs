using System.Runtime.InteropServices;

namespace svdidata
{
    /// <summary>
    /// Growable buffer of 12-byte VN data items: count @4, reserved @8, buffer address @12.
    /// </summary>
    [StructLayout(LayoutKind.Explicit)]
    internal struct SVNDataItems
    {
        [FieldOffset(4)] internal int count;
        [FieldOffset(8)] internal int reserved;
        [FieldOffset(12)] internal nint vnData;
    }
}
