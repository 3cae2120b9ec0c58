using System.Runtime.InteropServices;

/// <summary>
/// Opaque C runtime FILE record.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct _iobuf
{
}
