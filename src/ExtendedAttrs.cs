using System.Runtime.InteropServices;

/// <summary>
/// Extended attributes kept behind a GC handle.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct ExtendedAttrs
{
    internal GcHandleHolder ea;
}
