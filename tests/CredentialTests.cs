/*
 * Checks the credential messages built by SVStack. Device type 2 turns each payload byte into a
 * two-byte word that DecodeG1Value reads back. Device type 3 appends an XOR check byte, and other
 * types throw. Sending puts a framed entry among the gateway's received packets, or throws with
 * that frame when the gateway does not answer.
 */
using System;
using System.Linq;
using BraraTo.DeviceStack;
using Xunit;

public class CredentialTests : HostTests
{
    private static byte[] Bytes(string hex)
    {
        // Turns hex text into bytes, two digits at a time; an odd final digit is dropped.
        return Enumerable.Range(0, hex.Length / 2).Select(i => Convert.ToByte(hex.Substring(i * 2, 2), 16)).ToArray();
    }

    [Theory]
    [InlineData("41FF")]
    [InlineData("0080C3")]
    public void DeviceType2EncodesEachByteAsAParityWordThatReadsBack(string payload)
    {
        byte[] message = Bytes(SVStack.CreateCredentialDataMessage(2, payload));
        // Each pair of message bytes decodes to one payload byte, so the message is twice as long
        // as the payload.
        byte[] decoded = Enumerable.Range(0, message.Length / 2).Select(i => (byte)Module1.DecodeG1Value(message[i * 2], message[i * 2 + 1], true)).ToArray();
        Assert.Equal(Bytes(payload), decoded);
    }

    [Theory]
    [InlineData("41FF", "41FF41")]
    [InlineData("0102", "0102FC")]
    public unsafe void DeviceType3AppendsTheXorCheckByte(string payload, string expected)
    {
        string message = SVStack.CreateCredentialDataMessage(3, payload);
        Assert.Equal(expected, message);
        fixed (byte* p = Bytes(message))
        {
            // The check byte sits right after the payload. For 01 02 it is FC, the complement of
            // 01 xor 02 = 03, and XorChecksum must return the same byte.
            Assert.Equal(p[payload.Length / 2], Module1.XorChecksum(p, payload.Length / 2));
        }
    }

    [Fact]
    public void OtherDeviceTypesAreRejected()
    {
        Assert.Throws<ApplicationException>(() => SVStack.CreateCredentialDataMessage(1, "41"));
    }

    [Fact]
    public void SendDeliversTheCredentialEntryToTheGateway()
    {
        Assert.Equal(0, SVStack.SendCredentialProgDataToGateway(5, 2, "A1B2", 100));
        // The expected frame is 0500 from the first argument 5 written low byte first, then 01,
        // then 02 from device type 2, then the payload.
        Assert.Equal(new[] { "0500" + "01" + "02" + "A1B2" }, Host.Received[100]);
    }

    [Fact]
    public void SendToAGatewayThatDoesNotAnswerThrowsWithTheFrame()
    {
        Host.OfflineGateways.Add(100);
        AccessingGatewayFailedException e = Assert.Throws<AccessingGatewayFailedException>(() => SVStack.SendCredentialProgDataToGateway(5, 2, "A1B2", 100));
        // The exception carries the whole frame that could not be delivered.
        Assert.Equal("05000102A1B2", e.PendingData);
        CallbackRegistry.VNServerCallbacks = null;
        // Removing the registered callbacks still gives the same exception type rather than a null
        // failure.
        Assert.Throws<AccessingGatewayFailedException>(() => SVStack.SendCredentialProgDataToGateway(5, 2, "A1B2", 100));
    }
}
