/*
 * Checks lock battery state selection and upstream message parsing in SVStack. The part with the
 * newest DateTime supplies the battery state, and no parts give 9999. The first three bytes of the
 * raw hex become the opcode, the priority and the battery warning.
 */
using System;
using BraraTo.DeviceStack;
using Xunit;

public class LockStateTests
{
    private static LockBasicStatePart Part(byte bits, int day)
    {
        return new LockBasicStatePart { BitValues = bits, Data = 0, DateTime = new DateTime(2026, 1, day) };
    }

    [Fact]
    public void BatteryStateComesFromTheNewestPart()
    {
        // The part from day 9 wins although it comes first in the array, and the part from day 2
        // wins when it is newer, so array order does not decide.
        Assert.Equal(3, SVStack.DetermineLockBatteryState(1, new[] { Part(3, 9), Part(7, 2) }));
        Assert.Equal(7, SVStack.DetermineLockBatteryState(1, new[] { Part(3, 1), Part(7, 2) }));
    }

    [Fact]
    public void BatteryStateWithoutPartsIsUndetermined()
    {
        Assert.Equal(9999, SVStack.DetermineLockBatteryState(1, new LockBasicStatePart[0]));
    }

    [Fact]
    public void UpstreamMessageFieldsAreReadFromTheRawData()
    {
        UpstreamMessageContent first = SVStack.ConvertUpstreamMessage("0A0201", "");
        UpstreamMessageContent second = SVStack.ConvertUpstreamMessage("FF0300", "");
        Assert.Equal(new[] { 10, 2, 1 }, new[] { first.Opcode, first.Prio, first.BattWarn });
        // FF reads as 255, so the opcode byte is taken as unsigned.
        Assert.Equal(new[] { 255, 3, 0 }, new[] { second.Opcode, second.Prio, second.BattWarn });
    }
}
