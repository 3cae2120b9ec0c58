using System.Runtime.InteropServices;

/// <summary>
/// Opaque holder of a data set GC handle (int at offset 0).
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DataSetHandle
{
}
