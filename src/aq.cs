using System.Runtime.InteropServices;

/// <summary>
/// Opaque header record whose first word is a GC handle.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct aq
{
}
