/*
 * Lets managed code work on natively laid-out containers, owning pointers and tree nodes through
 * raw pointer arithmetic. The helpers read every pointer as a 32-bit int at fixed byte offsets, so
 * they rely on 4-byte pointers and on the element strides written here: 4, 24, 196 and 548 bytes.
 * Ownership moves copy a pointer or a three-word header into the target and then zero the source,
 * so only one holder is left with the data. Range helpers take half-open [first, last) ranges.
 * They return the match or last, or the end or start of the written destination.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using std;


internal static partial class Module1
{
	/// <summary>
	/// Binds to the C runtime memmove, which copies count bytes correctly even when source and
	/// destination overlap. Count is a 32-bit unsigned byte count, so callers convert their pointer
	/// differences to uint first.
	/// </summary>
	[DllImport("msvcrt.dll", CallingConvention = CallingConvention.Cdecl, EntryPoint = "memmove", SetLastError = true)]
	[MethodImpl(MethodImplOptions.Unmanaged)]
	[SuppressUnmanagedCodeSecurity]
	internal static extern unsafe void* memmove(void* dest, void* src, uint count);

	/// <summary>
	/// Moves a three-word container header (12 bytes) from _Right into self, then zeroes all three
	/// words of _Right. _Right then holds no buffer and cannot release the one self now owns.
	/// Whatever self held before is overwritten without being released, so self should be empty
	/// before the call. The std.aeb and std.aec overloads below work the same way.
	/// </summary>
	internal static unsafe void TakeVectorContents(std.xp* self, std.xp* _Right)
	{
		*((int*)self + 0 / 4) = *((int*)_Right + 0 / 4);
		*((int*)self + 4 / 4) = *((int*)_Right + 4 / 4);
		*((int*)self + 8 / 4) = *((int*)_Right + 8 / 4);
		*((int*)_Right + 0 / 4) = 0;
		*((int*)_Right + 4 / 4) = 0;
		*((int*)_Right + 8 / 4) = 0;
	}

	internal static unsafe void TakeVectorContents(std.aeb* self, std.aeb* _Right)
	{
		*((int*)self + 0 / 4) = *((int*)_Right + 0 / 4);
		*((int*)self + 4 / 4) = *((int*)_Right + 4 / 4);
		*((int*)self + 8 / 4) = *((int*)_Right + 8 / 4);
		*((int*)_Right + 0 / 4) = 0;
		*((int*)_Right + 4 / 4) = 0;
		*((int*)_Right + 8 / 4) = 0;
	}

	internal static unsafe void TakeVectorContents(std.aec* self, std.aec* _Right)
	{
		*((int*)self + 0 / 4) = *((int*)_Right + 0 / 4);
		*((int*)self + 4 / 4) = *((int*)_Right + 4 / 4);
		*((int*)self + 8 / 4) = *((int*)_Right + 8 / 4);
		*((int*)_Right + 0 / 4) = 0;
		*((int*)_Right + 4 / 4) = 0;
		*((int*)_Right + 8 / 4) = 0;
	}

	/// <summary>
	/// Returns the same address retyped as the base type, with no offset applied, so the base part
	/// must sit at offset zero of the derived layout. Every AsBase overload in this file follows
	/// this rule.
	/// </summary>
	internal static unsafe ya* AsBase(std.aaz* value)
	{
		return (ya*)value;
	}

	internal static unsafe ye* AsBase(std.abb* value)
	{
		return (ye*)value;
	}

	internal static unsafe yf* AsBase(std.abc* value)
	{
		return (yf*)value;
	}

	internal static unsafe rg* AsBase(std.oq* value)
	{
		return (rg*)value;
	}

	internal static unsafe yj* AsBase(std.abi* value)
	{
		return (yj*)value;
	}

	internal static unsafe yk* AsBase(std.abj* value)
	{
		return (yk*)value;
	}

	/// <summary>
	/// Returns a fixed element cap whatever allocator is passed.
	/// </summary>
	internal static unsafe uint MaxSize(yu* allocator)
	{
		return 67108863u;
	}

	internal static unsafe yx* AsBase(std.abp* value)
	{
		return (yx*)value;
	}

	internal static unsafe yy* AsBase(std.abq* value)
	{
		return (yy*)value;
	}

	internal static unsafe yz* AsBase(std.abr* value)
	{
		return (yz*)value;
	}

	internal static unsafe adg* AsBase(std.sj* value)
	{
		return (adg*)value;
	}

	internal static unsafe uint MaxSize(adg* allocator)
	{
		return 97612893u;
	}

	internal static unsafe zb* AsBase(std.abv* value)
	{
		return (zb*)value;
	}

	internal static unsafe zh* AsBase(std.abz* value)
	{
		return (zh*)value;
	}

	internal static unsafe zm* AsBase(std.acg* value)
	{
		return (zm*)value;
	}

	internal static unsafe ua* AsBase(std.tw* value)
	{
		return (ua*)value;
	}

	/// <summary>
	/// This is the same cap that Allocate below checks before it multiplies by 4.
	/// </summary>
	internal static unsafe uint MaxSize(ua* allocator)
	{
		return 1073741823u;
	}

	internal static unsafe BravaZa.String* Allocate(ua* allocator, uint _Count)
	{
		if (_Count > 1073741823u)
		{
			ccq();
		}
		uint num = _Count * 4;
		void* result = ((num < 4096u) ? (((num != 0) ? @new(num) : null)) : ccd(num));
		return (BravaZa.String*)result;
	}

	internal static unsafe rg* AsBase(std.abf* value)
	{
		return (rg*)value;
	}

	internal static unsafe adg* AsBase(std.adm* value)
	{
		return (adg*)value;
	}

	internal static unsafe ua* AsBase(std.adk* value)
	{
		return (ua*)value;
	}

	/// <summary>
	/// Moves ownership: it takes the pointer out of _Right, nulls _Right, then hands the pointer to
	/// fxz together with self. The self check matters, because if both were the same slot it would
	/// be cleared and then handed its own pointer back.
	/// </summary>
	internal static unsafe ou* MoveAssign(ou* self, ou* _Right)
	{
		if (self != _Right)
		{
			BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* ptr = (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint*)*((int*)_Right + 0 / 4);
			*((int*)_Right + 0 / 4) = 0;
			fxz(self, ptr);
		}
		return self;
	}

	/// <summary>
	/// Same move pattern for this owner type, handing the taken pointer to fxr.
	/// </summary>
	internal static unsafe qa* MoveAssign(qa* self, qa* _Right)
	{
		if (self != _Right)
		{
			BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile* ptr = (BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile*)*((int*)_Right + 0 / 4);
			*((int*)_Right + 0 / 4) = 0;
			fxr(self, ptr);
		}
		return self;
	}

	/// <summary>
	/// Zeroes the first two words, leaving an empty two-word object; the tag argument only picks
	/// this overload.
	/// </summary>
	internal static unsafe aac* ConstructEmpty(aac* self, _Zero_then_variadic_args_t tag)
	{
		*(int*)self = 0;
		*((int*)self + 4 / 4) = 0;
		return self;
	}

	/// <summary>
	/// Swaps the pointer values held in the two slots through a temporary, leaving the pointed-to
	/// data untouched. The other SwapPointers overloads do the same for their types.
	/// </summary>
	internal static unsafe void SwapPointers(double** _Left, double** _Right)
	{
		double* num = (double*)*((int*)_Left + 0 / 4);
		*((int*)_Left + 0 / 4) = *((int*)_Right + 0 / 4);
		*((int*)_Right + 0 / 4) = (int)num;
	}

	internal static unsafe void SwapPointers(afr** _Left, afr** _Right)
	{
		afr* num = (afr*)*((int*)_Left + 0 / 4);
		*((int*)_Left + 0 / 4) = *((int*)_Right + 0 / 4);
		*((int*)_Right + 0 / 4) = (int)num;
	}

	internal static unsafe void SwapPointers(pz** _Left, pz** _Right)
	{
		pz* num = (pz*)*((int*)_Left + 0 / 4);
		*((int*)_Left + 0 / 4) = *((int*)_Right + 0 / 4);
		*((int*)_Right + 0 / 4) = (int)num;
	}

	/// <summary>
	/// Both tag overloads for abo give the same two zeroed words.
	/// </summary>
	internal static unsafe abo* ConstructEmpty(abo* self, _One_then_variadic_args_t tag, yu* _Val1)
	{
		*(int*)self = 0;
		*((int*)self + 4 / 4) = 0;
		return self;
	}

	internal static unsafe abo* ConstructEmpty(abo* self, _Zero_then_variadic_args_t tag)
	{
		*(int*)self = 0;
		*((int*)self + 4 / 4) = 0;
		return self;
	}

	internal static unsafe void SwapPointers(yt** _Left, yt** _Right)
	{
		yt* num = (yt*)*((int*)_Left + 0 / 4);
		*((int*)_Left + 0 / 4) = *((int*)_Right + 0 / 4);
		*((int*)_Right + 0 / 4) = (int)num;
	}

	/// <summary>
	/// Returns its argument unchanged. Every ToVoidPointer and Forward overload in this file is
	/// likewise an identity function that only changes the static type.
	/// </summary>
	internal static unsafe void* ToVoidPointer(BravaZa.GeoCAD.LineType.Symbol* _It)
	{
		return _It;
	}

	internal static unsafe BravaZa.GeoCAD.Types.Vertex3D* Forward(BravaZa.GeoCAD.Types.Vertex3D* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void* ToVoidPointer(BravaZa.GeoCAD.Types.Vertex3D* _It)
	{
		return _It;
	}

	internal static unsafe void VerifyRange(bz* _First, bz* _Last)
	{
	}

	/// <summary>
	/// Writes the raw position from *_UIt back into the iterator's first word, so a wrapped
	/// iterator ends up where an unwrapped loop stopped.
	/// </summary>
	internal static unsafe void SeekTo(bz* _It, sbyte** _UIt)
	{
		*((int*)_It + 0 / 4) = *((int*)_UIt + 0 / 4);
	}

	internal static unsafe void VerifyRange(cd* _First, cd* _Last)
	{
	}

	/// <summary>
	/// Copies the iterator's single word into result. SeekTo below is the way back.
	/// </summary>
	internal static unsafe adv* GetUnwrapped(cd* iterator, adv* result)
	{
		*(int*)result = *(int*)iterator;
		return result;
	}

	/// <summary>
	/// Iterators are compared only by their first word, the position they hold.
	/// </summary>
	internal static unsafe bool NotEqual(adv* _Left, adv* _Right)
	{
		return *(int*)_Left != *(int*)_Right;
	}

	internal static unsafe void SeekTo(cd* _It, adv* _UIt)
	{
		*(int*)_It = *(int*)_UIt;
	}

	/// <summary>
	/// Returns the 2D cross product of (last - first) and (vertex - first), treating the first
	/// double of each point as x and the second as y. The sign tells which side of the line from
	/// first to last the vertex lies on, and zero means collinear. For example, first (0,0), last
	/// (1,0), vertex (0,1) gives (1-0)*(1-0) - (0-0)*(0-0) = 1, while vertex (0,-1) gives -1.
	/// </summary>
	internal static unsafe double SideOfLine(BravaZa.GeoCAD.Types.PolyVertex* first, BravaZa.GeoCAD.Types.PolyVertex* last, BravaZa.GeoCAD.Types.Vertex2D* vertex)
	{
		return (*((double*)vertex + 1) - *((double*)first + 1)) * (*((double*)last + 0) - *((double*)first + 0)) - (*((double*)last + 1) - *((double*)first + 1)) * (*((double*)vertex + 0) - *((double*)first + 0));
	}

	internal static unsafe void VerifyRange(BravaZa.GeoCAD.Types.PolyVertex** _First, BravaZa.GeoCAD.Types.PolyVertex** _Last)
	{
	}

	internal static unsafe void* ToVoidPointer(eg* _It)
	{
		return _It;
	}

	internal static unsafe void VerifyRange(cp* _First, cp* _Last)
	{
	}

	/// <summary>
	/// Linear search over 24-byte elements that stops at the first element for which fds(element,
	/// _Val) is true. It returns _Last when nothing matches, including on an empty range.
	/// </summary>
	internal static unsafe eg* Find(eg* _First, eg* _Last, eg* _Val)
	{
		for (eg* ptr = _First; ptr != _Last; ptr = (eg*)((byte*)ptr + 24))
		{
			if (fds(ptr, _Val))
			{
				return ptr;
			}
		}
		return _Last;
	}

	internal static unsafe void SeekTo(cp* _It, eg** _UIt)
	{
		*(int*)_It = *(int*)_UIt;
	}

	internal static unsafe void VerifyRange(BravaZa.GeoCAD.Types.Vertex3D** _First, BravaZa.GeoCAD.Types.Vertex3D** _Last)
	{
	}

	internal static unsafe void VerifyRange(ct* _First, ct* _Last)
	{
	}

	/// <summary>
	/// Looks for the same pointer value, comparing addresses as 32-bit words rather than the
	/// objects behind them, and returns _Last if the value is absent. The Geometry and Raster
	/// overloads work the same way.
	/// </summary>
	internal static unsafe BravaZa.GeoCAD.RasterRing** Find(BravaZa.GeoCAD.RasterRing** _First, BravaZa.GeoCAD.RasterRing** _Last, BravaZa.GeoCAD.RasterRing** _Val)
	{
		for (BravaZa.GeoCAD.RasterRing** ptr = _First; ptr != _Last; ptr++)
		{
			if (*(int*)ptr == *(int*)_Val)
			{
				return ptr;
			}
		}
		return _Last;
	}

	internal static unsafe void SeekTo(ct* _It, BravaZa.GeoCAD.RasterRing*** _UIt)
	{
		*(int*)_It = *(int*)_UIt;
	}

	internal static unsafe void VerifyRange(cv* _First, cv* _Last)
	{
	}

	internal static unsafe BravaZa.GeoCAD.Geometry** Find(BravaZa.GeoCAD.Geometry** _First, BravaZa.GeoCAD.Geometry** _Last, BravaZa.GeoCAD.Geometry** _Val)
	{
		for (BravaZa.GeoCAD.Geometry** ptr = _First; ptr != _Last; ptr++)
		{
			if (*(int*)ptr == *(int*)_Val)
			{
				return ptr;
			}
		}
		return _Last;
	}

	internal static unsafe void SeekTo(cv* _It, BravaZa.GeoCAD.Geometry*** _UIt)
	{
		*(int*)_It = *(int*)_UIt;
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* Forward(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Stores the raw pointer as the owner's only word, so a null _Ptr gives an empty owner. The
	/// qa, pz, pw and akf overloads do the same.
	/// </summary>
	internal static unsafe ou* ConstructUniquePtr(ou* self, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* _Ptr)
	{
		*(int*)self = (int)_Ptr;
		return self;
	}

	/// <summary>
	/// A single zeroed word is the empty state for this type.
	/// </summary>
	internal static unsafe xw* ConstructEmpty(xw* self, _Zero_then_variadic_args_t tag)
	{
		*(int*)self = 0;
		return self;
	}

	internal static unsafe xx* Forward(xx* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Takes the pointer read from value as self's only word.
	/// </summary>
	internal static unsafe xw* ConstructWith(xw* self, _One_then_variadic_args_t tag, xx* _Val1, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint** value)
	{
		*(int*)self = *(int*)value;
		return self;
	}

	internal static unsafe void VerifyRange(cy* _First, cy* _Last)
	{
	}

	/// <summary>
	/// Counts 4-byte slots: the byte difference shifted right by 2, so slots 12 bytes apart give 3.
	/// </summary>
	internal static unsafe int Distance(ou* _First, ou* _Last)
	{
		return (int)((long)((byte*)_Last - (byte*)_First) >> 2);
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.au.__l2.cx* PassPredicate(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.au.__l2.cx* predicate, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.au.__l2.cx _Val)
	{
		return predicate;
	}

	/// <summary>
	/// Sorts [_First, _Last) of 4-byte slots with _Pred, using _Temp_ptr as scratch for up to
	/// _Capacity elements. Ranges of 32 or fewer go straight to fiw. Larger ranges split so the
	/// first part takes the extra element when _Count is odd: for 33, that is 17 and then 16. Each
	/// part goes to gaf when the first part fits the buffer; otherwise this method recurses on both
	/// parts, and gag then merges them.
	/// </summary>
	internal static unsafe void BufferedMergeSort(ou* _First, ou* _Last, int _Count, ou* _Temp_ptr, int _Capacity, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.au.__l2.cx _Pred)
	{
		while (_Count > 32)
		{
			int num = _Count / 2;
			int num2 = _Count - num;
			ou* ptr = (ou*)((byte*)_First + 4 * num2);
			// Only the first part is checked, since the second part is never larger.
			if (num2 <= _Capacity)
			{
				gaf(_First, ptr, num2, _Temp_ptr, _Pred);
				gaf(ptr, _Last, num, _Temp_ptr, _Pred);
			}
			else
			{
				BufferedMergeSort(_First, ptr, num2, _Temp_ptr, _Capacity, _Pred);
				BufferedMergeSort(ptr, _Last, num, _Temp_ptr, _Capacity, _Pred);
			}
			gag(_First, ptr, _Last, num2, num, _Temp_ptr, _Capacity, _Pred);
			// The loop body runs at most once; after a split, _Count is still above 32, so the
			// check below does nothing.
			break;
		}
		if (_Count <= 32)
		{
			fiw(_First, _Last, _Pred);
		}
	}

	/// <summary>
	/// Steps _Off 4-byte slots; a negative _Off steps backwards.
	/// </summary>
	internal static unsafe ou* Advance(ou* _First, int _Off)
	{
		return (ou*)((byte*)_First + 4 * _Off);
	}

	internal static unsafe ou* Next(ou* _First)
	{
		return (ou*)((byte*)_First + 4);
	}

	internal static unsafe void SeekTo(cy* _It, ou** _UIt)
	{
		*(int*)_It = *(int*)_UIt;
	}

	internal static unsafe void VerifyRange(de* _First, de* _Last)
	{
	}

	/// <summary>
	/// Counts elements in 196-byte steps, so 392 bytes apart gives 2. Advance and Next below use
	/// the same stride.
	/// </summary>
	internal static unsafe int Distance(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _First, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _Last)
	{
		return (int)((byte*)_Last - (byte*)_First) / 196;
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* Advance(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _First, int _Off)
	{
		return (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection*)((byte*)_First + 196 * _Off);
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* Next(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _First)
	{
		return (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection*)((byte*)_First + 196);
	}

	internal static unsafe void SeekTo(de* _It, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection** _UIt)
	{
		*(int*)_It = *(int*)_UIt;
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvAlignment** Forward(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvAlignment** _Arg)
	{
		return _Arg;
	}

	internal static unsafe qa* ConstructUniquePtr(qa* self, BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile* _Ptr)
	{
		*(int*)self = (int)_Ptr;
		return self;
	}

	internal static unsafe pz* ConstructUniquePtr(pz* self, BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint* _Ptr)
	{
		*(int*)self = (int)_Ptr;
		return self;
	}

	internal static unsafe pw* ConstructUniquePtr(pw* self, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionSet* _Ptr)
	{
		*(int*)self = (int)_Ptr;
		return self;
	}

	internal static unsafe void VerifyRange(dp* _First, dp* _Last)
	{
	}

	internal static unsafe BravaZa.GeoCAD.Raster** Find(BravaZa.GeoCAD.Raster** _First, BravaZa.GeoCAD.Raster** _Last, BravaZa.GeoCAD.Raster** _Val)
	{
		for (BravaZa.GeoCAD.Raster** ptr = _First; ptr != _Last; ptr++)
		{
			if (*(int*)ptr == *(int*)_Val)
			{
				return ptr;
			}
		}
		return _Last;
	}

	internal static unsafe void SeekTo(dp* _It, BravaZa.GeoCAD.Raster*** _UIt)
	{
		*(int*)_It = *(int*)_UIt;
	}

	/// <summary>
	/// Reads the pointer stored in the slot. Unfancy and the other Dereference overloads do the
	/// same for their types.
	/// </summary>
	internal static unsafe sbyte* Dereference(sbyte** _It)
	{
		return (sbyte*)*(int*)_It;
	}

	internal static unsafe BravaZa.GeoCAD.Project** Dereference(fo* _It)
	{
		return (BravaZa.GeoCAD.Project**)*(int*)_It;
	}

	internal static unsafe BravaZa.GeoCAD.Project** Unfancy(fo* _It)
	{
		return (BravaZa.GeoCAD.Project**)*(int*)_It;
	}

	internal static unsafe void VerifyRange(dt* _First, dt* _Last)
	{
	}

	internal static unsafe eg* AsBase(akb* _Val)
	{
		return (eg*)_Val;
	}

	/// <summary>
	/// Copies one pointer from each argument into two consecutive words.
	/// </summary>
	internal static unsafe adx* ConstructPair(adx* self, xb** _Val1, xb** _Val2)
	{
		*(int*)self = *(int*)_Val1;
		*((int*)self + 4 / 4) = *((int*)_Val2 + 0 / 4);
		return self;
	}

	/// <summary>
	/// Takes the pointer read from value as self's only word; the wo and wm overloads match.
	/// </summary>
	internal static unsafe wr* ConstructWith(wr* self, _Zero_then_variadic_args_t tag, Gdiplus.Bitmap** value)
	{
		*(int*)self = *(int*)value;
		return self;
	}

	internal static unsafe wo* ConstructWith(wo* self, _Zero_then_variadic_args_t tag, BravaZa.GeoCAD.SmartObjectRichTextFeature** value)
	{
		*(int*)self = *(int*)value;
		return self;
	}

	internal static unsafe wm* ConstructWith(wm* self, _Zero_then_variadic_args_t tag, BravaZa.GeoCAD.SmartObject** value)
	{
		*(int*)self = *(int*)value;
		return self;
	}

	/// <summary>
	/// Frees a subtree of 24-byte nodes. A nonzero byte at offset 13 marks a node that ends the
	/// walk, and that node is never freed here. For each other node, the subtree behind the link at
	/// offset 8 is erased first by recursion; then the walk follows the link at offset 0 and
	/// deletes the node it left. Recursion depth therefore grows only along offset-8 links.
	/// </summary>
	internal static unsafe void EraseTree(vt* tree, xd* _Al, vs* _Rootnode)
	{
		if (*((sbyte*)_Rootnode + 13) == 0)
		{
			do
			{
				EraseTree(tree, _Al, (vs*)*((int*)_Rootnode + 8 / 4));
				vs* ptr = _Rootnode;
				// The next link is read before delete, because the node's memory is gone
				// afterwards.
				_Rootnode = (vs*)*(int*)_Rootnode;
				delete(ptr, 24u);
			}
			while (*((sbyte*)_Rootnode + 13) == 0);
		}
	}

	/// <summary>
	/// Frees with the same 24-byte node size that EraseTree uses.
	/// </summary>
	internal static unsafe void FreeNode(xd* _Al, vs* _Ptr)
	{
		delete(_Ptr, 24u);
	}

	internal static unsafe void* ToVoidPointer(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionModelInput* _It)
	{
		return _It;
	}

	internal static unsafe void* ToVoidPointer(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint* _It)
	{
		return _It;
	}

	/// <summary>
	/// Builds a node with the allocator pointer in word 0 and the value constructed by iiv at
	/// offset 4.
	/// </summary>
	internal static unsafe agz* ConstructNode(agz* self, xn* _Al_, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* value)
	{
		*(int*)self = (int)_Al_;
		iiv((BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput*)((byte*)self + 4), value);
		return self;
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* Forward(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Moves [_First, _Last) of 548-byte elements so they end at _Dest, going from the last element
	/// to the first and calling etc for each. Going backwards keeps an overlapping move correct
	/// when the destination lies after the source. It returns the start of the written range, and
	/// an empty range returns _Dest unchanged.
	/// </summary>
	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* MoveBackward(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _First, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _Last, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _Dest)
	{
		if (_First != _Last)
		{
			do
			{
				_Last = (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput*)((byte*)_Last - 548);
				_Dest = (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput*)((byte*)_Dest - 548);
				etc(_Dest, _Last);
			}
			while (_Last != _First);
		}
		return _Dest;
	}

	internal static unsafe void* ToVoidPointer(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _It)
	{
		return _It;
	}

	internal static unsafe xn* Forward(xn* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* Dereference(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput** _It)
	{
		return (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput*)*(int*)_It;
	}

	internal static unsafe void* ToVoidPointer(double* _It)
	{
		return _It;
	}

	internal static unsafe xq* Forward(xq* _Arg)
	{
		return _Arg;
	}

	internal static unsafe double** Forward(double** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Moves the doubles with memmove and returns _Dest advanced by the element count. For 3
	/// doubles, 24 bytes, 24 &gt;&gt; 3 = 3, so the result is _Dest plus 24 bytes.
	/// </summary>
	internal static unsafe double* UninitializedMove(double* _First, double* _Last, double* _Dest, xq* _Al)
	{
		int num = (int)((byte*)_Last - (byte*)_First);
		memmove(_Dest, _First, (uint)num);
		return (double*)((byte*)_Dest + (long)(num >> 3) * 8L);
	}

	internal static unsafe void* ToVoidPointer(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _It)
	{
		return _It;
	}

	internal static unsafe xs* Forward(xs* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection** Forward(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection** _Arg)
	{
		return _Arg;
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* Dereference(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection** _It)
	{
		return (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection*)*(int*)_It;
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* Forward(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void* ToVoidPointer(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _It)
	{
		return _It;
	}

	internal static unsafe xu* Forward(xu* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* Dereference(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine** _It)
	{
		return (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine*)*(int*)_It;
	}

	/// <summary>
	/// Stores the allocator in word 0, then takes the pointer out of source into word 1 and nulls
	/// source, so the node becomes its only owner.
	/// </summary>
	internal static unsafe agx* ConstructNode(agx* self, xy* _Al_, ou* source)
	{
		*(int*)self = (int)_Al_;
		BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* ptr = (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint*)*((int*)source + 0 / 4);
		*((int*)source + 0 / 4) = 0;
		*((int*)self + 4 / 4) = (int)ptr;
		return self;
	}

	internal static unsafe ou* Forward(ou* _Val)
	{
		return _Val;
	}

	/// <summary>
	/// Moves owner slots backwards so they end at _Dest, leaving each moved source slot null and
	/// returning the first slot written. A slot that would move onto itself is left as it is,
	/// instead of being cleared and handed its own pointer back.
	/// </summary>
	internal static unsafe ou* MoveBackward(ou* _First, ou* _Last, ou* _Dest)
	{
		if (_First != _Last)
		{
			do
			{
				_Last = (ou*)((byte*)_Last - 4);
				_Dest = (ou*)((byte*)_Dest - 4);
				if (_Dest != _Last)
				{
					BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* ptr = (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint*)*((int*)_Last + 0 / 4);
					*((int*)_Last + 0 / 4) = 0;
					fxz(_Dest, ptr);
				}
			}
			while (_Last != _First);
		}
		return _Dest;
	}

	internal static unsafe void* ToVoidPointer(ou* _It)
	{
		return _It;
	}

	internal static unsafe xz* Forward(xz* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.Alignment.SuperelevationIssue** Forward(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.SuperelevationIssue** _Arg)
	{
		return _Arg;
	}

	internal static unsafe void* ToVoidPointer(qa* _It)
	{
		return _It;
	}

	/// <summary>
	/// Move-constructs by taking the pointer out of _Right, nulling _Right and writing it as self's
	/// only word without reading self first. The pz overload below matches.
	/// </summary>
	internal static unsafe qa* MoveConstruct(qa* self, qa* _Right)
	{
		BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile* ptr = (BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile*)*((int*)_Right + 0 / 4);
		*((int*)_Right + 0 / 4) = 0;
		*(int*)self = (int)ptr;
		return self;
	}

	internal static unsafe void* ToVoidPointer(pz* _It)
	{
		return _It;
	}

	internal static unsafe pz* MoveConstruct(pz* self, pz* _Right)
	{
		BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint* ptr = (BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint*)*((int*)_Right + 0 / 4);
		*((int*)_Right + 0 / 4) = 0;
		*(int*)self = (int)ptr;
		return self;
	}

	internal static unsafe void* ToVoidPointer(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.CurveDesignSpeed* _It)
	{
		return _It;
	}

	internal static unsafe yf* Forward(yf* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.Alignment.CurveDesignSpeed** Forward(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.CurveDesignSpeed** _Arg)
	{
		return _Arg;
	}

	internal static unsafe yg* Forward(yg* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.Alignment.SuperelevationCurve** Forward(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.SuperelevationCurve** _Arg)
	{
		return _Arg;
	}

	internal static unsafe yh* Forward(yh* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.Alignment.SuperelevationNode** Forward(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.SuperelevationNode** _Arg)
	{
		return _Arg;
	}

	internal static unsafe rg* Forward(rg* _Arg)
	{
		return _Arg;
	}

	internal static unsafe void* ToVoidPointer(BravaZa.GeoCAD.CoordinateReferenceSystem* _It)
	{
		return _It;
	}

	/// <summary>
	/// Copies raw pointer values with memmove and returns _Dest plus the same byte count, which is
	/// the end of the copied range. The Line3D and Raster overloads match.
	/// </summary>
	internal static unsafe BravaZa.GeoCAD.Polygon3D** CopyMemmove(BravaZa.GeoCAD.Polygon3D** _First, BravaZa.GeoCAD.Polygon3D** _Last, BravaZa.GeoCAD.Polygon3D** _Dest)
	{
		uint num = (uint)((byte*)_Last - (byte*)_First);
		memmove(_Dest, _First, num);
		return (BravaZa.GeoCAD.Polygon3D**)((byte*)_Dest + num);
	}

	internal static unsafe BravaZa.GeoCAD.Polygon3D** Dereference(BravaZa.GeoCAD.Polygon3D*** _Val)
	{
		return (BravaZa.GeoCAD.Polygon3D**)*(int*)_Val;
	}

	internal static unsafe void* ToVoidPointer(BravaZa.GeoCAD.Polygon3D** _It)
	{
		return _It;
	}

	internal static unsafe rv* Forward(rv* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BravaZa.GeoCAD.Types.Vertex3D** Forward(BravaZa.GeoCAD.Types.Vertex3D** _Arg)
	{
		return _Arg;
	}

	internal static unsafe BravaZa.GeoCAD.Line3D** CopyMemmove(BravaZa.GeoCAD.Line3D** _First, BravaZa.GeoCAD.Line3D** _Last, BravaZa.GeoCAD.Line3D** _Dest)
	{
		uint num = (uint)((byte*)_Last - (byte*)_First);
		memmove(_Dest, _First, num);
		return (BravaZa.GeoCAD.Line3D**)((byte*)_Dest + num);
	}

	internal static unsafe BravaZa.GeoCAD.Line3D** Dereference(BravaZa.GeoCAD.Line3D*** _Val)
	{
		return (BravaZa.GeoCAD.Line3D**)*(int*)_Val;
	}

	internal static unsafe void* ToVoidPointer(BravaZa.GeoCAD.Line3D** _It)
	{
		return _It;
	}

	internal static unsafe sa* Forward(sa* _Arg)
	{
		return _Arg;
	}

	internal static unsafe BravaZa.GeoCAD.Line3D*** Forward(BravaZa.GeoCAD.Line3D*** _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Works like the double overload with 4-byte slots: 5 pointers are 20 bytes, 20 &gt;&gt; 2 =
	/// 5, so the result is _Dest plus 20 bytes.
	/// </summary>
	internal static unsafe BravaZa.GeoCAD.Line3D** UninitializedMove(BravaZa.GeoCAD.Line3D** _First, BravaZa.GeoCAD.Line3D** _Last, BravaZa.GeoCAD.Line3D** _Dest, sa* _Al)
	{
		int num = (int)((byte*)_Last - (byte*)_First);
		memmove(_Dest, _First, (uint)num);
		return (BravaZa.GeoCAD.Line3D**)((byte*)_Dest + (long)(num >> 2) * 4L);
	}

	internal static unsafe BravaZa.GeoCAD.Line3D** Unfancy(BravaZa.GeoCAD.Line3D*** _It)
	{
		return (BravaZa.GeoCAD.Line3D**)*(int*)_It;
	}

	internal static unsafe my* Forward(my* value)
	{
		return value;
	}

	/// <summary>
	/// For a node whose byte at offset 13 is zero, this compares _Keyval with the key at offset 16
	/// through dfc and returns true when dfc gives zero or more. A node with that byte set counts
	/// as not less than any key, so it returns true without comparing.
	/// </summary>
	internal static unsafe bool KeyIsNotLess(fe* tree, yt* _Bound, eg* _Keyval)
	{
		if (*((sbyte*)_Bound + 13) == 0)
		{
			return dfc(_Keyval, (eg*)((byte*)_Bound + 16)) >= 0;
		}
		return true;
	}

	/// <summary>
	/// Lays out the pointer in word 0 and the flag in the byte at offset 4; ConstructEmplaceResult
	/// below uses the same layout.
	/// </summary>
	internal static unsafe aeo* ConstructPair(aeo* self, yt** _Val1, bool* _Val2)
	{
		*(int*)self = *(int*)_Val1;
		*((byte*)self + 4) = *(byte*)_Val2;
		return self;
	}

	internal static unsafe akf* ConstructUniquePtr(akf* self, eg* pointer)
	{
		*(int*)self = (int)pointer;
		return self;
	}

	internal static unsafe aeo* ConstructEmplaceResult(aeo* self, yt** _Val1, bool* _Val2)
	{
		*(int*)self = *(int*)_Val1;
		*((byte*)self + 4) = *(byte*)_Val2;
		return self;
	}

	internal static unsafe yu* Forward(yu* _Arg)
	{
		return _Arg;
	}

	/// <summary>
	/// Stores *_New_val into *_Val and returns the old value, leaving *_New_val as it was.
	/// </summary>
	internal static unsafe yt* Exchange(yt** _Val, yt** _New_val)
	{
		yt* result = (yt*)*((int*)_Val + 0 / 4);
		*((int*)_Val + 0 / 4) = *((int*)_New_val + 0 / 4);
		return result;
	}

	/// <summary>
	/// Releases nodes of this tree type with a size of 64 bytes.
	/// </summary>
	internal static unsafe void FreeNode(yu* _Al, yt* _Ptr)
	{
		delete(_Ptr, 64u);
	}

	internal static unsafe void* ToVoidPointer(BravaZa.GeoCAD.Project** _It)
	{
		return _It;
	}

	internal static unsafe BravaZa.GeoCAD.Raster** CopyMemmove(BravaZa.GeoCAD.Raster** _First, BravaZa.GeoCAD.Raster** _Last, BravaZa.GeoCAD.Raster** _Dest)
	{
		uint num = (uint)((byte*)_Last - (byte*)_First);
		memmove(_Dest, _First, num);
		return (BravaZa.GeoCAD.Raster**)((byte*)_Dest + num);
	}
}
