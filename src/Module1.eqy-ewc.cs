/*
 * Helpers that work on raw native memory laid out for 32-bit addresses, since every pointer is
 * stored and read as a 32-bit int. Stride walkers pass each element of a contiguous range to a
 * per-element routine. Count checkers turn element counts into byte sizes that must fit in 32
 * bits. Copy routines assign records field by field at fixed offsets. Three-word range records are
 * set up by the etk-style initializers, emptied by the eti-style routines and walked by the
 * etp-style routines. The growth routines (evf, evl, evv, ewa) pick a new element count from a
 * record's words at offsets 0 and 8, and evb and evp turn a count into storage.
 */
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.LineType;
using BravaZa.GeoCAD.Modules.RoadDesign.Alignment;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;
using BravaZa.GeoCAD.Types;
using System.Runtime.InteropServices;

internal partial class Module1
{

    /// <summary>
    /// Calls cnw on each 48-byte element from _First up to but not including _Last, and _Al is not
    /// read. The loop ends only when the pointer equals _Last exactly, so the distance must be a
    /// multiple of 48. Equal pointers (an empty range) do nothing.
    /// </summary>
    internal unsafe static void eqy(NtvCrossSectionLine* _First, NtvCrossSectionLine* _Last, std.xu* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                cnw(_First);
                _First = (NtvCrossSectionLine*)((byte*)_First + 48);
            }
            while (_First != _Last);
        }
    }
    /// <summary>
    /// Turns an element count into a byte count at 48 bytes each. 89478485 is the largest count
    /// whose product still fits in 32 bits (89478485 × 48 = 4294967280), so ccq is called for any
    /// larger count.
    /// </summary>
    internal static uint eqz(uint _Count)
    {
        if (_Count > 89478485U)
        {
            ccq();
        }
        return _Count * 48U;
    }
    internal unsafe static void era(AlignmentReportCurve* _First, AlignmentReportCurve* _Last, std.aau* _Al)
    {
    }
    internal unsafe static void erc(AlignmentReportElement* _First, AlignmentReportElement* _Last, std.aaw* _Al)
    {
    }
    internal unsafe static void erd(AlignmentReportSlope* _First, AlignmentReportSlope* _Last, std.aax* _Al)
    {
    }
    /// <summary>
    /// Same walk as eqy over 52-byte elements, passing each to ftx with a second argument of 0.
    /// </summary>
    internal unsafe static void ere(SuperelevationIssue* _First, SuperelevationIssue* _Last, std.xz* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                ftx(_First, 0U);
                _First = (SuperelevationIssue*)((byte*)_First + 52);
            }
            while (_First != _Last);
        }
    }
    internal unsafe static void erf(CurveDesignSpeed* _First, CurveDesignSpeed* _Last, std.yf* _Al)
    {
    }
    internal unsafe static void erg(SuperelevationCurve* _First, SuperelevationCurve* _Last, std.yg* _Al)
    {
    }
    internal unsafe static void erh(SuperelevationNode* _First, SuperelevationNode* _Last, std.yh* _Al)
    {
    }
    internal unsafe static void eri(sbyte* _First, sbyte* _Last, std.rg* _Al)
    {
    }
    /// <summary>
    /// Same walk over 176-byte elements, each passed to cff.
    /// </summary>
    internal unsafe static void erj(CrsDatum* _First, CrsDatum* _Last, std.abg* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                cff(_First);
                _First = (CrsDatum*)((byte*)_First + 176);
            }
            while (_First != _Last);
        }
    }
    /// <summary>
    /// Same walk over 156-byte elements, each passed to fun.
    /// </summary>
    internal unsafe static void erk(CrsCatalogChoice* _First, CrsCatalogChoice* _Last, std.abh* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                fun(_First);
                _First = (CrsCatalogChoice*)((byte*)_First + 156);
            }
            while (_First != _Last);
        }
    }
    /// <summary>
    /// Same walk over 512-byte elements, each passed to gst.
    /// </summary>
    internal unsafe static void erl(CoordinateReferenceSystem* _First, CoordinateReferenceSystem* _Last, std.yj* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                gst(_First);
                _First = (CoordinateReferenceSystem*)((byte*)_First + 512);
            }
            while (_First != _Last);
        }
    }
    internal unsafe static void erm(Polygon3D** _First, Polygon3D** _Last, std.yk* _Al)
    {
    }
    /// <summary>
    /// Count-to-bytes check for 20-byte elements: 214748364 × 20 = 4294967280 is the last product
    /// that fits in 32 bits.
    /// </summary>
    internal static uint ern(uint _Count)
    {
        if (_Count > 214748364U)
        {
            ccq();
        }
        return _Count * 20U;
    }
    /// <summary>
    /// Gets storage for one node from faf and makes its links at offsets 0, 4 and 8 all point back
    /// at the node itself. A structure holding only this node therefore sees it as its own
    /// neighbour in every direction.
    /// </summary>
    internal unsafe static std.yt* ero(std.yu* _Al)
    {
        std.yt* _Result = faf(_Al, 1U);
        *(int*)_Result = (int)_Result;
        *(int*)((byte*)_Result + 4) = (int)_Result;
        *(int*)((byte*)_Result + 8) = (int)_Result;
        *(sbyte*)((byte*)_Result + 12) = 1;
        *(sbyte*)((byte*)_Result + 13) = 1;
        return _Result;
    }
    internal unsafe static void erp(std.yu* _Left, std.yu* _Right)
    {
    }
    internal unsafe static void err(std.yt** _Left, std.yt** _Right)
    {
        std.yt* _Tmp = *_Left;
        *_Left = *_Right;
        *_Right = _Tmp;
    }
    internal unsafe static void ers(uint* _Left, uint* _Right)
    {
        uint _Tmp = *_Left;
        *_Left = *_Right;
        *_Right = _Tmp;
    }
    internal unsafe static void ert(std.yu* _Left, std.yu* _Right)
    {
    }
    /// <summary>
    /// Visits nodes from _Rootnode until it reaches one whose byte 13 is nonzero. For each node it
    /// first recurses into the link at offset 8, then moves along the link at offset 0 and passes
    /// the node it left to erv. Only offset-8 links cause recursion, so stack depth grows with
    /// chains of those links and not with offset-0 chains.
    /// </summary>
    internal unsafe static void eru(std.xc* _Tmp_phead, std.adg* _Al, std.xb* _Rootnode)
    {
        if (*(sbyte*)((byte*)_Rootnode + 13) == 0)
        {
            do
            {
                eru(_Tmp_phead, _Al, (std.xb*)*(int*)((byte*)_Rootnode + 8));
                std.xb* _Pnode = _Rootnode;
                // The offset-0 link is read before erv receives the node, so the walk never needs
                // the node after erv has it.
                _Rootnode = (std.xb*)*(int*)_Rootnode;
                erv(_Al, _Pnode);
            }
            while (*(sbyte*)((byte*)_Rootnode + 13) == 0);
        }
    }
    internal unsafe static void erw(Layer** _First, Layer** _Last, std.zb* _Al)
    {
    }
    internal unsafe static void erx(int* _First, int* _Last, std.zd* _Al)
    {
    }
    internal unsafe static void ery(RasterRing** _First, RasterRing** _Last, std.zh* _Al)
    {
    }
    /// <summary>
    /// Count-to-bytes check for 44-byte elements: 97612893 × 44 = 4294967292 still fits in 32 bits.
    /// </summary>
    internal static uint esa(uint _Count)
    {
        if (_Count > 97612893U)
        {
            ccq();
        }
        return _Count * 44U;
    }
    /// <summary>
    /// Same walk as eqy over 40-byte elements, passing each to fud with a second argument of 0.
    /// </summary>
    internal unsafe static void esb(BravaZa.GeoCAD.BitmapBrush.Raster* _First, BravaZa.GeoCAD.BitmapBrush.Raster* _Last, std.zm* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                fud(_First, 0U);
                _First = (BravaZa.GeoCAD.BitmapBrush.Raster*)((byte*)_First + 40);
            }
            while (_First != _Last);
        }
    }
    internal unsafe static void esc(FilterObject** _First, FilterObject** _Last, std.ach* _Al)
    {
    }
    /// <summary>
    /// Same walk over 160-byte Symbol elements through fup; etp does the same over a range record.
    /// </summary>
    internal unsafe static void esd(Symbol* _First, Symbol* _Last, std.tn* _Al)
    {
        if (_First != _Last)
        {
            do
            {
                fup(_First);
                _First = (Symbol*)((byte*)_First + 160);
            }
            while (_First != _Last);
        }
    }
    /// <summary>
    /// Count-to-bytes check for 160-byte elements, the Symbol stride esd uses: 26843545 × 160 =
    /// 4294967200 fits in 32 bits.
    /// </summary>
    internal static uint ese(uint _Count)
    {
        if (_Count > 26843545U)
        {
            ccq();
        }
        return _Count * 160U;
    }
    internal unsafe static void esf(Vertex2D* _First, Vertex2D* _Last, std.ack* _Al)
    {
    }
    /// <summary>
    /// Count-to-bytes check for 24-byte elements, with the same bound evb applies before
    /// allocating.
    /// </summary>
    internal static uint esg(uint _Count)
    {
        if (_Count > 178956970U)
        {
            ccq();
        }
        return _Count * 24U;
    }
    internal unsafe static std.wa* esh(std.wa* _Val)
    {
        return _Val;
    }
    internal unsafe static void esi(char** _Obj, char** _Val)
    {
        *_Obj = *_Val;
    }
    internal unsafe static std.wa* esj(std.wa* _Val)
    {
        return _Val;
    }
    internal unsafe static NtvCrossSectionModelInput* esm(NtvCrossSectionModelInput** _It)
    {
        return *_It;
    }
    /// <summary>
    /// Copies the doubles in [_First, _Last) to _Dest with memmove, so the two ranges may overlap,
    /// and returns the position just past the last copied value. The length is taken in bytes from
    /// 32-bit addresses: three doubles give 24 bytes, 24 &gt;&gt; 3 = 3, and the result is _Dest +
    /// 3. An empty range copies nothing and returns _Dest.
    /// </summary>
    internal unsafe static double* esn(double* _First, double* _Last, double* _Dest, std.xq* _Al)
    {
        int _Count = (int)_Last - (int)_First;
        memmove(_Dest, _First, (uint)_Count);
        return (double*)((long)_Dest + (long)(_Count >> 3) * 8);
    }
    internal unsafe static double* eso(double** _It)
    {
        return *_It;
    }
    internal unsafe static std.ou* esq(std.ou** _It)
    {
        return *_It;
    }
    internal unsafe static void esr(sbyte* _Left, sbyte* _Right)
    {
        sbyte _Tmp = *_Left;
        *_Left = *_Right;
        *_Right = _Tmp;
    }
    internal unsafe static std.xc* ess(std.xc* _Val)
    {
        return _Val;
    }
    internal unsafe static Geometry** est(Geometry*** _It)
    {
        return *_It;
    }
    internal unsafe static RasterMaskRingState* esv(RasterMaskRingState** _It)
    {
        return *_It;
    }
    internal unsafe static Symbol* esw(Symbol** _It)
    {
        return *_It;
    }
    internal unsafe static std.eg* esy(std.eg** _It)
    {
        return *_It;
    }
    /// <summary>
    /// Same as esn for 4-byte values: five values give 20 bytes, 20 &gt;&gt; 2 = 5, and the result
    /// is _Dest + 5.
    /// </summary>
    internal unsafe static uint* esz(uint* _First, uint* _Last, uint* _Dest, std.ko* _Al)
    {
        int _Count = (int)_Last - (int)_First;
        memmove(_Dest, _First, (uint)_Count);
        return (uint*)((long)_Dest + (long)(_Count >> 2) * 4);
    }
    internal unsafe static uint* eta(uint** _It)
    {
        return *_It;
    }
    /// <summary>
    /// Doubles the count with a shift. 2147483647 × 2 = 4294967294 is the last result that fits in
    /// 32 bits.
    /// </summary>
    internal static uint etb(uint _Count)
    {
        if (_Count > 2147483647U)
        {
            ccq();
        }
        return _Count << 1;
    }
    /// <summary>
    /// Copy-assigns one settings record into another and returns the destination. Plain fields up
    /// to offset 40 and the int at 104 are copied directly. The two std.eg members at 44 and 68 go
    /// through dqf on the destination, then dqo with the source.
    /// </summary>
    internal unsafe static CrossSectionValueLabelSettings* etd(CrossSectionValueLabelSettings* _Left, CrossSectionValueLabelSettings* _Right)
    {
        *(byte*)_Left = *(byte*)_Right;
        *(int*)((byte*)_Left + 4) = *(int*)((byte*)_Right + 4);
        *(int*)((byte*)_Left + 8) = *(int*)((byte*)_Right + 8);
        *(double*)((byte*)_Left + 12) = *(double*)((byte*)_Right + 12);
        *(double*)((byte*)_Left + 20) = *(double*)((byte*)_Right + 20);
        *(int*)((byte*)_Left + 28) = *(int*)((byte*)_Right + 28);
        *(int*)((byte*)_Left + 32) = *(int*)((byte*)_Right + 32);
        *(double*)((byte*)_Left + 36) = *(double*)((byte*)_Right + 36);
        std.eg* _Ptmp = (std.eg*)((byte*)_Left + 44);
        std.eg* _Pmid = (std.eg*)((byte*)_Right + 44);
        // The addresses match only when _Left and _Right are the same record; skipping then keeps
        // that shared member from going through dqf before dqo is given it as the source.
        if (_Ptmp != _Pmid)
        {
            dqf(_Ptmp);
            dqo(_Ptmp, _Pmid);
        }
        std.eg* _Ptmp_0 = (std.eg*)((byte*)_Left + 68);
        std.eg* _Pmid_0 = (std.eg*)((byte*)_Right + 68);
        if (_Ptmp_0 != _Pmid_0)
        {
            dqf(_Ptmp_0);
            dqo(_Ptmp_0, _Pmid_0);
        }
        // The vector at offset 92 is copied too, so the source keeps its values.
        VecFromArray((ArrayStyleVector<double>*)((byte*)_Left + 92), VecToArray((ArrayStyleVector<double>*)((byte*)_Right + 92)));
        *(int*)((byte*)_Left + 104) = *(int*)((byte*)_Right + 104);
        return _Left;
    }
    /// <summary>
    /// Calls coe on the 548-byte record, then releases it with delete when bit 0 of _Mode is set;
    /// with bit 0 clear the storage stays with the caller. The address is returned either way, so
    /// after a releasing call it must not be read through. 548 is also the element size evv divides
    /// by.
    /// </summary>
    internal unsafe static void* ete(CrossSectionModelViewInput* _Left, uint _Mode)
    {
        coe(_Left);
        if ((_Mode & 1U) != 0U)
        {
            delete((void*)_Left, 548U);
        }
        return _Left;
    }
    /// <summary>
    /// Copies a cross-section record: the leading part through iiu as a CrossSectionFrame, then two
    /// doubles, two Vertex3D values 20 bytes apart through imq, and the member at 176 through ija.
    /// The std.ob at 188 goes through dah, then dwd, and is skipped when source and destination are
    /// the same.
    /// </summary>
    internal unsafe static NtvCrossSection* iit(NtvCrossSection* _Left, NtvCrossSection* _Right)
    {
        iiu((CrossSectionFrame*)_Left, (CrossSectionFrame*)_Right);
        *(double*)((byte*)_Left + 120) = *(double*)((byte*)_Right + 120);
        *(double*)((byte*)_Left + 128) = *(double*)((byte*)_Right + 128);
        imq((Vertex3D*)((byte*)_Left + 136), (Vertex3D*)((byte*)_Right + 136));
        imq((Vertex3D*)((byte*)_Left + 156), (Vertex3D*)((byte*)_Right + 156));
        ija((std.qm*)((byte*)_Left + 176), (std.qm*)((byte*)_Right + 176));
        std.ob* _Ptmp = (std.ob*)((byte*)_Left + 188);
        std.ob* _Pmid = (std.ob*)((byte*)_Right + 188);
        if (_Ptmp != _Pmid)
        {
            dah((std.fe*)_Ptmp);
            dwd((std.fe*)_Ptmp, (std.fe*)_Pmid);
        }
        return _Left;
    }
    /// <summary>
    /// Copies the frame: doubles at offsets 0 and 28, one byte at 76, and five Vertex3D values
    /// through imq. The double at 28 directly follows the 20-byte vertex at 8, so this layout has
    /// no padding to 8-byte boundaries.
    /// </summary>
    internal unsafe static CrossSectionFrame* iiu(CrossSectionFrame* _Left, CrossSectionFrame* _Right)
    {
        *(double*)_Left = *(double*)_Right;
        imq((Vertex3D*)((byte*)_Left + 8), (Vertex3D*)((byte*)_Right + 8));
        *(double*)((byte*)_Left + 28) = *(double*)((byte*)_Right + 28);
        imq((Vertex3D*)((byte*)_Left + 36), (Vertex3D*)((byte*)_Right + 36));
        imq((Vertex3D*)((byte*)_Left + 56), (Vertex3D*)((byte*)_Right + 56));
        *(byte*)((byte*)_Left + 76) = *(byte*)((byte*)_Right + 76);
        imq((Vertex3D*)((byte*)_Left + 80), (Vertex3D*)((byte*)_Right + 80));
        imq((Vertex3D*)((byte*)_Left + 100), (Vertex3D*)((byte*)_Right + 100));
        return _Left;
    }
    /// <summary>
    /// Copy-assigns a 48-byte cross-section line, the stride eqy walks. It copies flag byte 0,
    /// sends the std.eg at 4 through dqf then dqo, and sends the std.ob at 28 through dah then dwd,
    /// skipping both on self-assignment. The member at 36 goes through exc without such a check
    /// here.
    /// </summary>
    internal unsafe static NtvCrossSectionLine* iir(NtvCrossSectionLine* _Left, NtvCrossSectionLine* _Right)
    {
        *(byte*)_Left = *(byte*)_Right;
        std.eg* _Ptmp = (std.eg*)((byte*)_Left + 4);
        std.eg* _Pmid = (std.eg*)((byte*)_Right + 4);
        if (_Ptmp != _Pmid)
        {
            dqf(_Ptmp);
            dqo(_Ptmp, _Pmid);
        }
        std.ob* _Ptmp_0 = (std.ob*)((byte*)_Left + 28);
        std.ob* _Pmid_0 = (std.ob*)((byte*)_Right + 28);
        if (_Ptmp_0 != _Pmid_0)
        {
            dah((std.fe*)_Ptmp_0);
            dwd((std.fe*)_Ptmp_0, (std.fe*)_Pmid_0);
        }
        exc((std.qn*)((byte*)_Left + 36), (std.qn*)((byte*)_Right + 36));
        return _Left;
    }
    /// <summary>
    /// Same pattern as ete for a 4-byte object: cut runs first, and delete follows only when bit 0
    /// of _Mode is set.
    /// </summary>
    internal unsafe static void* etf(std.ou* _Left, uint _Mode)
    {
        cut(_Left);
        if ((_Mode & 1U) != 0U)
        {
            delete((void*)_Left, 4U);
        }
        return _Left;
    }
    /// <summary>
    /// Same pattern for a 4-byte object, with crr run before the optional delete.
    /// </summary>
    internal unsafe static void* etg(std.qa* _Left, uint _Mode)
    {
        crr(_Left);
        if ((_Mode & 1U) != 0U)
        {
            delete((void*)_Left, 4U);
        }
        return _Left;
    }
    /// <summary>
    /// Makes the word at offset 0 equal to the word at offset 4 and returns it. On a record set up
    /// by etk this leaves the range between those two words empty.
    /// </summary>
    internal unsafe static uint* eti(std.ma* _Left)
    {
        uint* _Result = (uint*)*(int*)((byte*)_Left + 4);
        *(int*)_Left = (int)_Result;
        return _Result;
    }
    internal unsafe static void etj(std.ma* _Left)
    {
    }
    /// <summary>
    /// Sets the first two words to _Dest and stores the allocator in the third, so the range
    /// between the first and second words starts empty. The eti-style routines later collapse it,
    /// and the etp-style routines walk it.
    /// </summary>
    internal unsafe static std.ma* etk(std.ma* _Left, uint* _Dest, std.ko* _Al_)
    {
        *(int*)_Left = (int)_Dest;
        *(int*)((byte*)_Left + 4) = (int)_Dest;
        *(int*)((byte*)_Left + 8) = (int)_Al_;
        return _Left;
    }
    internal unsafe static std.eg* etl(std.afw* _Left)
    {
        std.eg* _Result = (std.eg*)*(int*)((byte*)_Left + 4);
        *(int*)_Left = (int)_Result;
        return _Result;
    }
    internal unsafe static std.afw* etn(std.afw* _Left, std.eg* _Dest, std.tp* _Al_)
    {
        *(int*)_Left = (int)_Dest;
        *(int*)((byte*)_Left + 4) = (int)_Dest;
        *(int*)((byte*)_Left + 8) = (int)_Al_;
        return _Left;
    }
    internal unsafe static Symbol* eto(std.afx* _Left)
    {
        Symbol* _Result = (Symbol*)*(int*)((byte*)_Left + 4);
        *(int*)_Left = (int)_Result;
        return _Result;
    }
    /// <summary>
    /// Calls fup on each 160-byte Symbol from the address at offset 0 up to the one at offset 4.
    /// Once eto has made these words equal, the loop does nothing.
    /// </summary>
    internal unsafe static void etp(std.afx* _Left)
    {
        Symbol* _It = (Symbol*)*(int*)((byte*)_Left + 4);
        Symbol* _First = (Symbol*)*(int*)_Left;
        if (_First != _It)
        {
            do
            {
                fup(_First);
                _First = (Symbol*)((byte*)_First + 160);
            }
            while (_First != _It);
        }
    }
    internal unsafe static std.afx* etq(std.afx* _Left, Symbol* _Dest, std.tn* _Al_)
    {
        *(int*)_Left = (int)_Dest;
        *(int*)((byte*)_Left + 4) = (int)_Dest;
        *(int*)((byte*)_Left + 8) = (int)_Al_;
        return _Left;
    }
    internal unsafe static RasterMaskRingState* etr(std.afz* _Left)
    {
        RasterMaskRingState* _Result = (RasterMaskRingState*)*(int*)((byte*)_Left + 4);
        *(int*)_Left = (int)_Result;
        return _Result;
    }
    internal unsafe static std.afz* ett(std.afz* _Left, RasterMaskRingState* _Dest, std.zi* _Al_)
    {
        *(int*)_Left = (int)_Dest;
        *(int*)((byte*)_Left + 4) = (int)_Dest;
        *(int*)((byte*)_Left + 8) = (int)_Al_;
        return _Left;
    }
    internal unsafe static Geometry** etu(std.aga* _Left)
    {
        Geometry** _Result = (Geometry**)*(int*)((byte*)_Left + 4);
        *(int*)_Left = (int)_Result;
        return _Result;
    }
    internal unsafe static void etv(std.aga* _Left)
    {
    }
    internal unsafe static std.aga* etw(std.aga* _Left, Geometry** _Dest, std.iw* _Al_)
    {
        *(int*)_Left = (int)_Dest;
        *(int*)((byte*)_Left + 4) = (int)_Dest;
        *(int*)((byte*)_Left + 8) = (int)_Al_;
        return _Left;
    }
    internal unsafe static std.ou* etx(std.agb* _Left)
    {
        std.ou* _Result = (std.ou*)*(int*)((byte*)_Left + 4);
        *(int*)_Left = (int)_Result;
        return _Result;
    }
    /// <summary>
    /// Same walk for 4-byte std.ou objects through cut, from offset 0 up to offset 4. After etx the
    /// range is empty and nothing is visited.
    /// </summary>
    internal unsafe static void ety(std.agb* _Left)
    {
        std.ou* _It = (std.ou*)*(int*)((byte*)_Left + 4);
        std.ou* _First = (std.ou*)*(int*)_Left;
        if (_First != _It)
        {
            do
            {
                cut(_First);
                _First = (std.ou*)((byte*)_First + 4);
            }
            while (_First != _It);
        }
    }
    internal unsafe static std.agb* etz(std.agb* _Left, std.ou* _Dest, std.xy* _Al_)
    {
        *(int*)_Left = (int)_Dest;
        *(int*)((byte*)_Left + 4) = (int)_Dest;
        *(int*)((byte*)_Left + 8) = (int)_Al_;
        return _Left;
    }
    internal unsafe static double* eua(std.agc* _Left)
    {
        double* _Result = (double*)*(int*)((byte*)_Left + 4);
        *(int*)_Left = (int)_Result;
        return _Result;
    }
    internal unsafe static void eub(std.agc* _Left)
    {
    }
    internal unsafe static std.agc* euc(std.agc* _Left, double* _Dest, std.xq* _Al_)
    {
        *(int*)_Left = (int)_Dest;
        *(int*)((byte*)_Left + 4) = (int)_Dest;
        *(int*)((byte*)_Left + 8) = (int)_Al_;
        return _Left;
    }
    internal unsafe static NtvCrossSectionModelInput* eud(std.agd* _Left)
    {
        NtvCrossSectionModelInput* _Result = (NtvCrossSectionModelInput*)*(int*)((byte*)_Left + 4);
        *(int*)_Left = (int)_Result;
        return _Result;
    }
    internal unsafe static std.agd* euf(std.agd* _Left, NtvCrossSectionModelInput* _Dest, std.xf* _Al_)
    {
        *(int*)_Left = (int)_Dest;
        *(int*)((byte*)_Left + 4) = (int)_Dest;
        *(int*)((byte*)_Left + 8) = (int)_Al_;
        return _Left;
    }
    /// <summary>
    /// Calls dpm with the word at offset 0 only when it is nonzero, so a zeroed record makes no
    /// call.
    /// </summary>
    internal unsafe static void eug(std.age* _Left)
    {
        uint _Ptr = (uint)*(int*)_Left;
        if (_Ptr != 0U)
        {
            dpm(_Ptr);
        }
    }
    internal unsafe static void euh(std.agf* _Left)
    {
    }
    internal unsafe static RasterRing** eui(std.agf* _Left)
    {
        return (RasterRing**)((byte*)_Left + 4);
    }
    /// <summary>
    /// Hands out the pointer at offset 4 and clears it, so the record stops holding it. A second
    /// call returns null.
    /// </summary>
    internal unsafe static std.xb* euk(std.agm* _Left)
    {
        std.xb* _Result = (std.xb*)*(int*)((byte*)_Left + 4);
        *(int*)((byte*)_Left + 4) = 0;
        return _Result;
    }
    internal unsafe static void eul(std.agn* _Left)
    {
    }
    internal unsafe static Raster** eum(std.agn* _Left)
    {
        return (Raster**)((byte*)_Left + 4);
    }
    /// <summary>
    /// Calls ekp with the pointer at offset 4 and the word at offset 0, but only when the pointer
    /// is nonzero. euo clears that pointer, so a later eun makes no call.
    /// </summary>
    internal unsafe static void eun(std.agp* _Left)
    {
        uint _Ptr = (uint)*(int*)((byte*)_Left + 4);
        if (_Ptr != 0U)
        {
            ekp(_Ptr, *(int*)_Left);
        }
    }
    internal unsafe static void euo(std.agp* _Left)
    {
        *(int*)((byte*)_Left + 4) = 0;
    }
    /// <summary>
    /// Same hand-over as euk: returns the pointer at offset 4 and leaves zero in its place.
    /// </summary>
    internal unsafe static std.yt* eur(std.agr* _Left)
    {
        std.yt* _Result = (std.yt*)*(int*)((byte*)_Left + 4);
        *(int*)((byte*)_Left + 4) = 0;
        return _Result;
    }
    /// <summary>
    /// Calls dly with the word at offset 0 only when it is nonzero.
    /// </summary>
    internal unsafe static void eus(std.agw* _Left)
    {
        uint _Ptr = (uint)*(int*)_Left;
        if (_Ptr != 0U)
        {
            dly(_Ptr);
        }
    }
    /// <summary>
    /// The object embedded at offset 4 is passed to cut in place, and euu returns that same
    /// address.
    /// </summary>
    internal unsafe static void eut(std.agx* _Left)
    {
        cut((std.ou*)((byte*)_Left + 4));
    }
    internal unsafe static std.ou* euu(std.agx* _Left)
    {
        return (std.ou*)((byte*)_Left + 4);
    }
    /// <summary>
    /// Runs coe on the CrossSectionModelViewInput embedded at offset 4, whose address euw returns.
    /// </summary>
    internal unsafe static void euv(std.agz* _Left)
    {
        coe((CrossSectionModelViewInput*)((byte*)_Left + 4));
    }
    internal unsafe static CrossSectionModelViewInput* euw(std.agz* _Left)
    {
        return (CrossSectionModelViewInput*)((byte*)_Left + 4);
    }
    /// <summary>
    /// Returns true when the first words of the two records differ and false when they match;
    /// comparing the 0/1 byte with 0 turns equality into its negation.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal unsafe static bool eux(std.fo* _Left, std.fo* _Right)
    {
        return (byte)((*(int*)_Left == *(int*)_Right) ? 1 : 0) == 0;
    }
    /// <summary>
    /// Deletes the pointer at offset 0 only when the value at offset 4 is above 1024: a stored 1024
    /// frees nothing, while 1025 does.
    /// </summary>
    internal unsafe static void euy(std.ahu* _Left)
    {
        if ((uint)*(int*)((byte*)_Left + 4) > 1024U)
        {
            delete((void*)*(int*)_Left);
        }
    }
    /// <summary>
    /// Steps the int at offset 0 back by one and returns the record itself. A stored 100 becomes
    /// 99.
    /// </summary>
    internal unsafe static std.adv* euz(std.adv* _Left)
    {
        *(int*)_Left = *(int*)_Left + -1;
        return _Left;
    }
    /// <summary>
    /// Returns the stored value minus one as a pointer without changing the record: with 100 stored
    /// it returns 99 and 100 stays.
    /// </summary>
    internal unsafe static sbyte* eva(std.adv* _Left)
    {
        return (sbyte*)(*(int*)_Left - 1);
    }
    internal unsafe static std.vs* evb(std.xd* _Left, uint _Count)
    {
        if (_Count > 178956970U)
        {
            ccq();
        }
        uint _Bytes = _Count * 24U;
        void* _Ptr;
        if (_Bytes >= 4096U)
        {
            _Ptr = ccd(_Bytes);
        }
        else if (_Bytes != 0U)
        {
            _Ptr = (void*)@new(_Bytes);
        }
        else
        {
            _Ptr = null;
        }
        return (std.vs*)_Ptr;
    }
    internal unsafe static std.ds* evc(std.ds* _Left, LineTypes* _Cont)
    {
        *(int*)_Left = (int)_Cont;
        return _Left;
    }
    internal unsafe static Raster** evd(std.dp* _Left)
    {
        return (Raster**)*(int*)_Left;
    }
    internal unsafe static std.ahx* eve(std.ahx* _Left)
    {
        *(int*)_Left = 0;
        *(int*)((byte*)_Left + 4) = 0;
        *(int*)((byte*)_Left + 8) = 0;
        return _Left;
    }
    /// <summary>
    /// Picks a new element count for a record whose words at offsets 0 and 8 bound its storage in
    /// 64-byte elements. The current count grows by half but never ends below _Newsize. With room
    /// for 10 and _Newsize 11, half is 5 and 15 is returned. With room for 0 and _Newsize 1, 0
    /// falls short and 1 is returned.
    /// </summary>
    internal unsafe static uint evf(std.ps* _Left, uint _Newsize)
    {
        uint _Size = (uint)((*(int*)((byte*)_Left + 8) - *(int*)_Left) >> 6);
        uint _Num;
        uint _Half = _Size >> 1;
        // Comparing with 67108863 minus half means the sum is never formed when it would pass
        // 67108863, the largest count whose 64-byte size fits in 32 bits. That cap is returned
        // instead.
        if (_Size > 67108863U - _Half)
        {
            return 67108863U;
        }
        _Num = _Half + _Size;
        uint _Result;
        if (_Num >= _Newsize)
        {
            _Result = _Num;
        }
        else
        {
            _Result = _Newsize;
        }
        return _Result;
    }
    /// <summary>
    /// Forwards to esl with the record reinterpreted as the allocator argument.
    /// </summary>
    internal unsafe static NtvCrossSectionModelInput* evg(std.ps* _Left, NtvCrossSectionModelInput* _First, NtvCrossSectionModelInput* _Last, NtvCrossSectionModelInput* _Dest)
    {
        return esl(_First, _Last, _Dest, (std.xf*)_Left);
    }
    internal unsafe static std.xf* evh(std.xf* _Left)
    {
        return _Left;
    }
    internal unsafe static std.ahy* evi(std.ahy* _Left)
    {
        *(int*)_Left = 0;
        *(int*)((byte*)_Left + 4) = 0;
        *(int*)((byte*)_Left + 8) = 0;
        return _Left;
    }
    /// <summary>
    /// Same growth rule as evf for 148-byte elements, using division because 148 is not a power of
    /// two. It is capped at 29020049, the value evo returns and evp checks against.
    /// </summary>
    internal unsafe static uint evl(std.qb* _Left, uint _Newsize)
    {
        uint _Size = (uint)((*(int*)((byte*)_Left + 8) - *(int*)_Left) / 148);
        uint _Num;
        uint _Half = _Size >> 1;
        if (_Size > 29020049U - _Half)
        {
            return 29020049U;
        }
        _Num = _Half + _Size;
        uint _Result;
        if (_Num >= _Newsize)
        {
            _Result = _Num;
        }
        else
        {
            _Result = _Newsize;
        }
        return _Result;
    }
    internal unsafe static void evm(std.qb* _Left, NtvSomePoint* _First, NtvSomePoint* _Last, NtvSomePoint* _Dest)
    {
        frd(_First, _Last, _Dest, (std.xm*)_Left);
    }
    internal unsafe static NtvSomePoint* evn(std.qb* _Left, NtvSomePoint* _First, NtvSomePoint* _Last, NtvSomePoint* _Dest)
    {
        return frd(_First, _Last, _Dest, (std.xm*)_Left);
    }
    internal unsafe static uint evo(std.qb* _Left)
    {
        return 29020049U;
    }
    internal unsafe static NtvSomePoint* evp(std.xm* _Left, uint _Count)
    {
        if (_Count > 29020049U)
        {
            ccq();
        }
        uint _Bytes = _Count * 148U;
        void* _Ptr;
        if (_Bytes >= 4096U)
        {
            _Ptr = ccd(_Bytes);
        }
        else if (_Bytes != 0U)
        {
            _Ptr = (void*)@new(_Bytes);
        }
        else
        {
            _Ptr = null;
        }
        return (NtvSomePoint*)_Ptr;
    }
    internal unsafe static std.xm* evq(std.xm* _Left)
    {
        return _Left;
    }
    internal unsafe static std.aea* evr(std.aea* _Left)
    {
        *(int*)_Left = 0;
        *(int*)((byte*)_Left + 4) = 0;
        *(int*)((byte*)_Left + 8) = 0;
        return _Left;
    }
    /// <summary>
    /// Stores the pointer in the first word of _Right and returns _Right; _Left is not read.
    /// </summary>
    internal unsafe static std.pv* evs(std.qj* _Left, std.pv* _Right, CrossSectionModelViewInput* _Ptr_0)
    {
        *(int*)_Right = (int)_Ptr_0;
        return _Right;
    }
    /// <summary>
    /// Same growth rule for 548-byte elements, the size ete releases, capped at 7837531, the same
    /// value evy returns.
    /// </summary>
    internal unsafe static uint evv(std.qj* _Left, uint _Newsize)
    {
        uint _Size = (uint)((*(int*)((byte*)_Left + 8) - *(int*)_Left) / 548);
        uint _Num;
        uint _Half = _Size >> 1;
        if (_Size > 7837531U - _Half)
        {
            return 7837531U;
        }
        _Num = _Half + _Size;
        uint _Result;
        if (_Num >= _Newsize)
        {
            _Result = _Num;
        }
        else
        {
            _Result = _Newsize;
        }
        return _Result;
    }
    internal unsafe static void evw(std.qj* _Left, CrossSectionModelViewInput* _First, CrossSectionModelViewInput* _Last, CrossSectionModelViewInput* _Dest)
    {
        frg(_First, _Last, _Dest, (std.xn*)_Left);
    }
    internal unsafe static CrossSectionModelViewInput* evx(std.qj* _Left, CrossSectionModelViewInput* _First, CrossSectionModelViewInput* _Last, CrossSectionModelViewInput* _Dest)
    {
        return frg(_First, _Last, _Dest, (std.xn*)_Left);
    }
    internal unsafe static uint evy(std.qj* _Left)
    {
        return 7837531U;
    }
    /// <summary>
    /// Fills the three words with the range begin, the end of its used elements and the end of its
    /// storage.
    /// </summary>
    internal unsafe static std.xp* evz(std.xp* _Left, double* _First, double* _Last, double* _End)
    {
        *(int*)_Left = (int)_First;
        *(int*)((byte*)_Left + 4) = (int)_Last;
        *(int*)((byte*)_Left + 8) = (int)_End;
        return _Left;
    }
    /// <summary>
    /// Clears all three words, the same empty state ewc leaves in its source.
    /// </summary>
    internal unsafe static std.xp* evz(std.xp* _Left)
    {
        *(int*)_Left = 0;
        *(int*)((byte*)_Left + 4) = 0;
        *(int*)((byte*)_Left + 8) = 0;
        return _Left;
    }
    /// <summary>
    /// Same growth rule for 8-byte doubles, where shifting by 3 gives the count, capped at
    /// 536870911.
    /// </summary>
    internal unsafe static uint ewa(std.qk* _Left, uint _Newsize)
    {
        uint _Size = (uint)((*(int*)((byte*)_Left + 8) - *(int*)_Left) >> 3);
        uint _Num;
        uint _Half = _Size >> 1;
        if (_Size > 536870911U - _Half)
        {
            return 536870911U;
        }
        _Num = _Half + _Size;
        uint _Result;
        if (_Num >= _Newsize)
        {
            _Result = _Num;
        }
        else
        {
            _Result = _Newsize;
        }
        return _Result;
    }
    /// <summary>
    /// Forwards to esn with the record as the allocator argument, which esn does not read.
    /// </summary>
    internal unsafe static double* ewb(std.qk* _Left, double* _First, double* _Last, double* _Dest)
    {
        return esn(_First, _Last, _Dest, (std.xq*)_Left);
    }
    /// <summary>
    /// Move-assigns one three-word record into another. djm receives the destination while it still
    /// holds its own words; then the source's three words are taken over and the source is zeroed,
    /// so only the destination keeps those addresses. The address check matters: on self-move the
    /// record would otherwise go through djm and then be zeroed.
    /// </summary>
    internal unsafe static std.qk* ewc(std.qk* _Left, std.qk* _Right)
    {
        if (_Left != _Right)
        {
            djm(_Left);
            *(int*)_Left = *(int*)_Right;
            *(int*)((byte*)_Left + 4) = *(int*)((byte*)_Right + 4);
            *(int*)((byte*)_Left + 8) = *(int*)((byte*)_Right + 8);
            *(int*)_Right = 0;
            *(int*)((byte*)_Right + 4) = 0;
            *(int*)((byte*)_Right + 8) = 0;
        }
        return _Left;
    }
}
