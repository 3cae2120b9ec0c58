using System.Runtime.InteropServices;

namespace svdidata
{
    /// <summary>
    /// 16-byte growable buffer of 40-byte blacklist items: count @4, reserved @8, buffer address @12.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 16)]
    internal struct SIOfflineBlacklistItems
    {
        [FieldOffset(4)] internal int count;
        [FieldOffset(8)] internal int reserved;
        [FieldOffset(12)] internal nint IphiListe;
    }
}
