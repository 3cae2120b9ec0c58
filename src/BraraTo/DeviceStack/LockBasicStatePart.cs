/*
 * Lock state sample; SVStack widens its byte BitValues to ushort.
 */
using System;

namespace BraraTo.DeviceStack
{
    public class LockBasicStatePart
    {
        public byte BitValues;
        public ushort Data;
        public DateTime DateTime;
    }
}
