/*
 * Header of a sorted list: an object id, a type name behind a GC handle, and a version.
 */
using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Sorted list header.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct cSortedList
    {
        internal int ListObjectId;
        internal GcHandleHolder ListObjTypeNamePub;
        internal int mnversion;
    }
}
