using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using BraraTo.DeviceStack;

internal unsafe partial class Module1
{

    /// <summary>
    /// VB Len: the character count, 0 for null.
    /// </summary>
    internal static int GetStringLength(string str)
    {
        if (str == null)
        {
            return 0;
        }
        return str.Length;
    }

    /// <summary>
    /// Truncates toward zero (VB Fix), so 2.9 gives 2 and -2.9 gives -2. StoreBase256Digits stores base-256
    /// digits, AddressToBlockIndex a block index and ResetEABuffer a size rounded down through it.
    /// </summary>
    internal static int TruncateToInt(float value)
    {
        return (int)value;
    }

    /// <summary>
    /// VB InStr(start, str, delim): 1-based position of delim at or after start, 0 when it is not
    /// found, when str is null or empty, or when start lies past the end. An empty delim gives
    /// start. A start below 1 counts as 1.
    /// </summary>
    internal static int FindStringPosition(int start, string str, string delim)
    {
        if (start < 1)
        {
            start = 1;
        }
        if (str == null || start > str.Length)
        {
            return 0;
        }
        if (string.IsNullOrEmpty(delim))
        {
            return start;
        }
        return str.IndexOf(delim, start - 1, StringComparison.Ordinal) + 1;
    }

    /// <summary>
    /// The 4 bytes of a log location as characters in memory order (CharToString: a 0 byte is a
    /// blank), trailing blanks dropped and cut to width.
    /// </summary>
    internal static string LocationToString(u__location location, int width)
    {
        byte* bytes = (byte*)&location;
        string text = "";
        for (int i = 0; i < 4; i++)
        {
            text = text + CharToString(bytes[i]);
        }
        return Truncate(width, text.TrimEnd());
    }

    /// <summary>
    /// Date as "yyMMddHHmm". WriteDateBytes reads it as five hex pairs, so the device gets the
    /// year, month, day, hour and minute as BCD bytes.
    /// </summary>
    internal static string FormatDeviceDate(DateTime time)
    {
        return time.ToString("yyMMddHHmm", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Today's date as an OLE Automation date: the day a cache entry stays valid.
    /// </summary>
    internal static double GetCurrentDate()
    {
        return DateTime.Today.ToOADate();
    }


    /// <summary>
    /// gcroot assignment: a zeroed holder gets a new handle (as AllocGcHandle), otherwise the
    /// existing handle's target is replaced, so nothing leaks.
    /// </summary>
    internal static void StoreStringInHandle(GcHandleHolder* b, string value)
    {
        if (b->hlp == 0)
        {
            b->hlp = ((IntPtr)GCHandle.Alloc(value)).ToInt32();
        }
        else
        {
            GCHandle handle = (GCHandle)new IntPtr(b->hlp);
            handle.Target = value;
        }
    }


    /// <summary>
    /// Unmanaged block of size bytes (contents undefined); release it with ReleaseBlock.
    /// </summary>
    internal static void* AllocateBlock(uint size)
    {
        return (void*)Marshal.AllocHGlobal((int)Math.Max(size, 1u));
    }

    internal static void ReleaseBlock(void* block)
    {
        if (block != null)
        {
            Marshal.FreeHGlobal((IntPtr)block);
        }
    }


    /// <summary>
    /// Reads the ushort at the read cursor (host byte order) and moves the cursor past it. With
    /// fewer than 2 bytes left only those are read.
    /// </summary>
    internal static ushort ReadUShort(DrvBaseLib.b_ByteBlock* BB)
    {
        ushort value = 0;
        ReadBytes(BB, &value, 2);
        return value;
    }

    /// <summary>
    /// Appends value as 2 bytes (host byte order); on overflow nothing is written.
    /// </summary>
    internal static void AppendUShort(DrvBaseLib.b_ByteBlock* b, ushort value)
    {
        Append(b, &value, 2);
    }


    /// <summary>
    /// Two file handles are equal when all 8 bytes match.
    /// </summary>
    internal static bool AreHandlesEqual(t__handle a, t__handle b)
    {
        return *(long*)&a == *(long*)&b;
    }

    /// <summary>
    /// SQL condition selecting the Files row of a handle: its 8 bytes read as one integer in the
    /// Handle column.
    /// </summary>
    internal static string BuildHandleFilter(t__handle handle)
    {
        return "Handle=" + (*(long*)&handle).ToString(CultureInfo.InvariantCulture);
    }


    /// <summary>
    /// Writes hex data at offset Offs of the file behind handle. The handle's first word is the
    /// file's start address in EA memory, so this is WriteEAMemory at that address plus Offs.
    /// </summary>
    internal static void WriteFileData(DrvBaseLib.cEA* b, t__handle handle, int Offs, string data, int Z)
    {
        WriteEAMemory(b, *(int*)&handle + Offs, data);
    }

    /// <summary>
    /// The i-th (1-based) '#'-separated segment of the EA data, "" when there is none.
    /// </summary>
    internal static string GetEASegment(DrvBaseLib.cEA* b, int i)
    {
        string data = GetStringFromHandle(&b->eaData);
        if (data == null || i < 1)
        {
            return "";
        }
        string[] segments = data.Split('#');
        if (i > segments.Length)
        {
            return "";
        }
        return segments[i - 1];
    }

    /// <summary>
    /// Drops what a "somehow writing" operation left in the buffer once it was flushed: the data
    /// and attached data are cleared and the segment budget starts over. Unlike ResetEABuffer nothing else
    /// is reset and no flush is started.
    /// </summary>
    internal static void DiscardWrittenEAData(DrvBaseLib.cEA* b)
    {
        StoreStringInHandle(&b->eaData, "");
        b->attachedData.Length = 0;
        b->lastWriteLen = 0;
        b->MaxLen = b->physEESz;
    }


    private static readonly Dictionary<int, IntPtr> deviceRecords = new Dictionary<int, IntPtr>();
    private static readonly Dictionary<string, int> deviceNumbers = new Dictionary<string, int>();
    private static readonly Dictionary<int, IntPtr> sessionStates = new Dictionary<int, IntPtr>();
    private static readonly Dictionary<int, SortedSet<int>> changedProfileBlocks = new Dictionary<int, SortedSet<int>>();

    private static IntPtr AllocateZeroed(int size)
    {
        IntPtr block = Marshal.AllocHGlobal(size);
        memset((void*)block, 0, (uint)size);
        return block;
    }

    /// <summary>
    /// The device record of device deviceNr: firmware int at 8, device class ushort at 715 (LoadDevDataFromPublicPage0
    /// fills them). A number seen for the first time gets a zeroed record, so it reads as class 0,
    /// firmware 0. Records live for the whole process.
    /// </summary>
    internal static DrvBaseLib.cDevData* GetDevDataRecord(int deviceNr)
    {
        IntPtr record;
        if (!deviceRecords.TryGetValue(deviceNr, out record))
        {
            record = AllocateZeroed(sizeof(DrvBaseLib.cDevData));
            deviceRecords[deviceNr] = record;
        }
        return (DrvBaseLib.cDevData*)record;
    }

    /// <summary>
    /// Device number of an address (all 12 bytes, partition at 8 included) within session Z.
    /// Unknown addresses get the next free number, starting at 1.
    /// </summary>
    internal static int GetDeviceNumber(svdidata.SDevAddr devAddr, int Z)
    {
        string key = Z.ToString(CultureInfo.InvariantCulture) + ":" + BytesToHexString((byte*)&devAddr, sizeof(svdidata.SDevAddr));
        int deviceNr;
        if (!deviceNumbers.TryGetValue(key, out deviceNr))
        {
            deviceNr = deviceNumbers.Count + 1;
            deviceNumbers[key] = deviceNr;
        }
        return deviceNr;
    }

    /// <summary>
    /// Makes deviceNr the current device of session Z (int at 0 of the session state).
    /// </summary>
    internal static void SetCurrentDevice(int deviceNr, int Z)
    {
        *(int*)GetSessionState(Z) = deviceNr;
    }

    /// <summary>
    /// State block of session Z, 32 zeroed bytes on first use: current device number at 0; the
    /// byte at 18 is the dry store/send flag that tmpSetDebug* set.
    /// </summary>
    internal static void* GetSessionState(int Z)
    {
        IntPtr state;
        if (!sessionStates.TryGetValue(Z, out state))
        {
            state = AllocateZeroed(32);
            sessionStates[Z] = state;
        }
        return (void*)state;
    }

    /// <summary>
    /// Fills a device record from the public page 0 read (struct -27, the fields ParsePublicLockG2Info reads):
    /// device class at 715, firmware at 8 as FW_version in the high and FW_version_internal in
    /// the low 16 bits (the layout the firmware thresholds such as 0x1E000F compare), and the
    /// variant.
    /// </summary>
    internal static void LoadDevDataFromPublicPage0(DrvBaseLib.cDevData* b, string strPub0)
    {
        *(ushort*)((byte*)b + DEV_DATA_DEVICE_CLASS_OFFSET) = MaskDeviceClass(ReadBitsAsInt(strPub0, "device_class", -27));
        *(int*)((byte*)b + DEV_DATA_FIRMWARE_OFFSET) = (ReadBitsAsInt(strPub0, "FW_version", -27) & 0xFF) << 16 | (ReadBitsAsInt(strPub0, "FW_version_internal", -27) & 0xFFFF);
        b->devClassTag.variant = ReadBitsAsInt(strPub0, "VariantID", -27);
    }

    /// <summary>
    /// Per-variant setting of a device (e.g. Local_Buffer_140/600): the column name of its
    /// DevClassVariants row, as GetVariantEESize reads EE_Size; def when there is none.
    /// </summary>
    internal static int GetVariantSetting(DrvBaseLib.cDevData* devD, string name, int def)
    {
        return ReadFirstRow("SELECT " + name + " FROM DevClassVariants WHERE ID=@p0", 0, R => GetIntField(R, name, def), devD->devClassTag.variant);
    }

    /// <summary>
    /// Whether a device class keeps LCK_OfflineInteg_LS_Data: the offlineIntegLS flag of its
    /// DeviceClasses row, false when there is none.
    /// </summary>
    internal static bool KeepsOfflineIntegLSData(int deviceClass)
    {
        return ReadFirstRow("SELECT offlineIntegLS FROM DeviceClasses WHERE ID=@p0", 0, R => GetBoolField(R, "offlineIntegLS", false), deviceClass);
    }

    /// <summary>
    /// Records that 256-bit block idx of the profile data of session Z changed (MarkChangedProfileBlocks calls it once
    /// per changed block).
    /// </summary>
    internal static void MarkProfileBlockChanged(ushort idx, int Z)
    {
        SortedSet<int> blocks;
        if (!changedProfileBlocks.TryGetValue(Z, out blocks))
        {
            blocks = new SortedSet<int>();
            changedProfileBlocks[Z] = blocks;
        }
        blocks.Add(idx);
    }

    /// <summary>
    /// Reads Bytes of memory at Adr of the device behind Z (Z taken as its PHI, as
    /// GetMasterDeviceClass does) through the host's Read; "" without a host or reply.
    /// </summary>
    internal static string ReadDeviceMemory(int Adr, int Bytes, int Z)
    {
        IVNServerCallbacks host = CallbackRegistry.VNServerCallbacks;
        if (host == null)
        {
            return "";
        }
        string reply = host.Read(Z, Adr, Bytes);
        if (reply == null)
        {
            return "";
        }
        return reply;
    }

    /// <summary>
    /// Logs the handling of a not-released variant; it must leave uo as it is, since
    /// IsVariantRejected returns !uo right after it.
    /// </summary>
    internal static void LogNotReleasedVariantPolicy()
    {
        System.Diagnostics.Trace.WriteLine("Not released device variants are " + (uo ? "accepted" : "rejected") + " (AcceptNotReleasedVariants).");
    }


    /// <summary>
    /// Loads the definition of the record's PS token (partition as given) into the record: the
    /// row of table PSDefinitions read by LoadPSDefinitionFromRow. Without a row the flags are false and the range
    /// is that of a zero-length field.
    /// </summary>
    internal static void LoadPSDefinition(svdidata.SPSData* PSDef, DrvBaseLib.e_partition partition, int Z)
    {
        int token = *(int*)PSDef;
        ReadFirstRow("SELECT * FROM PSDefinitions WHERE Token=@p0 AND Partition=@p1", 0, R =>
        {
            LoadPSDefinitionFromRow(PSDef, R);
            return 0;
        }, token, (int)partition);
    }

    /// <summary>
    /// Reads over the first *count records (232 bytes each). ReadPS asks the host (Read with Z
    /// as PHI, the token as read index) for each value and stores the reply bytes at 8 and
    /// their count at 136; the length asked for is the stored length or else IODataLen, and a
    /// record with neither, or with no reply, is left as it is. ReadGlobals reloads each
    /// record's definition through LoadPSDefinition. *count is not changed.
    /// </summary>
    internal static void ProcessPSRecords(TPSAction action, svdidata.SPSData* PSData, int* count, int maxCount, DrvBaseLib.e_partition partition, int Z)
    {
        int n = Math.Min(*count, maxCount);
        for (int i = 0; i < n; i++)
        {
            svdidata.SPSData* ps = (svdidata.SPSData*)((byte*)PSData + i * 232);
            if (action == TPSAction.ReadGlobals)
            {
                LoadPSDefinition(ps, partition, Z);
                continue;
            }
            IVNServerCallbacks host = CallbackRegistry.VNServerCallbacks;
            if (host == null)
            {
                return;
            }
            int len = *((byte*)ps + 136);
            if (len == 0)
            {
                len = ps->IODataLen;
            }
            if (len <= 0)
            {
                continue;
            }
            string reply = host.Read(Z, *(int*)ps, len);
            if (reply == null)
            {
                continue;
            }
            int bytes = Math.Min(GetStringLength(reply) / 2, 128);
            ParseStringToBytes(reply, (byte*)ps + 8, bytes);
            *((byte*)ps + 136) = (byte)bytes;
        }
    }


    /// <summary>
    /// Whether attribute bitName of struct KNo is set in the hex record str: the value
    /// ReadBitsAsInt reads (a bit masked in place, or a whole field) is not 0.
    /// </summary>
    internal static bool IsBitSetByName(string str, string bitName, int KNo)
    {
        return ReadBitsAsInt(str, bitName, KNo) != 0;
    }

    /// <summary>
    /// Bit test on two values: they form a 4-byte record, value1 in bytes 0-1 and value2 in
    /// bytes 2-3 (little-endian), in which bitName of struct KNo is tested.
    /// </summary>
    internal static bool IsBitSetByName(int value1, int value2, int KNo, string bitName)
    {
        return IsBitSetByName(ToPaddedHex(value1, 4) + ToPaddedHex(value2, 4), bitName, KNo);
    }

    /// <summary>
    /// Attribute AttribName of struct FileID taken from the option bits: option is read as the
    /// 4-byte little-endian record, so bit position*8 upward. A bit attribute (size 0) gives 0
    /// or 1, a field of size bytes its value.
    /// </summary>
    internal static int ReadDeviceAttribute(int FileID, int option, string AttribName)
    {
        int bit = (int)(8d * GetAttribPosition(FileID, AttribName));
        int size = (int)GetAttribSize(FileID, AttribName);
        if (bit < 0 || bit > 31)
        {
            return 0;
        }
        uint value = (uint)option >> bit;
        if (size == 0)
        {
            return (int)(value & 1u);
        }
        if (size * 8 >= 32)
        {
            return (int)value;
        }
        return (int)(value & ((1u << size * 8) - 1u));
    }

    /// <summary>
    /// Writes attribute attrib of struct KNo into the hex record str, the counterpart of
    /// ReadBitsAsInt. A field of size bytes becomes value (little-endian) when set is true and
    /// loses the bits of value when it is false. A bit attribute (size 0) is set through
    /// SetBitValue or cleared; its bit index is that of subAttrib when one is given, else that
    /// of attrib. A record too short for the field is left as it is.
    /// </summary>
    internal static void ApplyBitField(ref string str, int value, string attrib, int KNo, string subAttrib, bool set)
    {
        int size = (int)GetAttribSize(KNo, attrib);
        int pos = GetAttribInt(KNo, attrib) * 2 + 1;
        int chars = size > 0 ? size * 2 : 2;
        if (pos < 1 || GetStringLength(str) < pos + chars - 1)
        {
            return;
        }
        string field;
        if (size > 0)
        {
            int current = 0;
            for (int i = Math.Min(size, 4) - 1; i >= 0; i--)
            {
                current = current << 8 | ReadHexByte(str, pos + i * 2);
            }
            int newValue = set ? value : current & ~value;
            field = "";
            for (int i = 0; i < size; i++)
            {
                field = field + ToPaddedHex(i < 4 ? newValue >> i * 8 & 0xFF : 0, 2);
            }
        }
        else
        {
            int bit = GetAttribBitIndex(KNo, string.IsNullOrEmpty(subAttrib) ? attrib : subAttrib);
            int bits = ReadHexByte(str, pos);
            bits = SetBitValue(bits, bit, set ? value : 0) & 0xFF;
            field = ToPaddedHex(bits, 2);
        }
        str = MidString(str, 1, pos - 1) + field + MidString(str, pos + chars, 1073741823);
    }


    /// <summary>
    /// Puts the key into the cache's key fields; the key strings are copied to unmanaged memory
    /// that ClearCacheKey frees. callerID (+1, never 0) is the hash signature.
    /// </summary>
    private static void SetCacheKey(DrvBaseLib.cCache* b, byte callerID, string strParam1, string strParam2, int iParam1, int iParam2, int iParam3)
    {
        b->Relation = (sbyte*)Marshal.StringToHGlobalAnsi(strParam1 ?? "");
        b->HostProjection = (sbyte*)Marshal.StringToHGlobalAnsi(strParam2 ?? "");
        b->len_Relation = (int)strlen(b->Relation);
        b->len_HostProjection = (int)strlen(b->HostProjection);
        b->Kod0 = iParam1;
        b->Kod2 = iParam2;
        b->IF_Excluded = iParam3;
        b->HashSignature = callerID + 1u;
    }

    private static void ClearCacheKey(DrvBaseLib.cCache* b)
    {
        Marshal.FreeHGlobal((IntPtr)b->Relation);
        Marshal.FreeHGlobal((IntPtr)b->HostProjection);
        b->Relation = null;
        b->HostProjection = null;
    }

    /// <summary>
    /// The ints kept behind the key bytes of an element: key1, key2, val1, val2.
    /// </summary>
    private static int* CacheElementInts(DrvBaseLib.tCacheElem* ce)
    {
        int keyLen = (int)strlen(ce->Relation);
        keyLen = keyLen + 1 + (int)strlen(ce->Relation + keyLen + 1) + 1;
        return (int*)(ce->Relation + keyLen);
    }

    /// <summary>
    /// Index of the element that holds the current key and key1/key2, 0 when none does.
    /// </summary>
    private static ushort FindCacheElement(DrvBaseLib.cCache* b, uint bucket, int key1, int key2)
    {
        ushort index = b->HashTable[bucket];
        while (index != 0)
        {
            DrvBaseLib.tCacheElem* ce = b->cacheMem + index;
            if (ce->Relation != null && IsCacheEntryMatch(b, ce))
            {
                int* ints = CacheElementInts(ce);
                if (ints[0] == key1 && ints[1] == key2)
                {
                    return index;
                }
            }
            index = ce->nextInHashTableElem;
        }
        return 0;
    }

    /// <summary>
    /// Looks up the two values stored for the key (caller, two strings, five ints; the 9-argument
    /// form passes key1 = key2 = 0). Only entries stored today count.
    /// </summary>
    internal static bool TryGetCacheEntry(DrvBaseLib.cCache* b, int* val1, int* val2, int key1, int key2, byte callerID, string strParam1, string strParam2, int iParam1, int iParam2, int iParam3)
    {
        if (b->HashTable == null || b->cacheMem == null)
        {
            return false;
        }
        SetCacheKey(b, callerID, strParam1, strParam2, iParam1, iParam2, iParam3);
        try
        {
            ushort index = FindCacheElement(b, ComputeCacheHash(b), key1, key2);
            if (index == 0)
            {
                return false;
            }
            int* ints = CacheElementInts(b->cacheMem + index);
            if (val1 != null)
            {
                *val1 = ints[2];
            }
            if (val2 != null)
            {
                *val2 = ints[3];
            }
            return true;
        }
        finally
        {
            ClearCacheKey(b);
        }
    }

    /// <summary>
    /// Stores two values under the key, valid for today. An existing entry is updated; otherwise
    /// the next slot in round-robin order is reused and put at the head of its bucket. The
    /// tables are allocated and reset on first use.
    /// </summary>
    internal static void SetCacheEntry(DrvBaseLib.cCache* b, int val1, int val2, int key1, int key2, byte callerID, string strParam1, string strParam2, int iParam1, int iParam2, int iParam3)
    {
        if (b->HashTable == null || b->cacheMem == null)
        {
            b->HashTable = (ushort*)Marshal.AllocHGlobal((32768 + 1) * sizeof(ushort));
            b->cacheMem = (DrvBaseLib.tCacheElem*)Marshal.AllocHGlobal((16384 + 1) * sizeof(DrvBaseLib.tCacheElem));
            ResetCache(b);
        }
        SetCacheKey(b, callerID, strParam1, strParam2, iParam1, iParam2, iParam3);
        try
        {
            uint bucket = ComputeCacheHash(b);
            ushort index = FindCacheElement(b, bucket, key1, key2);
            DrvBaseLib.tCacheElem* ce;
            if (index == 0)
            {
                index = AdvanceAndUnlinkCacheSlot(b);
                ce = b->cacheMem + index;
                if (ce->Relation != null)
                {
                    Marshal.FreeHGlobal((IntPtr)ce->Relation);
                }
                int keyBytes = b->len_Relation + 1 + b->len_HostProjection + 1;
                ce->Relation = (sbyte*)Marshal.AllocHGlobal(keyBytes + 4 * sizeof(int));
                memcpy(ce->Relation, b->Relation, (uint)(b->len_Relation + 1));
                memcpy(ce->Relation + b->len_Relation + 1, b->HostProjection, (uint)(b->len_HostProjection + 1));
                ce->HashSignature = b->HashSignature;
                ce->Kod0 = b->Kod0;
                ce->Kod2 = b->Kod2;
                ce->IF_Excluded = b->IF_Excluded;
                ushort head = b->HashTable[bucket];
                ce->prevInHashTableElem = 0;
                ce->nextInHashTableElem = head;
                ce->HashIndex = (ushort)bucket;
                if (head != 0)
                {
                    (b->cacheMem + head)->prevInHashTableElem = index;
                }
                b->HashTable[bucket] = index;
            }
            ce = b->cacheMem + index;
            ce->Valid = GetCurrentDate();
            int* ints = CacheElementInts(ce);
            ints[0] = key1;
            ints[1] = key2;
            ints[2] = val1;
            ints[3] = val2;
        }
        finally
        {
            ClearCacheKey(b);
        }
    }


    private static readonly uint[] sha256K =
    {
        0x428a2f98, 0x71374491, 0xb5c0fbcf, 0xe9b5dba5, 0x3956c25b, 0x59f111f1, 0x923f82a4, 0xab1c5ed5,
        0xd807aa98, 0x12835b01, 0x243185be, 0x550c7dc3, 0x72be5d74, 0x80deb1fe, 0x9bdc06a7, 0xc19bf174,
        0xe49b69c1, 0xefbe4786, 0x0fc19dc6, 0x240ca1cc, 0x2de92c6f, 0x4a7484aa, 0x5cb0a9dc, 0x76f988da,
        0x983e5152, 0xa831c66d, 0xb00327c8, 0xbf597fc7, 0xc6e00bf3, 0xd5a79147, 0x06ca6351, 0x14292967,
        0x27b70a85, 0x2e1b2138, 0x4d2c6dfc, 0x53380d13, 0x650a7354, 0x766a0abb, 0x81c2c92e, 0x92722c85,
        0xa2bfe8a1, 0xa81a664b, 0xc24b8b70, 0xc76c51a3, 0xd192e819, 0xd6990624, 0xf40e3585, 0x106aa070,
        0x19a4c116, 0x1e376c08, 0x2748774c, 0x34b0bcb5, 0x391c0cb3, 0x4ed8aa4a, 0x5b9cca4f, 0x682e6ff3,
        0x748f82ee, 0x78a5636f, 0x84c87814, 0x8cc70208, 0x90befffa, 0xa4506ceb, 0xbef9a3f7, 0xc67178f2,
    };

    private static uint RotateRight(uint x, int n)
    {
        return x >> n | x << 32 - n;
    }

    /// <summary>
    /// SHA-256 block function: the 64-byte block at buffer+37 (big-endian words) is mixed into
    /// the eight state words at buffer+0 (host order uints), then the fill count buffer[32] is
    /// set to 0 so sha_256_update can fill the next block.
    /// </summary>
    internal static void sha_compression(byte* buffer)
    {
        uint* w = stackalloc uint[64];
        byte* block = buffer + 37;
        for (int t = 0; t < 16; t++)
        {
            w[t] = (uint)block[t * 4] << 24 | (uint)block[t * 4 + 1] << 16 | (uint)block[t * 4 + 2] << 8 | block[t * 4 + 3];
        }
        for (int t = 16; t < 64; t++)
        {
            uint s0 = RotateRight(w[t - 15], 7) ^ RotateRight(w[t - 15], 18) ^ w[t - 15] >> 3;
            uint s1 = RotateRight(w[t - 2], 17) ^ RotateRight(w[t - 2], 19) ^ w[t - 2] >> 10;
            w[t] = w[t - 16] + s0 + w[t - 7] + s1;
        }
        uint* h = (uint*)buffer;
        uint a = h[0], b = h[1], c = h[2], d = h[3], e = h[4], f = h[5], g = h[6], hh = h[7];
        for (int t = 0; t < 64; t++)
        {
            uint t1 = hh + (RotateRight(e, 6) ^ RotateRight(e, 11) ^ RotateRight(e, 25)) + (e & f ^ ~e & g) + sha256K[t] + w[t];
            uint t2 = (RotateRight(a, 2) ^ RotateRight(a, 13) ^ RotateRight(a, 22)) + (a & b ^ a & c ^ b & c);
            hh = g;
            g = f;
            f = e;
            e = d + t1;
            d = c;
            c = b;
            b = a;
            a = t1 + t2;
        }
        h[0] += a;
        h[1] += b;
        h[2] += c;
        h[3] += d;
        h[4] += e;
        h[5] += f;
        h[6] += g;
        h[7] += hh;
        buffer[32] = 0;
    }
}
