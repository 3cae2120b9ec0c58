using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BraraTo.DeviceStack;
using DrvBaseLib;

internal unsafe partial class Module1
{
    /// <summary>
    /// The device database, opened as instance 0 from the folder of this assembly on the first
    /// lookup that finds no open database.
    /// </summary>
    internal const string DeviceDatabaseFile = "DeviceDatabase.db";

    private const int GatewayTimeout_ms = 5000;

    private static readonly Dictionary<int, IntPtr> databaseInstances = new Dictionary<int, IntPtr>();

    private delegate T RecordsetReader<T>(Recordset* R);

    /// <summary>
    /// State behind the Z of an UpdateGatewayDataBlock: its gateway, EA write buffer and list.
    /// </summary>
    private sealed class GatewayBlock
    {
        internal int GatewayPhi;
        internal cEA* EA;
        internal cSortedList* List;
        internal int DataSize;
    }

    private static readonly Dictionary<int, GatewayBlock> gatewayBlocks = new Dictionary<int, GatewayBlock>();
    private static int lastGatewayBlock;

    /// <summary>
    /// Opens the database at path as instance inst. isADS and isADSlocal chose the server of the
    /// former database engine; SQLite opens the file itself.
    /// </summary>
    internal static void OpenDatabaseFile(string path, bool isADS, bool isADSlocal, int inst)
    {
        SQLiteConnection connection = new SQLiteConnection("Data Source=" + path + ";FailIfMissing=True");
        connection.Open();
        IntPtr slot;
        if (databaseInstances.TryGetValue(inst, out slot))
        {
            GetConnection((ConnectionHandle*)slot).Dispose();
            SetConnection((ConnectionHandle*)slot, connection);
        }
        else
        {
            slot = Marshal.AllocHGlobal(sizeof(ConnectionHandle));
            AllocateConnectionHandle((ConnectionHandle*)slot, connection);
            databaseInstances[inst] = slot;
        }
        ReadDriverIniSettings(Path.GetDirectoryName(Path.GetFullPath(path)) + Path.DirectorySeparatorChar);
    }

    private static SQLiteConnection OpenDatabase(int inst)
    {
        if (!databaseInstances.ContainsKey(inst))
        {
            // CodeBase, not Location: a host that shadow-copies assemblies leaves the database behind.
            OpenDatabaseFile(Path.Combine(Path.GetDirectoryName(new Uri(typeof(Module1).Assembly.CodeBase).LocalPath), DeviceDatabaseFile), false, false, inst);
        }
        return GetConnection((ConnectionHandle*)databaseInstances[inst]);
    }

    /// <summary>
    /// Fills the recordset's "KlassX" table with the rows of sql on instance inst, args bound to
    /// @p0, @p1 and so on, and reads the first row with read.
    /// </summary>
    private static T ReadFirstRow<T>(string sql, int inst, RecordsetReader<T> read, params object[] args)
    {
        Recordset recordset = default(Recordset);
        Recordset* R = &recordset;
        AdapterHandle* adapter = (AdapterHandle*)((byte*)R + 4);
        SetRecordInstance(R, inst);
        AllocDataSetHandle((DataSetHandle*)R);
        AllocAdapterHandle(adapter);
        try
        {
            SQLiteCommand command = new SQLiteCommand(sql, OpenDatabase(inst));
            for (int i = 0; i < args.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, args[i]);
            }
            StoreAdapterInHandle(adapter, new SQLiteDataAdapter(command));
            StoreDataSetInHandle((DataSetHandle*)R, new DataSet());
            GetDataAdapter(adapter).Fill(GetDataSet(R), "KlassX");
            MoveFirst(R);
            return read(R);
        }
        finally
        {
            FreeAdapterHandle(adapter);
            FreeDataSetHandle((DataSetHandle*)R);
        }
    }

    /// <summary>
    /// The cell as text; "" for DBNull or past the last row, which every Get*Field reads as "use NZ".
    /// </summary>
    internal static string GetFieldText(Recordset* R, string name)
    {
        if (IsEndOfFile(R))
        {
            return "";
        }
        return Convert.ToString(GetDataSet(R).Tables["KlassX"].Rows[*RowIndexOf(R)][name], CultureInfo.InvariantCulture);
    }

    internal static string LookupDbString(string field, string table, string where, int inst, string NZ)
    {
        return ReadFirstRow("SELECT " + field + " FROM " + table + " WHERE " + where, inst, R => GetStringField(R, field, NZ));
    }

    internal static int LookupDbInt(string field, string table, string where, int inst, int NZ)
    {
        return ReadFirstRow("SELECT " + field + " FROM " + table + " WHERE " + where, inst, R => GetIntField(R, field, NZ));
    }

    internal static bool LookupDbBool(string field, string table, string where, int inst, bool NZ)
    {
        return ReadFirstRow("SELECT " + field + " FROM " + table + " WHERE " + where, inst, R => GetBoolField(R, field, NZ));
    }

    /// <summary>
    /// Byte position of an attribute of structure KNo, its fraction the bit; the name "" gives the
    /// whole record's size.
    /// </summary>
    internal static double GetAttribPosition(int KNo, string AttribName)
    {
        return ReadFirstRow("SELECT Position FROM com_Struct_Fields WHERE KNo=@p0 AND AttribName=@p1", 0, R => GetDoubleField(R, "Position", 0), KNo, AttribName);
    }

    internal static double GetAttribSize(int KNo, string AttribName)
    {
        return ReadFirstRow("SELECT Size FROM com_Struct_Fields WHERE KNo=@p0 AND AttribName=@p1", 0, R => GetIntField(R, "Size", 0), KNo, AttribName);
    }

    /// <summary>
    /// The value of the first "key=value" line for key in any section of the ini file, or NZ.
    /// </summary>
    internal static string ReadIniValue(string iniPath, string key, string NZ)
    {
        foreach (string line in File.ReadAllLines(iniPath))
        {
            int eq = line.IndexOf('=');
            if (eq > 0 && line.Substring(0, eq).Trim().Equals(key, StringComparison.OrdinalIgnoreCase))
            {
                return line.Substring(eq + 1).Trim();
            }
        }
        return NZ;
    }

    /// <summary>
    /// Header length of a list object of that type and version.
    /// </summary>
    internal static int GetListHeaderLength(int mnversion, string typeName, int inst)
    {
        return ReadFirstRow("SELECT HeaderLen FROM ListObjects WHERE Name=@p0 AND Version=@p1", inst, R => GetIntField(R, "HeaderLen", 0), typeName, mnversion);
    }

    internal static int CreateGatewayBlock(int gatewayPhi, string listName)
    {
        GatewayBlock block = new GatewayBlock();
        block.GatewayPhi = gatewayPhi;
        block.EA = (cEA*)AllocateZeroed(sizeof(cEA));
        block.List = (cSortedList*)AllocateZeroed(sizeof(cSortedList));
        InitEABuffer(block.EA);
        StoreStringInHandle(&block.List->ListObjTypeNamePub, listName);
        ReadFirstRow("SELECT ID, Version, DataSize FROM ListObjects WHERE Name=@p0", 0, R =>
        {
            block.List->ListObjectId = GetIntField(R, "ID", 0);
            block.List->mnversion = GetIntField(R, "Version", 0);
            return block.DataSize = GetIntField(R, "DataSize", 0);
        }, listName);
        lastGatewayBlock = lastGatewayBlock + 1;
        gatewayBlocks[lastGatewayBlock] = block;
        return lastGatewayBlock;
    }

    /// <summary>
    /// Releases the block state behind Z; -1 and any other Z without state are left alone.
    /// </summary>
    internal static void ReleaseGatewayBlock(int Z)
    {
        GatewayBlock block;
        if (!gatewayBlocks.TryGetValue(Z, out block))
        {
            return;
        }
        gatewayBlocks.Remove(Z);
        FreeHandle(&block.EA->eaData);
        FreeHandle(&block.List->ListObjTypeNamePub);
        Marshal.FreeHGlobal((IntPtr)block.EA);
        Marshal.FreeHGlobal((IntPtr)block.List);
    }

    internal static int GetListObjectId(int Z)
    {
        return gatewayBlocks[Z].List->ListObjectId;
    }

    internal static void DeactivateCredentialList(int Z)
    {
        GatewayBlock block = gatewayBlocks[Z];
        ClearSortedListTable(block.List, block.EA);
        CommitEAWrite(block.EA);
    }

    internal static void ActivateCredentialList(int Z, List<cSortedList_Allocation> allocation)
    {
        GatewayBlock block = gatewayBlocks[Z];
        WriteSortedListTable(block.List, block.EA, allocation);
        CommitEAWrite(block.EA);
    }

    /// <summary>
    /// Writes entry at the first place in the data area of the block's list that the given
    /// allocations leave free and that holds it, and returns that offset; -1 when none does.
    /// </summary>
    internal static int AddCredentialEntry(int Z, List<cSortedList_Allocation> allocation, string entry)
    {
        GatewayBlock block = gatewayBlocks[Z];
        int bytes = GetStringLength(entry) / 2;
        int offset = 0;
        foreach (cSortedList_Allocation a in allocation.Where(a => a.ListObjectId == block.List->ListObjectId).OrderBy(a => a.Offset))
        {
            if (a.Offset - offset >= bytes)
            {
                break;
            }
            offset = Math.Max(offset, a.Offset + a.Bytes);
        }
        if (offset + bytes > block.DataSize)
        {
            return -1;
        }
        int headerObjLen = GetListHeaderLength(block.List->mnversion, GetStringFromHandle(&block.List->ListObjTypeNamePub), 0);
        WriteEAMemory(block.EA, headerObjLen + GetFileAttributeSize(block.List->ListObjectId) + offset, entry);
        return offset;
    }

    /// <summary>
    /// Records a write of the hex data at adr as records of address (2 bytes), length (1 byte) and
    /// data, split by FitIntoSegment across '#'-separated packets.
    /// </summary>
    internal static void WriteEAMemory(cEA* EA, int adr, string data)
    {
        string frontSep = "";
        string backSep = "";
        int bytes = GetStringLength(data) / 2;
        while (bytes > 0)
        {
            int fit = FitIntoSegment(EA, 3, bytes, ref frontSep, ref backSep);
            AppendEAData(EA, frontSep);
            if (fit > 0)
            {
                int n = fit - 3;
                AppendEAData(EA, ToPaddedHex(adr, 4) + ToPaddedHex(n, 2) + MidString(data, 1, n * 2) + backSep);
                data = MidString(data, n * 2 + 1, 1073741823);
                adr = adr + n;
                bytes = bytes - n;
            }
        }
    }

    /// <summary>
    /// Puts update data, EA text as AccessingGatewayFailedException.PendingData carries it, into the
    /// block's buffer and closes its packet.
    /// </summary>
    internal static void LoadGatewayUpdateData(string updateData, int Z)
    {
        AppendEAData(gatewayBlocks[Z].EA, updateData);
        CloseEASegment(gatewayBlocks[Z].EA);
    }

    /// <summary>
    /// The data bytes the block holds for the gateway: two hex characters a byte, '#' not counted.
    /// </summary>
    internal static int GetGatewayDataByteCount(int Z)
    {
        return GetStringLength(GetEAData(gatewayBlocks[Z].EA).Replace("#", "")) / 2;
    }

    /// <summary>
    /// Whether the gateway's device class, as the host reports it, is marked in DeviceClasses.
    /// </summary>
    internal static bool HasGatewayEapSizeBug(int Z)
    {
        int deviceClass = GetMasterDeviceClass(null, gatewayBlocks[Z].GatewayPhi);
        return ReadFirstRow("SELECT eapSizeBug FROM DeviceClasses WHERE ID=@p0", 0, R => GetBoolField(R, "eapSizeBug", false), deviceClass);
    }

    /// <summary>
    /// Hands the pending EA data to the gateway of the block that owns b, one '#'-separated packet
    /// per host WriteRead, and reports the transfer to the host. What the gateway did not take stays
    /// pending and is thrown with AccessingGatewayFailedException.
    /// </summary>
    internal static void SendEADataToGateway(cEA* b, bool A_1, bool A_2, bool A_3, bool A_4, bool A_5, bool A_6)
    {
        SVDIObserver observer = default(SVDIObserver);
        foreach (GatewayBlock block in gatewayBlocks.Values)
        {
            if (block.EA == b)
            {
                observer.phi = block.GatewayPhi;
            }
        }
        string[] packets = GetEAData(b).Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
        int sent = 0;
        try
        {
            ObserverTransmitStarted(&observer, (uint)packets.Length);
            while (sent < packets.Length && CallbackRegistry.VNServerCallbacks.WriteRead(observer.phi, packets[sent], GatewayTimeout_ms) != null)
            {
                sent = sent + 1;
                ObserverTransmitProgressed(&observer, (uint)sent);
            }
        }
        catch (Exception)
        {
            // No host, or a host that failed: the packets from the current one on stay pending.
        }
        if (sent < packets.Length)
        {
            SetEAData(b, string.Join("#", packets, sent, packets.Length - sent));
            throw new AccessingGatewayFailedException(GetEAData(b));
        }
        // The write is done, so the airmode flush in ResetEABuffer does not send it again; ResetEABuffer clears the flag.
        b->fInWrDone = true;
        ResetEABuffer(b);
        OnTransmitDatablockSucceeded(&observer);
    }

    /// <summary>
    /// Device type 2: each payload byte as a 14-bit word of two 7-bit-plus-even-parity bytes
    /// (ComputeParityHigh, ComputeParityLow), which DecodeG1Value reads back.
    /// </summary>
    internal static string EncodeParityCredentialMessage(int format, string payload)
    {
        string message = "";
        for (int pos = 1; pos < GetStringLength(payload); pos += 2)
        {
            byte value = ReadHexByte(payload, pos);
            message = message + ToPaddedHex(ComputeParityHigh(value), 2) + ToPaddedHex(ComputeParityLow(value), 2);
        }
        return message;
    }

    /// <summary>
    /// Device type 3: the payload bytes and their XOR check byte, as AppendNullTerminator appends
    /// it and ComputeBlockChecksum computes it.
    /// </summary>
    internal static string EncodeChecksumCredentialMessage(int format, string payload)
    {
        byte[] bytes = new byte[GetStringLength(payload) / 2];
        fixed (byte* p = bytes)
        {
            ParseStringToBytes(payload, p, bytes.Length);
            return BytesToHexString(p, bytes.Length) + ToPaddedHex(XorChecksum(p, bytes.Length), 2);
        }
    }

    /// <summary>
    /// Sends the credential id and the entry that AddCredentialMessageStringToCredentialDataList
    /// stores (size, message id, message) to the gateway through the host's WriteRead.
    /// </summary>
    internal static void SendCredentialEntry(int credentialId, int messageId, string message, int gatewayPhi)
    {
        int size = TruncateToInt((float)(GetStringLength(message) / 2.0 / 30.0)) + 1;
        string frame = ToPaddedHex(credentialId, 4) + ToPaddedHex(size, 2) + ToPaddedHex(messageId, 2) + message;
        string reply = null;
        try
        {
            reply = CallbackRegistry.VNServerCallbacks.WriteRead(gatewayPhi, frame, GatewayTimeout_ms);
        }
        catch (Exception)
        {
            // No host, or a host that failed: handled as no reply.
        }
        if (reply == null)
        {
            throw new AccessingGatewayFailedException(frame);
        }
    }
}
