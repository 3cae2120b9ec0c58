using System.Runtime.InteropServices;

/// <summary>
/// Opaque 32-byte log entry, read by raw offsets.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 32)]
internal struct t__FSG_logEntry
{
}
