using System.Runtime.InteropServices;

/// <summary>
/// GCHandle value packed into a 32-bit int.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct PackedWord
{
    internal int hlp;
}
