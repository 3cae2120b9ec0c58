/*
 * Holds low-level helpers for several subsystems. One group keeps .NET objects (SQLite data
 * adapters, DataSets, strings) reachable from unmanaged structs by storing a GCHandle value as a
 * 32-bit int in each struct's first four bytes. Another reads and writes attribute bit fields
 * inside hex strings, using positions looked up in the database. A further group runs a fixed-size
 * hash cache with chained buckets and ring-order slot reuse, plus hourly and daily character
 * throttles for logs. The largest group manages byte blocks, which are a physical buffer with a
 * logical window [logStart, logEnd), a read cursor j relative to logStart, and a mask byte: 0x80
 * records an overflow, 0x40 marks a host block lent to a space wrapper, and wrappers set 0x02 when
 * bound to a host. Handle slots need Alloc before Store or Get and Free last, and a space wrapper
 * over a host must be released before the host is written again.
 */
using System;

using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

internal partial class Module1
{
    /// <summary>
    /// Reads the GCHandle value that AllocAdapterHandle left in the slot and returns its target
    /// cast to a data adapter; before any StoreAdapterInHandle the target is null.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Data.SQLite.SQLiteDataAdapter GetAdapterFromHandle(AdapterHandle* b)
    {
        System.Data.SQLite.SQLiteDataAdapter functionReturnValue = default(System.Data.SQLite.SQLiteDataAdapter);
        IntPtr ptr = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)ptr;
        functionReturnValue = (System.Data.SQLite.SQLiteDataAdapter)gcHandle.Target;
        return functionReturnValue;
    }
    /// <summary>
    /// Replaces the target of the handle already in the slot, so the slot must hold a live handle
    /// from AllocAdapterHandle; returns b so calls can be chained.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe AdapterHandle* StoreAdapterInHandle(AdapterHandle* b, System.Data.SQLite.SQLiteDataAdapter t)
    {
        AdapterHandle* functionReturnValue = default(AdapterHandle*);
        IntPtr ptr = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)ptr;
        gcHandle.Target = t;
        functionReturnValue = b;
        return functionReturnValue;
    }
    /// <summary>
    /// Frees the handle and zeroes the slot, so the slot needs a new AllocAdapterHandle before any
    /// further Get or Store.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe void FreeAdapterHandle(AdapterHandle* b)
    {
        IntPtr ptr = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)ptr;
        gcHandle.Free();
        *(int*)b = 0;
    }
    /// <summary>
    /// Allocates a handle with a null target and keeps its value as a 32-bit int in the slot's
    /// first four bytes; pair each call with one FreeAdapterHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, System.Security.SecuritySafeCritical]
    internal static unsafe AdapterHandle* AllocAdapterHandle(AdapterHandle* b)
    {
        AdapterHandle* functionReturnValue = default(AdapterHandle*);
        IntPtr ptr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)b = ptr.ToInt32();
        functionReturnValue = b;
        return functionReturnValue;
    }
    /// <summary>
    /// Same handle-slot pattern as the adapter helpers, returning the target as a DataSet.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Data.DataSet GetDataSetFromHandle(DataSetHandle* b)
    {
        System.Data.DataSet functionReturnValue = default(System.Data.DataSet);
        IntPtr ptr = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)ptr;
        functionReturnValue = (System.Data.DataSet)gcHandle.Target;
        return functionReturnValue;
    }
    /// <summary>
    /// Same steps and result as GetDataSetFromHandle.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Data.DataSet GetDataSetFromPointer(DataSetHandle* b)
    {
        System.Data.DataSet functionReturnValue = default(System.Data.DataSet);
        IntPtr ptr = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)ptr;
        functionReturnValue = (System.Data.DataSet)gcHandle.Target;
        return functionReturnValue;
    }
    /// <summary>
    /// Swaps the DataSet held by an allocated slot without allocating a new handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe DataSetHandle* StoreDataSetInHandle(DataSetHandle* b, System.Data.DataSet t)
    {
        DataSetHandle* functionReturnValue = default(DataSetHandle*);
        IntPtr ptr = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)ptr;
        gcHandle.Target = t;
        functionReturnValue = b;
        return functionReturnValue;
    }
    [System.Diagnostics.DebuggerStepThrough, System.Security.SecurityCritical]
    internal static unsafe void FreeDataSetHandle(DataSetHandle* b)
    {
        IntPtr ptr = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)ptr;
        gcHandle.Free();
        *(int*)b = 0;
    }
    /// <summary>
    /// Allocates an empty handle for a DataSet slot; StoreDataSetInHandle fills it later and
    /// FreeDataSetHandle releases it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough, System.Security.SecuritySafeCritical]
    internal static unsafe DataSetHandle* AllocDataSetHandle(DataSetHandle* b)
    {
        DataSetHandle* functionReturnValue = default(DataSetHandle*);
        IntPtr ptr = (IntPtr)System.Runtime.InteropServices.GCHandle.Alloc(null);
        *(int*)b = ptr.ToInt32();
        functionReturnValue = b;
        return functionReturnValue;
    }
    /// <summary>
    /// Squares directly for exponent 2 and hands any other exponent to the pow overload that takes
    /// a double exponent.
    /// </summary>
    internal static double pow(double _Xx, int _Yx)
    {
            double functionReturnValue = default(double);
        if (_Yx == 2)
        {
            functionReturnValue = _Xx * _Xx;
        }
        else
        {
            functionReturnValue = pow(_Xx, (double)_Yx);
        }
        return functionReturnValue;
    }
    /// <summary>
    /// Resolves in two lookups: the Files row that matches the device class and the handle filter
    /// gives a ClassID, and that ID selects fileVersion from FileClasses.
    /// </summary>
    internal static int GetFileVersionForDeviceClass(int DeviceClass, t__handle handle)
    {
            int functionReturnValue = default(int);
        int FileClass = LookupDbInt("ClassID", "Files", "DevClassID=" + DeviceClass + " AND " + BuildHandleFilter(handle), 0, 0);
        functionReturnValue = LookupDbInt("fileVersion", "FileClasses", "ID=" + FileClass, 0, 0);
        return functionReturnValue;
    }
    /// <summary>
    /// Forwards to the overload that takes the device's OptionField before the attribute name.
    /// </summary>
    internal static unsafe int ReadDeviceAttribute(int FileID, string AttribName, DrvBaseLib.cDevData* devD)
    {
            int functionReturnValue = default(int);
        functionReturnValue = ReadDeviceAttribute(FileID, devD->OptionField, AttribName);
        return functionReturnValue;
    }
    /// <summary>
    /// The attribute position is a byte offset, possibly with a fractional bit part; truncating it
    /// keeps the whole byte index.
    /// </summary>
    internal static int GetAttribInt(int FileID, string AttribName)
    {
            int functionReturnValue = default(int);
        functionReturnValue = (int)(double)GetAttribPosition(FileID, AttribName);
        return functionReturnValue;
    }
    /// <summary>
    /// Turns the fractional part of the position into a bit index, for example position 3.25 gives
    /// (int)26 % 8 = 2, bit 2 of byte 3.
    /// </summary>
    internal static int GetAttribBitIndex(int FileID, string AttribName)
    {
            int functionReturnValue = default(int);
        functionReturnValue = (int)(8d * GetAttribPosition(FileID, AttribName)) % 8;
        return functionReturnValue;
    }
    /// <summary>
    /// Queries the position of the empty attribute name and truncates it; BuildZeroHexString uses
    /// the result as the record's byte count.
    /// </summary>
    internal static int GetFileAttributeSize(int FileID)
    {
            int functionReturnValue = default(int);
        functionReturnValue = (int)(double)GetAttribPosition(FileID, "");
        return functionReturnValue;
    }
    /// <summary>
    /// Emits two hex characters per byte of the record, so a size of 3 yields "000000", and a size
    /// of 0 or less yields an empty string.
    /// </summary>
    internal static string BuildZeroHexString(int KNo)
    {
            string functionReturnValue = default, zerosStr = default;
        zerosStr = null;
        zerosStr = "";
                int FSize = GetFileAttributeSize(KNo);
        for (int i = 1; i <= FSize; i++)
        {
            zerosStr = zerosStr + "00";
        }
        functionReturnValue = zerosStr;
        return functionReturnValue;
    }
    /// <summary>
    /// A nonzero value ORs abs(value) shifted left by pos, so value 1 sets only bit pos, while
    /// value 3 at pos 2 ORs 12 and sets bits 2 and 3. Zero clears bit pos: Bits 5, pos 0 gives 4.
    /// </summary>
    internal static int SetBitValue(int Bits, int pos, int value)
    {
            int functionReturnValue = default(int);
        if (value != 0)
        {
            Bits = Bits | (int)(abs(value) * pow(2d, pos));
        }
        else
        {
            Bits = Bits & ~(int)pow(2d, pos);
        }
        functionReturnValue = Bits;
        return functionReturnValue;
    }
    /// <summary>
    /// Forwards to ApplyBitField with the set flag true; ClearBitField below passes false.
    /// </summary>
    internal static void SetBitField(ref string str, int value, string attrib, int KNo, string subAttrib)
    {
        ApplyBitField(ref str, value, attrib, KNo, subAttrib, true);
    }
    internal static void ClearBitField(ref string str, int value, string attrib, int KNo, string subAttrib)
    {
        ApplyBitField(ref str, value, attrib, KNo, subAttrib, false);
    }
    /// <summary>
    /// Size is the attribute width in hex characters, and Mn is its 1-based start character, two
    /// per byte, so byte 3 starts at character 7. A positive width returns that substring. A width
    /// of 0 reads one bit, and the result is the masked value, not 0/1: byte "A4" with bit 2 gives
    /// 164 &amp; 4 = 4, returned as "4".
    /// </summary>
    internal static string ReadBitsAsString(string str, string attrib, int KNo)
    {
            int tmpVal = default;
        string functionReturnValue = default;
        int Size = (int)(double)GetAttribSize(KNo, attrib) * 2;
        int Mn = GetAttribInt(KNo, attrib) * 2 + 1;
        if (Size > 0)
        {
            functionReturnValue = MidString(str, Mn, Size);
        }
        else
        {
            tmpVal = ParseInteger("0x" + MidString(str, Mn, 2));
            tmpVal = tmpVal & (int)pow(2d, GetAttribBitIndex(KNo, attrib));
            functionReturnValue = ToDecimalText(tmpVal);
        }
        return functionReturnValue;
    }
    /// <summary>
    /// Same layout as ReadBitsAsString, but it returns a number. Widths of 2, 4, 6 and 8 hex
    /// characters (one to four bytes) use the matching hex reader, and any other positive width
    /// yields 0. A zero width returns the bit's masked value, such as 4 for bit 2.
    /// </summary>
    internal static int ReadBitsAsInt(string str, string attrib, int KNo)
    {
            int functionReturnValue = default;
        int tmpVal = default, Size = default, Mn = default;
        Size = (int)(double)GetAttribSize(KNo, attrib) * 2;
        Mn = GetAttribInt(KNo, attrib) * 2 + 1;
        if (Size > 0)
        {
            switch (Size)
            {
                case 2:
                    {
                        tmpVal = ReadHexByte(str, Mn);
                        break;
                    }

                case 4:
                    {
                        tmpVal = ReadHexUShort(str, Mn);
                        break;
                    }

                case 6:
                    {
                        tmpVal = ReadHex24Bit(str, Mn);
                        break;
                    }

                case 8:
                    {
                        tmpVal = ReadHex32Bit(str, Mn);
                        break;
                    }

                default:
                    {
                        tmpVal = 0;
                        break;
                    }
            }
        }
        else
        {
            tmpVal = ParseInteger("0x" + MidString(str, Mn, 2));
            tmpVal = tmpVal & (int)pow(2d, GetAttribBitIndex(KNo, attrib));
        }
        functionReturnValue = tmpVal;
        return functionReturnValue;
    }
    /// <summary>
    /// Finds the struct number for the class and attribute in com_Struct_Fields, then tests the
    /// named bit through the overload keyed by that number.
    /// </summary>
    internal static bool IsBitSetByName(string str, string ClassName, string AttribName, string bitName)
    {
            bool functionReturnValue = default(bool);
        // EscapeSqlText doubles single quotes, so names containing an apostrophe stay inside their
        // SQL string literals.
        int KNo = LookupDbInt("AttribKNo", "com_Struct_Fields", "KName='" + EscapeSqlText(ClassName) + "' AND AttribName='" + EscapeSqlText(AttribName) + "'", 0, 0);
        functionReturnValue = IsBitSetByName(str, bitName, KNo);
        return functionReturnValue;
    }
    /// <summary>
    /// Returns the cache to empty. Hash buckets run 1..32768 and element slots 1..16384, and the
    /// extra entry 0 in each array lets index 0 mean "none" in every link field.
    /// </summary>
    internal unsafe static DrvBaseLib.cCache* ResetCache(DrvBaseLib.cCache* b)
    {
        DrvBaseLib.cCache* functionReturnValue = default(DrvBaseLib.cCache*);
        b->ChecksumValid = false;
        memset(b->HashTable, 0, (32768 + 1) * sizeof(ushort));
        memset(b->cacheMem, 0, (uint)((16384 + 1) * sizeof(DrvBaseLib.tCacheElem)));
        b->nextStaleElem = 1;
        b->next = 0;
        b->prev = 0;
        b->mru = 0;
        functionReturnValue = b;
        return functionReturnValue;
    }
    /// <summary>
    /// Compares len1 bytes four at a time, then the remaining bytes one by one. The loops leave j
    /// equal to len1, so the final test also requires the stored key str2 to end there; a stored
    /// key that only begins with str1 does not match. For example, len1 6 gives one word compare,
    /// bytes 4 and 5, then str2[6] == 0.
    /// </summary>
    internal unsafe static bool KeysMatch(DrvBaseLib.cCache* b, sbyte* str1, sbyte* str2, int len1)
    {
            bool functionReturnValue = default(bool);
        int i = default, j = default;
        uint* ip = (uint*)str1;
        uint* jp = (uint*)str2;
        i = 0;
        while (i <= len1 - 4)
        {
            if (*(int*)ip != *(int*)jp)
            {
                return false;
            }
            ip = ip + 1;
            jp = jp + 1;
            i = i + 4;
        }

        for (j = i; j < len1; j++)
        {
            if (str1[j] != str2[j])
            {
                return false;
            }
        }

        if (str2[j] != 0)
        {
            functionReturnValue = false;
        }
        else
        {
            functionReturnValue = true;
        }
        return functionReturnValue;
    }
    /// <summary>
    /// Weights each 4-byte word by its byte offset (0, 4, 8, ...) and each trailing byte by its
    /// index, with wrapping unsigned arithmetic; for len 6 the one word is multiplied by 0, then
    /// bytes 4 and 5 add 4*str[4] + 5*str[5]. The b argument is not read.
    /// </summary>
    internal unsafe static uint ComputeKeyHash(DrvBaseLib.cCache* b, sbyte* str, int len)
    {
            uint functionReturnValue = default(uint);
        int i = default, j = default;
        uint* strp = (uint*)str;
        functionReturnValue = 0;
        i = 0;
        while (i <= len - 4)
        {
            functionReturnValue = functionReturnValue + (uint)(*(int*)strp * i);
            strp = strp + 1;
            i = i + 4;
        }

        for (j = i; j < len; j++)
        {
            functionReturnValue = functionReturnValue + (uint)(j * str[j]);
        }
        return functionReturnValue;
    }
    /// <summary>
    /// Mixes both key strings and the three codes, scales by HashSignature, and maps the result to
    /// buckets 1..32768 to match the HashTable size. For example, a product of 40000 gives 40000 %
    /// 32768 + 1 = 7233. A HashSignature of 0 sends every key to bucket 1.
    /// </summary>
    internal unsafe static uint ComputeCacheHash(DrvBaseLib.cCache* b)
    {
            uint functionReturnValue = default(uint);
        functionReturnValue = ComputeKeyHash(b, b->Relation, b->len_Relation);
        functionReturnValue = functionReturnValue + ComputeKeyHash(b, b->HostProjection, b->len_HostProjection);
        functionReturnValue = functionReturnValue + (uint)abs(b->Kod0 * 1234);
        functionReturnValue = functionReturnValue + (uint)abs(b->Kod2 * 12345);
        functionReturnValue = functionReturnValue + (uint)abs(b->IF_Excluded * 123456);
        functionReturnValue = functionReturnValue * b->HashSignature;
        functionReturnValue = functionReturnValue % 32768;
        functionReturnValue = functionReturnValue + 1;
        return functionReturnValue;
    }
    /// <summary>
    /// Checks the cheap fields before the key bytes. An entry counts only while its Valid stamp
    /// equals GetCurrentDate(), so entries stamped with an earlier value stop matching. The stored
    /// HostProjection sits right after the stored Relation and its terminator, at offset
    /// len_Relation + 1, and is compared only when the lookup has one.
    /// </summary>
    internal unsafe static bool IsCacheEntryMatch(DrvBaseLib.cCache* b, DrvBaseLib.tCacheElem* ce)
    {
            bool functionReturnValue = default(bool);
        if (ce->Valid != (double)GetCurrentDate())
        {
            functionReturnValue = false;
        }
        else if (ce->HashSignature != b->HashSignature)
        {
            functionReturnValue = false;
        }
        else if (ce->Kod0 != b->Kod0)
        {
            functionReturnValue = false;
        }
        else if (ce->Kod2 != b->Kod2)
        {
            functionReturnValue = false;
        }
        else if (ce->IF_Excluded != b->IF_Excluded)
        {
            functionReturnValue = false;
        }
        else if (KeysMatch(b, b->Relation, ce->Relation, b->len_Relation) == false)
        {
            functionReturnValue = false;
        }
        else if (b->len_HostProjection > 0 && KeysMatch(b, b->HostProjection, ce->Relation + b->len_Relation + 1, b->len_HostProjection) == false)
        {
            functionReturnValue = false;
        }
        else
        {
            functionReturnValue = true;
        }
        return functionReturnValue;
    }
    /// <summary>
    /// Overload that inserts two zero arguments after val2 and otherwise passes everything to the
    /// full TryGetCacheEntry.
    /// </summary>
    internal unsafe static bool TryGetCacheEntry(DrvBaseLib.cCache* b, int* val1, int* val2, byte callerID, string strParam1, string strParam2, int iParam1, int iParam2, int iParam3)
    {
        bool functionReturnValue = default;
        functionReturnValue = TryGetCacheEntry(b, val1, val2, 0, 0, callerID, strParam1, strParam2, iParam1, iParam2, iParam3);
        return functionReturnValue;
    }
    /// <summary>
    /// Overload that inserts two zero arguments after val2 and otherwise passes everything to the
    /// full SetCacheEntry.
    /// </summary>
    internal unsafe static void SetCacheEntry(DrvBaseLib.cCache* b, int val1, int val2, byte callerID, string strParam1, string strParam2, int iParam1, int iParam2, int iParam3)
    {
        SetCacheEntry(b, val1, val2, 0, 0, callerID, strParam1, strParam2, iParam1, iParam2, iParam3);
    }
    /// <summary>
    /// Picks the next slot in ring order, wrapping from 16384 to 1, and detaches it from its bucket
    /// chain so the caller can refill it; it returns the slot index. Chains are doubly linked
    /// through slot indices, and the head element carries the bucket number in HashIndex.
    /// </summary>
    internal unsafe static ushort AdvanceAndUnlinkCacheSlot(DrvBaseLib.cCache* b)
    {
            ushort functionReturnValue = default;
                DrvBaseLib.tCacheElem* ce = default;
                DrvBaseLib.tCacheElem* ceN = default;
        DrvBaseLib.tCacheElem* cepN = default;
        ceN = null;
        cepN = null;
        b->nextStaleElem = (ushort)(b->nextStaleElem + 1);
        if (b->nextStaleElem > 16384)
        {
            // all elements have been used and are valid
            b->nextStaleElem = 1;
        }
        ce = b->cacheMem + b->nextStaleElem;
        // Zero link fields mean no neighbour, so only nonzero indices are turned into element
        // pointers.
        if (ce->nextInHashTableElem != 0)
        {
            ceN = b->cacheMem + ce->nextInHashTableElem;
        }
        if (ce->prevInHashTableElem != 0)
        {
            cepN = b->cacheMem + ce->prevInHashTableElem;
        }
        if (ceN != null && cepN != null)
        {
            // inserted element had 2 neigbours beeing next and prev elements
            ceN->prevInHashTableElem = ce->prevInHashTableElem;
            cepN->nextInHashTableElem = ce->nextInHashTableElem;
        }
        else if (cepN != null)
        {
            cepN->nextInHashTableElem = 0;
        }
        else if (ceN != null)
        {
            ceN->prevInHashTableElem = 0;
            ceN->HashIndex = ce->HashIndex;
            b->HashTable[ce->HashIndex] = ce->nextInHashTableElem;
        }
        else if (ce->HashIndex != 0)
        {
            // inserted element was alone in HashTable
            b->HashTable[ce->HashIndex] = 0;
        }
        // Clearing the links and bucket number marks the slot as unlinked, which is the state the
        // checks above rely on at its next reuse.
        ce->prevInHashTableElem = 0;
        ce->nextInHashTableElem = 0;
        ce->HashIndex = 0;
        functionReturnValue = b->nextStaleElem;
        return functionReturnValue;
    }
    /// <summary>
    /// OLE Automation dates count days as a double, so multiplying the difference by 24 gives
    /// hours; a refTime of 0 gives a very large value, so the first check always starts a new
    /// window.
    /// </summary>
    internal static double GetHoursSince(double refTime)
    {
            double functionReturnValue = default(double);
        functionReturnValue = (System.DateTime.Now.ToOADate() - refTime) * 24;
        return functionReturnValue;
    }
    /// <summary>
    /// Keeps an hourly character budget. Once more than one hour has passed since the window start,
    /// it restarts the window and zeroes the total and the 25 per-caller counts (indices 0..24). It
    /// then adds this message's length and returns true from 50000 characters on. The total keeps
    /// growing past the limit until the window restarts.
    /// </summary>
    internal unsafe static bool CheckHourlyLogLimit(DrvBaseLib.cLog* b, string msg)
    {
            bool functionReturnValue = default(bool);
                int i = default;
        if (GetHoursSince(b->lastLogDate_bigger) > 1.0)
        {
            b->lastLogDate_bigger = System.DateTime.Now.ToOADate();
            b->CallersCount_bigger = 0;
            for (i = 0; i <= 24; i++)
            {
                b->CallerStats_bigger[i].Count = 0;
            }
        }
        b->CallersCount_bigger = b->CallersCount_bigger + msg.Length;
        if ((uint)b->CallersCount_bigger >= 50000u)
        {
            functionReturnValue = true;
        }
        else
        {
            functionReturnValue = false;
        }
        return functionReturnValue;
    }
    /// <summary>
    /// Same scheme as the hourly check with a 24-hour window and a 200000-character limit; it has
    /// no per-caller counts to clear.
    /// </summary>
    internal unsafe static bool CheckDailyLogLimit(DrvBaseLib.cLog* b, string msg)
    {
            bool functionReturnValue = default(bool);
        if (GetHoursSince(b->LastAccesssDate) > 24.0)
        {
            b->LastAccesssDate = System.DateTime.Now.ToOADate();
            b->AccesCount = 0;
        }
        b->AccesCount = b->AccesCount + msg.Length;
        if ((uint)b->AccesCount >= 200000u)
        {
            functionReturnValue = true;
        }
        else
        {
            functionReturnValue = false;
        }
        return functionReturnValue;
    }
    /// <summary>
    /// Same handle-slot reading as the adapter and DataSet getters, returning the target as a
    /// string.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe static string GetStringFromHandle2(GcHandleHolder* b)
    {
            string functionReturnValue = default(string);
        IntPtr ptr = new IntPtr(*(int*)b);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)ptr;
        functionReturnValue = (string)gcHandle.Target;
        return functionReturnValue;
    }
    /// <summary>
    /// Sets bit 7 (0x80), the overflow bit that ResetPositions clears.
    /// </summary>
    internal unsafe static void SetOverflowFlag(DrvBaseLib.b_ByteBlock* b)
    {
        b->mask = (Byte)(b->mask | 0x80);
    }
    /// <summary>
    /// Masking with 0xBF clears bit 6 before it is set again from newState, so the other mask bits
    /// are kept.
    /// </summary>
    internal unsafe static void SetExternalFlag(DrvBaseLib.b_ByteBlock* b, bool newState)
    {
        b->mask = (Byte)((b->mask & 0xBF) | ((newState ? 1 : 0) << 6));
    }
    internal unsafe static bool IsExternalFlag(DrvBaseLib.b_ByteBlock* b)
    {
            bool functionReturnValue = default(bool);
        functionReturnValue = (b->mask >> 6 & 0x00000001) != 0;
        return functionReturnValue;
    }
    /// <summary>
    /// Address of the first byte after the content, where Append writes and where a space wrapper
    /// borrows room.
    /// </summary>
    internal unsafe static byte* GetWriteAddress(DrvBaseLib.b_ByteBlock* b)
    {
            byte* functionReturnValue = default(byte*);
        functionReturnValue = b->physStart + b->logEnd;
        return functionReturnValue;
    }
    /// <summary>
    /// A positive count overflows when it would push logEnd past physCapacity, and a negative count
    /// overflows when the room before logStart is smaller than its size. For example, capacity 600,
    /// logEnd 590 and 20 bytes give 610 &gt; 600. On overflow it sets 0x80 and returns true, and
    /// callers then write nothing. A count of 0 never overflows.
    /// </summary>
    internal unsafe static bool CheckWriteOverflow(DrvBaseLib.b_ByteBlock* b, short bytes)
    {
            bool functionReturnValue = default(bool);
        if (bytes > 0 && b->logEnd + bytes > b->physCapacity || bytes < 0 && -bytes > b->logStart)
        {
            b->mask = (Byte)(b->mask | 0x80);
            functionReturnValue = true;
        }
        else
        {
            functionReturnValue = false;
        }
        return functionReturnValue;
    }
    /// <summary>
    /// Zeroes sizeof(cByteBlock) bytes at b, sets the capacity, and opens an empty window at offset
    /// 0; physStart comes from the caller afterwards.
    /// </summary>
    internal unsafe static DrvBaseLib.b_ByteBlock* InitByteBlock(DrvBaseLib.b_ByteBlock* b, ushort physCapacity)
    {
            DrvBaseLib.b_ByteBlock* functionReturnValue = default;
        memset(b, 0, (uint)sizeof(DrvBaseLib.cByteBlock));
        b->physCapacity = physCapacity;
        b->L_space = 0;
        ResetPositions(b);
        functionReturnValue = b;
        return functionReturnValue;
    }
    /// <summary>
    /// Empties the window at offset L_space and leaves the L_space bytes in front as room for
    /// PrependBytes; with L_space 8, up to 8 bytes can be prepended. It clears the overflow and
    /// external bits and keeps bit 0x02.
    /// </summary>
    internal unsafe static void ResetPositions(DrvBaseLib.b_ByteBlock* b)
    {
        b->logStart = b->L_space;
        b->logEnd = b->L_space;
        b->j = 0;
        b->mask = (Byte)(b->mask & 0x7F);
        b->mask = (Byte)(b->mask & 0xBF);
    }
    /// <summary>
    /// Only stores the reserve size; it affects the window from the next ResetPositions on.
    /// </summary>
    internal unsafe static void SetLogicalSize(DrvBaseLib.b_ByteBlock* b, ushort L_space)
    {
        b->L_space = L_space;
    }
    /// <summary>
    /// Overwrites bytes that are already content and never extends the window. A range ending past
    /// logEnd sets the overflow bit and copies nothing.
    /// </summary>
    internal unsafe static void WriteAt(DrvBaseLib.b_ByteBlock* b, void* inData, ushort offset, ushort bytes)
    {
        short i = (short)(b->logStart + offset);
        if (i + bytes > b->logEnd)
        {
            b->mask = (Byte)(b->mask | 0x80);
        }
        else
        {
            memcpy(b->physStart + b->logStart + offset, inData, bytes);
        }
    }
    /// <summary>
    /// Copies after the content and extends logEnd; an overflow leaves the block unchanged apart
    /// from the flag.
    /// </summary>
    internal unsafe static void Append(DrvBaseLib.b_ByteBlock* b, void* inData, ushort bytes)
    {
        if (CheckWriteOverflow(b, (short)bytes))
        {
            return;
        }
        memcpy(b->physStart + b->logEnd, inData, bytes);
        b->logEnd = (ushort)(b->logEnd + bytes);
    }
    /// <summary>
    /// Copies part of Src's content starting at offset. A count of 0xFFFF means "to the end", and
    /// any range past the end is shortened: used 10, offset 4, bytes 100 gives len 6. An offset at
    /// or past the end returns without copying and without setting a flag.
    /// </summary>
    internal unsafe static void AppendFrom(DrvBaseLib.b_ByteBlock* b, DrvBaseLib.b_ByteBlock* Src, ushort offset, ushort bytes)
    {
            ushort len = default(ushort);
        len = bytes;
        if (offset >= GetUsedLength(Src))
        {
            return;
        }
        if (bytes == 0xFFFF)
        {
            len = (ushort)(GetUsedLength(Src) - offset);
        }
        if (GetUsedLength(Src) < offset + bytes)
        {
            len = (ushort)(GetUsedLength(Src) - offset);
        }
        if (CheckWriteOverflow(b, (short)len))
        {
            return;
        }
        memcpy(b->physStart + b->logEnd, GetReadPointer(Src) + offset, len);
        b->logEnd = (ushort)(b->logEnd + len);
    }
    /// <summary>
    /// Extends the content over bytes already written at GetWriteAddress, which is how
    /// ReleaseHostSpace commits a space wrapper's writes.
    /// </summary>
    internal unsafe static void AdvanceWritePosition(DrvBaseLib.b_ByteBlock* b, ushort bytes)
    {
        if (CheckWriteOverflow(b, (short)bytes))
        {
            return;
        }
        b->logEnd = (ushort)(b->logEnd + bytes);
    }
    /// <summary>
    /// Writes into the reserve before logStart and moves logStart back, so the new bytes become the
    /// front of the content.
    /// </summary>
    internal unsafe static void PrependBytes(DrvBaseLib.b_ByteBlock* b, void* inData, ushort bytes)
    {
        if (CheckWriteOverflow(b, (short)(-bytes)))
        {
            return;
        }
        memcpy(b->physStart + b->logStart - bytes, inData, bytes);
        b->logStart = (ushort)(b->logStart - bytes);
    }
    /// <summary>
    /// Moves logStart back without copying, exposing bytes that lie before the current content
    /// again.
    /// </summary>
    internal unsafe static void RewindReadPosition(DrvBaseLib.b_ByteBlock* b, ushort bytes)
    {
        if (CheckWriteOverflow(b, (short)(-bytes)))
        {
            return;
        }
        b->logStart = (ushort)(b->logStart - bytes);
    }
    /// <summary>
    /// Drops bytes from the front, but never past logEnd. The cursor j is relative to logStart and
    /// is not changed here.
    /// </summary>
    internal unsafe static void AdvanceReadPosition(DrvBaseLib.b_ByteBlock* b, ushort bytes)
    {
        if (bytes >= GetUsedLength(b))
        {
            // the chopping will eliminate the entire contents of b, so just use endL
            b->logStart = b->logEnd;
        }
        else
        {
            b->logStart = (ushort)(b->logStart + bytes);
        }
    }
    /// <summary>
    /// Drops bytes from the end, but never below logStart.
    /// </summary>
    internal unsafe static void RetreatWritePosition(DrvBaseLib.b_ByteBlock* b, ushort bytes)
    {
        if (bytes >= GetUsedLength(b))
        {
            // the chopping will eliminate the entire contents of b, so just use begL
            b->logEnd = b->logStart;
        }
        else
        {
            b->logEnd = (ushort)(b->logEnd - bytes);
        }
    }
    /// <summary>
    /// Clamps the cursor to the range 0..used length; with used length 10, j 7 and delta 5, delta
    /// shrinks to 3 and j becomes 10.
    /// </summary>
    internal unsafe static void MoveCursor(DrvBaseLib.b_ByteBlock* b, short delta)
    {
        if (delta >= 0)
        {
            // moving jIn forward
            if (b->j + delta > GetUsedLength(b))
            {
                // jIn can't exceed end of the contents
                delta = (short)(GetUsedLength(b) - b->j);
            }
        }
        else
        {
            // moving jIn back
            if (abs(delta) > b->j)
            {
                //jIn can't move back past the contents
                delta = (short)(b->j * -1);
            }
        }
        b->j = (ushort)(b->j + delta);
    }
    /// <summary>
    /// Bytes between the cursor and logEnd, or 0 once the cursor is at or past the end.
    /// </summary>
    internal unsafe static ushort GetUnreadCount(DrvBaseLib.b_ByteBlock* b)
    {
            ushort functionReturnValue = default;
        if (b->j >= b->logEnd - b->logStart)
        {
            // jIn is pointing to or past the end of the contents, no readable bytes.
            functionReturnValue = 0;
        }
        else
        {
            functionReturnValue = (ushort)(b->logEnd - b->logStart - b->j);
        }
        return functionReturnValue;
    }
    internal unsafe static byte* GetCursorAddress(DrvBaseLib.b_ByteBlock* b)
    {
            byte* functionReturnValue = default;
        functionReturnValue = b->physStart + b->logStart + b->j;
        return functionReturnValue;
    }
    /// <summary>
    /// Returns the address at the cursor as it was before the move and advances the cursor,
    /// clamped, so the caller gets the start of the bytes just skipped.
    /// </summary>
    internal unsafe static byte* MoveCursorAndGetAddress(DrvBaseLib.b_ByteBlock* b, ushort posDelta)
    {
            byte* functionReturnValue = default;
                ushort posBefore = default;
        posBefore = b->j;
        MoveCursor(b, (short)posDelta);
        functionReturnValue = b->physStart + b->logStart + posBefore;
        return functionReturnValue;
    }
    /// <summary>
    /// Shortens the request to the unread count, copies unless outData is null (a null target just
    /// skips the bytes), advances the cursor and returns the number of bytes taken.
    /// </summary>
    internal unsafe static ushort ReadBytes(DrvBaseLib.b_ByteBlock* b, void* outData, ushort bytes)
    {
            ushort functionReturnValue = default;
                ushort theLLen = default;
        theLLen = GetUnreadCount(b);
        if (bytes > theLLen)
        {
            bytes = theLLen;
        }
        if (outData != null)
        {
            memcpy(outData, b->physStart + b->logStart + b->j, bytes);
        }
        b->j = (ushort)(b->j + bytes);
        functionReturnValue = bytes;
        return functionReturnValue;
    }
    /// <summary>
    /// Reads from the cursor into Dest. The cursor moves before Append checks Dest, so the bytes
    /// count as read even when Dest overflows and stores nothing.
    /// </summary>
    internal unsafe static void CopyBytesTo(DrvBaseLib.b_ByteBlock* b, DrvBaseLib.b_ByteBlock* Dest, ushort bytes)
    {
        ushort theLLen = default;
        theLLen = GetUnreadCount(b);
        if (bytes > theLLen)
        {
            bytes = theLLen;
        }
        Append(Dest, MoveCursorAndGetAddress(b, bytes), bytes);
    }
    /// <summary>
    /// Copies from offset within the content, limited to maxBytes and to the content end, and
    /// returns the count.
    /// </summary>
    internal unsafe static ushort ReadBytesAt(DrvBaseLib.b_ByteBlock* b, void* outData, ushort offset, ushort maxBytes)
    {
            ushort functionReturnValue = default;
                ushort theLLen = default;
        theLLen = (ushort)(b->logEnd - b->logStart - offset);
        if (maxBytes < theLLen)
        {
            theLLen = maxBytes;
        }
        // Reads from offset within the content and leaves the cursor where it is.
        memcpy(outData, b->physStart + b->logStart + offset, theLLen);
        functionReturnValue = theLLen;
        return functionReturnValue;
    }
    /// <summary>
    /// Allocates the buffer with malloc after initialisation; FreeBlockMemory releases it.
    /// </summary>
    internal unsafe static DrvBaseLib.cByteBlock* InitAllocatedBlock(DrvBaseLib.cByteBlock* b, ushort physCapacity)
    {
            DrvBaseLib.cByteBlock* functionReturnValue = default;
        InitByteBlock((DrvBaseLib.b_ByteBlock*)b, physCapacity);
        b->physStart = (byte*)malloc(physCapacity);
        functionReturnValue = b;
        return functionReturnValue;
    }
    internal unsafe static void FreeBlockMemory(DrvBaseLib.cByteBlock* b)
    {
        free(b->physStart);
    }
    /// <summary>
    /// Fixed 600-byte form of InitAllocatedBlock, released by FreeBlock600Memory.
    /// </summary>
    internal unsafe static DrvBaseLib.cByteBlock600* InitBlock600(DrvBaseLib.cByteBlock600* b)
    {
            DrvBaseLib.cByteBlock600* functionReturnValue = default;
        InitByteBlock((DrvBaseLib.b_ByteBlock*)b, 600);
        b->physStart = (byte*)malloc(600);
        functionReturnValue = b;
        return functionReturnValue;
    }
    internal unsafe static void FreeBlock600Memory(DrvBaseLib.cByteBlock600* b)
    {
        free(b->physStart);
    }
    /// <summary>
    /// Space wrapper with no buffer and no host.
    /// </summary>
    internal unsafe static DrvBaseLib.cSpaceWrapper* InitSpaceWrapper(DrvBaseLib.cSpaceWrapper* b)
    {
            DrvBaseLib.cSpaceWrapper* functionReturnValue = default;
        InitByteBlock((DrvBaseLib.b_ByteBlock*)b, 0);
        b->HostBuf = null;
        functionReturnValue = b;
        return functionReturnValue;
    }
    /// <summary>
    /// Wraps the caller's buffer as empty writable space of physCapacity bytes.
    /// </summary>
    internal unsafe static DrvBaseLib.cSpaceWrapper* InitSpaceWrapperWithBuffer(DrvBaseLib.cSpaceWrapper* b, ushort physCapacity, void* buf)
    {
            DrvBaseLib.cSpaceWrapper* functionReturnValue = default;
        InitByteBlock((DrvBaseLib.b_ByteBlock*)b, physCapacity);
        b->HostBuf = null;
        SetBufferView(b, buf, physCapacity);
        functionReturnValue = b;
        return functionReturnValue;
    }
    /// <summary>
    /// Borrows the free tail of the host block as writable space: the wrapper's buffer starts at
    /// the host's write address, and the host is marked with 0x40. If the host is already lent, the
    /// wrapper gets capacity 0, so its writes overflow. Writes land directly in host memory and
    /// become host content through ReleaseHostSpace.
    /// </summary>
    internal unsafe static DrvBaseLib.cSpaceWrapper* InitSpaceWrapperOverHost(DrvBaseLib.cSpaceWrapper* b, DrvBaseLib.b_ByteBlock* HostWhereAppended)
    {
            DrvBaseLib.cSpaceWrapper* functionReturnValue = default;
        InitByteBlock((DrvBaseLib.b_ByteBlock*)b, 0);
        b->HostBuf = HostWhereAppended;
        b->mask = (Byte)(b->mask | 0x00000002);
        if (!IsExternalFlag(b->HostBuf))
        {
            b->physCapacity = GetFreeLength(HostWhereAppended);
            b->physStart = GetWriteAddress(HostWhereAppended);
            SetExternalFlag(b->HostBuf, true);
        }
        functionReturnValue = b;
        return functionReturnValue;
    }
    /// <summary>
    /// Like InitSpaceWrapperOverHost, but asks for exactly bytes of space and sets the capacity
    /// from that request.
    /// </summary>
    internal unsafe static DrvBaseLib.cSpaceWrapper* InitSpaceWrapperOverHostLimited(DrvBaseLib.cSpaceWrapper* b, DrvBaseLib.b_ByteBlock* HostWhereAppended, ushort bytes)
    {
            DrvBaseLib.cSpaceWrapper* functionReturnValue = default;
        InitByteBlock((DrvBaseLib.b_ByteBlock*)b, bytes);
        b->HostBuf = HostWhereAppended;
        b->mask = (Byte)(b->mask | 0x00000002);
        if (IsExternalFlag(b->HostBuf))
        {
            // the HostBuffer is locked by another wrapper; like InitSpaceWrapperOverHost this one keeps capacity 0
            b->physCapacity = 0;
        }
        else if (bytes <= GetFreeLength(HostWhereAppended))
        {
            // the physBuffer of the HostBuffer has enough space left; Overwrite it
            b->physStart = GetWriteAddress(HostWhereAppended);
            SetExternalFlag(b->HostBuf, true);
        }
        else
        {
            // the physBuffer of the HostBuffer has NOT enough space left; thus the SpaceWrapper-Buffer must be treated as readonly buffer
            b->mask = (Byte)(b->mask | 0x80);
            b->physCapacity = 0;
            b->physStart = GetWriteAddress(HostWhereAppended);
        }
        functionReturnValue = b;
        return functionReturnValue;
    }
    /// <summary>
    /// Returns borrowed space to the host. It passes an overflow bit on to the host, unlocks the
    /// host, and extends the host content by the wrapper's logEnd, which equals the bytes written
    /// because the wrapper starts with L_space 0. A wrapper without a host does nothing.
    /// </summary>
    internal unsafe static void ReleaseHostSpace(DrvBaseLib.cSpaceWrapper* b)
    {
        if (b->HostBuf == null)
        {
            return;
        }
        if ((Byte)(b->mask >> 7 & 0x00000001) != 0)
        {
            SetOverflowFlag(b->HostBuf);
        }
        // unlock HostBuffer
        SetExternalFlag(b->HostBuf, false);
        AdvanceWritePosition(b->HostBuf, b->logEnd);
    }
    /// <summary>
    /// Points the wrapper at the given buffer as an empty window of the given capacity.
    /// </summary>
    internal unsafe static DrvBaseLib.b_ByteBlock* SetBufferView(DrvBaseLib.cSpaceWrapper* b, void* buf, ushort bytes)
    {
        ResetPositions((DrvBaseLib.b_ByteBlock*)b);
        b->physStart = (byte*)buf;
        b->physCapacity = bytes;
        DrvBaseLib.b_ByteBlock* functionReturnValue = (DrvBaseLib.b_ByteBlock*)(b);
        return functionReturnValue;
    }
    /// <summary>
    /// Data wrapper with no buffer and no host.
    /// </summary>
    internal unsafe static DrvBaseLib.cDataWrapper* InitDataWrapper(DrvBaseLib.cDataWrapper* b)
    {
            DrvBaseLib.cDataWrapper* functionReturnValue = default;
        InitByteBlock((DrvBaseLib.b_ByteBlock*)b, 0);
        b->HostBuf = null;
        functionReturnValue = b;
        return functionReturnValue;
    }
    /// <summary>
    /// Wraps the caller's buffer as readable content; SetDataBuffer makes all physCapacity bytes
    /// content.
    /// </summary>
    internal unsafe static DrvBaseLib.cDataWrapper* InitDataWrapperWithBuffer(DrvBaseLib.cDataWrapper* b, ushort physCapacity, void* buf)
    {
            DrvBaseLib.cDataWrapper* functionReturnValue = default;
        InitByteBlock((DrvBaseLib.b_ByteBlock*)b, physCapacity);
        b->HostBuf = null;
        SetDataBuffer(b, buf, physCapacity);
        functionReturnValue = b;
        return functionReturnValue;
    }
    /// <summary>
    /// Views the host's content from offset to its end through AttachHostRange.
    /// </summary>
    internal unsafe static DrvBaseLib.cDataWrapper* InitDataWrapperFromHost(DrvBaseLib.cDataWrapper* b, DrvBaseLib.b_ByteBlock* HostBuf, ushort offset)
    {
            DrvBaseLib.cDataWrapper* functionReturnValue = default;
        InitByteBlock((DrvBaseLib.b_ByteBlock*)b, 0);
        AttachHostRange(b, HostBuf, offset, (ushort)(GetUsedLength(HostBuf) - offset));
        functionReturnValue = b;
        return functionReturnValue;
    }
    /// <summary>
    /// Views bytes of the host's content starting at offset, with the capacity set to that count.
    /// </summary>
    internal unsafe static DrvBaseLib.cDataWrapper* InitDataWrapperFromHostRange(DrvBaseLib.cDataWrapper* b, DrvBaseLib.b_ByteBlock* HostBuf, ushort offset, ushort bytes)
    {
            DrvBaseLib.cDataWrapper* functionReturnValue = default;
        InitByteBlock((DrvBaseLib.b_ByteBlock*)b, bytes);
        AttachHostRange(b, HostBuf, offset, bytes);
        functionReturnValue = b;
        return functionReturnValue;
    }
    /// <summary>
    /// A data wrapper takes no lock on its host, so releasing it only passes an overflow bit on to
    /// the host.
    /// </summary>
    internal unsafe static void ReleaseHostData(DrvBaseLib.cDataWrapper* b)
    {
        if (b->HostBuf == null)
        {
            return;
        }
        if ((Byte)(b->mask >> 7 & 0x00000001) != 0)
        {
            SetOverflowFlag(b->HostBuf);
        }
    }
    /// <summary>
    /// Unlike SetBufferView, this sets logEnd to bytes, so with L_space 0 (as after InitByteBlock)
    /// the whole buffer is content.
    /// </summary>
    internal unsafe static DrvBaseLib.b_ByteBlock* SetDataBuffer(DrvBaseLib.cDataWrapper* b, void* buf, ushort bytes)
    {
        ResetPositions((DrvBaseLib.b_ByteBlock*)b);
        b->physStart = (byte*)buf;
        b->physCapacity = bytes;
        b->logEnd = bytes;
        DrvBaseLib.b_ByteBlock* functionReturnValue = (DrvBaseLib.b_ByteBlock*)(b);
        return functionReturnValue;
    }
    internal unsafe static DrvBaseLib.b_ByteBlock* AttachHostBufferFrom(DrvBaseLib.cDataWrapper* b, DrvBaseLib.b_ByteBlock* HostBuf, ushort offset)
    {
            DrvBaseLib.b_ByteBlock* functionReturnValue = default;
        functionReturnValue = AttachHostRange(b, HostBuf, offset, 0xFFFF);
        return functionReturnValue;
    }
    /// <summary>
    /// Doubles single quotes so a value can sit inside a SQL string literal; null stays null.
    /// </summary>
    private static string EscapeSqlText(string value)
    {
        return value == null ? null : value.Replace("'", "''");
    }
}
