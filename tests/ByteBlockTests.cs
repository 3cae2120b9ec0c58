/*
 * Checks the Module1 byte block helpers on raw memory. A space wrapper built over used memory
 * starts without a buffer. Reading at an offset does not move the cursor. A limited wrapper over a
 * host flagged as external gets no room.
 */
using System.Runtime.InteropServices;
using DrvBaseLib;
using Xunit;

public unsafe class ByteBlockTests
{
    [Fact]
    public void AWrapperOverUsedMemoryStartsWithoutABuffer()
    {
        byte[] memory = new byte[sizeof(cSpaceWrapper)];
        // Filling the memory with 0xFF means a null physStart can only come from InitSpaceWrapper
        // and not from memory that was already zero.
        for (int i = 0; i < memory.Length; i++) memory[i] = 0xFF;
        fixed (byte* p = memory)
        {
            Assert.True(Module1.InitSpaceWrapper((cSpaceWrapper*)p)->physStart == null);
        }
    }

    [Fact]
    public void ReadBytesAtReadsFromTheOffsetAndKeepsTheCursor()
    {
        cByteBlock block;
        byte[] data = { 1, 2, 3, 4 };
        byte[] read = new byte[2];
        Module1.InitAllocatedBlock(&block, 16);
        fixed (byte* d = data, r = read)
        {
            Module1.Append((b_ByteBlock*)&block, d, 4);
            // Reading 2 bytes from offset 2 of the four appended bytes gives 3 and 4, and the call
            // returns the count it read.
            Assert.Equal(2, Module1.ReadBytesAt((b_ByteBlock*)&block, r, 2, 2));
        }
        Assert.Equal(new byte[] { 3, 4 }, read);
        Assert.Equal(0, block.j);
        Module1.FreeBlockMemory(&block);
    }

    [Fact]
    public void ALimitedWrapperOverALockedHostHasNoRoom()
    {
        cByteBlock host;
        cSpaceWrapper wrapper;
        byte[] data = { 1, 2, 3, 4 };
        Module1.InitAllocatedBlock(&host, 16);
        Module1.SetExternalFlag((b_ByteBlock*)&host, true);
        Module1.InitSpaceWrapperOverHostLimited(&wrapper, (b_ByteBlock*)&host, 4);
        Assert.Equal(0, wrapper.physCapacity);
        fixed (byte* d = data)
        {
            Module1.Append((b_ByteBlock*)&wrapper, d, 4);
        }
        // The append of 4 bytes into zero capacity leaves logEnd at 0 and sets bit 0x80 of mask.
        Assert.Equal(0, wrapper.logEnd);
        Assert.Equal(0x80, wrapper.mask & 0x80);
        Module1.FreeBlockMemory(&host);
    }
}
