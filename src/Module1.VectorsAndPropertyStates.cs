/*
 * Provides pointer-level vector helpers for two fixed-size record types (13-byte tExceptionList
 * and 24-byte tDaySchedules), plus helpers for property-state batches, read-atom tables, value
 * export and date conversion. Each vector stores three 32-bit addresses at offsets 0, 4 and 8
 * (first element, one past the last used element, one past the allocated capacity), and its
 * allocator and value block share that same address. The tidy and change-array routines release
 * old storage in this order: reset the container base, destroy the element range, deallocate by
 * capacity, then rewrite the three addresses. cPropertiesStates is a raw block whose record buffer
 * and per-record tables are filled by index, up to a count that InitPropertiesStates sets.
 */
using System;
using System.Runtime.InteropServices;
using std;
using DrvBaseLib;
using svdidata;
internal partial class Module1
{
    internal static unsafe tExceptionList** GetExceptionLastConst(_Vector_alloc_tExceptionList* vector)
    {
        // The "last" slot is the second 32-bit address in the value block, 4 bytes after "first";
        // "end" follows at offset 8.
        tExceptionList** last = (tExceptionList**)((nint)GetExceptionDataConst(vector) + 4);
        return last;
    }
    internal static unsafe tExceptionList** GetExceptionLast(_Vector_alloc_tExceptionList* vector)
    {
        tExceptionList** last = (tExceptionList**)((nint)GetExceptionData(vector) + 4);
        return last;
    }
    internal static unsafe tExceptionList** GetExceptionFirstConst(_Vector_alloc_tExceptionList* vector)
    {
        // "first" sits at offset 0 of the value block, so the block's address is also the address
        // of the first-element pointer.
        tExceptionList** first = (tExceptionList**)GetExceptionDataConst(vector);
        return first;
    }
    internal static unsafe tExceptionList** GetExceptionFirst(_Vector_alloc_tExceptionList* vector)
    {
        tExceptionList** first = (tExceptionList**)GetExceptionData(vector);
        return first;
    }
    internal static unsafe _Vector_val_tExceptionList* GetExceptionData(_Vector_alloc_tExceptionList* vector)
    {
        // The compressed pair is reached by casting the vector pointer itself, so vector, pair and
        // value block all share one address.
        _Vector_val_tExceptionList* data = GetExceptionPairValue((_Compressed_pair_tExceptionList*)vector);
        return data;
    }
    internal static unsafe allocator_tExceptionList* GetExceptionAllocator(_Vector_alloc_tExceptionList* vector)
    {
        allocator_tExceptionList* allocator = GetExceptionPairAllocator((_Compressed_pair_tExceptionList*)vector);
        return allocator;
    }
    internal static unsafe _Vector_alloc_tExceptionList* InitExceptionVectorAlloc(_Vector_alloc_tExceptionList* vector)
    {
        // The tag value carries no data; it only selects the pair initializer that sets up the
        // allocator and then zeroes the three addresses.
        _Zero_then_variadic_args_t tag = default(_Zero_then_variadic_args_t);
        InitExceptionPair((_Compressed_pair_tExceptionList*)vector, tag);
        return vector;
    }
    internal static unsafe void OrphanExceptionRange(vector_tExceptionList* vector, tExceptionList* first, tExceptionList* last)
    {
    }
    internal static unsafe void TidyExceptionVector(vector_tExceptionList* vector)
    {
        // Iterator bookkeeping is reset before the storage is released, so no iterator refers to
        // the block being freed.
        OrphanAllExceptions((_Vector_alloc_tExceptionList*)vector);
        // A zero first address means the vector never received storage, and there is nothing to
        // destroy or free.
        if (*(int*)GetExceptionFirst((_Vector_alloc_tExceptionList*)vector) != 0)
        {
            // Elements are destroyed before the block is deallocated, and the capacity passed on
            // the next line is read while the three addresses still describe the old block, so the
            // pointers are only zeroed at the end.
            DestroyExceptionRange(vector, *GetExceptionFirst((_Vector_alloc_tExceptionList*)vector), *GetExceptionLast((_Vector_alloc_tExceptionList*)vector));
            DeallocateExceptions(GetExceptionAllocator((_Vector_alloc_tExceptionList*)vector), *GetExceptionFirst((_Vector_alloc_tExceptionList*)vector), GetExceptionCapacity(vector));
            *(int*)GetExceptionFirst((_Vector_alloc_tExceptionList*)vector) = 0;
            *(int*)GetExceptionLast((_Vector_alloc_tExceptionList*)vector) = 0;
            *(int*)GetExceptionEnd((_Vector_alloc_tExceptionList*)vector) = 0;
        }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasUnusedExceptionCapacity(vector_tExceptionList* vector)
    {
        int differs;
        // The result is true when "end" and "last" differ, meaning allocated slots remain past the
        // last used element; a vector with no storage has both at zero and reports false.
        if (*(int*)GetExceptionEndConst((_Vector_alloc_tExceptionList*)vector) != *(int*)GetExceptionLastConst((_Vector_alloc_tExceptionList*)vector))
        {
            differs = 1;
        }
        else
        {
            differs = 0;
        }
        return differs != 0;
    }
    internal static unsafe _Vector_iterator_tDaySchedules* AdvanceDayScheduleIterator(_Vector_iterator_tDaySchedules* iterator, int _Off)
    {
        // The mutable iterator has the same layout as the const iterator, so advancing goes
        // through the const version and the same pointer is returned.
        AdvanceDayScheduleConstIterator((_Vector_const_iterator_tDaySchedules*)iterator, _Off);
        return iterator;
    }
    internal static unsafe _Vector_iterator_tDaySchedules* InitDayScheduleIterator(_Vector_iterator_tDaySchedules* iterator, tDaySchedules* _Parg, _Container_base0* _Pvector)
    {
        // Construction is delegated to the const-iterator initializer, which stores the element
        // address and attaches the container.
        InitDayScheduleConstIterator((_Vector_const_iterator_tDaySchedules*)iterator, _Parg, _Pvector);
        return iterator;
    }
    internal static unsafe tDaySchedules** GetDayScheduleEndConst(_Vector_alloc_tDaySchedules* vector)
    {
        // "end" is the third 32-bit address, 8 bytes into the value block.
        tDaySchedules** end = (tDaySchedules**)((nint)GetDayScheduleDataConst(vector) + 8);
        return end;
    }
    internal static unsafe tDaySchedules** GetDayScheduleLastConst(_Vector_alloc_tDaySchedules* vector)
    {
        // Day-schedule vectors use the same 0/4/8 layout as exception vectors; only the element
        // size (24 bytes) differs.
        tDaySchedules** last = (tDaySchedules**)((nint)GetDayScheduleDataConst(vector) + 4);
        return last;
    }
    internal static unsafe tDaySchedules** GetDayScheduleLast(_Vector_alloc_tDaySchedules* vector)
    {
        tDaySchedules** last = (tDaySchedules**)((nint)GetDayScheduleData(vector) + 4);
        return last;
    }
    internal static unsafe tDaySchedules** GetDayScheduleFirstConst(_Vector_alloc_tDaySchedules* vector)
    {
        tDaySchedules** first = (tDaySchedules**)GetDayScheduleDataConst(vector);
        return first;
    }
    internal static unsafe tDaySchedules** GetDayScheduleFirst(_Vector_alloc_tDaySchedules* vector)
    {
        tDaySchedules** first = (tDaySchedules**)GetDayScheduleData(vector);
        return first;
    }
    internal static unsafe _Vector_val_tDaySchedules* GetDayScheduleData(_Vector_alloc_tDaySchedules* vector)
    {
        // As with exceptions, the pair is the vector's own address reinterpreted.
        _Vector_val_tDaySchedules* data = GetDaySchedulePairValue((_Compressed_pair_tDaySchedules*)vector);
        return data;
    }
    internal static unsafe allocator_tDaySchedules* GetDayScheduleAllocator(_Vector_alloc_tDaySchedules* vector)
    {
        allocator_tDaySchedules* allocator = GetDaySchedulePairAllocator((_Compressed_pair_tDaySchedules*)vector);
        return allocator;
    }
    internal static unsafe _Vector_alloc_tDaySchedules* InitDayScheduleVectorAlloc(_Vector_alloc_tDaySchedules* vector)
    {
        _Zero_then_variadic_args_t tag = default(_Zero_then_variadic_args_t);
        InitDaySchedulePair((_Compressed_pair_tDaySchedules*)vector, tag);
        return vector;
    }
    internal static unsafe void OrphanDayScheduleRange(vector_tDaySchedules* vector, tDaySchedules* first, tDaySchedules* last)
    {
    }
    internal static unsafe void TidyDayScheduleVector(vector_tDaySchedules* vector)
    {
        // Same sequence as TidyExceptionVector: reset iterator bookkeeping, then destroy,
        // deallocate by capacity and zero first, last and end, all skipped when first is zero.
        OrphanAllDaySchedules((_Vector_alloc_tDaySchedules*)vector);
        if (*(int*)GetDayScheduleFirst((_Vector_alloc_tDaySchedules*)vector) != 0)
        {
            DestroyDayScheduleRange(vector, *GetDayScheduleFirst((_Vector_alloc_tDaySchedules*)vector), *GetDayScheduleLast((_Vector_alloc_tDaySchedules*)vector));
            DeallocateDaySchedules(GetDayScheduleAllocator((_Vector_alloc_tDaySchedules*)vector), *GetDayScheduleFirst((_Vector_alloc_tDaySchedules*)vector), GetDayScheduleCapacity(vector));
            *(int*)GetDayScheduleFirst((_Vector_alloc_tDaySchedules*)vector) = 0;
            *(int*)GetDayScheduleLast((_Vector_alloc_tDaySchedules*)vector) = 0;
            *(int*)GetDayScheduleEnd((_Vector_alloc_tDaySchedules*)vector) = 0;
        }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasUnusedDayScheduleCapacity(vector_tDaySchedules* vector)
    {
        int differs;
        // Compares the raw end and last addresses; any gap means at least one unused 24-byte slot.
        if (*(int*)GetDayScheduleEndConst((_Vector_alloc_tDaySchedules*)vector) != *(int*)GetDayScheduleLastConst((_Vector_alloc_tDaySchedules*)vector))
        {
            differs = 1;
        }
        else
        {
            differs = 0;
        }
        return differs != 0;
    }
    internal static unsafe _Vector_val_tExceptionList* GetExceptionPairValue(_Compressed_pair_tExceptionList* pair)
    {
        // The value block starts at the pair's address, so this is a plain reinterpretation with
        // no offset.
        _Vector_val_tExceptionList* value = (_Vector_val_tExceptionList*)pair;
        return value;
    }
    internal static unsafe allocator_tExceptionList* GetExceptionPairAllocator(_Compressed_pair_tExceptionList* pair)
    {
        // The allocator occupies no separate bytes, so its pointer is the pair's address too.
        allocator_tExceptionList* allocator = (allocator_tExceptionList*)pair;
        return allocator;
    }
    internal static unsafe _Vector_const_iterator_tExceptionList* AdvanceExceptionIterator(_Vector_const_iterator_tExceptionList* iterator, int _Off)
    {
        // The offset check does no work here; the iterator's first 32-bit word is a raw element
        // address, moved by _Off times 13 bytes, for example _Off 2 moves it 26 bytes and _Off -1
        // moves it back 13.
        VerifyExceptionOffset(iterator, _Off);
        *(int*)iterator = *(int*)iterator + _Off * 13;
        return iterator;
    }
    /// <summary>
    /// The iterator's first word becomes the element address as a 32-bit int, and the container
    /// pointer is then handed to AdoptIteratorContainer.
    /// </summary>
    internal static unsafe _Vector_const_iterator_tExceptionList* InitExceptionIterator(_Vector_const_iterator_tExceptionList* iterator, tExceptionList* _Parg, _Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        AdoptIteratorContainer((_Iterator_base0*)iterator, _Pvector);
        return iterator;
    }
    internal static unsafe tExceptionList** GetExceptionEnd(_Vector_alloc_tExceptionList* vector)
    {
        // Mutable counterpart of the const accessor; both resolve to offset 8 of the value block.
        tExceptionList** end = (tExceptionList**)((nint)GetExceptionData(vector) + 8);
        return end;
    }
    internal static unsafe _Vector_val_tExceptionList* GetExceptionDataConst(_Vector_alloc_tExceptionList* vector)
    {
        _Vector_val_tExceptionList* data = GetExceptionPairValueConst((_Compressed_pair_tExceptionList*)vector);
        return data;
    }
    internal static unsafe void OrphanAllExceptions(_Vector_alloc_tExceptionList* vector)
    {
        // The value block's start is treated as the container base, and resetting it detaches any
        // iterators tied to this vector.
        ResetContainerBase((_Container_base0*)GetExceptionData(vector));
    }
    internal static unsafe void DestroyExceptionRange(vector_tExceptionList* vector, tExceptionList* _First, tExceptionList* _Last)
    {
        // The allocator passed on is the one embedded at the vector's own address.
        DestroyExceptionsWithAllocator(_First, _Last, GetExceptionAllocator((_Vector_alloc_tExceptionList*)vector));
    }
    internal static unsafe void DeallocateExceptions(allocator_tExceptionList* allocator, tExceptionList* _Ptr, uint _Count)
    {
        // The byte count is _Count times 13, so a capacity of 5 releases 65 bytes.
        DeallocateStorage(_Ptr, _Count * 13u);
    }
    internal static unsafe _Vector_val_tDaySchedules* GetDaySchedulePairValue(_Compressed_pair_tDaySchedules* pair)
    {
        _Vector_val_tDaySchedules* value = (_Vector_val_tDaySchedules*)pair;
        return value;
    }
    internal static unsafe allocator_tDaySchedules* GetDaySchedulePairAllocator(_Compressed_pair_tDaySchedules* pair)
    {
        allocator_tDaySchedules* allocator = (allocator_tDaySchedules*)pair;
        return allocator;
    }
    internal static unsafe _Vector_const_iterator_tDaySchedules* AdvanceDayScheduleConstIterator(_Vector_const_iterator_tDaySchedules* iterator, int _Off)
    {
        // No range check is made; the stored address moves by 24 bytes per step, so _Off 3 adds
        // 72.
        VerifyDayScheduleOffset(iterator, _Off);
        *(int*)iterator = *(int*)iterator + _Off * 24;
        return iterator;
    }
    internal static unsafe _Vector_const_iterator_tDaySchedules* InitDayScheduleConstIterator(_Vector_const_iterator_tDaySchedules* iterator, tDaySchedules* _Parg, _Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        AdoptIteratorContainer((_Iterator_base0*)iterator, _Pvector);
        return iterator;
    }
    internal static unsafe tDaySchedules** GetDayScheduleEnd(_Vector_alloc_tDaySchedules* vector)
    {
        tDaySchedules** end = (tDaySchedules**)((nint)GetDayScheduleData(vector) + 8);
        return end;
    }
    internal static unsafe _Vector_val_tDaySchedules* GetDayScheduleDataConst(_Vector_alloc_tDaySchedules* vector)
    {
        _Vector_val_tDaySchedules* data = GetDaySchedulePairValueConst((_Compressed_pair_tDaySchedules*)vector);
        return data;
    }
    internal static unsafe void OrphanAllDaySchedules(_Vector_alloc_tDaySchedules* vector)
    {
        // Same container-base reset as for exceptions, applied to the day-schedule value block.
        ResetContainerBase((_Container_base0*)GetDayScheduleData(vector));
    }
    internal static unsafe void DestroyDayScheduleRange(vector_tDaySchedules* vector, tDaySchedules* _First, tDaySchedules* _Last)
    {
        DestroyDaySchedulesWithAllocator(_First, _Last, GetDayScheduleAllocator((_Vector_alloc_tDaySchedules*)vector));
    }
    internal static unsafe void DeallocateDaySchedules(allocator_tDaySchedules* allocator, tDaySchedules* _Ptr, uint _Count)
    {
        // 24 bytes per slot, so a capacity of 4 releases 96 bytes.
        DeallocateStorage(_Ptr, _Count * 24u);
    }
    internal static unsafe _Vector_val_tExceptionList* GetExceptionPairValueConst(_Compressed_pair_tExceptionList* pair)
    {
        // The const accessor reinterprets the pair exactly as the mutable one does.
        _Vector_val_tExceptionList* value = (_Vector_val_tExceptionList*)pair;
        return value;
    }
    internal static unsafe void VerifyExceptionOffset(_Vector_const_iterator_tExceptionList* iterator, int _Off)
    {
    }
    internal static unsafe _Vector_val_tDaySchedules* GetDaySchedulePairValueConst(_Compressed_pair_tDaySchedules* pair)
    {
        _Vector_val_tDaySchedules* value = (_Vector_val_tDaySchedules*)pair;
        return value;
    }
    internal static unsafe void VerifyDayScheduleOffset(_Vector_const_iterator_tDaySchedules* iterator, int _Off)
    {
    }
    internal static unsafe _Vector_val_tExceptionList* ExceptionDataAddress(_Vector_val_tExceptionList* _Val)
    {
        return _Val;
    }
    internal static unsafe tExceptionList* UnfancyException(tExceptionList* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe void DestroyException(allocator_tExceptionList* allocator, tExceptionList* _Ptr)
    {
    }
    internal static unsafe tExceptionList* ExceptionAddress(tExceptionList* _Arg)
    {
        return _Arg;
    }
    internal static unsafe _Vector_val_tDaySchedules* DayScheduleDataAddress(_Vector_val_tDaySchedules* _Val)
    {
        return _Val;
    }
    internal static unsafe tDaySchedules* UnfancyDaySchedule(tDaySchedules* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe void DestroyDaySchedule(allocator_tDaySchedules* allocator, tDaySchedules* _Ptr)
    {
    }
    internal static unsafe tDaySchedules* DayScheduleAddress(tDaySchedules* _Arg)
    {
        return _Arg;
    }
    internal static unsafe _Compressed_pair_tExceptionList* InitExceptionPair(_Compressed_pair_tExceptionList* pair, _Zero_then_variadic_args_t tag)
    {
        // Both parts live at the pair's address: the allocator step returns it unchanged, and the
        // data step then zeroes the three addresses.
        InitExceptionAllocator((allocator_tExceptionList*)pair);
        InitExceptionData((_Vector_val_tExceptionList*)pair);
        return pair;
    }
    internal static unsafe _Compressed_pair_tDaySchedules* InitDaySchedulePair(_Compressed_pair_tDaySchedules* pair, _Zero_then_variadic_args_t tag)
    {
        InitDayScheduleAllocator((allocator_tDaySchedules*)pair);
        InitDayScheduleData((_Vector_val_tDaySchedules*)pair);
        return pair;
    }
    /// <summary>
    /// The three stored 32-bit addresses become zero, which is the "no storage" state that the tidy
    /// and change-array routines test through the first address.
    /// </summary>
    internal static unsafe _Vector_val_tExceptionList* InitExceptionData(_Vector_val_tExceptionList* data)
    {
        *(int*)data = 0;
        *(int*)((nint)data + 4) = 0;
        *(int*)((nint)data + 8) = 0;
        return data;
    }
    internal static unsafe void ChangeExceptionArray(vector_tExceptionList* vector, tExceptionList* _Newvec, uint _Newsize, uint _Newcapacity)
    {
        // Old contents are released exactly as in TidyExceptionVector, but the addresses are then
        // overwritten with the new block instead of being zeroed.
        OrphanAllExceptions((_Vector_alloc_tExceptionList*)vector);
        if (*(int*)GetExceptionFirst((_Vector_alloc_tExceptionList*)vector) != 0)
        {
            // Destroy and deallocate run only if an old block exists, and they use the old last
            // address and old capacity before these are overwritten below.
            DestroyExceptionRange(vector, *GetExceptionFirst((_Vector_alloc_tExceptionList*)vector), *GetExceptionLast((_Vector_alloc_tExceptionList*)vector));
            DeallocateExceptions(GetExceptionAllocator((_Vector_alloc_tExceptionList*)vector), *GetExceptionFirst((_Vector_alloc_tExceptionList*)vector), GetExceptionCapacity(vector));
        }
        *(int*)GetExceptionFirst((_Vector_alloc_tExceptionList*)vector) = (int)_Newvec;
        *(int*)GetExceptionLast((_Vector_alloc_tExceptionList*)vector) = (int)((nint)_Newvec + (int)_Newsize * 13);
        *(int*)GetExceptionEnd((_Vector_alloc_tExceptionList*)vector) = (int)((nint)_Newvec + (int)_Newcapacity * 13);
    }
    internal static unsafe uint CalculateExceptionGrowth(vector_tExceptionList* vector, uint _Newsize)
    {
        uint result;
        // Growth is by half of the current capacity, unless that would run past the maximum size
        // or stay below the requested size.
        uint capacity = GetExceptionCapacity(vector);
        // Written as capacity > max - capacity/2 so that capacity + capacity/2 is never computed
        // when it would exceed the maximum; in that case the exact requested size is returned.
        if (capacity > GetExceptionVectorMaxSize(vector) - capacity / 2u)
        {
            result = _Newsize;
        }
        else
        {
            // Example: capacity 10 gives 15; a request for 12 then returns 15, while a request for
            // 20 returns 20.
            uint geometric = capacity + capacity / 2u;
            if (geometric < _Newsize)
            {
                result = _Newsize;
            }
            else
            {
                result = geometric;
            }
        }
        return result;
    }
    internal static unsafe tExceptionList* MoveExceptions(vector_tExceptionList* vector, tExceptionList* _First, tExceptionList* _Last, tExceptionList* _Dest)
    {
        // The returned pointer comes from MoveExceptionsUninitialized, which receives the vector's
        // embedded allocator.
        return MoveExceptionsUninitialized(_First, _Last, _Dest, GetExceptionAllocator((_Vector_alloc_tExceptionList*)vector));
    }
    internal static unsafe tExceptionList* AllocateExceptions(allocator_tExceptionList* allocator, uint _Count)
    {
        // The byte size comes from GetExceptionAllocationSize, so a count past the limit is
        // requested as uint.MaxValue bytes instead of a wrapped, smaller size.
        return (tExceptionList*)AllocateStorage(GetExceptionAllocationSize(_Count));
    }
    internal static unsafe allocator_tExceptionList* InitExceptionAllocator(allocator_tExceptionList* allocator)
    {
        return allocator;
    }
    internal static unsafe _Vector_val_tDaySchedules* InitDayScheduleData(_Vector_val_tDaySchedules* data)
    {
        *(int*)data = 0;
        *(int*)((nint)data + 4) = 0;
        *(int*)((nint)data + 8) = 0;
        return data;
    }
    internal static unsafe void ChangeDayScheduleArray(vector_tDaySchedules* vector, tDaySchedules* _Newvec, uint _Newsize, uint _Newcapacity)
    {
        // Mirrors ChangeExceptionArray with 24-byte elements: reset, release the old block if any,
        // then install the new one.
        OrphanAllDaySchedules((_Vector_alloc_tDaySchedules*)vector);
        if (*(int*)GetDayScheduleFirst((_Vector_alloc_tDaySchedules*)vector) != 0)
        {
            DestroyDayScheduleRange(vector, *GetDayScheduleFirst((_Vector_alloc_tDaySchedules*)vector), *GetDayScheduleLast((_Vector_alloc_tDaySchedules*)vector));
            DeallocateDaySchedules(GetDayScheduleAllocator((_Vector_alloc_tDaySchedules*)vector), *GetDayScheduleFirst((_Vector_alloc_tDaySchedules*)vector), GetDayScheduleCapacity(vector));
        }
        *(int*)GetDayScheduleFirst((_Vector_alloc_tDaySchedules*)vector) = (int)_Newvec;
        *(int*)GetDayScheduleLast((_Vector_alloc_tDaySchedules*)vector) = (int)((nint)_Newvec + (int)_Newsize * 24);
        *(int*)GetDayScheduleEnd((_Vector_alloc_tDaySchedules*)vector) = (int)((nint)_Newvec + (int)_Newcapacity * 24);
    }
    internal static unsafe uint CalculateDayScheduleGrowth(vector_tDaySchedules* vector, uint _Newsize)
    {
        uint result;
        // Same growth rule as for exceptions: capacity + capacity/2, or _Newsize when that is
        // larger or when growth would pass the maximum.
        uint capacity = GetDayScheduleCapacity(vector);
        if (capacity > GetDayScheduleVectorMaxSize(vector) - capacity / 2u)
        {
            result = _Newsize;
        }
        else
        {
            // Example: capacity 4 gives 6; a request for 5 returns 6, a request for 9 returns 9.
            uint geometric = capacity + capacity / 2u;
            if (geometric < _Newsize)
            {
                result = _Newsize;
            }
            else
            {
                result = geometric;
            }
        }
        return result;
    }
    internal static unsafe tDaySchedules* MoveDaySchedules(vector_tDaySchedules* vector, tDaySchedules* _First, tDaySchedules* _Last, tDaySchedules* _Dest)
    {
        return MoveDaySchedulesUninitialized(_First, _Last, _Dest, GetDayScheduleAllocator((_Vector_alloc_tDaySchedules*)vector));
    }
    internal static unsafe tDaySchedules* AllocateDaySchedules(allocator_tDaySchedules* allocator, uint _Count)
    {
        // The size passes through GetDayScheduleAllocationSize, which saturates at uint.MaxValue
        // for counts past 178956970.
        return (tDaySchedules*)AllocateStorage(GetDayScheduleAllocationSize(_Count));
    }
    internal static unsafe allocator_tDaySchedules* InitDayScheduleAllocator(allocator_tDaySchedules* allocator)
    {
        return allocator;
    }
    internal static unsafe uint GetExceptionMaxSize(allocator_tExceptionList* allocator)
    {
        // 330382099 is the largest count whose product with 13 still fits in a 32-bit unsigned
        // value; GetExceptionAllocationSize uses the same bound.
        uint maxSize = 330382099u;
        return maxSize;
    }
    internal static unsafe allocator_tExceptionList* GetExceptionAllocatorConst(_Vector_alloc_tExceptionList* vector)
    {
        allocator_tExceptionList* allocator = GetExceptionPairAllocatorConst((_Compressed_pair_tExceptionList*)vector);
        return allocator;
    }
    internal static unsafe void MoveExceptionsIfNoexcept(vector_tExceptionList* vector, tExceptionList* _First, tExceptionList* _Last, tExceptionList* _Dest, true_type tag)
    {
        // Moves the range into uninitialized storage with the vector's allocator; the tag argument
        // is not read.
        MoveExceptionsUninitialized(_First, _Last, _Dest, GetExceptionAllocator((_Vector_alloc_tExceptionList*)vector));
    }
    internal static unsafe uint GetDayScheduleMaxSize(allocator_tDaySchedules* allocator)
    {
        // 178956970 times 24 is 4294967280, just below uint.MaxValue, while one more element would
        // overflow 32 bits.
        uint maxSize = 178956970u;
        return maxSize;
    }
    internal static unsafe allocator_tDaySchedules* GetDayScheduleAllocatorConst(_Vector_alloc_tDaySchedules* vector)
    {
        allocator_tDaySchedules* allocator = GetDaySchedulePairAllocatorConst((_Compressed_pair_tDaySchedules*)vector);
        return allocator;
    }
    internal static unsafe void MoveDaySchedulesIfNoexcept(vector_tDaySchedules* vector, tDaySchedules* _First, tDaySchedules* _Last, tDaySchedules* _Dest, true_type tag)
    {
        MoveDaySchedulesUninitialized(_First, _Last, _Dest, GetDayScheduleAllocator((_Vector_alloc_tDaySchedules*)vector));
    }
    internal static unsafe allocator_tExceptionList* GetExceptionPairAllocatorConst(_Compressed_pair_tExceptionList* pair)
    {
        // Const counterpart of GetExceptionPairAllocator; it reinterprets the pair in the same
        // way.
        allocator_tExceptionList* allocator = (allocator_tExceptionList*)pair;
        return allocator;
    }
    internal static unsafe allocator_tDaySchedules* GetDaySchedulePairAllocatorConst(_Compressed_pair_tDaySchedules* pair)
    {
        allocator_tDaySchedules* allocator = (allocator_tDaySchedules*)pair;
        return allocator;
    }
    internal static unsafe _Really_trivial_ptr_iterator_tag* GetExceptionPointerCategory(_Really_trivial_ptr_iterator_tag* category, tExceptionList** first, tExceptionList** last)
    {
        // The category object is returned unchanged; the two range pointers are not read.
        return category;
    }
    internal static unsafe tExceptionList* CopyExceptionsMemmove(tExceptionList* _First, tExceptionList* _Last, tExceptionList* _Dest, _Trivially_copyable_ptr_iterator_tag tag)
    {
        // Entries are copied as raw bytes through MemmoveExceptions.
        return MemmoveExceptions(_First, _Last, _Dest);
    }
    internal static unsafe _Really_trivial_ptr_iterator_tag* GetDaySchedulePointerCategory(_Really_trivial_ptr_iterator_tag* category, tDaySchedules** first, tDaySchedules** last)
    {
        return category;
    }
    internal static unsafe tDaySchedules* CopyDaySchedulesMemmove(tDaySchedules* _First, tDaySchedules* _Last, tDaySchedules* _Dest, _Trivially_copyable_ptr_iterator_tag tag)
    {
        return MemmoveDaySchedules(_First, _Last, _Dest);
    }
    internal static unsafe void DestroyExceptionRangeTrivial(tExceptionList* first, tExceptionList* last, allocator_tExceptionList* allocator, true_type tag)
    {
    }
    internal static unsafe void DestroyDayScheduleRangeTrivial(tDaySchedules* first, tDaySchedules* last, allocator_tDaySchedules* allocator, true_type tag)
    {
    }
    internal static unsafe int ExceptionDistance(tExceptionList** _First, tExceptionList** _Last)
    {
        int distance;
        random_access_iterator_tag category = default(random_access_iterator_tag);
        // The default tag only selects the random-access version, which divides the byte gap by
        // the element size.
        distance = ExceptionDistanceRandomAccess(_First, _Last, category);
        return distance;
    }
    internal static uint GetExceptionAllocationSize(uint _Count)
    {
        uint size, result;
        // Multiplies the count by 13 bytes per entry, then saturates when the count exceeds the
        // limit.
        size = _Count * 13u;
        // For example, count 330382100 would wrap to a small product, so uint.MaxValue is used
        // instead.
        if (330382099u < _Count)
        {
            size = uint.MaxValue;
        }
        result = size;
        return result;
    }
    internal static unsafe int DayScheduleDistance(tDaySchedules** _First, tDaySchedules** _Last)
    {
        int distance;
        random_access_iterator_tag category = default(random_access_iterator_tag);
        distance = DayScheduleDistanceRandomAccess(_First, _Last, category);
        return distance;
    }
    internal static uint GetDayScheduleAllocationSize(uint _Count)
    {
        uint size, result;
        // Same saturation rule with 24-byte entries and a limit of 178956970.
        size = _Count * 24u;
        if (178956970u < _Count)
        {
            size = uint.MaxValue;
        }
        result = size;
        return result;
    }
    internal static unsafe tExceptionList* MemmoveExceptions(tExceptionList* _First, tExceptionList* _Last, tExceptionList* _Dest)
    {
        uint byteCount;
        sbyte* target;
        sbyte* source = (sbyte*)_First;
        tExceptionList* result;
        sbyte* sourceEnd = (sbyte*)_Last;
        target = (sbyte*)_Dest;
        // The byte count is the raw address gap; memmove allows source and target to overlap.
        byteCount = (uint)(sourceEnd - source);
        memmove(target, source, byteCount);
        // Returns one past the last byte written; for three exception entries that is _Dest + 39.
        result = (tExceptionList*)((nint)target + (int)byteCount);
        return result;
    }
    internal static unsafe tDaySchedules* MemmoveDaySchedules(tDaySchedules* _First, tDaySchedules* _Last, tDaySchedules* _Dest)
    {
        uint byteCount;
        sbyte* target;
        sbyte* source = (sbyte*)_First;
        tDaySchedules* result;
        sbyte* sourceEnd = (sbyte*)_Last;
        target = (sbyte*)_Dest;
        // Raw byte gap between the two addresses; the copy has the same overlap tolerance as the
        // exception version.
        byteCount = (uint)(sourceEnd - source);
        memmove(target, source, byteCount);
        // For two day-schedule entries, the result is _Dest + 48.
        result = (tDaySchedules*)((nint)target + (int)byteCount);
        return result;
    }
    internal static unsafe tExceptionList* UnwrapException(tExceptionList* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe int ExceptionDistanceRandomAccess(tExceptionList** _First, tExceptionList** _Last, random_access_iterator_tag tag)
    {
        // Both arguments point to stored 32-bit addresses; a gap of 26 bytes gives a distance of 2
        // entries.
        int distance = (*(int*)_Last - *(int*)_First) / 13;
        return distance;
    }
    internal static unsafe tExceptionList* UnwrapExceptionCount(tExceptionList* _Src, int count)
    {
        return _Src;
    }
    internal static unsafe tExceptionList* UninitializedMoveExceptions(tExceptionList* _First, tExceptionList* _Last, tExceptionList* _Dest, allocator_tExceptionList* allocator, _Really_trivial_ptr_iterator_tag category, true_type tag)
    {
        // Uninitialized move of these entries is a raw byte copy returning the end of the
        // destination.
        return MemmoveExceptions(_First, _Last, _Dest);
    }
    /// <summary>
    /// Writes the raw address back into the caller's pointer slot as a 32-bit int.
    /// </summary>
    internal static unsafe void SeekException(tExceptionList** _It, tExceptionList* _UIt)
    {
        *(int*)_It = (int)_UIt;
    }
    internal static unsafe tDaySchedules* UnwrapDaySchedule(tDaySchedules* _Ptr)
    {
        return _Ptr;
    }
    internal static unsafe int DayScheduleDistanceRandomAccess(tDaySchedules** _First, tDaySchedules** _Last, random_access_iterator_tag tag)
    {
        // A gap of 72 bytes between the stored addresses gives 3 entries.
        int distance = (*(int*)_Last - *(int*)_First) / 24;
        return distance;
    }
    internal static unsafe tDaySchedules* UnwrapDayScheduleCount(tDaySchedules* _Src, int count)
    {
        return _Src;
    }
    internal static unsafe tDaySchedules* UninitializedMoveDaySchedules(tDaySchedules* _First, tDaySchedules* _Last, tDaySchedules* _Dest, allocator_tDaySchedules* allocator, _Really_trivial_ptr_iterator_tag category, true_type tag)
    {
        // Day-schedule moves are also plain byte copies.
        return MemmoveDaySchedules(_First, _Last, _Dest);
    }
    internal static unsafe void SeekDaySchedule(tDaySchedules** _It, tDaySchedules* _UIt)
    {
        *(int*)_It = (int)_UIt;
    }
    internal static unsafe int GetEAFirstValue(cEA* ea)
    {
        // Reads the first 32-bit field of the cEA block.
        int value = *(int*)ea;
        return value;
    }
    internal static int GetMaxBlockSize([MarshalAs(UnmanagedType.U1)] bool isOS, int Z)
    {
        int size;
        // The block size is 6144 when isOS is set and 80 otherwise.
        if (isOS)
        {
            size = 6144;
        }
        else
        {
            size = 80;
        }
        return size;
    }
    internal static unsafe void WriteValues(t__handle handle, int* arr, cEA* EA, int Z)
    {
        string text = null;
        int index;
        int leadingZeros;
        int value;
        bool leading;
        int end = 0;
        leadingZeros = 0;
        leading = true;
        // A negative first entry is clamped to 0 in the caller's array, so index 0 always sets end
        // to at least 1.
        if (*arr < 0)
        {
            *arr = 0;
        }
        text = "";
        // Scans a fixed 2000 entries; a negative entry is written as 0 and does not move end,
        // while any entry of 0 or more sets end to its index + 1.
        for (index = 0; index < 2000; index = index + 1)
        {
            value = 0;
            if (*(int*)((nint)arr + index * 4) >= 0)
            {
                value = *(int*)((nint)arr + index * 4);
                end = index + 1;
            }
            // Each entry adds ToPaddedHex(value, 2) to the text; the slice below counts two
            // characters per entry.
            text = text + ToPaddedHex(value, 2);
            // Entries count as leading zeros until the first nonzero one, and negative entries
            // seen before it also count because they were turned into 0.
            if (value == 0 && leading)
            {
                leadingZeros = leadingZeros + 1;
            }
            else
            {
                leading = false;
            }
        }
        // Drops leading zeros and everything after end, using a 1-based start; example: entries 0,
        // 0, 5, 7 followed by negatives give leadingZeros 2, end 4, start 5, length 4, leaving the
        // hex for 5 and 7.
        text = MidString(text, leadingZeros * 2 + 1, (end - leadingZeros) * 2);
        // An all-zero array yields leadingZeros 2000 and end 2000, so the slice is empty and
        // nothing is written; otherwise leadingZeros is passed as the write offset.
        if (text.Length > 0)
        {
            WriteFileData(EA, handle, leadingZeros, text, Z);
        }
    }
    internal static unsafe void WriteDateBytes(double OADate, byte* buf)
    {
        int index;
        int position;
        string text = null;
        // The OLE Automation date becomes a DateTime and is formatted by FormatDeviceDate before
        // any bytes are produced.
        text = FormatDeviceDate(DateTime.FromOADate(OADate));
        position = 0;
        // Reads five bytes from string positions 1, 3, 5, 7 and 9 into buf[0] through buf[4], so
        // buf needs room for five bytes.
        for (index = 1; index < 10; index = index + 2)
        {
            *(byte*)((nint)buf + position) = ReadHexByte(text, index);
            position = position + 1;
        }
    }
    internal static uint OADateToAXTime(double OADate)
    {
        // Uses the legacy converter; OADateToAXTimeAlternate below differs only in calling
        // DateTimeToAXTime.
        return DateTimeToAXTimeLegacy(DateTime.FromOADate(OADate));
    }
    internal static uint OADateToAXTimeAlternate(double OADate)
    {
        return DateTimeToAXTime(DateTime.FromOADate(OADate));
    }
    internal static double AXTimeToOADate(uint AX_timeSec)
    {
        double result;
        // The seconds value is interpreted against the 1970 base selected by
        // t_AX_time.AX_time_t1970, and the result is converted back to an OLE Automation date.
        DateTime time = AXTimeToDateTime(AX_timeSec, t_AX_time.AX_time_t1970);
        result = time.ToOADate();
        return result;
    }
    /// <summary>
    /// Block layout: Z at 0, partition at 4, record buffer of maxCount × 232 bytes at 8, a table of
    /// 1000 buffer addresses at 12, a table of 1000 length bytes at 4012, maxCount at 5012 and the
    /// current count at 5016.
    /// </summary>
    internal static unsafe cPropertiesStates* InitPropertiesStates(cPropertiesStates* states, int maxCount, e_partition partition, int Z)
    {
        // The side tables hold 1000 entries (12 + 1000 × 4 = 4012, 4012 + 1000 = 5012), so capping
        // maxCount at 1000 keeps indexed writes inside them.
        if (maxCount > 1000)
        {
            _CxxThrowException(null, null);
        }
        *(int*)((nint)states + 4) = (int)partition;
        *(int*)((nint)states + 8) = (int)malloc((uint)(maxCount * 232));
        *(int*)((nint)states + 5012) = maxCount;
        *(int*)((nint)states + 5016) = 0;
        *(int*)states = Z;
        return states;
    }
    internal static unsafe void AddPropertyState(cPropertiesStates* states, uint PSToken, byte instanceIndex, void* buf, byte len)
    {
        // Once the count reaches maxCount the record is dropped without notice, and the count
        // stays unchanged.
        if (*(int*)((nint)states + 5016) >= *(int*)((nint)states + 5012))
        {
            return;
        }
        // Record slot n starts n × 232 bytes into the buffer; for example, count 3 fills the bytes
        // from offset 696 to 927.
        FillPSData(PSToken, instanceIndex, buf, (sbyte)len, (SPSData*)(*(int*)((nint)states + 8) + *(int*)((nint)states + 5016) * 232), (e_partition)(*(int*)((nint)states + 4)), *(int*)states);
        *(int*)((nint)states + 5016) = *(int*)((nint)states + 5016) + 1;
    }
    internal static unsafe void ReadPropertiesStates(cPropertiesStates* states)
    {
        // Records are processed for ReadPS and then for ReadGlobals; the count is passed by
        // address, so ProcessPSRecords can change it between the two passes.
        ProcessPSRecords(TPSAction.ReadPS, (SPSData*)*(int*)((nint)states + 8), (int*)((nint)states + 5016), *(int*)((nint)states + 5012), (e_partition)(*(int*)((nint)states + 4)), *(int*)states);
        ProcessPSRecords(TPSAction.ReadGlobals, (SPSData*)*(int*)((nint)states + 8), (int*)((nint)states + 5016), *(int*)((nint)states + 5012), (e_partition)(*(int*)((nint)states + 4)), *(int*)states);
    }
    internal static unsafe void AddPropertyStateWithBuffer(cPropertiesStates* states, uint PSToken, byte instanceIndex, void* buf, byte len)
    {
        // Uses the same full-buffer check as AddPropertyState.
        if (*(int*)((nint)states + 5016) >= *(int*)((nint)states + 5012))
        {
            return;
        }
        // Besides filling the record, it stores buf's address at 12 + n × 4 and len at 4012 + n,
        // both indexed by the count before it is incremented, so the entries stay aligned with
        // record slot n.
        FillPSData(PSToken, instanceIndex, buf, (sbyte)len, (SPSData*)(*(int*)((nint)states + 8) + *(int*)((nint)states + 5016) * 232), (e_partition)(*(int*)((nint)states + 4)), *(int*)states);
        *(int*)((nint)states + 12 + *(int*)((nint)states + 5016) * 4) = (int)buf;
        *(byte*)((nint)states + 4012 + *(int*)((nint)states + 5016)) = len;
        *(int*)((nint)states + 5016) = *(int*)((nint)states + 5016) + 1;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasHandle(t__handle xHandle, t_readPortionRaw* rp, int count)
    {
        // Entries are 12 bytes apart with the handle at offset 0; the scan stops at the first
        // match.
        for (int index = 0; index < count; index = index + 1)
        {
            if (AreHandlesEqual(*(t__handle*)((nint)rp + index * 12), xHandle))
            {
                return true;
            }
        }
        return false;
    }
    internal static unsafe int FindReadAtom(t__handle xHandle, int offset, tReadAtom* bt, int count)
    {
        for (int index = 0; index < count; index = index + 1)
        {
            // tReadAtom entries are 28 bytes apart, with the handle at +8 and the offset at +16;
            // the result is the first index where both match, or -1.
            if (AreHandlesEqual(*(t__handle*)((nint)bt + index * 28 + 8), xHandle) && *(int*)((nint)bt + index * 28 + 16) == offset)
            {
                return index;
            }
        }
        return -1;
    }
    internal static unsafe int GetMinReadAtomOffset(t__handle xHandle, tReadAtom* bt, int count)
    {
        // Starts at int.MaxValue, which is also the result when no entry has this handle.
        int minOffset = int.MaxValue;
        for (int index = 0; index < count; index = index + 1)
        {
            // Keeps the smallest offset among entries that carry the handle.
            if (AreHandlesEqual(*(t__handle*)((nint)bt + index * 28 + 8), xHandle) && *(int*)((nint)bt + index * 28 + 16) < minOffset)
            {
                minOffset = *(int*)((nint)bt + index * 28 + 16);
            }
        }
        return minOffset;
    }
    internal static unsafe int GetMaxReadAtomEnd(t__handle xHandle, tReadAtom* bt, int count)
    {
        // Starts at 0, which is returned when no entry matches the handle.
        int maxEnd = 0;
        for (int index = 0; index < count; index = index + 1)
        {
            // An entry's end is its offset (+16) plus its length (+20); for example, offset 100
            // and length 28 give 128.
            if (AreHandlesEqual(*(t__handle*)((nint)bt + index * 28 + 8), xHandle) && *(int*)((nint)bt + index * 28 + 16) + *(int*)((nint)bt + index * 28 + 20) >= maxEnd)
            {
                maxEnd = *(int*)((nint)bt + index * 28 + 16) + *(int*)((nint)bt + index * 28 + 20);
            }
        }
        return maxEnd;
    }
    internal static unsafe void FillPSData(uint PS_Token, byte instanceIndex, void* data, sbyte bytes, SPSData* PSDef, e_partition partition, int Z)
    {
        // A negative byte count marks the data as carrying no stored length; only its magnitude is
        // used for the copy.
        bool negative = true;
        if (bytes < 0)
        {
            bytes = (sbyte)(bytes * -1);
        }
        else
        {
            negative = false;
        }
        // The whole 232-byte record is cleared first, so fields that are not set below read as
        // zero.
        memset(PSDef, 0, 232u);
        *(int*)PSDef = (int)PS_Token;
        *(int*)((nint)PSDef + 220) = (*(int*)((nint)PSDef + 220) & -65281) | (instanceIndex & 255) << 8;
        // Token and instance index are set before LoadPSDefinition runs; the instance index goes
        // into bits 8–15 of the int at offset 220, since the mask -65281 clears just those bits.
        LoadPSDefinition(PSDef, partition, Z);
        *(sbyte*)((nint)PSDef + 4) = 1;
        *(sbyte*)((nint)PSDef + 5) = 1;
        // The copy length is the magnitude read as an unsigned byte, because negating -128 leaves
        // -128; so it is at most 128, the room before offset 136.
        memcpy((void*)((nint)PSDef + 8), data, (byte)bytes);
        // The length byte at offset 136 is written only for a non-negative count and otherwise
        // stays zero from the memset.
        if (!negative)
        {
            *(byte*)((nint)PSDef + 136) = (byte)bytes;
        }
    }
}
