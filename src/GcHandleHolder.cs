using System.Runtime.InteropServices;

/// <summary>
/// Holder of a GCHandle stored as a 32-bit int in its first word.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct GcHandleHolder
{
    internal int hlp;
}
