using System;
using System.Runtime.InteropServices;
using std;
using DrvBaseLib;

internal unsafe partial class Module1
{

    internal static bool uo;
    internal static int qc;
    internal static bool pz;
    internal static bool px;
    internal static int agf;

    /// <summary>
    /// Hex digit characters, indexed by nibble value.
    /// </summary>
    internal static readonly sbyte[] mx =
    {
        (sbyte)'0', (sbyte)'1', (sbyte)'2', (sbyte)'3', (sbyte)'4', (sbyte)'5', (sbyte)'6', (sbyte)'7',
        (sbyte)'8', (sbyte)'9', (sbyte)'A', (sbyte)'B', (sbyte)'C', (sbyte)'D', (sbyte)'E', (sbyte)'F',
    };

    /// <summary>
    /// Unbuffered stdio mode, with the Windows CRT value; setvbuf(nint, …) maps it for libc.
    /// </summary>
    internal const int _IONBF = 4;


    [DllImport("msvcrt.dll", EntryPoint = "memcpy", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* memcpy(void* dest, void* src, nuint count);

    [DllImport("msvcrt.dll", EntryPoint = "memset", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* memset(void* dest, int value, nuint count);

    [DllImport("msvcrt.dll", EntryPoint = "memmove", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* memmove(void* dest, void* src, nuint count);

    [DllImport("msvcrt.dll", EntryPoint = "memcmp", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int memcmp(void* buf1, void* buf2, nuint count);

    [DllImport("msvcrt.dll", EntryPoint = "strlen", CallingConvention = CallingConvention.Cdecl)]
    private static extern nuint crt_strlen(sbyte* str);

    [DllImport("msvcrt.dll", EntryPoint = "malloc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void* malloc(nuint size);

    [DllImport("msvcrt.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void free(void* ptr);

    [DllImport("msvcrt.dll", EntryPoint = "abs", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int abs(int value);

    [DllImport("msvcrt.dll", EntryPoint = "fgetc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int fgetc(_iobuf* stream);

    [DllImport("msvcrt.dll", EntryPoint = "fputc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int fputc(int c, _iobuf* stream);

    [DllImport("msvcrt.dll", EntryPoint = "ungetc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int ungetc(int c, _iobuf* stream);

    [DllImport("msvcrt.dll", EntryPoint = "fread", CallingConvention = CallingConvention.Cdecl)]
    internal static extern nuint fread(void* buffer, nuint size, nuint count, void* stream);

    [DllImport("msvcrt.dll", EntryPoint = "fwrite", CallingConvention = CallingConvention.Cdecl)]
    internal static extern nuint fwrite(void* buffer, nuint size, nuint count, void* stream);

    [DllImport("msvcrt.dll", EntryPoint = "fclose", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int fclose(void* stream);

    [DllImport("msvcrt.dll", EntryPoint = "setvbuf", CallingConvention = CallingConvention.Cdecl)]
    internal static extern int setvbuf(void* stream, sbyte* buffer, int mode, nuint size);

    [DllImport("msvcrt.dll", EntryPoint = "flockfile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void _lock_file(void* stream);

    [DllImport("msvcrt.dll", EntryPoint = "funlockfile", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void _unlock_file(void* stream);

    [DllImport("msvcrt.dll", EntryPoint = "localtime", CallingConvention = CallingConvention.Cdecl)]
    internal static extern tm* _localtime64(long* time);

    [DllImport("msvcrt.dll", EntryPoint = "mktime", CallingConvention = CallingConvention.Cdecl)]
    internal static extern long _mktime64(tm* time);

    // Forms for the callers that hold a buffer or FILE address in an integer field (the svdidata
    // *Items buffers and std.basic_filebuf._Myfile) or expect 32-bit counts.

    internal static void* memcpy(nint dest, nint src, uint count)
    {
        return memcpy((void*)dest, (void*)src, count);
    }

    internal static void* memset(nint dest, int value, uint count)
    {
        return memset((void*)dest, value, count);
    }

    internal static void* memmove(nint dest, nint src, uint count)
    {
        return memmove((void*)dest, (void*)src, count);
    }

    internal static uint strlen(sbyte* str)
    {
        return (uint)crt_strlen(str);
    }

    internal static uint fread(void* buffer, uint size, uint count, nint stream)
    {
        return (uint)fread(buffer, size, count, (void*)stream);
    }

    internal static uint fwrite(void* buffer, uint size, uint count, nint stream)
    {
        return (uint)fwrite(buffer, size, count, (void*)stream);
    }

    internal static int fclose(nint stream)
    {
        return fclose((void*)stream);
    }

    /// <summary>
    /// The mode uses the Windows CRT values (_IOFBF 0, _IOLBF 64, _IONBF 4); libc has 0, 1 and 2,
    /// so they are translated off Windows.
    /// </summary>
    internal static int setvbuf(nint stream, sbyte* buffer, int mode, uint size)
    {
        if (Environment.OSVersion.Platform == PlatformID.Unix)
        {
            mode = mode == _IONBF ? 2 : mode == 64 ? 1 : mode;
        }
        return setvbuf((void*)stream, buffer, mode, size);
    }

    internal static void _lock_file(nint stream)
    {
        _lock_file((void*)stream);
    }

    internal static void _unlock_file(nint stream)
    {
        _unlock_file((void*)stream);
    }

    /// <summary>
    /// operator new: never returns null, so a failed allocation throws.
    /// </summary>
    internal static void* @new(uint _Size)
    {
        void* p = malloc(_Size != 0u ? _Size : 1u);
        if (p == null) throw new OutOfMemoryException();
        return p;
    }

    internal static void _invalid_parameter_noinfo_noreturn()
    {
        throw new InvalidOperationException("Invalid parameter passed to a C runtime function.");
    }

    /// <summary>
    /// Called with (null, null), the C++ rethrow with no object; it surfaces as SEHException, as a
    /// native C++ exception does in managed code.
    /// </summary>
    internal static void _CxxThrowException(void* pExceptionObject, void* pThrowInfo)
    {
        throw new SEHException();
    }


    /// <summary>
    /// Returns the address as an integer: it is stored as such in the *Items buffer fields and cast to
    /// byte* by the Block helpers.
    /// </summary>
    internal static nint CoTaskMemAlloc(uint cb)
    {
        return Marshal.AllocCoTaskMem((int)cb);
    }

    internal static void CoTaskMemFree(void* pv)
    {
        Marshal.FreeCoTaskMem((IntPtr)pv);
    }

    internal static void CoTaskMemFree(nint pv)
    {
        Marshal.FreeCoTaskMem(pv);
    }

    /// <summary>
    /// Exists only on Windows.
    /// </summary>
    [DllImport("kernel32.dll", EntryPoint = "GetPrivateProfileStringW", CharSet = CharSet.Unicode, ExactSpelling = true)]
    internal static extern uint GetPrivateProfileStringW(char* lpAppName, char* lpKeyName, char* lpDefault, char* lpReturnedString, uint nSize, char* lpFileName);


    /// <summary>
    /// std::exception destructor. The exception record is opaque here and owns no message buffer, so
    /// there is nothing to release.
    /// </summary>
    internal static void DisposeExceptionBase(exception* _This)
    {
    }

    /// <summary>
    /// Frees a block from AllocateStorage: blocks of 4096 bytes or more came from AllocateAligned,
    /// so the raw address is recovered first.
    /// </summary>
    internal static void DeallocateStorage(void* _Ptr, uint _Bytes)
    {
        if (_Bytes >= 4096U)
        {
            ValidateAlignedPointer(&_Ptr, &_Bytes);
        }
        free(_Ptr);
    }

    /// <summary>
    /// Sets the 24-byte string record to the empty inline state: first byte 0, size 0, capacity 15.
    /// </summary>
    internal static void InitEmptyStringStorage(_String_val* _This)
    {
        *(sbyte*)_This = 0;
        *(uint*)((byte*)_This + 16) = 0U;
        *(uint*)((byte*)_This + 20) = 15U;
    }

    /// <summary>
    /// Constructs the string from _Count chars at _Ptr: empty state first, then AssignFromChars.
    /// </summary>
    internal static basic_string* ConstructFromChars(basic_string* _This, sbyte* _Ptr, uint _Count)
    {
        ResetStringToEmpty(_This);
        return AssignFromChars(_This, _Ptr, _Count);
    }

    /// <summary>
    /// Assigns _Count chars at _Ptr and a terminating 0. They are copied in place when the capacity
    /// at +20 suffices; otherwise a heap buffer of (_Count | 15) + 1 bytes, or 1.5 times the old
    /// capacity if that is larger, replaces the old one.
    /// </summary>
    internal static basic_string* AssignFromChars(basic_string* _This, sbyte* _Ptr, uint _Count)
    {
        _String_val* s = GetStorageRecord((_String_alloc*)_This);
        uint res = *(uint*)((byte*)s + 20);
        if (_Count <= res)
        {
            sbyte* buf = GetBufferPointer(s);
            MoveBytes(buf, _Ptr, _Count);
            buf[_Count] = 0;
            *(uint*)((byte*)s + 16) = _Count;
            return _This;
        }
        uint newRes = _Count | 15U;
        if (newRes < res + res / 2U)
        {
            newRes = res + res / 2U;
        }
        allocator_char* al = GetAllocatorRecord((_String_alloc*)_This);
        sbyte* p = AllocateFor(al, newRes + 1U);
        CopyBytes(p, _Ptr, _Count);
        p[_Count] = 0;
        if (IsLargeBuffer(s))
        {
            DeallocateBytes(al, *(sbyte**)s, res + 1U);
        }
        *(sbyte**)s = p;
        *(uint*)((byte*)s + 16) = _Count;
        *(uint*)((byte*)s + 20) = newRes;
        return _This;
    }

    /// <summary>
    /// Leaves a moved-from string empty without freeing: its buffer now belongs to the target.
    /// </summary>
    internal static void ResetStringToEmpty(basic_string* _This)
    {
        InitEmptyStringStorage(GetStorageRecord((_String_alloc*)_This));
    }


    internal static void ConstructExceptionCopy(allocator_tExceptionList* allocator, tExceptionList* _Ptr, tExceptionList* _Val)
    {
        memcpy(_Ptr, _Val, 13U);
    }

    /// <summary>
    /// push_back into a full vector: builds the new element in a larger block first (so _Val may
    /// point into the old one), moves the old elements around it, then installs the block.
    /// </summary>
    internal static void GrowAndInsertException(vector_tExceptionList* b, tExceptionList* _Whereptr, tExceptionList* _Val)
    {
        allocator_tExceptionList* allocator = GetExceptionAllocator((_Vector_alloc_tExceptionList*)b);
        tExceptionList* first = *GetExceptionFirst((_Vector_alloc_tExceptionList*)b);
        tExceptionList* last = *GetExceptionLast((_Vector_alloc_tExceptionList*)b);
        uint oldSize = GetExceptionCount(b);
        if (oldSize == GetExceptionVectorMaxSize(b))
        {
            throw new InvalidOperationException("vector too long");
        }
        uint newSize = oldSize + 1U;
        uint newCapacity = CalculateExceptionGrowth(b, newSize);
        tExceptionList* newvec = AllocateExceptions(allocator, newCapacity);
        tExceptionList* constructed = (tExceptionList*)((sbyte*)newvec + ((sbyte*)_Whereptr - (sbyte*)first));
        ConstructExceptionCopy(allocator, constructed, _Val);
        if (_Whereptr == last)
        {
            MoveExceptions(b, first, last, newvec);
        }
        else
        {
            MoveExceptions(b, first, _Whereptr, newvec);
            MoveExceptions(b, _Whereptr, last, (tExceptionList*)((sbyte*)constructed + 13));
        }
        ChangeExceptionArray(b, newvec, newSize, newCapacity);
    }

    internal static void DestroyExceptionsWithAllocator(tExceptionList* _First, tExceptionList* _Last, allocator_tExceptionList* allocator)
    {
        DestroyExceptionRangeTrivial(_First, _Last, allocator, default(true_type));
    }

    internal static uint GetExceptionVectorMaxSize(vector_tExceptionList* b)
    {
        return GetExceptionMaxSize(GetExceptionAllocatorConst((_Vector_alloc_tExceptionList*)b));
    }

    internal static tExceptionList* MoveExceptionsUninitialized(tExceptionList* _First, tExceptionList* _Last, tExceptionList* _Dest, allocator_tExceptionList* allocator)
    {
        return UninitializedMoveExceptions(_First, _Last, _Dest, allocator, default(_Really_trivial_ptr_iterator_tag), default(true_type));
    }


    internal static void ConstructDayScheduleCopy(allocator_tDaySchedules* allocator, tDaySchedules* _Ptr, tDaySchedules* _Val)
    {
        memcpy(_Ptr, _Val, 24U);
    }

    /// <summary>
    /// As GrowAndInsertException, for day schedules.
    /// </summary>
    internal static void GrowAndInsertDaySchedule(vector_tDaySchedules* b, tDaySchedules* _Whereptr, tDaySchedules* _Val)
    {
        allocator_tDaySchedules* allocator = GetDayScheduleAllocator((_Vector_alloc_tDaySchedules*)b);
        tDaySchedules* first = *GetDayScheduleFirst((_Vector_alloc_tDaySchedules*)b);
        tDaySchedules* last = *GetDayScheduleLast((_Vector_alloc_tDaySchedules*)b);
        uint oldSize = GetDayScheduleCount(b);
        if (oldSize == GetDayScheduleVectorMaxSize(b))
        {
            throw new InvalidOperationException("vector too long");
        }
        uint newSize = oldSize + 1U;
        uint newCapacity = CalculateDayScheduleGrowth(b, newSize);
        tDaySchedules* newvec = AllocateDaySchedules(allocator, newCapacity);
        tDaySchedules* constructed = (tDaySchedules*)((sbyte*)newvec + ((sbyte*)_Whereptr - (sbyte*)first));
        ConstructDayScheduleCopy(allocator, constructed, _Val);
        if (_Whereptr == last)
        {
            MoveDaySchedules(b, first, last, newvec);
        }
        else
        {
            MoveDaySchedules(b, first, _Whereptr, newvec);
            MoveDaySchedules(b, _Whereptr, last, (tDaySchedules*)((sbyte*)constructed + 24));
        }
        ChangeDayScheduleArray(b, newvec, newSize, newCapacity);
    }

    internal static void DestroyDaySchedulesWithAllocator(tDaySchedules* _First, tDaySchedules* _Last, allocator_tDaySchedules* allocator)
    {
        DestroyDayScheduleRangeTrivial(_First, _Last, allocator, default(true_type));
    }

    internal static uint GetDayScheduleVectorMaxSize(vector_tDaySchedules* b)
    {
        return GetDayScheduleMaxSize(GetDayScheduleAllocatorConst((_Vector_alloc_tDaySchedules*)b));
    }

    internal static tDaySchedules* MoveDaySchedulesUninitialized(tDaySchedules* _First, tDaySchedules* _Last, tDaySchedules* _Dest, allocator_tDaySchedules* allocator)
    {
        return UninitializedMoveDaySchedules(_First, _Last, _Dest, allocator, default(_Really_trivial_ptr_iterator_tag), default(true_type));
    }


    /// <summary>
    /// The char-to-char codecvt facet that GetCharCodecvt hands out for every locale.
    /// </summary>
    private static readonly codecvt* charCodecvt = (codecvt*)Marshal.AllocHGlobal(sizeof(codecvt));

    /// <summary>
    /// Destructor bodies of the numeric and bool conversion facets and of their facet base; these
    /// opaque records own nothing, so there is nothing to release.
    /// </summary>
    internal static void DestroyNumericFacet(numeric_conversion_facet* _This)
    {
    }

    internal static void DestroyBoolFacet(boolean_conversion_facet* _This)
    {
    }

    internal static void DestroyFacetBase(locale_facet* _This)
    {
    }

    internal static codecvt* GetCharCodecvt(locale* _Loc)
    {
        return charCodecvt;
    }

    /// <summary>
    /// always_noconv: a char-to-char conversion never changes anything.
    /// </summary>
    internal static bool CodecvtAlwaysNoconv(codecvt_base* _This)
    {
        return true;
    }

    /// <summary>
    /// The deleter of a facet holder: frees a facet allocated with @new.
    /// </summary>
    internal static void DeleteFacet(default_delete_facet* _This, _Facet_base* _Ptr)
    {
        free(_Ptr);
    }

    /// <summary>
    /// Stores the facet pointer in the holder's single pointer slot.
    /// </summary>
    internal static void StoreFacetPointer(_Unique_ptr_base_facet* _This, _Facet_base* _Ptr)
    {
        *(_Facet_base**)_This = _Ptr;
    }

    // ---- stream buffer (basic_streambuf = the filebuf seen as a streambuf: get area _Gfirst/_Gnext/_Gend,
    // put area _Pfirst/_Pnext/_Pend) and filebuf (basic_filebuf) ----

    /// <summary>
    /// Empties the get and put areas.
    /// </summary>
    internal static void StreamBufClearAreas(basic_streambuf* _This)
    {
        _This->_Gfirst = null;
        _This->_Gnext = null;
        _This->_Gend = null;
        _This->_Pfirst = null;
        _This->_Pnext = null;
        _This->_Pend = null;
    }

    internal static sbyte* StreamBufPutNext(basic_streambuf* _This)
    {
        return _This->_Pnext;
    }

    internal static sbyte* StreamBufGetNext(basic_streambuf* _This)
    {
        return _This->_Gnext;
    }

    internal static sbyte* StreamBufGetFirst(basic_streambuf* _This)
    {
        return _This->_Gfirst;
    }

    internal static sbyte* StreamBufGetEnd(basic_streambuf* _This)
    {
        return _This->_Gend;
    }

    internal static long StreamBufPutSpace(basic_streambuf* _This)
    {
        return _This->_Pend - _This->_Pnext;
    }

    internal static long StreamBufGetCount(basic_streambuf* _This)
    {
        return _This->_Gend - _This->_Gnext;
    }

    internal static void StreamBufAdvancePut(basic_streambuf* _This, int _Off)
    {
        _This->_Pnext += _Off;
    }

    internal static void StreamBufAdvanceGet(basic_streambuf* _This, int _Off)
    {
        _This->_Gnext += _Off;
    }

    internal static void StreamBufSetGetArea(basic_streambuf* _This, sbyte* _First, sbyte* _Next, sbyte* _Last)
    {
        _This->_Gfirst = _First;
        _This->_Gnext = _Next;
        _This->_Gend = _Last;
    }

    /// <summary>
    /// streambuf::xsputn: copies what fits into the put area and returns that count; the plain
    /// streambuf has no further place to put characters.
    /// </summary>
    internal static long StreamBufWriteChars(basic_streambuf* _This, sbyte* _Ptr, long _Count)
    {
        long n = StreamBufPutSpace(_This);
        if (_Count < n)
        {
            n = _Count;
        }
        if (n <= 0)
        {
            return 0;
        }
        CopyBytes(StreamBufPutNext(_This), _Ptr, (uint)n);
        StreamBufAdvancePut(_This, (int)n);
        return n;
    }

    /// <summary>
    /// streambuf::xsgetn: copies what the get area holds, up to _Count, and returns that count.
    /// </summary>
    internal static long StreamBufReadChars(basic_streambuf* _This, sbyte* _Ptr, long _Count)
    {
        long n = StreamBufGetCount(_This);
        if (_Count < n)
        {
            n = _Count;
        }
        if (n <= 0)
        {
            return 0;
        }
        CopyBytes(_Ptr, StreamBufGetNext(_This), (uint)n);
        StreamBufAdvanceGet(_This, (int)n);
        return n;
    }

    /// <summary>
    /// Resets the filebuf to use _File (0 when closing): empty buffer areas, no converter and no
    /// saved get area.
    /// </summary>
    internal static void InitFileBuffer(basic_filebuf* _This, nint _File, basic_filebuf._Initfl _Which)
    {
        StreamBufClearAreas((basic_streambuf*)_This);
        _This->_Myfile = _File;
        _This->_Pcvt = null;
        _This->_Mysaveptr = null;
        _This->_Mysavecnt = null;
    }

    /// <summary>
    /// Ends writing before close: characters still in the put area are written to the file. False
    /// if not all of them could be written.
    /// </summary>
    internal static bool EndFileBufferWrite(basic_filebuf* _This)
    {
        basic_streambuf* sb = (basic_streambuf*)_This;
        long pending = sb->_Pnext - sb->_Pfirst;
        if (pending <= 0 || _This->_Myfile == 0)
        {
            return true;
        }
        uint written = fwrite(sb->_Pfirst, 1U, (uint)pending, _This->_Myfile);
        sb->_Pnext = sb->_Pfirst;
        return written == (uint)pending;
    }
}
