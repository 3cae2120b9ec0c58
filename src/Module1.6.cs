internal partial class Module1
{
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "pow", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, ExactSpelling = false, SetLastError=true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[System.Security.SuppressUnmanagedCodeSecurity]
    internal unsafe static extern double pow(double p0, double p1);

    /// <summary>
    /// Points the wrapper b at a window of HostBuf: stores HostBuf at +20, sets the data pointer at
    /// +4 and the lengths at +10 and +14, and returns b itself.
    /// </summary>
    internal unsafe static DrvBaseLib.b_ByteBlock* ckv(DrvBaseLib.cDataWrapper* b, DrvBaseLib.b_ByteBlock* HostBuf, ushort offset, ushort byteSpan)
{
    DrvBaseLib.b_ByteBlock* ckv = default(DrvBaseLib.b_ByteBlock*);
    DrvBaseLib.b_ByteBlock** hostField = (DrvBaseLib.b_ByteBlock**)((sbyte*)b + 20);
    *hostField = HostBuf;
    *(int*)((sbyte*)b + 4) = (int)GetReadPointer(*hostField);
    // An offset past the host length gives an empty window: bit 7 of the flag byte is set, the
    // length is zero and +4 is taken from cjo instead of the data start.
    if (offset > GetUsedLength(*hostField))
    {
        *(byte*)b = (byte)(*(byte*)b | 128);
        *(short*)((sbyte*)b + 10) = 0;
        *(int*)((sbyte*)b + 4) = (int)GetWriteAddress(*hostField);
        ckv = (DrvBaseLib.b_ByteBlock*)b;
        return ckv;
    }
    // A span that runs past the end is cut to what remains, so offset 10, span 20 on a 24-byte
    // host gives a span of 14.
    if (offset + byteSpan > GetUsedLength(*hostField))
    {
        byteSpan = (ushort)((uint)GetUsedLength(*hostField) - (uint)offset);
    }
    *(int*)((sbyte*)b + 4) = (int)GetReadPointer(*hostField) + offset;
    *(ushort*)((sbyte*)b + 10) = byteSpan;
    *(ushort*)((sbyte*)b + 14) = *(ushort*)((sbyte*)b + 10);
    ckv = (DrvBaseLib.b_ByteBlock*)b;
    return ckv;
}

    /// <summary>
    /// Releases a wrapper that ckv filled; one with no host pointer at +20 is left as it is.
    /// </summary>
    internal unsafe static void ckw(DrvBaseLib.cDataWrapper* b)
{
    if (*(int*)((sbyte*)b + 20) == 0) return;
    // The host buffer is handed to cjl only when ckv flagged the offset as out of range.
    if ((byte)(*(byte*)b >> 7 & 1) != 0)
    {
        SetOverflowFlag(*(DrvBaseLib.b_ByteBlock**)((sbyte*)b + 20));
    }
    ResetPositions((DrvBaseLib.b_ByteBlock*)b);
}

    internal unsafe static ushort cnt(DrvBaseLib.b_ByteBlock* b)
{
    ushort cnt = default(ushort);
    cnt = *(ushort*)((sbyte*)b + 16);
    return cnt;
}

    internal unsafe static uint cnv(svdidata.SIOfflineBlacklistItems* b)
{
    uint cnv = default(uint);
    cnv = (uint)(*(int*)((sbyte*)b + 4));
    return cnv;
}

    /// <summary>
    /// Returns the value that follows "token=" in the parameter text, or "" when the token is
    /// absent.
    /// </summary>
    internal unsafe static string cnw(ldbmisc.Block* Params, string token)
{
    int pos;
    string rawData = null;
    rawData = BlockToTrimmedString(Params);
    pos = rawData.IndexOf(token + "=");
    string cnw = default(string);
    if (pos < 0)
    {
        cnw = "";
        return cnw;
    }
    pos = pos + (token.Length + 1);
    // The search for the closing space starts one character after the value start, so the value
    // always keeps at least its first character; with no space the value runs to the end of the
    // text, and a token with nothing after its '=' gives "".
    int end = rawData.IndexOf(' ', System.Math.Min(pos + 1, rawData.Length));
    if (end < 0) end = rawData.Length;
    cnw = rawData.Substring(pos, end - pos);
    return cnw;
}

    /// <summary>
    /// The high byte of errorCode is the signed message code and the low byte the sub code; 0x0305
    /// looks up code 3 with sub code 5.
    /// </summary>
    internal static string cog(short errorCode)
{
    string msgErrStr = null;
    sbyte msgCode = 0;
    byte msgSubCode = 0;
    msgCode = (sbyte)(errorCode >> 8);
    msgSubCode = (byte)(errorCode & 0xff);
    msgErrStr = cgc("msgCodeName", "FSG_MsgCodes", "msgCode =" + msgCode, 0, "");
    // A sub code of zero adds no "__" suffix.
    if (msgSubCode != 0)
    {
        msgErrStr = msgErrStr + "__" + cgc("msgSubCodeName", "FSG_MsgSubCodes", "msgCodeID =" + msgCode + " AND ID=" + msgSubCode, 0, "");
    }
    return msgErrStr;
}

    /// <summary>
    /// Formats one log entry as one line with fixed columns; the layout offsets of the entry are
    /// read as raw 32-bit words.
    /// </summary>
    internal unsafe static string coh(t__FSG_logEntry* entry, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool longLine)
{
    string ResultStr = null;
    string RPC = null;
    string SRPC = null;
    string RTimer = null;
    string STimer = null;
    string locString = null;
    string itemString = null;
    string MsgName = null;
    string MsgSubName = null;
    sbyte* raw = (sbyte*)entry;
    uint TSec = (uint)(*(int*)raw);
    RPC = null;
    SRPC = null;
    MsgName = cgc("msgCodeName", "FSG_MsgCodes", "msgCode=" + *(sbyte*)(raw + 12), 0, "");
    MsgSubName = cgc("msgSubCodeName", "FSG_MsgSubCodes", "ID=" + *(byte*)(raw + 13) + "  AND  msgCodeID=" + *(sbyte*)(raw + 12), 0, "");
    // Values up to 0xFFFF go through cdk, larger ones through cds with 8 digits.
    if ((uint)(*(int*)(raw + 16)) <= 0xffffu)
    {
        RPC = ToDecimalText((uint)(*(int*)(raw + 16)));
    }
    else
    {
        RPC = ToHexString(*(int*)(raw + 16), 8);
    }
    if ((uint)(*(int*)(raw + 20)) <= 0xffffu)
    {
        SRPC = ToDecimalText((uint)(*(int*)(raw + 20)));
    }
    else
    {
        SRPC = ToHexString(*(int*)(raw + 20), 8);
    }
    RTimer = ToHexString(*(int*)(raw + 24), 8);
    STimer = ToHexString(*(int*)(raw + 28), 8);
    locString = cca(*(u__location*)(raw + 4), 31);
    itemString = cca(*(u__location*)(raw + 8), 40);
    // When the top byte of the location word is 0xFC, the item field is printed as "i_" plus its 4
    // raw bytes instead of as a location.
    if ((*(int*)(raw + 4) & -16777216) == -67108864)
    {
        itemString = "i_" + DecompressString((void*)(raw + 8), 4) + "_";
    }
    ResultStr = null;
    // Each column is appended relative to the current line length, so the columns must be built in
    // this order.
    ResultStr = FormatAXTime(TSec, default(t_AX_time));
    ResultStr = ResultStr + TabLeft(ResultStr.Length, MsgName, 20) + " (" + MsgSubName + ")";
    ResultStr = ResultStr + TabLeft(ResultStr.Length, locString, 56);
    ResultStr = ResultStr + TabLeft(ResultStr.Length, itemString, 103);
    ResultStr = ResultStr + TabRight(ResultStr.Length, RPC, 152);
    ResultStr = ResultStr + TabRight(ResultStr.Length, SRPC, 162);
    ResultStr = ResultStr + TabRight(ResultStr.Length, RTimer, 172);
    ResultStr = ResultStr + TabRight(ResultStr.Length, STimer, 182);

    string coh = ResultStr + " \r\n";
    return coh;
}

    internal static string cok(long value, double factor, int decimalPlace)
{
    string cok = default(string);
    var calc = factor * value;
    double test = calc;
        cok = test.ToString("N" + decimalPlace);
    return cok;
}

    internal static string col(long value, double factor, int decimalPlace)
{
    string col = default(string);
    var calc = factor * value;
    double test = calc;
        // German grouping uses '.' as the thousands separator, which is removed, so 1234.5 with
        // one decimal becomes "1234,5".
        col = test.ToString("N" + decimalPlace, System.Globalization.CultureInfo.CreateSpecificCulture("de-DE")).Replace(".", "");
    return col;
}

    /// <summary>
    /// Prints P1 as a whole percent of P2 with the raw pair, so 1 of 3 gives "33 %  [1/3]"; a zero
    /// P2 prints "DIV 0" instead of dividing.
    /// </summary>
    internal static string com(int baseStrLen, long P1, long P2)
{
    string com = default(string);
    if (P2 == 0)
    {
        com = TabRight(baseStrLen, " ", 36) + "    DIV 0";
        return com;
    }
    var calc = 100d * P1 / P2;
    double test = calc;
    com = TabRight(baseStrLen, test.ToString("N0"), 36) + " %  [" + P1 + "/" + P2 + "]";
    return com;
}

    internal static string con(int baseStrLen, double P1, double P2, int decimals, string unit)
{
    string con = default(string);
    var calc = P2;
    double test = calc;
    var calc1 = P1;
    double test1 = calc1;
        con = TabRight(baseStrLen, test1.ToString("N" + decimals), 36) + " " + unit + "  (" + test.ToString("N0") + ") " + unit;
    return con;
}

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool coo(DrvBaseLib.b_ByteBlock* BB, ushort gaugeID)
{
    bool coo = default(bool);
    char idLen = default(char);
    ushort id = 0; 
    SetWriteOffset(BB, 0);

    while (GetUnreadCount(BB) != 0)
    {
        id = ckh(BB);
        if (id == gaugeID)
        {
            coo = true;return coo;
        }
        idLen = (char)ckh(BB);
        MoveCursor(BB, (byte)idLen);
    }

    coo = false;
    return coo;
}

    /// <summary>
    /// Builds one trace line; the timer column shows only gaps above 100 since the last shown
    /// timestamp in agf.
    /// </summary>
    internal static string cou(double RTime, int timestamp, string type, string location, string param8, string param16, string RPCSizes)
{
    string cou = null;
    string DTstr = null;
    int diff;
    string tmr = " ";
    cou = null;
    DTstr = null;
    System.DateTime time = System.DateTime.FromOADate(RTime);
    DTstr = time.ToLongTimeString();
    if (timestamp > 0)
    {
        DTstr = DTstr + TabRight(DTstr.Length, FormatThousands(timestamp % 1000), 13);
        // A timestamp lower than agf is taken as a restart and measured from zero.
        if (timestamp < agf)
        {
            agf = 0;
        }

        diff = timestamp - agf;

        if (diff > 100)
        {
            tmr = ToDecimalText((uint)diff);
            agf = timestamp;
        }
    }
    cou = cou + TabRight(0, DTstr, 13);
    cou = cou + TabRight(cou.Length, tmr, 20);
    cou = cou + TabLeft(cou.Length, location, 23);
    cou = cou + TabLeft(cou.Length, type, 53);
    cou = cou + TabLeft(cou.Length, param8, 68);
    cou = cou + TabRight(cou.Length, param16, 97);
    cou = cou + TabLeft(cou.Length, RPCSizes, 100);
    cou = cou + " \r\n";
    return cou;
}

    internal static string cow(string dataStr)
{
    string cow = null;
    int i = 0;
    cow = null;

    // The string is walked from index 1 in steps of 32, each step printed as two groups of 16
    // behind an indented marker.
    for (i = 1; i < dataStr.Length; i += 32)
    {
        cow = cow + "                               >>  ";
        cow = cow + MidString(dataStr, i, 16);
        cow = cow + " ";
        cow = cow + MidString(dataStr, i + 16, 16);
    }

    cow = cow + " \r\n";
    return cow;
}

    internal static uint cpj(uint limit, uint value)
{
    uint cpj = 0;
    if (value > limit)
    {
        cpj = limit;
        return cpj;
    }
    cpj = value;
    return cpj;
}

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool cpl(short errorCode, ldbmisc.Block* errMsg)
{
    string errNum = null;
    errNum = cog(errorCode);
    ResizeBlock(errMsg, errNum.Length);
    CopyStringToBuffer(errNum,GetBlockData(errMsg), errNum.Length);
    bool cpl = true;
    return cpl;
}

    /// <summary>
    /// Reverses the byte order of a hex string, so "A1B2C3" becomes "C3B2A1"; an odd trailing
    /// character is dropped.
    /// </summary>
    internal static string cpr(string hexStr)
{
    int i = 0;
    string cpr = null;
    cpr = "";
    int len = 0;
    len = hexStr.Length;

    for (i = 0; i < len / 2; i += 1)
    {
        cpr = cpr + hexStr.Substring(len - i * 2 - 2, 2);
    }

    return cpr;
}

    /// <summary>
    /// Decodes a reset-cause byte into names for bits 0 to 4; bits 5 to 7 are shown as "free=" with
    /// their value, so 0x09 becomes "0x09:Hardfault, SoftReset".
    /// </summary>
    internal static string cps(string hexByte, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool invalid)
{
    string strVal = null;
    int iVal;
    string csp = null;
    if (invalid)
    {
        csp = "";
        return csp;
    }

    strVal = "0x" + hexByte;
    iVal = ParseInteger(strVal);
    if (iVal == 0)
    {
        csp = "0x00";
        return csp;
    }
    strVal = strVal + ":";
    if ((iVal & 1) != 0)
        strVal = strVal + "Hardfault, ";
    if ((iVal & 2) != 0)
        strVal = strVal + "WDT, ";
    if ((iVal & 4) != 0)
        strVal = strVal + "MWU, ";
    if ((iVal & 8) != 0)
        strVal = strVal + "SoftReset, ";
    if ((iVal & 16) != 0)
        strVal = strVal + "BLE_error, ";
    if ((iVal & 224) != 0)
        strVal = strVal + "free=" + (iVal >> 5) + ", ";

    // Removes the last ", " left by the flag list.
    csp = strVal.TrimEnd(new char[] {' '}).TrimEnd(new char[] {','});
    return csp;
}

    internal static string cpt(string hexValue, string formatStr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool invalid)
{
    string cpt = default(string);
    int cdti;
    if (invalid)
    {
        cpt = "";
        return cpt;
    }

    // The hex value is reversed to big-endian before conversion to a time.
    cdti = ParseInteger("0x" + cpr(hexValue));
        cpt = AXTimeToDateTime((uint)cdti, default(t_AX_time)).ToString(formatStr);
    return cpt;
}

    /// <summary>
    /// Prints one field from four 128-character slots of hexStr, starting at slot hfi modulo 4, so
    /// hfi 2 reads slots 2, 3, 0 and 1; pos is advanced by the field width.
    /// </summary>
    internal unsafe static string cpu(string name, int colum, string hexStr, int* pos, int len, uint* invalidMask, int hfi)
{
    string cpu = null;
    string valid = null;
    string recent = null;
    string previous = null;
    string bevorePrevious = null;
    valid = "0x" + cpr(hexStr.Substring(((int*)pos)[0] + hfi % 4 * 128, len * 2));
    recent = "0x" + cpr(hexStr.Substring(((int*)pos)[0] + (hfi + 1) % 4 * 128, len * 2));
    previous = "0x" + cpr(hexStr.Substring(((int*)pos)[0] + (hfi + 2) % 4 * 128, len * 2));
    bevorePrevious = "0x" + cpr(hexStr.Substring(((int*)pos)[0] + (hfi + 3) % 4 * 128, len * 2));
    if ((invalidMask[0] & 1) != 0)
    {
        valid = "";
    }
    if ((invalidMask[0] & 2) != 0)
    {
        recent = "";
    }
    if ((invalidMask[0] & 4) != 0)
    {
        previous = "";
    }
    if ((invalidMask[0] & 8) != 0)
    {
        bevorePrevious = "";
    }
    cpu = name.PadRight(colum) + " =" + " " + valid.PadRight(16) + " " + recent.PadRight(16) + " " + previous.PadRight(16) + " " + bevorePrevious.PadRight(16) + " \r\n";
    ((int*)pos)[0] = ((int*)pos)[0] + len * 2;
    // The "valid" row marks each slot whose marker is not 0xDEADBEAF, and the rows read after it
    // are then blanked for those slots.
    if (name == "valid")
    {
        if (valid != "0xDEADBEAF")
            invalidMask[0] = invalidMask[0] | 1u;
        if (recent != "0xDEADBEAF")
            invalidMask[0] = invalidMask[0] | 2u;
        if (previous != "0xDEADBEAF")
            invalidMask[0] = invalidMask[0] | 4u;
        if (bevorePrevious != "0xDEADBEAF")
            invalidMask[0] = invalidMask[0] | 8u;
    }
    return cpu;
}

    /// <summary>
    /// Keeps only the leading run of hex digits after removing NULs, line breaks and spaces, and
    /// cuts it to an even length, so "1A2BZ9" gives "1A2B".
    /// </summary>
    internal static string cpw(string text)
{
    int test = 0;
    text = text.Replace("\0", "");
    text = text.Replace("\r", "").Replace("\n", "").Replace(" ", "");
    test = 0;

    while (test < text.Length)
    {
        if ((text[test] < '0' || text[test] > '9') && (text[test] < 'A' || text[test] > 'F') && (text[test] < 'a' || text[test] > 'f'))
        {
            text = text.Substring(0, test);
            break;
        }
        test = test + 1;
    }

    if ((text.Length & 1) == 1)
    {
        text = text.Substring(0, text.Length - 1);
    }

    return text;
}

    internal static string cpy(int FWVer)
{
    string x = default(string);
    int p = default(int);
    string cpy = default(string);
    if ((FWVer / 0x1000000 & 0xff) == 0)
    {
        x = "";
    }
    else
    {
        x = "." + (FWVer / 0x1000000 & 0xff);
    }

    p = FWVer & 0xff;
    cpy = p.ToString("00").Insert(1, ".") + "." + (FWVer / 0x100 / 0x100 & 0xff) + "." + (FWVer / 0x100 & 0xff) + x;
    return cpy;
}

    internal static string cpz(ushort FWVer)
{
    string cpz = default(string);
    cpz = (FWVer >> 8) + "." + (byte)FWVer;
    return cpz;
}

    internal unsafe static string cpz(ushort* FWVer, byte count)
{
    byte i = 0;
    string cpz = null;
    cpz = null;

    for (i = 0; i < (byte)count; i += 1)
    {
        cpz = cpz + (((ushort*)FWVer)[i] >> 8) + "." + (byte)((ushort*)FWVer)[i] + "  ";
    }

    return cpz;
}

    internal unsafe static string cqa(byte* arr, byte count)
{
    byte i = 0;
    string cqa = null;
    cqa = null;

    for (i = 0; i < (byte)count; i += 1)
    {
        cqa = cqa + arr[i].ToString() + "  ";
    }

    return cqa;
}

    internal unsafe static string cqb(ushort* arr, byte count)
{
    byte i = 0;
    string cqb = null;
    cqb = null;

    for (i = 0; i < (byte)count; i += 1)
    {
        cqb = cqb + (((ushort*)arr)[i]).ToString() + "  ";
    }

    return cqb;
}

    internal unsafe static string cqc(uint* arr, byte count)
{
    byte i = 0;
    string cqc = default(string);
    cqc = null;

    for (i = 0; i < (byte)count; i += 1)
    {
        var tmp = ((uint*)arr)[i];
        cqc = cqc + "0x" + tmp.ToString("x") + "  ";
    }

    return cqc;
}

    /// <summary>
    /// Splits a decimal version such as 1234 into "1.23.4".
    /// </summary>
    internal static string cqd(ushort version)
{
    string cqd = default(string);
    int major = default(int);
    int medium = default(int);
    int minor = default(int);
    major = (int)(version / 1000);
    medium = (int)(version / 10 % 100);
    minor = (int)(version % 10);
    cqd = major + "." + medium.ToString().PadLeft(2, '0') + "." + minor;
    return cqd;
}

    /// <summary>
    /// Starts from 1 and 2 and steps through sums of the two previous values, giving 1, 2, 3, 5, 8
    /// for inputs 0 to 4.
    /// </summary>
    internal static int cqj(byte value)
{
    byte num = 0;
    int cqj = default(int);
    int tMP1 = default(int);
    int tMP0 = default(int);
    int tMP2 = default(int);

    if (value < 1)
    {
        cqj = 1;
        return cqj;
    }

    tMP1 = 1;
    tMP0 = 2;
    tMP2 = 2;

    for (num = 0; num < value; num = (byte)(num + 1))
    {
        tMP2 = tMP1 + tMP0;
        tMP1 = tMP0;
        tMP0 = tMP2;
    }

    cqj = tMP1;
    return cqj;
}

    /// <summary>
    /// Expands a one-byte code into a range that grows by powers of two per band; 30 gives 40, 254
    /// gives 2000000 and 255 gives 5000000.
    /// </summary>
    internal static int cqk(byte value)
{
    int cqk = default(int);
    if (value <= 20)
    {
        cqk = value;
        return cqk;
    }

    if (value <= 35)
    {
        cqk = value - 10 << 1;
        return cqk;
    }

    if (value <= 48)
    {
        cqk = value - 23 << 2;
        return cqk;
    }

    if (value <= 61)
    {
        cqk = value - 36 << 3;
        return cqk;
    }

    if (value <= 80)
    {
        cqk = value - 49 << 4;
        return cqk;
    }

    if (value <= 97)
    {
        cqk = value - 65 << 5;
        return cqk;
    }

    if (value <= 112)
    {
        cqk = value - 81 << 6;
        return cqk;
    }

    if (value <= 136)
    {
        cqk = value - 97 << 7;
        return cqk;
    }

    if (value <= 156)
    {
        cqk = value - 117 << 8;
        return cqk;
    }

    if (value <= 166)
    {
        cqk = value - 147 << 10;
        return cqk;
    }

    if (value <= 181)
    {
        cqk = value - 157 << 0xB;
        return cqk;
    }

    if (value <= 193)
    {
        cqk = value - 169 << 0xC;
        return cqk;
    }

    if (value <= 205)
    {
        cqk = value - 181 << 0xD;
        return cqk;
    }

    if (value <= 223)
    {
        cqk = value - 193 << 0xE;
        return cqk;
    }

    if (value <= 238)
    {
        cqk = value - 208 << 0xF;
        return cqk;
    }

    if (value <= 253)
    {
        cqk = value - 223 << 16;
        return cqk;
    }

    if (value == 254)
    {
        cqk = 2000000;
        return cqk;
    }

    cqk = 5000000;
    return cqk;
}

    /// <summary>
    /// Week number where week 1 is the one holding the year's first Thursday; week 0 takes the last
    /// week of the year before, and a week 53 that falls in week 1 of the next year becomes 1.
    /// </summary>
    internal static int cql(System.DateTime time)
{
    int result = default(int);
    var s1 = new System.DateTime(time.Year, 1, 1);
    var s2 = s1;
    result = (time.DayOfYear + (int)s2.DayOfWeek - 1) / 7;
    if ((int)s2.DayOfWeek <= 4)
        result = result + 1;
    if (result == 53 && cql(time.AddDays(14.0)) == 3)
        result = 1;
    else if (result == 0)
    {
        var oneWeek = default(System.TimeSpan);
        oneWeek = new System.TimeSpan(7, 0, 0, 0);
        result = cql(time.Subtract(oneWeek)) + 1;
    }

    return result;
}

    internal static float powf(float _X, float _Y)
{
    float powf = (float)pow(_X, _Y);
    return powf;
}

    internal static float pow(float _Xx, int _Yx)
{
    float pow = default(float);
    // A square is computed directly; other exponents go through the C runtime pow.
    if (_Yx == 2)
    {
        pow = (float)((double)_Xx * _Xx);
    }
    else
    {
        pow = powf(_Xx, _Yx);
    }

    return pow;
}

    internal unsafe static void cqn(std._Iterator_base0* b, void* A_0)
{
}

    internal unsafe static svdidata.SAccessItem* cqo(svdidata.SAccessItems* b)
{
    svdidata.SAccessItem* cqo = default(svdidata.SAccessItem*);
    cqo = *(svdidata.SAccessItem**)((sbyte*)b + 12);
    return cqo;
}

    internal unsafe static uint cqp(svdidata.SAccessItems* b)
{
    uint cqp = default(uint);
    cqp = (uint)(*(int*)((sbyte*)b + 4));
    return cqp;
}

    /// <summary>
    /// Fills the lock info from named fields of the raw read; bit 31 of PHI sets the flag at +48
    /// and is stripped from the stored value.
    /// </summary>
    internal unsafe static void cqv(string rawData, svdidata.SReadPublicLockG2Info* info)
{
    t__BL_RD_PUBLIC_0_AX__state* state;
    uint test = default(uint);

    string HexTime = null;

    test = (uint)ReadBitsAsInt(rawData, "PHI", -27);
    if ((test & 0x80000000) != 0) ((sbyte*)info + 48)[0] = 1;
    ((uint*)info)[1] = test & 0x7fFFffFF;

    int l_devClass = ReadBitsAsInt(rawData, "device_class", -27);

    ((ushort*)info)[0] = dad(l_devClass);
    ((sbyte*)info + 3)[0] = (sbyte)ReadBitsAsInt(rawData, "FW_version", -27);
    ((int*)info)[3] = ((ushort)ReadBitsAsInt(rawData, "prog_counter", -27));
    ((sbyte*)info + 16)[0] = (sbyte)ReadBitsAsInt(rawData, "sequence_no", -27);
    ((sbyte*)info + 17)[0] = (sbyte)(ReadBitsAsInt(rawData, "EE_size_and_minutes", -27) & 0xf);
    // The time is built from one hex digit of EE_size_and_minutes plus six digits of time_15min.
    HexTime = MidString(rawData, GetAttribInt(-27, "EE_size_and_minutes") * 2 + 1, 1) + MidString(rawData, GetAttribInt(-27, "time_15min") * 2 + 1, 6);
    ((double*)info)[3] = ParseQuarterTime((string)(HexTime)).ToOADate();
    ((short*)info)[16] = (short)ReadBitsAsInt(rawData, "FW_version_internal", -27);
    ((short*)info)[17] = 0;
    ((short*)info)[18] = (short)ReadBitsAsInt(rawData, "S_ID", -27);
    ((short*)info)[19] = (short)ReadBitsAsInt(rawData, "LT_ID", -27);
    ((short*)info)[20] = (short)ReadBitsAsInt(rawData, "VariantID", -27);
    ((sbyte*)info + 42)[0] = (sbyte)ReadBitsAsInt(rawData, "Lock_LAuthErr_TRA_PwdLayers", -27);
    ((short*)info)[23] = (short)ReadBitsAsInt(rawData, "Configuration", -27);
    ((short*)info)[22] = (short)ReadBitsAsInt(rawData, "state", -27);

    int processingState = 0;
    ((short*)info)[17] = (short)ReadBitsAsInt(rawData, "progState", -153);

    state = (t__BL_RD_PUBLIC_0_AX__state*)((sbyte*)info + 44);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFFE | (ushort)(byte)(((ushort*)state)[0] >> 3 & 1));
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFF7 | ((ushort)(byte)(((ushort*)state)[0] >> 1 & 1) & 1) * 8U);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFFD | ((ushort)(byte)(((ushort*)state)[0] >> 4 & 1) & 1) * 2U);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFFB | ((ushort)(byte)(((ushort*)state)[0] >> 5 & 1) & 1) * 4U);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFBF | ((ushort)(byte)(((ushort*)state)[0] >> 6 & 1) & 1) * 64U);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFDF | ((ushort)(byte)(((ushort*)state)[0] & 1) & 1) * 32U);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFEF | ((ushort)(byte)(((ushort*)state)[0] >> 2 & 1) & 1) * 16U);
    byte localKeyErr = (byte)(cij((int)((ushort*)info)[22], processingState, 0, "localKeyError") ? 1 : 0);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xEFFF | (localKeyErr & 1U) * 0x1000U);

    string bitString = null;
    bitString = ReadBitsAsString(rawData, "state", -27);
    // Skips the first two characters of the state text before the named bits are decoded.
    bitString = MidString(bitString, 3, 1073741823);

    byte dsecured = (byte)(cij(bitString, "door_secured", -53) ? 1 : 0);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFDFF | (dsecured & 1U) * 512U);

    byte dopened = (byte)(cij(bitString, "door_open", -53) ? 1 : 0);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFEFF | (dopened & 1U) * 256U);

    byte hwError = (byte)(cij(bitString, "hw_error", -53) ? 1 : 0);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xF7FF | (hwError & 1U) * 2048U);

    byte manipu = (byte)(cij(bitString, "manipulation", -53) ? 1 : 0);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFBFF | (manipu & 1U) * 1024U);

    ((sbyte*)info + 49)[0] = 0;
}

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool crn(string[] BufList, int pos, int maxPos, int lastTime, int deviceClass, int maxTimespan)
{
    int tWait;

    // Wait time is the byte at characters 5 and 6 with bit 7 removed; only it is checked against
    // maxTimespan.
    tWait = ParseInteger("0x" + MidString(BufList[pos], 5, 2));
    if (tWait >= 128)
        tWait = tWait - 128;

    bool crn;
    if (tWait <= maxTimespan)
        crn = true;
    else
        crn = false;
    return crn;
}

    /// <summary>
    /// Packs the bool bits from offsetBits onward into bytes, lowest bit first, and marks each byte
    /// that differs from oldL; the range reaches 9 bits past the count, so both arrays need that
    /// many entries.
    /// </summary>
    internal unsafe static void crr(bool* oldL, bool* newL, int* newM, bool* diff_in_Byte, int bits, int offsetBits)
{
    int i = 0;
    int i2 = 0;
    int x = 0;
    int pSum = 0;
    bool modField = false;
    pSum = 0;
    x = 0;
    i2 = 0;

    for (i = offsetBits; i <= offsetBits + bits + 8; i++)
    {
        if (*((byte*)newL + i) != 0)
        {
            pSum = pSum + (int)pow(2f, x);
        }
        if (*((byte*)oldL + i) != *((byte*)newL + i))
        {
            modField = true;
        }
        x = x + 1;
        if (x == 8)
        {
            ((int*)newM)[i2] = pSum;
            if (modField)
            {
                *((byte*)diff_in_Byte + i2) = 1;
            }
            modField = false;
            i2 = i2 + 1;
            x = 0;
            pSum = 0;
        }
    }

    ((int*)newM)[i2] = pSum;
    if (modField)
    {
        *((byte*)diff_in_Byte + i2) = 1;
    }
}

    internal unsafe static svdidata.SProfileObserverInfo* crv(svdidata.SProfileObserverInfo* b)
{
    svdidata.SProfileObserverInfo* crv = default(svdidata.SProfileObserverInfo*);
    ResetBlock((ldbmisc.Block*)((sbyte*)b + 4));
    crv = b;
    return crv;
}

    internal unsafe static void crw(svdidata.SProfileObserverInfo* b)
{
    FreeBlock((ldbmisc.Block*)((sbyte*)b + 4));
}

    /// <summary>
    /// Compares bits and calls crx once per 256-bit block that changed, using the block index from
    /// baseAddr; the last bit always closes a block.
    /// </summary>
    internal unsafe static void cry(bool* oldP, bool* newP, int baseAddr, int offsetBits, int count, int Z)
{
    int i = 0;
    bool diff = false;
    diff = false;

    for (i = 0; i < count; i++)
    {
        if (*((byte*)oldP + (i + offsetBits)) != *((byte*)newP + (i + offsetBits)))
        {
            diff = true;
        }
        if ((i + baseAddr * 8) % 256 == 255 || i == count - 1)
        {
            int idx = (i / 8 + baseAddr) / 32;
            if (diff) { crx((ushort)idx, Z); }
            diff = false;
        }
    }
}

    /// <summary>
    /// Elements in this container are 13 bytes wide, so counts and positions divide and multiply by
    /// 13.
    /// </summary>
    internal unsafe static DrvBaseLib.tExceptionList* csl(std.hm* b, uint _Pos)
{
    DrvBaseLib.tExceptionList* csl = default(DrvBaseLib.tExceptionList*);
    csl = (DrvBaseLib.tExceptionList*)((sbyte*)*GetExceptionFirst((std.hp*)b) + (int)(_Pos * 13U));
    return csl;
}

    internal unsafe static uint csm(std.hm* b)
{
    uint csm = default(uint);
    csm = (uint)(((sbyte*)*cti((std.hp*)b) - (sbyte*)*GetExceptionFirstConst((std.hp*)b)) / 13);
    return csm;
}

    internal unsafe static uint csn(std.hm* b)
{
    uint csn = default(uint);
    csn = (uint)(((sbyte*)*GetExceptionLastConst((std.hp*)b) - (sbyte*)*GetExceptionFirstConst((std.hp*)b)) / 13);
    return csn;
}

    internal unsafe static std.hn* cso(std.hm* b, std.hn* c)
{
    cth(c, *GetExceptionFirst((std.hp*)b), (std._Container_base0*)ExceptionDataAddress(GetExceptionData((std.hp*)b)));
    std.hn* cso = default(std.hn*);
    cso = c;
    return cso;
}

    internal unsafe static void csq(std.hm* b, DrvBaseLib.tExceptionList* _Val)
{
    csr(b, _Val);
}

    /// <summary>
    /// Appends directly when ctq allows it, otherwise goes through cuy at the end position.
    /// </summary>
    internal unsafe static void csr(std.hm* b, DrvBaseLib.tExceptionList* c)
{
    if (HasUnusedExceptionCapacity(b))
    {
        css(b, ExceptionAddress(c));
    }
    else 
    {
        cuy(b, *GetExceptionLast((std.hp*)b), ExceptionAddress(c));
    }
}

    /// <summary>
    /// Constructs the element at the end, then advances the end pointer by one 13-byte element.
    /// </summary>
    internal unsafe static void css(std.hm* b, DrvBaseLib.tExceptionList* c)
{
    cux(GetExceptionAllocator((std.hp*)b), UnfancyException(*GetExceptionLast((std.hp*)b)), ExceptionAddress(c));
    OrphanExceptionRange(b, *GetExceptionLast((std.hp*)b), *GetExceptionLast((std.hp*)b));
    DrvBaseLib.tExceptionList** last = GetExceptionLast((std.hp*)b);
    *last = (DrvBaseLib.tExceptionList*)((sbyte*)*last + 13);
}

    internal unsafe static void cst(std.hm* b)
{
    TidyExceptionVector(b);
}

    internal unsafe static std.hm* csu(std.hm* b)
{
    InitExceptionVectorAlloc((std.hp*)b);
    std.hm* csu = default(std.hm*);
    csu = b;
    return csu;
}

    /// <summary>
    /// Elements in this container are 24 bytes wide.
    /// </summary>
    internal unsafe static DrvBaseLib.tDaySchedules* csw(std.hl* b, uint _Pos)
{
    DrvBaseLib.tDaySchedules* csw = default(DrvBaseLib.tDaySchedules*);
    csw = (DrvBaseLib.tDaySchedules*)((sbyte*)*GetDayScheduleFirst((std.hs*)b) + (int)(_Pos * 24U));
    return csw;
}

    internal unsafe static uint csx(std.hl* b)
{
    uint csx = default(uint);
    csx = (uint)(((sbyte*)*GetDayScheduleEndConst((std.hs*)b) - (sbyte*)*GetDayScheduleFirstConst((std.hs*)b)) / 24);
    return csx;
}

    internal unsafe static uint csy(std.hl* b)
{
    uint csy = default(uint);
    csy = (uint)(((sbyte*)*GetDayScheduleLastConst((std.hs*)b) - (sbyte*)*GetDayScheduleFirstConst((std.hs*)b)) / 24);
    return csy;
}

    internal unsafe static std.ho* csz(std.hl* b, std.ho* c)
{
    InitDayScheduleIterator(c, *GetDayScheduleFirst((std.hs*)b), (std._Container_base0*)DayScheduleDataAddress(GetDayScheduleData((std.hs*)b)));
    std.ho* csz = default(std.ho*);
    csz = c;
    return csz;
}

    internal unsafe static void ctb(std.hl* b, DrvBaseLib.tDaySchedules* _Val)
{
    ctc(b, _Val);
}

    internal unsafe static void ctc(std.hl* b, DrvBaseLib.tDaySchedules* c)
{
    if (HasUnusedDayScheduleCapacity(b))
    {
        ctd(b, DayScheduleAddress(c));
    }
    else 
    {
        cvf(b, *GetDayScheduleLast((std.hs*)b), DayScheduleAddress(c));
    }
}

    /// <summary>
    /// Constructs the element at the end, then advances the end pointer by one 24-byte element.
    /// </summary>
    internal unsafe static void ctd(std.hl* b, DrvBaseLib.tDaySchedules* c)
{
    cve(GetDayScheduleAllocator((std.hs*)b), UnfancyDaySchedule(*GetDayScheduleLast((std.hs*)b)), DayScheduleAddress(c));
    OrphanDayScheduleRange(b, *GetDayScheduleLast((std.hs*)b), *GetDayScheduleLast((std.hs*)b));
    DrvBaseLib.tDaySchedules** last = GetDayScheduleLast((std.hs*)b);
    *last = (DrvBaseLib.tDaySchedules*)((sbyte*)*last + 24);
}

internal unsafe static void cte(std.hl* b)
{
    TidyDayScheduleVector(b);
}

internal unsafe static std.hl* ctf(std.hl* b)
{
    InitDayScheduleVectorAlloc((std.hs*)b);
    std.hl* ctf = default(std.hl*);
    ctf = b;
    return ctf;
}

    internal unsafe static std.hn* ctg(std.hn* b, int _Off)
{
    AdvanceExceptionIterator((std.hk*)b, _Off);
    std.hn* ctg = default(std.hn*);
    ctg = b;
    return ctg;
}

    internal unsafe static std.hn* cth(std.hn* b, DrvBaseLib.tExceptionList* _Parg, std._Container_base0* _Pvector)
{
    InitExceptionIterator((std.hk*)b, _Parg, _Pvector);
    std.hn* cth = default(std.hn*);
    cth = b;
    return cth;
}

    internal unsafe static DrvBaseLib.tExceptionList** cti(std.hp* b)
{
    DrvBaseLib.tExceptionList** cti = default(DrvBaseLib.tExceptionList**);
    cti = (DrvBaseLib.tExceptionList**)((sbyte*)GetExceptionDataConst(b) + 8);
    return cti;
}
}
