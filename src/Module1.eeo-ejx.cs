/*
 * Provides pointer-level helpers for arrays and slots of native-layout objects such as cross
 * sections, profile points, superelevation data, polygons, vertices and coordinate reference
 * systems. A few patterns repeat across element types. Exchange routines store a new pointer and
 * return the old one. Range loops walk a source span in fixed-size steps and hand each
 * destination/source pair to a per-type routine. Transfer routines read a pointer out of one slot
 * and zero that slot. Initializers fill three int slots with zeros or with values from three
 * supplied slots, and forwarding routines reinterpret an _Al argument and pass a range on with _Al
 * moved last.
 */
using System;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Modules.RoadDesign.Alignment;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;
using BravaZa.GeoCAD.Types;
using SmartObject = BravaZa.GeoCAD.SmartObject;

internal partial class Module1
{
    /// <summary>
    /// Exchange: reads the pointer in *_Val, overwrites *_Val with the pointer held at *_New_val,
    /// and returns the old one. For example, with *_Val = A and *_New_val = B it returns A and
    /// leaves *_Val = B. _New_val is typed void**, but its target is read as a SmartObject*, so the
    /// caller must pass a slot holding that type.
    /// </summary>
    internal static unsafe SmartObject* eeo(SmartObject** _Val, void** _New_val)
    {
        // The old value is saved before the store. Reversing these two steps would make the
        // routine return the new pointer instead of the one that was replaced.
        var _Result = *_Val;
        *_Val = *(SmartObject**)_New_val;
        return _Result;
    }

    /// <summary>
    /// Same exchange as eeo for SmartObjectRichTextFeature pointers: returns the prior *_Val after
    /// storing the pointer read from *_New_val.
    /// </summary>
    internal static unsafe SmartObjectRichTextFeature* eep(SmartObjectRichTextFeature** _Val, void** _New_val)
    {
        var _Result = *_Val;
        *_Val = *(SmartObjectRichTextFeature**)_New_val;
        return _Result;
    }

    /// <summary>
    /// Calls cig with 3 only when _Ptr is non-null, so a null pointer makes this a no-op; the
    /// std.wq argument is not read.
    /// </summary>
    internal static unsafe void eeq(std.wq* wq, SmartObjectRichTextFeature* _Ptr)
    {
        if (_Ptr != null)
        {
            cig(_Ptr, 3);
        }
    }

    /// <summary>
    /// Exchange for Gdiplus.Bitmap pointers. If *_Val and *_New_val already hold the same pointer,
    /// the slot is unchanged and that pointer is returned.
    /// </summary>
    internal static unsafe Gdiplus.Bitmap* eer(Gdiplus.Bitmap** _Val, void** _New_val)
    {
        var _Result = *_Val;
        *_Val = *(Gdiplus.Bitmap**)_New_val;
        return _Result;
    }

    /// <summary>
    /// Returns its argument unchanged, so callers can pass an address through it with no effect.
    /// </summary>
    internal static unsafe std.ph* ees(std.ph* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Exchange for Polygon3D pointers, with the same read-then-store order as eeo.
    /// </summary>
    internal static unsafe Polygon3D* eeu(Polygon3D** _Val, void** _New_val)
    {
        var _Result = *_Val;
        *_Val = *(Polygon3D**)_New_val;
        return _Result;
    }

    /// <summary>
    /// eev and eew both return the same NtvCrossSectionModelInput address they receive.
    /// </summary>
    internal static unsafe NtvCrossSectionModelInput* eev(NtvCrossSectionModelInput* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NtvCrossSectionModelInput* eew(NtvCrossSectionModelInput* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Forwards the destination and the source value to cnq in that order; the std.xf argument is
    /// never read.
    /// </summary>
    internal static unsafe void eex(std.xf* __unnamed000, NtvCrossSectionModelInput* _Ptr, NtvCrossSectionModelInput* _New_val)
    {
        cnq(_Ptr, _New_val);
    }

    /// <summary>
    /// Zero-fills the first 12 bytes of the target as three ints at offsets 0, 4 and 8, then
    /// returns the same pointer. The tag argument _0_1 only selects this overload and is not read.
    /// </summary>
    internal static unsafe std.aaf* eez(std.aaf* _Zero_then_variadic_args, std._Zero_then_variadic_args_t _0_1)
    {
        *(int*)_Zero_then_variadic_args = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 4) = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 8) = 0;
        return _Zero_then_variadic_args;
    }

    /// <summary>
    /// Exchange for NtvCrossSectionSet pointers: returns the prior *_Val and stores the pointer
    /// read from *_New_val.
    /// </summary>
    internal static unsafe NtvCrossSectionSet* efa(NtvCrossSectionSet** _Val, void** _New_val)
    {
        var _Result = *_Val;
        *_Val = *(NtvCrossSectionSet**)_New_val;
        return _Result;
    }

    internal static unsafe NtvSomePoint* efb(NtvSomePoint* _Arg)
    {
        return _Arg;
    }

    internal static unsafe NtvSomePoint* efc(NtvSomePoint* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Passes the destination and source points to gvs; the std.xm argument is ignored.
    /// </summary>
    internal static unsafe void efd(std.xm* __unnamed000, NtvSomePoint* _Ptr, NtvSomePoint* _New_val)
    {
        gvs(_Ptr, _New_val);
    }

    /// <summary>
    /// Same three-int zero fill as eez, for a std.aai target.
    /// </summary>
    internal static unsafe std.aai* eff(std.aai* _Zero_then_variadic_args, std._Zero_then_variadic_args_t _0_1)
    {
        *(int*)_Zero_then_variadic_args = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 4) = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 8) = 0;
        return _Zero_then_variadic_args;
    }

    internal static unsafe std.aea* efg(std.aea* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Walks [_First, _Last) in 548-byte steps, calling etc for each destination/source pair, and
    /// returns the position one past the last written element. With three elements, _Dest advances
    /// by 3 × 548 = 1644 bytes. An empty range makes no call and returns _Dest unchanged. _Last
    /// must be reachable from _First in whole 548-byte steps, because the loop only stops on exact
    /// equality.
    /// </summary>
    internal static unsafe CrossSectionModelViewInput* efh(CrossSectionModelViewInput* _First, CrossSectionModelViewInput* _Last, CrossSectionModelViewInput* _Dest)
    {
        if (_First != _Last)
        {
            do
            {
                // etc receives the destination first and the source second, the same order used by
                // the other range loops here.
                etc(_Dest, _First);
                // Both pointers advance by the same stride, so each destination element stays
                // paired with its source element.
                _Dest = (CrossSectionModelViewInput*)((byte*)_Dest + 548);
                _First = (CrossSectionModelViewInput*)((byte*)_First + 548);
            }
            while (_First != _Last);
        }

        return _Dest;
    }

    internal static unsafe CrossSectionModelViewInput* efi(CrossSectionModelViewInput* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Passes the element to coe; the std.xn argument is not read.
    /// </summary>
    internal static unsafe void efj(std.xn* __unnamed000, CrossSectionModelViewInput* _Ptr)
    {
        coe(_Ptr);
    }

    internal static unsafe CrossSectionModelViewInput* efl(CrossSectionModelViewInput* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Forwards destination and source to iiv; the std.xn argument is ignored.
    /// </summary>
    internal static unsafe void efm(std.xn* __unnamed000, CrossSectionModelViewInput* _Ptr, CrossSectionModelViewInput* _New_val)
    {
        iiv(_Ptr, _New_val);
    }

    /// <summary>
    /// Zero-fills the three int slots as eez does. _Val1 and the tag are not read, so the result
    /// never depends on them.
    /// </summary>
    internal static unsafe std.aan* efo(std.aan* _One_then_variadic_args, std._One_then_variadic_args_t __unnamed000, std.xn* _Val1)
    {
        *(int*)_One_then_variadic_args = 0;
        *(int*)((byte*)_One_then_variadic_args + 4) = 0;
        *(int*)((byte*)_One_then_variadic_args + 8) = 0;
        return _One_then_variadic_args;
    }

    /// <summary>
    /// Forwards the range to fkk with _Al reinterpreted as std.xn* and moved to the last argument.
    /// fkk's return value is passed back unchanged.
    /// </summary>
    internal static unsafe CrossSectionModelViewInput* efp(std.qj* _Al, CrossSectionModelViewInput* _First, CrossSectionModelViewInput* _Last, CrossSectionModelViewInput* _Dest)
    {
        return fkk(_First, _Last, _Dest, (std.xn*)_Al);
    }

    internal static unsafe std.qk* efq(std.qk* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Does nothing with either argument, so calling it has no effect.
    /// </summary>
    internal static unsafe void efr(std.xq* _Left, std.xq* _Right)
    {
    }

    internal static unsafe double* efs(double* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Copies the double at _New_val into _Ptr; the std.xq argument is not read. Neither pointer is
    /// checked, so both must be valid.
    /// </summary>
    internal static unsafe void eft(std.xq* __unnamed000, double* _Ptr, double* _New_val)
    {
        *_Ptr = *_New_val;
    }

    internal static unsafe std.xq* efv(std.xq* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchange for double pointers: returns the old *_Val after storing the pointer read from
    /// *_New_val.
    /// </summary>
    internal static unsafe double* efw(double** _Val, void** _New_val)
    {
        var _Result = *_Val;
        *_Val = *(double**)_New_val;
        return _Result;
    }

    /// <summary>
    /// Fills the ints at offsets 0, 4 and 8 from *_Val20, *_Val21 and *_Val22 in that order,
    /// reading the leading int of each referenced slot. efy writes zeros in the same positions
    /// instead. _Val1 and the tag are not read.
    /// </summary>
    internal static unsafe std.aao* efx(std.aao* _One_then_variadic_args, std._One_then_variadic_args_t __unnamed000, std.xq* _Val1, double** _Val20, double** _Val21, double** _Val22)
    {
        *(int*)_One_then_variadic_args = *(int*)_Val20;
        *(int*)((byte*)_One_then_variadic_args + 4) = *(int*)_Val21;
        *(int*)((byte*)_One_then_variadic_args + 8) = *(int*)_Val22;
        return _One_then_variadic_args;
    }

    /// <summary>
    /// Zero-filling counterpart of efx, for callers that have no three source slots to copy.
    /// </summary>
    internal static unsafe std.aao* efy(std.aao* _One_then_variadic_args, std._One_then_variadic_args_t __unnamed000, std.xq* _Val1)
    {
        *(int*)_One_then_variadic_args = 0;
        *(int*)((byte*)_One_then_variadic_args + 4) = 0;
        *(int*)((byte*)_One_then_variadic_args + 8) = 0;
        return _One_then_variadic_args;
    }

    /// <summary>
    /// Forwards to fkp with _Al recast as std.xq* and passed last, returning fkp's result.
    /// </summary>
    internal static unsafe double* efz(std.qk* _Al, double* _First, double* _Last, double* _Dest)
    {
        return fkp(_First, _Last, _Dest, (std.xq*)_Al);
    }

    /// <summary>
    /// Same three-int zero fill, selected by the zero-argument tag instead of the one-argument tag.
    /// </summary>
    internal static unsafe std.aao* ega(std.aao* _Zero_then_variadic_args, std._Zero_then_variadic_args_t _0_1)
    {
        *(int*)_Zero_then_variadic_args = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 4) = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 8) = 0;
        return _Zero_then_variadic_args;
    }

    /// <summary>
    /// egb and egc are identical and both return their std.aaq argument unchanged.
    /// </summary>
    internal static unsafe std.aaq* egb(std.aaq* _Val)
    {
        return _Val;
    }

    internal static unsafe std.aaq* egc(std.aaq* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Same loop shape as efh with a 196-byte stride, calling iit for each destination/source pair.
    /// Two elements advance _Dest by 392 bytes. An empty range returns _Dest untouched.
    /// </summary>
    internal static unsafe NtvCrossSection* egd(NtvCrossSection* _First, NtvCrossSection* _Last, NtvCrossSection* _Dest)
    {
        if (_First != _Last)
        {
            do
            {
                iit(_Dest, _First);
                _Dest = (NtvCrossSection*)((byte*)_Dest + 196);
                _First = (NtvCrossSection*)((byte*)_First + 196);
            }
            while (_First != _Last);
        }

        return _Dest;
    }

    internal static unsafe NtvCrossSection* ege(NtvCrossSection* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Calls cny on the element with 0 as the second argument; the std.xs argument is ignored.
    /// </summary>
    internal static unsafe void egf(std.xs* __unnamed000, NtvCrossSection* _Ptr)
    {
        cny(_Ptr, 0);
    }
    internal static unsafe std.ql* egg(std.ql* _Val)
    {
        return _Val;
    }

    internal static unsafe NtvCrossSection* egh(NtvCrossSection* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// egi and egk share one signature but forward to different routines, iis here and cmp in egk.
    /// Which one a caller uses decides what is done to the pair.
    /// </summary>
    internal static unsafe void egi(std.xs* __unnamed000, NtvCrossSection* _Ptr, NtvCrossSection* _New_val)
    {
        iis(_Ptr, _New_val);
    }

    internal static unsafe NtvCrossSection* egj(NtvCrossSection* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Forwards destination and source to cmp; the std.xs argument is not read.
    /// </summary>
    internal static unsafe void egk(std.xs* __unnamed000, NtvCrossSection* _Ptr, NtvCrossSection* _New_val)
    {
        cmp(_Ptr, _New_val);
    }

    internal static unsafe std.ql* egm(std.ql* _Val)
    {
        return _Val;
    }

    internal static unsafe std.xs* egn(std.xs* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchange for NtvCrossSection pointers, with the old value saved before the store.
    /// </summary>
    internal static unsafe NtvCrossSection* ego(NtvCrossSection** _Val, void** _New_val)
    {
        var _Result = *_Val;
        *_Val = *(NtvCrossSection**)_New_val;
        return _Result;
    }

    /// <summary>
    /// Fills three int slots from the three NtvCrossSection pointer slots, in the same order as
    /// efx. egq is its zero-filling counterpart.
    /// </summary>
    internal static unsafe std.aap* egp(std.aap* _One_then_variadic_args, std._One_then_variadic_args_t __unnamed000, std.xs* _Val1, NtvCrossSection** _Val20, NtvCrossSection** _Val21, NtvCrossSection** _Val22)
    {
        *(int*)_One_then_variadic_args = *(int*)_Val20;
        *(int*)((byte*)_One_then_variadic_args + 4) = *(int*)_Val21;
        *(int*)((byte*)_One_then_variadic_args + 8) = *(int*)_Val22;
        return _One_then_variadic_args;
    }

    internal static unsafe std.aap* egq(std.aap* _One_then_variadic_args, std._One_then_variadic_args_t __unnamed000, std.xs* _Val1)
    {
        *(int*)_One_then_variadic_args = 0;
        *(int*)((byte*)_One_then_variadic_args + 4) = 0;
        *(int*)((byte*)_One_then_variadic_args + 8) = 0;
        return _One_then_variadic_args;
    }

    /// <summary>
    /// Forwards the range to fkt with _Al recast as std.xs*, returning fkt's end position.
    /// </summary>
    internal static unsafe NtvCrossSection* egr(std.ql* _Al, NtvCrossSection* _First, NtvCrossSection* _Last, NtvCrossSection* _Dest)
    {
        return fkt(_First, _Last, _Dest, (std.xs*)_Al);
    }

    internal static unsafe std.aap* egs(std.aap* _Zero_then_variadic_args, std._Zero_then_variadic_args_t _0_1)
    {
        *(int*)_Zero_then_variadic_args = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 4) = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 8) = 0;
        return _Zero_then_variadic_args;
    }
    internal static unsafe std.aeb* egt(std.aeb* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Range loop with a 48-byte stride calling iir per pair. Four elements move _Dest forward by
    /// 192 bytes. An empty range makes no call.
    /// </summary>
    internal static unsafe NtvCrossSectionLine* egu(NtvCrossSectionLine* _First, NtvCrossSectionLine* _Last, NtvCrossSectionLine* _Dest)
    {
        if (_First != _Last)
        {
            do
            {
                iir(_Dest, _First);
                _Dest = (NtvCrossSectionLine*)((byte*)_Dest + 48);
                _First = (NtvCrossSectionLine*)((byte*)_First + 48);
            }
            while (_First != _Last);
        }

        return _Dest;
    }

    internal static unsafe NtvCrossSectionLine* egv(NtvCrossSectionLine* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Passes the element to cnw; the std.xu argument is unused.
    /// </summary>
    internal static unsafe void egw(std.xu* __unnamed000, NtvCrossSectionLine* _Ptr)
    {
        cnw(_Ptr);
    }

    internal static unsafe std.qm* egx(std.qm* _Val)
    {
        return _Val;
    }

    internal static unsafe NtvCrossSectionLine* egy(NtvCrossSectionLine* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Forwards destination and source to cmg.
    /// </summary>
    internal static unsafe void egz(std.xu* __unnamed000, NtvCrossSectionLine* _Ptr, NtvCrossSectionLine* _New_val)
    {
        cmg(_Ptr, _New_val);
    }

    /// <summary>
    /// Zero-fills the three int slots. _Val1 and the tag do not affect the result.
    /// </summary>
    internal static unsafe std.aar* ehb(std.aar* _One_then_variadic_args, std._One_then_variadic_args_t __unnamed000, std.xu* _Val1)
    {
        *(int*)_One_then_variadic_args = 0;
        *(int*)((byte*)_One_then_variadic_args + 4) = 0;
        *(int*)((byte*)_One_then_variadic_args + 8) = 0;
        return _One_then_variadic_args;
    }

    /// <summary>
    /// Forwards to fky with _Al recast as std.xu* and moved last.
    /// </summary>
    internal static unsafe NtvCrossSectionLine* ehc(std.qm* _Al, NtvCrossSectionLine* _First, NtvCrossSectionLine* _Last, NtvCrossSectionLine* _Dest)
    {
        return fky(_First, _Last, _Dest, (std.xu*)_Al);
    }

    internal static unsafe std.aar* ehd(std.aar* _Zero_then_variadic_args, std._Zero_then_variadic_args_t _0_1)
    {
        *(int*)_Zero_then_variadic_args = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 4) = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 8) = 0;
        return _Zero_then_variadic_args;
    }

    internal static unsafe std.aec* ehe(std.aec* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Moves 4-byte pointer slots from [_First, _Last) to _Dest. For each slot it reads the
    /// NtvSectionPoint pointer, zeroes the source slot, then passes the destination slot and the
    /// taken pointer to fxz. It returns _Dest advanced four bytes per slot, so three slots give
    /// _Dest + 12. An empty range returns _Dest unchanged.
    /// </summary>
    internal static unsafe std.ou* ehf(std.ou* _First, std.ou* _Last, std.ou* _Dest)
    {
        if (_First != _Last)
        {
            do
            {
                // When source and destination are the same slot, it is left as is. Without this
                // guard, the slot would be zeroed and then passed to fxz as its own destination.
                if (_Dest != _First)
                {
                    // The pointer is read before the source is cleared, so the value passed on is
                    // the stored one, not zero.
                    var _Tmp = *(NtvSectionPoint**)_First;
                    *(int*)_First = 0;
                    fxz(_Dest, _Tmp);
                }

                // Both positions advance even for a skipped slot, which keeps them paired.
                _Dest = (std.ou*)((byte*)_Dest + 4);
                _First = (std.ou*)((byte*)_First + 4);
            }
            while (_First != _Last);
        }

        return _Dest;
    }

    internal static unsafe std.ou* ehg(std.ou* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Passes the slot to cut; the std.xy argument is not read.
    /// </summary>
    internal static unsafe void ehh(std.xy* __unnamed000, std.ou* _Ptr)
    {
        cut(_Ptr);
    }

    internal static unsafe std.ou* ehj(std.ou* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Transfers the NtvSectionPoint pointer from _New_val into _Ptr and leaves _New_val zeroed.
    /// Because the read comes first, when _Ptr and _New_val are the same slot the pointer is
    /// written back rather than lost.
    /// </summary>
    internal static unsafe void ehk(std.xy* __unnamed000, std.ou* _Ptr, std.ou* _New_val)
    {
        var _Tmp = *(NtvSectionPoint**)_New_val;
        *(int*)_New_val = 0;
        *(NtvSectionPoint**)_Ptr = _Tmp;
    }

    internal static unsafe std.aas* ehm(std.aas* _Zero_then_variadic_args, std._Zero_then_variadic_args_t _0_1)
    {
        *(int*)_Zero_then_variadic_args = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 4) = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 8) = 0;
        return _Zero_then_variadic_args;
    }

    internal static unsafe std.xz* ehn(std.xz* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchange for SuperelevationIssue pointers: returns the previous value and stores the new
    /// one.
    /// </summary>
    internal static unsafe SuperelevationIssue* eho(SuperelevationIssue** _Val, void** _New_val)
    {
        var _Result = *_Val;
        *_Val = *(SuperelevationIssue**)_New_val;
        return _Result;
    }

    /// <summary>
    /// Fills three int slots from the three SuperelevationIssue pointer slots in order; the std.xz
    /// argument is not read.
    /// </summary>
    internal static unsafe std.aay* ehp(std.aay* _One_then_variadic_args, std._One_then_variadic_args_t __unnamed000, std.xz* _Val1, SuperelevationIssue** _Val20, SuperelevationIssue** _Val21, SuperelevationIssue** _Val22)
    {
        *(int*)_One_then_variadic_args = *(int*)_Val20;
        *(int*)((byte*)_One_then_variadic_args + 4) = *(int*)_Val21;
        *(int*)((byte*)_One_then_variadic_args + 8) = *(int*)_Val22;
        return _One_then_variadic_args;
    }

    internal static unsafe std.aed* ehq(std.aed* _Val)
    {
        return _Val;
    }
    /// <summary>
    /// Same move loop as ehf for NtvProfile slots, handing each taken pointer to fxr. Slots where
    /// _Dest equals _First are skipped but still counted in the returned position.
    /// </summary>
    internal static unsafe std.qa* ehr(std.qa* _First, std.qa* _Last, std.qa* _Dest)
    {
        if (_First != _Last)
        {
            do
            {
                if (_Dest != _First)
                {
                    NtvProfile* _Tmp = *(NtvProfile**)_First;
                    *(int*)_First = 0;
                    fxr(_Dest, _Tmp);
                }

                _Dest = (std.qa*)((byte*)_Dest + 4);
                _First = (std.qa*)((byte*)_First + 4);
            }
            while (_First != _Last);
        }

        return _Dest;
    }

    internal static unsafe std.qa* ehs(std.qa* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Passes the slot to crr; the std.ya argument is ignored.
    /// </summary>
    internal static unsafe void eht(std.ya* __unnamed000, std.qa* _Ptr)
    {
        crr(_Ptr);
    }

    internal static unsafe std.qa* ehu(std.qa* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Transfers an NtvProfile pointer and zeroes the source slot, with the same read-before-clear
    /// order as ehk.
    /// </summary>
    internal static unsafe void ehv(std.ya* __unnamed000, std.qa* _Ptr, std.qa* _New_val)
    {
        var _Tmp = *(NtvProfile**)_New_val;
        *(int*)_New_val = 0;
        *(NtvProfile**)_Ptr = _Tmp;
    }

    internal static unsafe std.qz* ehx(std.qz* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// ehy and eia do nothing with their arguments.
    /// </summary>
    internal static unsafe void ehy(std.yc* _Left, std.yc* _Right)
    {
    }

    internal static unsafe std.ra* ehz(std.ra* _Val)
    {
        return _Val;
    }

    internal static unsafe void eia(std.ye* _Left, std.ye* _Right)
    {
    }

    internal static unsafe std.pz* eib(std.pz* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.pz* eic(std.pz* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Transfers an NtvProfilePoint pointer from _New_val to _Ptr and then leaves the source slot
    /// zeroed.
    /// </summary>
    internal static unsafe void eid(std.ye* __unnamed000, std.pz* _Ptr, std.pz* _New_val)
    {
        var _Tmp = *(NtvProfilePoint**)_New_val;
        *(int*)_New_val = 0;
        *(NtvProfilePoint**)_Ptr = _Tmp;
    }

    /// <summary>
    /// eif, eig and eih each return the CurveDesignSpeed address they were given.
    /// </summary>
    internal static unsafe CurveDesignSpeed* eif(CurveDesignSpeed* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CurveDesignSpeed* eig(CurveDesignSpeed* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CurveDesignSpeed* eih(CurveDesignSpeed* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.yf* eik(std.yf* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchange for CurveDesignSpeed pointers.
    /// </summary>
    internal static unsafe CurveDesignSpeed* eil(CurveDesignSpeed** _Val, void** _New_val)
    {
        var _Result = *_Val;
        *_Val = *(CurveDesignSpeed**)_New_val;
        return _Result;
    }

    /// <summary>
    /// Fills three int slots from *_Val20, *_Val21 and *_Val22. ein writes zeros in the same three
    /// positions.
    /// </summary>
    internal static unsafe std.abc* eim(std.abc* _One_then_variadic_args, std._One_then_variadic_args_t __unnamed000, std.yf* _Val1, CurveDesignSpeed** _Val20, CurveDesignSpeed** _Val21, CurveDesignSpeed** _Val22)
    {
        *(int*)_One_then_variadic_args = *(int*)_Val20;
        *(int*)((byte*)_One_then_variadic_args + 4) = *(int*)_Val21;
        *(int*)((byte*)_One_then_variadic_args + 8) = *(int*)_Val22;
        return _One_then_variadic_args;
    }

    internal static unsafe std.abc* ein(std.abc* _Zero_then_variadic_args, std._Zero_then_variadic_args_t _0_1)
    {
        *(int*)_Zero_then_variadic_args = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 4) = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 8) = 0;
        return _Zero_then_variadic_args;
    }

    internal static unsafe std.yg* eio(std.yg* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchange for SuperelevationCurve pointers: the old pointer is returned after the slot takes
    /// the new one.
    /// </summary>
    internal static unsafe SuperelevationCurve* eip(SuperelevationCurve** _Val, void** _New_val)
    {
        var _Result = *_Val;
        *_Val = *(SuperelevationCurve**)_New_val;
        return _Result;
    }

    /// <summary>
    /// Three-slot fill from SuperelevationCurve pointer slots, in the same order as efx.
    /// </summary>
    internal static unsafe std.abd* eiq(std.abd* _One_then_variadic_args, std._One_then_variadic_args_t __unnamed000, std.yg* _Val1, SuperelevationCurve** _Val20, SuperelevationCurve** _Val21, SuperelevationCurve** _Val22)
    {
        *(int*)_One_then_variadic_args = *(int*)_Val20;
        *(int*)((byte*)_One_then_variadic_args + 4) = *(int*)_Val21;
        *(int*)((byte*)_One_then_variadic_args + 8) = *(int*)_Val22;
        return _One_then_variadic_args;
    }

    internal static unsafe std.yh* eir(std.yh* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchange for SuperelevationNode pointers.
    /// </summary>
    internal static unsafe SuperelevationNode* eis(SuperelevationNode** _Val, void** _New_val)
    {
        var _Result = *_Val;
        *_Val = *(SuperelevationNode**)_New_val;
        return _Result;
    }

    /// <summary>
    /// Three-slot fill from SuperelevationNode pointer slots; _Val1 is not read.
    /// </summary>
    internal static unsafe std.abe* eit(std.abe* _One_then_variadic_args, std._One_then_variadic_args_t __unnamed000, std.yh* _Val1, SuperelevationNode** _Val20, SuperelevationNode** _Val21, SuperelevationNode** _Val22)
    {
        *(int*)_One_then_variadic_args = *(int*)_Val20;
        *(int*)((byte*)_One_then_variadic_args + 4) = *(int*)_Val21;
        *(int*)((byte*)_One_then_variadic_args + 8) = *(int*)_Val22;
        return _One_then_variadic_args;
    }

    internal static unsafe sbyte* eiu(sbyte* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Zero-fills the three int slots; the std.rg argument is accepted but unused.
    /// </summary>
    internal static unsafe std.abf* eiv(std.abf* _One_then_variadic_args, std._One_then_variadic_args_t __unnamed000, std.rg* _Val1)
    {
        *(int*)_One_then_variadic_args = 0;
        *(int*)((byte*)_One_then_variadic_args + 4) = 0;
        *(int*)((byte*)_One_then_variadic_args + 8) = 0;
        return _One_then_variadic_args;
    }

    internal static unsafe std.ade* eix(std.ade* _Zero_then_variadic_args, std._Zero_then_variadic_args_t _0_1)
    {
        *(int*)_Zero_then_variadic_args = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 4) = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 8) = 0;
        return _Zero_then_variadic_args;
    }

    internal static unsafe std.adf* eiy(std.adf* _Zero_then_variadic_args, std._Zero_then_variadic_args_t _0_1)
    {
        *(int*)_Zero_then_variadic_args = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 4) = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 8) = 0;
        return _Zero_then_variadic_args;
    }

    internal static unsafe CoordinateReferenceSystem* eiz(CoordinateReferenceSystem* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CoordinateReferenceSystem* eja(CoordinateReferenceSystem* _Arg)
    {
        return _Arg;
    }

    internal static unsafe CoordinateReferenceSystem* ejb(CoordinateReferenceSystem* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Forwards destination and source to imm; the std.yj argument is not read.
    /// </summary>
    internal static unsafe void ejc(std.yj* __unnamed000, CoordinateReferenceSystem* _Ptr, CoordinateReferenceSystem* _New_val)
    {
        imm(_Ptr, _New_val);
    }

    internal static unsafe std.abi* eje(std.abi* _Zero_then_variadic_args, std._Zero_then_variadic_args_t _0_1)
    {
        *(int*)_Zero_then_variadic_args = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 4) = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 8) = 0;
        return _Zero_then_variadic_args;
    }
    /// <summary>
    /// Returns whichever pointer refers to the larger leading int, comparing both as unsigned. For
    /// example, 5 against 7 returns _Right, while 0xFFFFFFFF against 1 returns _Left, because -1
    /// reads as the largest unsigned value. On a tie _Left is returned, since only a strictly
    /// larger right value selects _Right.
    /// </summary>
    internal static unsafe sbyte** ejf(sbyte** _Left, sbyte** _Right)
    {
        sbyte** _Result;
        if ((uint)*(int*)_Left < (uint)*(int*)_Right)
        {
            _Result = _Right;
        }
        else
        {
            _Result = _Left;
        }

        return _Result;
    }

    internal static unsafe sbyte* ejg(sbyte* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.rn* ejh(std.rn* _Val)
    {
        return _Val;
    }

    internal static unsafe std.aei* eji(std.aei* _Val)
    {
        return _Val;
    }

    /// <summary>
    /// Copies the block [_First, _Last) to _Dest with Buffer.MemoryCopy and returns _Dest advanced
    /// by the same number of bytes. The byte distance between the two pointers is used as both the
    /// copy length and the stated destination size. An empty range copies nothing and returns
    /// _Dest. _Dest must have room for the whole block.
    /// </summary>
    internal static unsafe Polygon3D** ejj(Polygon3D** _First, Polygon3D** _Last, Polygon3D** _Dest)
    {
        uint _Count = (uint)((byte*)_Last - (byte*)_First);
        Buffer.MemoryCopy(_First, _Dest, _Count, _Count);
        return (Polygon3D**)((byte*)_Dest + (int)_Count);
    }

    internal static unsafe Polygon3D** ejk(Polygon3D** _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Does nothing: the slot holds a plain pointer, and nothing is cleared or released.
    /// </summary>
    internal static unsafe void ejl(std.yk* __unnamed000, Polygon3D** _Ptr)
    {
    }

    internal static unsafe Polygon3D** ejm(Polygon3D** _Arg)
    {
        return _Arg;
    }

    internal static unsafe Polygon3D** ejn(Polygon3D** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the pointer from _New_val into _Ptr. Unlike ehk, the source slot is not cleared, so
    /// both slots end up holding the same pointer.
    /// </summary>
    internal static unsafe void ejo(std.yk* __unnamed000, Polygon3D** _Ptr, Polygon3D** _New_val)
    {
        *_Ptr = *_New_val;
    }

    internal static unsafe std.abj* ejq(std.abj* _Zero_then_variadic_args, std._Zero_then_variadic_args_t _0_1)
    {
        *(int*)_Zero_then_variadic_args = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 4) = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 8) = 0;
        return _Zero_then_variadic_args;
    }

    internal static unsafe Vertex3D* ejr(Vertex3D* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.rv* ejs(std.rv* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchange for Vertex3D pointers: returns *_Val as it was and stores the pointer from
    /// *_New_val.
    /// </summary>
    internal static unsafe Vertex3D* ejt(Vertex3D** _Val, void** _New_val)
    {
        var _Result = *_Val;
        *_Val = *(Vertex3D**)_New_val;
        return _Result;
    }

    /// <summary>
    /// Three-slot fill from Vertex3D pointer slots. ejv and ejx zero the same positions instead.
    /// </summary>
    internal static unsafe std.yn* eju(std.yn* _One_then_variadic_args, std._One_then_variadic_args_t __unnamed000, std.rv* _Val1, Vertex3D** _Val20, Vertex3D** _Val21, Vertex3D** _Val22)
    {
        *(int*)_One_then_variadic_args = *(int*)_Val20;
        *(int*)((byte*)_One_then_variadic_args + 4) = *(int*)_Val21;
        *(int*)((byte*)_One_then_variadic_args + 8) = *(int*)_Val22;
        return _One_then_variadic_args;
    }

    internal static unsafe std.yn* ejv(std.yn* _One_then_variadic_args, std._One_then_variadic_args_t __unnamed000, std.rv* _Val1)
    {
        *(int*)_One_then_variadic_args = 0;
        *(int*)((byte*)_One_then_variadic_args + 4) = 0;
        *(int*)((byte*)_One_then_variadic_args + 8) = 0;
        return _One_then_variadic_args;
    }

    /// <summary>
    /// Forwards the vertex range to flw with _Al recast as std.rv*, returning flw's end position.
    /// </summary>
    internal static unsafe Vertex3D* ejw(std.nt* _Al, Vertex3D* _First, Vertex3D* _Last, Vertex3D* _Dest)
    {
        return flw(_First, _Last, _Dest, (std.rv*)_Al);
    }

    /// <summary>
    /// Zero-fills the three int slots of a std.yn target; the tag argument is not read.
    /// </summary>
    internal static unsafe std.yn* ejx(std.yn* _Zero_then_variadic_args, std._Zero_then_variadic_args_t _0_1)
    {
        *(int*)_Zero_then_variadic_args = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 4) = 0;
        *(int*)((byte*)_Zero_then_variadic_args + 8) = 0;
        return _Zero_then_variadic_args;
    }
}
