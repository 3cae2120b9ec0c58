/*
 * One cache element, linked to others in its hash bucket by the ushort fields nextInHashTableElem
 * and prevInHashTableElem. It carries the same key fields as cCache.
 */
using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// One cache element, chained per hash bucket.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal unsafe struct tCacheElem
    {
        internal ushort nextInHashTableElem;
        internal ushort prevInHashTableElem;
        internal ushort HashIndex;
        internal double Valid;
        internal uint HashSignature;
        internal int Kod0;
        internal int Kod2;
        internal int IF_Excluded;
        internal sbyte* Relation;
    }
}
