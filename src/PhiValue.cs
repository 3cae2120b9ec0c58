using System.Runtime.InteropServices;

/// <summary>
/// PHI pair (i, ie), compared as unsigned ints.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
internal struct PhiValue
{
    internal int i;
    internal int ie;
}
