using System.Runtime.InteropServices;

/// <summary>
/// Opaque 4-byte location code of a log entry.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct u__location
{
}
