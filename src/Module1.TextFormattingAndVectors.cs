internal partial class Module1
{
    /// <summary>
    /// Binds the C runtime pow from msvcrt.dll with the cdecl calling convention. The float powf
    /// helper calls it, and so does the float pow overload for every exponent except 2, so those
    /// paths compute in double precision and then narrow the result.
    /// </summary>
    [System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "pow", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl, ExactSpelling = false, SetLastError=true)]
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Unmanaged)]
[System.Security.SuppressUnmanagedCodeSecurity]
    internal unsafe static extern double pow(double p0, double p1);

    /// <summary>
    /// Points the wrapper b at a byte range of HostBuf. It fills the host pointer at +20, the data
    /// address at +4, and the length at +10 and +14, then returns b viewed as a byte block. The
    /// span is clamped to the host's used length. For example, with a used length of 100, offset 90
    /// and byteSpan 20 give a span of 10. Offset 100 passes the first check and yields a zero span
    /// that starts at the end of the data.
    /// </summary>
    internal unsafe static DrvBaseLib.b_ByteBlock* AttachHostRange(DrvBaseLib.cDataWrapper* b, DrvBaseLib.b_ByteBlock* HostBuf, ushort offset, ushort byteSpan)
{
    DrvBaseLib.b_ByteBlock* result = default(DrvBaseLib.b_ByteBlock*);
    // The host pointer stored at +20 is what DetachDataWrapper later tests, so it is written
    // before either return path.
    DrvBaseLib.b_ByteBlock** hostField = (DrvBaseLib.b_ByteBlock**)((sbyte*)b + 20);
    *hostField = HostBuf;
    *(int*)((sbyte*)b + 4) = (int)GetReadPointer(*hostField);
    // An offset past the host length gives an empty window: bit 7 of the flag byte is set, the
    // length is zero and +4 is taken from GetWriteAddress instead of the data start.
    if (offset > GetUsedLength(*hostField))
    {
        *(byte*)b = (byte)(*(byte*)b | 128);
        *(short*)((sbyte*)b + 10) = 0;
        *(int*)((sbyte*)b + 4) = (int)GetWriteAddress(*hostField);
        result = (DrvBaseLib.b_ByteBlock*)b;
        return result;
    }
    // The sum is computed in int, so offset plus byteSpan cannot wrap around at 65535 before the
    // comparison.
    if (offset + byteSpan > GetUsedLength(*hostField))
    {
        byteSpan = (ushort)(GetUsedLength(*hostField) - (uint)offset);
    }
    *(int*)((sbyte*)b + 4) = (int)GetReadPointer(*hostField) + offset;
    *(ushort*)((sbyte*)b + 10) = byteSpan;
    *(ushort*)((sbyte*)b + 14) = *(ushort*)((sbyte*)b + 10);
    result = (DrvBaseLib.b_ByteBlock*)b;
    return result;
}

    /// <summary>
    /// Releases a wrapper that AttachHostRange filled; one with no host pointer at +20 is left as it is.
    /// </summary>
    internal unsafe static void DetachDataWrapper(DrvBaseLib.cDataWrapper* b)
{
    // A zero host pointer marks a wrapper that AttachHostRange never filled, and it is returned
    // without touching the flag byte or positions.
    if (*(int*)((sbyte*)b + 20) == 0) return;
    // The host buffer is handed to SetOverflowFlag only when AttachHostRange flagged the offset as out of range.
    if ((byte)(*(byte*)b >> 7 & 1) != 0)
    {
        SetOverflowFlag(*(DrvBaseLib.b_ByteBlock**)((sbyte*)b + 20));
    }
    // Positions are reset on the wrapper itself, after any overflow flag has been passed on to the
    // host.
    ResetPositions((DrvBaseLib.b_ByteBlock*)b);
}

    /// <summary>
    /// Returns the 16-bit value stored 16 bytes into the block; no bounds or null check is made.
    /// </summary>
    internal unsafe static ushort GetCursorOffset(DrvBaseLib.b_ByteBlock* b)
{
    return *(ushort*)((sbyte*)b + 16);
}

    /// <summary>
    /// Reads the signed int at +4 and reinterprets it as unsigned, so a negative stored value comes
    /// back as a large count.
    /// </summary>
    internal unsafe static uint GetOfflineBlacklistCount(svdidata.SIOfflineBlacklistItems* b)
{
    return (uint)(*(int*)((sbyte*)b + 4));
}

    /// <summary>
    /// Looks up token=value in the trimmed text of Params. For "a=12 b=3", token "a" gives "12" and
    /// token "b" gives "3". The first occurrence of token + "=" anywhere in the text is used, even
    /// inside a longer word. A missing token gives "".
    /// </summary>
    internal unsafe static string GetParameterValue(ldbmisc.Block* Params, string token)
{
    int pos;
    string rawData = null;
    rawData = BlockToTrimmedString(Params);
    pos = rawData.IndexOf(token + "=");
    string result = default(string);
    if (pos < 0)
    {
        result = "";
        return result;
    }
    // Moves past the token and its '='. For example, "b=" found at index 5 in "a=12 b=3" leaves
    // pos at 7.
    pos = pos + (token.Length + 1);
    // The search for the closing space starts one character after the value start, so the value
    // always keeps at least its first character; with no space the value runs to the end of the
    // text, and a token with nothing after its '=' gives "".
    int end = rawData.IndexOf(' ', System.Math.Min(pos + 1, rawData.Length));
    if (end < 0) end = rawData.Length;
    result = rawData.Substring(pos, end - pos);
    return result;
}

    /// <summary>
    /// Splits errorCode into a signed high byte (message code) and a low byte (subcode). For
    /// example, 0x0203 yields the name for code 2 plus "__" plus the name for code 2, subcode 3. A
    /// subcode of 0 gives the code name alone.
    /// </summary>
    internal static string GetMsgCodeName(short errorCode)
{
    string msgErrStr = null;
    sbyte msgCode = 0;
    byte msgSubCode = 0;
    // The shift of a short keeps its sign, so 0x80xx gives msgCode -128.
    msgCode = (sbyte)(errorCode >> 8);
    msgSubCode = (byte)(errorCode & 0xff);
    msgErrStr = LookupDbString("msgCodeName", "FSG_MsgCodes", "msgCode =" + msgCode, 0, "");
    if (msgSubCode != 0)
    {
        msgErrStr = msgErrStr + "__" + LookupDbString("msgSubCodeName", "FSG_MsgSubCodes", "msgCodeID =" + msgCode + " AND ID=" + msgSubCode, 0, "");
    }
    return msgErrStr;
}

    /// <summary>
    /// Builds one fixed-column text line from a raw log record. The layout is: +0 seconds, +4
    /// location, +8 item, +12 signed message code, +13 subcode byte, +16 and +20 the two counters,
    /// and +24 and +28 the two timers. Each column is padded out to a fixed target column and the
    /// line ends with " \r\n".
    /// </summary>
    internal unsafe static string FormatLogEntryLine(t__FSG_logEntry* entry, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool longLine)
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
    // The message code is read as a signed byte, while the subcode at +13 is read unsigned.
    MsgName = LookupDbString("msgCodeName", "FSG_MsgCodes", "msgCode=" + *(raw + 12), 0, "");
    MsgSubName = LookupDbString("msgSubCodeName", "FSG_MsgSubCodes", "ID=" + *(byte*)(raw + 13) + "  AND  msgCodeID=" + *(raw + 12), 0, "");
    // Values up to 0xFFFF go through ToDecimalText, larger ones through ToHexString with 8 digits.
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
    locString = LocationToString(*(u__location*)(raw + 4), 31);
    itemString = LocationToString(*(u__location*)(raw + 8), 40);
    // The mask keeps the top byte of the word at +4. When that byte is 0xFC, the item column is
    // replaced by "i_" plus DecompressString over the 4 bytes at +8, plus "_".
    if ((*(int*)(raw + 4) & -16777216) == -67108864)
    {
        itemString = "i_" + DecompressString(raw + 8, 4) + "_";
    }
    ResultStr = null;
    // Each later column is placed relative to the current length of the line, so the columns must
    // be appended in this order: name at 20, location at 56, item at 103, then the four
    // right-aligned values ending at 152, 162, 172 and 182.
    ResultStr = FormatAXTime(TSec, default(t_AX_time));
    ResultStr = ResultStr + TabLeft(ResultStr.Length, MsgName, 20) + " (" + MsgSubName + ")";
    ResultStr = ResultStr + TabLeft(ResultStr.Length, locString, 56);
    ResultStr = ResultStr + TabLeft(ResultStr.Length, itemString, 103);
    ResultStr = ResultStr + TabRight(ResultStr.Length, RPC, 152);
    ResultStr = ResultStr + TabRight(ResultStr.Length, SRPC, 162);
    ResultStr = ResultStr + TabRight(ResultStr.Length, RTimer, 172);
    ResultStr = ResultStr + TabRight(ResultStr.Length, STimer, 182);

    return ResultStr + " \r\n";
}

    /// <summary>
    /// Multiplies value by factor and formats the result with group separators in the current
    /// culture. For example, 12345 with factor 0.01 and 2 places gives "123.45" under en-US.
    /// </summary>
    internal static string FormatScaledNumber(long value, double factor, int decimalPlace)
{
    string result = default(string);
    var calc = factor * value;
    double test = calc;
        result = test.ToString("N" + decimalPlace);
    return result;
}

    internal static string FormatScaledNumberGerman(long value, double factor, int decimalPlace)
{
    string result = default(string);
    var calc = factor * value;
    double test = calc;
        // Under de-DE the group separator is '.' and the decimal mark is ','. Removing the dots
        // therefore leaves only the decimal comma: 1234567 × 0.001 with 3 places becomes
        // "1.234,567" and then "1234,567".
        result = test.ToString("N" + decimalPlace, System.Globalization.CultureInfo.CreateSpecificCulture("de-DE")).Replace(".", "");
    return result;
}

    /// <summary>
    /// Formats P1 as a whole-number percentage of P2, right-aligned to column 36, followed by the
    /// raw ratio. For example, P1 = 1 and P2 = 3 give "33 %  [1/3]". A zero P2 prints "DIV 0"
    /// instead of dividing.
    /// </summary>
    internal static string FormatPercentColumn(int baseStrLen, long P1, long P2)
{
    string result = default(string);
    if (P2 == 0)
    {
        result = TabRight(baseStrLen, " ", 36) + "    DIV 0";
        return result;
    }
    var calc = 100d * P1 / P2;
    double test = calc;
    result = TabRight(baseStrLen, test.ToString("N0"), 36) + " %  [" + P1 + "/" + P2 + "]";
    return result;
}

    /// <summary>
    /// Right-aligns P1 with the given number of decimals to column 36, followed by the unit, then
    /// P2 with no decimals in parentheses and the unit again. For example, (2.5, 10, 1, "V") gives
    /// "2.5 V  (10) V".
    /// </summary>
    internal static string FormatValueWithUnitColumn(int baseStrLen, double P1, double P2, int decimals, string unit)
{
    string result = default(string);
    var calc = P2;
    double test = calc;
    var calc1 = P1;
    double test1 = calc1;
        result = TabRight(baseStrLen, test1.ToString("N" + decimals), 36) + " " + unit + "  (" + test.ToString("N0") + ") " + unit;
    return result;
}

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool ContainsGaugeId(DrvBaseLib.b_ByteBlock* BB, ushort gaugeID)
{
    bool result = default(bool);
    char idLen = default(char);
    ushort id = 0; 
    SetWriteOffset(BB, 0);

    while (GetUnreadCount(BB) != 0)
    {
        id = ReadUShort(BB);
        if (id == gaugeID)
        {
            result = true;return result;
        }
        idLen = (char)ReadUShort(BB);
        // Only the low byte of the length read from the record is passed to MoveCursor.
        MoveCursor(BB, (byte)idLen);
    }

    result = false;
    return result;
}

    /// <summary>
    /// Builds one trace line in fixed columns. It holds the time of day from an OLE Automation date
    /// and, when timestamp is positive, timestamp % 1000 right-aligned to 13. The gap column is
    /// filled only when the gap since the last printed mark exceeds 100. The shared field agf holds
    /// that mark between calls.
    /// </summary>
    internal static string FormatTraceLine(double RTime, int timestamp, string type, string location, string param8, string param16, string RPCSizes)
{
    string result = null;
    string DTstr = null;
    int diff;
    string tmr = " ";
    result = null;
    DTstr = null;
    System.DateTime time = System.DateTime.FromOADate(RTime);
    DTstr = time.ToLongTimeString();
    if (timestamp > 0)
    {
        DTstr = DTstr + TabRight(DTstr.Length, FormatThousands(timestamp % 1000), 13);
        // A timestamp lower than the stored mark means the counter started again, so the mark
        // drops to 0 and the gap is measured from zero.
        if (timestamp < agf)
        {
            agf = 0;
        }

        diff = timestamp - agf;

        // The mark moves only when a gap is printed, so small steps accumulate. For example, with
        // agf = 1000, timestamp 1050 prints nothing, and 1150 then prints "150" and sets agf to
        // 1150.
        if (diff > 100)
        {
            tmr = ToDecimalText((uint)diff);
            agf = timestamp;
        }
    }
    // result starts as null; string concatenation treats null as empty, so the first column starts
    // at position 0.
    result = result + TabRight(0, DTstr, 13);
    result = result + TabRight(result.Length, tmr, 20);
    result = result + TabLeft(result.Length, location, 23);
    result = result + TabLeft(result.Length, type, 53);
    result = result + TabLeft(result.Length, param8, 68);
    result = result + TabRight(result.Length, param16, 97);
    result = result + TabLeft(result.Length, RPCSizes, 100);
    result = result + " \r\n";
    return result;
}

    /// <summary>
    /// Emits dataStr in 32-character groups, each as two 16-character halves after a fixed indent,
    /// with MidString positions starting at 1. Only one " \r\n" is appended, after the last group.
    /// An empty string gives just " \r\n".
    /// </summary>
    internal static string FormatDataDumpLines(string dataStr)
{
    string result = null;
    int i = 0;
    result = null;

    for (i = 1; i < dataStr.Length; i += 32)
    {
        result = result + "                               >>  ";
        result = result + MidString(dataStr, i, 16);
        result = result + " ";
        result = result + MidString(dataStr, i + 16, 16);
    }

    result = result + " \r\n";
    return result;
}

    /// <summary>
    /// The limit comes first in the argument order. Values up to and including limit pass through
    /// unchanged.
    /// </summary>
    internal static uint ClampToLimit(uint limit, uint value)
{
    uint result = 0;
    if (value > limit)
    {
        result = limit;
        return result;
    }
    result = value;
    return result;
}

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal unsafe static bool WriteMsgCodeNameToBlock(short errorCode, ldbmisc.Block* errMsg)
{
    string errNum = null;
    errNum = GetMsgCodeName(errorCode);
    ResizeBlock(errMsg, errNum.Length);
    CopyStringToBuffer(errNum,GetBlockData(errMsg), errNum.Length);
    return true;
}

    /// <summary>
    /// Reverses the order of two-character hex pairs, turning little-endian byte text into
    /// big-endian: "A1B2C3" becomes "C3B2A1". Pairs are taken from the end, so with an odd length
    /// the first character is dropped: "ABC" gives "BC".
    /// </summary>
    internal static string ReverseHexBytes(string hexStr)
{
    int i = 0;
    string result = null;
    result = "";
    int len = 0;
    len = hexStr.Length;

    for (i = 0; i < len / 2; i += 1)
    {
        result = result + hexStr.Substring(len - i * 2 - 2, 2);
    }

    return result;
}

    /// <summary>
    /// Parses hexByte as hex and lists the set reset-cause bits. For example, "13" gives
    /// "0x13:Hardfault, WDT, BLE_error", and "E1" gives "0x13"-style output "0xE1:Hardfault,
    /// free=7". A zero value gives "0x00", and invalid gives "".
    /// </summary>
    internal static string DecodeResetCause(string hexByte, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool invalid)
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
    // Bits 5 to 7 are not named; they are shown together as the value shifted right by 5.
    if ((iVal & 224) != 0)
        strVal = strVal + "free=" + (iVal >> 5) + ", ";

    // Trimming spaces and then commas removes the trailing ", " left by the last appended entry.
    csp = strVal.TrimEnd(new char[] {' '}).TrimEnd(new char[] {','});
    return csp;
}

    /// <summary>
    /// Reverses the byte order of hexValue and parses it as an integer. For example, "78563412"
    /// becomes 0x12345678. That value is converted to a DateTime by AXTimeToDateTime and formatted
    /// with formatStr. Invalid input gives "".
    /// </summary>
    internal static string FormatReversedHexAXTime(string hexValue, string formatStr, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool invalid)
{
    string result = default(string);
    int cdti;
    if (invalid)
    {
        result = "";
        return result;
    }

    cdti = ParseInteger("0x" + ReverseHexBytes(hexValue));
        result = AXTimeToDateTime((uint)cdti, default(t_AX_time)).ToString(formatStr);
    return result;
}

    /// <summary>
    /// Prints one named field from four slots placed 128 hex characters apart in hexStr. The
    /// columns are rotated so that slot hfi % 4 comes first. For example, hfi = 1 shows slots 1, 2,
    /// 3 and 0. Each value is len bytes, byte-reversed and prefixed "0x".
    /// </summary>
    internal unsafe static string FormatFourSlotField(string name, int colum, string hexStr, int* pos, int len, uint* invalidMask, int hfi)
{
    string result = null;
    string valid = null;
    string recent = null;
    string previous = null;
    string bevorePrevious = null;
    valid = "0x" + ReverseHexBytes(hexStr.Substring(pos[0] + hfi % 4 * 128, len * 2));
    recent = "0x" + ReverseHexBytes(hexStr.Substring(pos[0] + (hfi + 1) % 4 * 128, len * 2));
    previous = "0x" + ReverseHexBytes(hexStr.Substring(pos[0] + (hfi + 2) % 4 * 128, len * 2));
    bevorePrevious = "0x" + ReverseHexBytes(hexStr.Substring(pos[0] + (hfi + 3) % 4 * 128, len * 2));
    // Bits 1, 2, 4 and 8 of invalidMask blank the first through fourth columns respectively.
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
    result = name.PadRight(colum) + " =" + " " + valid.PadRight(16) + " " + recent.PadRight(16) + " " + previous.PadRight(16) + " " + bevorePrevious.PadRight(16) + " \r\n";
    // pos is a cursor shared across calls; each field advances it by its own length in hex
    // characters, so fields must be formatted in their stored order.
    pos[0] = pos[0] + len * 2;
    // The row named "valid" decides which columns later rows may show. Any slot whose value is not
    // exactly the string "0xDEADBEAF" sets its mask bit. The check is case-sensitive, and the
    // "valid" row itself is printed before its mask is updated.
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
    return result;
}

    /// <summary>
    /// Removes NUL, CR, LF and space characters, keeps the leading run of hex digits, and drops a
    /// final odd digit so whole bytes remain. For example, "12 ab\r\nZ9" gives "12ab", and "ABC"
    /// gives "AB".
    /// </summary>
    internal static string ExtractLeadingHexDigits(string text)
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

    internal static string FormatFirmwareVersion(int FWVer)
{
    string x = default(string);
    int p = default(int);
    string result = default(string);
    if ((FWVer / 0x1000000 & 0xff) == 0)
    {
        x = "";
    }
    else
    {
        x = "." + (FWVer / 0x1000000 & 0xff);
    }

    p = FWVer & 0xff;
    // A low byte of 100 or more has three digits, so the dot still goes after the first: 123 gives
    // "1.23".
    result = p.ToString("00").Insert(1, ".") + "." + (FWVer / 0x100 / 0x100 & 0xff) + "." + (FWVer / 0x100 & 0xff) + x;
    return result;
}

    /// <summary>
    /// High byte, a dot, then low byte; 0x0102 gives "1.2".
    /// </summary>
    internal static string FormatByteVersion(ushort FWVer)
{
    return (FWVer >> 8) + "." + (byte)FWVer;
}

    /// <summary>
    /// Formats each entry as "high.low" followed by two spaces. A count of 0 returns null rather
    /// than an empty string.
    /// </summary>
    internal unsafe static string FormatByteVersion(ushort* FWVer, byte count)
{
    byte i = 0;
    string result = null;
    result = null;

    for (i = 0; i < count; i += 1)
    {
        result = result + (FWVer[i] >> 8) + "." + (byte)FWVer[i] + "  ";
    }

    return result;
}

    /// <summary>
    /// Each byte is written in decimal followed by two spaces. A count of 0 returns null.
    /// </summary>
    internal unsafe static string FormatByteList(byte* arr, byte count)
{
    byte i = 0;
    string result = null;
    result = null;

    for (i = 0; i < count; i += 1)
    {
        result = result + arr[i].ToString() + "  ";
    }

    return result;
}

    /// <summary>
    /// Each value is written in decimal followed by two spaces. A count of 0 returns null.
    /// </summary>
    internal unsafe static string FormatUShortList(ushort* arr, byte count)
{
    byte i = 0;
    string result = null;
    result = null;

    for (i = 0; i < count; i += 1)
    {
        result = result + (arr[i]).ToString() + "  ";
    }

    return result;
}

    /// <summary>
    /// Each value is written as lowercase hex without padding, so 255 becomes "0xff  ". A count of
    /// 0 returns null.
    /// </summary>
    internal unsafe static string FormatHexUIntList(uint* arr, byte count)
{
    byte i = 0;
    string result = default(string);
    result = null;

    for (i = 0; i < count; i += 1)
    {
        var tmp = arr[i];
        result = result + "0x" + tmp.ToString("x") + "  ";
    }

    return result;
}

    /// <summary>
    /// Splits a decimal number into thousands, the next two digits and the last digit. For example,
    /// 1234 gives "1.23.4" and 5 gives "0.00.5".
    /// </summary>
    internal static string FormatDecimalVersion(ushort version)
{
    string result = default(string);
    int major = default(int);
    int medium = default(int);
    int minor = default(int);
    major = version / 1000;
    medium = version / 10 % 100;
    minor = version % 10;
    result = major + "." + medium.ToString().PadLeft(2, '0') + "." + minor;
    return result;
}

    /// <summary>
    /// Returns 1 for 0 and otherwise steps through the sequence 1, 2, 3, 5, 8 and so on. For
    /// example, 1 gives 2, 2 gives 3, and 3 gives 5. The int sum grows with each step, so large
    /// inputs exceed the int range.
    /// </summary>
    internal static int GetFibonacciValue(byte value)
{
    byte num = 0;
    int result = default(int);
    int tMP1 = default(int);
    int tMP0 = default(int);
    int tMP2 = default(int);

    if (value < 1)
    {
        result = 1;
        return result;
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

    result = tMP1;
    return result;
}

    /// <summary>
    /// Expands a byte code into a value that grows with the code, with coarser steps as the code
    /// rises. Each band subtracts an offset and then shifts. For example, 21 gives (21 - 10)
    /// &lt;&lt; 1 = 22, 36 gives 13 &lt;&lt; 2 = 52, 157 gives 10 &lt;&lt; 10 = 10240, and 253
    /// gives 30 &lt;&lt; 16 = 1966080. Codes 254 and 255 map to the fixed values 2000000 and
    /// 5000000.
    /// </summary>
    internal static int DecodeRangeCode(byte value)
{
    int result = default(int);
    if (value <= 20)
    {
        result = value;
        return result;
    }

    if (value <= 35)
    {
        // Subtraction binds tighter than shift in C#, so this is (value - 10) << 1: 35 gives 50,
        // just below the next band's 52.
        result = value - 10 << 1;
        return result;
    }

    if (value <= 48)
    {
        result = value - 23 << 2;
        return result;
    }

    if (value <= 61)
    {
        result = value - 36 << 3;
        return result;
    }

    if (value <= 80)
    {
        result = value - 49 << 4;
        return result;
    }

    if (value <= 97)
    {
        result = value - 65 << 5;
        return result;
    }

    if (value <= 112)
    {
        result = value - 81 << 6;
        return result;
    }

    if (value <= 136)
    {
        result = value - 97 << 7;
        return result;
    }

    if (value <= 156)
    {
        result = value - 117 << 8;
        return result;
    }

    if (value <= 166)
    {
        result = value - 147 << 10;
        return result;
    }

    if (value <= 181)
    {
        result = value - 157 << 0xB;
        return result;
    }

    if (value <= 193)
    {
        result = value - 169 << 0xC;
        return result;
    }

    if (value <= 205)
    {
        result = value - 181 << 0xD;
        return result;
    }

    if (value <= 223)
    {
        result = value - 193 << 0xE;
        return result;
    }

    if (value <= 238)
    {
        result = value - 208 << 0xF;
        return result;
    }

    if (value <= 253)
    {
        result = value - 223 << 16;
        return result;
    }

    if (value == 254)
    {
        result = 2000000;
        return result;
    }

    result = 5000000;
    return result;
}

    /// <summary>
    /// Starts from how far into the week 1 January falls and adds one week when that day is Sunday
    /// through Thursday (DayOfWeek 0 to 4). For example, a 1 January that is a Monday gives (1 + 1
    /// - 1) / 7 + 1 = 1.
    /// </summary>
    internal static int GetIsoWeekNumber(System.DateTime time)
{
    int result = default(int);
    var s1 = new System.DateTime(time.Year, 1, 1);
    var s2 = s1;
    result = (time.DayOfYear + (int)s2.DayOfWeek - 1) / 7;
    if ((int)s2.DayOfWeek <= 4)
        result = result + 1;
    // A week 53 is renumbered 1 when the date two weeks later computes as week 3. A week 0 takes
    // the number of the date one week earlier plus 1. For example, a Saturday 1 January gives 0
    // and is numbered from 25 December of the prior year.
    if (result == 53 && GetIsoWeekNumber(time.AddDays(14.0)) == 3)
        result = 1;
    else if (result == 0)
    {
        var oneWeek = default(System.TimeSpan);
        oneWeek = new System.TimeSpan(7, 0, 0, 0);
        result = GetIsoWeekNumber(time.Subtract(oneWeek)) + 1;
    }

    return result;
}

    internal static float powf(float _X, float _Y)
{
    // Widens both operands to double, calls the native pow, and narrows the result back to float.
    float powf = (float)pow(_X, _Y);
    return powf;
}

    /// <summary>
    /// Squares directly when the exponent is 2, so the common bit-weight case skips the native
    /// call. All other exponents go through powf.
    /// </summary>
    internal static float pow(float _Xx, int _Yx)
{
    float pow = default(float);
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

    /// <summary>
    /// The body is empty, so a call leaves both the iterator and the container untouched.
    /// </summary>
    internal unsafe static void AdoptIteratorContainer(std._Iterator_base0* b, void* container)
{
}

    /// <summary>
    /// Returns the pointer stored 12 bytes into the items struct; the count comes from +4 in
    /// GetAccessItemCount.
    /// </summary>
    internal unsafe static svdidata.SAccessItem* GetAccessItemsBuffer(svdidata.SAccessItems* b)
{
    return *(svdidata.SAccessItem**)((sbyte*)b + 12);
}

    internal unsafe static uint GetAccessItemCount(svdidata.SAccessItems* b)
{
    return (uint)(*(int*)((sbyte*)b + 4));
}

    /// <summary>
    /// Fills a SReadPublicLockG2Info from the bit text rawData. Most fields are read by name from
    /// attribute set -27 and written at fixed offsets. The flags word at +8 is then built from the
    /// state word and from named bits.
    /// </summary>
    internal unsafe static void ParsePublicLockG2Info(string rawData, svdidata.SReadPublicLockG2Info* info)
{
    t__BL_RD_PUBLIC_0_AX__state* state;
    uint test = default(uint);

    string HexTime = null;

    test = (uint)ReadBitsAsInt(rawData, "PHI", -27);
    // The top bit of PHI sets the byte at +48; the remaining 31 bits are stored at +4.
    if ((test & 0x80000000) != 0) ((sbyte*)info + 48)[0] = 1;
    ((uint*)info)[1] = test & 0x7fFFffFF;

    int l_devClass = ReadBitsAsInt(rawData, "device_class", -27);

    ((ushort*)info)[0] = MaskDeviceClass(l_devClass);
    ((sbyte*)info + 3)[0] = (sbyte)ReadBitsAsInt(rawData, "FW_version", -27);
    ((int*)info)[3] = ((ushort)ReadBitsAsInt(rawData, "prog_counter", -27));
    ((sbyte*)info + 16)[0] = (sbyte)ReadBitsAsInt(rawData, "sequence_no", -27);
    ((sbyte*)info + 17)[0] = (sbyte)(ReadBitsAsInt(rawData, "EE_size_and_minutes", -27) & 0xf);
    // The time text is one hex character from the EE_size_and_minutes byte followed by six
    // characters from time_15min. Byte offsets are turned into 1-based hex-character positions
    // with *2 + 1.
    HexTime = MidString(rawData, GetAttribInt(-27, "EE_size_and_minutes") * 2 + 1, 1) + MidString(rawData, GetAttribInt(-27, "time_15min") * 2 + 1, 6);
    ((double*)info)[3] = ParseQuarterTime(HexTime).ToOADate();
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

    // Each step clears one bit of the flags at +8 and copies one state bit into it. The mapping
    // is: state bit 3 to flag 0, 1 to 3, 4 to 1, 5 to 2, 6 to 6, 0 to 5, and 2 to 4.
    state = (t__BL_RD_PUBLIC_0_AX__state*)((sbyte*)info + 44);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFFE | (byte)(((ushort*)state)[0] >> 3 & 1));
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFF7 | ((byte)(((ushort*)state)[0] >> 1 & 1) & 1) * 8U);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFFD | ((byte)(((ushort*)state)[0] >> 4 & 1) & 1) * 2U);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFFB | ((byte)(((ushort*)state)[0] >> 5 & 1) & 1) * 4U);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFBF | ((byte)(((ushort*)state)[0] >> 6 & 1) & 1) * 64U);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFDF | ((byte)(((ushort*)state)[0] & 1) & 1) * 32U);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFFEF | ((byte)(((ushort*)state)[0] >> 2 & 1) & 1) * 16U);
    // The named bit test on the state word, with processingState 0, supplies flag bit 12.
    byte localKeyErr = (byte)(IsBitSetByName(((ushort*)info)[22], processingState, 0, "localKeyError") ? 1 : 0);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xEFFF | (localKeyErr & 1U) * 0x1000U);

    string bitString = null;
    bitString = ReadBitsAsString(rawData, "state", -27);
    // Drops the first two characters of the state bit text before the named door and error bits
    // are looked up in set -53.
    bitString = MidString(bitString, 3, 1073741823);

    byte dsecured = (byte)(IsBitSetByName(bitString, "door_secured", -53) ? 1 : 0);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFDFF | (dsecured & 1U) * 512U);

    byte dopened = (byte)(IsBitSetByName(bitString, "door_open", -53) ? 1 : 0);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFEFF | (dopened & 1U) * 256U);

    byte hwError = (byte)(IsBitSetByName(bitString, "hw_error", -53) ? 1 : 0);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xF7FF | (hwError & 1U) * 2048U);

    byte manipu = (byte)(IsBitSetByName(bitString, "manipulation", -53) ? 1 : 0);
    ((short*)info)[4] = (short)(((ushort*)info)[4] & 0xFBFF | (manipu & 1U) * 1024U);

    ((sbyte*)info + 49)[0] = 0;
}

    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static bool IsWaitTimeWithinSpan(string[] BufList, int pos, int maxPos, int lastTime, int deviceClass, int maxTimespan)
{
    int tWait;

    tWait = ParseInteger("0x" + MidString(BufList[pos], 5, 2));
    if (tWait >= 128)
        tWait = tWait - 128;

    bool result;
    if (tWait <= maxTimespan)
        result = true;
    else
        result = false;
    return result;
}

    /// <summary>
    /// Packs bool bytes from newL, starting at offsetBits, into ints of 8 bits each, least
    /// significant bit first. It marks each group whose bytes differ between oldL and newL. The
    /// loop covers bits + 9 entries, so bits = 8 fills newM[0] and newM[1] and leaves one bit in
    /// newM[2].
    /// </summary>
    internal unsafe static void PackBitsMarkChangedBytes(bool* oldL, bool* newL, int* newM, bool* diff_in_Byte, int bits, int offsetBits)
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
            // Bit x of the group is worth 2^x, so a group whose first and third entries are set
            // stores 5.
            pSum = pSum + (int)pow(2f, x);
        }
        if (*((byte*)oldL + i) != *((byte*)newL + i))
        {
            modField = true;
        }
        x = x + 1;
        if (x == 8)
        {
            newM[i2] = pSum;
            // diff_in_Byte entries are only ever set to 1, never cleared, so the caller must clear
            // them beforehand.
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

    // The trailing partial group is always stored, even when it holds no bits.
    newM[i2] = pSum;
    if (modField)
    {
        *((byte*)diff_in_Byte + i2) = 1;
    }
}

    /// <summary>
    /// Resets the block embedded at +4 and returns b so the call can be chained;
    /// FreeProfileObserverInfo releases the same block.
    /// </summary>
    internal unsafe static svdidata.SProfileObserverInfo* InitProfileObserverInfo(svdidata.SProfileObserverInfo* b)
{
    svdidata.SProfileObserverInfo* result = default(svdidata.SProfileObserverInfo*);
    ResetBlock((ldbmisc.Block*)((sbyte*)b + 4));
    result = b;
    return result;
}

    internal unsafe static void FreeProfileObserverInfo(svdidata.SProfileObserverInfo* b)
{
    FreeBlock((ldbmisc.Block*)((sbyte*)b + 4));
}

    /// <summary>
    /// Compares bits and calls MarkProfileBlockChanged once per 256-bit block that changed, using the block index from
    /// baseAddr; the last bit always closes a block.
    /// </summary>
    internal unsafe static void MarkChangedProfileBlocks(bool* oldP, bool* newP, int baseAddr, int offsetBits, int count, int Z)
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
        // A block closes when the absolute bit position, baseAddr*8 + i, ends a 256-bit span. For
        // example, with baseAddr 0 and count 300, blocks close at i = 255 (index 0) and i = 299
        // (index (37)/32 = 1).
        if ((i + baseAddr * 8) % 256 == 255 || i == count - 1)
        {
            int idx = (i / 8 + baseAddr) / 32;
            if (diff) { MarkProfileBlockChanged((ushort)idx, Z); }
            diff = false;
        }
    }
}

    /// <summary>
    /// Elements are 13 bytes apart from the first pointer. No range check is made, so _Pos must be
    /// below GetExceptionCount.
    /// </summary>
    internal unsafe static DrvBaseLib.tExceptionList* GetExceptionAt(std.vector_tExceptionList* b, uint _Pos)
{
    return (DrvBaseLib.tExceptionList*)((sbyte*)*GetExceptionFirst((std._Vector_alloc_tExceptionList*)b) + (int)(_Pos * 13U));
}

    /// <summary>
    /// Capacity is the distance from the first pointer to the end pointer, divided by the 13-byte
    /// element size.
    /// </summary>
    internal unsafe static uint GetExceptionCapacity(std.vector_tExceptionList* b)
{
    return (uint)(((sbyte*)*GetExceptionEndConst((std._Vector_alloc_tExceptionList*)b) - (sbyte*)*GetExceptionFirstConst((std._Vector_alloc_tExceptionList*)b)) / 13);
}

    /// <summary>
    /// The count uses the last pointer, so it is at most the capacity.
    /// </summary>
    internal unsafe static uint GetExceptionCount(std.vector_tExceptionList* b)
{
    return (uint)(((sbyte*)*GetExceptionLastConst((std._Vector_alloc_tExceptionList*)b) - (sbyte*)*GetExceptionFirstConst((std._Vector_alloc_tExceptionList*)b)) / 13);
}

    internal unsafe static std._Vector_iterator_tExceptionList* GetExceptionBegin(std.vector_tExceptionList* b, std._Vector_iterator_tExceptionList* c)
{
    InitExceptionMutableIterator(c, *GetExceptionFirst((std._Vector_alloc_tExceptionList*)b), (std._Container_base0*)ExceptionDataAddress(GetExceptionData((std._Vector_alloc_tExceptionList*)b)));
    return c;
}

    internal unsafe static void PushBackException(std.vector_tExceptionList* b, DrvBaseLib.tExceptionList* _Val)
{
    EmplaceBackException(b, _Val);
}

    /// <summary>
    /// Appends directly when HasUnusedExceptionCapacity allows it, otherwise goes through GrowAndInsertException at the end position.
    /// </summary>
    internal unsafe static void EmplaceBackException(std.vector_tExceptionList* b, DrvBaseLib.tExceptionList* c)
{
    // The appended element is placed at the current last position in both branches.
    if (HasUnusedExceptionCapacity(b))
    {
        EmplaceExceptionInCapacity(b, ExceptionAddress(c));
    }
    else 
    {
        GrowAndInsertException(b, *GetExceptionLast((std._Vector_alloc_tExceptionList*)b), ExceptionAddress(c));
    }
}

    /// <summary>
    /// Copy-constructs the element at the last position, orphans iterators at that spot, and only
    /// then advances last by one 13-byte element, so the count grows only after the copy exists.
    /// </summary>
    internal unsafe static void EmplaceExceptionInCapacity(std.vector_tExceptionList* b, DrvBaseLib.tExceptionList* c)
{
    ConstructExceptionCopy(GetExceptionAllocator((std._Vector_alloc_tExceptionList*)b), UnfancyException(*GetExceptionLast((std._Vector_alloc_tExceptionList*)b)), ExceptionAddress(c));
    OrphanExceptionRange(b, *GetExceptionLast((std._Vector_alloc_tExceptionList*)b), *GetExceptionLast((std._Vector_alloc_tExceptionList*)b));
    DrvBaseLib.tExceptionList** last = GetExceptionLast((std._Vector_alloc_tExceptionList*)b);
    *last = (DrvBaseLib.tExceptionList*)((sbyte*)*last + 13);
}

    internal unsafe static void DestroyExceptionVector(std.vector_tExceptionList* b)
{
    TidyExceptionVector(b);
}

    internal unsafe static std.vector_tExceptionList* InitExceptionVector(std.vector_tExceptionList* b)
{
    InitExceptionVectorAlloc((std._Vector_alloc_tExceptionList*)b);
    return b;
}

    /// <summary>
    /// Day schedule elements are 24 bytes apart. No range check is made, so _Pos must be below
    /// GetDayScheduleCount.
    /// </summary>
    internal unsafe static DrvBaseLib.tDaySchedules* GetDayScheduleAt(std.vector_tDaySchedules* b, uint _Pos)
{
    return (DrvBaseLib.tDaySchedules*)((sbyte*)*GetDayScheduleFirst((std._Vector_alloc_tDaySchedules*)b) + (int)(_Pos * 24U));
}

    internal unsafe static uint GetDayScheduleCapacity(std.vector_tDaySchedules* b)
{
    // Capacity is the span from the first pointer to the end pointer, divided by 24.
    return (uint)(((sbyte*)*GetDayScheduleEndConst((std._Vector_alloc_tDaySchedules*)b) - (sbyte*)*GetDayScheduleFirstConst((std._Vector_alloc_tDaySchedules*)b)) / 24);
}

    internal unsafe static uint GetDayScheduleCount(std.vector_tDaySchedules* b)
{
    return (uint)(((sbyte*)*GetDayScheduleLastConst((std._Vector_alloc_tDaySchedules*)b) - (sbyte*)*GetDayScheduleFirstConst((std._Vector_alloc_tDaySchedules*)b)) / 24);
}

    internal unsafe static std._Vector_iterator_tDaySchedules* GetDayScheduleBegin(std.vector_tDaySchedules* b, std._Vector_iterator_tDaySchedules* c)
{
    InitDayScheduleIterator(c, *GetDayScheduleFirst((std._Vector_alloc_tDaySchedules*)b), (std._Container_base0*)DayScheduleDataAddress(GetDayScheduleData((std._Vector_alloc_tDaySchedules*)b)));
    return c;
}

    internal unsafe static void PushBackDaySchedule(std.vector_tDaySchedules* b, DrvBaseLib.tDaySchedules* _Val)
{
    EmplaceBackDaySchedule(b, _Val);
}

    internal unsafe static void EmplaceBackDaySchedule(std.vector_tDaySchedules* b, DrvBaseLib.tDaySchedules* c)
{
    // Appends in place when there is spare room, and otherwise grows the vector with the new
    // element inserted at the last position.
    if (HasUnusedDayScheduleCapacity(b))
    {
        EmplaceDayScheduleInCapacity(b, DayScheduleAddress(c));
    }
    else 
    {
        GrowAndInsertDaySchedule(b, *GetDayScheduleLast((std._Vector_alloc_tDaySchedules*)b), DayScheduleAddress(c));
    }
}

    /// <summary>
    /// Constructs the copy at last before advancing last by 24 bytes, so the count includes the
    /// element only once it exists.
    /// </summary>
    internal unsafe static void EmplaceDayScheduleInCapacity(std.vector_tDaySchedules* b, DrvBaseLib.tDaySchedules* c)
{
    ConstructDayScheduleCopy(GetDayScheduleAllocator((std._Vector_alloc_tDaySchedules*)b), UnfancyDaySchedule(*GetDayScheduleLast((std._Vector_alloc_tDaySchedules*)b)), DayScheduleAddress(c));
    OrphanDayScheduleRange(b, *GetDayScheduleLast((std._Vector_alloc_tDaySchedules*)b), *GetDayScheduleLast((std._Vector_alloc_tDaySchedules*)b));
    DrvBaseLib.tDaySchedules** last = GetDayScheduleLast((std._Vector_alloc_tDaySchedules*)b);
    *last = (DrvBaseLib.tDaySchedules*)((sbyte*)*last + 24);
}

internal unsafe static void DestroyDayScheduleVector(std.vector_tDaySchedules* b)
{
    TidyDayScheduleVector(b);
}

internal unsafe static std.vector_tDaySchedules* InitDayScheduleVector(std.vector_tDaySchedules* b)
{
    InitDayScheduleVectorAlloc((std._Vector_alloc_tDaySchedules*)b);
    return b;
}

    /// <summary>
    /// Advances through the const-iterator routine and returns the same iterator for chaining.
    /// </summary>
    internal unsafe static std._Vector_iterator_tExceptionList* AdvanceExceptionMutableIterator(std._Vector_iterator_tExceptionList* b, int _Off)
{
    AdvanceExceptionIterator((std._Vector_const_iterator_tExceptionList*)b, _Off);
    return b;
}

    internal unsafe static std._Vector_iterator_tExceptionList* InitExceptionMutableIterator(std._Vector_iterator_tExceptionList* b, DrvBaseLib.tExceptionList* _Parg, std._Container_base0* _Pvector)
{
    InitExceptionIterator((std._Vector_const_iterator_tExceptionList*)b, _Parg, _Pvector);
    return b;
}

    /// <summary>
    /// The end pointer sits 8 bytes into the data returned by GetExceptionDataConst, after the
    /// first and last pointers used by the count and capacity calculations.
    /// </summary>
    internal unsafe static DrvBaseLib.tExceptionList** GetExceptionEndConst(std._Vector_alloc_tExceptionList* b)
{
    return (DrvBaseLib.tExceptionList**)((sbyte*)GetExceptionDataConst(b) + 8);
}
}
