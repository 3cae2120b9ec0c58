using System.Runtime.InteropServices;

/// <summary>
/// Opaque lock state bits, read as a ushort at offset 0.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 2)]
internal struct t__BL_RD_PUBLIC_0_AX__state
{
}
