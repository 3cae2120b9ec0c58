using System.Runtime.InteropServices;

/// <summary>
/// Opaque C runtime broken-down time record.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct tm
{
}
