/*
 * Answers device-class questions, reads and sets the driver's acceptance of not-released variants,
 * and provides small text, bit and time helpers for the rest of the driver. Most class checks are
 * fixed switch tables on the numeric class. A few read the class and firmware directly from a
 * device data record at fixed byte offsets, and two query the DeviceClasses table in the database.
 * The static flag uo is shared state: ReadDriverIniSettings and SetDriverParameter write it, and
 * IsVariantRejected reads it to decide whether an unreleased variant is still accepted. The time
 * helpers turn a count of units into seconds added to one of two fixed base moments, and convert
 * back.
 */
using System;
using System.IO;

internal partial class Module1
{
    // position of the device class and of the firmware version inside the device data block
    private const int DEV_DATA_DEVICE_CLASS_OFFSET = 704 + 11;
    private const int DEV_DATA_FIRMWARE_OFFSET = 8;

    /// <summary>
    /// Passes all six pointers unchanged to the Win32 GetPrivateProfileStringW and returns its
    /// result; nSize is the capacity of lpReturnedString in characters, as that call expects.
    /// </summary>
    internal static unsafe uint GetPrivateProfileString(char* lpAppName, char* lpKeyName, char* lpDefault, char* lpReturnedString, uint nSize, char* lpFileName)
    {
        return GetPrivateProfileStringW(lpAppName, lpKeyName, lpDefault, lpReturnedString, nSize, lpFileName);
    }

    internal static bool IsOSDeviceClass(int devClass)
    {
        // Reads the isOS column of the DeviceClasses row whose ID matches; for class 7 the
        // condition string is "ID=7".
        return LookupDbBool("isOS", "DeviceClasses", "ID=" + devClass, 0, false);
    }

    internal static bool IsMobileDeviceClass(int devClass)
    {
        // isMobile is read as an int, and any nonzero value counts as mobile.
        return LookupDbInt("isMobile", "DeviceClasses", "ID=" + devClass, 0, 0) != 0;
    }

    internal static bool IsDeviceClassGroupA(int I_deviceClass)
    {
        // Only classes 10, 13, 15, 16, 18, 20, 21 and 26 belong; every other value, including
        // negatives, gives false.
        switch (I_deviceClass)
        {
            case 10:
            case 13:
            case 15:
            case 16:
            case 18:
            case 20:
            case 21:
            case 26:
                return true;
            default:
                return false;
        }
    }

    internal static bool IsFirmwareSupported(int I_deviceClass, byte I_firmwareVersion, int I_internalFirmwareVersion)
    {
        return true;
    }

    internal static bool IsDeviceClassGroupB(int I_deviceClass)
    {
        switch (I_deviceClass)
        {
            case 11:
            case 23:
            case 30:
                return true;
            default:
                return false;
        }
    }

    internal static bool IsTrueString(string str)
    {
        if (!string.IsNullOrWhiteSpace(str))
        {
            // The comparison is exact apart from letter case: "TRUE" passes, but " true" with
            // blanks around it, "yes" or "2" do not.
            if (str == "1" || str.Equals("true", StringComparison.OrdinalIgnoreCase))
                return true;
        }
        return false;
    }

    internal static void ReadDriverIniSettings(string dbPath)
    {
        string iniPath = "";
        // dbPath is joined to the file name without a separator, so it must end with one:
        // "C:\\Data\\" gives "C:\\Data\\AXWDrv.ini".
        if (!string.IsNullOrWhiteSpace(dbPath) && File.Exists(dbPath + "AXWDrv.ini"))
        {
            iniPath = dbPath + "AXWDrv.ini";
        }
        // The fixed install path is checked only when no file was found next to the database.
        if (string.IsNullOrWhiteSpace(iniPath) && File.Exists("c:\\Program Files (x86)\\BraraTo\\SVDriver\\AXWDrv.ini"))
        {
            iniPath = "c:\\Program Files (x86)\\BraraTo\\SVDriver\\AXWDrv.ini";
        }
        // If neither file exists, uo keeps whatever value it had before.
        if (!string.IsNullOrWhiteSpace(iniPath))
        {
            // LogNotReleasedVariantPolicy runs only when the setting is on, and at that point uo has already been updated.
            uo = IsTrueString(ReadIniValue(iniPath, "AcceptNotReleasedVariants", null));
            if (uo)
            {
                LogNotReleasedVariantPolicy();
            }
        }
    }

    internal static string SetDriverParameter(string paramStr)
    {
        // Blanks, commas, semicolons and equals signs all split the input, so
        // "AcceptNotReleasedVariants=1" and "1, true" each give two parts.
        string[] parts = paramStr.Split(new char[] { ' ', ',', ';', '=' }, StringSplitOptions.RemoveEmptyEntries);

        // A lone "?" is the query form; its reply ends with CRLF, unlike the reply in the two-part
        // query below.
        if (parts.Length == 1 && parts[0] == "?")
            return "AcceptNotReleasedVariants = " + uo.ToString() + "\r\n";

        if (parts.Length != 2)
            return "ERROR: Wrong number of parameters.";

        // The variable can be given by its name in any letter case or by the number "1".
        bool isKnownVariable = parts[0] == "1" || parts[0].Equals("AcceptNotReleasedVariants", StringComparison.OrdinalIgnoreCase);
        if (!isKnownVariable)
            return "ERROR: Unknown variable";

        if (parts[1] == "?")
            return "AcceptNotReleasedVariants = " + uo.ToString();

        // Any value other than "1" or "true" clears the flag, so "AcceptNotReleasedVariants=yes"
        // turns acceptance off and still replies "parameter set".
        uo = IsTrueString(parts[1]);
        return "parameter set";
    }

    internal static bool IsVariantRejected(int I_VariantID)
    {
        // Variant ID 0 is never rejected and does not touch the database.
        if (I_VariantID == 0)
            return false;
        if (LookupDbBool("released", "DevClassVariants", "ID=" + ToDecimalText(I_VariantID), 0, false))
            return false;
        // Every unreleased variant is logged, whichever way uo is set; after that the result
        // depends only on uo.
        LogNotReleasedVariantPolicy();
        return !uo;
    }

    internal static bool IsDeviceClassFlagE(int I_deviceClass)
    {
        IsDeviceClassGroupB(I_deviceClass);
        return false;
    }

    internal static bool IsDeviceClassFlagF(int I_deviceClass)
    {
        return false;
    }

    internal static bool IsDeviceClassGroupC(int I_deviceClass)
    {
        switch (I_deviceClass)
        {
            case 2:
            case 6:
            case 7:
            case 8:
            case 14:
            case 17:
            case 19:
                return true;
            default:
                return false;
        }
    }

    internal static bool IsDeviceClass2(int I_deviceClass)
    {
        return I_deviceClass == 2;
    }

    internal static bool IsDeviceClass6(int I_deviceClass)
    {
        return I_deviceClass == 6;
    }

    internal static bool IsDeviceClass14OrPreFinal7(int I_deviceClass, bool I_finalVersion)
    {
        // Class 7 counts only while I_finalVersion is false; class 14 counts in every case.
        switch (I_deviceClass)
        {
            case 7:
                return !I_finalVersion;
            case 14:
                return true;
            default:
                return false;
        }
    }

    internal static bool IsDeviceClass17Or19(int I_deviceClass)
    {
        switch (I_deviceClass)
        {
            case 17:
            case 19:
                return true;
            default:
                return false;
        }
    }

    internal static bool IsDeviceClass13(int I_deviceClass)
    {
        return I_deviceClass == 13;
    }

    internal static bool IsDeviceClass16(int I_deviceClass)
    {
        return I_deviceClass == 16;
    }

    internal static bool IsDeviceClass5(int I_deviceClass)
    {
        return I_deviceClass == 5;
    }

    internal static bool IsDeviceClass15(int I_deviceClass)
    {
        return I_deviceClass == 15;
    }

    /// <summary>
    /// The bound is inclusive, so 10 and every larger class, such as 56, pass.
    /// </summary>
    internal static bool IsDeviceClassAtLeast10(int I_deviceClass)
    {
        return I_deviceClass >= 10;
    }

    internal static bool IsDeviceClass1(int I_deviceClass)
    {
        return I_deviceClass == 1;
    }

    internal static bool IsDeviceClass10(int I_deviceClass)
    {
        return I_deviceClass == 10;
    }

    internal static bool IsDeviceClass18(int I_deviceClass)
    {
        return I_deviceClass == 18;
    }

    internal static bool IsDeviceClass21Or26(int I_deviceClass)
    {
        switch (I_deviceClass)
        {
            case 21:
            case 26:
                return true;
            default:
                return false;
        }
    }

    internal static bool IsDeviceClass27(int I_deviceClass)
    {
        return I_deviceClass == 27;
    }

    internal static bool IsDeviceClass30(int I_deviceClass)
    {
        return I_deviceClass == 30;
    }

    internal static bool IsDeviceClass30Compatible(int I_deviceClass)
    {
        return IsDeviceClass30(I_deviceClass);
    }

    internal static bool IsDeviceClassFlagG(int I_deviceClass)
    {
        return false;
    }

    internal static bool IsDeviceClass20Or25(int I_deviceClass)
    {
        switch (I_deviceClass)
        {
            case 20:
            case 25:
                return true;
            default:
                return false;
        }
    }

    internal static bool IsDeviceClass28(int I_deviceClass)
    {
        return I_deviceClass == 28;
    }

    internal static bool IsDeviceClass29(int I_deviceClass)
    {
        return I_deviceClass == 29;
    }

    internal static bool IsDeviceClass23(int I_deviceClass)
    {
        return I_deviceClass == 23;
    }

    internal static bool IsDeviceClassFlagH(int I_deviceClass)
    {
        return false;
    }

    internal static bool IsDeviceClassFlagI(int I_deviceClass)
    {
        return false;
    }

    internal static string GetLocalBufferName(int I_deviceClass)
    {
        // The range is inclusive, so only classes 51 and 52 get the larger buffer name.
        if (I_deviceClass >= 51 && I_deviceClass <= 52)
            return "Local_Buffer_600";
        return "Local_Buffer_140";
    }

    internal static unsafe int GetLocalBufferValue(DrvBaseLib.cDevData* devD)
    {
        // The class is read as two unsigned bytes at its offset, so it always lies between 0 and
        // 65535.
        int deviceClass = *(ushort*)((byte*)devD + DEV_DATA_DEVICE_CLASS_OFFSET);
        return GetVariantSetting(devD, GetLocalBufferName(deviceClass), 0);
    }

    /// <summary>
    /// All three marks are fixed values; devD is not read.
    /// </summary>
    internal static unsafe void GetAccessMarks(DrvBaseLib.cDevData* devD, int* O_maxTimespan, int* O_accessDeniedMark, int* O_doubleEntryMark)
    {
        *O_maxTimespan = 125;
        *O_accessDeniedMark = 126;
        *O_doubleEntryMark = 127;
    }

    internal static unsafe bool IsDeviceClass15WithOldFirmware(int deviceNr)
    {
        // GetDevDataRecord is called once for each field. Firmware is compared as a single packed int, so only
        // the order of the packed values decides the result.
        return *(ushort*)((byte*)GetDevDataRecord(deviceNr) + DEV_DATA_DEVICE_CLASS_OFFSET) == 15
            && *(int*)((byte*)GetDevDataRecord(deviceNr) + DEV_DATA_FIRMWARE_OFFSET) < 0x1E000F;
    }

    internal static unsafe bool HasRequiredFirmwareForClass18(int deviceNr)
    {
        // Only class 18 can fail this check, and only when its packed firmware int is below the
        // threshold; every other class returns true.
        if (IsDeviceClass18(*(ushort*)((byte*)GetDevDataRecord(deviceNr) + DEV_DATA_DEVICE_CLASS_OFFSET))
            && *(int*)((byte*)GetDevDataRecord(deviceNr) + DEV_DATA_FIRMWARE_OFFSET) < 0x210001)
            return false;
        return true;
    }

    internal static unsafe bool IsDeviceGroupD(int deviceNr)
    {
        int deviceClass = *(ushort*)((byte*)GetDevDataRecord(deviceNr) + DEV_DATA_DEVICE_CLASS_OFFSET);
        // Classes 1, 5 and 6 qualify unconditionally. Class 2 qualifies only while its packed
        // firmware int is below the threshold.
        switch (deviceClass)
        {
            case 1:
            case 5:
            case 6:
                return true;
            case 2:
                return *(int*)((byte*)GetDevDataRecord(deviceNr) + DEV_DATA_FIRMWARE_OFFSET) < 0x17000A;
            default:
                return false;
        }
    }

    internal static bool IsDeviceFlagJ(int deviceNr)
    {
        return false;
    }

    internal static bool IsDeviceClass21_26_27_30(int I_deviceClass)
    {
        return IsDeviceClass21Or26(I_deviceClass) || IsDeviceClass27(I_deviceClass) || IsDeviceClass30(I_deviceClass);
    }

    internal static bool IsDeviceClassFlagK(int I_deviceClass)
    {
        return false;
    }

    internal static string GetDeviceClassText(int I_deviceClass)
    {
        return "error";
    }

    internal static bool IsDeviceClass56(int I_deviceClass)
    {
        return I_deviceClass == 56;
    }

    internal static bool IsDeviceClass18_21_23_26_27_30(int I_deviceClass)
    {
        // Combines the helpers above, so the accepted set is 18, 21, 23, 26, 27 and 30.
        return IsDeviceClass18(I_deviceClass) || IsDeviceClass21_26_27_30(I_deviceClass) || IsDeviceClass23(I_deviceClass);
    }

    internal static bool IsDevDataFlagL(DrvBaseLib.tDevData DrvDev)
    {
        return false;
    }

    internal static bool IsDevDataFlagM(DrvBaseLib.tDevData DrvDev)
    {
        return false;
    }

    // at least one blank
    internal static string Spaces(int number)
    {
        // Spaces(3) gives three blanks. For 0 or a negative count the loop never runs, and the
        // starting blank is returned.
        string result = " ";
        for (int i = 0; i < number - 1; i++)
        {
            result = result + " ";
        }
        return result;
    }

    internal static string TabRight(int baseStrLen, string addStr, int tabAt)
    {
        // Right-aligns addStr so that it ends at column tabAt: with baseStrLen 10, "42" and tabAt
        // 20, eight blanks are added. If the text is already past tabAt, a single blank is added.
        return Spaces(tabAt - baseStrLen - addStr.Length) + addStr;
    }

    internal static string TabLeft(int baseStrLen, string addStr, int tabAt)
    {
        // Left-aligns addStr so that it starts at tabAt: with baseStrLen 10 and tabAt 20, ten
        // blanks come first.
        return Spaces(tabAt - baseStrLen) + addStr;
    }

    internal static unsafe void CopyToAnsiBuffer(string str, sbyte* buf, int maxBuf)
    {
        int length = GetStringLength(str);
        // One byte is kept for the terminator, so maxBuf 8 copies at most 7 characters.
        if (length > maxBuf - 1)
            length = maxBuf - 1;

        int i;
        for (i = 0; i < length; i++)
        {
            // The cast keeps only the low 8 bits of each UTF-16 character; no code page conversion
            // takes place.
            buf[i] = (sbyte)str[i];
        }
        buf[i] = 0;
    }

    internal static string Truncate(int maxLen, string str)
    {
        if (str.Length <= maxLen)
            return str;
        return str.Substring(0, maxLen);
    }

    internal static string PadWithZeros(int value, int digits)
    {
        string zeros = null;
        string text = ToDecimalText(value);
        // One "0" is added for each missing digit: PadWithZeros(7, 3) gives "007". A text already
        // as long as digits gets no zeros, because null concatenated with text yields text.
        for (int i = text.Length; i < digits; i++)
        {
            zeros = zeros + "0";
        }
        return zeros + text;
    }

    internal static string FormatThousands(int value)
    {
        // Worked cases: 999 gives "999", 12345 gives "12 345", and 1005 gives "1 005".
        if (value < 1000)
            return ToDecimalText(value);
        if (value < 1000000)
            return ToDecimalText(value / 1000) + " " + PadWithZeros(value % 1000, 3);
        // 1234567 splits into 1, 234 and 567 and gives "1.234 567"; the inner groups are
        // zero-padded to three digits.
        return ToDecimalText(value / 1000000) + "." + PadWithZeros(value % 1000000 / 1000, 3) + " " + PadWithZeros(value % 1000, 3);
    }

    // 6 bit packed character -> ASCII
    internal static byte DecompressChar(byte compr)
    {
        // Codes 1–10 map to 48–57 ('0'–'9'), 11–36 to 65–90 ('A'–'Z'), and 37–62 to 97–122
        // ('a'–'z'). Code 0 stays 0, and 63 gives 137.
        if (compr == 0)
            return 0;
        if (compr <= 10)
            return (byte)(compr + 47);
        if (compr <= 36)
            return (byte)(compr + 54);
        if (compr <= 62)
            return (byte)(compr + 60);
        return 137;
    }

    internal static unsafe string DecompressString(void* chrArray, byte count)
    {
        // Four bytes are the most that fit in the 32-bit packed value.
        if (count > 4)
            count = 4;

        byte* bytes = (byte*)chrArray;
        uint packed = 0;
        uint factor = 1;
        for (int i = 0; i < count; i++)
        {
            // Bytes are combined little-endian: the first byte becomes the lowest 8 bits.
            packed = packed + factor * bytes[i];
            factor = factor * 256;
        }

        string result = null;
        int charCount = count;
        // The character count follows from the bits available: 1 byte gives 1 character, 2 bytes
        // give 2, 3 bytes (24 bits) give 4, and 4 bytes (32 bits) give 5, with the top 2 bits
        // ignored.
        if (count >= 3)
            charCount++;

        for (int i = 0; i < charCount; i++)
        {
            byte chr = DecompressChar((byte)(packed & 63));
            // Zero codes are dropped instead of ending the loop. If count is 0 or every code is
            // zero, the result stays null. For example, bytes {1,0,0} decode to "0".
            if (chr != 0)
                result = result + (char)chr;
            packed = packed >> 6;
        }
        return result;
    }

    internal static string CharToString(byte chr)
    {
        // A zero byte is shown as one blank, so the output is always one character wide.
        if (chr == 0)
            return " ";
        return ((char)chr).ToString();
    }

    internal static string FormatAXTime(uint timeAX, t_AX_time timeType)
    {
        DateTime time = AXTimeToDateTime(timeAX, timeType);
        DateTime date = AXTimeToDateTime(timeAX, timeType);
        // Date and time are formatted separately, using the current culture's short patterns, and
        // joined by one blank.
        return date.ToShortDateString() + " " + time.ToShortTimeString();
    }

    internal static unsafe bool GetBit(byte* array, int Bit, int arrayBytes)
    {
        // The byte index is Bit/8 and the bit inside it is Bit&7, counted from the least
        // significant bit: Bit 10 is mask 4 in byte 1. Bits past arrayBytes read as false.
        if (Bit / 8 >= arrayBytes)
            return false;
        return (array[Bit / 8] & (1 << (Bit & 7))) > 0;
    }

    internal static unsafe void SetBit(byte* array, int Bit, bool value, int arrayBytes)
    {
        // Writes past arrayBytes are ignored without any signal.
        if (Bit / 8 >= arrayBytes)
            return;

        // Reads the byte, changes one bit and writes it back, so the other seven bits are
        // preserved.
        byte current = array[Bit / 8];
        if (value)
            current = (byte)(current | (1 << (Bit & 7)));
        else
            current = (byte)(current & ~(1 << (Bit & 7)));
        array[Bit / 8] = current;
    }

    internal static int NextMultiple(int currPos, int moduloStep)
    {
        // The result is always strictly greater than currPos: (10, 8) gives 16, and (16, 8) gives
        // 24. A moduloStep of 0 throws DivideByZeroException.
        return currPos - currPos % moduloStep + moduloStep;
    }

    internal static string ToHexString(string ASCIIStr, int sizeIncl_0)
    {
        string result = "";
        int length;
        // At most sizeIncl_0-1 characters are encoded, so "ABC" with size 3 encodes only "AB".
        if (GetStringLength(ASCIIStr) >= sizeIncl_0)
            length = sizeIncl_0 - 1;
        else
            length = GetStringLength(ASCIIStr);

        for (int i = 0; i < length; i++)
        {
            // An embedded NUL ends the encoding early.
            if ((byte)ASCIIStr[i] == 0)
                break;
            result = result + ToPaddedHex((byte)ASCIIStr[i], 2);
        }
        // "00" is always appended as the encoded terminator, so an empty string gives "00".
        return result + "00";
    }

    internal static unsafe string ToHexString(sbyte* str, int sizeIncl_0)
    {
        string result = "";
        int length;
        // strlen runs twice and needs a 0-terminated buffer. A negative char turns into a negative
        // int before ToPaddedHex is called.
        if (strlen(str) >= (uint)sizeIncl_0)
            length = sizeIncl_0 - 1;
        else
            length = (int)strlen(str);

        for (int i = 0; i < length; i++)
        {
            if (str[i] == 0)
                break;
            // Each byte becomes two hex digits through ToPaddedHex; the loop has the same length
            // limit and NUL stop as the string overload.
            result = result + ToPaddedHex(str[i], 2);
        }
        return result + "00";
    }

    /// <summary>
    /// Base moment of the current AX time scale. AXTimeToDateTime and DateTimeToAXTime count from
    /// it, while the Legacy variants count from GetAXTimeBaseLegacy.
    /// </summary>
    internal static DateTime GetAXTimeBase()
    {
        return new DateTime(2015, 1, 1, 0, 0, 0);
    }

    internal static DateTime GetAXTimeBaseLegacy()
    {
        return new DateTime(2007, 10, 29, 0, 0, 0);
    }

    internal static DateTime AXTimeToDateTimeLegacy(uint AX_time, t_AX_time timeType)
    {
        // The count is scaled to seconds by its unit: 3 QuarterHours becomes 2700 seconds. Any
        // other unit is taken as seconds already.
        double seconds = AX_time;
        if (timeType == t_AX_time.Hours)
            seconds = seconds * 3600d;
        else if (timeType == t_AX_time.QuarterHours)
            seconds = seconds * 900d;
        else if (timeType == t_AX_time.Minutes)
            seconds = seconds * 60d;

        return AddSecondsTo(seconds, GetAXTimeBaseLegacy());
    }

    internal static DateTime AXTimeToDateTime(uint AX_time, t_AX_time timeType)
    {
        // Same scaling as the legacy conversion, but measured from the current base, so one raw
        // value maps to different moments under the two schemes.
        double seconds = AX_time;
        if (timeType == t_AX_time.Hours)
            seconds = seconds * 3600d;
        else if (timeType == t_AX_time.QuarterHours)
            seconds = seconds * 900d;
        else if (timeType == t_AX_time.Minutes)
            seconds = seconds * 60d;

        return AddSecondsTo(seconds, GetAXTimeBase());
    }

    internal static uint DateTimeToAXTimeLegacy(DateTime time)
    {
        // The reverse conversion always yields seconds, whatever unit was used when the value was
        // read. The span goes through float and TruncateToInt and is then reinterpreted as uint.
        TimeSpan span = time - GetAXTimeBaseLegacy();
        return (uint)(ulong)TruncateToInt((float)span.TotalSeconds);
    }

    internal static uint DateTimeToAXTime(DateTime time)
    {
        TimeSpan span = time - GetAXTimeBase();
        return (uint)(ulong)TruncateToInt((float)span.TotalSeconds);
    }
}
