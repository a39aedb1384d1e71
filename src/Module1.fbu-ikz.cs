/*
 * Helpers for growable buffers laid out as three 32-bit pointers: the first element at offset 0,
 * one past the last used element at offset 4, and the end of the allocated storage at offset 8.
 * The allocation helpers turn an element count into a byte size and choose ccd or @new by that
 * size. The capacity helpers combine the current capacity with the requested size and cap the
 * result at a per-element maximum. The move helpers transfer the three pointers to a destination
 * and zero the source. The copy helpers delegate to per-type routines. The string helpers compare
 * or scan byte strings by explicit length rather than by terminator.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;

internal partial class Module1
{
	/// <summary>
	/// Both overloads release the block through Marshal.FreeHGlobal, so they are only valid for
	/// pointers whose allocation FreeHGlobal accepts.
	/// </summary>
	[SuppressUnmanagedCodeSecurity]
	internal unsafe static void delete(void* p0, uint p1) => Marshal.FreeHGlobal((IntPtr)p0);

	[SuppressUnmanagedCodeSecurity]
	internal unsafe static void delete(void* p0) => Marshal.FreeHGlobal((IntPtr)p0);

	/// <summary>
	/// Returns raw, uninitialised storage for _Count four-byte pointers, or null when _Count is
	/// zero; the caller owns the block.
	/// </summary>
	internal unsafe static BravaZa.GeoCAD.Layer** fbu(std.zb* a, uint _Count)
	{
		// 1073741823 times 4 is 4294967292, the largest multiple of 4 that fits in 32 bits, so
		// larger counts would wrap the byte size below; ccq is called for them.
		if (_Count > 1073741823)
		{
			Module1.ccq();
		}
		// For example, 1000 pointers gives 4000 bytes, which goes to @new, while 1024 pointers
		// gives 4096 bytes, which goes to ccd.
		uint num = _Count * 4u;
		void* result2;
		if (num >= 4096)
		{
			result2 = Module1.ccd(num);
		}
		else
		{
			// A zero byte size yields null without calling any allocator, so callers must accept a
			// null buffer for an empty request.
			result2 = ((num == 0) ? null : Module1.@new(num));
		}
		return (BravaZa.GeoCAD.Layer**)result2;
	}

	internal unsafe static std.zb* fbv(std.zb* a)
	{
		return a;
	}

	/// <summary>
	/// Clears all three pointer slots, leaving an empty buffer that holds no storage.
	/// </summary>
	internal unsafe static std.afs* fbw(std.afs* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	/// <summary>
	/// Computes the new capacity in elements for a buffer that must hold at least _Newsize: it
	/// grows the current capacity by half, or uses _Newsize if that is larger.
	/// </summary>
	internal unsafe static uint fbz(std.ox* a, uint _Newsize)
	{
		// The capacity is taken from the storage end at offset 8, not from the used end at offset
		// 4, and is divided by the 4-byte element size.
		uint num = (uint)((*(int*)((byte*)a + 8) - *(int*)a) >> 2);
		uint result;
		// The test is written as num > max - num/2 so that num + num/2 is never computed when it
		// would pass the maximum or wrap around.
		if (num > 1073741823u - (num >> 1))
		{
			result = 1073741823u;
		}
		else
		{
			uint num2;
			// Worked example: capacity 10 and _Newsize 12 gives 10 + 5 = 15, which is enough, so
			// 15 is returned; with _Newsize 20 the result is 20.
			uint num3 = ((num2 = (num >> 1) + num) >= _Newsize) ? num2 : _Newsize;
			result = num3;
		}
		return result;
	}

	internal unsafe static void fca(std.ox* a, int* _First, int* _Last, int* _Dest)
	{
		Module1.fsu(_First, _Last, _Dest, (std.zd*)a);
	}

	/// <summary>
	/// Returns fsu's result, presumably the destination position after the copied range, whereas
	/// fca discards it.
	/// </summary>
	internal unsafe static int* fcb(std.ox* a, int* _First, int* _Last, int* _Dest)
	{
		return Module1.fsu(_First, _Last, _Dest, (std.zd*)a);
	}

	/// <summary>
	/// A fixed element maximum for this buffer type, matching the limit used by fbz.
	/// </summary>
	internal unsafe static uint fcc(std.ox* a)
	{
		return 1073741823u;
	}

	internal unsafe static std.zd* fcd(std.zd* a)
	{
		return a;
	}

	/// <summary>
	/// Returns true only when dfc reports that _Left orders strictly before _Right; equal values
	/// give false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fce(std.yv* a, std.eg* _Left, std.eg* _Right)
	{
		return Module1.dfc(_Left, _Right) < 0;
	}

	/// <summary>
	/// Returns the pointer in the first slot, which is the start of the element storage.
	/// </summary>
	internal unsafe static BravaZa.GeoCAD.Geometry** fcf(std.cv* a)
	{
		return (BravaZa.GeoCAD.Geometry**)(*(int*)a);
	}

	internal unsafe static std.mb* fcg(std.mb* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	/// <summary>
	/// Builds a position object whose only word is _Ptr.
	/// </summary>
	internal unsafe static std.ct* fch(std.sq* a, std.ct* b, BravaZa.GeoCAD.RasterRing** _Ptr)
	{
		*(int*)b = (int)_Ptr;
		return b;
	}

	/// <summary>
	/// Uses the same growth rule as fbz, with capacity counted in 4-byte elements and capped at
	/// 1073741823.
	/// </summary>
	internal unsafe static uint fck(std.sq* a, uint _Newsize)
	{
		uint num = (uint)((*(int*)((byte*)a + 8) - *(int*)a) >> 2);
		uint result;
		if (num > 1073741823u - (num >> 1))
		{
			result = 1073741823u;
		}
		else
		{
			uint num2;
			uint num3 = ((num2 = (num >> 1) + num) >= _Newsize) ? num2 : _Newsize;
			result = num3;
		}
		return result;
	}

	internal unsafe static void fcl(std.sq* a, BravaZa.GeoCAD.RasterRing** _First, BravaZa.GeoCAD.RasterRing** _Last, BravaZa.GeoCAD.RasterRing** _Dest)
	{
		Module1.fsw(_First, _Last, _Dest, (std.zh*)a);
	}

	internal unsafe static BravaZa.GeoCAD.RasterRing** fcm(std.sq* a, BravaZa.GeoCAD.RasterRing** _First, BravaZa.GeoCAD.RasterRing** _Last, BravaZa.GeoCAD.RasterRing** _Dest)
	{
		return Module1.fsw(_First, _Last, _Dest, (std.zh*)a);
	}

	internal unsafe static uint fcn(std.sq* a)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Allocates storage for _Count four-byte pointers using the same size limit and size-based
	/// choice of allocator as fbu.
	/// </summary>
	internal unsafe static BravaZa.GeoCAD.RasterRing** fco(std.zh* a, uint _Count)
	{
		if (_Count > 1073741823)
		{
			Module1.ccq();
		}
		uint num = _Count * 4u;
		void* result2;
		if (num >= 4096)
		{
			result2 = Module1.ccd(num);
		}
		else
		{
			result2 = ((num == 0) ? null : Module1.@new(num));
		}
		return (BravaZa.GeoCAD.RasterRing**)result2;
	}

	/// <summary>
	/// Uses the same growth rule as fbz for 44-byte elements.
	/// </summary>
	internal unsafe static uint fcp(std.sr* a, uint _Newsize)
	{
		// For example, 440 bytes of storage is a capacity of 10 elements.
		uint num = (uint)((*(int*)((byte*)a + 8) - *(int*)a) / 44);
		uint result;
		// 97612893 is 4294967295 / 44 rounded down, so the largest allowed capacity still fits in
		// a 32-bit byte size.
		if (num > 97612893u - (num >> 1))
		{
			result = 97612893u;
		}
		else
		{
			uint num2;
			uint num3 = ((num2 = (num >> 1) + num) >= _Newsize) ? num2 : _Newsize;
			result = num3;
		}
		return result;
	}

	internal unsafe static BravaZa.GeoCAD.RasterMaskRingState* fcq(std.sr* a, BravaZa.GeoCAD.RasterMaskRingState* _First, BravaZa.GeoCAD.RasterMaskRingState* _Last, BravaZa.GeoCAD.RasterMaskRingState* _Dest)
	{
		return Module1.esu(_First, _Last, _Dest, (std.zi*)a);
	}

	/// <summary>
	/// Returns the used-end pointer from offset 4, one past the last double.
	/// </summary>
	internal unsafe static double* fcr(std.bs* a)
	{
		return (double*)(*(int*)((byte*)a + 4));
	}

	/// <summary>
	/// Returns the pointer to the first double in the buffer.
	/// </summary>
	internal unsafe static double* fcs(std.bs* a)
	{
		return (double*)(*(int*)a);
	}

	internal unsafe static std.afi* fct(std.afi* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	/// <summary>
	/// Allocates storage for _Count 40-byte elements.
	/// </summary>
	internal unsafe static BravaZa.GeoCAD.BitmapBrush.Raster* fcu(std.zm* a, uint _Count)
	{
		// 107374182 times 40 is 4294967280, the largest such product below 2^32, so this bound
		// keeps the multiplication below from wrapping.
		if (_Count > 107374182)
		{
			Module1.ccq();
		}
		uint num = _Count * 40u;
		void* result2;
		if (num >= 4096)
		{
			result2 = Module1.ccd(num);
		}
		else
		{
			result2 = ((num == 0) ? null : Module1.@new(num));
		}
		return (BravaZa.GeoCAD.BitmapBrush.Raster*)result2;
	}

	internal unsafe static std.aiu* fcv(std.aiu* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal unsafe static std.ach* fcw(std.ach* a)
	{
		return a;
	}

	internal unsafe static BravaZa.GeoCAD.LineType.LineType* fcx(std.dt* a)
	{
		return (BravaZa.GeoCAD.LineType.LineType*)(*(int*)a);
	}

	internal unsafe static std.afm* fcy(std.afm* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal unsafe static std.tn* fcz(std.tn* a)
	{
		return a;
	}

	internal unsafe static std.aiv* fda(std.aiv* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	internal unsafe static void fdb(std.to* a, BravaZa.GeoCAD.Types.Vertex2D* A_0, BravaZa.GeoCAD.Types.Vertex2D* A_1)
	{
	}

	/// <summary>
	/// Delegates the construction of _Count elements at _Dest to ftd and returns its result.
	/// </summary>
	internal unsafe static BravaZa.GeoCAD.Types.Vertex2D* fdc(std.to* a, BravaZa.GeoCAD.Types.Vertex2D* _Dest, uint _Count, std._Value_init_tag __unnamed002)
	{
		return Module1.ftd(_Dest, _Count, (std.ack*)a);
	}

	/// <summary>
	/// Moves the three pointers out of _Right into a and zeroes _Right, so the storage ends up
	/// owned by a alone.
	/// </summary>
	internal unsafe static std.to* ddu(std.to* a, std.to* _Right)
	{
		// Every field is read and zeroed in _Right before a is written; if a and _Right are the
		// same object, the values written back restore it, so self-move leaves the buffer intact.
		BravaZa.GeoCAD.Types.Vertex2D* _Myend = (BravaZa.GeoCAD.Types.Vertex2D*)(*(int*)((byte*)_Right + 8));
		*(int*)((byte*)_Right + 8) = 0;
		BravaZa.GeoCAD.Types.Vertex2D* _Mylast = (BravaZa.GeoCAD.Types.Vertex2D*)(*(int*)((byte*)_Right + 4));
		*(int*)((byte*)_Right + 4) = 0;
		BravaZa.GeoCAD.Types.Vertex2D* _Myfirst = (BravaZa.GeoCAD.Types.Vertex2D*)(*(int*)_Right);
		*(int*)_Right = 0;
		*(int*)a = (int)_Myfirst;
		*(int*)((byte*)a + 4) = (int)_Mylast;
		*(int*)((byte*)a + 8) = (int)_Myend;
		// Returns the destination so that calls can be chained.
		return a;
	}

	internal unsafe static std.ack* fdd(std.ack* a)
	{
		return a;
	}

	internal unsafe static std.afn* fde(std.afn* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	/// <summary>
	/// Uses the same growth rule as fbz for 24-byte elements, with a cap of 178956970, which is
	/// 4294967295 / 24 rounded down.
	/// </summary>
	internal unsafe static uint fdf(std.nj* a, uint _Newsize)
	{
		uint num = (uint)((*(int*)((byte*)a + 8) - *(int*)a) / 24);
		uint result;
		if (num > 178956970u - (num >> 1))
		{
			result = 178956970u;
		}
		else
		{
			uint num2;
			uint num3 = ((num2 = (num >> 1) + num) >= _Newsize) ? num2 : _Newsize;
			result = num3;
		}
		return result;
	}

	internal unsafe static std.eg* fdg(std.nj* a, std.eg* _First, std.eg* _Last, std.eg* _Dest)
	{
		return Module1.esx(_First, _Last, _Dest, (std.tp*)a);
	}

	internal unsafe static std.tp* fdh(std.tp* a)
	{
		return a;
	}

	internal unsafe static std.aiw* fdi(std.aiw* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	/// <summary>
	/// Rejects capacities whose 4-byte byte size would not fit in 32 bits by calling fgs, then lets
	/// fgt allocate and set the pointers.
	/// </summary>
	internal unsafe static void fdj(std.tw* a, uint _Newcapacity)
	{
		if (_Newcapacity > 1073741823)
		{
			Module1.fgs();
		}
		Module1.fgt(a, _Newcapacity);
	}

	internal unsafe static BravaZa.String* fdk(std.tw* a, BravaZa.String* _Dest, uint _Count, std._Value_init_tag __unnamed002)
	{
		return Module1.fth(_Dest, _Count, (std.ua*)a);
	}

	internal unsafe static void fdl(std.ca* a, int _Off)
	{
	}

	/// <summary>
	/// Sets the three slots directly from the given pointers, adopting storage that the caller
	/// supplies.
	/// </summary>
	internal unsafe static std.kp* fdm(std.kp* a, uint* _First, uint* _Last, uint* _End)
	{
		*(int*)a = (int)_First;
		*(int*)((byte*)a + 4) = (int)_Last;
		*(int*)((byte*)a + 8) = (int)_End;
		return a;
	}

	/// <summary>
	/// Default form: all three slots are zero, so the buffer is empty and holds no storage.
	/// </summary>
	internal unsafe static std.kp* fdm(std.kp* a)
	{
		*(int*)a = 0;
		*(int*)((byte*)a + 4) = 0;
		*(int*)((byte*)a + 8) = 0;
		return a;
	}

	/// <summary>
	/// Uses the same growth rule as fbz for 4-byte elements.
	/// </summary>
	internal unsafe static uint fdn(std.kr* a, uint _Newsize)
	{
		uint num = (uint)((*(int*)((byte*)a + 8) - *(int*)a) >> 2);
		uint result;
		if (num > 1073741823u - (num >> 1))
		{
			result = 1073741823u;
		}
		else
		{
			uint num2;
			uint num3 = ((num2 = (num >> 1) + num) >= _Newsize) ? num2 : _Newsize;
			result = num3;
		}
		return result;
	}

	internal unsafe static uint* fdo(std.kr* a, uint* _First, uint* _Last, uint* _Dest)
	{
		return Module1.esz(_First, _Last, _Dest, (std.ko*)a);
	}

	internal unsafe static std.ko* fdp(std.ko* a)
	{
		return a;
	}

	/// <summary>
	/// Compares a length-counted string object with a null-terminated byte string and returns true
	/// only for an exact byte match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fds(std.eg* a, sbyte* _Ptr)
	{
		// Counts bytes up to the terminator; an empty input leaves ptr at _Ptr, so its length is
		// zero.
		sbyte* ptr = _Ptr;
		if (*_Ptr != 0)
		{
			do
			{
				ptr = ptr + 1;
			}
			while (*ptr != 0);
		}
		// The length is the pointer difference, so the terminator itself is never compared.
		int num = (int)((long)ptr - (long)_Ptr);
		// The string object keeps its length at offset 16 and its capacity at offset 20.
		uint num2 = (uint)(*(int*)((byte*)a + 16));
		sbyte* ptr2 = (sbyte*)a;
		// A capacity of 16 or more means the bytes live in separately allocated storage whose
		// pointer sits at offset 0; smaller capacities keep the bytes inline starting at offset 0.
		if ((ulong)((uint)(*(int*)((byte*)a + 20))) >= 16uL)
		{
			ptr2 = (sbyte*)(*(int*)a);
		}
		bool result;
		// Differing lengths decide the result before any bytes are read; for example, "ab" never
		// equals "abc", even though "ab" is a prefix of "abc".
		if ((int)num2 != num)
		{
			result = false;
		}
		else
		{
			result = true;
			for (uint num3 = 0; num3 < num2; num3++)
			{
				if (*(byte*)(ptr2 + num3) != *(byte*)(_Ptr + num3))
				{
					result = false;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Compares two string objects of the same layout; each side's data pointer is resolved by its
	/// own capacity, so an inline string and a heap string with equal bytes still compare equal.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fds(std.eg* a, std.eg* _Right)
	{
		uint num = (uint)(*(int*)((byte*)_Right + 16));
		sbyte* ptr = (sbyte*)_Right;
		if ((ulong)((uint)(*(int*)((byte*)_Right + 20))) >= 16uL)
		{
			ptr = (sbyte*)(*(int*)_Right);
		}
		uint num2 = (uint)(*(int*)((byte*)a + 16));
		sbyte* ptr2 = (sbyte*)a;
		if ((ulong)((uint)(*(int*)((byte*)a + 20))) >= 16uL)
		{
			ptr2 = (sbyte*)(*(int*)a);
		}
		bool result;
		if (num2 != num)
		{
			result = false;
		}
		else
		{
			result = true;
			for (uint num3 = 0; num3 < num2; num3++)
			{
				if (*(byte*)(ptr2 + num3) != *(byte*)(ptr + num3))
				{
					result = false;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Searches the first _Count bytes at _First for the byte at _Ch and returns its address, or
	/// null if it is absent or _Count is zero.
	/// </summary>
	internal unsafe static sbyte* fdu(sbyte* _First, uint _Count, sbyte* _Ch)
	{
		sbyte* ptr = _First;
		sbyte* result = null;
		uint num = _Count;
		if (_Count != 0)
		{
			sbyte b = (sbyte)(*_Ch);
			// The search may stop before the last byte is examined: num counts the bytes still
			// unchecked, and reaching 1 on a mismatch means the final byte has been checked.
			while (*ptr != b)
			{
				if (num == 1)
				{
					return null;
				}
				num--;
				ptr = ptr + 1;
			}
			result = ptr;
		}
		return result;
	}

	/// <summary>
	/// Compares _Count bytes as unsigned values and returns -1, 0 or 1 at the first difference;
	/// zero bytes, or identical bytes, give 0.
	/// </summary>
	internal unsafe static int fdv(sbyte* _First1, sbyte* _First2, uint _Count)
	{
		int result = 0;
		for (uint num = 0; num < _Count; num++)
		{
			byte b = *(byte*)(_First1 + num);
			byte b2 = *(byte*)(_First2 + num);
			// The casts make bytes above 127 sort after ASCII; for example, 0xC3 is greater than
			// 'z'.
			if ((uint)b < (uint)b2)
			{
				result = -1;
				break;
			}
			if ((uint)b > (uint)b2)
			{
				result = 1;
				break;
			}
		}
		return result;
	}

	internal unsafe static void fdw(std.aiz* a)
	{
		Module1.fea((std.agm*)a);
	}

	internal unsafe static void fdx(std.aja* a)
	{
		Module1.feb((std.agr*)a);
	}

	internal unsafe static std.aip* fdy(std.aip* a, BravaZa.GeoCAD.Project** A_0, std._Container_base0* A_1)
	{
		*(int*)a = (int)A_0;
		return a;
	}

	/// <summary>
	/// Passes the first word to doz only when it is non-zero, so an empty object does nothing.
	/// </summary>
	internal unsafe static void fdz(std.ajc* a)
	{
		uint num = (uint)(*(int*)a);
		if (num != 0)
		{
			Module1.doz(num);
		}
	}

	/// <summary>
	/// Releases the block whose pointer sits at offset 4 with delete (size 44), if one is held.
	/// </summary>
	internal unsafe static void fea(std.agm* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			Module1.delete((void*)num, 44u);
		}
	}

	/// <summary>
	/// The same as fea, with a size of 64.
	/// </summary>
	internal unsafe static void feb(std.agr* a)
	{
		uint num = (uint)(*(int*)((byte*)a + 4));
		if (num != 0)
		{
			Module1.delete((void*)num, 64u);
		}
	}

	/// <summary>
	/// Two positions are equal when their single stored pointers match.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool fec(std.fo* a, std.fo* _Right)
	{
		return *(int*)a == *(int*)_Right;
	}

	/// <summary>
	/// Stores the element address as the position's only word.
	/// </summary>
	internal unsafe static std.fo* fed(std.fo* a, BravaZa.GeoCAD.Project** _Parg, std._Container_base0* _Pvector)
	{
		*(int*)a = (int)_Parg;
		return a;
	}

	internal unsafe static std.xm* ijt(std.qb* a)
	{
		return (std.xm*)a;
	}

	internal unsafe static void fee(std.qb* a, BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint* _First, BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint* _Last, BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint* _Dest, std.ep __unnamed003)
	{
		Module1.frd(_First, _Last, _Dest, (std.xm*)a);
	}

	/// <summary>
	/// Storage capacity in 148-byte elements, taken from offset 8 rather than the used end.
	/// </summary>
	internal unsafe static uint fef(std.qb* a)
	{
		return (uint)((*(int*)((byte*)a + 8) - *(int*)a) / 148);
	}

	/// <summary>
	/// 29020049 times 148 stays below 2^32, giving the largest count whose byte size fits in 32
	/// bits.
	/// </summary>
	internal unsafe static uint feg(std.xm* A_0)
	{
		return 29020049u;
	}

	internal unsafe static void feh(std.qj* a, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _First, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _Last, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _Dest, std.ep __unnamed003)
	{
		Module1.frg(_First, _Last, _Dest, (std.xn*)a);
	}

	internal unsafe static uint fei(std.qj* a)
	{
		return (uint)((*(int*)((byte*)a + 8) - *(int*)a) / 548);
	}

	internal unsafe static uint fej(std.xn* A_0)
	{
		return 7837531u;
	}

	/// <summary>
	/// Move-assigns _Right into a: djm is applied to a first, before its pointers are overwritten,
	/// and _Right is then zeroed so that only a refers to the storage.
	/// </summary>
	internal unsafe static void fek(std.qk* a, std.qk* _Right, std._Equal_allocators __unnamed001)
	{
		Module1.djm(a);
		*(int*)a = *(int*)_Right;
		*(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
	}

	internal unsafe static void fel(std.ql* a, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _First, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _Last, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _Dest, std.ep __unnamed003)
	{
		Module1.frh(_First, _Last, _Dest, (std.xs*)a);
	}

	internal unsafe static uint fem(std.ql* a)
	{
		return (uint)((*(int*)((byte*)a + 8) - *(int*)a) / 196);
	}

	internal unsafe static uint fen(std.xs* A_0)
	{
		return 21913098u;
	}

	internal unsafe static void feo(std.qm* a, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _First, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _Last, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _Dest, std.ep __unnamed003)
	{
		Module1.fri(_First, _Last, _Dest, (std.xu*)a);
	}

	internal unsafe static uint fep(std.qm* a)
	{
		return (uint)((*(int*)((byte*)a + 8) - *(int*)a) / 48);
	}

	/// <summary>
	/// The same move pattern as fek, with dki applied to the destination first.
	/// </summary>
	internal unsafe static void feq(std.qm* a, std.qm* _Right, std._Equal_allocators __unnamed001)
	{
		Module1.dki(a);
		*(int*)a = *(int*)_Right;
		*(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
	}

	internal unsafe static uint fer(std.xu* A_0)
	{
		return 89478485u;
	}

	/// <summary>
	/// The same move pattern as fek, with dkv applied to the destination first.
	/// </summary>
	internal unsafe static void fes(std.qn* a, std.qn* _Right, std._Equal_allocators __unnamed001)
	{
		Module1.dkv(a);
		*(int*)a = *(int*)_Right;
		*(int*)((byte*)a + 4) = *(int*)((byte*)_Right + 4);
		*(int*)((byte*)a + 8) = *(int*)((byte*)_Right + 8);
		*(int*)_Right = 0;
		*(int*)((byte*)_Right + 4) = 0;
		*(int*)((byte*)_Right + 8) = 0;
	}

	internal unsafe static std.ya* ijz(std.qw* a)
	{
		return (std.ya*)a;
	}

	internal unsafe static void fet(std.qw* a, std.qa* _First, std.qa* _Last, std.qa* _Dest, std.ep __unnamed003)
	{
		Module1.frq(_First, _Last, _Dest, (std.ya*)a);
	}

	/// <summary>
	/// Capacity in 4-byte elements; the shift by 2 divides by 4.
	/// </summary>
	internal unsafe static uint feu(std.qw* a)
	{
		return (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 2);
	}

	internal unsafe static uint fev(std.ya* A_0)
	{
		return 1073741823u;
	}

	internal unsafe static std.ye* ika(std.ra* a)
	{
		return (std.ye*)a;
	}

	internal unsafe static void few(std.ra* a, std.pz* _First, std.pz* _Last, std.pz* _Dest, std.ep __unnamed003)
	{
		Module1.frt(_First, _Last, _Dest, (std.ye*)a);
	}

	internal unsafe static uint fex(std.ra* a)
	{
		return (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 2);
	}

	internal unsafe static uint fey(std.ye* A_0)
	{
		return 1073741823u;
	}

	internal unsafe static std.yf* ikb(std.rb* a)
	{
		return (std.yf*)a;
	}

	internal unsafe static void fez(std.rb* a, BravaZa.GeoCAD.Modules.RoadDesign.Alignment.CurveDesignSpeed* _First, BravaZa.GeoCAD.Modules.RoadDesign.Alignment.CurveDesignSpeed* _Last, BravaZa.GeoCAD.Modules.RoadDesign.Alignment.CurveDesignSpeed* _Dest, std.ep __unnamed003)
	{
		Module1.frv(_First, _Last, _Dest, (std.yf*)a);
	}

	internal unsafe static uint ffa(std.rb* a)
	{
		return (uint)((*(int*)((byte*)a + 8) - *(int*)a) / 12);
	}

	internal unsafe static uint ffb(std.yf* A_0)
	{
		return 357913941u;
	}

	/// <summary>
	/// Allocates _Newcapacity bytes and leaves the buffer empty: first and used end both point to
	/// the start, and the storage end lies _Newcapacity bytes after it.
	/// </summary>
	internal unsafe static void ffd(std.oq* a, uint _Newcapacity)
	{
		void* ptr;
		// Uses the same size threshold as the other allocators: 4096 bytes or more goes to ccd,
		// and zero bytes gives null, so all three slots become null.
		if (_Newcapacity >= 4096)
		{
			ptr = Module1.ccd(_Newcapacity);
		}
		else
		{
			ptr = ((_Newcapacity == 0) ? null : Module1.@new(_Newcapacity));
		}
		*(int*)a = (int)ptr;
		*(int*)((byte*)a + 4) = (int)ptr;
		*(int*)((byte*)a + 8) = (int)((byte*)ptr + _Newcapacity);
	}

	/// <summary>
	/// 2147483647 is the largest signed 32-bit value, used here as the limit in bytes.
	/// </summary>
	internal unsafe static uint ffe(std.oq* a)
	{
		return 2147483647u;
	}

	internal unsafe static std.yj* ikd(std.rm* a)
	{
		return (std.yj*)a;
	}

	internal unsafe static void fff(std.rm* a, BravaZa.GeoCAD.CoordinateReferenceSystem* _First, BravaZa.GeoCAD.CoordinateReferenceSystem* _Last, BravaZa.GeoCAD.CoordinateReferenceSystem* _Dest, std.ep __unnamed003)
	{
		Module1.fry(_First, _Last, _Dest, (std.yj*)a);
	}

	/// <summary>
	/// Capacity in 512-byte elements, since a shift by 9 divides by 512.
	/// </summary>
	internal unsafe static uint ffg(std.rm* a)
	{
		return (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 9);
	}

	/// <summary>
	/// 8388607 is 2^23 - 1; times 512 it still fits in 32 bits.
	/// </summary>
	internal unsafe static uint ffh(std.yj* A_0)
	{
		return 8388607u;
	}

	internal unsafe static std.yk* ike(std.rs* a)
	{
		return (std.yk*)a;
	}

	internal unsafe static void ffi(std.rs* a, BravaZa.GeoCAD.Polygon3D** _First, BravaZa.GeoCAD.Polygon3D** _Last, BravaZa.GeoCAD.Polygon3D** _Dest, std.ep __unnamed003)
	{
		Module1.fsb(_First, _Last, _Dest, (std.yk*)a);
	}

	internal unsafe static uint ffj(std.rs* a)
	{
		return (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 2);
	}

	internal unsafe static uint ffk(std.yk* A_0)
	{
		return 1073741823u;
	}

	internal unsafe static void ffl(std.nt* a, BravaZa.GeoCAD.Types.Vertex3D* _First, BravaZa.GeoCAD.Types.Vertex3D* _Last, BravaZa.GeoCAD.Types.Vertex3D* _Dest, std.ep __unnamed003)
	{
		Module1.fsd(_First, _Last, _Dest, (std.rv*)a);
	}

	/// <summary>
	/// Capacity in 20-byte elements.
	/// </summary>
	internal unsafe static uint ffm(std.nt* a)
	{
		return (uint)((*(int*)((byte*)a + 8) - *(int*)a) / 20);
	}

	internal unsafe static uint ffn(std.rv* A_0)
	{
		return 214748364u;
	}

	internal unsafe static void ffo(std.oc* a, BravaZa.GeoCAD.Line3D** _First, BravaZa.GeoCAD.Line3D** _Last, BravaZa.GeoCAD.Line3D** _Dest, std.ep __unnamed003)
	{
		Module1.fse(_First, _Last, _Dest, (std.sa*)a);
	}

	internal unsafe static uint ffp(std.oc* a)
	{
		return (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 2);
	}

	internal unsafe static uint ffq(std.sa* A_0)
	{
		return 1073741823u;
	}

	/// <summary>
	/// 67108863 is 2^26 - 1, the fixed maximum returned for this type.
	/// </summary>
	internal unsafe static uint fft(std.fe* a)
	{
		return 67108863u;
	}

	internal unsafe static std.yx* ikk(std.se* a)
	{
		return (std.yx*)a;
	}

	internal unsafe static void ffu(std.se* a, BravaZa.GeoCAD.Project** _First, BravaZa.GeoCAD.Project** _Last, BravaZa.GeoCAD.Project** _Dest, std.ep __unnamed003)
	{
		Module1.fsh(_First, _Last, _Dest, (std.yx*)a);
	}

	internal unsafe static uint ffv(std.se* a)
	{
		return (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 2);
	}

	/// <summary>
	/// Builds a position at the used end, offset 4.
	/// </summary>
	internal unsafe static std.fo* ffw(std.se* a, std.fo* b)
	{
		*(int*)b = *(int*)((byte*)a + 4);
		return b;
	}

	/// <summary>
	/// Builds a position at the first element, offset 0.
	/// </summary>
	internal unsafe static std.fo* ffx(std.se* a, std.fo* b)
	{
		*(int*)b = *(int*)a;
		return b;
	}

	internal unsafe static uint ffy(std.yx* A_0)
	{
		return 1073741823u;
	}

	internal unsafe static std.yy* ikl(std.dn* a)
	{
		return (std.yy*)a;
	}

	internal unsafe static void ffz(std.dn* a, BravaZa.GeoCAD.Raster** _First, BravaZa.GeoCAD.Raster** _Last, BravaZa.GeoCAD.Raster** _Dest, std.ep __unnamed003)
	{
		Module1.fsm(_First, _Last, _Dest, (std.yy*)a);
	}

	internal unsafe static uint fga(std.dn* a)
	{
		return (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 2);
	}

	internal unsafe static uint fgb(std.yy* A_0)
	{
		return 1073741823u;
	}

	internal unsafe static std.yz* ikm(std.sf* a)
	{
		return (std.yz*)a;
	}

	internal unsafe static void fgc(std.sf* a, BravaZa.GeoCAD.WMService** _First, BravaZa.GeoCAD.WMService** _Last, BravaZa.GeoCAD.WMService** _Dest, std.ep __unnamed003)
	{
		Module1.fsp(_First, _Last, _Dest, (std.yz*)a);
	}

	internal unsafe static uint fgd(std.sf* a)
	{
		return (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 2);
	}

	internal unsafe static uint fge(std.yz* A_0)
	{
		return 1073741823u;
	}

	internal unsafe static std.yv* fgf(std.ajn* a)
	{
		return (std.yv*)a;
	}

	internal unsafe static uint fgg(std.sj* a)
	{
		return 97612893u;
	}

	internal unsafe static std.zb* ikn(std.jw* a)
	{
		return (std.zb*)a;
	}

	internal unsafe static void fgh(std.jw* a, BravaZa.GeoCAD.Layer** _First, BravaZa.GeoCAD.Layer** _Last, BravaZa.GeoCAD.Layer** _Dest, std.ep __unnamed003)
	{
		Module1.fss(_First, _Last, _Dest, (std.zb*)a);
	}

	internal unsafe static uint fgi(std.jw* a)
	{
		return (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 2);
	}

	internal unsafe static uint fgj(std.zb* A_0)
	{
		return 1073741823u;
	}

	internal unsafe static void fgk(std.ox* a, int* _First, int* _Last, int* _Dest, std.ep __unnamed003)
	{
		Module1.fsu(_First, _Last, _Dest, (std.zd*)a);
	}

	internal unsafe static uint fgl(std.ox* a)
	{
		return (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 2);
	}

	internal unsafe static uint fgm(std.zd* A_0)
	{
		return 1073741823u;
	}

	internal unsafe static std.zh* ikp(std.sq* a)
	{
		return (std.zh*)a;
	}

	internal unsafe static void fgn(std.sq* a, BravaZa.GeoCAD.RasterRing** _First, BravaZa.GeoCAD.RasterRing** _Last, BravaZa.GeoCAD.RasterRing** _Dest, std.ep __unnamed003)
	{
		Module1.fsw(_First, _Last, _Dest, (std.zh*)a);
	}

	internal unsafe static uint fgo(std.sq* a)
	{
		return (uint)(*(int*)((byte*)a + 8) - *(int*)a >> 2);
	}

	internal unsafe static uint fgp(std.zh* A_0)
	{
		return 1073741823u;
	}

	internal unsafe static std.zm* ikr(std.te* a)
	{
		return (std.zm*)a;
	}

	/// <summary>
	/// Allocates room for _Newcapacity 160-byte elements through dxk and leaves the buffer empty,
	/// with first and used end at the start.
	/// </summary>
	internal unsafe static void fgq(std.nk* a, uint _Newcapacity)
	{
		BravaZa.GeoCAD.LineType.Symbol* ptr = Module1.dxk((std.tn*)a, _Newcapacity);
		*(int*)a = (int)ptr;
		*(int*)((byte*)a + 4) = (int)ptr;
		*(int*)((byte*)a + 8) = (int)_Newcapacity * 160 + (int)ptr;
	}

	internal unsafe static std.tn* fgr(std.tn* a, std.tn* _Al)
	{
		return a;
	}

	/// <summary>
	/// Allocates room for _Newcapacity 4-byte elements through fhg and leaves the buffer empty; fdj
	/// checks the count first.
	/// </summary>
	internal unsafe static void fgt(std.tw* a, uint _Newcapacity)
	{
		BravaZa.String* ptr = Module1.fhg((std.ua*)a, _Newcapacity);
		*(int*)a = (int)ptr;
		*(int*)((byte*)a + 4) = (int)ptr;
		*(int*)((byte*)a + 8) = (int)_Newcapacity * 4 + (int)ptr;
	}

	internal unsafe static uint fgu(std.tw* a)
	{
		return 1073741823u;
	}

	/// <summary>
	/// Clears the first word only.
	/// </summary>
	internal unsafe static std.wa._Bxty* fgv(std.wa._Bxty* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal unsafe static std.wb._Bxty* fgw(std.wb._Bxty* a)
	{
		*(int*)a = 0;
		return a;
	}

	internal unsafe static void fgx(std.fo* a, std.fo* _Right)
	{
	}

	/// <summary>
	/// Reinterprets the object as its allocator view, relying on that view being at offset 0.
	/// </summary>
	internal unsafe static std.xm* ikz(std.aai* a)
	{
		return (std.xm*)a;
	}
}
