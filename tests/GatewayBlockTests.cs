/*
 * Drives UpdateGatewayDataBlock through SVStack against the host that HostTests registers. It
 * rebuilds the gateway memory from the packets received, to check where credential entries, their
 * table and their data land. Memory replays the address, length and data records of every packet
 * into a byte map, with later writes overwriting earlier ones. Read pulls hex back out of that
 * map. The tests cover disposal, transfers of two entries and of one entry split over packets, the
 * gap search when adding, pending-data counts, the EAP size flag of each device class, a gateway
 * that does not answer, and EA buffer resets.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraraTo.DeviceStack;
using Xunit;

public class GatewayBlockTests : HostTests
{
    /// <summary>
    /// Each message is 20 hex digits, that is 10 bytes.
    /// </summary>
    private const string MessageA = "00112233445566778899";
    private const string MessageB = "AABBCCDDEEFF00112233";

    /// <summary>
    /// The gateway memory that the received packets write: records of address (2 bytes LE),
    /// length (1 byte) and data.
    /// </summary>
    private static Dictionary<int, string> Memory(IEnumerable<string> packets)
    {
        Dictionary<int, string> memory = new Dictionary<int, string>();
        foreach (string packet in packets)
        {
            // Any packet over 123 bytes fails the test, so every transfer is also checked against
            // that packet bound.
            Assert.True(packet.Length <= 2 * 123);
            // Each record takes 3 header bytes plus its data, so pos advances 6 hex digits plus
            // twice the length byte.
            for (int pos = 0; pos < packet.Length; pos += 6 + Convert.ToInt32(packet.Substring(pos + 4, 2), 16) * 2)
            {
                // The two address bytes are swapped before parsing because the low byte comes
                // first, so 4600 gives address 0x46 = 70.
                int address = Convert.ToInt32(packet.Substring(pos + 2, 2) + packet.Substring(pos, 2), 16);
                for (int i = 0; i < Convert.ToInt32(packet.Substring(pos + 4, 2), 16); i++)
                {
                    memory[address + i] = packet.Substring(pos + 6 + i * 2, 2);
                }
            }
        }
        return memory;
    }

    private static string Read(Dictionary<int, string> memory, int address, int bytes)
    {
        // The dictionary indexer throws KeyNotFoundException if any byte in the range was never
        // written, so a gap fails the read.
        return string.Concat(Enumerable.Range(address, bytes).Select(a => memory[a]));
    }

    [Fact]
    public void CreateAndDisposeReleasesTheBlockOnce()
    {
        UpdateGatewayDataBlock block = SVStack.GetUpdateGatewayDataBlock(100);
        Assert.Equal(0, block.EstimateDataAmount());
        block.Dispose();
        // A second Dispose must not throw.
        block.Dispose();
        // After disposal the block is no longer found, so a later call throws
        // KeyNotFoundException.
        Assert.Throws<KeyNotFoundException>(() => block.EstimateDataAmount());
    }

    [Fact]
    public void TwoMessagesReachTheGatewayWithTheirTable()
    {
        using (UpdateGatewayDataBlock block = SVStack.GetUpdateGatewayDataBlock(100))
        {
            block.DeactivateCredentialDataList();
            CredentialDataListItemMemoryInfo a = block.AddCredentialMessageStringToCredentialDataList(5, 1, MessageA, new CredentialDataListItemMemoryInfo[0]);
            CredentialDataListItemMemoryInfo b = block.AddCredentialMessageStringToCredentialDataList(6, 2, MessageB, new[] { a });
            block.ActivateCredentialDataList(new[] { a, b });

            // Entry a takes 12 bytes, the 10-byte message plus 2 leading bytes, at offset 0 of the
            // data area.
            Assert.Equal(new[] { 1, 5, 0, 12 }, new[] { a.ListObjectId, a.CredentialId, a.Offset, a.Bytes });
            // Entry b follows directly at offset 12, and both entries report list 1 even though
            // their second arguments differ.
            Assert.Equal(new[] { 1, 6, 12, 12 }, new[] { b.ListObjectId, b.CredentialId, b.Offset, b.Bytes });
            Dictionary<int, string> memory = Memory(Host.Received[100]);
            // header 4 bytes, then the length word and table (66 bytes), then the data area
            Assert.Equal("1000" + "00000000" + "0500" + "4600" + "0600" + "5200" + "FFFF0000", Read(memory, 4, 18));
            // The data area starts at 70 with a's 12 bytes, so b starts at 82. The second leading
            // byte of each entry matches the second argument, 01 for a and 02 for b.
            Assert.Equal("0101" + MessageA + "0102" + MessageB, Read(memory, 70, 24));
            string[] transfer = { "TransmitDatablockStarted", "TransmitDatablockProgressed 1/1", "TransmitDatablockSucceeded" };
            // Two full transfer sequences are expected, each of them one packet long.
            Assert.Equal(transfer.Concat(transfer), Host.Events[100]);
            // After activation nothing is left pending.
            Assert.Equal(0, block.EstimateDataAmount());
        }
    }

    [Fact]
    public void AnEntryLongerThanAPacketIsSplitAcrossPackets()
    {
        // The 130 counting bytes 00 to 81 make a 130-byte message.
        string message = string.Concat(Enumerable.Range(0, 130).Select(i => i.ToString("X2")));
        using (UpdateGatewayDataBlock block = SVStack.GetUpdateGatewayDataBlock(100))
        {
            CredentialDataListItemMemoryInfo a = block.AddCredentialMessageStringToCredentialDataList(5, 1, message, new CredentialDataListItemMemoryInfo[0]);
            block.ActivateCredentialDataList(new[] { a });

            // 130 message bytes plus 2 leading bytes give 132.
            Assert.Equal(132, a.Bytes);
            // 132 bytes cannot fit in one packet of at most 123 bytes, so two packets are
            // expected.
            Assert.Equal(2, Host.Received[100].Count);
            Assert.Equal("0501" + message, Read(Memory(Host.Received[100]), 70, 132));
            // The progress event reports packet 2 of 2.
            Assert.Equal("TransmitDatablockProgressed 2/2", Host.Events[100][2]);
        }
    }

    [Fact]
    public void AddTakesTheFirstGapOfItsListThatHoldsTheEntry()
    {
        Func<int, int, int, CredentialDataListItemMemoryInfo> at = (list, offset, bytes) => new CredentialDataListItemMemoryInfo { ListObjectId = list, Offset = offset, Bytes = bytes };
        using (UpdateGatewayDataBlock block = SVStack.GetUpdateGatewayDataBlock(100))
        {
            // List 1 has [0,12) and [30,42) taken, which leaves an 18-byte gap at 12. The list 2
            // entry at 12 does not count for list 1.
            CredentialDataListItemMemoryInfo[] taken = { at(1, 30, 12), at(1, 0, 12), at(2, 12, 18) };
            // A 12-byte entry fits the 18-byte gap, so it goes to 12.
            Assert.Equal(12, block.AddCredentialMessageStringToCredentialDataList(5, 1, MessageA, taken).Offset);
            // A 22-byte entry, 20 message bytes plus 2, does not fit the gap, so it goes after the
            // last taken byte at 42.
            Assert.Equal(42, block.AddCredentialMessageStringToCredentialDataList(5, 1, MessageA + MessageB, taken).Offset);
            // An item of 505 bytes at 0 leaves no room for a 12-byte entry, so null is returned
            // rather than an offset.
            Assert.Null(block.AddCredentialMessageStringToCredentialDataList(5, 1, MessageA, new[] { at(1, 0, 505) }));
        }
    }

    [Fact]
    public void LoadedDataIsCountedInBytesWithoutPacketMarks()
    {
        using (UpdateGatewayDataBlock block = SVStack.GetUpdateGatewayDataBlock(100))
        {
            // The hash only separates packets, so the 10 hex digits count as 5 bytes.
            block.LoadData("0102#030405");
            Assert.Equal(5, block.EstimateDataAmount());
        }
    }

    [Fact]
    public void EapSizeBugFollowsTheGatewayDeviceClass()
    {
        using (UpdateGatewayDataBlock plain = SVStack.GetUpdateGatewayDataBlock(100))
        using (UpdateGatewayDataBlock buggy = SVStack.GetUpdateGatewayDataBlock(101))
        {
            // Gateway 101 has class 41, whose eapSizeBug value reads 1 in DatabaseTests, while
            // class 40 reads 0.
            Assert.False(plain.GatewayHasEapSizeBug);
            Assert.True(buggy.GatewayHasEapSizeBug);
            // Four copies of MessageA give a 40-byte message.
            string longMessage = MessageA + MessageA + MessageA + MessageA;
            buggy.AddCredentialMessageStringToCredentialDataList(5, 1, longMessage, new CredentialDataListItemMemoryInfo[0]);
            buggy.ActivateCredentialDataList(new CredentialDataListItemMemoryInfo[0]);
            Assert.Equal("01", Read(Memory(Host.Received[101]), 70, 1));
        }
    }

    [Fact]
    public void AGatewayThatDoesNotAnswerLeavesTheDataPending()
    {
        Host.OfflineGateways.Add(100);
        using (UpdateGatewayDataBlock block = SVStack.GetUpdateGatewayDataBlock(100))
        {
            AccessingGatewayFailedException e = Assert.Throws<AccessingGatewayFailedException>(() => block.DeactivateCredentialDataList());
            // The pending frame is 10 hex digits, which matches the 5 bytes that
            // EstimateDataAmount still reports.
            Assert.Equal("0400020000", e.PendingData);
            Assert.Equal(5, block.EstimateDataAmount());
            // With no callbacks registered, a retry fails with the same exception type.
            CallbackRegistry.VNServerCallbacks = null;
            Assert.Throws<AccessingGatewayFailedException>(() => block.DeactivateCredentialDataList());
        }
    }

    [Fact]
    public unsafe void AnAirmodeResetSendsThePendingDataFirst()
    {
        DrvBaseLib.cEA ea = default(DrvBaseLib.cEA);
        Module1.InitEABuffer(&ea);
        ea.transMode = DrvBaseLib.eTransMode.airmode;
        // SetEAData takes hex text with "#" marking where each packet ends.
        Module1.SetEAData(&ea, "0102#0304");
        Module1.ResetEABuffer(&ea);
        // In airmode the reset sends each hash-separated part as its own packet before it clears
        // the buffer.
        Assert.Equal(new[] { "0102", "0304" }, Host.Received[0]);
        Assert.Equal("", Module1.GetEAData(&ea));
    }

    [Fact]
    public unsafe void ABytemodeResetLimitsToTheRoundedSize()
    {
        DrvBaseLib.cEA ea = default(DrvBaseLib.cEA);
        Module1.InitEABuffer(&ea);
        ea.eTransMode = DrvBaseLib.eTransMode.bytemode;
        Module1.ResetEABuffer(&ea);
        // In bytemode the reset sets both the physical size and the maximum length to 120.
        Assert.Equal(new[] { 120, 120 }, new[] { ea.physEESz, ea.MaxLen });
    }
}
