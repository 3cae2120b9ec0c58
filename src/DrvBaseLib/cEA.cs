/*
 * Holds the sizes, transfer modes, flags and handles of an extended attribute write buffer. eaData
 * keeps a GC handle in a GcHandleHolder, and attachedData is an ldbmisc.Block stored inline.
 */
using System.Runtime.InteropServices;

namespace DrvBaseLib
{
    /// <summary>
    /// Extended attribute write buffer.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct cEA
    {
        internal int MaxLen;
        internal int physEESz;
        internal int blockSize;
        internal int lSegmentSz;
        internal int cardBufAdr;
        internal int fReqLen;
        internal int lastWriteLen;
        internal int sovHandle;
        internal GcHandleHolder eaData;
        internal DeviceOperation DoSize;
        internal eTransMode transMode;
        /// <summary>
        /// This field and transMode share the eTransMode type.
        /// </summary>
        internal eTransMode eTransMode;
        internal bool fInWrDone;
        internal bool force_remove;
        internal bool QrCallbackEnabled;
        internal ldbmisc.Block attachedData;
    }
}
