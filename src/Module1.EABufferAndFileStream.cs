/*
 * Shared driver helpers fall into a few groups: parameter definitions read from recordset rows, an
 * EA buffer, sorted list tables and integer runs written into EA memory, C++-style stream, string
 * and facet plumbing over C file calls, an incremental SHA-256, and observer callbacks. The cEA
 * struct carries the shared state: MaxLen is the remaining budget of the current segment and
 * physEESz is the full size it returns to. ResetEABuffer clears the content and restores MaxLen,
 * and each EA setter that changes mode, size or layout calls it, so any content is dropped.
 * FitIntoSegment, FitHeaderIntoSegment, ReserveEASpace and CloseEASegment then spend or restore
 * that budget and emit "#" separators. Pending EA writes go to SendEADataToGateway only while
 * DoSize is a writing operation.
 */
using System;
using System.Collections.Generic;
using static BraraTo.DeviceStack.CallbackRegistry;

unsafe partial class Module1
{
/// <summary>
/// Reads the flags and value range of one parameter from the current row. At Length 4 the row's
/// PMax and PMin are used as they are; shorter lengths derive the range from the byte width, and a
/// nonzero row limit can only narrow it. For example, Length 1 and signed gives PMax 255/2 = 127
/// and PMin -256/2 = -128; a row PMax of 100 lowers PMax to 100, while a row PMax of 0 keeps 127.
/// </summary>
internal static void LoadPSDefinitionFromRow(svdidata.SPSData* PSDef, DrvBaseLib.Recordset* R)
{
	PSDef->isState = GetBoolField(R, "isState", false);
	PSDef->isSigned = GetBoolField(R, "isSigned", false);
	PSDef->isASCII = GetBoolField(R, "isASCII", false);
	PSDef->isAdvUserLevel = GetBoolField(R, "isAdvUserLevel", false);
	int len = GetIntField(R, "Length", 0);
	if (len == 4)
	{
		PSDef->PMax = GetIntField(R, "PMax", 0);
		PSDef->PMin = GetIntField(R, "PMin", 0);
	}
	else
	{
		PSDef->PMax = (1 << len * 8) - 1;
		if (PSDef->isSigned)
		{
			PSDef->PMax = PSDef->PMax / 2;
		}
		int maxLimit = GetIntField(R, "PMax", 0);
		if (maxLimit != 0 && maxLimit < PSDef->PMax)
		{
			PSDef->PMax = maxLimit;
		}
		if (PSDef->isSigned)
		{
			PSDef->PMin = (1 << len * 8) * -1 / 2;
		}
		else
		{
			PSDef->PMin = 0;
		}
		int minLimit = GetIntField(R, "PMin", 0);
		if (minLimit != 0 && minLimit > PSDef->PMin)
		{
			PSDef->PMin = minLimit;
		}
	}
	// The product of FieldLen and Length is cast unchecked to sbyte. FieldLen 3 with Length 2
	// gives 6, while a product of 200 wraps to -56.
	PSDef->IODataLen = unchecked((sbyte)((ushort)GetIntField(R, "FieldLen", 0) * (ushort)GetIntField(R, "Length", 0)));
}

/// <summary>
/// Gives 1 only for a positive address; zero and negative addresses both give 0.
/// </summary>
internal static int HasBlockAddress(ldbmisc.Block* b)
{
	int result = default;
	if (b->adr > 0)
	{
		result = 1;
	}
	else
	{
		result = 0;
	}
	return result;
}

internal static int GetVariantEESize(DrvBaseLib.cDevData* devD)
{
	// Reads EE_Size from the DevClassVariants row whose ID is the device's variant.
	return LookupDbInt("EE_Size", "DevClassVariants", "ID=" + ToDecimalText(devD->devClassTag.variant), 0, 0);
}

internal static void SetSerialHexBytes(DrvBaseLib.cDevData* b, string str)
{
	// Each pair of characters becomes one byte, read at positions 1, 3, 5 and so on (1-based).
	// "0A1B" fills two bytes, and a trailing odd character is ignored because of the integer
	// division.
	for (int i = 0; i < (GetStringLength(str) / 2); i++)
	{
		b->SnHexNr[i] = ReadHexByte(str, i * 2 + 1);
	}
}

internal static void FreeDevDataBlock(svdidata.SDevData* b)
{
	FreeBlock(&b->pBlk);
}

internal static svdidata.SDevData* InitDevData(svdidata.SDevData* b)
{
	ResetBlock(&b->pBlk);
	return b;
}

internal static void InitDeviceDataReader(DrvBaseLib.cDeviceDataReader* b, int Z)
{
	b->OrigLen = Z;
	ResetPositions(&b->OriginalData);
	ResetPositions(&b->TransducedData);
}

internal static ushort MaskDeviceClass(int combinedDevClass)
{
	// Keeps only the low 11 bits, so 0x1805 becomes 0x005.
	return (ushort)((ushort)combinedDevClass & 0x7FF);
}

internal static void ApplyPublicPage0(DrvBaseLib.cDevData* b, string strPub0)
{
	LoadDevDataFromPublicPage0(b, strPub0);
}

internal static void AppendResultCode(short code, DrvBaseLib.b_ByteBlock* DataBlock)
{
	// The result is written as two 16-bit values, a zero and then the code; a code of -1 is stored
	// as 65535.
	AppendUShort(DataBlock, 0);
	AppendUShort(DataBlock, (ushort)code);
}

internal static void AppendLengthPrefixed(byte bytes, void* pData, DrvBaseLib.b_ByteBlock* DataBlock)
{
	// The length is written as a 16-bit prefix ahead of exactly that many raw bytes.
	AppendUShort(DataBlock, bytes);
	Append(DataBlock, pData, bytes);
}

internal static void AppendLengthPrefixed(DrvBaseLib.b_ByteBlock* Data, DrvBaseLib.b_ByteBlock* DataBlock)
{
	// An empty block writes a zero length followed by a 65535 marker instead of payload, so it
	// still adds four bytes.
	AppendUShort(DataBlock, GetUsedLength(Data));
	if (GetUsedLength(Data) != 0)
	{
		AppendFrom(DataBlock, Data, 0, GetUsedLength(Data));
	}
	else
	{
		AppendUShort(DataBlock, 65535);
	}
}

/// <summary>
/// Resets the buffer to its defaults; ResetEABuffer must run last because it copies physEESz into MaxLen.
/// </summary>
internal static void InitEABuffer(DrvBaseLib.cEA* b)
{
	b->eTransMode = DrvBaseLib.eTransMode.airmode;
	b->physEESz = 123;
	b->blockSize = 0;
	b->DoSize = DrvBaseLib.DeviceOperation.Writing;
	b->transMode = DrvBaseLib.eTransMode.pagemode;
	b->lSegmentSz = -1;
	ResetEABuffer(b);
}

/// <summary>
/// Clears buffer content and restores MaxLen to the full physical size. In bytemode physEESz is
/// first rounded through TruncateToInt by 8, e.g. 123 / 8 = 15.375, so the result depends on TruncateToInt's rounding.
/// </summary>
internal static void ResetEABuffer(DrvBaseLib.cEA* b)
{
	// In airmode any pending write is flushed before the buffer is cleared and reused.
	if (b->transMode == DrvBaseLib.eTransMode.airmode)
	{
		FlushPendingEAWrite(b);
	}
	StoreStringInHandle(&b->eaData, "");
	b->attachedData.Length = 0;
	b->lastWriteLen = 0;
	b->QrCallbackEnabled = false;
	b->sovHandle = -1;
	b->fReqLen = 0;
	b->fInWrDone = false;
	b->force_remove = false;
	if (b->eTransMode == DrvBaseLib.eTransMode.bytemode)
	{
		b->physEESz = TruncateToInt((float)(((float)b->physEESz) / 8d)) * 8;
	}
	// MaxLen becomes the full budget again; FitIntoSegment, FitHeaderIntoSegment and
	// ReserveEASpace subtract from it until a segment closes.
	b->MaxLen = b->physEESz;
}

internal static void SetEATransMode(DrvBaseLib.cEA* b, DrvBaseLib.eTransMode transMode)
{
	// The mode is stored before the reset, so the airmode flush in ResetEABuffer tests the new
	// mode, not the previous one.
	b->transMode = transMode;
	ResetEABuffer(b);
}

internal static void SetEAPhysicalSize(DrvBaseLib.cEA* b, int size, int devClass)
{
	b->physEESz = size;
	// For device classes whose fileSystem value is 2 or more, 3 bytes are taken off, so a size of
	// 512 becomes 509 before MaxLen is reset.
	if (LookupDbInt("fileSystem", "DeviceClasses", "ID=" + devClass, 0, 0) >= 2)
	{
		b->physEESz = b->physEESz - 3;
	}
	ResetEABuffer(b);
}

internal static void SetEABlockLayout(DrvBaseLib.cEA* b, int blockSize, int cardBufAdr)
{
	// Changing the layout also resets the buffer, which drops its content and restores MaxLen.
	b->blockSize = blockSize;
	b->cardBufAdr = cardBufAdr;
	ResetEABuffer(b);
}

internal static void SetEASegmentSize(DrvBaseLib.cEA* b, int Z)
{
	// Unlike the other setters, this one leaves the buffer and MaxLen untouched.
	b->lSegmentSz = Z;
}

internal static bool ReserveEASpace(DrvBaseLib.cEA* b, int bytesToWrite)
{
	bool result = default;
	// An exact fit is allowed and leaves MaxLen at 0. With MaxLen 100, a request of 30 leaves 70
	// and returns true; a request of 120 returns false and keeps 100.
	if (bytesToWrite > b->MaxLen)
	{
		result = false;
	}
	else
	{
		b->MaxLen = b->MaxLen - bytesToWrite;
		result = true;
	}
	return result;
}

/// <summary>
/// Places a header plus payload in the current segment and reports how many bytes were charged to
/// it. With MaxLen 10: header 4 plus payload 3 fits, leaves 3 and returns 7. Header 4 plus payload
/// 6 fills the segment exactly, so it returns 10, sets BackSep and starts a fresh segment. Header
/// 10 plus any payload returns -1 with FrontSep set and nothing charged.
/// </summary>
internal static int FitIntoSegment(DrvBaseLib.cEA* b, int SizeHeader, int SizePL, ref string FrontSep, ref string BackSep)
{
	int result = default;
	int bitsLeft = default;
	bitsLeft = 0;
	if (SizePL > 0)
	{
		bitsLeft = 1;
	}
	FrontSep = "";
	BackSep = "";
	// The header must fit together with at least one payload byte, or nothing is placed in this
	// segment.
	if ((SizeHeader + bitsLeft) > b->MaxLen)
	{
		FrontSep = "#";
		b->MaxLen = b->physEESz;
		result = -1;
	}
	else
	{
		// The test is strict, so an exact fit goes to the else branch and closes the segment.
		if ((SizeHeader + SizePL) < b->MaxLen)
		{
			b->MaxLen = b->MaxLen - (SizeHeader + SizePL);
			result = SizeHeader + SizePL;
		}
		else
		{
			// A partial fill returns only the bytes that were left, then starts a full new segment
			// behind a back separator.
			int tmp = default;
			tmp = b->MaxLen;
			b->MaxLen = b->physEESz;
			BackSep = "#";
			result = tmp;
		}
	}
	return result;
}

/// <summary>
/// Like FitIntoSegment for a header alone; after a "#" wrap the header is charged to the new segment.
/// </summary>
internal static void FitHeaderIntoSegment(DrvBaseLib.cEA* b, int SizeHeader, ref string FrontSep)
{
	FrontSep = "";
	// A header exactly equal to MaxLen still fits and leaves a budget of 0.
	if (SizeHeader > b->MaxLen)
	{
		FrontSep = "#";
		b->MaxLen = b->physEESz;
	}
	b->MaxLen = b->MaxLen - SizeHeader;
}

internal static void CloseEASegment(DrvBaseLib.cEA* b)
{
	int strLen = default;
	// Appends "#" only when the data is non-empty and does not already end in "#". This avoids
	// empty segments and doubled separators, and MaxLen is restored only when a separator is
	// actually added.
	strLen = GetStringLength(GetStringFromHandle(&b->eaData));
	if (strLen > 0)
	{
		if (MidString(GetStringFromHandle(&b->eaData), strLen, 1) != "#")
		{
			StoreStringInHandle(&b->eaData, GetStringFromHandle(&b->eaData) + "#");
			b->MaxLen = b->physEESz;
		}
	}
}

internal static void LogFileCommand(DrvBaseLib.cLog* L, string cmd, t__handle handle, int offs, int len, string addendum)
{
}

internal static void WriteFileData(DrvBaseLib.cEA* b, t__handle handle, int Offs, void* data, ushort dataLen, int Z)
{
	string tmpStr = null;
	// The dataLen bytes are turned into a hex string and passed to the string overload of
	// WriteFileData.
	tmpStr = BytesToHexString((byte*)data, dataLen);
	WriteFileData(b, handle, Offs, tmpStr, Z);
}

internal static void AppendEAData(DrvBaseLib.cEA* b, string data)
{
	StoreStringInHandle(&b->eaData, GetStringFromHandle(&b->eaData) + data);
}

internal static void FlushPendingEAWrite(DrvBaseLib.cEA* b)
{
	// Sends only when a writing operation is set and fInWrDone is still false, passing true as the
	// first flag, unlike TransmitEAWrite.
	if (((b->DoSize != DrvBaseLib.DeviceOperation.Unknown) && (!b->fInWrDone)))
	{
		if (((b->DoSize == DrvBaseLib.DeviceOperation.Writing) || (b->DoSize == DrvBaseLib.DeviceOperation.SomehowWriting)))
		{
			SendEADataToGateway(b, true, false, false, false, false, false);
		}
	}
}

internal static void TransmitEAWrite(DrvBaseLib.cEA* b)
{
	// Sends whatever fInWrDone holds and passes force_remove along. force_remove is cleared
	// whenever DoSize is known, even for operations that send nothing.
	if ((b->DoSize != DrvBaseLib.DeviceOperation.Unknown))
	{
		if (((b->DoSize == DrvBaseLib.DeviceOperation.Writing) || (b->DoSize == DrvBaseLib.DeviceOperation.SomehowWriting)))
		{
			SendEADataToGateway(b, false, b->fInWrDone, false, false, b->force_remove, false);
		}
		b->force_remove = false;
	}
}

/// <summary>
/// Counts the steps needed to walk from 0 through pos[start..count-1]. A gap below 128 reaches the
/// next position in one step; larger gaps advance by whole multiples of 128, capped at 16256 per
/// step. For pos {256}, the first step jumps by 256 and a second step consumes the position, giving
/// 2.
/// </summary>
internal static int CountSkipSteps(int* pos, int start, int count)
{
	int result = default;
	int i = default;
	int cnt = default;
	result = 0;
	i = 0;
	int idx = start;
	while (idx < count)
	{
		cnt = pos[idx] - i;
		if (cnt >= 128)
		{
			if (TruncateToInt((float)(((float)cnt) / 128d)) >= 127)
			{
				i = i + 16256;
			}
			else
			{
				i = i + TruncateToInt((float)(((float)cnt) / 128d)) * 128;
			}
		}
		else
		{
			i = pos[idx];
			idx = idx + 1;
		}
		result = result + 1;
	}
	return result;
}

/// <summary>
/// Counts entries by probing indexes from 1 until GetEASegment returns an empty string; the result is the
/// last non-empty index.
/// </summary>
internal static int CountEASegments(DrvBaseLib.cEA* b)
{
	int result = default;
	int i = default;
	string str = null;
	i = 0;
	str = null;
	do
	{
		i = i + 1;
		str = GetEASegment(b, i);
	}
	while (str != "");
	// If the very first probe is empty, the result is 0.
	result = i - 1;
	return result;
}

internal static void AddAccessEntryOverhead(Crypto.Header* pCryptoHeader)
{
	int i = default;
	i = 0;
	for (i = 0; i <= (pCryptoHeader->EntryCount); i++)
	{
		// Adds 3 to the itemSize of each access entry the loop visits.
		pCryptoHeader->vAccessEntry[i].itemSize = pCryptoHeader->vAccessEntry[i].itemSize + 3;
	}
}

internal static void SetEAData(DrvBaseLib.cEA* b, string data)
{
	StoreStringInHandle(&b->eaData, data);
}

internal static void CommitEAWrite(DrvBaseLib.cEA* b)
{
	TransmitEAWrite(b);
	// After a SomehowWriting transmit, the data that was sent is discarded.
	if (b->DoSize == DrvBaseLib.DeviceOperation.SomehowWriting)
	{
		DiscardWrittenEAData(b);
	}
}

internal static int AddressToBlockIndex(DrvBaseLib.cEA* b, int Adr)
{
	// Converts an address to its block index through float division; address 256 with blockSize
	// 128 gives 2.
	return TruncateToInt((float)(Convert.ToSingle(Adr) / Convert.ToSingle(b->blockSize)));
}

internal static string GetEAData(DrvBaseLib.cEA* b)
{
	return GetStringFromHandle(&b->eaData);
}

internal static void ReadCryptoHeader(Crypto.Header* crHead, t__handle readKey, int Z)
{
}

internal static DrvBaseLib.tOLHeaderData* InitOLHeaderData(DrvBaseLib.tOLHeaderData* b)
{
	AllocateHandle((GcHandleHolder*)b);
	return b;
}

/// <summary>
/// Moves the position past one element and snaps it to a block start when that move crosses a
/// boundary or when the next element would straddle one. With blockSize 16 and elementSize 4: 4
/// gives 8, 10 gives 16 (the next element would end at 17), and 14 gives 16.
/// </summary>
internal static int AdvanceBlockAligned(int I_currPos, int I_blockSize, int I_elementSize)
{
	int result = default;
	int rs_oldBlockNumber = default;
	rs_oldBlockNumber = I_currPos / I_blockSize;
	I_currPos = I_currPos + I_elementSize;
	result = I_currPos / I_blockSize;
	if (rs_oldBlockNumber != result)
	{
		I_currPos = result * I_blockSize;
	}
	else
	{
		rs_oldBlockNumber = I_currPos / I_blockSize;
		result = (I_currPos + I_elementSize - 1) / I_blockSize;
		if (rs_oldBlockNumber != result)
		{
			I_currPos = result * I_blockSize;
		}
	}
	result = I_currPos;
	return result;
}

internal static DrvBaseLib.tOLUnsortedListHeaderData* InitOLUnsortedListHeaderData(DrvBaseLib.tOLUnsortedListHeaderData* b)
{
	AllocateHandle((GcHandleHolder*)b);
	return b;
}

internal static void FreeOLUnsortedListHeaderData(DrvBaseLib.tOLUnsortedListHeaderData* b)
{
	FreeHandle((GcHandleHolder*)b);
}

/// <summary>
/// Builds the list's allocation table as hex. It starts with a 4-byte "00000000" record, adds one
/// 4-byte record per allocation of this list (credential id, then offset past the header and file
/// attributes) in enumeration order, and ends with "FFFF0000".
/// </summary>
internal static void WriteSortedListTable(DrvBaseLib.cSortedList* b, DrvBaseLib.cEA* EA, IEnumerable<DrvBaseLib.cSortedList_Allocation> sortedListAllocation)
{
	string value = null;
	int i = 0;
	DrvBaseLib.cSortedList_Allocation a = null;
	IEnumerator<DrvBaseLib.cSortedList_Allocation> enumerator = null;
	a = null;
	value = null;
	int headerObjLen = GetListHeaderLength(b->mnversion, GetStringFromHandle(&b->ListObjTypeNamePub), 0);
	value = "00000000";
	i = 1;
	enumerator = sortedListAllocation.GetEnumerator();
	try
	{
		while (enumerator.MoveNext())
		{
			a = enumerator.Current;
			{
				if (a.ListObjectId == b->ListObjectId)
				{
					value += ToPaddedHex(a.CredentialId, 4) + ToPaddedHex(headerObjLen + GetFileAttributeSize(b->ListObjectId) + a.Offset, 4);
					i = i + 1;
				}
			}
		}
	}
	finally
	{
		if (enumerator != null)
		{
			enumerator.Dispose();
		}
	}
	// The terminator is counted too, so i records the number of 4-byte records. With two matching
	// entries, i is 4 and the length written is 16.
	i = i + 1;
	value += "FFFF0000";
	// The table body goes two bytes past the header so that the 2-byte length written next sits in
	// front of it.
	WriteEAMemory(EA, headerObjLen + 2, value);
	value = ToPaddedHex(i * 4, 4);
	WriteEAMemory(EA, headerObjLen, value);
}

internal static void ClearSortedListTable(DrvBaseLib.cSortedList* b, DrvBaseLib.cEA* EA)
{
	int headerObjLen = GetListHeaderLength(b->mnversion, GetStringFromHandle(&b->ListObjTypeNamePub), 0);
	// Only the length prefix is zeroed; the table bytes after it keep their values.
	WriteEAMemory(EA, headerObjLen, "0000");
}

internal static void CopyFromByteBlock(DrvBaseLib.b_ByteBlock* b, void* outData, ushort offset, ushort bytes)
{
	// The copy starts offset bytes past the block's own start offset.
	memcpy(outData, b->blkAddr + b->offset + offset, bytes);
}

internal static sbyte CharTraitsToChar(int* _Meta)
{
	return unchecked((sbyte)*_Meta);
}

internal static int CharTraitsToInt(sbyte* _Ch)
{
	// Masking to 0..255 keeps a byte such as 0xFF (255) distinct from the EOF value -1.
	return *_Ch & 0xFF;
}

internal static bool CharTraitsEqIntType(int* _Left, int* _Right)
{
	bool result = default;
	int num = default;
	if (*_Left == *_Right)
	{
		num = 1;
	}
	else
	{
		num = 0;
	}
	result = num != 0;
	return result;
}

internal static int CharTraitsNotEof(int* _Meta)
{
	int result = default;
	// A non-EOF value passes through unchanged; EOF maps to 1, because CharTraitsEof is -1 and not
	// 0, giving a value that differs from EOF.
	if (*_Meta != CharTraitsEof())
	{
		result = *_Meta;
	}
	else
	{
		int num = default;
		if (CharTraitsEof() == 0)
		{
			num = 1;
		}
		else
		{
			num = 0;
		}
		result = num;
	}
	return result;
}

internal static int CharTraitsEof()
{
	return -1;
}

internal static bool FileGetByte(sbyte* _Byte, _iobuf* _File)
{
	bool result = default;
	int _Ans = default;
	// fgetc gives -1 at end of file or on error; in that case the method returns false and *_Byte
	// is left unchanged.
	_Ans = fgetc(_File);
	if (_Ans == (-1))
	{
		result = false;
	}
	else
	{
		*_Byte = unchecked((sbyte)_Ans);
		result = true;
	}
	return result;
}

internal static bool FilePutByte(sbyte _Byte, _iobuf* _File)
{
	bool result = default;
	int _Ans = default;
	if (fputc(_Byte, _File) != (-1))
	{
		_Ans = 1;
	}
	else
	{
		_Ans = 0;
	}
	result = _Ans != 0;
	return result;
}

internal static bool FileUngetByte(sbyte* _Byte, _iobuf* _File)
{
	bool result = default;
	int _Ans = default;
	// The byte is widened as unsigned, so 0xFF is pushed back as 255 and not as EOF.
	if (ungetc((byte)*_Byte, _File) != (-1))
	{
		_Ans = 1;
	}
	else
	{
		_Ans = 0;
	}
	result = _Ans != 0;
	return result;
}

internal static void DisposeNumericFacet(std.numeric_conversion_facet* b)
{
	// The derived facet is destroyed first, then the base part of the same member.
	DestroyNumericFacet((std.numeric_conversion_facet*)&b->_DecConv);
	DestroyFacetBase(&b->_DecConv);
}

internal static void DisposeBoolFacet(std.boolean_conversion_facet* b)
{
	DestroyBoolFacet((std.boolean_conversion_facet*)&b->_BoolConv);
	DestroyFacetBase(&b->_BoolConv);
}

internal static string DefaultGetDeviceData(DrvBaseLib.DefaultDataTransfer* b, int phi, int phiExtension, int deviceTypeAsInt, int dataset)
{
	return "";
}

internal static void DefaultSetDeviceData(DrvBaseLib.DefaultDataTransfer* b, int phi, int phiExtension, int deviceTypeAsInt, int dataset, int version, int progMem, string dataString)
{
}

internal static int MapReturnCodeToEndUserMessage(DrvBaseLib.DefaultDataTransfer* b, short retCode)
{
	int result = default;
	// Codes from -1 to -9 map straight to 7. Other codes look up their high byte in FSG_MsgCodes,
	// falling back to 7 when no message is found. Otherwise the low byte of the message id is ORed
	// into 0x80008000, so retCode 0x0305 with id 0x12 gives 0x80008012.
	if (((retCode < 0) && (retCode > (-10))))
	{
		result = 7;
	}
	else
	{
		short EndUserTxt = default;
		EndUserTxt = (short)LookupDbInt("EnduserMsgID", "FSG_MsgCodes", "msgCode=" + ToDecimalText(retCode >> 8), 0, 0);
		if (EndUserTxt == 0)
		{
			result = 7;
		}
		else
		{
			result = (EndUserTxt & 0xFF) | -2147450880;
		}
	}
	return result;
}

internal static string DefaultReadMemory(DrvBaseLib.DefaultDataTransfer* b, int Adr, int Bytes, int Z)
{
	return ReadDeviceMemory(Adr, Bytes, Z);
}

internal static string DefaultGetEas(DrvBaseLib.DefaultDataTransfer* b, int phi, int dataset, string hEAS_G2p, string Payload, SSVDIInterfaces* interfaces)
{
	return "";
}

internal static bool DefaultCanTransfer(DrvBaseLib.DefaultDataTransfer* b)
{
	return false;
}

internal static void FileBufferImbue(std.basic_filebuf* b, std.locale* _Loc)
{
	FileBufferInitConverter(b, GetCharCodecvt(_Loc));
}

internal static std.basic_streambuf* FileBufferSetBuffer(std.basic_filebuf* b, sbyte* _Buffer, long _Count)
{
	std.basic_streambuf* result = null;
	if (b->_Myfile != 0)
	{
		int _Type = default;
		// A null buffer with a zero count asks setvbuf for unbuffered mode; anything else passes
		// mode 0 with the given buffer. The file buffer is reinitialised only when setvbuf
		// succeeds.
		if (_Buffer == null && _Count == 0)
		{
			_Type = _IONBF;
		}
		else
		{
			_Type = 0;
		}
		if (setvbuf(b->_Myfile, _Buffer, _Type, (uint)_Count) == 0)
		{
			InitFileBuffer(b, b->_Myfile, std.basic_filebuf._Initfl._Openfl);
			result = (std.basic_streambuf*)b;
		}
		else
		{
			result = null;
		}
	}
	else
	{
		result = null;
	}
	return result;
}

/// <summary>
/// Without a converter, the put area is filled first and the rest goes straight to fwrite; the
/// result is the number of characters accepted. For a count of 100 with 30 free, 30 go to the
/// buffer and 70 to fwrite, and if fwrite takes 50 the result is 80.
/// </summary>
internal static long FileBufferWriteChars(std.basic_filebuf* b, sbyte* _Ptr, long _Count)
{
	long result = default;
	long _Num = default;
	if (b->_Pcvt != null)
	{
		result = StreamBufWriteChars((std.basic_streambuf*)b, _Ptr, _Count);
	}
	else
	{
		long _Original = default;
		_Original = _Count;
		_Num = StreamBufPutSpace((std.basic_streambuf*)b);
		if (((0 < _Count) && (0 < _Num)))
		{
			if (_Count < _Num)
			{
				_Num = _Count;
			}
			CopyBytes(StreamBufPutNext((std.basic_streambuf*)b), _Ptr, (uint)_Num);
			_Ptr = _Ptr + (int)_Num;
			_Count = _Count - _Num;
			StreamBufAdvancePut((std.basic_streambuf*)b, (int)_Num);
		}
		if (((0 < _Count) && (b->_Myfile != 0)))
		{
			_Count = _Count - fwrite(_Ptr, 1u, (uint)_Count, b->_Myfile);
		}
		result = _Original - _Count;
	}
	return result;
}

/// <summary>
/// Mirrors FileBufferWriteChars: characters already buffered are used first, then fread supplies
/// the remainder, and the result counts everything delivered.
/// </summary>
internal static long FileBufferReadChars(std.basic_filebuf* b, sbyte* _Ptr, long _Count)
{
	long result = default;
	long _Num = default;
	if (b->_Pcvt != null)
	{
		result = StreamBufReadChars((std.basic_streambuf*)b, _Ptr, _Count);
	}
	else
	{
		long _Original = default;
		_Original = _Count;
		_Num = StreamBufGetCount((std.basic_streambuf*)b);
		if (((0 < _Count) && (0 < _Num)))
		{
			if (_Count < _Num)
			{
				_Num = _Count;
			}
			CopyBytes(_Ptr, StreamBufGetNext((std.basic_streambuf*)b), (uint)_Num);
			_Ptr = _Ptr + (int)_Num;
			_Count = _Count - _Num;
			StreamBufAdvanceGet((std.basic_streambuf*)b, (int)_Num);
		}
		if (((0 < _Count) && (b->_Myfile != 0)))
		{
			// Switches the get area back from the save buffer before reading the file directly.
			FileBufferRestoreGetArea(b);
			_Count = _Count - fread(_Ptr, 1u, (uint)_Count, b->_Myfile);
		}
		result = _Original - _Count;
	}
	return result;
}

internal static void FileBufferUnlock(std.basic_filebuf* b)
{
	// Locking and unlocking do nothing when no file is attached.
	if (b->_Myfile != 0)
	{
		_unlock_file(b->_Myfile);
	}
}

internal static void FileBufferLock(std.basic_filebuf* b)
{
	if (b->_Myfile != 0)
	{
		_lock_file(b->_Myfile);
	}
}

internal static long StreamPosToOffset(std.fpos* b)
{
	return b->pos + b->off;
}

internal static uint GetStringSize(std.basic_string* b)
{
	return (uint)(*(int*)((byte*)GetStorageView((std._String_alloc*)b) + 0x10));
}

internal static sbyte* GetStringCharPointer(std.basic_string* b)
{
	return GetBufferPointer(GetStorageView((std._String_alloc*)b));
}

internal static void FileBufferUseSaveBuffer(std.basic_filebuf* b)
{
	// The previous get area is remembered only when the save buffer is not already in use, so a
	// repeated call cannot overwrite the saved pointers with the save buffer itself.
	if (StreamBufGetFirst((std.basic_streambuf*)b) != &b->_Mysavebuf)
	{
		b->_Mysaveptr = StreamBufGetFirst((std.basic_streambuf*)b);
		b->_Mysavecnt = StreamBufGetEnd((std.basic_streambuf*)b);
	}
	StreamBufSetGetArea((std.basic_streambuf*)b, &b->_Mysavebuf, &b->_Mysavebuf, &b->_Mysavebuf + 1);
}

internal static void FileBufferRestoreGetArea(std.basic_filebuf* b)
{
	if (StreamBufGetFirst((std.basic_streambuf*)b) == &b->_Mysavebuf)
	{
		// Restores the saved first and end pointers, with the next pointer placed at the saved
		// first.
		StreamBufSetGetArea((std.basic_streambuf*)b, b->_Mysaveptr, b->_Mysaveptr, b->_Mysavecnt);
	}
}

internal static void FileBufferInitConverter(std.basic_filebuf* b, std.codecvt* _Newcvt)
{
	// A codecvt that never converts means no converter is kept; otherwise it is stored and the
	// buffer areas are cleared.
	if (CodecvtAlwaysNoconv((std.codecvt_base*)_Newcvt))
	{
		b->_Pcvt = null;
	}
	else
	{
		b->_Pcvt = PassThroughCodecvt(_Newcvt);
		StreamBufClearAreas((std.basic_streambuf*)b);
	}
}

/// <summary>
/// Returns b on success. It returns null when no file is attached, when finishing the pending write
/// fails, or when fclose fails; fclose is still attempted after a write failure, and the buffer is
/// reset to closed in every case.
/// </summary>
internal static std.basic_filebuf* FileBufferClose(std.basic_filebuf* b)
{
	std.basic_filebuf* result = null;
	result = b;
	if (b->_Myfile == 0)
	{
		result = null;
	}
	else
	{
		if (!EndFileBufferWrite(b))
		{
			result = null;
		}
		if (fclose(b->_Myfile) != 0)
		{
			result = null;
		}
	}
	InitFileBuffer(b, 0, std.basic_filebuf._Initfl._Closefl);
	return result;
}

internal static sbyte* StringIteratorGetPointer(std._String_iterator* b)
{
	return CharIteratorGetPointer((std._String_const_iterator*)b);
}

internal static std._String_iterator* GetStringBeginIterator(std.basic_string* b, std._String_iterator* c)
{
	std._String_val* result = null;
	result = PassThroughStorage(GetStorageRecord((std._String_alloc*)b));
	InitStringIterator(c, PassThroughCharPointer(GetBufferData(result)), (std._Container_base0*)result);
	return c;
}

internal static sbyte* CharIteratorGetPointer(std._String_const_iterator* b)
{
	return b->_Current;
}

internal static std._String_iterator* InitStringIterator(std._String_iterator* b, sbyte* _Parg, std._Container_base0* _Pstring)
{
	InitCharIterator((std._String_const_iterator*)b, _Parg, _Pstring);
	return b;
}

internal static std._String_const_iterator* InitCharIterator(std._String_const_iterator* b, sbyte* _Parg, std._Container_base0* _Pstring)
{
	b->_Current = _Parg;
	AdoptIteratorContainer((std._Iterator_base0*)b, _Pstring);
	return b;
}

internal static std.codecvt* PassThroughCodecvt(std.codecvt* _Val)
{
	return _Val;
}

internal static sbyte* PassThroughCharPointer(sbyte* _Ptr)
{
	return _Ptr;
}

internal static std._Facet_base* FacetHolderRelease(std.unique_ptr_facet* b)
{
	std._Facet_base* result = null;
	std._Facet_base* _Res = null;
	// The slot is nulled after the pointer is taken, so DestroyFacetHolder will not delete a facet
	// that has been released.
	_Res = FacetHolderGet(b);
	*FacetHolderPointerSlot((std._Unique_ptr_base_facet*)b) = null;
	result = _Res;
	return result;
}

internal static void DestroyFacetHolder(std.unique_ptr_facet* b)
{
	if (FacetHolderGet(b) != null)
	{
		DeleteFacet(FacetHolderDeleter((std._Unique_ptr_base_facet*)b), FacetHolderGet(b));
	}
}

internal static std._Facet_base** FacetHolderPointerSlot(std._Unique_ptr_base_facet* b)
{
	return FacetPairPointerSlot((std._Compressed_pair_facet_ptr*)b);
}

internal static std.default_delete_facet* FacetHolderDeleter(std._Unique_ptr_base_facet* b)
{
	return FacetPairDeleter((std._Compressed_pair_facet_ptr*)b);
}

internal static std._Facet_base* FacetHolderGet(std.unique_ptr_facet* b)
{
	return *FacetHolderConstPointerSlot((std._Unique_ptr_base_facet*)b);
}

internal static std._Facet_base** FacetPairPointerSlot(std._Compressed_pair_facet_ptr* b)
{
	// The facet pointer is stored at the start of the pair, so the pair's address is also the
	// address of the slot.
	return (std._Facet_base**)b;
}

internal static std.default_delete_facet* FacetPairDeleter(std._Compressed_pair_facet_ptr* b)
{
	return (std.default_delete_facet*)b;
}

internal static std._Facet_base** FacetHolderConstPointerSlot(std._Unique_ptr_base_facet* b)
{
	return FacetPairConstPointerSlot((std._Compressed_pair_facet_ptr*)b);
}

internal static std._Facet_base** FacetPairConstPointerSlot(std._Compressed_pair_facet_ptr* b)
{
	return (std._Facet_base**)b;
}

internal static std.unique_ptr_facet* InitFacetHolder(std.unique_ptr_facet* b, std._Facet_base* _Ptr)
{
	StoreFacetPointer((std._Unique_ptr_base_facet*)b, _Ptr);
	return b;
}

internal static std._Compressed_pair_facet_ptr* InitFacetPair(std._Compressed_pair_facet_ptr* b, std._Zero_then_variadic_args_t __unnamed000, std._Facet_base** c)
{
	*(std._Facet_base**)b = *PassThroughFacetSlot(c);
	return b;
}

internal static std._Facet_base** PassThroughFacetSlot(std._Facet_base** _Arg)
{
	return _Arg;
}

/// <summary>
/// The hash state is kept in the buffer: byte 32 is the fill count of the 64-byte block at offset
/// 37, and the int at 33 is the running byte total. Each pass copies as much as still fits and
/// compresses a full block, so 100 bytes into an empty block compress once with the first 64.
/// </summary>
internal static void sha_256_update(byte* buffer, byte* message, uint len)
{
	while (len > 0)
	{
		byte chunk;
		if (len > (uint)(64 - buffer[32]))
		{
			chunk = (byte)(64 - buffer[32]);
		}
		else
		{
			chunk = (byte)len;
		}
		*(int*)(buffer + 33) += chunk;
		len = len - chunk;
		while (chunk > 0)
		{
			buffer[37 + buffer[32]] = *message;
			buffer[32] = (byte)(buffer[32] + 1);
			message = message + 1;
			chunk = (byte)(chunk - 1);
		}
		if (buffer[32] == 64)
		{
			sha_compression(buffer);
		}
	}
}

/// <summary>
/// Applies SHA-256 padding: a 0x80 byte, then zeros up to byte 56, then the length in bits (byte
/// total shifted left by 3) in the trailing length field. Ten bytes pad within the same block and
/// store 80; sixty bytes pad to 64, compress, and store 480 in a fresh zeroed block.
/// </summary>
internal static void sha_256_final(byte* buffer)
{
	if (buffer[32] < 56)
	{
		buffer[37 + buffer[32]] = 0x80;
		buffer[32] = (byte)(buffer[32] + 1);
		while (buffer[32] < 56)
		{
			buffer[37 + buffer[32]] = 0;
			buffer[32] = (byte)(buffer[32] + 1);
		}
		*(int*)(buffer + 93) = 0;
		*(int*)(buffer + 97) = *(int*)(buffer + 33) << 3;
	}
	else
	{
		if (buffer[32] < 64)
		{
			buffer[37 + buffer[32]] = 0x80;
			buffer[32] = (byte)(buffer[32] + 1);
			while (buffer[32] < 64)
			{
				buffer[37 + buffer[32]] = 0;
				buffer[32] = (byte)(buffer[32] + 1);
			}
		}
		sha_compression(buffer);
		memset(buffer + 37, 0, 64u);
		*(int*)(buffer + 97) = *(int*)(buffer + 33) << 3;
	}
	sha_compression(buffer);
}

internal static string GetOfflineIntegDataName(int deviceClass)
{
	string result = default;
	// Only device classes accepted by KeepsOfflineIntegLSData get a data name; all others get an
	// empty string.
	if (KeepsOfflineIntegLSData(deviceClass))
	{
		result = "LCK_OfflineInteg_LS_Data";
	}
	else
	{
		result = "";
	}
	return result;
}


/// <summary>
/// Writes value as digits base-256 digits, with the least significant at arr[adr]. Nothing is
/// written unless adr + digits is below arrSize. For 512 with 2 digits, arr[adr+1] is 2 and
/// arr[adr] is 0.
/// </summary>
internal static void StoreBase256Digits(int* arr, int value, int digits, int adr, int arrSize)
{
	if ((adr + digits >= arrSize))
	{
		return;
	}
	int i = digits;
	while (i >= 1)
	{
		arr[adr + i - 1] = TruncateToInt((float)(value / Math.Pow(256, i - 1)));
		value = value - (int)(arr[adr + i - 1] * Math.Pow(256, i - 1));
		i -= 1;
	}
}

/// <summary>
/// Writes each run of non-negative entries as hex bytes at its index plus offset, treating negative
/// entries as gaps. Up to four gap entries inside a run are bridged with zero bytes, so [1,2,-1,3]
/// becomes one write of "01020003". A fifth gap ends the run, and the trailing padding is cut
/// before writing.
/// </summary>
internal static void WriteIntArrayRunsToEA(int* arr, int size, DrvBaseLib.cEA* EA, int offset)
{
    string testString = null;
    testString = null;
    int nCounter = default;
    int pos = default;
    nCounter = 0;
    testString = "";
    int nPos = default;
    for (nPos = 0; nPos < size; nPos++)
    {
        if (arr[nPos] >= 0)
        {
            if (testString == "")
            {
                pos = nPos;
            }
            testString = testString + ToPaddedHex(arr[nPos], 2);
            nCounter = 0;
        }
        else
        {
            if (testString != "")
            {
                testString = testString + ToPaddedHex(0, 2);
                nCounter = nCounter + 1;
                if (nCounter > 4)
                {
                    // The padded zero bytes for the gap are removed, so [1 followed by five
                    // negatives] writes just "01".
                    testString = MidString(testString, 1, GetStringLength(testString) - nCounter * 2);
                    WriteEAMemory(EA, pos + offset, testString);
                    testString = "";
                    nCounter = 0;
                }
            }
        }
    }
    // A run still open at the end is written with its trailing gap padding removed.
    if (testString != "")
    {
        testString = MidString(testString, 1, GetStringLength(testString) - nCounter * 2);
        WriteEAMemory(EA, pos + offset, testString);
    }
}

internal static int ReturnZeroForDevice(int Z)
{
	return 0;
}

/// <summary>
/// Keeps the part with the latest DateTime; because the comparison is &gt;=, a tie goes to the part
/// enumerated later.
/// </summary>
internal static int GetNewestLockBatteryState(int phi, IEnumerable<DrvBaseLib.t_VN_OP_BASIC_STATE> lockBasicStateParts)
{
	int result = default;
	IEnumerator<DrvBaseLib.t_VN_OP_BASIC_STATE> enumerator = default;
	DrvBaseLib.t_VN_OP_BASIC_STATE lockBasicStatePart = default;
	lockBasicStatePart = null;
	DrvBaseLib.t_VN_OP_BASIC_STATE newestPart = null;
	enumerator = lockBasicStateParts.GetEnumerator();
	try
	{
		while (enumerator.MoveNext())
		{
			lockBasicStatePart = enumerator.Current;
			if (newestPart == null || lockBasicStatePart.DateTime >= newestPart.DateTime)
			{
				newestPart = lockBasicStatePart;
			}
		}
	}
	finally
	{
		if (enumerator != null)
		{
			enumerator.Dispose();
		}
	}
	// The battery state is the state bits of the newest part; 9999 when there is no part to judge from.
	result = newestPart == null ? 9999 : newestPart.BitValues;
	return result;
}

internal static void ObserverTransmitStarted(DrvBaseLib.SVDIObserver* b, uint range)
{
	// The total is stored so that each later progress callback can report it alongside the current
	// size.
	b->total = ((int)range);
	VNServerCallbacks.TransmitDatablockStarted(b->phi, b->phiExtension, b->dataset);
}

internal static void ObserverTransmitProgressed(DrvBaseLib.SVDIObserver* b, uint size)
{
	VNServerCallbacks.TransmitDatablockProgressed((int)size, b->total, b->phi, b->phiExtension, b->dataset);
}
}
