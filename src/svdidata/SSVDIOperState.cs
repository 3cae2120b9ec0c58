/*
 * Holds two ints laid out in sequence, so operationState2 follows at byte offset 4.
 */
using System.Runtime.InteropServices;

namespace svdidata
{
    /// <summary>
    /// Operation state pair.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct SSVDIOperState
    {
        internal int operationState;
        internal int operationState2;
    }
}
