/*
 * Static helpers for raw memory, strings, buffers, bit sets and device-class checks. String
 * storage is a 24-byte record: when the word at offset 20 is 16 or more, the text sits behind a
 * pointer at offset 0; otherwise it is stored inline. Storage requests of 4096 bytes or more go to
 * AllocateAligned, which keeps the original pointer in the word just before the aligned address;
 * ValidateAlignedPointer reads that word back. Block values pair a CoTaskMemAlloc buffer at offset
 * 0 with an int length at offset 4. Every Block method that changes the length builds a new buffer
 * and frees the old one, so the pointer and length must be kept in step. The debug setters write a
 * partition into a device address and then update the session through SetCurrentDevice and
 * GetSessionState.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using std;
using DrvBaseLib;
using ldbmisc;

partial class Module1
{
  /// <summary>
  /// Returns _Where unchanged and ignores _Size, so a following write lands directly in the
  /// caller's slot.
  /// </summary>
  internal unsafe static void* PlacementNew(uint _Size, void* _Where)
  {
    void* ptr = _Where;
    return ptr;
  }
  internal static int MaxIntValue()
  {
    return int.MaxValue;
  }
  /// <summary>
  /// Uses memcpy, so the two ranges must not overlap; MoveBytes is the overlap-tolerant form.
  /// </summary>
  internal unsafe static sbyte* CopyBytes(sbyte* _First1, sbyte* _First2, uint _Count)
  {
    return (sbyte*)memcpy(_First1, _First2, _Count);
  }
  internal unsafe static void CopyByte(sbyte* _Left, sbyte* _Right)
  {
    *_Left = *_Right;
  }
  /// <summary>
  /// The body is empty, so ResetStorageBase has no effect on memory.
  /// </summary>
  internal unsafe static void ResetContainerBase(_Container_base0* _Src)
  {
  }
  internal static uint PassCount(uint _Count)
  {
    return _Count;
  }
  internal unsafe static void* AllocateBytes(uint _Bytes)
  {
    return Module1.@new(_Bytes);
  }
  /// <summary>
  /// Reverses AllocateAligned. It adds the 35 padding bytes back to *_Bytes, reads the original
  /// pointer from the word just before the aligned one, and then replaces *_Ptr with that original
  /// pointer. Example: an original pointer of 0x1004 is aligned to 0x1020, giving a distance of 28,
  /// which is within range.
  /// </summary>
  internal unsafe static void ValidateAlignedPointer(void** _Ptr, uint* _Bytes)
  {
    *(int*)_Bytes = *(int*)_Bytes + 35;
    uint num;
    uint* ptr = *(uint**)_Ptr;
    uint num2 = *(ptr - 1);
    num = (uint)(*(int*)_Ptr) - num2;
    // AllocateAligned always places the aligned pointer between 4 and 35 bytes past the original,
    // so any other distance means the stored word was not written by it.
    if (num >= 4U && num <= 35U)
    {
    }
    else
    {
      _invalid_parameter_noinfo_noreturn();
    }
    *(int*)_Ptr = (int)num2;
  }
  internal unsafe static void DisposeRuntimeError(runtime_error* _Src)
  {
    Module1.DisposeExceptionBase((exception*)_Src);
  }
  internal unsafe static void DisposeBadCast(bad_cast* _Src)
  {
    Module1.DisposeExceptionBase((exception*)_Src);
  }
  /// <summary>
  /// Treats the first word of cLog as a GC handle slot and frees that handle.
  /// </summary>
  internal unsafe static void DisposeLog(cLog* _Src)
  {
    Module1.FreeHandle((GcHandleHolder*)_Src);
  }
  internal static int ZeroValue(int Z)
  {
    return 0;
  }
  /// <summary>
  /// The holder's first 32-bit word stores the handle as an int. The handle is freed and the slot
  /// is then zeroed, so the holder must contain a live handle when this is called.
  /// </summary>
  [DebuggerStepThrough]
  [SecurityCritical]
  internal unsafe static void FreeHandle(GcHandleHolder* _Ptr)
  {
    GCHandle gchandle = (GCHandle)new IntPtr(*(int*)_Ptr);
    gchandle.Free();
    *(int*)_Ptr = 0;
  }
  /// <summary>
  /// Allocates a handle with no target and stores its value in the holder's first word, as
  /// FreeHandle expects.
  /// </summary>
  [DebuggerStepThrough]
  [SecuritySafeCritical]
  internal unsafe static GcHandleHolder* AllocateHandle(GcHandleHolder* _Ptr)
  {
    IntPtr value = (IntPtr)GCHandle.Alloc(null);
    *(int*)_Ptr = value.ToInt32();
    return _Ptr;
  }
  /// <summary>
  /// Each step reinterprets the same address as the next inner type. The chain ends in ReleaseBxty,
  /// whose body is empty, so no memory is released.
  /// </summary>
  internal unsafe static void ReleaseAxProxy(_String_alloc* _Src)
  {
    Module1.ReleaseAyProxy((_Compressed_pair_string*)_Src);
  }
  internal unsafe static void ReleaseAyProxy(_Compressed_pair_string* _Src)
  {
    Module1.ReleaseAzProxy((_String_val*)_Src);
  }
  internal unsafe static void ReleaseAzProxy(_String_val* _Src)
  {
    Module1.ReleaseBxty((_String_val._Bxty*)_Src);
  }
  internal unsafe static void ReleaseBxty(_String_val._Bxty* _Src)
  {
  }
  /// <summary>
  /// Offset 20 holds the capacity word. For example, 15 means the text is inline in the record, and
  /// 16 means offset 0 holds a heap pointer.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsLargeBuffer(_String_val* _This)
  {
    int num;
    if (16U <= (uint)(*(int*)((byte*)_This + 20)))
    {
      num = 1;
    }
    else
    {
      num = 0;
    }
    return num != 0;
  }
  /// <summary>
  /// The same logic as GetBufferData. It returns the record's own address for inline text and the
  /// stored pointer otherwise.
  /// </summary>
  internal unsafe static sbyte* GetBufferPointer(_String_val* _This)
  {
    sbyte* ptr = (sbyte*)_This;
    if (Module1.IsLargeBuffer(_This))
    {
      ptr = Module1.PassThroughPointer(*(sbyte**)_This);
    }
    return ptr;
  }
  internal unsafe static allocator_char* SelectAllocator(allocator_char* _Src, allocator_char* _Al)
  {
    return _Src;
  }
  /// <summary>
  /// The string allocator, the compressed pair, the storage record and the allocator all begin at
  /// the same address. These four accessors only change the pointer type.
  /// </summary>
  internal unsafe static _String_val* GetStorageView(_String_alloc* _This)
  {
    return Module1.AsStorage((_Compressed_pair_string*)_This);
  }
  internal unsafe static _String_val* GetStorageRecord(_String_alloc* _This)
  {
    return Module1.AsStorageRecord((_Compressed_pair_string*)_This);
  }
  internal unsafe static allocator_char* GetAllocatorView(_String_alloc* _This)
  {
    return Module1.AsAllocator((_Compressed_pair_string*)_This);
  }
  internal unsafe static allocator_char* GetAllocatorRecord(_String_alloc* _This)
  {
    return Module1.AsAllocatorRecord((_Compressed_pair_string*)_This);
  }
  internal unsafe static void ResetStorageBase(_String_alloc* _This)
  {
    Module1.ResetContainerBase((_Container_base0*)Module1.GetStorageRecord(_This));
  }
  /// <summary>
  /// Compares the two values as unsigned and returns a pointer, not a value. When the values are
  /// equal, _Left is returned.
  /// </summary>
  internal unsafe static uint* LargerOperand(uint* _Left, uint* _Right)
  {
    uint* result;
    if ((uint)(*(int*)_Left) < (uint)(*(int*)_Right))
    {
      result = _Right;
    }
    else
    {
      result = _Left;
    }
    uint* result2 = result;
    return result2;
  }
  /// <summary>
  /// The allocator argument is ignored, and the size is passed unchanged to AllocateStorage.
  /// </summary>
  internal unsafe static sbyte* AllocateFor(allocator_char* _This, uint _Count)
  {
    return (sbyte*)Module1.AllocateStorage(Module1.PassCount(_Count));
  }
  internal unsafe static void DeallocateBytes(allocator_char* _This, sbyte* _Ptr, uint _Count)
  {
    Module1.DeallocateStorage(_Ptr, _Count);
  }
  internal unsafe static _String_val* AsStorage(_Compressed_pair_string* _Src)
  {
    return (_String_val*)_Src;
  }
  internal unsafe static _String_val* AsStorageRecord(_Compressed_pair_string* _Src)
  {
    return (_String_val*)_Src;
  }
  internal unsafe static allocator_char* AsAllocator(_Compressed_pair_string* _Src)
  {
    return (allocator_char*)_Src;
  }
  internal unsafe static allocator_char* AsAllocatorRecord(_Compressed_pair_string* _Src)
  {
    return (allocator_char*)_Src;
  }
  /// <summary>
  /// Returns uint.MaxValue whatever allocator is passed.
  /// </summary>
  internal unsafe static uint MaxAllocationSize(allocator_char* allocator)
  {
    uint num = uint.MaxValue;
    return num;
  }
  /// <summary>
  /// Returns _Right only when it is strictly smaller, so _Left is returned when the values are
  /// equal.
  /// </summary>
  internal unsafe static uint* SmallerOperand(uint* _Left, uint* _Right)
  {
    uint* result;
    if ((uint)(*(int*)_Right) < (uint)(*(int*)_Left))
    {
      result = _Right;
    }
    else
    {
      result = _Left;
    }
    uint* result2 = result;
    return result2;
  }
  internal unsafe static sbyte* PassThroughPointer(sbyte* _Ptr)
  {
    sbyte* ptr = _Ptr;
    return ptr;
  }
  /// <summary>
  /// The allocator is passed through without being stored. The storage setup is left to
  /// InitEmptyStringStorage in ConstructWithOneArg.
  /// </summary>
  internal unsafe static _String_alloc* ConstructStorage(_String_alloc* _This, allocator_char* _Al)
  {
    _One_then_variadic_args_t tag = default(_One_then_variadic_args_t);
    Module1.ConstructWithOneArg((_Compressed_pair_string*)_This, tag, Module1.PassThroughAllocator(_Al));
    return _This;
  }
  internal unsafe static sbyte** PassThroughPointerRef(sbyte** _Val)
  {
    sbyte** ptr = _Val;
    return ptr;
  }
  internal unsafe static void ResetPointerSlot(allocator_char* allocator, sbyte** _Ptr)
  {
  }
  /// <summary>
  /// PlacementNew returns _Ptr itself, so this copies the 4-byte pointer value from *_Other into
  /// *_Ptr.
  /// </summary>
  internal unsafe static void StorePointerValue(allocator_char* allocator, sbyte** _Ptr, sbyte** _Other)
  {
    *(int*)Module1.PlacementNew(4U, _Ptr) = *(int*)Module1.PassThroughPointerPointer(_Other);
  }
  /// <summary>
  /// Requests of 4096 bytes or more take the aligned path, other non-zero sizes use plain new, and
  /// a size of zero returns null without allocating.
  /// </summary>
  internal unsafe static void* AllocateStorage(uint _Bytes)
  {
    void* result;
    if (_Bytes >= 4096U)
    {
      result = Module1.AllocateAligned(_Bytes);
    }
    else if (_Bytes != 0U)
    {
      result = Module1.AllocateBytes(_Bytes);
    }
    else
    {
      result = (void*)null;
    }
    return result;
  }
  internal unsafe static _String_val._Bxty* PassThroughBxty(_String_val._Bxty* _This)
  {
    return _This;
  }
  internal unsafe static allocator_char* PassThroughAllocator(allocator_char* _Arg)
  {
    return _Arg;
  }
  internal unsafe static _Compressed_pair_string* ConstructWithOneArg(_Compressed_pair_string* _This, _One_then_variadic_args_t tag, allocator_char* _Val1)
  {
    Module1.PassThroughAllocator(_Val1);
    Module1.InitEmptyStringStorage((_String_val*)_This);
    return _This;
  }
  internal unsafe static sbyte** PassThroughPointerPointer(sbyte** _Arg)
  {
    sbyte** ptr = _Arg;
    return ptr;
  }

  /// <summary>
  /// Over-allocates by 35 bytes so that a 32-byte-aligned address with at least one spare word
  /// before it always fits inside the block. Pointers are handled as 32-bit values here.
  /// </summary>
  internal unsafe static void* AllocateAligned(uint _Bytes)
  {
    void* num;
    uint num2 = _Bytes + 35U;
    // When the addition wraps, the request is clamped to uint.MaxValue instead of using a small,
    // wrapped size.
    if (num2 <= _Bytes)
    {
      num2 = uint.MaxValue;
    }
    num = Module1.AllocateBytes(num2);
    if (num != null)
    {
    }
    else
    {
      _invalid_parameter_noinfo_noreturn();
    }
    // Adding 35 and clearing the low five bits rounds up past the start of the block. For example,
    // 0x1004 + 35 = 0x1027, masked to 0x1020; the original 0x1004 is then stored at 0x101C.
    uint* ptr = (uint*)((uint)num + 35U & 4294967264U);
    *(int*)(ptr - 1) = (int)num;
    return ptr;
  }
  /// <summary>
  /// Subtracts the ushort at offset 12 from the ushort at offset 14. The result is truncated to 16
  /// bits, so 5 minus 7 gives 65534.
  /// </summary>
  internal unsafe static ushort GetUsedLength(b_ByteBlock* _This)
  {
    return (ushort)(*(ushort*)((byte*)_This + 14) - (uint)(*(ushort*)((byte*)_This + 12)));
  }
  /// <summary>
  /// Subtracts the ushort at offset 14 from the ushort at offset 10, using the same 16-bit
  /// truncation.
  /// </summary>
  internal unsafe static ushort GetFreeLength(b_ByteBlock* _This)
  {
    return (ushort)(*(ushort*)((byte*)_This + 10) - (uint)(*(ushort*)((byte*)_This + 14)));
  }
  /// <summary>
  /// Adds the ushort offset at 12 to the base pointer stored at offset 4.
  /// </summary>
  internal unsafe static byte* GetReadPointer(b_ByteBlock* _This)
  {
    return *(byte**)((byte*)_This + 4) + *(ushort*)((byte*)_This + 12);
  }
  /// <summary>
  /// Writes offset 16, a different field from the offset-14 word that GetUsedLength and
  /// GetFreeLength read.
  /// </summary>
  internal unsafe static void SetWriteOffset(b_ByteBlock* _This, ushort offset)
  {
    *(ushort*)((byte*)_This + 16) = offset;
  }

  /// <summary>
  /// Neither this nor GetBlockData or GetBlockPointerAt checks bounds or null.
  /// </summary>
  internal unsafe static int GetBlockLength(Block* _This)
  {
    return *(int*)((byte*)_This + 4);
  }
  internal unsafe static byte* GetBlockData(Block* _This)
  {
    return *(byte**)_This;
  }
  internal unsafe static uint MeasureString(sbyte* _First)
  {
    return strlen(_First);
  }
  internal unsafe static sbyte* MoveBytes(sbyte* _First1, sbyte* _First2, uint _Count)
  {
    return (sbyte*)memmove(_First1, _First2, _Count);
  }
  internal static uint PassLength(uint _Len)
  {
    return _Len;
  }
  /// <summary>
  /// The item holds a ushort word index at offset 0 and a 32-bit mask at offset 4. The method
  /// returns -1 when the mask is zero or the item's word comes before the word that holds pos.
  /// Example: word 2, mask 0x30, pos 65 gives bit 4 and the result 68; pos 70 starts at bit 6 and
  /// gives -1.
  /// </summary>
  internal unsafe static int FindSetBitPosition(CBitSet.SItem* _This, uint pos)
  {
    int result = -1;
    if (*(int*)((byte*)_This + 4) != 0 && *(ushort*)_This >= pos / 32U)
    {
      // In the word that holds pos the scan starts at bit pos % 32; a later word is scanned from
      // bit 0.
      pos = *(ushort*)_This == pos / 32U ? pos % 32U : 0U;
      uint num4 = 1U << (int)pos;
      for (int num = (int)pos; num < 32; num++)
      {
        // A match requires the bit under num4 to be set in the mask. num4 is shifted in step with
        // num, so the two always refer to the same bit.
        if (num4 == (*(uint*)((byte*)_This + 4) & num4))
        {
          result = *(ushort*)_This * 32 + num;
          break;
        }
        num4 <<= 1;
      }
    }
    return result;
  }
  /// <summary>
  /// Builds the value little-endian from bytes 0 and 1; bytes 0x34, 0x12 give 0x1234.
  /// </summary>
  internal unsafe static ushort ReadFirstProgWord(svdidata.SDeviceFirstProg* _This)
  {
    return (ushort)((uint)(*((byte*)_This + 1)) << 8 | *(byte*)_This);
  }
  /// <summary>
  /// Shifts the class into bits 8 and up, leaving the low byte zero; class 3 gives 768.
  /// </summary>
  internal static int mkRPCHandle(ushort handleClass)
  {
    int result;
    result = handleClass * 256;
    return result;
  }
  /// <summary>
  /// The length comes from strlen, so _Ptr must be NUL-terminated and the text stops at the first
  /// zero byte. AssignFromString has the same requirement.
  /// </summary>
  internal unsafe static basic_string* ConstructFromString(basic_string* _This, sbyte* _Ptr)
  {
    return Module1.ConstructFromChars(_This, _Ptr, Module1.PassLength(Module1.MeasureString(_Ptr)));
  }
  /// <summary>
  /// Identical to GetBufferPointer.
  /// </summary>
  internal unsafe static sbyte* GetBufferData(_String_val* _This)
  {
    sbyte* ptr = (sbyte*)_This;
    if (Module1.IsLargeBuffer(_This))
    {
      ptr = Module1.PassThroughPointer(*(sbyte**)_This);
    }
    return ptr;
  }
  internal unsafe static _String_alloc* ConstructEmptyStorage(_String_alloc* _This)
  {
    _Zero_then_variadic_args_t tag = default(_Zero_then_variadic_args_t);
    Module1.ConstructZeroArgStorage((_Compressed_pair_string*)_This, tag);
    return _This;
  }
  internal unsafe static basic_string* AssignFromString(basic_string* _This, sbyte* _Ptr)
  {
    return Module1.AssignFromChars(_This, _Ptr, Module1.PassLength(Module1.MeasureString(_Ptr)));
  }
  /// <summary>
  /// The whole 24-byte storage record is copied, so the pointer or inline bytes and both size words
  /// move together before _Right is passed to ResetStringToEmpty.
  /// </summary>
  internal unsafe static void MoveStorage(basic_string* _This, basic_string* _Right, true_type tag)
  {
    byte* ptr, ptr2;
    _String_val* rightStorage = Module1.GetStorageRecord((_String_alloc*)_Right);
    ptr2 = (byte*)Module1.PassThroughStorage(Module1.GetStorageRecord((_String_alloc*)_This));
    ptr = (byte*)Module1.PassThroughStorage(rightStorage);
    memcpy(ptr2, ptr, 24U);
    Module1.ResetStringToEmpty(_Right);
  }
  internal unsafe static allocator_char* PassThroughAllocatorArg(allocator_char* _Arg)
  {
    return _Arg;
  }
  internal unsafe static basic_string* PassThroughStringArg(basic_string* _Arg)
  {
    return _Arg;
  }
  /// <summary>
  /// The GetAllocatorSelf result is discarded, so the step that matters is InitEmptyStringStorage
  /// on the same address.
  /// </summary>
  internal unsafe static _Compressed_pair_string* ConstructZeroArgStorage(_Compressed_pair_string* _This, _Zero_then_variadic_args_t tag)
  {
    Module1.GetAllocatorSelf((allocator_char*)_This);
    Module1.InitEmptyStringStorage((_String_val*)_This);
    return _This;
  }
  internal unsafe static _String_val* PassThroughStorage(_String_val* _Val)
  {
    return _Val;
  }
  internal unsafe static allocator_char* GetAllocatorSelf(allocator_char* _This)
  {
    return _This;
  }
  /// <summary>
  /// The partition is truncated to a signed byte and written at offset 8 of the address before the
  /// address is passed by value to GetDeviceNumber. The byte at offset 18 of GetSessionState(Z) selects 0 here and 1 for
  /// the dry variants.
  /// </summary>
  internal unsafe static void tmpSetDebugSetPartition(int partition, svdidata.SDevAddr* devAddr, int Z)
  {
    *(sbyte*)((byte*)devAddr + 8) = (sbyte)partition;
    Module1.SetCurrentDevice(Module1.GetDeviceNumber(*devAddr, Z), Z);
    *(sbyte*)((byte*)Module1.GetSessionState(Z) + 18) = 0;
  }
  /// <summary>
  /// Same sequence as tmpSetDebugSetPartition, but it sets the session flag at offset 18 to 1.
  /// </summary>
  internal unsafe static void tmpSetDebugDryStore(int partition, svdidata.SDevAddr* devAddr, int Z)
  {
    *(sbyte*)((byte*)devAddr + 8) = (sbyte)partition;
    Module1.SetCurrentDevice(Module1.GetDeviceNumber(*devAddr, Z), Z);
    *(sbyte*)((byte*)Module1.GetSessionState(Z) + 18) = 1;
  }
  /// <summary>
  /// Forces the partition byte to 0 instead of taking it from the caller, and sets the flag to 1.
  /// </summary>
  internal unsafe static void tmpSetDebugDrySend(svdidata.SDevAddr* devAddr, int Z)
  {
    *(sbyte*)((byte*)devAddr + 8) = 0;
    Module1.SetCurrentDevice(Module1.GetDeviceNumber(*devAddr, Z), Z);
    *(sbyte*)((byte*)Module1.GetSessionState(Z) + 18) = 1;
  }
  internal unsafe static byte* GetBlockPointerAt(Block* _This, int i)
  {
    return *(byte**)_This + i;
  }
  /// <summary>
  /// Clears the pointer and the length without freeing anything, so any buffer the block owned must
  /// be released with FreeBlock first.
  /// </summary>
  internal unsafe static Block* ResetBlock(Block* _This)
  {
    *(byte**)_This = null;
    *(int*)((byte*)_This + 4) = 0;
    return _This;
  }
  /// <summary>
  /// A size of zero or less leaves an empty block with a null pointer. The memset runs only when a
  /// buffer exists.
  /// </summary>
  internal unsafe static Block* AllocateZeroedBlock(Block* _This, int _Size)
  {
    *(int*)((byte*)_This + 4) = _Size;
    if (_Size > 0)
    {
      *(byte**)_This = (byte*)Module1.CoTaskMemAlloc((uint)_Size);
    }
    else
    {
      *(int*)((byte*)_This + 4) = 0;
      *(byte**)_This = null;
    }
    if (*(byte**)_This != null)
    {
      Module1.memset(*(byte**)_This, 0, (uint)(*(int*)((byte*)_This + 4)));
    }
    return _This;
  }
  /// <summary>
  /// The new buffer is zero-filled before the copy, so a null _Src leaves a zeroed block of _Size
  /// bytes.
  /// </summary>
  internal unsafe static Block* InitializeBlockFromBuffer(Block* _This, byte* _Src, int _Size)
  {
    *(int*)((byte*)_This + 4) = _Size;
    if (_Size > 0)
    {
      *(byte**)_This = (byte*)Module1.CoTaskMemAlloc((uint)(*(int*)((byte*)_This + 4)));
      Module1.memset(*(byte**)_This, 0, (uint)(*(int*)((byte*)_This + 4)));
    }
    else
    {
      *(int*)((byte*)_This + 4) = 0;
      *(byte**)_This = null;
    }
    if (*(byte**)_This != null && _Src != null)
    {
      Module1.memcpy(*(byte**)_This, _Src, (uint)(*(int*)((byte*)_This + 4)));
    }
    return _This;
  }
  /// <summary>
  /// Copies _Src[begin, end). For example, begin 2 and end 5 copy 3 bytes from _Src + 2, and end
  /// &lt;= begin gives an empty block.
  /// </summary>
  internal unsafe static Block* InitializeBlockFromRange(Block* _This, int begin, int end, byte* _Src)
  {
    int num = end - begin;
    *(int*)((byte*)_This + 4) = num;
    if (num > 0)
    {
      *(byte**)_This = (byte*)Module1.CoTaskMemAlloc((uint)(*(int*)((byte*)_This + 4)));
    }
    else
    {
      *(int*)((byte*)_This + 4) = 0;
      *(byte**)_This = null;
    }
    if (*(byte**)_This != null)
    {
      Module1.memcpy(*(byte**)_This, _Src + begin, (uint)(*(int*)((byte*)_This + 4)));
    }
    return _This;
  }
  /// <summary>
  /// Makes a deep copy: _This receives its own buffer and never shares _Src's pointer.
  /// </summary>
  [SpecialName]
  internal unsafe static Block* CopyBlock(Block* _This, Block* _Src)
  {
    *(int*)((byte*)_This + 4) = *(int*)((byte*)_Src + 4);
    if (*(int*)((byte*)_This + 4) > 0)
    {
      *(byte**)_This = (byte*)Module1.CoTaskMemAlloc((uint)(*(int*)((byte*)_This + 4)));
    }
    else
    {
      *(int*)((byte*)_This + 4) = 0;
      *(byte**)_This = null;
    }
    if (*(byte**)_This != null)
    {
      Module1.memcpy(*(byte**)_This, *(byte**)_Src, (uint)(*(int*)((byte*)_This + 4)));
    }
    return _This;
  }
  /// <summary>
  /// Only the buffer is freed, and both fields keep their old values. The block must be reset or
  /// reinitialised before it is used again.
  /// </summary>
  internal unsafe static void FreeBlock(Block* _This)
  {
    Module1.CoTaskMemFree(*(byte**)_This);
  }
  /// <summary>
  /// Despite the terminator wording, the appended byte is XorChecksum over the existing bytes, and
  /// the length grows by one. An empty block is returned unchanged.
  /// </summary>
  internal unsafe static Block* AppendNullTerminator(Block* _This)
  {
    byte* ptr;
    if (*(int*)((byte*)_This + 4) != 0)
    {
      ptr = (byte*)Module1.CoTaskMemAlloc((uint)(*(int*)((byte*)_This + 4) + 1));
      Module1.memcpy(ptr, *(byte**)_This, (uint)(*(int*)((byte*)_This + 4)));
      *(ptr + *(int*)((byte*)_This + 4)) = Module1.XorChecksum(ptr, *(int*)((byte*)_This + 4));
      *(int*)((byte*)_This + 4) = *(int*)((byte*)_This + 4) + 1;
      Module1.CoTaskMemFree(*(byte**)_This);
      *(byte**)_This = ptr;
    }
    return _This;
  }
  internal unsafe static byte ComputeBlockChecksum(Block* _This)
  {
    return Module1.XorChecksum(*(byte**)_This, *(int*)((byte*)_This + 4));
  }
  /// <summary>
  /// Copies all but the last byte into a new buffer and frees the old one. An empty block is left
  /// as it is.
  /// </summary>
  internal unsafe static Block* TrimLastByte(Block* _This)
  {
    byte* ptr;
    if (*(int*)((byte*)_This + 4) != 0)
    {
      ptr = (byte*)Module1.CoTaskMemAlloc((uint)(*(int*)((byte*)_This + 4) - 1));
      Module1.memcpy(ptr, *(byte**)_This, (uint)(*(int*)((byte*)_This + 4) - 1));
      *(int*)((byte*)_This + 4) = *(int*)((byte*)_This + 4) - 1;
      Module1.CoTaskMemFree(*(byte**)_This);
      *(byte**)_This = ptr;
    }
    return _This;
  }
  /// <summary>
  /// Self-assignment and the case where both blocks are empty do nothing. Equal lengths reuse the
  /// existing buffer; otherwise a new buffer replaces it, and an empty _Src leaves a null pointer
  /// with length 0.
  /// </summary>
  internal unsafe static Block* AssignBlockContents(Block* _This, Block* _Src)
  {
    if (_This != _Src)
    {
      if (*(int*)((byte*)_This + 4) > 0 || *(int*)((byte*)_Src + 4) > 0)
      {
        if (*(int*)((byte*)_This + 4) == *(int*)((byte*)_Src + 4))
        {
          Module1.memcpy(*(byte**)_This, *(byte**)_Src, (uint)(*(int*)((byte*)_This + 4)));
        }
        else
        {
          byte* ptr = null;
          *(int*)((byte*)_This + 4) = *(int*)((byte*)_Src + 4);
          if (*(int*)((byte*)_This + 4) != 0)
          {
            ptr = (byte*)Module1.CoTaskMemAlloc((uint)(*(int*)((byte*)_This + 4)));
          }
          if (ptr != null)
          {
            Module1.memcpy(ptr, *(byte**)_Src, (uint)(*(int*)((byte*)_This + 4)));
          }
          Module1.CoTaskMemFree(*(byte**)_This);
          *(byte**)_This = ptr;
        }
      }
    }
    return _This;
  }
  /// <summary>
  /// Example: lengths 3 and 2 give a 5-byte buffer with _Src's bytes at offset 3. A combined length
  /// of zero or less frees the buffer and empties the block.
  /// </summary>
  internal unsafe static Block* AppendBlock(Block* _This, Block* _Src)
  {
    if (*(int*)((byte*)_This + 4) + *(int*)((byte*)_Src + 4) > 0)
    {
      byte* ptr = (byte*)Module1.CoTaskMemAlloc((uint)(*(int*)((byte*)_This + 4) + *(int*)((byte*)_Src + 4)));
      if (*(byte**)_This != null)
      {
        Module1.memcpy(ptr, *(byte**)_This, (uint)(*(int*)((byte*)_This + 4)));
      }
      if (*(byte**)_Src != null)
      {
        Module1.memcpy(ptr + *(int*)((byte*)_This + 4), *(byte**)_Src, (uint)(*(int*)((byte*)_Src + 4)));
      }
      *(int*)((byte*)_This + 4) = *(int*)((byte*)_This + 4) + *(int*)((byte*)_Src + 4);
      Module1.CoTaskMemFree(*(byte**)_This);
      *(byte**)_This = ptr;
    }
    else
    {
      Module1.CoTaskMemFree(*(byte**)_This);
      *(byte**)_This = null;
      *(int*)((byte*)_This + 4) = 0;
    }
    return _This;
  }
  /// <summary>
  /// Always reallocates to length + 1, even when the block is empty and its pointer is null.
  /// </summary>
  internal unsafe static Block* AppendByte(Block* _This, byte value)
  {
    byte* ptr = (byte*)Module1.CoTaskMemAlloc((uint)(*(int*)((byte*)_This + 4) + 1));
    if (*(byte**)_This != null)
    {
      Module1.memcpy(ptr, *(byte**)_This, (uint)(*(int*)((byte*)_This + 4)));
    }
    *(ptr + *(int*)((byte*)_This + 4)) = value;
    *(int*)((byte*)_This + 4) = *(int*)((byte*)_This + 4) + 1;
    Module1.CoTaskMemFree(*(byte**)_This);
    *(byte**)_This = ptr;
    return _This;
  }
  /// <summary>
  /// Writes into the existing buffer without resizing it, so pos plus _Src's length must not exceed
  /// _This's length.
  /// </summary>
  internal unsafe static void CopyBlockAt(Block* _This, int pos, Block* _Src)
  {
    if (*(int*)((byte*)_Src + 4) != 0)
    {
      byte* s = *(byte**)_This + pos;
      Module1.memcpy(s, *(byte**)_Src, (uint)(*(int*)((byte*)_Src + 4)));
    }
  }
  /// <summary>
  /// Shrinking only lowers the length and keeps the larger buffer. Growing zero-fills the new tail;
  /// for example, going from 3 to 5 bytes leaves bytes 3 and 4 as 0.
  /// </summary>
  internal unsafe static void ResizeBlock(Block* _This, int new_len)
  {
    if (new_len <= 0)
    {
      Module1.CoTaskMemFree(*(byte**)_This);
      *(byte**)_This = null;
      *(int*)((byte*)_This + 4) = 0;
    }
    else if (new_len <= *(int*)((byte*)_This + 4))
    {
      *(int*)((byte*)_This + 4) = new_len;
    }
    else
    {
      byte* ptr = (byte*)Module1.CoTaskMemAlloc((uint)new_len);
      byte* s = ptr + *(int*)((byte*)_This + 4);
      Module1.memset(s, 0, (uint)(new_len - *(int*)((byte*)_This + 4)));
      Module1.memcpy(ptr, *(byte**)_This, (uint)(*(int*)((byte*)_This + 4)));
      *(int*)((byte*)_This + 4) = new_len;
      Module1.CoTaskMemFree(*(byte**)_This);
      *(byte**)_This = ptr;
    }
  }
  /// <summary>
  /// Returns 1 or 0. Two empty blocks compare equal without their pointers being read.
  /// </summary>
  internal unsafe static int BlocksEqual(Block* _This, Block* _Other)
  {
    int result;
    if (*(int*)((byte*)_This + 4) != *(int*)((byte*)_Other + 4))
    {
      result = 0;
    }
    else if (*(int*)((byte*)_This + 4) != 0)
    {
      int num;
      if (Module1.memcmp(*(byte**)_This, *(byte**)_Other, (uint)(*(int*)((byte*)_This + 4))) == 0)
      {
        num = 1;
      }
      else
      {
        num = 0;
      }
      result = num;
    }
    else
    {
      result = 1;
    }
    return result;
  }
  /// <summary>
  /// Because the switch subtracts 1, the classes that return true are 1, 5, 8, 10, 13, 15, 18, 20,
  /// 21, 22, 26, 27, 28, 29, 30, 50, 57 and 58. Any other value, listed or not, returns false. For
  /// example, class 30 hits case 29 and returns true, while class 31 hits case 30 and returns
  /// false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsSupportedDeviceClass(svdidata.TDeviceClass deviceClass)
  {
    bool result = false;
    bool result2;
    switch (deviceClass - 1)
    {
      case 0:
      case (svdidata.TDeviceClass)4:
      case (svdidata.TDeviceClass)7:
      case (svdidata.TDeviceClass)9:
      case (svdidata.TDeviceClass)12:
      case (svdidata.TDeviceClass)14:
      case (svdidata.TDeviceClass)17:
      case (svdidata.TDeviceClass)19:
      case (svdidata.TDeviceClass)20:
      case (svdidata.TDeviceClass)21:
      case (svdidata.TDeviceClass)25:
      case (svdidata.TDeviceClass)26:
      case (svdidata.TDeviceClass)27:
      case (svdidata.TDeviceClass)28:
      case (svdidata.TDeviceClass)29:
      case (svdidata.TDeviceClass)49:
      case (svdidata.TDeviceClass)56:
      case (svdidata.TDeviceClass)57:
        result = true;
        break;
      case (svdidata.TDeviceClass)1:
      case (svdidata.TDeviceClass)2:
      case (svdidata.TDeviceClass)3:
      case (svdidata.TDeviceClass)5:
      case (svdidata.TDeviceClass)6:
      case (svdidata.TDeviceClass)8:
      case (svdidata.TDeviceClass)10:
      case (svdidata.TDeviceClass)11:
      case (svdidata.TDeviceClass)13:
      case (svdidata.TDeviceClass)15:
      case (svdidata.TDeviceClass)16:
      case (svdidata.TDeviceClass)18:
      case (svdidata.TDeviceClass)22:
      case (svdidata.TDeviceClass)23:
      case (svdidata.TDeviceClass)24:
      case (svdidata.TDeviceClass)30:
      case (svdidata.TDeviceClass)31:
      case (svdidata.TDeviceClass)32:
      case (svdidata.TDeviceClass)33:
      case (svdidata.TDeviceClass)34:
      case (svdidata.TDeviceClass)35:
      case (svdidata.TDeviceClass)36:
      case (svdidata.TDeviceClass)37:
      case (svdidata.TDeviceClass)38:
      case (svdidata.TDeviceClass)39:
      case (svdidata.TDeviceClass)40:
      case (svdidata.TDeviceClass)41:
      case (svdidata.TDeviceClass)42:
      case (svdidata.TDeviceClass)43:
      case (svdidata.TDeviceClass)44:
      case (svdidata.TDeviceClass)45:
      case (svdidata.TDeviceClass)46:
      case (svdidata.TDeviceClass)47:
      case (svdidata.TDeviceClass)48:
      case (svdidata.TDeviceClass)50:
      case (svdidata.TDeviceClass)51:
      case (svdidata.TDeviceClass)52:
      case (svdidata.TDeviceClass)53:
      case (svdidata.TDeviceClass)54:
      case (svdidata.TDeviceClass)55:
        break;
    }
    result2 = result;
    return result2;
  }
  /// <summary>
  /// Returns false when the ushort at offset 0 is 26 or 27, or when the byte at offset 2 is 16 or
  /// more. A first word of 25 with a byte of 15 passes.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal unsafe static bool IsLockInfoValid(svdidata.SReadPublicLockG2Info* crInfo)
  {
    bool flag = true;
    int num = *(ushort*)crInfo;
    if (num >= 26 && num <= 27)
    {
      flag = false;
    }
    else if (*((byte*)crInfo + 2) >= 16)
    {
      flag = false;
    }
    return flag;
  }
  /// <summary>
  /// The switch subtracts 11, so true is returned for classes 11, 18, 21, 22, 23, 26, 27 and 28.
  /// Class 29 reaches case 18 and returns false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsDeviceClassInGroup(svdidata.TDeviceClass deviceClass, uint deviceSubclass)
  {
    bool result = false;
    bool result2;
    switch (deviceClass - 11)
    {
      case 0:
      case (svdidata.TDeviceClass)7:
      case (svdidata.TDeviceClass)10:
      case (svdidata.TDeviceClass)11:
      case (svdidata.TDeviceClass)12:
      case (svdidata.TDeviceClass)15:
      case (svdidata.TDeviceClass)16:
      case (svdidata.TDeviceClass)17:
        result = true;
        break;
      case (svdidata.TDeviceClass)1:
      case (svdidata.TDeviceClass)2:
      case (svdidata.TDeviceClass)3:
      case (svdidata.TDeviceClass)4:
      case (svdidata.TDeviceClass)5:
      case (svdidata.TDeviceClass)6:
      case (svdidata.TDeviceClass)8:
      case (svdidata.TDeviceClass)9:
      case (svdidata.TDeviceClass)13:
      case (svdidata.TDeviceClass)14:
        break;
      case (svdidata.TDeviceClass)18:
        result = false;
        break;
    }
    result2 = result;
    return result2;
  }
  /// <summary>
  /// Returns true only for class 50, the same test as IsDeviceClassFiftyCheck.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsDeviceClassFifty(svdidata.TDeviceClass deviceClass)
  {
    bool result = false;
    bool result2;
    if (deviceClass != (svdidata.TDeviceClass)50)
    {
    }
    else
    {
      result = true;
    }
    result2 = result;
    return result2;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsDeviceClassFiftyCheck(svdidata.TDeviceClass deviceClass)
  {
    bool result = false;
    bool result2;
    if (deviceClass != (svdidata.TDeviceClass)50)
    {
    }
    else
    {
      result = true;
    }
    result2 = result;
    return result2;
  }
  /// <summary>
  /// True only for the variant values 7, 15, 21, 24 and 38.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsSpecialVariant(svdidata.TDeviceVariantId devVariantId)
  {
    bool result;
    switch (devVariantId)
    {
      case (svdidata.TDeviceVariantId)21:
      case (svdidata.TDeviceVariantId)7:
      case (svdidata.TDeviceVariantId)15:
      case (svdidata.TDeviceVariantId)38:
      case (svdidata.TDeviceVariantId)24:
        result = true;
        break;
      default:
        result = false;
        break;
    }
    return result;
  }
  /// <summary>
  /// True only for classes 20, 25 and 29, whatever the subclass.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsDeviceClassInSet(svdidata.TDeviceClass deviceClass)
  {
    bool result = false;
    bool result2;
    if (deviceClass != (svdidata.TDeviceClass)20 && deviceClass != (svdidata.TDeviceClass)25 && deviceClass != (svdidata.TDeviceClass)29)
    {
    }
    else
    {
      result = true;
    }
    result2 = result;
    return result2;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsDeviceClassTwentyNine(svdidata.TDeviceClass deviceClass)
  {
    bool result = false;
    bool result2;
    if (deviceClass != (svdidata.TDeviceClass)29)
    {
    }
    else
    {
      result = true;
    }
    result2 = result;
    return result2;
  }
  /// <summary>
  /// Classes 20 and 25 match for any subclass, while class 29 matches only subclasses 1 to 3. For
  /// example, class 29 with subclass 4 returns false.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsSubclassedDeviceClass(svdidata.TDeviceClass deviceClass, int deviceSubClass)
  {
    bool result = false;
    bool result2;
    if (deviceClass == (svdidata.TDeviceClass)20 || deviceClass == (svdidata.TDeviceClass)25)
    {
      result = true;
    }
    else if (deviceClass == (svdidata.TDeviceClass)29)
    {
      switch (deviceSubClass)
      {
        case 1:
        case 2:
        case 3:
          result = true;
          break;
      }
    }
    result2 = result;
    return result2;
  }
  /// <summary>
  /// The class-29 branch of IsSubclassedDeviceClass, without the 20 and 25 cases.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsDeviceClassTwentyNineSubclass(svdidata.TDeviceClass deviceClass, int deviceSubClass)
  {
    bool result = false;
    bool result2;
    if (deviceClass == (svdidata.TDeviceClass)29)
    {
      switch (deviceSubClass)
      {
        case 1:
        case 2:
        case 3:
          result = true;
          break;
      }
    }
    result2 = result;
    return result2;
  }
  /// <summary>
  /// This and IsDeviceClassFiftyTwo each test a single class value, 51 and 52.
  /// </summary>
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsDeviceClassFiftyOne(svdidata.TDeviceClass deviceClass)
  {
    bool result = false;
    bool result2;
    if (deviceClass != (svdidata.TDeviceClass)51)
    {
    }
    else
    {
      result = true;
    }
    result2 = result;
    return result2;
  }
  [return: MarshalAs(UnmanagedType.U1)]
  internal static bool IsDeviceClassFiftyTwo(svdidata.TDeviceClass deviceClass)
  {
    bool result = false;
    bool result2;
    if (deviceClass != (svdidata.TDeviceClass)52)
    {
    }
    else
    {
      result = true;
    }
    result2 = result;
    return result2;
  }
}
