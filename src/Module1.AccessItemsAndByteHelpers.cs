/*
 * Groups static helpers that work on native memory and packed values for the rest of Module1. The
 * Copy/Remove pairs manage several growable arrays, each kept as a CoTaskMem buffer with a count
 * and a reserved capacity. The bit helpers pack two 7-bit values into a word and unpack it again,
 * with a parity bit on each byte, and they also compute checksums. The string helpers move text
 * and hex between strings, raw buffers and Block objects. cObserver holds profile records in a
 * single string, read back through a shared cursor, and PackedWord carries a GCHandle as an int.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Security;
using System.Text;
using ATL;
using DrvBaseLib;
using ldbmisc;
using svdidata;

internal partial class Module1
{
	/// <summary>
	/// Returns false for DC_LOCK and for classes whose numeric value is 51 or 52, and true for
	/// every other class.
	/// </summary>
	internal static bool IsAllowedDeviceClass(TDeviceClass deviceClass)
	{
		bool result = true;
		TDeviceClass tDeviceClass = deviceClass;
		if (tDeviceClass == TDeviceClass.DC_LOCK || ((int)tDeviceClass > 50 && (int)tDeviceClass <= 52))
		{
			result = false;
		}
		return result;
	}

	/// <summary>
	/// Values above int.MaxValue are stored as negative ints; PhiIsLess casts them back to uint, so
	/// their ordering is kept.
	/// </summary>
	internal unsafe static PhiValue* SetPhiRange(PhiValue* b, uint i, uint ie)
	{
		b->i = (int)i;
		b->ie = (int)ie;
		return b;
	}

	/// <summary>
	/// Orders by ie first and by i only when ie is equal, both compared as unsigned: (i=9, ie=1) is
	/// less than (i=0, ie=2).
	/// </summary>
	internal unsafe static bool PhiIsLess(PhiValue* b, PhiValue* that)
	{
		if ((uint)b->ie < (uint)that->ie)
		{
			return true;
		}
		return (b->ie == that->ie && (uint)b->i < (uint)that->i) ? true : false;
	}

	internal unsafe static bool PhiEquals(PhiValue* b, PhiValue* that)
	{
		return (b->ie == that->ie && b->i == that->i) ? true : false;
	}

	/// <summary>
	/// Deep-copies cR into b using 24-byte elements. The cR != b check matters: copying onto itself
	/// would free the source buffer before reading it. The new buffer holds reserved elements, all
	/// zeroed, and only the first count are copied; reserved=4 and count=3 allocate 96 bytes and
	/// copy 72. If the allocation fails, count and reserved are set to 0 so the list reads as
	/// empty.
	/// </summary>
	internal unsafe static SAccessItems* CopyAccessItems(SAccessItems* b, SAccessItems* cR)
	{
		if (cR != b)
		{
			if (b->ctrlIphis != 0)
			{
				CoTaskMemFree(b->ctrlIphis);
			}
			b->count = cR->count;
			b->reserved = cR->reserved;
			if (b->reserved != 0)
			{
				b->ctrlIphis = CoTaskMemAlloc((uint)(b->reserved * 24));
				if (b->ctrlIphis != 0)
				{
					memset(b->ctrlIphis, 0, (uint)(b->reserved * 24));
					if (cR->ctrlIphis != 0)
					{
						memcpy(b->ctrlIphis, cR->ctrlIphis, (uint)(b->count * 24));
					}
				}
				else
				{
					b->count = 0;
					b->reserved = 0;
				}
			}
			else
			{
				b->ctrlIphis = 0;
			}
		}
		return b;
	}

	/// <summary>
	/// Closes the gap by shifting the later elements down one slot: count=5, id=1 moves 3 elements
	/// (72 bytes) from offset 48 to offset 24. An out-of-range id changes nothing and returns
	/// false. Capacity and buffer stay the same.
	/// </summary>
	internal unsafe static bool RemoveAccessItem(SAccessItems* b, uint id)
	{
		if (id >= 0 && id < (uint)b->count)
		{
			memmove(b->ctrlIphis + (int)(id * 24u), b->ctrlIphis + (int)(id * 24u) + 24, ((uint)b->count - id - 1u) * 24u);
			b->count--;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same scheme as CopyAccessItems, also with 24-byte elements, for SAccessItemsVN.
	/// </summary>
	internal unsafe static SAccessItemsVN* CopyAccessItemVns(SAccessItemsVN* b, SAccessItemsVN* cR)
	{
		if (cR != b)
		{
			if (b->ctrlIphis != 0)
			{
				CoTaskMemFree(b->ctrlIphis);
			}
			b->count = cR->count;
			b->reserved = cR->reserved;
			if (b->reserved != 0)
			{
				b->ctrlIphis = CoTaskMemAlloc((uint)(b->reserved * 24));
				if (b->ctrlIphis != 0)
				{
					memset(b->ctrlIphis, 0, (uint)(b->reserved * 24));
					if (cR->ctrlIphis != 0)
					{
						memcpy(b->ctrlIphis, cR->ctrlIphis, (uint)(b->count * 24));
					}
				}
				else
				{
					b->count = 0;
					b->reserved = 0;
				}
			}
			else
			{
				b->ctrlIphis = 0;
			}
		}
		return b;
	}

	internal unsafe static bool RemoveAccessItemVn(SAccessItemsVN* b, uint id)
	{
		if (id >= 0 && id < (uint)b->count)
		{
			memmove(b->ctrlIphis + (int)(id * 24u), b->ctrlIphis + (int)(id * 24u) + 24, ((uint)b->count - id - 1u) * 24u);
			b->count--;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same deep-copy scheme with 12-byte elements; allocation failure leaves count and reserved at
	/// 0.
	/// </summary>
	internal unsafe static SVNDataItems* CopyVnDataItems(SVNDataItems* b, SVNDataItems* cR)
	{
		if (cR != b)
		{
			if (b->vnData != 0)
			{
				CoTaskMemFree(b->vnData);
			}
			b->count = cR->count;
			b->reserved = cR->reserved;
			if (b->reserved != 0)
			{
				b->vnData = CoTaskMemAlloc((uint)(b->reserved * 12));
				if (b->vnData != 0)
				{
					memset(b->vnData, 0, (uint)(b->reserved * 12));
					if (cR->vnData != 0)
					{
						memcpy(b->vnData, cR->vnData, (uint)(b->count * 12));
					}
				}
				else
				{
					b->count = 0;
					b->reserved = 0;
				}
			}
			else
			{
				b->vnData = 0;
			}
		}
		return b;
	}

	internal unsafe static bool RemoveVnDataItem(SVNDataItems* b, uint id)
	{
		if (id >= 0 && id < (uint)b->count)
		{
			memmove(b->vnData + (int)(id * 12u), b->vnData + (int)(id * 12u) + 12, ((uint)b->count - id - 1u) * 12u);
			b->count--;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same deep-copy scheme with 80-byte elements.
	/// </summary>
	internal unsafe static SOiAccessItems* CopyOiAccessItems(SOiAccessItems* b, SOiAccessItems* cR)
	{
		if (cR != b)
		{
			if (b->ctrlIphis != 0)
			{
				CoTaskMemFree(b->ctrlIphis);
			}
			b->count = cR->count;
			b->reserved = cR->reserved;
			if (b->reserved != 0)
			{
				b->ctrlIphis = CoTaskMemAlloc((uint)(b->reserved * 80));
				if (b->ctrlIphis != 0)
				{
					memset(b->ctrlIphis, 0, (uint)(b->reserved * 80));
					if (cR->ctrlIphis != 0)
					{
						memcpy(b->ctrlIphis, cR->ctrlIphis, (uint)(b->count * 80));
					}
				}
				else
				{
					b->count = 0;
					b->reserved = 0;
				}
			}
			else
			{
				b->ctrlIphis = 0;
			}
		}
		return b;
	}

	internal unsafe static bool RemoveOiAccessItem(SOiAccessItems* b, uint id)
	{
		if (id >= 0 && id < (uint)b->count)
		{
			memmove(b->ctrlIphis + (int)(id * 80u), b->ctrlIphis + (int)(id * 80u) + 80, ((uint)b->count - id - 1u) * 80u);
			b->count--;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same deep-copy scheme with 40-byte elements, held in IphiListe.
	/// </summary>
	internal unsafe static SIOfflineBlacklistItems* CopyOfflineBlacklist(SIOfflineBlacklistItems* b, SIOfflineBlacklistItems* cR)
	{
		if (cR != b)
		{
			if (b->IphiListe != 0)
			{
				CoTaskMemFree(b->IphiListe);
			}
			b->count = cR->count;
			b->reserved = cR->reserved;
			if (b->reserved != 0)
			{
				b->IphiListe = CoTaskMemAlloc((uint)(b->reserved * 40));
				if (b->IphiListe != 0)
				{
					memset(b->IphiListe, 0, (uint)(b->reserved * 40));
					if (cR->IphiListe != 0)
					{
						memcpy(b->IphiListe, cR->IphiListe, (uint)(b->count * 40));
					}
				}
				else
				{
					b->count = 0;
					b->reserved = 0;
				}
			}
			else
			{
				b->IphiListe = 0;
			}
		}
		return b;
	}

	internal unsafe static bool RemoveOfflineBlacklistItem(SIOfflineBlacklistItems* b, uint id)
	{
		if (id >= 0 && id < (uint)b->count)
		{
			memmove(b->IphiListe + (int)(id * 40u), b->IphiListe + (int)(id * 40u) + 40, ((uint)b->count - id - 1u) * 40u);
			b->count--;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Same deep-copy scheme with 40-byte elements.
	/// </summary>
	internal unsafe static SIOfflineAccessItems* CopyOfflineAccess(SIOfflineAccessItems* b, SIOfflineAccessItems* cR)
	{
		if (cR != b)
		{
			if (b->ctrlIphis != 0)
			{
				CoTaskMemFree(b->ctrlIphis);
			}
			b->count = cR->count;
			b->reserved = cR->reserved;
			if (b->reserved != 0)
			{
				b->ctrlIphis = CoTaskMemAlloc((uint)(b->reserved * 40));
				if (b->ctrlIphis != 0)
				{
					memset(b->ctrlIphis, 0, (uint)(b->reserved * 40));
					if (cR->ctrlIphis != 0)
					{
						memcpy(b->ctrlIphis, cR->ctrlIphis, (uint)(b->count * 40));
					}
				}
				else
				{
					b->count = 0;
					b->reserved = 0;
				}
			}
			else
			{
				b->ctrlIphis = 0;
			}
		}
		return b;
	}

	internal unsafe static bool RemoveOfflineAccessItem(SIOfflineAccessItems* b, uint id)
	{
		if (id >= 0 && id < (uint)b->count)
		{
			memmove(b->ctrlIphis + (int)(id * 40u), b->ctrlIphis + (int)(id * 40u) + 40, ((uint)b->count - id - 1u) * 40u);
			b->count--;
			return true;
		}
		return false;
	}

	/// <summary>
	/// Calls the C runtime _localtime64, which returns a pointer into a runtime-owned buffer; copy
	/// the result before the next call overwrites it.
	/// </summary>
	internal unsafe static tm* ToLocalTime(long* _Time)
	{
		return _localtime64(_Time);
	}

	/// <summary>
	/// Calls the C runtime _mktime64, which reads the tm as local time and may normalise its fields
	/// in place.
	/// </summary>
	internal unsafe static long ToUnixTime(tm* _Tm)
	{
		return _mktime64(_Tm);
	}

	/// <summary>
	/// Moves the low 7 bits of b up one place and puts their XOR parity in bit 0. The folds reduce
	/// the 7 bits to one bit: b=0x01 folds to 1 and gives 0x03, while b=0x03 has two set bits and
	/// gives 0x06. Bit 7 of the input is lost.
	/// </summary>
	internal static byte ComputeParityByte(byte b)
	{
		byte b2;
		b2 = (byte)(b & 0x7F);
		b2 = (byte)((b2 & 0xFu) ^ (uint)(b2 >> 4));
		b2 = (byte)((b2 & 3u) ^ (uint)(b2 >> 2));
		b2 = (byte)((b2 & 1u) ^ (uint)(b2 >> 1));
		return (byte)((b2 & 1u) | (uint)(b << 1 & 0xFE));
	}

	/// <summary>
	/// Starts from 0xFF and XORs in each of n bytes, so n&lt;=0 returns 0xFF; the single byte 0x0F
	/// gives 0xF0.
	/// </summary>
	internal unsafe static byte XorChecksum(byte* p, int n)
	{
		byte b = byte.MaxValue;
		while (true)
		{
			int num = n;
			n--;
			if (num <= 0)
			{
				break;
			}
			b = (byte)(b ^ *p);
			p++;
		}
		return b;
	}

	/// <summary>
	/// Only the low four bits of d are used, so d=0x1F and d=0x0F read the same entry.
	/// </summary>
	internal unsafe static sbyte LookupNibbleTable(int d)
	{
		return mx[d & 0xF];
	}

	internal static byte ShiftRightSeven(byte b)
	{
		return (byte)(b >> 1 & 0x7F);
	}

	internal static byte LowByte(int n)
	{
		return (byte)(n & 0xFF);
	}

	internal static byte HighByte(int n)
	{
		return (byte)(n >> 8 & 0xFF);
	}

	internal static int MakeWord(byte bh, byte bl)
	{
		return (bh << 8) | bl;
	}

	/// <summary>
	/// Reads two bytes as a big-endian word. Both i and i+1 must lie inside the block; otherwise
	/// the result is 0, which cannot be told apart from a stored zero.
	/// </summary>
	internal unsafe static ushort GetWordAt(Block* b, int i)
	{
		if (i >= 0 && i + 1 < GetBlockLength(b))
		{
			return (ushort)MakeWord(*GetBlockPointerAt(b, i), *GetBlockPointerAt(b, i + 1));
		}
		return 0;
	}

	/// <summary>
	/// Takes bits 7–13 of n and adds parity; ComputeParityLow does the same for bits 0–6.
	/// </summary>
	internal static byte ComputeParityHigh(int n)
	{
		byte b = (byte)(n >> 7 & 0x7F);
		return ComputeParityByte(b);
	}

	internal static byte ComputeParityLow(int n)
	{
		byte b = (byte)(n & 0x7F);
		return ComputeParityByte(b);
	}

	/// <summary>
	/// Returns 1 when bit 0 of b matches the parity of its upper 7 bits: 0x03 passes, 0x02 fails.
	/// </summary>
	internal static int IsParityConsistent(byte b)
	{
		return (ComputeParityByte((byte)(b >> 1)) == b) ? 1 : 0;
	}

	/// <summary>
	/// Inverse of the parity encoding: drops each byte's parity bit and joins the two 7-bit halves.
	/// bh=0x03, bl=0x05 give (0x02&lt;&lt;6)|0x02 = 0x82.
	/// </summary>
	internal static int MakeShiftedWord(byte bh, byte bl)
	{
		return ((bh & 0xFE) << 6) | (bl >> 1 & 0x7F);
	}

	internal static bool IsWeekExtended(int week)
	{
		return (week >= 256) ? true : false;
	}

	/// <summary>
	/// Requires 16 readable bytes at s and 8 writable at t; t[i] = s[i] XOR s[i+8].
	/// </summary>
	internal unsafe static void XorHalves(byte* s, sbyte* t)
	{
		for (int i = 0; i < 8; i++)
		{
			t[i] = (sbyte)(s[i] ^ s[i + 8]);
		}
	}

	/// <summary>
	/// Takes the bits under mask from r and the rest from l: l=0xFF00, r=0x0F0F, mask=0x00FF give
	/// 0xFF0F.
	/// </summary>
	internal static uint MergeByMask(uint l, uint r, uint mask)
	{
		return (l & ~mask) | (r & mask);
	}

	/// <summary>
	/// In extended mode a word with bit 15 set is returned raw. Otherwise the parity bits are
	/// stripped, and a failed parity check sets 0x2000 for bl and 0x4000 for bh. In normal mode
	/// 65530, 65532 and 65535 pass through unchanged; any other word is stripped and masked to 13
	/// bits, so 0x0305 gives 0x0082.
	/// </summary>
	internal static int DecodeG1Value(byte bh, byte bl, bool g1_ext)
	{
		int num = MakeWord(bh, bl);
		if (g1_ext)
		{
			if ((num & 0x8000) == 0)
			{
				num = MakeShiftedWord(bh, bl);
				if (IsParityConsistent(bl) == 0)
				{
					num |= 0x2000;
				}
				if (IsParityConsistent(bh) == 0)
				{
					num |= 0x4000;
				}
			}
		}
		else
		{
			switch (num)
			{
			default:
				num = (MakeShiftedWord(bh, bl) & 0x1FFF);
				break;
			case 65532:
			case 65535:
			case 65530:
				break;
			}
		}
		return num;
	}

	/// <summary>
	/// The parity-encoded low 7 bits go to the high byte and the bits 7–13 go to the low byte.
	/// 0x0082 becomes 0x0503, and ConvertG2Sid(0x0503) gives back 0x0082.
	/// </summary>
	internal static ushort ConvertLsmSid(ushort sidLsm)
	{
		byte b = ComputeParityHigh(sidLsm);
		byte b2 = ComputeParityLow(sidLsm);
		int num = (b2 << 8) | b;
		return (ushort)num;
	}

	/// <summary>
	/// Feeds the low byte in as the high half, undoing the byte order that ConvertLsmSid produces.
	/// </summary>
	internal static ushort ConvertG2Sid(ushort sidG2)
	{
		return (ushort)MakeShiftedWord(LowByte(sidG2), HighByte(sidG2));
	}

	internal unsafe static CAtlReleaseManagedClassFactories* PassThroughFactories(CAtlReleaseManagedClassFactories* b)
	{
		return b;
	}

	internal unsafe static byte* GetBlockData2(Block* b)
	{
		// Reads the first 32-bit field of the Block as the address of its data bytes.
		return (byte*)(*(int*)b);
	}

	internal unsafe static void FreePropertiesStates(cPropertiesStates* b)
	{
		free(b->revocationBugs);
	}

	internal static void SetPrimaryFlag(bool state)
	{
		pz = state;
	}

	internal static bool GetPrimaryFlag()
	{
		return pz;
	}

	internal static void SetSecondaryFlag(bool state)
	{
		px = state;
	}

	internal static bool GetSecondaryFlag()
	{
		return px;
	}

	internal unsafe static void ReleaseExtendedAttrs(ExtendedAttrs* b)
	{
		FreeHandle(&b->ea);
	}

	/// <summary>
	/// ReleaseGatewayBlock(Z) runs before both operation states are set to zero.
	/// </summary>
	internal unsafe static bool ResetOperState(SSVDIOperState* rState, int Z)
	{
		ReleaseGatewayBlock(Z);
		rState->operationState2 = 0;
		rState->operationState = 0;
		if (rState->operationState != 0)
		{
			return false;
		}
		return true;
	}

	internal static string GetVersionString()
	{
		return "8.94.10";
	}

	internal static void SetPendingCode(int Z)
	{
		qc = Z;
	}

	/// <summary>
	/// Read-and-reset: later calls return -1 until SetPendingCode stores a new code.
	/// </summary>
	internal static int TakePendingCode()
	{
		int result = qc;
		qc = -1;
		return result;
	}

	/// <summary>
	/// Splits I_PHI into four bytes, least significant first; 0x01020304 yields 0x04, 0x03, 0x02,
	/// 0x01. Each byte is formatted with ToPaddedHex at width 2 and followed by "34". The resulting
	/// 16 characters replace every occurrence of I_patternString in I_patchString. string.Replace
	/// throws if the pattern is null or empty.
	/// </summary>
	internal static string BuildPatchedPhi(uint I_PHI, string I_patchString, string I_patternString)
	{
		string textBolt = null;
		string text = null;
		uint num = I_PHI % 256u;
		I_PHI = (I_PHI - num) / 256u;
		uint num2 = I_PHI % 256u;
		I_PHI = (I_PHI - num2) / 256u;
		uint num3 = I_PHI % 256u;
		I_PHI = (I_PHI - num3) / 256u;
		uint num4 = I_PHI;
		textBolt = "";
		textBolt = textBolt + ToPaddedHex((int)num, 2) + "34";
		textBolt = textBolt + ToPaddedHex((int)num2, 2) + "34";
		textBolt = textBolt + ToPaddedHex((int)num3, 2) + "34";
		textBolt = textBolt + ToPaddedHex((int)num4, 2) + "34";
		text = I_patchString;
		return text.Replace(I_patternString, textBolt);
	}

	internal unsafe static void ReleaseOlHeader(tOLHeaderData* b)
	{
		FreeHandle(&b->rootEA);
	}

	/// <summary>
	/// Two enum values map to the same name, and any value not listed falls back to "Lock_Profile".
	/// </summary>
	internal static string GetProfileName(eProfile whichProfile)
	{
		string result = null;
		if (whichProfile == eProfile.TRA_PROFILE_G1_ON_LOCK)
		{
			result = "TRA_Profile_G1_onLock";
		}
		else if (whichProfile == eProfile.TRA_PROFILE_G2_ON_LOCK)
		{
			result = "TRA_Profile_G2_onLock";
		}
		else if (whichProfile == eProfile.TRA_PROFILE_G2_LOCK_PRIO)
		{
			result = "TRA_Profile_G2_Lock_Prio";
		}
		else if (whichProfile == eProfile.CARD_ACCESS_PROFILE)
		{
			result = "Card_lock_profile_Offs";
		}
		else if (whichProfile == eProfile.GROUP_PROFILE)
		{
			result = "Group_Profile";
		}
		else if (whichProfile == eProfile.HOLOSYS_PROFILE)
		{
			result = "Card_lock_profile_Offs";
		}
		else
		{
			result = "Lock_Profile";
		}
		return result;
	}

	internal unsafe static int CopyBytesToBlock(void* data, int len, Block* block)
	{
		byte* ptr = (byte*)data;
		// The block is resized before the writes so that indices 0..len-1 exist.
		ResizeBlock(block, len);
		for (int i = 0; i < len; i++)
		{
			*GetBlockPointerAt(block, i) = ptr[i];
		}
		return len;
	}

	/// <summary>
	/// Positions passed to ReadHexByte are 1-based: byte i comes from characters i*2+1 and i*2+2.
	/// An odd trailing character is ignored, so "A1B2C" yields 2 bytes. Output stops at length, and
	/// the count written is returned.
	/// </summary>
	internal unsafe static int ParseStringToBytes(string str, byte* buf, int length)
	{
		int num = GetStringLength(str);
		num /= 2;
		for (int i = 0; i < num; i++)
		{
			if (i >= length)
			{
				return i;
			}
			buf[i] = ReadHexByte(str, i * 2 + 1);
		}
		return num;
	}

	/// <summary>
	/// Unlike ParseStringToBytes, this resizes the block to hold every parsed byte.
	/// </summary>
	internal unsafe static int ParseStringToBlock(string str, Block* block)
	{
		int num = GetStringLength(str);
		num /= 2;
		ResizeBlock(block, num);
		for (int i = 0; i < num; i++)
		{
			*GetBlockPointerAt(block, i) = ReadHexByte(str, i * 2 + 1);
		}
		return num;
	}

	/// <summary>
	/// Each char is cut to its low 8 bits. No terminator is written, and at most maxLen bytes are
	/// copied.
	/// </summary>
	internal unsafe static int CopyStringToBuffer(string str, byte* buffer, int maxLen)
	{
		int num = GetStringLength(str);
		for (int i = 0; i < num; i++)
		{
			if (i >= maxLen)
			{
				return i;
			}
			buffer[i] = (byte)str[i];
		}
		return num;
	}

	internal unsafe static string BytesToHexString(byte* buffer, int len)
	{
		string text = null;
		text = "";
		for (int i = 0; i < len; i++)
		{
			text = text + ToPaddedHex(buffer[i], 2);
		}
		return text;
	}

	/// <summary>
	/// len is clamped to the block length, and a non-positive result yields "".
	/// </summary>
	internal unsafe static string BlockToHexString(Block* block, int len)
	{
		string text = null;
		text = "";
		if (len > GetBlockLength(block))
		{
			len = GetBlockLength(block);
		}
		if (len <= 0)
		{
			return "";
		}
		for (int i = 0; i < len; i++)
		{
			text = text + ToPaddedHex(GetBlockData2(block)[i], 2);
		}
		return text;
	}

	/// <summary>
	/// If the first byte is a double quote (34), it is skipped and reading stops at the next quote;
	/// otherwise all len bytes are taken. Block "\"ab\"cd" gives "ab". The bytes are decoded with
	/// Encoding.Default, and trailing NUL characters are trimmed.
	/// </summary>
	internal unsafe static string BlockToQuotedString(Block* block, int len)
	{
		int num = 0;
		byte[] array = null;
		int num2 = 0;
		char[] trimChars = new char[1];
		bool flag = false;
		if (len > GetBlockLength(block))
		{
			len = GetBlockLength(block);
		}
		if (len <= 0)
		{
			return "";
		}
		array = new byte[len + 1];
		num = 0;
		if (GetBlockData2(block)[num] == 34)
		{
			flag = true;
			num++;
		}
		for (; num < len && (!flag || GetBlockData2(block)[num] != 34); num++)
		{
			array[num2] = GetBlockData2(block)[num];
			num2++;
		}
		trimChars[0] = '\0';
		return Encoding.Default.GetString(array, 0, num2).TrimEnd(trimChars);
	}

	/// <summary>
	/// Reads the whole block. After a leading quote it stops at the closing quote; otherwise it
	/// stops at the first zero byte. Each byte becomes the char with the same code.
	/// </summary>
	internal unsafe static string BlockToTrimmedString(Block* block)
	{
		int num = 0;
		string text2 = "";
		int num2 = GetBlockLength(block);
		if (num2 <= 0)
		{
			return "";
		}
		num = 0;
		sbyte b;
		if (GetBlockData2(block)[num] == 34)
		{
			b = 34;
			num++;
		}
		else
		{
			b = 0;
		}
		while (num < num2 && GetBlockData2(block)[num] != b)
		{
			text2 += Convert.ToChar(GetBlockData2(block)[num]);
			num++;
		}
		char[] trimChars = new char[1];
		trimChars[0] = '\0';
		return text2.TrimEnd(trimChars);
	}

	/// <summary>
	/// A null pointer and a zero handle both count as absent; the two functions below check the
	/// other handles in the same way.
	/// </summary>
	internal unsafe static bool HasLsmInterface(SSVDIInterfaces* LSMInterface)
	{
		if (LSMInterface != null && LSMInterface->DI_LSMHandle != 0)
		{
			return true;
		}
		return false;
	}

	internal unsafe static bool HasAuxInterface(SSVDIInterfaces* LSMInterface)
	{
		if (LSMInterface != null && LSMInterface->DI_G2Handle != 0)
		{
			return true;
		}
		return false;
	}

	internal unsafe static bool HasTertiaryInterface(SSVDIInterfaces* LSMInterface)
	{
		if (LSMInterface != null && LSMInterface->DI_OfflineHandle != 0)
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Sets the read cursor to 0 and empties both record strings; ReadProfileEntry and
	/// ReadPriorityEntry need first=true to start reading.
	/// </summary>
	internal unsafe static void InitObserver(cObserver* b, int Release, int ReleaseOld)
	{
		b->inizF = 0;
		StoreStringInHandle(&b->defPrio, "");
		StoreStringInHandle(&b->defProf, "");
		b->relOk = Release;
		b->relNot = ReleaseOld;
	}

	/// <summary>
	/// Each record is a 12-character header (portion, firstID and payload length, each ToPaddedHex
	/// width 4) followed by the payload. Portion 2, firstID 5 and "XY" add 14 characters.
	/// </summary>
	internal unsafe static void AppendProfile(cObserver* b, int portion, int firstID, string prof)
	{
		StoreStringInHandle(&b->defProf, GetStringFromHandle(&b->defProf) + ToPaddedHex(portion, 4) + ToPaddedHex(firstID, 4) + ToPaddedHex(GetStringLength(prof), 4) + prof);
	}

	internal unsafe static void AppendPriorityProfile(cObserver* b, int portion, int firstID, string prio)
	{
		StoreStringInHandle(&b->defPrio, GetStringFromHandle(&b->defPrio) + ToPaddedHex(portion, 4) + ToPaddedHex(firstID, 4) + ToPaddedHex(GetStringLength(prio), 4) + prio);
	}

	/// <summary>
	/// inizF is a 1-based cursor shared with ReadPriorityEntry. Each record read moves it by
	/// length+12; starting at 1, a 2-character record moves it to 15. Records must have been
	/// appended in ascending portion order: the first portion greater than the one requested ends
	/// the search with "". On a match, firstID is set and the payload returned.
	/// </summary>
	internal unsafe static string ReadProfileEntry(cObserver* b, int portion, ushort* firstID, bool first)
	{
		if (first)
		{
			b->inizF = 1;
		}
		while (true)
		{
			if (b->inizF <= GetStringLength(GetStringFromHandle(&b->defProf)))
			{
				int num = ReadHexUShort(GetStringFromHandle(&b->defProf), b->inizF);
				int num2 = b->inizF;
				int num3 = ReadHexUShort(GetStringFromHandle(&b->defProf), b->inizF + 8);
				if (num > portion)
				{
					return "";
				}
				b->inizF += num3 + 12;
				if (num == portion)
				{
					*firstID = ReadHexUShort(GetStringFromHandle(&b->defProf), num2 + 4);
					return MidString(GetStringFromHandle(&b->defProf), num2 + 12, num3);
				}
				if (b->inizF > GetStringLength(GetStringFromHandle(&b->defProf)))
				{
					return "";
				}
				continue;
			}
			return "";
		}
	}

	/// <summary>
	/// Same record walk over defPrio, using the same inizF cursor, so switching between the two
	/// readers needs first=true again.
	/// </summary>
	internal unsafe static string ReadPriorityEntry(cObserver* b, int portion, ushort* firstID, bool first)
	{
		if (first)
		{
			b->inizF = 1;
		}
		if (b->inizF < GetStringLength(GetStringFromHandle(&b->defPrio)))
		{
			while (true)
			{
				int num = ReadHexUShort(GetStringFromHandle(&b->defPrio), b->inizF);
				int num2 = b->inizF;
				int num3 = ReadHexUShort(GetStringFromHandle(&b->defPrio), b->inizF + 8);
				if (num > portion)
				{
					return "";
				}
				b->inizF += num3 + 12;
				if (num == portion)
				{
					*firstID = ReadHexUShort(GetStringFromHandle(&b->defPrio), num2 + 4);
					return MidString(GetStringFromHandle(&b->defPrio), num2 + 12, num3);
				}
				if (b->inizF >= GetStringLength(GetStringFromHandle(&b->defPrio)))
				{
					return "";
				}
			}
		}
		return "";
	}

	internal unsafe static int GetReleaseValue(cObserver* b)
	{
		return b->relOk;
	}

	internal unsafe static int GetReleaseOldValue(cObserver* b)
	{
		return b->relNot;
	}

	/// <summary>
	/// Frees the handle stored in hlp and clears it to 0, so it is never freed twice through this
	/// word.
	/// </summary>
	[SecurityCritical]
	[DebuggerStepThrough]
	internal unsafe static void FreeGcHandle(PackedWord* b)
	{
		((GCHandle)new IntPtr(b->hlp)).Free();
		b->hlp = 0;
	}

	/// <summary>
	/// Allocates a new handle to the same target, so b and r each own one and each must be freed.
	/// hlp in b is overwritten, so any handle b held must be freed first.
	/// </summary>
	internal unsafe static PackedWord* CopyGcHandle(PackedWord* b, PackedWord* r)
	{
		GCHandle handle = (GCHandle)new IntPtr(r->hlp);
		b->hlp = ((IntPtr)GCHandle.Alloc(handle.Target)).ToInt32();
		return b;
	}

	internal unsafe static PackedWord* AllocGcHandle(PackedWord* b, object t)
	{
		b->hlp = ((IntPtr)GCHandle.Alloc(t)).ToInt32();
		return b;
	}

	/// <summary>
	/// The cast throws InvalidCastException if the handle's target is not a string.
	/// </summary>
	[SecuritySafeCritical]
	internal unsafe static string GetStringFromHandle(GcHandleHolder* b)
	{
		return (string)((GCHandle)new IntPtr(b->hlp)).Target;
	}
}
