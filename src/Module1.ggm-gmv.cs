/*
 * Low-level helpers that work on native memory through raw pointers. They cover typed
 * pass-throughs, single-slot copies and swaps, pointer advances by fixed element sizes, buffer
 * allocation and byte moves, range reversal and rotation, and one split step of a recursive merge
 * over 4-byte slots. Many structs are treated as three pointer words at offsets 0, 4 and 8, and
 * are filled, emptied or moved as a unit. Managed objects are reached through GCHandle values kept
 * in native memory: gmf reads a handle's target, and the two cya overloads allocate new handles.
 * Pointers are read and written as 32-bit ints, so offsets of 4 and 8 match 4-byte pointers.
 */
using System;

internal unsafe partial class Module1
{
		/// <summary>
		/// Returns the same address with its static type unchanged, so callers get a typed pointer
		/// back without any work.
		/// </summary>
		internal unsafe static BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* ggm(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _Arg)
		{
		    return _Arg;
		}

		/// <summary>
		/// The first parameter is never read; the copy from source into _Ptr is left entirely to
		/// cmg.
		/// </summary>
		internal unsafe static void ggn(std.xu* unused, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _Ptr, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* source)
		{
		    cmg(_Ptr, source);
		}

		internal unsafe static BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile** ggo(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile** _Arg)
		{
		    return _Arg;
		}

		internal unsafe static BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint** ggp(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint** _Arg)
		{
		    return _Arg;
		}

		internal static BravaZa.GeoCAD.Line3D** ggq(BravaZa.GeoCAD.Line3D** _Arg)
		{
			return _Arg;
		}

		/// <summary>
		/// Copies a single 4-byte pointer slot from source to _Ptr; the first parameter is not
		/// used.
		/// </summary>
		internal unsafe static void ggr(std.sa* unused, BravaZa.GeoCAD.Line3D** _Ptr, BravaZa.GeoCAD.Line3D** source)
		{
		    *(int*)_Ptr = *(int*)source;
		}

		/// <summary>
		/// Stores _This_arg in the first pointer word of self and returns self so the call can be
		/// chained; the tag argument is never read.
		/// </summary>
		internal unsafe static std.akf* ggs(std.akf* self, std._Exact_args_t unused, std.eg* _This_arg)
		{
		    *(std.eg**)self = _This_arg;
		    return self;
		}

		/// <summary>
		/// Returns the same address as void*, dropping only its pointer type.
		/// </summary>
		internal static void* ggt(std.akt* _It)
		{
			return _It;
		}

		internal unsafe static std.yt** ggv(std.yt** _Arg)
		{
		    return _Arg;
		}

		internal unsafe static std.akg* ggw(std.akg* self, std._Exact_args_t unused, std.eg* _This_arg)
		{
		    *(std.eg**)self = _This_arg;
		    return self;
		}

		internal static void* ggx(std.akb* _It)
		{
			return _It;
		}

		internal unsafe static std.xb** ggz(std.xb** _Val)
		{
		    return _Val;
		}

		internal static void* gha(std.xb** _It)
		{
			return _It;
		}

		internal unsafe static int* ghb(int* _Arg)
		{
		    return _Arg;
		}

		/// <summary>
		/// Copies one int from source to _Ptr; the first parameter is ignored.
		/// </summary>
		internal unsafe static void ghc(std.zd* unused, int* _Ptr, int* source)
		{
		    *_Ptr = *source;
		}

		internal unsafe static BravaZa.GeoCAD.Geometry** ghd(BravaZa.GeoCAD.Geometry** _Arg)
		{
		    return _Arg;
		}

		internal unsafe static void ghe(std.iw* unused, BravaZa.GeoCAD.Geometry** _Ptr, BravaZa.GeoCAD.Geometry** source)
		{
		    *(int*)_Ptr = *(int*)source;
		}

		internal unsafe static std.eg* ghf(std.eg* _Arg)
		{
		    return _Arg;
		}

		/// <summary>
		/// Every sbyte lies within -128..127, so this returns true for any value read from _Val;
		/// the first parameter is not read.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		internal unsafe static bool ghh(sbyte** unused, sbyte* _Val)
		{
		    sbyte value = *_Val;
		    int inRange;
		    if (-128 <= value && value <= 127)
		    {
		        inRange = 1;
		    }
		    else
		    {
		        inRange = 0;
		    }
		    return inRange != 0;
		}

		/// <summary>
		/// Advances the pointer stored at _Where by _Off elements of 196 bytes each; for _Off = 2
		/// the stored address grows by 392, and a negative _Off moves it back.
		/// </summary>
		internal unsafe static void ghi(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection** _Where, int _Off)
		{
		    *(int*)_Where += _Off * 196;
		}

		/// <summary>
		/// Same advance with a 48-byte element size: _Off = 3 adds 144 bytes to the stored address.
		/// </summary>
		internal unsafe static void ghj(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine** _Where, int _Off)
		{
		    *(int*)_Where += _Off * 48;
		}

		/// <summary>
		/// Shifting _Off left by 2 scales it by the 4-byte size of a uint, so _Off = 5 adds 20
		/// bytes.
		/// </summary>
		internal unsafe static void ghk(uint** _Where, int _Off)
		{
			*(int*)_Where += _Off << 2;
		}

		/// <summary>
		/// Moves the bytes of [_First, _Last) to _Dest with memmove, which allows overlapping
		/// ranges, and returns the address just past the copied data; the allocator argument is not
		/// read.
		/// </summary>
		internal unsafe static uint* ghl(uint* _First, uint* _Last, uint* _Dest, std.ko* _Al)
		{
		    int byteCount = (int)((byte*)_Last - (byte*)_First);
		    memmove(_Dest, _First, (uint)byteCount);
		    // (byteCount >> 2) * 4 keeps whole 4-byte elements, so a 12-byte span returns _Dest +
		    // 12.
		    return (uint*)((byteCount >> 2) * 4 + (int)_Dest);
		}

		/// <summary>
		/// Reads the first pointer word of self and passes it, together with value, to giz; giz's
		/// result is returned unchanged.
		/// </summary>
		internal unsafe static std.yt* ghm(std.fe* self, std.akt* value)
		{
		    std.yt* head = *(std.yt**)self;
		    return giz((std.yu*)self, head, value);
		}

		internal unsafe static BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint* ghn(BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint* _Arg)
		{
		    return _Arg;
		}

		/// <summary>
		/// The first parameter is ignored; copying from source into _Ptr is handed to imn.
		/// </summary>
		internal unsafe static void gho(std.xm* unused, BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint* _Ptr, BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint* source)
		{
		    imn(_Ptr, source);
		}

		internal unsafe static BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* ghp(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _Arg)
		{
		    return _Arg;
		}

		internal unsafe static void ghq(std.xu* unused, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _Ptr, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* source)
		{
		    iiq(_Ptr, source);
		}

		internal unsafe static BravaZa.GeoCAD.Types.Vertex3D* ghs(BravaZa.GeoCAD.Types.Vertex3D* _Arg)
		{
		    return _Arg;
		}

		/// <summary>
		/// Passes the address held in self's second word and value to gjl, then advances that word
		/// by one 160-byte slot so the next call writes after it. No capacity check is made here,
		/// so room for one more slot must already exist.
		/// </summary>
		internal unsafe static void ghu(std.afx* self, BravaZa.GeoCAD.LineType.Symbol* value)
		{
		    gjl(*(BravaZa.GeoCAD.LineType.Symbol**)((byte*)self + 4), value);
			*(int*)((byte*)self + 4) += 160;
		}

		internal unsafe static BravaZa.GeoCAD.Types.Vertex2D* ghv(BravaZa.GeoCAD.Types.Vertex2D* _Ptr)
		{
		    return _Ptr;
		}

		/// <summary>
		/// The first parameter is ignored; the work on _Ptr is done by grk.
		/// </summary>
		internal unsafe static void ghw(std.ack* unused, BravaZa.GeoCAD.Types.Vertex2D* _Ptr)
		{
		    grk(_Ptr);
		}

		internal unsafe static void ghx(std.ua* unused, BravaZa.String* _Ptr)
		{
		    gyg(_Ptr);
		}

		internal unsafe static BravaZa.GeoCAD.Types.Vertex2D* ghy(BravaZa.GeoCAD.Types.Vertex2D* _Arg)
		{
			return _Arg;
		}

		/// <summary>
		/// Calls cut on each 4-byte slot from _First up to, but not including, _Last; an empty
		/// range makes no call. _Last must be reachable from _First in 4-byte steps, because the
		/// loop only ends on exact equality.
		/// </summary>
		internal unsafe static void gia(std.ou* _First, std.ou* _Last)
		{
		    if (_First != _Last)
		    {
		        do
		        {
		            cut(_First);
		            _First = (std.ou*)((byte*)_First + 4);
		        }
		        while (_First != _Last);
		    }
		}

		internal static BravaZa.GeoCAD.Project** gib(BravaZa.GeoCAD.Project** _Ptr)
		{
			return _Ptr;
		}

		internal unsafe static std.zd* gic(std.zd* _Arg)
		{
		    return _Arg;
		}

		/// <summary>
		/// Exchange: writes the word at _New_val into _Val and returns the word it replaced, so the
		/// caller gets the old pointer back.
		/// </summary>
		internal unsafe static int* gid(int** _Val, void** _New_val)
		{
		    int previous = *(int*)_Val;
		    *(int*)_Val = *(int*)_New_val;
		    return (int*)previous;
		}

		/// <summary>
		/// Fills self's three words from the words at first, last and end; _Val1 is not read.
		/// </summary>
		internal unsafe static std.abw* gie(std.abw* self, std._One_then_variadic_args_t unused, std.zd* _Val1, int** first, int** last, int** end)
		{
		    *(int*)self = *(int*)first;
		    *(int*)((byte*)self + 4) = *(int*)last;
		    *(int*)((byte*)self + 8) = *(int*)end;
		    return self;
		}

		/// <summary>
		/// Copies the second word into the first and returns it, so afterwards both words hold the
		/// same address.
		/// </summary>
		internal unsafe static std.ou* gif(std.anm* self)
		{
		    int last = *(int*)((byte*)self + 4);
		    *(int*)(byte*)self = last;
		    return (std.ou*)last;
		}

		/// <summary>
		/// Sets self's first two words to _Dest, giving a range that starts and ends at the same
		/// place.
		/// </summary>
		internal unsafe static std.anm* gfo(std.anm* self, std.ou* _Dest)
		{
		    *(std.ou**)self = _Dest;
		    *(std.ou**)((byte*)self + 4) = _Dest;
		    return self;
		}

		/// <summary>
		/// Moves three pointer words from _Right into self and zeros each one in _Right, so only
		/// self keeps the pointers. Each word is read before it is cleared, so when self and _Right
		/// are the same object, the final writes restore the original values.
		/// </summary>
		internal unsafe static std.qn* cvi(std.qn* self, std.qn* _Right)
		{
		    std.ou* _Myend = *(std.ou**)((byte*)_Right + 8);
		    *(int*)((byte*)_Right + 8) = 0;
		    std.ou* _Mylast = *(std.ou**)((byte*)_Right + 4);
		    *(int*)((byte*)_Right + 4) = 0;
		    std.ou* _Myfirst = *(std.ou**)_Right;
		    *(int*)_Right = 0;
		    *(std.ou**)self = _Myfirst;
		    *(std.ou**)((byte*)self + 4) = _Mylast;
		    *(std.ou**)((byte*)self + 8) = _Myend;
		    return self;
		}

		/// <summary>
		/// Stores the three pointers in order at offsets 0, 4 and 8 of self.
		/// </summary>
		internal unsafe static std.afs* fbw(std.afs* self, int* _First, int* _Last, int* _End)
		{
		    *(int**)self = _First;
		    *(int**)((byte*)self + 4) = _Last;
		    *(int**)((byte*)self + 8) = _End;
		    return self;
		}

		internal static std.ou** gig(std.ou** _Arg)
		{
			return _Arg;
		}

		internal static void** gih(void** _Arg)
		{
			return _Arg;
		}

		/// <summary>
		/// Splits two adjacent ranges [_First,_Mid) and [_Mid,_Last), of _Count1 and _Count2 4-byte
		/// elements, into four parts and recurses through gag. The shorter (or equal) range is
		/// halved, and gjt or gjw finds the matching cut in the other range. gko joins the middle
		/// parts and returns _End, the new boundary between the two gag calls. Example: with counts
		/// 5 and 8, half is 2; if gjt returns _Mid + 12 bytes, then secondCount is 3, gko gets 3
		/// and 3, and the gag calls get (2,3) and (3,5).
		/// </summary>
		internal unsafe static void gin(std.ou* _First, std.ou* _Mid, std.ou* _Last, int _Count1, int _Count2, std.ou* _Temp_ptr, int _Capacity, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.au.__l2.cx _Pred)
		{
		    if (_Count1 <= _Count2)
		    {
		        int half = _Count1 >> 1;
		        // half * 4 converts an element count into a byte offset from _First.
		        std.ou* firstCut = (std.ou*)(half * 4 + (int)_First);
		        std.ou* secondCut = gjt(_Mid, _Last, firstCut, _Pred);
		        // The byte distance shifted right by 2 gives the number of 4-byte elements between
		        // _Mid and secondCut.
		        int secondCount = (int)((byte*)secondCut - (byte*)_Mid >> 2);
		        std.ou* _End = gko(firstCut, _Mid, secondCut, _Count1 - half, secondCount, _Temp_ptr, _Capacity);
		        gag(_First, firstCut, _End, half, secondCount, _Temp_ptr, _Capacity, _Pred);
		        gag(_End, secondCut, _Last, _Count1 - half, _Count2 - secondCount, _Temp_ptr, _Capacity, _Pred);
		    }
		    else
		    {
		        int half = _Count2 >> 1;
		        std.ou* secondCut = (std.ou*)(half * 4 + (int)_Mid);
		        std.ou* firstCut = gjw(_First, _Mid, secondCut, _Pred);
		        int firstCount = (int)((byte*)firstCut - (byte*)_First >> 2);
		        std.ou* _End = gko(firstCut, _Mid, secondCut, _Count1 - firstCount, half, _Temp_ptr, _Capacity);
		        gag(_First, firstCut, _End, firstCount, half, _Temp_ptr, _Capacity, _Pred);
		        gag(_End, secondCut, _Last, _Count1 - firstCount, _Count2 - half, _Temp_ptr, _Capacity, _Pred);
		    }
		}

		/// <summary>
		/// Returns self with no fields written; the tag argument is not read.
		/// </summary>
		internal unsafe static std.my* gio(std.my* self, std._Exact_args_t unused)
		{
		    return self;
		}

		internal unsafe static std.anp* gip(std.anp* self, std.eg* _Arg)
		{
		    *(std.eg**)self = _Arg;
		    return self;
		}

		/// <summary>
		/// Returns the pointer held in the first word of _Tuple, the word that ggs writes.
		/// </summary>
		internal unsafe static std.eg* gir(std.akf* _Tuple)
		{
		    return *(std.eg**)_Tuple;
		}

		internal unsafe static std.anq* gis(std.anq* self, std.eg* _Arg)
		{
		    *(std.eg**)self = _Arg;
		    return self;
		}

		internal unsafe static std.eg* giu(std.akg* _Tuple)
		{
		    return *(std.eg**)_Tuple;
		}

		internal unsafe static std._Unused_parameter* giv(std._Unused_parameter* self, std.ep* unused)
		{
		    return self;
		}

		/// <summary>
		/// Only the sbyte at _Val is read, and the four by-value parameters are ignored. Since any
		/// sbyte fits in -128..127, the result is true.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		internal unsafe static bool giw(sbyte* _Val, std.ep unused1, std.ep unused2, std._Unused_parameter unused3, std.ej unused4)
		{
		    sbyte value = *_Val;
		    int inRange;
		    if (-128 <= value && value <= 127)
		    {
		        inRange = 1;
		    }
		    else
		    {
		        inRange = 0;
		    }
		    return inRange != 0;
		}

		internal static std.akt* giy(std.akt* _Arg)
		{
			return _Arg;
		}

		internal static void* gja(sbyte* _It)
		{
			return _It;
		}

		internal unsafe static BravaZa.GeoCAD.LineType.Symbol* gjb(BravaZa.GeoCAD.LineType.Symbol* _Arg)
		{
		    return _Arg;
		}

		/// <summary>
		/// The first parameter is unused; gjl receives both addresses and does the copy.
		/// </summary>
		internal unsafe static void gjc(std.tn* unused, BravaZa.GeoCAD.LineType.Symbol* _Ptr, BravaZa.GeoCAD.LineType.Symbol* source)
		{
		    gjl(_Ptr, source);
		}

		internal static void* gjd(BravaZa.GeoCAD.Types.Vertex2D* _It)
		{
			return _It;
		}

		internal static void* gje(BravaZa.String* _It)
		{
			return _It;
		}

		/// <summary>
		/// Calls cut on one slot, the single-element form of the loop in gia.
		/// </summary>
		internal unsafe static void gjg(std.ou* _Obj)
		{
		    cut(_Obj);
		}

		internal static int** gjh(int** _Arg)
		{
			return _Arg;
		}

		internal static std.anf* gji(std.anf* _Arg)
		{
			return _Arg;
		}

		/// <summary>
		/// Exchange on a slot pointer: stores the word from _New_val into _Val and returns the
		/// previous pointer.
		/// </summary>
		internal unsafe static std.ou* gjj(std.ou** _Val, void** _New_val)
		{
		    std.ou* result = *(std.ou**)_Val;
		    *(int*)_Val = *(int*)_New_val;
		    return result;
		}

		internal unsafe static std.aas* gjk(std.aas* self, std._One_then_variadic_args_t unused, std.xy* _Val1, std.ou** first, std.ou** last, std.ou** end)
		{
		    *(int*)self = *(int*)first;
		    *(int*)((byte*)self + 4) = *(int*)last;
		    *(int*)((byte*)self + 8) = *(int*)end;
		    return self;
		}

		internal unsafe static std.aec* ewy(std.aec* self, std.ou* _First, std.ou* _Last, std.ou* _End)
		{
		    *(std.ou**)self = _First;
		    *(std.ou**)((byte*)self + 4) = _Last;
		    *(std.ou**)((byte*)self + 8) = _End;
		    return self;
		}

		/// <summary>
		/// Reads self's first word as an unsigned value and calls fyx only when it is nonzero, so a
		/// zero word makes no call.
		/// </summary>
		internal unsafe static void gjn(std.ans* self)
		{
		    uint _Len = (uint)(*(int*)self);
		    if (_Len != 0U)
		    {
		        fyx(_Len);
		    }
		}

		/// <summary>
		/// Gets a buffer from fcu and sets the first two words to its start and the third to start
		/// + _Newcapacity * 40, one 40-byte slot per element. For capacity 3, the third word lands
		/// 120 bytes past the start. Earlier pointers in self are overwritten here, not released.
		/// </summary>
		internal unsafe static void gjo(std.te* self, uint _Newcapacity)
		{
		    BravaZa.GeoCAD.BitmapBrush.Raster* buffer = fcu((std.zm*)self, _Newcapacity);
		    *(BravaZa.GeoCAD.BitmapBrush.Raster**)self = buffer;
		    *(BravaZa.GeoCAD.BitmapBrush.Raster**)((byte*)self + 4) = buffer;
		    *(int*)((byte*)self + 8) = (int)_Newcapacity * 40 + (int)buffer;
		}

		internal unsafe static std.anf* imi(std.amv* self)
		{
			return (std.anf*)self;
		}

		/// <summary>
		/// Same setup for 4-byte slots: the buffer comes from gjr, and capacity 10 puts the third
		/// word 40 bytes past the start.
		/// </summary>
		internal unsafe static void gjp(std.amv* self, uint _Newcapacity)
		{
		    BravaZa.GeoCAD.LineType.SymbolGeometry** buffer = gjr((std.anf*)self, _Newcapacity);
		    *(BravaZa.GeoCAD.LineType.SymbolGeometry***)self = buffer;
		    *(BravaZa.GeoCAD.LineType.SymbolGeometry***)((byte*)self + 4) = buffer;
		    *(int*)((byte*)self + 8) = (int)_Newcapacity * 4 + (int)buffer;
		}

		internal unsafe static std.anf* gjq(std.anf* self, std.anf* _Al)
		{
		    return self;
		}

		internal unsafe static std.anf* imj(std.anh* self)
		{
			return (std.anf*)self;
		}

		internal unsafe static BravaZa.GeoCAD.LineType.SymbolGeometry** gjr(std.anf* self, uint _Count)
		{
		    if (_Count > 1073741823U)
		    {
		        ccq();
		    }
		    uint byteCount = _Count * 4U;
		    void* result;
		    if (byteCount >= 4096U)
		    {
		        result = ccd(byteCount);
		    }
		    else if (byteCount != 0U)
		    {
		        result = @new(byteCount);
		    }
		    else
		    {
		        result = null;
		    }
		    return (BravaZa.GeoCAD.LineType.SymbolGeometry**)result;
		}

		internal unsafe static std.ou* gju(std.ou** _It)
		{
			return *(std.ou**)_It;
		}

		/// <summary>
		/// Uses cut points the caller has already found. gko gets [_Firstn,_Mid) and [_Mid,_Lastn)
		/// with counts remaining and _Count2n, and the _End it returns divides the two gag calls.
		/// Example: with _Count1 = 6 and _Count1n = 2, remaining is 4.
		/// </summary>
		internal unsafe static void gjv(std.ou* _First, std.ou* _Mid, std.ou* _Last, int _Count1, int _Count2, std.ou* _Temp_ptr, int _Capacity, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.au.__l2.cx _Pred, std.ou* _Firstn, std.ou* _Lastn, int _Count1n, int _Count2n)
		{
		    int remaining = _Count1 - _Count1n;
		    std.ou* _End = gko(_Firstn, _Mid, _Lastn, remaining, _Count2n, _Temp_ptr, _Capacity);
		    gag(_First, _Firstn, _End, _Count1n, _Count2n, _Temp_ptr, _Capacity, _Pred);
		    gag(_End, _Lastn, _Last, remaining, _Count2 - _Count2n, _Temp_ptr, _Capacity, _Pred);
		}

		internal static std.akf* gjx(std.akf* _Arg)
		{
			return _Arg;
		}

		internal static std.akg* gjy(std.akg* _Arg)
		{
			return _Arg;
		}

		internal unsafe static void gjz(std.ko* unused, uint* _Ptr, uint* source)
		{
		    *(int*)_Ptr = *(int*)source;
		}

		internal unsafe static void gka(std.yu* unused, std.akt* _Ptr, std.akt* source)
		{
		    gkg(_Ptr, source);
		}

		/// <summary>
		/// Passes the range and destination to gkp, with self given as the allocator argument.
		/// </summary>
		internal unsafe static BravaZa.GeoCAD.BitmapBrush.Raster* gkb(std.te* self, BravaZa.GeoCAD.BitmapBrush.Raster* _First, BravaZa.GeoCAD.BitmapBrush.Raster* _Last, BravaZa.GeoCAD.BitmapBrush.Raster* _Dest)
		{
		    return gkp(_First, _Last, _Dest, (std.zm*)self);
		}

		internal static std.xy* gkc(std.xy* _Arg)
		{
			return _Arg;
		}

		/// <summary>
		/// Zeros all three words of self; _Val1 is not stored.
		/// </summary>
		internal unsafe static std.anh* gkd(std.anh* self, std._One_then_variadic_args_t unused, std.anf* _Val1)
		{
		    *(int*)self = 0;
		    *(int*)((byte*)self + 4) = 0;
		    *(int*)((byte*)self + 8) = 0;
		    return self;
		}

		internal unsafe static BravaZa.GeoCAD.LineType.SymbolGeometry** gke(std.amv* self, BravaZa.GeoCAD.LineType.SymbolGeometry** _First, BravaZa.GeoCAD.LineType.SymbolGeometry** _Last, BravaZa.GeoCAD.LineType.SymbolGeometry** _Dest)
		{
		    return gkq(_First, _Last, _Dest, (std.anf*)self);
		}

		internal unsafe static std.ann* gki(std.ann* self)
		{
		    *(int*)self = 0;
		    *(int*)((byte*)self + 4) = 0;
		    *(int*)((byte*)self + 8) = 0;
		    return self;
		}

		/// <summary>
		/// Calls dov only when self's first word is nonzero, in the same way gjn calls fyx.
		/// </summary>
		internal unsafe static void gkj(std.anu* self)
		{
		    uint _Len = (uint)(*(int*)self);
		    if (_Len != 0U)
		    {
		        dov(_Len);
		    }
		}

		internal static std.zm* gkk(std.zm* self, std.zm* _Al)
		{
			return self;
		}

		/// <summary>
		/// Moves one NtvSectionPoint pointer from source to _Obj and zeros source, so only _Obj
		/// holds it; _Obj's previous content is overwritten without being read.
		/// </summary>
		internal unsafe static void gkl(std.ou* _Obj, std.ou* source)
		{
		    BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* point = *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)source;
		    *(int*)source = 0;
		    *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)_Obj = point;
		}

		/// <summary>
		/// The body is empty, so calling this has no effect on the range.
		/// </summary>
		internal unsafe static void gkm(std.ou** _First, std.ou** _Last)
		{
		}

		internal unsafe static void gkn(std.ou** _It, std.ou** _UIt)
		{
		    *(int*)_It = *(int*)_UIt;
		}

		/// <summary>
		/// Same byte move as ghl, for pointer-sized elements: it returns _Dest plus the whole
		/// number of 4-byte slots copied.
		/// </summary>
		internal unsafe static BravaZa.GeoCAD.LineType.SymbolGeometry** gkq(BravaZa.GeoCAD.LineType.SymbolGeometry** _First, BravaZa.GeoCAD.LineType.SymbolGeometry** _Last, BravaZa.GeoCAD.LineType.SymbolGeometry** _Dest, std.anf* _Al)
		{
		    int byteCount = (int)((byte*)_Last - (byte*)_First);
		    memmove(_Dest, _First, (uint)byteCount);
		    return (BravaZa.GeoCAD.LineType.SymbolGeometry**)((byteCount >> 2) * 4 + (int)_Dest);
		}

		internal unsafe static BravaZa.GeoCAD.LineType.SymbolGeometry** gkr(BravaZa.GeoCAD.LineType.SymbolGeometry*** _It)
		{
			return *_It;
		}

		internal unsafe static std.acg* gks(std.acg* self, std._One_then_variadic_args_t unused, std.zm* _Val1)
		{
		    *(int*)self = 0;
		    *(int*)((byte*)self + 4) = 0;
		    *(int*)((byte*)self + 8) = 0;
		    return self;
		}

		/// <summary>
		/// Copies the second word into the first and returns it, as gif does for another element
		/// type.
		/// </summary>
		internal unsafe static BravaZa.GeoCAD.LineType.SymbolGeometry** gkt(std.anv* self)
		{
		    int last = *(int*)((byte*)self + 4);
		    *(int*)(byte*)self = last;
		    return (BravaZa.GeoCAD.LineType.SymbolGeometry**)last;
		}

		internal unsafe static void gku(std.anv* self)
		{
		}

		/// <summary>
		/// The third word stores the allocator pointer _Al_, not an end address.
		/// </summary>
		internal unsafe static std.anv* gkv(std.anv* self, BravaZa.GeoCAD.LineType.SymbolGeometry** _Dest, std.anf* _Al_)
		{
		    *(BravaZa.GeoCAD.LineType.SymbolGeometry***)self = _Dest;
		    *(BravaZa.GeoCAD.LineType.SymbolGeometry***)((byte*)self + 4) = _Dest;
		    *(std.anf**)((byte*)self + 8) = _Al_;
		    return self;
		}

		/// <summary>
		/// Rotates the range so that [_Mid,_Last) comes before [_First,_Mid), using three in-place
		/// reversals by glc: each part, then the whole. It returns _First plus the length of the
		/// second part, which is the new position of the old first element. Example: A B | C D E
		/// becomes B A | E D C, then C D E A B, and the result is _First + 12 bytes, pointing at A.
		/// An empty part returns early with nothing moved.
		/// </summary>
		internal unsafe static std.ou* gkw(std.ou* _First, std.ou* _Mid, std.ou* _Last)
		{
		    if (_First == _Mid)
		    {
		        return _Last;
		    }
		    if (_Mid == _Last)
		    {
		        return _First;
		    }
		    glc(_First, _Mid);
		    glc(_Mid, _Last);
		    glc(_First, _Last);
		    return (std.ou*)(((byte*)_Last - (byte*)_Mid >> 2) * 4 + (int)_First);
		}

		/// <summary>
		/// Passes the address in self's second word and value to gli, then advances that word by
		/// one 40-byte Raster slot; there is no capacity check.
		/// </summary>
		internal unsafe static void gkx(std.akz* self, BravaZa.GeoCAD.BitmapBrush.Raster* value)
		{
		    gli(*(BravaZa.GeoCAD.BitmapBrush.Raster**)((byte*)self + 4), value);
			*(int*)((byte*)self + 4) += 40;
		}

		internal static BravaZa.GeoCAD.LineType.SymbolGeometry** gky(BravaZa.GeoCAD.LineType.SymbolGeometry** _Ptr)
		{
			return _Ptr;
		}

		/// <summary>
		/// Unlike gkq, the returned end is _Dest plus the exact byte count, without rounding to
		/// whole elements.
		/// </summary>
		internal unsafe static BravaZa.GeoCAD.LineType.SymbolGeometry** gkz(BravaZa.GeoCAD.LineType.SymbolGeometry** _First, BravaZa.GeoCAD.LineType.SymbolGeometry** _Last, BravaZa.GeoCAD.LineType.SymbolGeometry** _Dest)
		{
		    uint byteCount = (uint)((byte*)_Last - (byte*)_First);
		    memmove(_Dest, _First, byteCount);
		    return (BravaZa.GeoCAD.LineType.SymbolGeometry**)((int)byteCount + (int)_Dest);
		}

		internal unsafe static BravaZa.GeoCAD.LineType.SymbolGeometry** gla(BravaZa.GeoCAD.LineType.SymbolGeometry*** _Val)
		{
			return *_Val;
		}

		/// <summary>
		/// Reverses [_First,_Last) in place by swapping from both ends inward. back is stepped down
		/// before each swap because _Last is one past the end. With an odd count the loop stops
		/// when the pointers meet after the decrement, so the middle slot stays put; with an even
		/// count they meet after the increment.
		/// </summary>
		internal unsafe static void glc(std.ou* _First, std.ou* _Last)
		{
		    std.ou* front = _First;
		    std.ou* back = _Last;
		    if (_First != _Last)
		    {
		        do
		        {
		            back = (std.ou*)((byte*)back - 4);
		            if (front == back)
		            {
		                break;
		            }
		            BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* held = *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)front;
		            *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)front = *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)back;
		            *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)back = held;
		            front = (std.ou*)((byte*)front + 4);
		        }
		        while (front != back);
		    }
		}

		internal unsafe static void gld(std.ou** _It, std.ou** _UIt)
		{
		    *(int*)_It = *(int*)_UIt;
		}

		internal unsafe static BravaZa.GeoCAD.BitmapBrush.Raster* gle(BravaZa.GeoCAD.BitmapBrush.Raster* _Arg)
		{
		    return _Arg;
		}

		internal unsafe static void glf(std.zm* unused, BravaZa.GeoCAD.BitmapBrush.Raster* _Ptr, BravaZa.GeoCAD.BitmapBrush.Raster* source)
		{
		    gli(_Ptr, source);
		}

		internal unsafe static BravaZa.GeoCAD.LineType.SymbolGeometry** glg(BravaZa.GeoCAD.LineType.SymbolGeometry** _Arg)
		{
		    return _Arg;
		}

		internal unsafe static void glh(std.anf* unused, BravaZa.GeoCAD.LineType.SymbolGeometry** _Ptr, BravaZa.GeoCAD.LineType.SymbolGeometry** source)
		{
		    *(int*)_Ptr = *(int*)source;
		}

		/// <summary>
		/// Swaps the pointers held in two slots through a temporary; glj, gll and glm all do the
		/// same swap.
		/// </summary>
		internal unsafe static void glj(std.ou* _Left, std.ou* _Right)
		{
		    BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* held = *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)_Left;
		    *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)_Left = *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)_Right;
		    *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)_Right = held;
		}

		internal static void* glk(BravaZa.GeoCAD.LineType.SymbolGeometry** _It)
		{
			return _It;
		}

		internal unsafe static void gll(std.ou* _Left, std.ou* _Right)
		{
		    BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* held = *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)_Left;
		    *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)_Left = *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)_Right;
		    *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)_Right = held;
		}

		internal unsafe static void glm(std.ou* self, std.ou* _Right)
		{
		    BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* held = *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)self;
		    *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)self = *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)_Right;
		    *(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**)_Right = held;
		}

		/// <summary>
		/// The same swap written directly on NtvSectionPoint** parameters; glq repeats it.
		/// </summary>
		internal unsafe static void gln(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint** _Left, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint** _Right)
		{
		    BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* held = *_Left;
		    *_Left = *_Right;
		    *_Right = held;
		}

		/// <summary>
		/// Empty body: both arguments are ignored, as they are in glp.
		/// </summary>
		internal static void glo(std.xx* _Left, std.xx* _Right)
		{
		}

		internal static void glp(std.xx* _Left, std.xx* _Right)
		{
		}

		internal unsafe static void glq(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint** _Left, BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint** _Right)
		{
		    BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* held = *_Left;
		    *_Left = *_Right;
		    *_Right = held;
		}

		internal static std.xx* glr(std.xx* _Arg)
		{
			return _Arg;
		}

		internal unsafe static BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint** gls(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint** _Arg)
		{
		    return _Arg;
		}

		internal unsafe static void* glu(BravaZa.GeoCAD.BlockGeometryDef* self, uint flags)
		{
		    gud(self);
		    if ((flags & 1U) != 0U)
		    {
		        @delete(self, 56U);
		    }
		    return self;
		}

		/// <summary>
		/// Hands self to gya as a ManagedBridge pointer.
		/// </summary>
		internal unsafe static void glz(BravaZa.GeoCAD.Models.WinManagedBridge* self)
		{
		    gya((BravaZa.GeoCAD.ManagedBridge*)self);
		}

		/// <summary>
		/// Reads the managed command stored at self + 4. When its runtime type is exactly
		/// GeometrySelector, it returns QuerySelectGeometry(geometry); any other type, including a
		/// subclass of GeometrySelector, gets true, because == on Type matches the exact type only.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		internal unsafe static bool gmc(BravaZa.GeoCAD.Commands.WindowsManagedCommand* self, BravaZa.GeoCAD.Geometry* geometry)
		{
		    Type selectorType = typeof(BravaZa.GeoCAD.Commands.GeometrySelector);
		    BravaZa.GeoCAD.Commands.WindowsManagedCommand* managedCommand = (BravaZa.GeoCAD.Commands.WindowsManagedCommand*)((byte*)self + 4);
		    if (cbs((lg*)managedCommand).GetType() == selectorType)
		    {
		        return ((BravaZa.GeoCAD.Commands.GeometrySelector)(object)gmf((lg*)managedCommand)).QuerySelectGeometry(geometry);
		    }
		    return true;
		}

		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		internal unsafe static bool gmd(std.mg* self, std.mg* _Right)
		{
		    return *(int*)self == *(int*)_Right;
		}

		internal unsafe static void gme(std.pj* self)
		{
		    std.ph* end = *(std.ph**)((byte*)self + 4);
		    std.ph* current = *(std.ph**)self;
		    if (current != end)
		    {
		        do
		        {
		            uint block = (uint)(*(int*)((byte*)current + 4));
		            if (block != 0U)
		            {
		                cei(block);
		            }
		            current = (std.ph*)((byte*)current + 8);
		        }
		        while (current != end);
		    }
		    *(int*)((byte*)self + 4) = *(int*)self;
		}

		/// <summary>
		/// The first 8 bytes of self hold an IntPtr made by GCHandle.ToIntPtr. GCHandle.FromIntPtr
		/// rejects a zero value. The handle is read here and not freed.
		/// </summary>
		[System.Security.SecuritySafeCritical]
		internal unsafe static BravaZa.GeoCAD.Commands.AbstractCommand gmf(lg* self)
		{
			System.Runtime.InteropServices.GCHandle gchandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(*(nint*)self);
			// The cast throws InvalidCastException if the target is not an AbstractCommand, and a
			// null target becomes null.
			return (BravaZa.GeoCAD.Commands.AbstractCommand)gchandle.Target;
		}

		/// <summary>
		/// Allocates a second normal GCHandle to the same object as source's handle and stores its
		/// IntPtr in self. Source's handle stays allocated, so the two handles must be freed
		/// separately.
		/// </summary>
		[System.Runtime.CompilerServices.SpecialName]
		internal unsafe static ok* cya(ok* self, ok* source)
		{
		    System.Runtime.InteropServices.GCHandle gchandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new IntPtr(*(int*)source));
		    *(void**)self = System.Runtime.InteropServices.GCHandle.ToIntPtr(System.Runtime.InteropServices.GCHandle.Alloc(gchandle.Target)).ToPointer();
		    return self;
		}

		/// <summary>
		/// Allocates a normal GCHandle for t, which keeps t reachable until the handle is freed,
		/// and writes its IntPtr into self's first word without freeing whatever was there.
		/// </summary>
		internal unsafe static ok* cya(ok* self, BravaZa.GeoCAD.Interfaces.IOpenFileAction t)
		{
		    System.Runtime.InteropServices.GCHandle gchandle = System.Runtime.InteropServices.GCHandle.Alloc(t);
		    *(void**)self = System.Runtime.InteropServices.GCHandle.ToIntPtr(gchandle).ToPointer();
		    return self;
		}

		/// <summary>
		/// Returns the second pointer word of self; gmh returns the first.
		/// </summary>
		internal unsafe static BravaZa.GeoCAD.Project** gmg(std.se* self)
		{
		    return *(BravaZa.GeoCAD.Project***)((byte*)self + 4);
		}

		internal unsafe static BravaZa.GeoCAD.Project** gmh(std.se* self)
		{
			return *(BravaZa.GeoCAD.Project***)self;
		}

		/// <summary>
		/// Checked element access. The count is the byte span between the first two words divided
		/// by 4, and a _Pos at or past it calls gmz. With 5 elements, _Pos 4 passes and _Pos 5
		/// reaches gmz.
		/// </summary>
		internal unsafe static BravaZa.GeoCAD.BlockGeometryDef** gmi(std.sh* self, uint _Pos)
		{
			BravaZa.GeoCAD.BlockGeometryDef** _Mybegin = *(BravaZa.GeoCAD.BlockGeometryDef***)self;
			BravaZa.GeoCAD.BlockGeometryDef** _Myend = *(BravaZa.GeoCAD.BlockGeometryDef***)((byte*)self + 4);
		    if ((uint)((byte*)_Myend - (byte*)_Mybegin >> 2) <= _Pos)
		    {
		        gmz();
		    }
		    return _Mybegin + _Pos;
		}

		/// <summary>
		/// Unchecked form of gmi: the address is formed without comparing _Pos to the element
		/// count.
		/// </summary>
		internal unsafe static BravaZa.GeoCAD.BlockGeometryDef** gmj(std.sh* self, uint _Pos)
		{
		    return *(BravaZa.GeoCAD.BlockGeometryDef***)self + _Pos;
		}

		internal unsafe static BravaZa.GeoCAD.BlockGeometryDef** gmk(std.sh* self)
		{
		    return *(BravaZa.GeoCAD.BlockGeometryDef***)((byte*)self + 4);
		}

		internal unsafe static BravaZa.GeoCAD.BlockGeometryDef** gml(std.sh* self)
		{
		    return *(BravaZa.GeoCAD.BlockGeometryDef***)self;
		}

		/// <summary>
		/// Writes self's second word into result and returns result; gmn does the same with the
		/// first word.
		/// </summary>
		internal unsafe static std.mf* gmm(std.sh* self, std.mf* result)
		{
		    *(int*)result = *(int*)((byte*)self + 4);
		    return result;
		}

		internal unsafe static std.mf* gmn(std.sh* self, std.mf* result)
		{
		    *(int*)result = *(int*)self;
		    return result;
		}

		/// <summary>
		/// Passes the arguments straight to gmq.
		/// </summary>
		internal unsafe static void gmp(std.sh* self, BravaZa.GeoCAD.BlockGeometryDef** _Val)
		{
		    gmq(self, _Val);
		}

		/// <summary>
		/// Sets the second word equal to the first, making the range empty without touching the
		/// slots it covered.
		/// </summary>
		internal unsafe static void gms(std.jw* self)
		{
		    *(int*)((byte*)self + 4) = *(int*)self;
		}

		/// <summary>
		/// True when self's first two words are equal, meaning the range they bound holds no
		/// elements.
		/// </summary>
		[return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
		internal unsafe static bool gmt(std.ox* self)
		{
		    return *(int*)self == *(int*)((byte*)self + 4);
		}

		/// <summary>
		/// Stores _Ptr as the iterator's only word; container is not read.
		/// </summary>
		internal unsafe static std.mf* gmu(std.mf* self, BravaZa.GeoCAD.BlockGeometryDef** _Ptr, std._Container_base0* container)
		{
		    *(BravaZa.GeoCAD.BlockGeometryDef***)self = _Ptr;
		    return self;
		}

		/// <summary>
		/// Empty body: neither argument is read or changed.
		/// </summary>
		internal unsafe static void gmv(std.mg* self, std.mg* _Right)
		{
		}
}
