/*
 * Checks the numeric helpers of Module1: range code decoding, set-bit search, bit clearing,
 * integer parsing, and formatting a value with a unit column.
 */
using System;
using DrvBaseLib;
using Xunit;

public unsafe class CodeConversionTests
{
    [Fact]
    public void ExpandedCodesGrowWithoutAGapBetweenBands()
    {
        // Codes 35 to 36 step by 2, from 50 to 52. Codes 48 to 49 step by 4, from 100 to 104.
        Assert.Equal(new[] { 50, 52, 100, 104 }, new[] { Module1.DecodeRangeCode(35), Module1.DecodeRangeCode(36), Module1.DecodeRangeCode(48), Module1.DecodeRangeCode(49) });
    }

    [Fact]
    public void FindSetBitScansALaterWordFromItsFirstBit()
    {
        uint[] item = { 2, 1U << 3 };
        fixed (uint* p = item)
        {
            // The expected 67 is 2*32+3, for bit 3 of the second array word, when the search
            // starts at 40.
            Assert.Equal(2 * 32 + 3, Module1.FindSetBitPosition((CBitSet.SItem*)p, 40));
        }
    }

    [Fact]
    public void ClearingABitKeepsTheTopByte()
    {
        // Clearing bit 0 of 0xFF000003 gives 0xFF000002, so the top byte 0xFF is left as it was.
        Assert.Equal(unchecked((int)0xFF000002), Module1.SetBitValue(unchecked((int)0xFF000003), 0, 0));
    }

    [Fact]
    public void DecimalFieldTextIsRounded()
    {
        Assert.Equal(3, Module1.ParseInteger("2.6"));
    }

    [Fact]
    public void ValuesAreFormattedWithTheGivenDecimals()
    {
        Assert.StartsWith(1.25.ToString("N2"), Module1.FormatValueWithUnitColumn(36, 1.25, 2, 2, "V").TrimStart());
    }
}
