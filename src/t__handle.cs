using System.Runtime.InteropServices;

/// <summary>
/// Opaque native file handle value (8 bytes at most).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 8)]
internal struct t__handle
{
}
