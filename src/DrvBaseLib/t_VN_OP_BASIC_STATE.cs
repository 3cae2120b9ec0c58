/*
 * Internal lock state record; its ushort BitValues takes LockBasicStatePart's byte.
 */
using System;

namespace DrvBaseLib
{
    public class t_VN_OP_BASIC_STATE
    {
        public ushort BitValues;
        public ushort Data;
        public DateTime DateTime;
    }
}
