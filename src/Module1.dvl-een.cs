/*
 * Static helpers that work on raw memory: they allocate element blocks with overflow caps, walk
 * ranges at fixed strides and call a per-element routine, read, write or move a pointer field
 * stored in the first four bytes of a small holder, and do plane geometry on `Vertex2D`/`Vertex3D`
 * values. Pointers are stored and read as 32-bit ints at fixed byte offsets, so these helpers need
 * 32-bit addresses. Every allocator follows the same three-way choice: null for zero bytes, `ccd`
 * from 4096 bytes upward, `@new` below that. Many one-line members return the incoming address
 * unchanged under another pointer type. The geometry routines include a midpoint, a parallel
 * offset line, a winding-number containment test and a rounded world-to-screen transform.
 */
using System;
using System.Runtime.InteropServices;

internal unsafe partial class Module1
{
    /// <summary>
    /// Calls `gst` on each 512-byte element from `_First` up to but not including `_Last`; `This`
    /// is not used.
    /// </summary>
    internal static void dvl(
      std.rm* This,
      BravaZa.GeoCAD.CoordinateReferenceSystem* _First,
      BravaZa.GeoCAD.CoordinateReferenceSystem* _Last)
    {
        // The loop only stops on equality, so `_Last - _First` must be a whole multiple of 512
        // bytes; equal pointers mean no calls.
        for (byte* current = (byte*)_First; current != (byte*)_Last; current += 512)
            gst((BravaZa.GeoCAD.CoordinateReferenceSystem*)current);
    }

    /// <summary>
    /// Moves the stored 32-bit position by `_Off` bytes and returns the same holder, so calls can
    /// be chained.
    /// </summary>
    internal static std.bz*
      dvn(std.bz* This, int _Off)
    {
        *(int*)This = *(int*)This + _Off;
        return This;
    }

    /// <summary>
    /// Maps the bits of `_Mode` onto a second flag set: bit 1 clears the 4 that is otherwise the
    /// base, bit 2 being clear adds 2, bit 8 adds 8, and bit 4 adds 16.
    /// </summary>
    internal static int dvo(int _Mode)
    {
        int num1 = 0;
        // Example: `_Mode` 1 gives 0 here, then 2 on the next line because bit 2 is clear, so the
        // result is 2; `_Mode` 2 gives 4; `_Mode` 3 gives 0.
        int num2 = (_Mode & 1) != 0 ? num1 : 4;
        int num3 = (_Mode & 2) == 0 ? num2 | 2 : num2;
        int num4 = (_Mode & 8) != 0 ? num3 | 8 : num3;
        // Example: `_Mode` 13 (bits 1, 4 and 8) gives 0 | 2 | 8 | 16 = 26.
        return (_Mode & 4) != 0 ? num4 | 16 : num4;
    }

    /// <summary>
    /// Returns the same address viewed as another type; nothing is read or written, and the other
    /// one-line casts below behave the same way.
    /// </summary>
    internal static std.yk* dvq(std.abj* This) => (std.yk*)This;

    internal static void
      dvr(
        std.rs* This,
        BravaZa.GeoCAD.Polygon3D** _First,
        BravaZa.GeoCAD.Polygon3D** _Last)
    {
    }

    internal static std.rv* ikf(std.yn* This) => (std.rv*)This;

    /// <summary>
    /// Allocates room for `Count` elements of 20 bytes each and returns it typed as `Vertex3D`.
    /// </summary>
    internal static BravaZa.GeoCAD.Types.Vertex3D* dvt(
      std.rv* This,
      uint Count)
    {
        // 214748364 × 20 = 4294967280 is the largest multiple of 20 that still fits in a `uint`,
        // so any larger count goes to `ccq` and the multiplication below never wraps.
        if (Count > 214748364U)
            ccq();
        uint Bytes = Count * 20U;
        void* block;
        // Blocks of 4096 bytes or more go through `ccd`; a zero count returns null without calling
        // either allocator.
        if (Bytes >= 4096U)
            block = ccd(Bytes);
        else
            block = Bytes == 0U ? (void*)null : @new(Bytes);

        return (BravaZa.GeoCAD.Types.Vertex3D*)block;
    }

    /// <summary>
    /// Advances the stored position by `_Off` four-byte elements; for example, `_Off` 3 adds 12
    /// bytes.
    /// </summary>
    internal static std.dj* dvv(std.dj* This, int _Off)
    {
        *(int*)This = *(int*)This + (_Off << 2);
        return This;
    }

    internal static std.sa* dvw(std.abm* This) => (std.sa*)This;

    internal static std.sa* ill(std.abm* This) => (std.sa*)This;

    /// <summary>
    /// Allocates `Count` pointer slots of 4 bytes each, using the same size split as the other
    /// allocators.
    /// </summary>
    internal static BravaZa.GeoCAD.Line3D** dvx(
      std.sa* This,
      uint Count)
    {
        // 1073741823 × 4 = 4294967292, so this cap keeps `Bytes` within 32 bits.
        if (Count > 1073741823U)
            ccq();
        uint Bytes = Count * 4U;
        void* block;
        if (Bytes >= 4096U)
            block = ccd(Bytes);
        else
            block = Bytes == 0U ? (void*)null : @new(Bytes);

        return (BravaZa.GeoCAD.Line3D**)block;
    }

    internal static std.yu* dvz(std.abo* This) => (std.yu*)This;

    internal static std.yu* ilm(std.abo* This) => (std.yu*)This;

    /// <summary>
    /// Stores the result of `ero` into the first pointer field of `This`, viewing the same object
    /// as the allocator type.
    /// </summary>
    internal static void dwa(std.fe* This)
    {
        *(std.yt**)This = ero((std.yu*)This);
    }

    internal static std.yv* dwb(std.fe* This, std.yv* proxy) => proxy;

    /// <summary>
    /// Runs `dah` on the target before copying, so `This` is emptied before `erq` fills it from
    /// `_Right`.
    /// </summary>
    internal static void dwc(std.fe* This, std.fe* _Right, std.ej allocatorTag)
    {
        dah(This);
        std.fe._Copy_tag tag = default(std.fe._Copy_tag);
        erq(This, _Right, tag);
    }

    /// <summary>
    /// Swaps the two 4-byte fields at offsets 0 and 4 between the two objects; no memory is
    /// allocated or freed.
    /// </summary>
    internal static void dwd(std.fe* This, std.fe* _Right)
    {
        int first = *(int*)This;
        *(int*)This = *(int*)_Right;
        *(int*)_Right = first;
        int size = *(int*)((byte*)This + 4);
        *(int*)((byte*)This + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)_Right + 4) = size;
    }

    /// <summary>
    /// Runs `dah` on `This` first, then swaps, so after the call `_Right` holds what `dah` left in
    /// `This`.
    /// </summary>
    internal static void dwe(std.fe* This, std.fe* _Right, std._Equal_allocators allocatorTag)
    {
        dah(This);
        dwd(This, _Right);
    }

    internal static std.yx* dwf(std.abp* This) => (std.yx*)This;

    internal static std.yy* dwg(std.abq* This) => (std.yy*)This;

    internal static std.yz* dwh(std.abr* This) => (std.yz*)This;

    internal static std.za* dwi(std.abt* This) => (std.za*)This;

    /// <summary>
    /// Releases every element of the linked structure at `p` and then returns the head to its empty
    /// state.
    /// </summary>
    internal static void dwj(std.sj* p)
    {
        // The int at `p` is the head node; the walk starts from the link stored at offset 4 of
        // that head.
        std.xb* pHead = (std.xb*)*(int*)p;
        std.xb* index = (std.xb*)*(int*)((byte*)pHead + 4);
        // A nonzero byte at offset 13 marks the stopping node, and each step follows the link at
        // offset 0. After the loop the head's three links at offsets 0, 4 and 8 point back to
        // itself and the count at `p + 4` is zeroed.
        while (*((sbyte*)index + 13) == 0)
        {
            // The value at offset 8 of the node is handed to `eru` before the node itself is
            // released.
            eru((std.xc*)p, (std.adg*)p, *(std.xb**)((byte*)index + 8));
            // The node is saved and the next link read before `erv` releases it, so the walk never
            // reads freed memory.
            std.xb* pNodeToDelete = index;
            index = (std.xb*)*(int*)index;
            erv((std.adg*)p, pNodeToDelete);
        }
        *(int*)((byte*)pHead + 4) = (int)pHead;
        *(int*)pHead = (int)pHead;
        *(int*)((byte*)pHead + 8) = (int)pHead;
        *(int*)((byte*)p + 4) = 0;
    }

    internal static std.zb* dwl(std.abv* This) => (std.zb*)This;

    internal static void
      dwm(
        std.jw* This,
        BravaZa.GeoCAD.Layer** _First,
        BravaZa.GeoCAD.Layer** _Last)
    {
    }

    internal static std.zd* dwo(std.abw* This) => (std.zd*)This;

    internal static std.zd* ilr(std.abw* This) => (std.zd*)This;

    internal static void dwp(std.ox* This, int* _First, int* _Last)
    {
    }

    /// <summary>
    /// Allocates `Count` ints, with the same 4-byte cap and the same zero and 4096-byte rules as
    /// the pointer-slot allocator.
    /// </summary>
    internal static int* dwq(std.zd* This, uint Count)
    {
        if (Count > 1073741823U)
            ccq();
        uint Bytes = Count * 4U;
        void* block;
        if (Bytes >= 4096U)
            block = ccd(Bytes);
        else
            block = Bytes == 0U ? (void*)null : @new(Bytes);

        return (int*)block;
    }

    /// <summary>
    /// Moves the stored position by `_Off` ints, so the byte change is `_Off × 4`.
    /// </summary>
    internal static std.cw* dws(std.cw* This, int _Off)
    {
        *(int*)This = *(int*)This + (_Off << 2);
        return This;
    }

    internal static std.zh* dwt(std.abz* This) => (std.zh*)This;

    internal static void
      dwu(
        std.sq* This,
        BravaZa.GeoCAD.RasterRing** _First,
        BravaZa.GeoCAD.RasterRing** _Last)
    {
    }

    internal static std.zi* dww(std.aca* This) => (std.zi*)This;

    internal static std.zi* ikq(std.sr* This) => (std.zi*)This;

    /// <summary>
    /// Passes the range and destination to `esu` with `This` viewed as the `std.zi` allocator.
    /// </summary>
    internal static void
      dwz(
        std.sr* This,
        BravaZa.GeoCAD.RasterMaskRingState* _First,
        BravaZa.GeoCAD.RasterMaskRingState* _Last,
        BravaZa.GeoCAD.RasterMaskRingState* _Dest)
    {
        esu(_First, _Last, _Dest, (std.zi*)This);
    }

    /// <summary>
    /// Returns the same limit that `dxb` enforces before multiplying by 44.
    /// </summary>
    internal static uint dxa(std.zi* allocator) => 97612893U;

    internal static BravaZa.GeoCAD.RasterMaskRingState* dxb(
      std.zi* This,
      uint Count)
    {
        // 97612893 × 44 = 4294967292, the largest product of 44 that fits in a `uint`.
        if (Count > 97612893U)
            ccq();
        uint Bytes = Count * 44U;
        void* block;
        if (Bytes >= 4096U)
            block = ccd(Bytes);
        else
            block = Bytes == 0U ? (void*)null : @new(Bytes);

        return (BravaZa.GeoCAD.RasterMaskRingState*)block;
    }

    internal static std.zm* dxd(std.acg* This) => (std.zm*)This;

    /// <summary>
    /// Calls `fud` with a second argument of 0 on each 40-byte `Raster` in the range.
    /// </summary>
    internal static void
      dxe(
        std.te* This,
        BravaZa.GeoCAD.BitmapBrush.Raster* _First,
        BravaZa.GeoCAD.BitmapBrush.Raster* _Last)
    {
        // As with the other stride loops, the range length must be a whole number of 40-byte
        // steps.
        for (byte* current = (byte*)_First; current != (byte*)_Last; current += 40)
            fud((BravaZa.GeoCAD.BitmapBrush.Raster*)current, 0U);
    }

    internal static std.ach* dxg(std.cg* This) => (std.ach*)This;

    internal static void
      dxh(
        std.cg* This,
        BravaZa.GeoCAD.FilterObject** _First,
        BravaZa.GeoCAD.FilterObject** _Last)
    {
    }

    internal static std.tn* ijk(std.nk* This) => (std.tn*)This;

    /// <summary>
    /// Calls `fup` on each 160-byte `Symbol` from `_First` to `_Last`.
    /// </summary>
    internal static void
      dxj(
        std.nk* This,
        BravaZa.GeoCAD.LineType.Symbol* _First,
        BravaZa.GeoCAD.LineType.Symbol* _Last)
    {
        for (byte* current = (byte*)_First; current != (byte*)_Last; current += 160)
            fup((BravaZa.GeoCAD.LineType.Symbol*)current);
    }

    internal static BravaZa.GeoCAD.LineType.Symbol* dxk(
      std.tn* This,
      uint Count)
    {
        // 26843545 × 160 = 4294967200, so `Bytes` below cannot wrap.
        if (Count > 26843545U)
            ccq();
        uint Bytes = Count * 160U;
        void* block;
        if (Bytes >= 4096U)
            block = ccd(Bytes);
        else
            block = Bytes == 0U ? (void*)null : @new(Bytes);

        return (BravaZa.GeoCAD.LineType.Symbol*)block;
    }

    internal static std.ack* dxm(std.to* This) => (std.ack*)This;

    internal static void
      dxn(
        std.to* This,
        BravaZa.GeoCAD.Types.Vertex2D* _First,
        BravaZa.GeoCAD.Types.Vertex2D* _Last)
    {
    }

    internal static std.tp* ikt(std.zp* This) => (std.tp*)This;

    /// <summary>
    /// Passes the `std.eg` range and destination to `esx`, viewing `This` as the `std.tp`
    /// allocator.
    /// </summary>
    internal static void dxq(
      std.nj* This,
      std.eg* _First,
      std.eg* _Last,
      std.eg* _Dest)
    {
        esx(_First, _Last, _Dest, (std.tp*)This);
    }

    /// <summary>
    /// Returns the same cap that `dxs` checks for 24-byte elements.
    /// </summary>
    internal static uint dxr(std.tp* allocator) => 178956970U;

    internal static std.eg* dxs(std.tp* This, uint Count)
    {
        // 178956970 × 24 = 4294967280, within `uint` range.
        if (Count > 178956970U)
            ccq();
        uint Bytes = Count * 24U;
        void* block;
        if (Bytes >= 4096U)
            block = ccd(Bytes);
        else
            block = Bytes == 0U ? (void*)null : @new(Bytes);

        return (std.eg*)block;
    }

    internal static std.ua* dxu(std.tw* This) => (std.ua*)This;

    internal static std.ko* dxw(std.kq* This) => (std.ko*)This;

    internal static std.ko* iku(std.kr* This) => (std.ko*)This;

    /// <summary>
    /// Passes the `uint` range and destination to `esz` with `This` viewed as the `std.ko`
    /// allocator.
    /// </summary>
    internal static void dxy(
      std.kr* This,
      uint* _First,
      uint* _Last,
      uint* _Dest)
    {
        esz(_First, _Last, _Dest, (std.ko*)This);
    }

    /// <summary>
    /// Returns the same limit that `dya` checks for 4-byte elements.
    /// </summary>
    internal static uint dxz(std.ko* allocator) => 1073741823U;

    internal static uint* dya(std.ko* This, uint Count)
    {
        if (Count > 1073741823U)
            ccq();
        uint Bytes = Count * 4U;
        void* block;
        if (Bytes >= 4096U)
            block = ccd(Bytes);
        else
            block = Bytes == 0U ? (void*)null : @new(Bytes);

        return (uint*)block;
    }

    internal static std.zu* dyc(std.vw* This) => (std.zu*)This;

    internal static std.zu* ikv(std.ng* This) => (std.zu*)This;

    internal static void dyd(std.ng* This, std.ng* _Right)
    {
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool dyg(std.wa* This)
    {
        // Reads the unsigned int at offset 20 and returns true once it is 8 or more.
        return (uint)*(int*)((byte*)This + 20) >= 8U;
    }

    internal static std.zu* dyh(std.zu* This, std.zu* _Al) => This;

    internal static std.rg* dyj(std.vx* This) => (std.rg*)This;

    internal static std.rg* ilz(std.vx* This) => (std.rg*)This;

    internal static void dyk(std.eg* This, std.eg* _Right)
    {
    }

    internal static uint dyl(std.eg* This) => 2147483647U;

    /// <summary>
    /// Copies one character from `_Right` to `_Left`; `_Right` is unchanged.
    /// </summary>
    internal static void dyo(char* _Left, char* _Right)
    {
        *_Left = *_Right;
    }

    /// <summary>
    /// Stores only the node address in the first field; `container` is not kept.
    /// </summary>
    internal static std.abu*
      dyp(std.abu* This, std.xb* node, std.xc* container)
    {
        *(int*)This = (int)node;
        return This;
    }

    internal static void dyq(std.dv* This, int _Off)
    {
    }

    internal static std.aad* dyr(std.acr* This) => (std.aad*)This;

    internal static void dys(std.dq* This, int _Off)
    {
    }

    internal static std.aae* dyt(std.acs* This) => (std.aae*)This;

    internal static std.xf* iky(std.aaf* This) => (std.xf*)This;

    internal static void
      dyu(
        std.ps* This,
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionModelInput* _First,
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionModelInput* _Last,
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionModelInput* _Dest,
        std.ep tag)
    {
        esl(_First, _Last, _Dest, (std.xf*)This);
    }

    internal static std.aah* dyv(std.act* This) => (std.aah*)This;

    internal static void dyw(std.dm* This, int _Off)
    {
    }

    internal static void dyx(std.dl* This, int _Off)
    {
    }

    internal static void dyy(std.dk* This, int _Off)
    {
    }

    internal static std.aaj* dyz(std.acu* This) => (std.aaj*)This;

    internal static std.aak* dza(std.acv* This) => (std.aak*)This;

    internal static std.aal* dzb(std.acw* This) => (std.aal*)This;

    internal static void dzc(std.di* This, int _Off)
    {
    }

    internal static void
      dzd(
        std.qk* This,
        double* _First,
        double* _Last,
        double* _Dest,
        std.ep tag)
    {
        esn(_First, _Last, _Dest, (std.xq*)This);
    }

    internal static void dze(std.de* This, int _Off)
    {
    }

    internal static void dzf(std.dc* This, int _Off)
    {
    }

    internal static std.xy* ile(std.aas* This) => (std.xy*)This;

    internal static void
      dzg(
        std.qn* This,
        std.ou* _First,
        std.ou* _Last,
        std.ou* _Dest,
        std.ep tag)
    {
        esp(_First, _Last, _Dest, (std.xy*)This);
    }

    internal static std.aau* dzh(std.acy* This) => (std.aau*)This;

    internal static std.aav* dzi(std.acz* This) => (std.aav*)This;

    internal static std.aaw* dzj(std.ada* This) => (std.aaw*)This;

    internal static std.aax* dzk(std.adb* This) => (std.aax*)This;

    internal static void dzl(std.cs* This, int _Off)
    {
    }

    internal static void dzm(std.cp* This, int _Off)
    {
    }

    internal static std.abg* dzn(std.ade* This) => (std.abg*)This;

    internal static std.abh* dzo(std.adf* This) => (std.abh*)This;

    internal static void dzp(std.dj* This, int _Off)
    {
    }

    internal static std.yv* dzq(std.fe* This) => (std.yv*)This;

    internal static std.yv* ima(std.fe* This) => (std.yv*)This;

    internal static void dzr(std.xc* This, std.xb* _Ptr)
    {
    }

    internal static std.xc* dzt(std.sj* This) => (std.xc*)This;

    internal static std.adg* dzu(std.sj* This) => (std.adg*)This;

    internal static void dzv(std.cw* This, int _Off)
    {
    }

    internal static std.zi* ilt(std.aca* This) => (std.zi*)This;

    internal static void
      dzw(
        std.sr* This,
        BravaZa.GeoCAD.RasterMaskRingState* _First,
        BravaZa.GeoCAD.RasterMaskRingState* _Last,
        BravaZa.GeoCAD.RasterMaskRingState* _Dest,
        std.ep tag)
    {
        esu(_First, _Last, _Dest, (std.zi*)This);
    }

    internal static std.ach* dzx(std.adi* This) => (std.ach*)This;

    internal static std.tn* iks(std.zo* This) => (std.tn*)This;

    internal static std.ack* dzy(std.adj* This) => (std.ack*)This;

    internal static void
      dzz(
        std.nj* This,
        std.eg* _First,
        std.eg* _Last,
        std.eg* _Dest,
        std.ep tag)
    {
        esx(_First, _Last, _Dest, (std.tp*)This);
    }

    internal static std.ua* eaa(std.adk* This) => (std.ua*)This;

    /// <summary>
    /// Adds `_Off` bytes to the stored position and returns the same holder.
    /// </summary>
    internal static std.ca*
      eab(std.ca* This, int _Off)
    {
        *(int*)This = *(int*)This + _Off;
        return This;
    }

    internal static std.ko* ilx(std.kq* This) => (std.ko*)This;

    internal static void
      eac(
        std.kr* This,
        uint* _First,
        uint* _Last,
        uint* _Dest,
        std.ep tag)
    {
        esz(_First, _Last, _Dest, (std.ko*)This);
    }

    internal static std.zu* ily(std.vw* This) => (std.zu*)This;

    /// <summary>
    /// Returns 2147483646, one less than the cap that `eam` reports and `eae` checks.
    /// </summary>
    internal static uint ead(std.ng* This) => 2147483646U;

    internal static char* eae(
      std.zu* This,
      uint Count)
    {
        // 2147483647 × 2 = 4294967294, so two-byte characters up to this count still fit in
        // `Bytes`.
        if (Count > 2147483647U)
            ccq();
        uint Bytes = Count * 2U;
        void* block;
        if (Bytes >= 4096U)
            block = ccd(Bytes);
        else
            block = Bytes == 0U ? (void*)null : @new(Bytes);

        return (char*)block;
    }

    /// <summary>
    /// Reports no limit beyond the full `uint` range.
    /// </summary>
    internal static uint eaf(std.rg* allocator) => uint.MaxValue;

    internal static std.yv* eag(std.adl* This) => (std.yv*)This;

    internal static std.yv* imf(std.adl* This) => (std.yv*)This;

    internal static std.adg* eah(std.adm* This) => (std.adg*)This;

    internal static uint eam(std.zu* allocator) => 2147483647U;

    internal static void ean(sbyte** _First, sbyte** _Last)
    {
    }

    /// <summary>
    /// Returns the pointer to the smaller value; on a tie `_Left` is returned because the test is
    /// `&gt;=`.
    /// </summary>
    internal static int* eao(int* _Left, int* _Right)
    {
        return *_Right >= *_Left ? _Left : _Right;
    }

    /// <summary>
    /// Both overloads hand the comparison straight to the matching `fds` overload.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eas(std.eg* _Left, std.eg* _Right)
    {
        return fds(_Left, _Right);
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eas(std.eg* _Left, sbyte* _Right) => fds(_Left, _Right);

    /// <summary>
    /// Squares the argument, for example 3 gives 9 and -3 also gives 9.
    /// </summary>
    internal static double
      eat(double val)
    {
        return val * val;
    }

    internal static double eau(double value)
    {
        // Both zeros compare equal to `-0.0`, so any zero input returns positive 0.0; every other
        // value goes through `Math.Abs`.
        return value == -0.0 ? 0.0 : Math.Abs(value);
    }

    internal static BravaZa.GeoCAD.LineType.Symbol* eav(
      BravaZa.GeoCAD.LineType.Symbol* _Ptr) => _Ptr;

    internal static BravaZa.GeoCAD.LineType.LineType* eaw(
      BravaZa.GeoCAD.LineType.LineType* _Ptr) => _Ptr;

    internal static int* eba(int* _Arg) => _Arg;

    internal static void ebb(
      BravaZa.GeoCAD.Types.Vertex2D* vertex,
      BravaZa.GeoCAD.Types.Vertex2D* other,
      BravaZa.GeoCAD.Types.Vertex3D* @out)
    {
        *(double*)((byte*)@out + 8) = (*(double*)((byte*)other + 8) + *(double*)((byte*)vertex + 8)) * 0.5;
        *(double*)@out = (*(double*)other + *(double*)vertex) * 0.5;
    }

    internal static BravaZa.GeoCAD.Types.Vertex2D* ebd(BravaZa.GeoCAD.Types.Vertex2D* _Arg) => _Arg;

    internal static uint* ebe(uint* _Arg) => _Arg;

    internal static double* ebf(double* _Arg) => _Arg;

    internal static double* ebg(double* _Arg) => _Arg;

    internal static BravaZa.GeoCAD.Types.Vertex3D* ebh(BravaZa.GeoCAD.Types.Vertex3D* _Ptr) => _Ptr;

    internal static double ebi(double val)
    {
        // Rounds half away from zero by shifting 0.5 toward the sign before truncating: 2.5 gives
        // 3, -2.5 gives -3, and -1.4 gives -1.9, which truncates to -1.
        return val < 0.0 ? (long)(val - 0.5) : (long)(val + 0.5);
    }

    internal static std.adt* ebj(std.adt* This, sbyte _Ch)
    {
        *(sbyte*)This = _Ch;
        return This;
    }

    /// <summary>
    /// Reads the stored 32-bit position back as a byte pointer.
    /// </summary>
    internal static sbyte* ebm(std.bz* _It) => (sbyte*)*(int*)_It;

    internal static int ebn(sbyte** _First, sbyte** _Last)
    {
        // Gives the byte distance between the two stored pointers, so a later `_First` yields a
        // negative result.
        return *(int*)_Last - *(int*)_First;
    }

    internal static sbyte* ebo(std.bz* _It, int _Off) => (sbyte*)*(int*)_It;

    internal static sbyte* ebq(std.bz* _It) => (sbyte*)*(int*)_It;

    /// <summary>
    /// Copies the position from `_It` into `This`; `ebt` below does the same.
    /// </summary>
    internal static std.adv* ebs(std.adv* This, std.cd* _It)
    {
        *(int*)This = *(int*)_It;
        return This;
    }

    internal static std.adv* ebt(std.adv* This, std.cd* _It)
    {
        *(int*)This = *(int*)_It;
        return This;
    }

    /// <summary>
    /// Same midpoint calculation as `ebb`, but the output is a `Vertex2D`.
    /// </summary>
    internal static void ebw(
      BravaZa.GeoCAD.Types.Vertex2D* vertex,
      BravaZa.GeoCAD.Types.Vertex2D* other,
      BravaZa.GeoCAD.Types.Vertex2D* @out)
    {
        *(double*)((byte*)@out + 8) = (*(double*)((byte*)other + 8) + *(double*)((byte*)vertex + 8)) * 0.5;
        *(double*)@out = (*(double*)other + *(double*)vertex) * 0.5;
    }

    /// <summary>
    /// Builds the segment `_LineFirst`→`_LineLast` parallel to the reference segment, moved
    /// sideways by `offset`.
    /// </summary>
    internal static void ebx(
      BravaZa.GeoCAD.Types.Vertex2D* _RefFirst,
      BravaZa.GeoCAD.Types.Vertex2D* _RefLast,
      BravaZa.GeoCAD.Types.Vertex2D* _LineFirst,
      BravaZa.GeoCAD.Types.Vertex2D* _LineLast,
      double offset)
    {
        // `hmu` gives the divisor for both direction components; the example below assumes it
        // returns the segment length.
        double length = hmu(_RefFirst, _RefLast);
        // The unit direction is (directionX, -directionY); using (directionY, directionX) as the
        // shift rotates it a quarter turn counterclockwise, so a positive `offset` moves to the
        // left of the direction from first to last.
        double directionX = (*(double*)_RefLast - *(double*)_RefFirst) / length;
        double firstY = *(double*)((byte*)_RefFirst + 8);
        double directionY = (firstY - *(double*)((byte*)_RefLast + 8)) / length;
        // Example: reference (0,0)→(10,0) with length 10 gives directionX 1 and directionY 0, so
        // `offset` 2 yields the line (0,2)→(10,2).
        double offsetY = directionX * offset;
        *(double*)((byte*)_LineFirst + 8) = offsetY + firstY;
        // `firstY` and both directions are read before any write, so the output points may be the
        // same memory as the reference points.
        double offsetX = directionY * offset;
        *(double*)_LineFirst = *(double*)_RefFirst + offsetX;
        *(double*)((byte*)_LineLast + 8) = *(double*)((byte*)_RefLast + 8) + offsetY;
        *(double*)_LineLast = *(double*)_RefLast + offsetX;
    }

    /// <summary>
    /// Tests with a winding number whether `point` lies inside the polygon made of consecutive
    /// `PolyVertex` entries of 24 bytes each (x at 0, y at 8).
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool eby(
      BravaZa.GeoCAD.Types.PolyVertex* array,
      int Count,
      BravaZa.GeoCAD.Types.Vertex2D* point)
    {
        int winding = 0;
        // Each vertex pairs with the next, so the polygon closes only if the last entry repeats
        // the first.
        int segments = Count - 1;
        // Fewer than two vertices means there are no edges, and the result is false.
        if (segments <= 0)
            return false;

        double pointY = *(double*)((byte*)point + 8);
        byte* vertex = (byte*)array;
        for (int index = 0; index < segments; ++index, vertex += 24)
        {
            double x0 = *(double*)vertex;
            double y0 = *(double*)(vertex + 8);
            double x1 = *(double*)(vertex + 24);
            double y1 = *(double*)(vertex + 32);
            // Edges that cross the point's y going upward count +1 when the point is left of them,
            // and downward edges count -1 when it is right; horizontal edges match neither branch.
            if (y0 <= pointY)
            {
                if (y1 > pointY)
                {
                    // The cross product's sign tells which side of the edge the point is on; zero
                    // means it lies on the edge.
                    double cross = (x1 - x0) * (pointY - y0) - (*(double*)point - x0) * (y1 - y0);
                    // A point found on an edge makes the whole test return false, so boundary
                    // points count as outside.
                    if (cross > 0.0)
                        ++winding;
                    else if (cross == 0.0)
                        return false;
                }
            }
            else if (y1 <= pointY)
            {
                // Example: square (0,0),(10,0),(10,10),(0,10),(0,0) with point (5,5). The upward
                // edge at x=10 gives cross 50 and winding 1, and the downward edge at x=0 also
                // gives 50, which is not negative, so winding stays 1.
                double cross = (x1 - x0) * (pointY - y0) - (*(double*)point - x0) * (y1 - y0);
                if (cross < 0.0)
                    --winding;
                else if (cross == 0.0)
                    return false;
            }
        }

        // Any nonzero total counts as inside, so nested or reversed loops are accepted as long as
        // the count does not cancel out.
        return winding != 0;
    }

    internal static BravaZa.GeoCAD.Types.PolyVertex* eca(
      BravaZa.GeoCAD.Types.PolyVertex** _It) => (BravaZa.GeoCAD.Types.PolyVertex*)*(int*)_It;

    internal static sbyte** ecb(sbyte** _Arg) => _Arg;

    internal static std.eg* ecc(std.eg* _Ptr) => _Ptr;

    /// <summary>
    /// Builds the element in place with `dfw`, passing only the first pointer from `args`.
    /// </summary>
    internal static void ecd(std.tp* allocator, std.eg* _Ptr, sbyte** args)
    {
        dfw(_Ptr, *args);
    }

    internal static std.eg* ecg(std.cp* _It) => (std.eg*)*(int*)_It;

    internal static std.eg* ech(std.cp* _It) => (std.eg*)*(int*)_It;

    internal static BravaZa.GeoCAD.Types.Vertex3D* ecj(
      BravaZa.GeoCAD.Types.Vertex3D** _It) => (BravaZa.GeoCAD.Types.Vertex3D*)*(int*)_It;

    /// <summary>
    /// Builds a `Vertex3D` in place through `gsc` from the x and y doubles and the float z.
    /// </summary>
    internal static void
      eck(
        std.rv* allocator,
        BravaZa.GeoCAD.Types.Vertex3D* _Ptr,
        double* x,
        double* y,
        float* z)
    {
        float value = *z;
        gsc(_Ptr, *x, *y, value);
    }

    internal static sbyte* ecm(sbyte** _It) => (sbyte*)*(int*)_It;

    internal static BravaZa.GeoCAD.RasterMaskRingState* ecn(
      BravaZa.GeoCAD.RasterMaskRingState* _Arg) => _Arg;

    internal static BravaZa.GeoCAD.RasterMaskState* eco(
      BravaZa.GeoCAD.RasterMaskState* _Arg) => _Arg;

    internal static BravaZa.GeoCAD.RasterRing** ecq(
      std.ct* _It) => (BravaZa.GeoCAD.RasterRing**)*(int*)_It;

    internal static BravaZa.GeoCAD.RasterRing** ecr(
      std.ct* _It) => (BravaZa.GeoCAD.RasterRing**)*(int*)_It;

    internal static BravaZa.GeoCAD.Geometry** ect(
      std.cv* _It) => (BravaZa.GeoCAD.Geometry**)*(int*)_It;

    internal static BravaZa.GeoCAD.Geometry** ecu(
      std.cv* _It) => (BravaZa.GeoCAD.Geometry**)*(int*)_It;

    /// <summary>
    /// Sets the held pointer to null; `nullValue` is not read.
    /// </summary>
    internal static std.ou* ecw(
      std.ou* This,
      void* nullValue)
    {
        *(int*)This = 0;
        return This;
    }

    /// <summary>
    /// Moves ownership: the pointer leaves `_Right`, which is zeroed, and lands in `This`.
    /// </summary>
    internal static std.ou* ecw(
      std.ou* This,
      std.ou* _Right)
    {
        // The value is read before `_Right` is cleared, so moving an object onto itself keeps its
        // pointer.
        int pointer = *(int*)_Right;
        *(int*)_Right = 0;
        *(int*)This = pointer;
        return This;
    }

    internal static std.ou* ecy(
      std.cy* _It) => (std.ou*)*(int*)_It;

    internal static std.ou* eda(
      std.cy* _It) => (std.ou*)*(int*)_It;

    internal static std.ou* edb(
      std.ou* _Arg) => _Arg;

    internal static std.eg* edd(std.eg* _Arg) => _Arg;

    internal static std.ob* ede(std.ob* _Arg) => _Arg;

    internal static BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* edf(
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _Arg) => _Arg;

    internal static BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* edh(
      std.de* _It) => (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection*)*(int*)_It;

    internal static BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* edi(
      std.de* _It) => (BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection*)*(int*)_It;

    internal static BravaZa.GeoCAD.Types.Vertex3D* edk(
      BravaZa.GeoCAD.Types.Vertex3D* _Arg) => _Arg;

    internal static std.pz* edp(std.pz* _Arg) => _Arg;

    internal static std.qa* edq(std.qa* _Arg) => _Arg;

    internal static BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* edr(
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _Arg) => _Arg;

    internal static std.eg* edt(std.eg* _Arg) => _Arg;

    internal static BravaZa.GeoCAD.Raster** edx(
      std.dp* _It) => (BravaZa.GeoCAD.Raster**)*(int*)_It;

    internal static BravaZa.GeoCAD.Raster** edy(
      std.dp* _It) => (BravaZa.GeoCAD.Raster**)*(int*)_It;

    /// <summary>
    /// Stores the container address as the holder's first field.
    /// </summary>
    internal static std.ds* eeb(std.ds* This, BravaZa.GeoCAD.LineType.LineTypes* _Cont)
    {
        *(int*)This = (int)_Cont;
        return This;
    }

    internal static BravaZa.GeoCAD.LineType.LineType* eed(
      std.dt* _It) => (BravaZa.GeoCAD.LineType.LineType*)*(int*)_It;

    /// <summary>
    /// Gives the element count between the two stored pointers for 252-byte elements.
    /// </summary>
    internal static int eee(
      BravaZa.GeoCAD.LineType.LineType** _First,
      BravaZa.GeoCAD.LineType.LineType** _Last)
    {
        // Example: stored pointers 504 bytes apart give 2.
        return (*(int*)_Last - *(int*)_First) / 252;
    }

    internal static std.ds* eef(std.ds* _It, int _Off) => _It;

    /// <summary>
    /// Converts a world vertex to screen pixels using the renderer's fields: the double at 44 is
    /// the origin x, the double at 52 is the top y, and the double at 68 is the scale.
    /// </summary>
    internal static Gdiplus.PointF* eeh(
      BravaZa.GeoCAD.GdiplusRenderer* This,
      Gdiplus.PointF* point,
      BravaZa.GeoCAD.Types.Vertex2D* vertex)
    {
        double scale = *(double*)((byte*)This + 68);
        // Values are rounded with `ebi` before the float conversion, so x lands on whole pixels.
        float x = (float)ebi((*(double*)vertex - *(double*)((byte*)This + 44)) * scale);
        // Y is measured downward from the top value, so larger world y gives smaller screen y; for
        // example, top 100, vertex y 90 and scale 2 give 20.
        float y = (float)ebi((*(double*)((byte*)This + 52) - *(double*)((byte*)vertex + 8)) * scale);
        *(float*)point = x;
        *(float*)((byte*)point + 4) = y;
        return point;
    }

    /// <summary>
    /// Stores the bitmap address as the first field; `eel` and `een` below do the same for their
    /// own types.
    /// </summary>
    internal static std.pb* eek(std.pb* This, Gdiplus.Bitmap* _Ptr)
    {
        *(int*)This = (int)_Ptr;
        return This;
    }

    internal static std.pa* eel(
      std.pa* This,
      BravaZa.GeoCAD.SmartObjectRichTextFeature* _Ptr)
    {
        *(int*)This = (int)_Ptr;
        return This;
    }

    /// <summary>
    /// Reads the first field of `This` back as a `SmartObjectImageData` pointer.
    /// </summary>
    internal static BravaZa.GeoCAD.SmartObjectImageData* eem(
      std.nw* This) => (BravaZa.GeoCAD.SmartObjectImageData*)*(int*)This;

    internal static std.oz* een(std.oz* This, BravaZa.GeoCAD.SmartObject* _Ptr)
    {
        *(int*)This = (int)_Ptr;
        return This;
    }
}
