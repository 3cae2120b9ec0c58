using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Property/state list; the malloc'd record array is at offset 8.
    /// </summary>
    [StructLayout(LayoutKind.Explicit, Size = 5020)]
    internal unsafe struct cPropertiesStates
    {
        [FieldOffset(8)] internal void* revocationBugs;
    }
}
