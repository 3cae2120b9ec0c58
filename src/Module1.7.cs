using System;
using System.Runtime.InteropServices;
using std;
using DrvBaseLib;
using svdidata;
internal partial class Module1
{
    internal static unsafe tExceptionList** GetExceptionLastConst(hp* vector)
    {
        // The vector holds three pointers in a row, first, last and end, at 0, 4 and 8. This
        // layout assumes 32-bit pointers.
        tExceptionList** last = (tExceptionList**)((nint)GetExceptionDataConst(vector) + 4);
        return last;
    }
    internal static unsafe tExceptionList** GetExceptionLast(hp* vector)
    {
        tExceptionList** last = (tExceptionList**)((nint)GetExceptionData(vector) + 4);
        return last;
    }
    internal static unsafe tExceptionList** GetExceptionFirstConst(hp* vector)
    {
        tExceptionList** first = (tExceptionList**)GetExceptionDataConst(vector);
        return first;
    }
    internal static unsafe tExceptionList** GetExceptionFirst(hp* vector)
    {
        tExceptionList** first = (tExceptionList**)GetExceptionData(vector);
        return first;
    }
    internal static unsafe hq* GetExceptionData(hp* vector)
    {
        hq* data = GetExceptionPairValue((hv*)vector);
        return data;
    }
    internal static unsafe hr* GetExceptionAllocator(hp* vector)
    {
        hr* allocator = GetExceptionPairAllocator((hv*)vector);
        return allocator;
    }
    internal static unsafe hp* InitExceptionVectorAlloc(hp* vector)
    {
        _Zero_then_variadic_args_t tag = default(_Zero_then_variadic_args_t);
        InitExceptionPair((hv*)vector, tag);
        return vector;
    }
    internal static unsafe void OrphanExceptionRange(hm* vector, tExceptionList* first, tExceptionList* last)
    {
    }
    internal static unsafe void TidyExceptionVector(hm* vector)
    {
        OrphanAllExceptions((hp*)vector);
        // A zero first pointer means nothing was ever allocated. In that case there is nothing to
        // free and the three pointers are already zero.
        if (*(int*)GetExceptionFirst((hp*)vector) != 0)
        {
            DestroyExceptionRange(vector, *GetExceptionFirst((hp*)vector), *GetExceptionLast((hp*)vector));
            DeallocateExceptions(GetExceptionAllocator((hp*)vector), *GetExceptionFirst((hp*)vector), GetExceptionCapacity(vector));
            *(int*)GetExceptionFirst((hp*)vector) = 0;
            *(int*)GetExceptionLast((hp*)vector) = 0;
            *(int*)GetExceptionEnd((hp*)vector) = 0;
        }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasUnusedExceptionCapacity(hm* vector)
    {
        int differs;
        // Compares the end pointer with the last pointer. They differ when space is allocated but
        // not yet used.
        if (*(int*)GetExceptionEndConst((hp*)vector) != *(int*)GetExceptionLastConst((hp*)vector))
        {
            differs = 1;
        }
        else
        {
            differs = 0;
        }
        bool result = differs != 0;
        return result;
    }
    internal static unsafe ho* AdvanceDayScheduleIterator(ho* iterator, int _Off)
    {
        AdvanceDayScheduleConstIterator((hj*)iterator, _Off);
        ho* result = iterator;
        return result;
    }
    internal static unsafe ho* InitDayScheduleIterator(ho* iterator, tDaySchedules* _Parg, _Container_base0* _Pvector)
    {
        InitDayScheduleConstIterator((hj*)iterator, _Parg, _Pvector);
        return iterator;
    }
    internal static unsafe tDaySchedules** GetDayScheduleEndConst(hs* vector)
    {
        tDaySchedules** end = (tDaySchedules**)((nint)GetDayScheduleDataConst(vector) + 8);
        return end;
    }
    internal static unsafe tDaySchedules** GetDayScheduleLastConst(hs* vector)
    {
        tDaySchedules** last = (tDaySchedules**)((nint)GetDayScheduleDataConst(vector) + 4);
        return last;
    }
    internal static unsafe tDaySchedules** GetDayScheduleLast(hs* vector)
    {
        tDaySchedules** last = (tDaySchedules**)((nint)GetDayScheduleData(vector) + 4);
        return last;
    }
    internal static unsafe tDaySchedules** GetDayScheduleFirstConst(hs* vector)
    {
        tDaySchedules** first = (tDaySchedules**)GetDayScheduleDataConst(vector);
        return first;
    }
    internal static unsafe tDaySchedules** GetDayScheduleFirst(hs* vector)
    {
        tDaySchedules** first = (tDaySchedules**)GetDayScheduleData(vector);
        return first;
    }
    internal static unsafe ht* GetDayScheduleData(hs* vector)
    {
        ht* data = GetDaySchedulePairValue((hw*)vector);
        return data;
    }
    internal static unsafe hu* GetDayScheduleAllocator(hs* vector)
    {
        hu* allocator = GetDaySchedulePairAllocator((hw*)vector);
        return allocator;
    }
    internal static unsafe hs* InitDayScheduleVectorAlloc(hs* vector)
    {
        _Zero_then_variadic_args_t tag = default(_Zero_then_variadic_args_t);
        InitDaySchedulePair((hw*)vector, tag);
        return vector;
    }
    internal static unsafe void OrphanDayScheduleRange(hl* vector, tDaySchedules* first, tDaySchedules* last)
    {
    }
    internal static unsafe void TidyDayScheduleVector(hl* vector)
    {
        OrphanAllDaySchedules((hs*)vector);
        if (*(int*)GetDayScheduleFirst((hs*)vector) != 0)
        {
            DestroyDayScheduleRange(vector, *GetDayScheduleFirst((hs*)vector), *GetDayScheduleLast((hs*)vector));
            // The size freed is the capacity, not the element count, to match the original
            // allocation.
            DeallocateDaySchedules(GetDayScheduleAllocator((hs*)vector), *GetDayScheduleFirst((hs*)vector), GetDayScheduleCapacity(vector));
            *(int*)GetDayScheduleFirst((hs*)vector) = 0;
            *(int*)GetDayScheduleLast((hs*)vector) = 0;
            *(int*)GetDayScheduleEnd((hs*)vector) = 0;
        }
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasUnusedDayScheduleCapacity(hl* vector)
    {
        int differs;
        if (*(int*)GetDayScheduleEndConst((hs*)vector) != *(int*)GetDayScheduleLastConst((hs*)vector))
        {
            differs = 1;
        }
        else
        {
            differs = 0;
        }
        bool result = differs != 0;
        return result;
    }
    internal static unsafe hq* GetExceptionPairValue(hv* pair)
    {
        hq* value = (hq*)pair;
        return value;
    }
    internal static unsafe hr* GetExceptionPairAllocator(hv* pair)
    {
        hr* allocator = (hr*)pair;
        return allocator;
    }
    internal static unsafe hk* AdvanceExceptionIterator(hk* iterator, int _Off)
    {
        // Iterators advance in bytes, 13 per exception record.
        VerifyExceptionOffset(iterator, _Off);
        *(int*)iterator = *(int*)iterator + _Off * 13;
        hk* result = iterator;
        return result;
    }
    internal static unsafe hk* InitExceptionIterator(hk* iterator, tExceptionList* _Parg, _Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        AdoptIteratorContainer((_Iterator_base0*)iterator, (void*)_Pvector);
        return iterator;
    }
    internal static unsafe tExceptionList** GetExceptionEnd(hp* vector)
    {
        tExceptionList** end = (tExceptionList**)((nint)GetExceptionData(vector) + 8);
        return end;
    }
    internal static unsafe hq* GetExceptionDataConst(hp* vector)
    {
        hq* data = GetExceptionPairValueConst((hv*)vector);
        return data;
    }
    internal static unsafe void OrphanAllExceptions(hp* vector)
    {
        ResetContainerBase((_Container_base0*)GetExceptionData(vector));
    }
    internal static unsafe void DestroyExceptionRange(hm* vector, tExceptionList* _First, tExceptionList* _Last)
    {
        DestroyExceptionsWithAllocator(_First, _Last, GetExceptionAllocator((hp*)vector));
    }
    internal static unsafe void DeallocateExceptions(hr* allocator, tExceptionList* _Ptr, uint _Count)
    {
        DeallocateStorage((void*)_Ptr, _Count * 13u);
    }
    internal static unsafe ht* GetDaySchedulePairValue(hw* pair)
    {
        ht* value = (ht*)pair;
        return value;
    }
    internal static unsafe hu* GetDaySchedulePairAllocator(hw* pair)
    {
        hu* allocator = (hu*)pair;
        return allocator;
    }
    internal static unsafe hj* AdvanceDayScheduleConstIterator(hj* iterator, int _Off)
    {
        VerifyDayScheduleOffset(iterator, _Off);
        *(int*)iterator = *(int*)iterator + _Off * 24;
        hj* result = iterator;
        return result;
    }
    internal static unsafe hj* InitDayScheduleConstIterator(hj* iterator, tDaySchedules* _Parg, _Container_base0* _Pvector)
    {
        *(int*)iterator = (int)_Parg;
        AdoptIteratorContainer((_Iterator_base0*)iterator, (void*)_Pvector);
        return iterator;
    }
    internal static unsafe tDaySchedules** GetDayScheduleEnd(hs* vector)
    {
        tDaySchedules** end = (tDaySchedules**)((nint)GetDayScheduleData(vector) + 8);
        return end;
    }
    internal static unsafe ht* GetDayScheduleDataConst(hs* vector)
    {
        ht* data = GetDaySchedulePairValueConst((hw*)vector);
        return data;
    }
    internal static unsafe void OrphanAllDaySchedules(hs* vector)
    {
        ResetContainerBase((_Container_base0*)GetDayScheduleData(vector));
    }
    internal static unsafe void DestroyDayScheduleRange(hl* vector, tDaySchedules* _First, tDaySchedules* _Last)
    {
        DestroyDaySchedulesWithAllocator(_First, _Last, GetDayScheduleAllocator((hs*)vector));
    }
    internal static unsafe void DeallocateDaySchedules(hu* allocator, tDaySchedules* _Ptr, uint _Count)
    {
        DeallocateStorage((void*)_Ptr, _Count * 24u);
    }
    internal static unsafe hq* GetExceptionPairValueConst(hv* pair)
    {
        hq* value = (hq*)pair;
        return value;
    }
    internal static unsafe void VerifyExceptionOffset(hk* iterator, int _Off)
    {
    }
    internal static unsafe ht* GetDaySchedulePairValueConst(hw* pair)
    {
        ht* value = (ht*)pair;
        return value;
    }
    internal static unsafe void VerifyDayScheduleOffset(hj* iterator, int _Off)
    {
    }
    internal static unsafe hq* ExceptionDataAddress(hq* _Val)
    {
        hq* result = _Val;
        return result;
    }
    internal static unsafe tExceptionList* UnfancyException(tExceptionList* _Ptr)
    {
        tExceptionList* result = _Ptr;
        return result;
    }
    internal static unsafe void DestroyException(hr* allocator, tExceptionList* _Ptr)
    {
    }
    internal static unsafe tExceptionList* ExceptionAddress(tExceptionList* _Arg)
    {
        tExceptionList* result = _Arg;
        return result;
    }
    internal static unsafe ht* DayScheduleDataAddress(ht* _Val)
    {
        ht* result = _Val;
        return result;
    }
    internal static unsafe tDaySchedules* UnfancyDaySchedule(tDaySchedules* _Ptr)
    {
        tDaySchedules* result = _Ptr;
        return result;
    }
    internal static unsafe void DestroyDaySchedule(hu* allocator, tDaySchedules* _Ptr)
    {
    }
    internal static unsafe tDaySchedules* DayScheduleAddress(tDaySchedules* _Arg)
    {
        tDaySchedules* result = _Arg;
        return result;
    }
    internal static unsafe hv* InitExceptionPair(hv* pair, _Zero_then_variadic_args_t tag)
    {
        InitExceptionAllocator((hr*)pair);
        InitExceptionData((hq*)pair);
        return pair;
    }
    internal static unsafe hw* InitDaySchedulePair(hw* pair, _Zero_then_variadic_args_t tag)
    {
        InitDayScheduleAllocator((hu*)pair);
        InitDayScheduleData((ht*)pair);
        return pair;
    }
    internal static unsafe hq* InitExceptionData(hq* data)
    {
        *(int*)data = 0;
        *(int*)((nint)data + 4) = 0;
        *(int*)((nint)data + 8) = 0;
        return data;
    }
    /// <summary>
    /// The old block is released before the new pointers are stored. The caller must already have
    /// moved the elements into the new block. Last and end are placed 13 bytes per element past the
    /// start.
    /// </summary>
    internal static unsafe void ChangeExceptionArray(hm* vector, tExceptionList* _Newvec, uint _Newsize, uint _Newcapacity)
    {
        OrphanAllExceptions((hp*)vector);
        if (*(int*)GetExceptionFirst((hp*)vector) != 0)
        {
            DestroyExceptionRange(vector, *GetExceptionFirst((hp*)vector), *GetExceptionLast((hp*)vector));
            DeallocateExceptions(GetExceptionAllocator((hp*)vector), *GetExceptionFirst((hp*)vector), GetExceptionCapacity(vector));
        }
        *(int*)GetExceptionFirst((hp*)vector) = (int)_Newvec;
        *(int*)GetExceptionLast((hp*)vector) = (int)((nint)_Newvec + (int)_Newsize * 13);
        *(int*)GetExceptionEnd((hp*)vector) = (int)((nint)_Newvec + (int)_Newcapacity * 13);
    }
    internal static unsafe uint CalculateExceptionGrowth(hm* vector, uint _Newsize)
    {
        uint result;
        uint capacity = GetExceptionCapacity(vector);
        // Growth is by half the current capacity, unless that would pass the maximum size; in that
        // case it is exactly the requested size. The check subtracts from the maximum rather than
        // adding to the capacity, so it cannot overflow. For example, capacity 10 and size 11 give
        // 15.
        if (capacity > GetExceptionVectorMaxSize(vector) - capacity / 2u)
        {
            result = _Newsize;
        }
        else
        {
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
    internal static unsafe tExceptionList* MoveExceptions(hm* vector, tExceptionList* _First, tExceptionList* _Last, tExceptionList* _Dest)
    {
        tExceptionList* result = MoveExceptionsUninitialized(_First, _Last, _Dest, GetExceptionAllocator((hp*)vector));
        return result;
    }
    internal static unsafe tExceptionList* AllocateExceptions(hr* allocator, uint _Count)
    {
        tExceptionList* result = (tExceptionList*)AllocateStorage(GetExceptionAllocationSize(_Count));
        return result;
    }
    internal static unsafe hr* InitExceptionAllocator(hr* allocator)
    {
        return allocator;
    }
    internal static unsafe ht* InitDayScheduleData(ht* data)
    {
        *(int*)data = 0;
        *(int*)((nint)data + 4) = 0;
        *(int*)((nint)data + 8) = 0;
        return data;
    }
    /// <summary>
    /// Same order as for exceptions, with 24-byte elements. The old block must not be used after
    /// this call.
    /// </summary>
    internal static unsafe void ChangeDayScheduleArray(hl* vector, tDaySchedules* _Newvec, uint _Newsize, uint _Newcapacity)
    {
        OrphanAllDaySchedules((hs*)vector);
        if (*(int*)GetDayScheduleFirst((hs*)vector) != 0)
        {
            DestroyDayScheduleRange(vector, *GetDayScheduleFirst((hs*)vector), *GetDayScheduleLast((hs*)vector));
            DeallocateDaySchedules(GetDayScheduleAllocator((hs*)vector), *GetDayScheduleFirst((hs*)vector), GetDayScheduleCapacity(vector));
        }
        *(int*)GetDayScheduleFirst((hs*)vector) = (int)_Newvec;
        *(int*)GetDayScheduleLast((hs*)vector) = (int)((nint)_Newvec + (int)_Newsize * 24);
        *(int*)GetDayScheduleEnd((hs*)vector) = (int)((nint)_Newvec + (int)_Newcapacity * 24);
    }
    internal static unsafe uint CalculateDayScheduleGrowth(hl* vector, uint _Newsize)
    {
        uint result;
        uint capacity = GetDayScheduleCapacity(vector);
        // Same rule as for exceptions: the capacity grows by 1.5x unless it is near the maximum,
        // and never ends up below the requested size.
        if (capacity > GetDayScheduleVectorMaxSize(vector) - capacity / 2u)
        {
            result = _Newsize;
        }
        else
        {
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
    internal static unsafe tDaySchedules* MoveDaySchedules(hl* vector, tDaySchedules* _First, tDaySchedules* _Last, tDaySchedules* _Dest)
    {
        tDaySchedules* result = MoveDaySchedulesUninitialized(_First, _Last, _Dest, GetDayScheduleAllocator((hs*)vector));
        return result;
    }
    internal static unsafe tDaySchedules* AllocateDaySchedules(hu* allocator, uint _Count)
    {
        tDaySchedules* result = (tDaySchedules*)AllocateStorage(GetDayScheduleAllocationSize(_Count));
        return result;
    }
    internal static unsafe hu* InitDayScheduleAllocator(hu* allocator)
    {
        return allocator;
    }
    internal static unsafe uint GetExceptionMaxSize(hr* allocator)
    {
        // 13-byte elements: this is the largest count whose byte size still fits the allocator
        // limit.
        uint maxSize = 330382099u;
        return maxSize;
    }
    internal static unsafe hr* GetExceptionAllocatorConst(hp* vector)
    {
        hr* allocator = GetExceptionPairAllocatorConst((hv*)vector);
        return allocator;
    }
    internal static unsafe void MoveExceptionsIfNoexcept(hm* vector, tExceptionList* _First, tExceptionList* _Last, tExceptionList* _Dest, al tag)
    {
        MoveExceptionsUninitialized(_First, _Last, _Dest, GetExceptionAllocator((hp*)vector));
    }
    internal static unsafe uint GetDayScheduleMaxSize(hu* allocator)
    {
        uint maxSize = 178956970u;
        return maxSize;
    }
    internal static unsafe hu* GetDayScheduleAllocatorConst(hs* vector)
    {
        hu* allocator = GetDaySchedulePairAllocatorConst((hw*)vector);
        return allocator;
    }
    internal static unsafe void MoveDaySchedulesIfNoexcept(hl* vector, tDaySchedules* _First, tDaySchedules* _Last, tDaySchedules* _Dest, al tag)
    {
        MoveDaySchedulesUninitialized(_First, _Last, _Dest, GetDayScheduleAllocator((hs*)vector));
    }
    internal static unsafe hr* GetExceptionPairAllocatorConst(hv* pair)
    {
        hr* allocator = (hr*)pair;
        return allocator;
    }
    internal static unsafe hu* GetDaySchedulePairAllocatorConst(hw* pair)
    {
        hu* allocator = (hu*)pair;
        return allocator;
    }
    internal static unsafe _Really_trivial_ptr_iterator_tag* GetExceptionPointerCategory(_Really_trivial_ptr_iterator_tag* category, tExceptionList** first, tExceptionList** last)
    {
        _Really_trivial_ptr_iterator_tag* result = category;
        return result;
    }
    internal static unsafe tExceptionList* CopyExceptionsMemmove(tExceptionList* _First, tExceptionList* _Last, tExceptionList* _Dest, _Trivially_copyable_ptr_iterator_tag tag)
    {
        tExceptionList* result = MemmoveExceptions(_First, _Last, _Dest);
        return result;
    }
    internal static unsafe _Really_trivial_ptr_iterator_tag* GetDaySchedulePointerCategory(_Really_trivial_ptr_iterator_tag* category, tDaySchedules** first, tDaySchedules** last)
    {
        _Really_trivial_ptr_iterator_tag* result = category;
        return result;
    }
    internal static unsafe tDaySchedules* CopyDaySchedulesMemmove(tDaySchedules* _First, tDaySchedules* _Last, tDaySchedules* _Dest, _Trivially_copyable_ptr_iterator_tag tag)
    {
        tDaySchedules* result = MemmoveDaySchedules(_First, _Last, _Dest);
        return result;
    }
    internal static unsafe void DestroyExceptionRangeTrivial(tExceptionList* first, tExceptionList* last, hr* allocator, al tag)
    {
    }
    internal static unsafe void DestroyDayScheduleRangeTrivial(tDaySchedules* first, tDaySchedules* last, hu* allocator, al tag)
    {
    }
    internal static unsafe int ExceptionDistance(tExceptionList** _First, tExceptionList** _Last)
    {
        int distance;
        random_access_iterator_tag category = default(random_access_iterator_tag);
        distance = ExceptionDistanceRandomAccess(_First, _Last, category);
        return distance;
    }
    internal static uint GetExceptionAllocationSize(uint _Count)
    {
        uint size, result;
        size = _Count * 13u;
        // Counts above the maximum give uint.MaxValue instead of a wrapped product, so the
        // allocation fails rather than coming back too small.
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
        size = _Count * 24u;
        // Counts above 178956970 would overflow count * 24, so the size saturates to
        // uint.MaxValue.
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
        byteCount = (uint)(sourceEnd - source);
        // memmove is used, so the source and destination may overlap. Returns the first byte after
        // the copied data.
        memmove(target, source, byteCount);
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
        byteCount = (uint)(sourceEnd - source);
        memmove(target, source, byteCount);
        result = (tDaySchedules*)((nint)target + (int)byteCount);
        return result;
    }
    internal static unsafe tExceptionList* UnwrapException(tExceptionList* _Ptr)
    {
        tExceptionList* result = _Ptr;
        return result;
    }
    internal static unsafe int ExceptionDistanceRandomAccess(tExceptionList** _First, tExceptionList** _Last, random_access_iterator_tag tag)
    {
        // The byte difference is divided by the 13-byte record size to give an element count.
        int distance = (*(int*)_Last - *(int*)_First) / 13;
        return distance;
    }
    internal static unsafe tExceptionList* UnwrapExceptionCount(tExceptionList* _Src, int count)
    {
        tExceptionList* result = _Src;
        return result;
    }
    internal static unsafe tExceptionList* UninitializedMoveExceptions(tExceptionList* _First, tExceptionList* _Last, tExceptionList* _Dest, hr* allocator, _Really_trivial_ptr_iterator_tag category, al tag)
    {
        tExceptionList* result = MemmoveExceptions(_First, _Last, _Dest);
        return result;
    }
    internal static unsafe void SeekException(tExceptionList** _It, tExceptionList* _UIt)
    {
        *(int*)_It = (int)_UIt;
    }
    internal static unsafe tDaySchedules* UnwrapDaySchedule(tDaySchedules* _Ptr)
    {
        tDaySchedules* result = _Ptr;
        return result;
    }
    internal static unsafe int DayScheduleDistanceRandomAccess(tDaySchedules** _First, tDaySchedules** _Last, random_access_iterator_tag tag)
    {
        int distance = (*(int*)_Last - *(int*)_First) / 24;
        return distance;
    }
    internal static unsafe tDaySchedules* UnwrapDayScheduleCount(tDaySchedules* _Src, int count)
    {
        tDaySchedules* result = _Src;
        return result;
    }
    internal static unsafe tDaySchedules* UninitializedMoveDaySchedules(tDaySchedules* _First, tDaySchedules* _Last, tDaySchedules* _Dest, hu* allocator, _Really_trivial_ptr_iterator_tag category, al tag)
    {
        tDaySchedules* result = MemmoveDaySchedules(_First, _Last, _Dest);
        return result;
    }
    internal static unsafe void SeekDaySchedule(tDaySchedules** _It, tDaySchedules* _UIt)
    {
        *(int*)_It = (int)_UIt;
    }
    internal static unsafe int GetEAFirstValue(cEA* ea)
    {
        int value = *(int*)ea;
        return value;
    }
    internal static int GetMaxBlockSize([MarshalAs(UnmanagedType.U1)] bool isOS, int Z)
    {
        int size;
        if (isOS)
        {
            // OS blocks can be up to 6144 bytes. Every other block is limited to 80.
            size = 6144;
        }
        else
        {
            size = 80;
        }
        return size;
    }
    /// <summary>
    /// Writes the first 2000 ints of the array as a string of two-character fields. It sends only
    /// the span from the first nonzero value to the last nonnegative one, with the start position
    /// given as a count of leading zero fields.
    /// </summary>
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
        // A negative first element is forced to zero in the caller's array. The first field
        // therefore always counts as a leading zero, or as data.
        if (*(int*)arr < 0)
        {
            *(int*)arr = 0;
        }
        text = "";
        for (index = 0; index < 2000; index = index + 1)
        {
            value = 0;
            // Negative entries are written as 0 and do not extend the end of the range. Only a
            // nonnegative entry moves the end of the range forward.
            if (*(int*)((nint)arr + index * 4) >= 0)
            {
                value = *(int*)((nint)arr + index * 4);
                end = index + 1;
            }
            text = text + ToPaddedHex(value, 2);
            if (value == 0 && leading)
            {
                leadingZeros = leadingZeros + 1;
            }
            else
            {
                leading = false;
            }
        }
        // The substring start is 1-based, two characters per skipped field. For example,
        // leadingZeros = 3 and end = 7 keep 8 characters starting at character 7, which covers
        // fields 3 to 6.
        text = MidString(text, leadingZeros * 2 + 1, (end - leadingZeros) * 2);
        // When nothing survives the trim, for instance all-zero input, no write is sent.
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
        text = FormatDeviceDate(DateTime.FromOADate(OADate));
        position = 0;
        // Takes characters 1, 3, 5, 7 and 9 of the formatted date, so exactly five bytes are
        // written to the buffer.
        for (index = 1; index < 10; index = index + 2)
        {
            *(byte*)((nint)buf + position) = ReadHexByte(text, index);
            position = position + 1;
        }
    }
    internal static uint OADateToAXTime(double OADate)
    {
        uint result = DateTimeToAXTimeLegacy(DateTime.FromOADate(OADate));
        return result;
    }
    internal static uint OADateToAXTimeAlternate(double OADate)
    {
        uint result = DateTimeToAXTime(DateTime.FromOADate(OADate));
        return result;
    }
    internal static double AXTimeToOADate(uint AX_timeSec)
    {
        double result;
        DateTime time = AXTimeToDateTime(AX_timeSec, t_AX_time.AX_time_t1970);
        result = time.ToOADate();
        return result;
    }
    /// <summary>
    /// The buffer holds maxCount records of 232 bytes each. Above 1000 the call throws, which keeps
    /// the 1000-slot pointer table at offset 12 and the 1000-slot length table at offset 4012
    /// inside the struct.
    /// </summary>
    internal static unsafe cPropertiesStates* InitPropertiesStates(cPropertiesStates* states, int maxCount, e_partition partition, int Z)
    {
        if (maxCount > 1000)
        {
            _CxxThrowException(null, null);
        }
        *(int*)((nint)states + 4) = (int)partition;
        *(int*)((nint)states + 8) = (int)malloc((uint)(maxCount * 232));
        *(int*)((nint)states + 5012) = maxCount;
        *(int*)((nint)states + 5016) = 0;
        *(int*)states = Z;
        cPropertiesStates* result = states;
        return result;
    }
    internal static unsafe void AddPropertyState(cPropertiesStates* states, uint PSToken, byte instanceIndex, void* buf, byte len)
    {
        // Once the list is full, further adds are dropped without notice.
        if (*(int*)((nint)states + 5016) >= *(int*)((nint)states + 5012))
        {
            return;
        }
        FillPSData(PSToken, instanceIndex, buf, (sbyte)len, (SPSData*)(*(int*)((nint)states + 8) + *(int*)((nint)states + 5016) * 232), (e_partition)(*(int*)((nint)states + 4)), *(int*)states);
        *(int*)((nint)states + 5016) = *(int*)((nint)states + 5016) + 1;
    }
    internal static unsafe void ReadPropertiesStates(cPropertiesStates* states)
    {
        // Property/state values are read first, then globals, over the same records. The count is
        // passed by pointer, so either call may change it.
        ProcessPSRecords(TPSAction.ReadPS, (SPSData*)*(int*)((nint)states + 8), (int*)((nint)states + 5016), *(int*)((nint)states + 5012), (e_partition)(*(int*)((nint)states + 4)), *(int*)states);
        ProcessPSRecords(TPSAction.ReadGlobals, (SPSData*)*(int*)((nint)states + 8), (int*)((nint)states + 5016), *(int*)((nint)states + 5012), (e_partition)(*(int*)((nint)states + 4)), *(int*)states);
    }
    internal static unsafe void AddPropertyStateWithBuffer(cPropertiesStates* states, uint PSToken, byte instanceIndex, void* buf, byte len)
    {
        if (*(int*)((nint)states + 5016) >= *(int*)((nint)states + 5012))
        {
            return;
        }
        FillPSData(PSToken, instanceIndex, buf, (sbyte)len, (SPSData*)(*(int*)((nint)states + 8) + *(int*)((nint)states + 5016) * 232), (e_partition)(*(int*)((nint)states + 4)), *(int*)states);
        *(int*)((nint)states + 12 + *(int*)((nint)states + 5016) * 4) = (int)buf;
        *(byte*)((nint)states + 4012 + *(int*)((nint)states + 5016)) = len;
        *(int*)((nint)states + 5016) = *(int*)((nint)states + 5016) + 1;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasHandle(t__handle xHandle, t_readPortionRaw* rp, int count)
    {
        for (int index = 0; index < count; index = index + 1)
        {
            // Entries in this table are 12 bytes apart, with the handle in the first field.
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
            // Read atoms are 28 bytes each, with the handle at +8, the offset at +16 and the
            // length at +20. Returns the first atom matching both handle and offset, or -1.
            if (AreHandlesEqual(*(t__handle*)((nint)bt + index * 28 + 8), xHandle) && *(int*)((nint)bt + index * 28 + 16) == offset)
            {
                return index;
            }
        }
        return -1;
    }
    internal static unsafe int GetMinReadAtomOffset(t__handle xHandle, tReadAtom* bt, int count)
    {
        // Returns int.MaxValue when no atom has this handle.
        int minOffset = int.MaxValue;
        for (int index = 0; index < count; index = index + 1)
        {
            if (AreHandlesEqual(*(t__handle*)((nint)bt + index * 28 + 8), xHandle) && *(int*)((nint)bt + index * 28 + 16) < minOffset)
            {
                minOffset = *(int*)((nint)bt + index * 28 + 16);
            }
        }
        return minOffset;
    }
    internal static unsafe int GetMaxReadAtomEnd(t__handle xHandle, tReadAtom* bt, int count)
    {
        // Returns 0 when no atom has this handle. The end is computed as offset plus length.
        int maxEnd = 0;
        for (int index = 0; index < count; index = index + 1)
        {
            if (AreHandlesEqual(*(t__handle*)((nint)bt + index * 28 + 8), xHandle) && *(int*)((nint)bt + index * 28 + 16) + *(int*)((nint)bt + index * 28 + 20) >= maxEnd)
            {
                maxEnd = *(int*)((nint)bt + index * 28 + 16) + *(int*)((nint)bt + index * 28 + 20);
            }
        }
        return maxEnd;
    }
    internal static unsafe void FillPSData(uint PS_Token, byte instanceIndex, void* data, sbyte bytes, SPSData* PSDef, e_partition partition, int Z)
    {
        bool negative = true;
        // A negative byte count is a flag. Its magnitude is the number of bytes copied, and the
        // length byte at offset 136 is then left at zero. For example, -4 copies 4 bytes and
        // leaves the length unset, while 4 copies 4 bytes and stores 4.
        if (bytes < 0)
        {
            bytes = (sbyte)(bytes * -1);
        }
        else
        {
            negative = false;
        }
        // The whole 232-byte record is zeroed first, so fields the caller does not set read as
        // zero. This also clears the instance byte before it is merged at offset 220.
        memset(PSDef, 0, 232u);
        *(int*)PSDef = (int)PS_Token;
        *(int*)((nint)PSDef + 220) = (*(int*)((nint)PSDef + 220) & -65281) | (instanceIndex & 255) << 8;
        LoadPSDefinition(PSDef, partition, Z);
        *(sbyte*)((nint)PSDef + 4) = 1;
        *(sbyte*)((nint)PSDef + 5) = 1;
        // The copy length is the magnitude read as an unsigned byte, because negating -128 leaves
        // -128; so it is at most 128, the room before offset 136.
        memcpy((void*)((nint)PSDef + 8), data, (uint)(byte)bytes);
        if (!negative)
        {
            *(byte*)((nint)PSDef + 136) = (byte)bytes;
        }
    }
}
