/*
 * Converts between DateTime values, OLE-automation dates and compact hex time codes counted from
 * the base returned by GetAXTimeBaseLegacy(), and parses and formats numbers, hex strings and
 * fixed-width text. ToPaddedHex writes hex digits with byte pairs in reversed order, and
 * ReadHexUShort, ReadHex24Bit and ReadHex32Bit read them back the same way, so an encoder and its
 * decoder must agree on the character count. The Recordset helpers use an int at a fixed offset in
 * native memory as a cursor into the "KlassX" table of the DataSet reached through the same
 * pointer; AddRow and the Move and typed Set methods read or write that cursor. The group-key
 * helpers keep a flag byte and six doubles in native memory to detect key changes. The connection
 * helpers store GCHandle values as ints in native memory so that SQLite objects can be found again
 * later.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Security; //SecuritySafeCritical
using System.Data.SQLite;
using System.Runtime.InteropServices;
using System.Data;

internal partial class Module1
{
    /// <summary>
    /// Byte offsets into the Recordset and cGroup memory that the pointer helpers below use: the
    /// current row index, a flag byte, an instance number and the start of the six group keys.
    /// </summary>
    private const int RecordRowIndexOffset = 12;
    private const int RecordFlagOffset = 16;
    private const int RecordInstanceOffset = 20;
    private const int GroupKeysOffset = 8;

    /// <summary>
    /// Returns a pointer to the int cursor inside a Recordset; callers dereference it to read the
    /// current row of "KlassX" or to move it.
    /// </summary>
    private static unsafe int* RowIndexOf(DrvBaseLib.Recordset* b)
    {
        return (int*)((byte*)b + RecordRowIndexOffset);
    }

    /// <summary>
    /// Converts through AXTimeToDateTime and returns the result as an OLE-automation day count with
    /// a fractional time part.
    /// </summary>
    internal static unsafe System.Double AxTimeToOADate(System.UInt32 AX_time, t_AX_time timeType)
    {
        DateTime dtmpTime = AXTimeToDateTime(AX_time, timeType);
        return dtmpTime.ToOADate();
    }
    /// <summary>
    /// Moves rawDate forward in whole periods, with seconds turned into days, until it lies at
    /// least half a period after now. Example: a period of 86400 s is 1 day; with rawDate 10.0 and
    /// now 10.2 the difference is -0.2 &lt; 0.5, giving 11.0; then 0.8 ≥ 0.5 ends the loop.
    /// </summary>
    internal static unsafe System.Double AdvanceWraparound(System.Double rawDate, System.Double now, System.UInt32 wraparoundPeriodSec)
    {
        double dblWraparoundDay = wraparoundPeriodSec;
        dblWraparoundDay /= 86400;
        while ((rawDate - now) < (dblWraparoundDay/2))
        {
            rawDate += dblWraparoundDay;
        }
        return rawDate;
    }
    /// <summary>
    /// Seconds arrive as a double, so fractional seconds are kept.
    /// </summary>
    internal static unsafe DateTime AddSecondsTo(System.Double diffSec, DateTime time0)
    {
        return time0.AddSeconds(diffSec);
    }
    /// <summary>
    /// Splits the span from the base into whole minutes, quarter hours and leftover minutes,
    /// returned through the pointers. Example: 100 minutes after the base gives diffMin 100,
    /// diffQHours from TruncateToInt(6.67) and restMin 10. diffRestSec is the seconds field of
    /// dateTime, not a remainder of the span.
    /// </summary>
    internal static unsafe void SplitQuarterHours(System.DateTime dateTime, System.Int32* diffMin, System.Int32* diffQHours, System.Int32* restMin, System.Int32* diffRestSec)
    {
        DateTime now = Module1.GetAXTimeBaseLegacy();
        TimeSpan ts = dateTime.Subtract(now);
        *diffMin = (int)ts.TotalMinutes;
        int int_QHours;
        int_QHours = TruncateToInt((float)((float)*diffMin / 15.0));
        *diffQHours = int_QHours;
        *restMin = (*diffMin % 15);
        *diffRestSec = dateTime.Second;
        return;
    }
    /// <summary>
    /// Fills the same out values as SplitQuarterHours but encodes only the quarter-hour count, as 6
    /// byte-reversed hex digits. ParseQuarterTime reads such a count back with ReadHex24Bit.
    /// </summary>
    internal static unsafe System.String FormatQuarterHours(System.DateTime dateTime, System.Int32* diffMin, System.Int32* diffQHours, System.Int32* restMin, System.Int32* diffRestSec)
    {
        SplitQuarterHours(dateTime, diffMin, diffQHours, restMin, diffRestSec);
        return Module1.ToPaddedHex(*diffQHours, 6);
    }
    /// <summary>
    /// Whole hours from the base to tm, with TotalHours narrowed to float before TruncateToInt; the
    /// result is negative when tm lies before the base.
    /// </summary>
    internal static unsafe System.Int32 HoursFromBase(DateTime tm)
    {
        Int32 i24Bit;
        DateTime dtNow;
        TimeSpan timeToSendNow;
        timeToSendNow = new System.TimeSpan();
        dtNow = GetAXTimeBaseLegacy();
        timeToSendNow = tm.Subtract(dtNow);
        i24Bit = TruncateToInt((float)timeToSendNow.TotalHours);
        return i24Bit;
    }
    /// <summary>
    /// Encodes HoursFromBase as 5 hex digits. ToPaddedHex turns the last four digits into two
    /// reversed byte pairs and appends the leading digit, so 0x12345 becomes "45231".
    /// </summary>
    internal static unsafe System.String FormatHoursFromBase(DateTime tm)
    {
        Int32 i24Bit;
        i24Bit = Module1.HoursFromBase(tm);
        return Module1.ToPaddedHex(i24Bit, 5);
    }

    /// <summary>
    /// Returns base + 900 s per quarter hour + 60 s per minute digit. Example: "5020000" reads
    /// chars 6-7, 4-5 and 2-3 as "000002", which is 2 quarter hours; char 1 '5' adds 5 minutes,
    /// giving the base + 35 min.
    /// </summary>
    internal static unsafe System.DateTime ParseQuarterTime(System.String svTime)
    {
        DateTime result = new DateTime();
        DateTime baseTime;
        int int_HHmm_0_95;
        // Chars 2-7 are a little-endian 24-bit count of quarter hours (900 s) after the base from
        // GetAXTimeBaseLegacy(). Char 1 is a single hex digit of extra minutes.
        int_HHmm_0_95 = Module1.ReadHex24Bit(svTime, 2);
        baseTime = GetAXTimeBaseLegacy();
        result = Module1.AddSecondsTo(int_HHmm_0_95 * 900, baseTime);
        // MidString is 1-based, so this takes the first character as a hex minute digit.
        result = Module1.AddSecondsTo((System.Double)(Module1.ParseInteger("0x" + MidString(svTime, 1, 1))) * 60, result);
        return result;
    }
    /// <summary>
    /// Whole days until dueDate, clamped at 0, plus (days since the base mod 256) - 33. Example:
    /// due in 10.5 days gives 10; if now is 300 days after the base, 300 % 256 = 44 and 44 - 33 =
    /// 11, so the result is 21.
    /// </summary>
    internal static unsafe System.Int32 DaysUntilDue(System.Double dueDate)
    {
        Int32 days;
        TimeSpan ts = new TimeSpan();
        Int32 int_CapBaseLocked, int_BaseSubDay;
        ts = new TimeSpan();
        DateTime now = DateTime.Now;
        ts = System.DateTime.FromOADate(dueDate) - now;
        // The cast truncates toward zero, so a date that passed less than a day ago gives 0 even
        // before the clamp.
        days = ((Int32)ts.TotalDays);
        if (days < 0) days = 0;
        DateTime tEnd = GetAXTimeBaseLegacy();
        ts = System.DateTime.Now - tEnd;
        // Whole days since the base from GetAXTimeBaseLegacy() are taken modulo 256. A C# remainder keeps the
        // sign, so this is negative if now lies before the base.
        int_CapBaseLocked =((Int32)ts.TotalDays) % 256;
        int_BaseSubDay = int_CapBaseLocked - 33;
        days = int_BaseSubDay + days; 
        return days;
    }
    /// <summary>
    /// Hours from the base to three hours before the due date, with the same truncation as
    /// HoursFromBase.
    /// </summary>
    internal static unsafe System.Int32 HoursBeforeWithMargin(System.Double dueDate)
    {
        DateTime localMinLimit = System.DateTime.FromOADate(dueDate);
        Int32 CapBaseLocked;
        CapBaseLocked = HoursFromBase(AddSecondsTo(-10800.0, localMinLimit)); //-3 hours;
        return CapBaseLocked;
    }
    /// <summary>
    /// Chars 3-6 are a byte-reversed 16-bit value, which is shifted left by one hex digit, with
    /// char 1 as the new low digit, to form the quarter-hour count; char 2 is the extra minutes
    /// digit. Example: "2A3412" gives 0x1234 * 16 + 2 = 74562 quarter hours plus 10 minutes.
    /// </summary>
    internal static unsafe System.DateTime ParseTimeField(System.String svTime)
    {
        DateTime result = new DateTime();
        DateTime baseTime;

        Int32 int_HHmm_0_95_0_23;
        int_HHmm_0_95_0_23 = Module1.ReadHexUShort(svTime, 3) * 16 + Module1.ParseInteger("0x" + MidString(svTime, 1, 1));
        baseTime = GetAXTimeBaseLegacy();
        result = Module1.AddSecondsTo(int_HHmm_0_95_0_23 * 900, baseTime);
        result = Module1.AddSecondsTo((System.Double)(Module1.ParseInteger("0x" + MidString(svTime, 2, 1))) * 60, result);
        return result;
    }
    /// <summary>
    /// The digit orders of ToPaddedHex and ParseTimeField line up so that the top 20 bits are
    /// quarter hours and the low nibble is minutes. For 0x123456, the padded text "123456" is
    /// reversed to "563412", which decodes as 0x12345 quarter hours plus 6 minutes.
    /// </summary>
    internal static unsafe System.Double ToOADateFrom24Bit(System.UInt32 SVTime24Bit)
    {
        System.DateTime time = Module1.ParseTimeField(ToPaddedHex((int)SVTime24Bit, 6));
        return time.ToOADate();
    }
    /// <summary>
    /// Reads svTime through ParseHexValue, as plain hex for up to 2 chars and byte-reversed for
    /// longer text, and adds that many hours to the base.
    /// </summary>
    internal static unsafe System.DateTime DateFromHourOffset(System.String svTime)
    {
        DateTime result = new DateTime();
        result = new System.DateTime();
        DateTime baseTime;
        Int32 int_mm;
        int_mm = ((Int32)ParseHexValue(svTime));
        baseTime = GetAXTimeBaseLegacy();
        result = Module1.AddSecondsTo((int_mm * 3600), baseTime);
        return result;
    }

    /// <summary>
    /// Same as the string overload, but the hour count is given as a number.
    /// </summary>
    internal static unsafe System.DateTime DateFromHourOffset(System.UInt32 svTime)
    {
        DateTime result = new DateTime();
        result = new System.DateTime();
        DateTime baseTime;
        Int32 int_mm;
        int_mm = ((Int32)svTime);
        baseTime = GetAXTimeBaseLegacy();
        result = Module1.AddSecondsTo((int_mm * 3600), baseTime);
        return result;
    }
    /// <summary>
    /// Concatenates the first four chars of a 5-digit hour offset, the decimal value of one span
    /// digit times 8, the offset's fifth char and the first four span chars. Dates in years before
    /// 2007 count as unset. Example: an offset of 0x12345 gives "45231", and a span of 32 hours
    /// gives ToPaddedHex(32,6) = "200000", whose fifth char '0' gives "0"; the code is then "4523"
    /// + "0" + "1" + "2000".
    /// </summary>
    internal static unsafe System.String BuildValidityCode(System.DateTime Expiry, System.DateTime ValidFrom)
    {
        String str_Curwhole10Mtsay = null;
        String str_NTMuste;
        str_Curwhole10Mtsay = null;
        String code;
        str_Curwhole10Mtsay = null;
        TimeSpan tF;
        tF = new TimeSpan();
        // When both dates are unset, the code is the empty string.
        if (Expiry.Year < 2007 && ValidFrom.Year < 2007)
        {
            code = "";
        }
        else
        {
            if (ValidFrom.Year < 2007)
            {
                // Only Expiry is set: the offset comes from Expiry and the span runs from the
                // current time to Expiry.
                str_NTMuste = FormatHoursFromBase(Expiry);
                DateTime now = System.DateTime.Now;
                tF = Expiry - now;
                str_Curwhole10Mtsay = Module1.ToPaddedHex((Int32)tF.TotalHours, 6);
            }
            else if (Expiry.Year < 2007)
            {
                // Only ValidFrom is set: the offset comes from ValidFrom and the span is a fixed
                // "00000", so its fifth char contributes "0".
                str_NTMuste = FormatHoursFromBase(ValidFrom);
                str_Curwhole10Mtsay = "00000";
            }
            else    
            {
                // Both dates are set: the span is the whole number of hours from ValidFrom to
                // Expiry.
                str_NTMuste = FormatHoursFromBase(Expiry);
                tF = Expiry - ValidFrom;
                str_Curwhole10Mtsay = Module1.ToPaddedHex((Int32)tF.TotalHours, 6);
            }
            code = MidString(str_NTMuste, 1, 4) + ToDecimalText(ParseInteger(MidString(str_Curwhole10Mtsay, 5, 1)) * 8)
                + MidString(str_NTMuste, 5, 1) + MidString(str_Curwhole10Mtsay, 1, 4);
        }
        return code;
    }
    internal static unsafe System.Int32 CheckSumBytes(byte* data, System.Int32 length)
    {
        return 0;
    }
    /// <summary>
    /// Writes two upper-case hex digits per byte in buffer order; for a length of 0 or less, the
    /// loop never runs and null is returned.
    /// </summary>
    internal static unsafe System.String BytesToHex(byte* HexBuf, System.Int32 HexLength)
    {
        string hex = null;
        for (int i = 0; i < HexLength; i++)
        {
            hex = hex + string.Format("{0:X2}", HexBuf[i] & 0xFF);
        }
        return hex;
    }
    /// <summary>
    /// Plain decimal text; ToHexString uses this to build its width specifier.
    /// </summary>
    internal static System.String ToDecimalText(System.UInt32 value)
    {
        return string.Format("{0:D}", value);
    }
    internal static System.String ToDecimalText(System.Int32 value)
    {
        return string.Format("{0:D}", value);
    }
    /// <summary>
    /// Scientific notation with six decimals and a three-digit exponent, e.g. 1234.5 gives
    /// "1.234500E+003"; the comma replacement keeps a dot even where the culture's decimal
    /// separator is a comma.
    /// </summary>
    internal static System.String ToExponentText(System.Double value)
    {
        string valueS = null;
        valueS = string.Format("{0:E}", value);
        string tmp = valueS.Replace(",", ".");
        return tmp;
    }
    /// <summary>
    /// Lower case, unlike bool.ToString(), which gives "True" or "False".
    /// </summary>
    internal static System.String BoolToText(bool value)
    {
        string text;
        if (value)
        {
            text = "true";
        }
        else
        {
            text = "false";
        }
        return text;
    }
    /// <summary>
    /// A 1-based substring: a start of 0 or less, or one past the end, gives "", and len is clipped
    /// to the end of the string. Example: ("ABCDE", 4, 5) clips len to 2 and returns "DE".
    /// </summary>
    internal static System.String MidString(System.String str, System.Int32 start, System.Int32 len)
    {
        string part;
        if (start <= 0)
        {
            part = "";
        }
        else if (start > str.Length)
        {
            part = "";
        }
        else
        {
            // This clip lets callers pass a very large len to mean "up to the end", as ToPaddedHex
            // does.
            if (start + len - 1 > str.Length)
            {
                len = str.Length - start + 1;
            }
            part = str.Substring(start - 1, len);
        }
        return part;
    }
    /// <summary>
    /// Unlike MidString, index is 0-based. Returns 0-15 for 0-9 and A-F in either case and 0xFF for
    /// any other character; HexToBytes treats 0xFF as a failure.
    /// </summary>
    internal static System.Int32 HexDigitValue(System.String str, System.Int32 index)
    {
        sbyte ch = (sbyte)char.ToUpper(str[index]);
        int digit;
        if (ch >= 0x30 && ch <= 0x39)
        {
            digit = ch - 0x30;
        }
        else if (ch >= 0x41 && ch <= 0x46)
        {
            digit = ch - 0x41 + 0xA;
        }
        else
        {
            digit = 0xFF;
        }
        return digit;
    }
    /// <summary>
    /// Text that is empty or only has trailing NUL chars gives 0, and "0x" with nothing after it
    /// also gives 0. Decimal text is read twice under the current culture, once as is and once with
    /// dots turned into commas, and the result with the smaller magnitude wins. Example: "1.5" in a
    /// comma culture is read as 15 and then as 1.5, which rounds to 2, so 2 is returned; in a dot
    /// culture it is read as 1.5 and then as 15, so 2 is also returned.
    /// </summary>
    internal static System.Int32 ParseInteger(System.String str)
    {
        int result, commaValue, dotValue;
        char[] trimChars;
        int hexValue = 0;
        trimChars = new char[1];
        trimChars[0] = '\0';
        if (str.TrimEnd(trimChars) == "")
        {
            result = 0;
        }
        else if (MidString(str, 1, 2).ToLower() != "0x")
        {
            dotValue = System.Convert.ToInt32(System.Convert.ToDouble(str));
            str = str.Replace(".", ",");
            commaValue = System.Convert.ToInt32(System.Convert.ToDouble(str));
            if (abs(dotValue) < abs(commaValue))
            {
                result = dotValue;
            }
            else
            {
                result = commaValue;
            }
        }
        else
        {
            if (GetStringLength(str) > 2)
            {
                // Convert.ToInt32 with base 16 accepts the leading "0x" itself; eight digits with
                // the top bit set come back as a negative int.
                hexValue = System.Convert.ToInt32(str, 16);
            }
            result = hexValue;
        }
        return result;
    }
    /// <summary>
    /// Trailing NULs are trimmed, and empty text gives 0. Hex text is sign-extended to 16 digits: a
    /// first digit of '8' or above, letters included, pads with 'f', so "0x80" becomes -128; any
    /// other first digit pads with '0'. A failed TryParse leaves 0.
    /// </summary>
    internal static System.Int64 ParseLong(System.String valStr)
    {
        char padChar;
        long result;
        char[] trimChars = new char[1];
        trimChars[0] = '\0';
        valStr = valStr.TrimEnd(trimChars);
        if (valStr == "")
        {
            result = 0L;
        }
        else
        {
            long parsed;
            if (valStr.StartsWith("0x", System.StringComparison.OrdinalIgnoreCase))
            {
                if (valStr[2] >= '8')
                {
                    padChar = 'f';
                }
                else
                {
                    padChar = '0';
                }
                long.TryParse(valStr.Substring(2).PadLeft(16, padChar), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out parsed);
            }
            else
            {
                long.TryParse(valStr, out parsed);
            }
            result = parsed;
        }
        return result;
    }
    /// <summary>
    /// Empty text is false; otherwise Convert.ToInt32 is used, so unlike ParseInteger there is no
    /// hex and no decimal-point handling, and any nonzero value is true.
    /// </summary>
    internal static bool ParseBool(System.String str)
    {
        bool result;
        if (str == "")
        {
            result = false;
        }
        else
        {
            int value = System.Convert.ToInt32(str);
            if (value != 0)
            {
                result = true;
            }
            else
            {
                result = false;
            }
        }
        return result;
    }
    /// <summary>
    /// With places 0 the hex is as short as possible; with -1 the width is rounded up to an even
    /// digit count, so 0xABC gives "0ABC"; with any other value the hex is zero-padded to that
    /// width, and longer hex is not cut.
    /// </summary>
    internal static System.String ToHexString(System.UInt64 value, System.Int32 places)
    {
        string format = null;
        string text = null;
        format = "{0:X}";
        if (places != 0)
        {
            if (-1 == places)
            {
                text = string.Format(format, value);
                places = text.Length;
                if (text.Length % 2 != 0)
                {
                    places += 1;
                }
            }
            format = "{0:X" + ToDecimalText(places) + "}";
        }
        return string.Format(format, value);
    }
    /// <summary>
    /// Negative values format as their 32-bit two's complement, e.g. -1 gives "FFFFFFFF".
    /// </summary>
    internal static System.String ToHexString(System.Int32 value, System.Int32 places)
    {
        string format = null;
        string text = null;
        format = "{0:X}";
        if (places != 0)
        {
            if (-1 == places)
            {
                text = string.Format(format, value);
                places = text.Length;
                if (text.Length % 2 != 0)
                {
                    places += 1;
                }
            }
            format = "{0:X" + ToDecimalText(places) + "}";
        }
        return string.Format(format, value);
    }
    /// <summary>
    /// Returns the trimmed n-th field, counting from 1; an n of 1 or less gives the first field. A
    /// start of 0 from FindStringPosition means the field is missing, so "" is returned. Example:
    /// ("a, b ,c", 2, ",") gives "b".
    /// </summary>
    internal static System.String GetDelimitedField(System.String str, System.Int32 n, System.String delimiter)
    {
        int start = 1;
        int end;
        for (int field = 1; field < n; field++)
        {
            start = FindStringPosition(start, str, delimiter);
            if (start == 0)
            {
                return "";
            }
            start += 1;
        }
        end = FindStringPosition(start, str, delimiter);
        // When no delimiter follows, the last field runs to the end of the string.
        if (end <= 0)
        {
            end = GetStringLength(str) + 1;
        }
        return MidString(str, start, end - start).Trim();
    }
    /// <summary>
    /// Returns -1 for an empty or missing comma field; otherwise ParseInteger applies, so "0x" hex
    /// is accepted.
    /// </summary>
    internal static System.Int32 GetFieldInt(System.String str, System.Int32 n)
    {
        string field = null;
        field = GetDelimitedField(str, n, ",");
        int value;
        if (field == "")
        {
            value = -1;
        }
        else
        {
            value = ParseInteger(field);
        }
        return value;
    }
    /// <summary>
    /// Reads two hex chars at a 1-based position; the cast keeps the low 8 bits.
    /// </summary>
    internal static byte ReadHexByte(System.String str, System.Int32 pos)
    {
        string hex = null;
        hex = MidString(str, pos, 2);
        int value = ParseInteger("0x" + hex);
        return (byte)value;
    }
    /// <summary>
    /// Reads four chars as two bytes, low byte first, so "3412" gives 0x1234.
    /// </summary>
    internal static System.UInt16 ReadHexUShort(System.String str, System.Int32 pos)
    {
        int value;
        string hex = null;
        hex = MidString(str, pos + 2, 2) + MidString(str, pos, 2);
        value = ParseInteger("0x" + hex);
        if (value < 0)
        {
            value = 0x8000 - value;
        }
        return (ushort)value;
    }
    /// <summary>
    /// Text of up to 2 chars is read as plain hex; 3-4, 5-6 and 7-8 chars are read as byte-reversed
    /// 16-, 24- and 32-bit values, and anything longer gives 0. With odd lengths MidString returns
    /// a short last piece, so "123" reads as "3" + "12", which is 0x312.
    /// </summary>
    internal static System.UInt32 ParseHexValue(System.String str)
    {
        uint value;
        if (GetStringLength(str) <= 2)
        {
            value = (uint)ParseInteger("0x" + str);
        }
        else if (GetStringLength(str) <= 4)
        {
            value = ReadHexUShort(str, 1);
        }
        else if (GetStringLength(str) <= 6)
        {
            value = (uint)ReadHex24Bit(str, 1);
        }
        else if (GetStringLength(str) <= 8)
        {
            // A negative int from ReadHex32Bit keeps its bit pattern when cast to uint.
            value = (uint)ReadHex32Bit(str, 1);
        }
        else
        {
            value = 0u;
        }
        return value;
    }
    /// <summary>
    /// Reads six chars, lowest byte first, so "563412" gives 0x123456.
    /// </summary>
    internal static System.Int32 ReadHex24Bit(System.String str, System.Int32 pos)
    {
        int value;
        string hex = null;
        hex = MidString(str, pos + 4, 2) + MidString(str, pos + 2, 2) + MidString(str, pos, 2);
        value = ParseInteger("0x" + hex);
        if (value < 0)
        {
            value = 0x800000 - value;
        }
        return value;
    }
    /// <summary>
    /// Reads eight chars, lowest byte first; when the top bit is set, the result is negative.
    /// </summary>
    internal static System.Int32 ReadHex32Bit(System.String str, System.Int32 pos)
    {
        string hex = null;
        hex = MidString(str, pos + 6, 2) + MidString(str, pos + 4, 2) + MidString(str, pos + 2, 2) + MidString(str, pos, 2);
        return ParseInteger("0x" + hex);
    }
    /// <summary>
    /// Zero-pads the hex to Chars digits and keeps only the last Chars digits if the hex is longer.
    /// It then emits byte pairs from the right end leftward, and for odd Chars the single leading
    /// digit goes last. Examples: 0x1234 with Chars 4 gives "3412"; 0x12345 with Chars 4 is cut to
    /// "2345" and gives "4523".
    /// </summary>
    internal static System.String ToPaddedHex(System.Int32 Zahl, System.Int32 Chars)
    {
        string padded = null;
        string reversed = null;
        string hex = ToHexString(Zahl, 0);
        int pos = Chars;
        // Adds one '0' for each digit the hex lacks below Chars.
        while (pos >= GetStringLength(hex) + 1)
        {
            padded = padded + "0";
            pos -= 1;
        }
        padded = padded + hex;
        if (GetStringLength(padded) > Chars)
        {
            // Keeps the rightmost Chars digits.
            padded = MidString(padded, GetStringLength(padded) + 1 - Chars, 1073741823);
        }
        pos = Chars - 1;
        while (pos >= 1)
        {
            reversed = reversed + MidString(padded, pos, 2);
            pos -= 2;
        }
        if (Chars % 2 == 1)
        {
            reversed = reversed + MidString(padded, 1, 1);
        }
        return reversed;
    }
    /// <summary>
    /// Same digit layout as the Int32 overload, for 64-bit values.
    /// </summary>
    internal static System.String ToPaddedHex(System.UInt64 Zahl, System.Int32 Chars)
    {
        string padded = null;
        string reversed = null;
        string hex = ToHexString(Zahl, 0);
        int pos = Chars;
        while (pos >= GetStringLength(hex) + 1)
        {
            padded = padded + "0";
            pos -= 1;
        }
        padded = padded + hex;
        if (GetStringLength(padded) > Chars)
        {
            padded = MidString(padded, GetStringLength(padded) + 1 - Chars, 1073741823);
        }
        pos = Chars - 1;
        while (pos >= 1)
        {
            reversed = reversed + MidString(padded, pos, 2);
            pos -= 2;
        }
        if (Chars % 2 == 1)
        {
            reversed = reversed + MidString(padded, 1, 1);
        }
        return reversed;
    }
    /// <summary>
    /// Writes two hex digits per byte in buffer order; with Chars 2 a single pair is not reordered.
    /// For lenBytes 0 the result is null.
    /// </summary>
    internal static unsafe System.String BytesToHexString(byte* bytes, System.UInt16 lenBytes)
    {
        string hex = null;
        for (int i = 0; i < lenBytes; i++)
        {
            hex = hex + ToPaddedHex(bytes[i], 2);
        }
        return hex;
    }
    /// <summary>
    /// Decodes digit pairs into byteBuf and returns the byte count. Odd length, a null buffer, a
    /// buffer that is too small or any non-hex char returns 0, and so does an empty string. On a
    /// bad digit, the bytes before it have already been written.
    /// </summary>
    internal static unsafe System.Int32 HexToBytes(System.String hexStr, byte* byteBuf, System.Int32 maxBufLen)
    {
        int pos;
        int count;
        byte digit;
        if (hexStr.Length % 2 != 0 || byteBuf == null || maxBufLen < hexStr.Length / 2)
        {
            return 0;
        }
        pos = 0;
        count = 0;
        while (pos < hexStr.Length)
        {
            digit = (byte)HexDigitValue(hexStr, pos);
            pos += 1;
            if (0xFF == digit)
            {
                return 0;
            }
            // The first digit of each pair is the high nibble.
            byteBuf[count] = (byte)(digit << 4);
            digit = (byte)HexDigitValue(hexStr, pos);
            pos += 1;
            if (0xFF == digit)
            {
                return 0;
            }
            byteBuf[count] = (byte)(byteBuf[count] | digit);
            count += 1;
        }
        return count;
    }
    /// <summary>
    /// Puts enough spaces between the strings to reach width, with at least 3; e.g. "ab", "cd" and
    /// 10 give 6 spaces. Because MidString clips, the gap cannot exceed the length of the spaces
    /// literal.
    /// </summary>
    internal static System.String JoinPaddedWidth(System.String str1, System.String str2, System.Int32 width)
    {
        int gap;
        string spaces = null;
        spaces = "                                                                            ";
        gap = width - GetStringLength(str1) - GetStringLength(str2);
        if (gap < 3)
        {
            gap = 3;
        }
        return str1 + MidString(spaces, 1, gap) + str2;
    }
    /// <summary>
    /// Pads only str1 to width, with at least 3 spaces, regardless of str2's length; e.g. "ab" with
    /// width 10 gets 8 spaces.
    /// </summary>
    internal static System.String JoinRightPadded(System.String str1, System.String str2, System.Int32 width)
    {
        int gap;
        string spaces = null;
        spaces = "                                                                            ";
        gap = width - GetStringLength(str1);
        if (gap < 3)
        {
            gap = 3;
        }
        return str1 + MidString(spaces, 1, gap) + str2;
    }
    /// <summary>
    /// Copies the NUL-terminated native string and passes it on with the flags and instance number.
    /// </summary>
    internal static unsafe void ProcessPath(sbyte* Path, bool isADS, bool isADSlocal, System.Int32 Inst)
    {
        string path = null;
        path = new string(Path);
        OpenDatabaseFile(path, isADS, isADSlocal, Inst);
    }
    /// <summary>
    /// Turns CR, LF and tab into visible two-char sequences, so each table line stays on one line
    /// and column widths count them.
    /// </summary>
    internal static System.String EscapeControlChars(System.String str)
    {
        str = str.Replace("\r", "\\r");
        str = str.Replace("\n", "\\n");
        str = str.Replace("\t", "\\t");
        return str;
    }
    /// <summary>
    /// Pads to colWidths[colum] only when seperatorStr is null and colWidths is present; otherwise
    /// seperatorStr is appended, and a null adds nothing.
    /// </summary>
    internal static unsafe System.String PadColumn(System.String text, System.String seperatorStr, System.Int32* colWidths, System.Int32 colum)
    {
        string cell;
        if (seperatorStr != null || colWidths == null)
        {
            cell = text + seperatorStr;
        }
        else
        {
            cell = text.PadRight(colWidths[colum]);
        }
        return cell;
    }
    /// <summary>
    /// Renders a header line of bracketed column names, then a line of type names in parentheses
    /// without "System.", then one line per row; each line is trimmed at the end and ends with
    /// CRLF. A null separator switches to fixed-width columns.
    /// </summary>
    internal static unsafe System.String TableToText(System.Data.DataTable table, System.String seperatorStr)
    {
        int* colWidths = null;
        string result = "";
        string line;
        int columnCount = table.Columns.Count;
        int rowCount = table.Rows.Count;
        if (seperatorStr == null)
        {
            // Four bytes per int width; the block is handed back to ReleaseBlock at the end.
            colWidths = (int*)AllocateBlock((uint)(columnCount * 4));
            // The last column gets width 0, so PadRight leaves it unpadded and the width loop
            // below skips it.
            colWidths[columnCount - 1] = 0;
            for (int col = 0; col < columnCount - 1; col++)
            {
                // The header appears as "[name]", so + 3 leaves one trailing space; cells get + 1
                // for the same reason.
                colWidths[col] = EscapeControlChars(table.Columns[col].ToString()).Length + 3;
                for (int row = 0; row < rowCount; row++)
                {
                    int width = EscapeControlChars(table.Rows[row][col].ToString()).Length + 1;
                    if (colWidths[col] < width)
                    {
                        colWidths[col] = width;
                    }
                }
            }
        }
        line = "";
        for (int col = 0; col < columnCount; col++)
        {
            line = line + PadColumn("[" + EscapeControlChars(table.Columns[col].ToString()) + "]", seperatorStr, colWidths, col);
        }
        result = result + line.TrimEnd() + "\r\n";
        line = "";
        for (int col = 0; col < columnCount; col++)
        {
            string cell = PadColumn("(" + table.Columns[col].DataType.FullName.Replace("System.", "") + ")", seperatorStr, colWidths, col);
            if (colWidths != null)
            {
                int width = colWidths[col];
                if (width > 0)
                {
                    // Cuts the type name to the column width, so it cannot push later columns
                    // right; a width of 0 leaves the last column uncut.
                    cell = cell.Substring(0, width);
                }
            }
            line = line + cell;
        }
        result = result + line.TrimEnd() + "\r\n";
        for (int row = 0; row < rowCount; row++)
        {
            line = "";
            for (int col = 0; col < columnCount; col++)
            {
                line = line + PadColumn(EscapeControlChars(table.Rows[row][col].ToString()), seperatorStr, colWidths, col);
            }
            result = result + line.TrimEnd() + "\r\n";
        }
        if (colWidths != null)
        {
            ReleaseBlock(colWidths);
        }
        return result;
    }
    internal static void ReservedStub(System.String text)
    {
    }
    /// <summary>
    /// Writes the instance number into the int at RecordInstanceOffset.
    /// </summary>
    internal static unsafe void SetRecordInstance(DrvBaseLib.Recordset* b, System.Int32 Inst)
    {
        *(int*)((byte*)b + RecordInstanceOffset) = Inst;
    }
    internal static unsafe System.Data.DataSet GetDataSet(DrvBaseLib.Recordset* b)
    {
        // The Recordset address itself is used as the DataSetHandle.
        return GetDataSetFromPointer((DataSetHandle*)b);
    }
    /// <summary>
    /// NZ is returned when GetFieldText yields empty text.
    /// </summary>
    internal static unsafe System.String GetStringField(DrvBaseLib.Recordset* b, System.String name, System.String NZ)
    {
        string value = GetFieldText(b, name);
        string result;
        if (value == "")
        {
            result = NZ;
        }
        else
        {
            result = value;
        }
        return result;
    }
    /// <summary>
    /// Parses the field text with DateTime.Parse under the current culture and returns an
    /// OLE-automation date; empty text gives NZ.
    /// </summary>
    internal static unsafe System.Double GetDateField(DrvBaseLib.Recordset* b, System.String name, System.Double NZ)
    {
        string value = GetFieldText(b, name);
        double result;
        if (value == "")
        {
            result = NZ;
        }
        else
        {
            System.DateTime date = System.DateTime.Parse(value);
            result = date.ToOADate();
        }
        return result;
    }
    /// <summary>
    /// Goes through ParseInteger, so hex with "0x" and the dot/comma rules apply.
    /// </summary>
    internal static unsafe System.Int32 GetIntField(DrvBaseLib.Recordset* b, System.String name, System.Int32 NZ)
    {
        string value = GetFieldText(b, name);
        int result;
        if (value == "")
        {
            result = NZ;
        }
        else
        {
            result = ParseInteger(value);
        }
        return result;
    }
    /// <summary>
    /// Writes to the cursor's row, which must be a valid index into "KlassX"; DataRowCollection
    /// throws when it is not.
    /// </summary>
    internal static unsafe void SetStringField(DrvBaseLib.Recordset* b, System.String name, System.String value)
    {
        GetDataSetFromHandle((DataSetHandle*)b).Tables["KlassX"].Rows[*RowIndexOf(b)][name] = value;
    }
    internal static unsafe void SetIntField(DrvBaseLib.Recordset* b, System.String name, System.Int32 value)
    {
        GetDataSetFromHandle((DataSetHandle*)b).Tables["KlassX"].Rows[*RowIndexOf(b)][name] = value;
    }
    internal static unsafe void SetFloatField(DrvBaseLib.Recordset* b, System.String name, System.Single value)
    {
        GetDataSetFromHandle((DataSetHandle*)b).Tables["KlassX"].Rows[*RowIndexOf(b)][name] = value;
    }
    internal static unsafe void SetBoolField(DrvBaseLib.Recordset* b, System.String name, bool value)
    {
        GetDataSetFromHandle((DataSetHandle*)b).Tables["KlassX"].Rows[*RowIndexOf(b)][name] = value;
    }
    internal static unsafe void SetDoubleField(DrvBaseLib.Recordset* b, System.String name, System.Double value)
    {
        GetDataSetFromHandle((DataSetHandle*)b).Tables["KlassX"].Rows[*RowIndexOf(b)][name] = value;
    }
    /// <summary>
    /// Any nonzero ParseInteger value is true; empty text gives NZ.
    /// </summary>
    internal static unsafe bool GetBoolField(DrvBaseLib.Recordset* b, System.String name, bool NZ)
    {
        string value = GetFieldText(b, name);
        bool result;
        if (value == "")
        {
            result = NZ;
        }
        else
        {
            result = ParseInteger(value) != 0;
        }
        return result;
    }
    /// <summary>
    /// Empty text gives NZ; otherwise the stored object is unboxed as double and then narrowed, so
    /// the column must hold a double.
    /// </summary>
    internal static unsafe System.Single GetFloatField(DrvBaseLib.Recordset* b, System.String name, System.Single NZ)
    {
        float result;
        string value = GetFieldText(b, name);
        if (value == "")
        {
            result = NZ;
        }
        else
        {
            result = (float)(double)GetDataSetFromHandle((DataSetHandle*)b).Tables["KlassX"].Rows[*RowIndexOf(b)][name];
        }
        return result;
    }
    /// <summary>
    /// Same unboxing rule as GetFloatField: the column must hold a double.
    /// </summary>
    internal static unsafe System.Double GetDoubleField(DrvBaseLib.Recordset* b, System.String name, System.Double NZ)
    {
        double result;
        string value = GetFieldText(b, name);
        if (value == "")
        {
            result = NZ;
        }
        else
        {
            result = (double)GetDataSetFromHandle((DataSetHandle*)b).Tables["KlassX"].Rows[*RowIndexOf(b)][name];
        }
        return result;
    }
    /// <summary>
    /// Appends a row with no values supplied and moves the cursor onto it.
    /// </summary>
    internal static unsafe void AddRow(DrvBaseLib.Recordset* b)
    {
        System.Data.DataRowCollection rows;
        GetDataSetFromHandle((DataSetHandle*)b).Tables["KlassX"].Rows.Add(new object[0]);
        rows = GetDataSetFromHandle((DataSetHandle*)b).Tables["KlassX"].Rows;
        *RowIndexOf(b) = rows.Count - 1;
    }
    internal static unsafe void BeginRowEdit(DrvBaseLib.Recordset* b)
    {
        GetDataSetFromHandle((DataSetHandle*)b).Tables["KlassX"].Rows[*RowIndexOf(b)].BeginEdit();
    }
    /// <summary>
    /// Only increments; call IsEndOfFile before reading the new row.
    /// </summary>
    internal static unsafe void MoveNext(DrvBaseLib.Recordset* b)
    {
        *RowIndexOf(b) = *RowIndexOf(b) + 1;
    }
    /// <summary>
    /// Can move the cursor to -1, which IsEndOfFile does not report.
    /// </summary>
    internal static unsafe void MovePrevious(DrvBaseLib.Recordset* b)
    {
        *RowIndexOf(b) = *RowIndexOf(b) - 1;
    }
    /// <summary>
    /// Sets row 0 even on an empty table, where IsEndOfFile then returns true.
    /// </summary>
    internal static unsafe void MoveFirst(DrvBaseLib.Recordset* b)
    {
        *RowIndexOf(b) = 0;
    }
    /// <summary>
    /// Sets the cursor to -1 on an empty table.
    /// </summary>
    internal static unsafe void MoveLast(DrvBaseLib.Recordset* b)
    {
        System.Data.DataRowCollection rows;
        rows = GetDataSetFromHandle((DataSetHandle*)b).Tables["KlassX"].Rows;
        *RowIndexOf(b) = rows.Count - 1;
    }
    /// <summary>
    /// True once the cursor is at or past the row count.
    /// </summary>
    internal static unsafe bool IsEndOfFile(DrvBaseLib.Recordset* b)
    {
        System.Data.DataRowCollection rows;
        rows = GetDataSetFromHandle((DataSetHandle*)b).Tables["KlassX"].Rows;
        bool endOfFile;
        if (*RowIndexOf(b) >= rows.Count)
        {
            endOfFile = true;
        }
        else
        {
            endOfFile = false;
        }
        return endOfFile;
    }
    internal static unsafe System.Int32 GetRowCount(DrvBaseLib.Recordset* b)
    {
        System.Data.DataRowCollection rows;
        rows = GetDataSetFromHandle((DataSetHandle*)b).Tables["KlassX"].Rows;
        return rows.Count;
    }
    /// <summary>
    /// True when the byte at RecordFlagOffset is 0.
    /// </summary>
    internal static unsafe bool HasNoFlag(DrvBaseLib.Recordset* b)
    {
        return *((byte*)b + RecordFlagOffset) == 0;
    }
    /// <summary>
    /// Clears the flag byte at offset 0 and the six double keys, so the next UpdateKeys call
    /// reports a change.
    /// </summary>
    internal static unsafe DrvBaseLib.cGroup* InitKeyGroup(DrvBaseLib.cGroup* b)
    {
        double* keys = (double*)((byte*)b + GroupKeysOffset);
        *(byte*)b = 0;
        keys[0] = 0.0;
        keys[1] = 0.0;
        keys[2] = 0.0;
        keys[3] = 0.0;
        keys[4] = 0.0;
        keys[5] = 0.0;
        return b;
    }
    /// <summary>
    /// Compares each new key with the stored double, then stores all six and sets the flag byte.
    /// Returns true when any key differs or when the flag was 0. Example: stored keys 1,2,3,0,0,0
    /// with new keys 1,2,4,0,0,0 give true; repeating the same call gives false.
    /// </summary>
    internal static unsafe bool UpdateKeys(DrvBaseLib.cGroup* b, System.Int32 key1, System.Int32 key2, System.Int32 key3, System.Int32 key4, System.Int32 key5, System.Int32 key6)
    {
        double* keys = (double*)((byte*)b + GroupKeysOffset);
        bool changed = false;
        if (key1 != keys[0])
        {
            changed = true;
        }
        if (key2 != keys[1])
        {
            changed = true;
        }
        if (key3 != keys[2])
        {
            changed = true;
        }
        if (key4 != keys[3])
        {
            changed = true;
        }
        if (key5 != keys[4])
        {
            changed = true;
        }
        if (key6 != keys[5])
        {
            changed = true;
        }
        // The first call after InitKeyGroup reports a change even when all keys equal the cleared
        // zeros.
        if (*(byte*)b == 0)
        {
            changed = true;
        }
        *(byte*)b = 1;
        keys[0] = key1;
        keys[1] = key2;
        keys[2] = key3;
        keys[3] = key4;
        keys[4] = key5;
        keys[5] = key6;
        return changed;
    }
    /// <summary>
    /// A float widens exactly to a double, so repeating the same float keys reports no change.
    /// </summary>
    internal static unsafe bool UpdateKeys(DrvBaseLib.cGroup* b, System.Single key1, System.Single key2, System.Single key3, System.Single key4, System.Single key5, System.Single key6)
    {
        double* keys = (double*)((byte*)b + GroupKeysOffset);
        bool changed = false;
        if (key1 != keys[0])
        {
            changed = true;
        }
        if (key2 != keys[1])
        {
            changed = true;
        }
        if (key3 != keys[2])
        {
            changed = true;
        }
        if (key4 != keys[3])
        {
            changed = true;
        }
        if (key5 != keys[4])
        {
            changed = true;
        }
        if (key6 != keys[5])
        {
            changed = true;
        }
        if (*(byte*)b == 0)
        {
            changed = true;
        }
        *(byte*)b = 1;
        keys[0] = key1;
        keys[1] = key2;
        keys[2] = key3;
        keys[3] = key4;
        keys[4] = key5;
        keys[5] = key6;
        return changed;
    }
    /// <summary>
    /// NaN never equals itself, so a NaN key reports a change on every call.
    /// </summary>
    internal static unsafe bool UpdateKeys(DrvBaseLib.cGroup* b, System.Double key1, System.Double key2, System.Double key3, System.Double key4, System.Double key5, System.Double key6)
    {
        double* keys = (double*)((byte*)b + GroupKeysOffset);
        bool changed = false;
        if (key1 != keys[0])
        {
            changed = true;
        }
        if (key2 != keys[1])
        {
            changed = true;
        }
        if (key3 != keys[2])
        {
            changed = true;
        }
        if (key4 != keys[3])
        {
            changed = true;
        }
        if (key5 != keys[4])
        {
            changed = true;
        }
        if (key6 != keys[5])
        {
            changed = true;
        }
        if (*(byte*)b == 0)
        {
            changed = true;
        }
        *(byte*)b = 1;
        keys[0] = key1;
        keys[1] = key2;
        keys[2] = key3;
        keys[3] = key4;
        keys[4] = key5;
        keys[5] = key6;
        return changed;
    }
    /// <summary>
    /// Reads a GCHandle value from the first int at b and returns its target; the int must have
    /// come from AllocateConnectionHandle and must not yet be freed, and a target of another type
    /// throws on the cast.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe SQLiteConnection GetConnection(ConnectionHandle* b)
    {
        IntPtr ptr = new IntPtr(*(int*)b);
        GCHandle handle = (GCHandle)ptr;
        return (SQLiteConnection)handle.Target;
    }
    /// <summary>
    /// Same lookup as GetConnection.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe SQLiteConnection GetConnectionSecure(ConnectionHandle* b)
    {
        IntPtr ptr = new IntPtr(*(int*)b);
        GCHandle handle = (GCHandle)ptr;
        return (SQLiteConnection)handle.Target;
    }
    /// <summary>
    /// Replaces the target of the existing handle; the int stored at b stays the same.
    /// </summary>
    [SecurityCritical]
    [DebuggerStepThrough]
    internal static unsafe ConnectionHandle* SetConnection(ConnectionHandle* b, SQLiteConnection t)
    {
        IntPtr ptr = new IntPtr(*(int*)b);
        GCHandle handle = (GCHandle)ptr;
        handle.Target = t;
        return b;
    }
    /// <summary>
    /// Frees the handle and zeroes the stored int, so the memory no longer holds the freed value.
    /// </summary>
    [DebuggerStepThrough]
    [SecurityCritical]
    internal static unsafe void FreeConnectionHandle(ConnectionHandle* b)
    {
        IntPtr ptr = new IntPtr(*(int*)b);
        GCHandle handle = (GCHandle)ptr;
        handle.Free();
        *(int*)b = 0;
    }
    /// <summary>
    /// GCHandle.Alloc makes a normal, unpinned handle that keeps the connection reachable until it
    /// is freed; the handle's value is stored as an int in the first four bytes at b.
    /// </summary>
    internal static unsafe ConnectionHandle* AllocateConnectionHandle(ConnectionHandle* b, SQLiteConnection t)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(t);
        *(int*)b = (int)ptr.ToPointer();
        return b;
    }
    /// <summary>
    /// Same scheme as AllocateConnectionHandle, for a string.
    /// </summary>
    internal static unsafe GcHandleHolder* AllocateStringHandle(GcHandleHolder* b, System.String t)
    {
        IntPtr ptr = (IntPtr)GCHandle.Alloc(t);
        *(int*)b = (int)ptr.ToPointer();
        return b;
    }
    /// <summary>
    /// Same handle lookup as GetConnection, with the target cast to SQLiteDataAdapter.
    /// </summary>
    [SecuritySafeCritical]
    internal static unsafe SQLiteDataAdapter GetDataAdapter(AdapterHandle* b)
    {
        IntPtr ptr = new IntPtr(*(int*)b);
        GCHandle handle = (GCHandle)ptr;
        return (SQLiteDataAdapter)handle.Target;
    }
}
