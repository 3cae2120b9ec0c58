/*
 * Holds the state of a hash-keyed cache: a table of ushort slots and an array of tCacheElem
 * elements. Kod0, Kod2, IF_Excluded, Relation and HashSignature mirror the key fields each
 * tCacheElem carries.
 */
using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Lookup cache with a hash table of 32769 slots and 16385 elements.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct cCache
    {
        internal bool ChecksumValid;
        internal ushort* HashTable;
        internal tCacheElem* cacheMem;
        internal ushort nextStaleElem;
        internal nint next;
        internal nint prev;
        internal nint mru;
        internal sbyte* Relation;
        internal sbyte* HostProjection;
        internal int len_Relation;
        internal int len_HostProjection;
        internal int Kod0;
        internal int Kod2;
        internal int IF_Excluded;
        internal uint HashSignature;
    }
}
