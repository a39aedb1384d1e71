internal partial class Module1
{
    /// <summary>
    /// Linear search over the pointer slots from _First up to but not including _Last. It returns
    /// the first slot whose stored pointer equals *_Val, with both values cast to uint for the
    /// comparison, or _Last when nothing matches. The tag is never read. Example: for slots {A, B,
    /// C} and *_Val == B, the result is _First + 1; for a value not present, it is _Last.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.RasterRing** fzx(
      BravaZa.GeoCAD.RasterRing** _First,
      BravaZa.GeoCAD.RasterRing** _Last,
      BravaZa.GeoCAD.RasterRing** _Val,
      std.ej tag)
    {
        // On an empty range _Val is never dereferenced, and _First, which already equals _Last, is
        // returned.
        if (_First != _Last)
        {
            // The target is read and cast once, so every later comparison uses the value *_Val
            // held on entry.
            var _Val2 = (uint)*_Val;
            while ((uint)*_First != _Val2)
            {
                ++_First;
                // The end check comes right after each step, so the slot at _Last is never read.
                if (_First == _Last)
                {
                    return _First;
                }
            }
        }
        // Reached only when the loop stops on a match, or when the range was empty from the start.
        return _First;
    }

    /// <summary>
    /// Identity helper that returns its argument unchanged, with no dereference and no null check.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.RasterRing*** fzy(BravaZa.GeoCAD.RasterRing*** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same search as fzx but over Geometry slots: the first slot matching *_Val, or _Last, is
    /// returned, and an empty range leaves _Val unread.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Geometry** fzz(
      BravaZa.GeoCAD.Geometry** _First,
      BravaZa.GeoCAD.Geometry** _Last,
      BravaZa.GeoCAD.Geometry** _Val,
      std.ej tag)
    {
        if (_First != _Last)
        {
            var _Val2 = (uint)*_Val;
            while ((uint)*_First != _Val2)
            {
                ++_First;
                if (_First == _Last)
                {
                    return _First;
                }
            }
        }
        return _First;
    }

    internal static unsafe BravaZa.GeoCAD.Geometry*** gaa(BravaZa.GeoCAD.Geometry*** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Stores the pointer held in *value into pair-&gt;_Myval2 and returns pair. The tag argument
    /// is not read, and no other field of pair is written here.
    /// </summary>
    internal static unsafe std.xw* gab(
      std.xw* pair,
      std._Zero_then_variadic_args_t tag,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint** value)
    {
        pair->_Myval2 = *value;
        return pair;
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**
      gac(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Moves the pointer stored in *_Where by _Off whole std.ou elements, not bytes; a negative
    /// _Off moves it back. No range check is made, so the caller must keep the result inside the
    /// same array, or one past its end.
    /// </summary>
    internal static unsafe void gah(std.ou** _Where, int _Off)
    {
        *_Where += _Off;
    }

    internal static unsafe std.ou** gai(std.ou** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Same in-place pointer step as gah, scaled by the size of NtvCrossSection. For example, _Off
    /// = 2 moves *_Where past two whole elements.
    /// </summary>
    internal static unsafe void gaj(
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection** _Where,
      int _Off)
    {
        *_Where += _Off;
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection**
      gak(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Writes *value into pair-&gt;_Myval2 and hands back the same pair; the tag is ignored.
    /// </summary>
    internal static unsafe std.xk* gal(
      std.xk* pair,
      std._Zero_then_variadic_args_t tag,
      BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile** value)
    {
        pair->_Myval2 = *value;
        return pair;
    }

    /// <summary>
    /// Same pattern as gal, but for an NtvProfilePoint pointer; only _Myval2 is written.
    /// </summary>
    internal static unsafe std.xi* gam(
      std.xi* pair,
      std._Zero_then_variadic_args_t tag,
      BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint** value)
    {
        pair->_Myval2 = *value;
        return pair;
    }

    /// <summary>
    /// Same pattern again, for an NtvCrossSectionSet pointer; only _Myval2 is written.
    /// </summary>
    internal static unsafe std.xg* gan(
      std.xg* pair,
      std._Zero_then_variadic_args_t tag,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionSet** value)
    {
        pair->_Myval2 = *value;
        return pair;
    }

    /// <summary>
    /// Search for *_Val among Raster pointer slots, with the same rules as fzx: the first match or
    /// _Last, and no read of _Val on an empty range.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Raster** gao(
      BravaZa.GeoCAD.Raster** _First,
      BravaZa.GeoCAD.Raster** _Last,
      BravaZa.GeoCAD.Raster** _Val,
      std.ej tag)
    {
        if (_First != _Last)
        {
            var _Val2 = (uint)*_Val;
            while ((uint)*_First != _Val2)
            {
                ++_First;
                if (_First == _Last)
                {
                    return _First;
                }
            }
        }
        return _First;
    }

    internal static unsafe BravaZa.GeoCAD.Raster*** gap(BravaZa.GeoCAD.Raster*** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the pointer value held in *_UIt into *_It; neither location is dereferenced further.
    /// </summary>
    internal static unsafe void gaq(sbyte** _It, sbyte** _UIt)
    {
        *_It = *_UIt;
    }

    /// <summary>
    /// The body is empty, so calling it has no effect on the two iterators.
    /// </summary>
    internal static unsafe void gar(std.fo* _First, std.fo* _Last)
    {
    }

    /// <summary>
    /// Find over Project slots without a tag argument. It works on a local copy of _First and
    /// returns the first slot equal to *_Val, compared as uint, or _Last.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Project** gas(
      BravaZa.GeoCAD.Project** _First,
      BravaZa.GeoCAD.Project** _Last,
      BravaZa.GeoCAD.Project** _Val)
    {
        BravaZa.GeoCAD.Project** projectPtr = _First;
        if (_First != _Last)
        {
            var _Val2 = (uint)*_Val;
            while ((uint)*projectPtr != _Val2)
            {
                ++projectPtr;
                if (projectPtr == _Last)
                {
                    return projectPtr;
                }
            }
        }
        return projectPtr;
    }

    /// <summary>
    /// Sets the iterator's _Ptr field to the slot pointer held in *_UIt.
    /// </summary>
    internal static unsafe void gat(std.fo* _It, BravaZa.GeoCAD.Project*** _UIt)
    {
        _It->_Ptr = *_UIt;
    }

    internal static unsafe std.ds* gau(std.ds* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.xb** gav(std.xb** _Arg)
    {
        return _Arg;
    }

    internal static unsafe double* gaw(double* _Arg)
    {
        return _Arg;
    }

    internal static unsafe Gdiplus.Bitmap** gax(Gdiplus.Bitmap** _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.SmartObjectRichTextFeature**
      gay(BravaZa.GeoCAD.SmartObjectRichTextFeature** _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.SmartObject** gaz(BravaZa.GeoCAD.SmartObject** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Exchange helper: writes *_New_val into *_Val and returns the value *_Val held before.
    /// Example: if *_Val is P and *_New_val is Q, then afterwards *_Val is Q and P is returned.
    /// _New_val itself is left unchanged.
    /// </summary>
    internal static unsafe std.vs* gba(std.vs** _Val, std.vs** _New_val)
    {
        std.vs* vsPtr = *_Val;
        *_Val = *_New_val;
        return vsPtr;
    }

    /// <summary>
    /// Passes _Ptr and the fixed byte count 24 to delete; the _Al argument is not used.
    /// </summary>
    internal static unsafe void gbb(std.xd* _Al, std.vs* _Ptr)
    {
        delete(_Ptr, 24U);
    }

    /// <summary>
    /// Empty body: the slot at _Obj is neither read nor changed.
    /// </summary>
    internal static unsafe void gbc(std.vs** _Obj)
    {
    }

    /// <summary>
    /// Appends in place: cof writes value into the slot at _Mylast, then the end pointer moves one
    /// element. There is no capacity check here, so the caller must ensure a free slot exists. The
    /// increment comes after the write, so _Mylast only covers the slot once cof has returned.
    /// </summary>
    internal static unsafe void gbd(
      std.ame* vector,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* value)
    {
        cof(vector->_Mylast, value);
        ++vector->_Mylast;
    }

    /// <summary>
    /// Same in-place append as gbd for NtvCrossSection, using cmp for the slot write before moving
    /// _Mylast.
    /// </summary>
    internal static unsafe void gbf(
      std.amd* vector,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* value)
    {
        cmp(vector->_Mylast, value);
        ++vector->_Mylast;
    }

    /// <summary>
    /// Same in-place append for NtvCrossSectionLine, with cmg writing the slot; the caller must
    /// guarantee spare capacity.
    /// </summary>
    internal static unsafe void gbg(
      std.amc* vector,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* value)
    {
        cmg(vector->_Mylast, value);
        ++vector->_Mylast;
    }

    /// <summary>
    /// Same as gal except for the extra _Val1 argument, which is never read; only _Myval2 is set
    /// from *value.
    /// </summary>
    internal static unsafe std.xk* gbh(
      std.xk* pair,
      std._One_then_variadic_args_t tag,
      std.xl* _Val1,
      BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile** value)
    {
        pair->_Myval2 = *value;
        return pair;
    }

    internal static unsafe std.xj* gbi(std.xj* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Like gam with an ignored _Val1: copies *value into _Myval2 and returns pair.
    /// </summary>
    internal static unsafe std.xi* gbj(
      std.xi* pair,
      std._One_then_variadic_args_t tag,
      std.xj* _Val1,
      BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint** value)
    {
        pair->_Myval2 = *value;
        return pair;
    }

    internal static unsafe std.piecewise_construct_t* gbm(std.piecewise_construct_t* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.my* gbn(std.my* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Reinterprets the akt pointer as an eg pointer. The address is unchanged, and no conversion
    /// or check takes place.
    /// </summary>
    internal static unsafe std.eg* gbo(std.akt* _Val)
    {
        return (std.eg*)_Val;
    }

    internal static unsafe std.yt** gbp(std.yt** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Records _This_arg in holder-&gt;_Ptr and returns holder, so the call can be chained.
    /// </summary>
    internal static unsafe std.akf* gbq(std.akf* holder, std.eg* _This_arg)
    {
        holder->_Ptr = _This_arg;
        return holder;
    }

    internal static unsafe std.akf* gbr(std.akf* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Plain copy of one pointer value from *source into *_Obj.
    /// </summary>
    internal static unsafe void gbt(std.yt** _Obj, std.yt** source)
    {
        *_Obj = *source;
    }

    internal static unsafe std.yt** gbu(std.yt** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Backward block copy: moves the byte span from _First to _Last so that it ends exactly at
    /// _Dest, and returns where it begins. Example: three pointers of 4 bytes each give count 12,
    /// so the data lands 12 bytes before _Dest. Using memmove keeps this correct when the two spans
    /// overlap.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Raster** gbv(
      BravaZa.GeoCAD.Raster** _First,
      BravaZa.GeoCAD.Raster** _Last,
      BravaZa.GeoCAD.Raster** _Dest)
    {
        var count = (uint)((byte*)_Last - (byte*)_First);
        // The value returned is memmove's own result, which is its destination argument, _Dest -
        // count.
        return (BravaZa.GeoCAD.Raster**)memmove((byte*)_Dest - count, _First, count);
    }

    internal static unsafe std.xb** gbw(std.xb** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.akg* gbx(std.akg* holder, std.eg* _This_arg)
    {
        holder->_Ptr = _This_arg;
        return holder;
    }

    internal static unsafe std.akg* gby(std.akg* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies the pointer held in *source into *_Obj, with no other effect.
    /// </summary>
    internal static unsafe void gca(std.xb** _Obj, std.xb** source)
    {
        *_Obj = *source;
    }

    internal static unsafe std.xb** gcb(std.xb** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Forward block copy of ints that returns one past the last int written. Example: five ints
    /// are 20 bytes, so the result is _Dest + 5. Overlapping spans are handled by memmove.
    /// </summary>
    internal static unsafe int* gcc(int* _First, int* _Last, int* _Dest)
    {
        var count = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, count);
        return (int*)((byte*)_Dest + count);
    }

    /// <summary>
    /// Returns the int pointer stored at _Val; _Val must not be null.
    /// </summary>
    internal static unsafe int* gcd(int** _Val)
    {
        return *_Val;
    }

    /// <summary>
    /// Backward block copy for RasterRing pointer slots, with the same arithmetic and return value
    /// as gbv.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.RasterRing** gcg(
      BravaZa.GeoCAD.RasterRing** _First,
      BravaZa.GeoCAD.RasterRing** _Last,
      BravaZa.GeoCAD.RasterRing** _Dest)
    {
        var count = (uint)((byte*)_Last - (byte*)_First);
        return (BravaZa.GeoCAD.RasterRing**)memmove((byte*)_Dest - count, _First, count);
    }

    internal static unsafe sbyte* gcj(sbyte** _Val)
    {
        return *_Val;
    }

    /// <summary>
    /// Signed element count between the two pointers; it is negative if _Last lies before _First.
    /// </summary>
    internal static unsafe int gck(
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _First,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _Last)
    {
        return (int)(_Last - _First);
    }

    /// <summary>
    /// Returns the element _Off positions from _First, scaled by the element size; no bounds check
    /// is made.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* gcl(
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _First,
      int _Off)
    {
        return _First + _Off;
    }

    /// <summary>
    /// Copies element by element, calling cmq for each destination slot, and returns one past the
    /// last slot written. An empty range returns _Dest untouched. The copy walks forward, so a
    /// destination that starts inside the source span would be overwritten before it is read.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* gcm(
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _First,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _Last,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _Dest)
    {
        if (_First != _Last)
        {
            do
            {
                cmq(_Dest, _First);
                ++_Dest;
                ++_First;
            }
            while (_First != _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Number of NtvCrossSectionLine elements between the two pointers, as an int.
    /// </summary>
    internal static unsafe int gcn(
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _First,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _Last)
    {
        return (int)(_Last - _First);
    }

    /// <summary>
    /// Pointer _Off elements past _First; a negative _Off moves back.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine*
      gco(
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _First,
        int _Off)
    {
        return _First + _Off;
    }

    /// <summary>
    /// Element-wise forward copy using cmh per slot. It returns the end of the written range, or
    /// _Dest when _First == _Last.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine*
      gcp(
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _First,
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _Last,
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* _Dest)
    {
        if (_First != _Last)
        {
            do
            {
                cmh(_Dest, _First);
                ++_Dest;
                ++_First;
            }
            while (_First != _Last);
        }
        return _Dest;
    }

    /// <summary>
    /// Count of uint elements between the two pointers.
    /// </summary>
    internal static unsafe int gcq(uint* _First, uint* _Last)
    {
        return (int)(_Last - _First);
    }

    internal static unsafe uint* gcr(uint* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Offset by _Off uint elements, which is four bytes each.
    /// </summary>
    internal static unsafe uint* gcs(uint* _First, int _Off)
    {
        return _First + _Off;
    }

    /// <summary>
    /// Forward memmove of the uint block. Example: 3 elements move 12 bytes, and _Dest + 3 is
    /// returned.
    /// </summary>
    internal static unsafe uint* gct(uint* _First, uint* _Last, uint* _Dest)
    {
        var count = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, count);
        return (uint*)((byte*)_Dest + count);
    }

    /// <summary>
    /// Forwards the three range pointers to ghl, passing the allocator reinterpreted as a std.ko
    /// pointer.
    /// </summary>
    internal static unsafe uint* gcu(
      std.kr* allocator,
      uint* _First,
      uint* _Last,
      uint* _Dest)
    {
        return ghl(_First, _Last, _Dest, (std.ko*)allocator);
    }

    internal static unsafe std.vs** gcv(std.vs** _Val) => _Val;

    /// <summary>
    /// Returns the slot address as an untyped pointer, with its value unchanged.
    /// </summary>
    internal static unsafe void* gcw(std.vs** _It) => _It;

    internal static unsafe std.vs** gcx(std.vs** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.yt** gcy(std.yt** _Val) => _Val;

    /// <summary>
    /// Returns the given address as void*, unchanged.
    /// </summary>
    internal static unsafe void* gcz(std.yt** _It) => _It;

    /// <summary>
    /// Delegates to giz with the tree reinterpreted as yu*, its head node, and _Val. Neither tag
    /// argument is read.
    /// </summary>
    internal static unsafe std.yt* gda(
      std.fe* tree,
      std.akt* _Val,
      std.fe._Copy_tag copyTag,
      std.ej tag)
    {
        return giz((std.yu*)tree, tree->_Myhead, _Val);
    }

    /// <summary>
    /// Tears down a subtree. The right child is handled by recursion, while the left spine is
    /// followed in the loop. Each node is handed to fmn only after its _Left has been saved, so a
    /// node is not read after that call. The walk stops at any node whose _Isnil is nonzero.
    /// Example: for root R with children L and Rr, Rr's subtree goes first, then R goes to fmn,
    /// then the loop continues at L.
    /// </summary>
    internal static unsafe void gdb(std.ys* tree, std.yu* _Al, std.yt* _Rootnode)
    {
        while (_Rootnode->_Isnil == 0)
        {
            gdb(tree, _Al, _Rootnode->_Right);
            std.yt* ptr = _Rootnode;
            _Rootnode = _Rootnode->_Left;
            fmn(_Al, ptr);
        }
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionModelInput*
      gdc(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionModelInput* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Initialises the slot at _Ptr from source through imh; the allocator is not used.
    /// </summary>
    internal static unsafe void gdd(
      std.xf* allocator,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionModelInput* _Ptr,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionModelInput* source)
    {
        imh(_Ptr, source);
    }

    /// <summary>
    /// Copies one double from source into _Ptr; the allocator argument is ignored.
    /// </summary>
    internal static unsafe void gde(std.xq* allocator, double* _Ptr, double* source)
    {
        *_Ptr = *source;
    }

    internal static unsafe uint* gdf(uint* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Copies one uint into _Ptr; the allocator argument is unused.
    /// </summary>
    internal static unsafe void gdg(std.ko* allocator, uint* _Ptr, uint* source)
    {
        *_Ptr = *source;
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint*
      gdh(
        BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// In-place append: imn fills the slot at _Mylast from value, then _Mylast advances by one
    /// NtvSomePoint.
    /// </summary>
    internal static unsafe void gdi(
      std.alx* vector,
      BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvSomePoint* value)
    {
        imn(vector->_Mylast, value);
        ++vector->_Mylast;
    }

    /// <summary>
    /// Same append pattern, using iiv for the CrossSectionModelViewInput slot; the caller must
    /// provide a free slot.
    /// </summary>
    internal static unsafe void gdj(
      std.ame* vector,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* value)
    {
        iiv(vector->_Mylast, value);
        ++vector->_Mylast;
    }

    /// <summary>
    /// Appends an NtvCrossSection through iis, then extends _Mylast.
    /// </summary>
    internal static unsafe void gdk(
      std.amd* vector,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* value)
    {
        iis(vector->_Mylast, value);
        ++vector->_Mylast;
    }

    /// <summary>
    /// Appends an NtvCrossSectionLine through iiq, then extends _Mylast.
    /// </summary>
    internal static unsafe void gdl(
      std.amc* vector,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine* value)
    {
        iiq(vector->_Mylast, value);
        ++vector->_Mylast;
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine**
      gdm(
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionLine** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Calls crn on _Ptr; the allocator argument is never read.
    /// </summary>
    internal static unsafe void gdo(std.ye* allocator, std.pz* _Ptr)
    {
        crn(_Ptr);
    }

    internal static unsafe sbyte* gds(sbyte** _Val)
    {
        return *_Val;
    }

    /// <summary>
    /// Appends a CoordinateReferenceSystem at _Mylast through imm, then advances the end pointer.
    /// </summary>
    internal static unsafe void gdu(
      std.alr* vector,
      BravaZa.GeoCAD.CoordinateReferenceSystem* value)
    {
        imm(vector->_Mylast, value);
        ++vector->_Mylast;
    }

    internal static unsafe BravaZa.GeoCAD.Types.PolyVertex*
      gdx(BravaZa.GeoCAD.Types.PolyVertex* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Forward memmove of Project pointer slots; it returns _Dest advanced by the bytes copied,
    /// which is the first slot not written.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Project** gdz(
      BravaZa.GeoCAD.Project** _First,
      BravaZa.GeoCAD.Project** _Last,
      BravaZa.GeoCAD.Project** _Dest)
    {
        var count = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, count);
        return (BravaZa.GeoCAD.Project**)((byte*)_Dest + count);
    }

    /// <summary>
    /// Reads the Project slot pointer stored at _Val.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Project** gea(BravaZa.GeoCAD.Project*** _Val)
    {
        return *_Val;
    }

    /// <summary>
    /// Same forward block copy for WMService pointers, returning the end of the destination.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.WMService** ged(
      BravaZa.GeoCAD.WMService** _First,
      BravaZa.GeoCAD.WMService** _Last,
      BravaZa.GeoCAD.WMService** _Dest)
    {
        var count = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, count);
        return (BravaZa.GeoCAD.WMService**)((byte*)_Dest + count);
    }

    /// <summary>
    /// Returns the WMService slot pointer held in *_Val.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.WMService** gee(BravaZa.GeoCAD.WMService*** _Val)
    {
        return *_Val;
    }

    /// <summary>
    /// Forward block copy for Layer pointers. Example: four slots copied give _Dest + 4.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Layer** geg(
      BravaZa.GeoCAD.Layer** _First,
      BravaZa.GeoCAD.Layer** _Last,
      BravaZa.GeoCAD.Layer** _Dest)
    {
        var count = (uint)((byte*)_Last - (byte*)_First);
        memmove(_Dest, _First, count);
        return (BravaZa.GeoCAD.Layer**)((byte*)_Dest + count);
    }

    /// <summary>
    /// Returns the Layer slot pointer stored in *_Val.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Layer** geh(BravaZa.GeoCAD.Layer*** _Val)
    {
        return *_Val;
    }

    internal static unsafe std.zm* gel(std.zm* _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.tn* gem(std.tn* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Appends a slot filled by grk alone, since no source value is passed, then moves _Mylast one
    /// element on.
    /// </summary>
    internal static unsafe void geo(std.aky* vector)
    {
        grk(vector->_Mylast);
        ++vector->_Mylast;
    }

    internal static unsafe std.ack* gep(std.ack* _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.Types.Vertex2D** geq(BravaZa.GeoCAD.Types.Vertex2D** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Like geo, but the new slot at _Mylast is filled by gyg.
    /// </summary>
    internal static unsafe void ger(std.akx* vector)
    {
        gyg(vector->_Mylast);
        ++vector->_Mylast;
    }

    internal static unsafe std.xy* ges(std.xy* _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.Raster** geu(BravaZa.GeoCAD.Raster** _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Exchange that accepts the new value as void*. The new value is cast to an NtvProfilePoint
    /// pointer and stored, and the previous pointer is returned.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint* gev(
      BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint** _Val,
      void** _New_val)
    {
        BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint* profilePointPtr = *_Val;
        *_Val = (BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint*)*_New_val;
        return profilePointPtr;
    }

    /// <summary>
    /// Exchange for NtvProfile pointers: the old *_Val is returned and *_New_val takes its place.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile* gew(
      BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile** _Val,
      BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile** _New_val)
    {
        BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile* ntvProfilePtr = *_Val;
        *_Val = *_New_val;
        return ntvProfilePtr;
    }

    /// <summary>
    /// Same exchange as gew, but the new value arrives as void* and is cast before it is stored.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile* gex(
      BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile** _Val,
      void** _New_val)
    {
        BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile* ntvProfilePtr = *_Val;
        *_Val = (BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile*)*_New_val;
        return ntvProfilePtr;
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection*
      gey(
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.ou* gez(std.ou* _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Swaps in *_New_val and hands back the NtvSectionPoint pointer that was there before.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint*
      gfa(
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint** _Val,
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint** _New_val)
    {
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint* sectionPointPtr = *_Val;
        *_Val = *_New_val;
        return sectionPointPtr;
    }

    internal static unsafe BravaZa.GeoCAD.RasterRing** gfb(BravaZa.GeoCAD.RasterRing** _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe std.eg* gfc(std.eg* _Ptr)
    {
        return _Ptr;
    }

    internal static unsafe BravaZa.GeoCAD.Geometry** gfd(BravaZa.GeoCAD.Geometry** _Ptr)
    {
        return _Ptr;
    }

    /// <summary>
    /// Returns the Vertex2D pointer stored at _It.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Types.Vertex2D* gff(
      BravaZa.GeoCAD.Types.Vertex2D** _It)
    {
        return *_It;
    }

    /// <summary>
    /// Empty body: nothing in the range is touched, and _Al is not used.
    /// </summary>
    internal static unsafe void gfg(
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionMatchedModel* _First,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionMatchedModel* _Last,
      std.ane* _Al)
    {
    }

    /// <summary>
    /// Empty body: no symbol geometry slot is read or changed.
    /// </summary>
    internal static unsafe void gfh(
      BravaZa.GeoCAD.LineType.SymbolGeometry** _First,
      BravaZa.GeoCAD.LineType.SymbolGeometry** _Last,
      std.anf* _Al)
    {
    }

    /// <summary>
    /// Calls crn on value, then passes value to delete with size 4 only if bit 0 of flags is set.
    /// Examples: flags 0 runs crn only, while flags 1 or 3 also call delete. The same pointer is
    /// returned in every case.
    /// </summary>
    internal static unsafe void* gfm(std.pz* value, uint flags)
    {
        crn(value);
        if (((int)flags & 1) != 0)
        {
            delete(value, 4U);
        }
        return value;
    }

    /// <summary>
    /// Calls cut on each std.ou from _Myfirst up to _Mylast, in forward order. Both bounds are read
    /// once before the loop, and an empty range makes no call.
    /// </summary>
    internal static unsafe void gfn(std.anm* range)
    {
        std.ou* ouPtr1 = range->_Mylast;
        std.ou* ouPtr2 = range->_Myfirst;
        if (ouPtr2 != ouPtr1)
        {
            do
            {
                cut(ouPtr2);
                ++ouPtr2;
            }
            while (ouPtr2 != ouPtr1);
        }
    }

    /// <summary>
    /// Stores the two bounds in range and returns it.
    /// </summary>
    internal static unsafe std.anm* gfo(
      std.anm* range,
      std.ou* _First_,
      std.ou* _Last_)
    {
        range->_Myfirst = _First_;
        range->_Mylast = _Last_;
        return range;
    }

    /// <summary>
    /// Points the iterator at the given Project slot.
    /// </summary>
    internal static unsafe void gfp(std.fo* iterator, BravaZa.GeoCAD.Project** _It)
    {
        iterator->_Ptr = _It;
    }

    /// <summary>
    /// Moves three fields from _Right into target and leaves them null in _Right. All three are
    /// saved before any write to target, so calling it with target == _Right leaves the object as
    /// it was. Target's previous values are overwritten without being read.
    /// </summary>
    internal static unsafe std.ox*
      iji(std.ox* target, std.ox*
      _Right)
    {
        std.al._Container_proxy* ptr = _Right->_Myproxy;
        _Right->_Myproxy = null;
        std.yx* myhead = _Right->_Myhead;
        _Right->_Myhead = null;
        var num = _Right->_Mypair._Myval2;
        _Right->_Mypair._Myval2 = null;
        target->_Myproxy = ptr;
        target->_Myhead = myhead;
        target->_Mypair._Myval2 = num;
        return target;
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint**
      gfq(
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvSectionPoint** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Fills pair from the two sources: first from *_Val1 and second from *_Val2.
    /// </summary>
    internal static unsafe std.ani* gfr(
      std.ani* pair,
      std.ou** _Val1,
      int* _Val2)
    {
        pair->first = *_Val1;
        pair->second = *_Val2;
        return pair;
    }

    /// <summary>
    /// Same as gfr, but first comes from an untyped pointer that is cast to std.ou*.
    /// </summary>
    internal static unsafe std.ani* gfs(std.ani* pair, void** _Val1, int* _Val2)
    {
        pair->first = (std.ou*)*_Val1;
        pair->second = *_Val2;
        return pair;
    }

    /// <summary>
    /// Calls fiw on 32-element chunks, then once more on whatever is left. The chunk count is
    /// ((_Count - 33) &gt;&gt; 5) + 1, so the final call always has 1 to 32 elements. Example:
    /// _Count 100 gives 3 chunks, then the final call covers the rest; _Count 64 gives 1 chunk and
    /// a final call over 32. For _Count of 32 or less, only the final call runs.
    /// </summary>
    internal static unsafe void gft(
      std.ou* _First,
      std.ou* _Last,
      int _Count,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.au.__l2.cx _Pred)
    {
        if (32 < _Count)
        {
            uint num = (uint)((_Count - 1 - 32 >> 5) + 1);
            do
            {
                // Each chunk starts where fiw's result for the previous chunk points.
                _First = fiw(_First, _First + 32, _Pred);
                --num;
            }
            while (num > 0U);
        }
        fiw(_First, _Last, _Pred);
    }

    /// <summary>
    /// Returns the element just before _First; the caller must ensure such an element exists.
    /// </summary>
    internal static unsafe std.ou* gfw(std.ou* _First)
    {
        return _First - 1;
    }

    /// <summary>
    /// Picks a helper by size. gil runs when the first part is no larger than the second and fits
    /// in _Capacity; otherwise gim runs if the second part fits; otherwise gin receives the full
    /// counts. Examples with capacity 15: counts 10 and 20 use gil, counts 20 and 10 or 10 and 5
    /// use gim, and counts 20 and 30 use gin.
    /// </summary>
    internal static unsafe void gfz(
      std.ou* _First,
      std.ou* _Mid,
      std.ou* _Last,
      int _Count1,
      int _Count2,
      std.ou* _Temp_ptr,
      int _Capacity,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.au.__l2.cx _Pred)
    {
        if (_Count1 <= _Count2 && _Count1 <= _Capacity)
        {
            gil(_First, _Mid, _Last, _Temp_ptr, _Pred);
        }
        else if (_Count2 <= _Capacity)
        {
            gim(_First, _Mid, _Last, _Temp_ptr, _Pred);
        }
        else
        {
            gin(_First, _Mid, _Last, _Count1, _Count2, _Temp_ptr, _Capacity, _Pred);
        }
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile**
      gga(
        BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfile** _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint**
      ggb(
        BravaZa.GeoCAD.Modules.RoadDesign.Alignment.NtvProfilePoint** _Arg)
    {
        return _Arg;
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionSet**
      ggc(
        BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSectionSet** _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Tagged variant of gas: the first Project slot equal to *_Val, or _Last; the tag itself is
    /// unused.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.Project** ggd(
      BravaZa.GeoCAD.Project** _First,
      BravaZa.GeoCAD.Project** _Last,
      BravaZa.GeoCAD.Project** _Val,
      std.ej tag)
    {
        if (_First != _Last)
        {
            var _Val2 = (uint)*_Val;
            while ((uint)*_First != _Val2)
            {
                ++_First;
                if (_First == _Last)
                {
                    return _First;
                }
            }
        }
        return _First;
    }

    internal static unsafe BravaZa.GeoCAD.Project*** gge(BravaZa.GeoCAD.Project*** _Arg)
    {
        return _Arg;
    }

    internal static unsafe std.pm* ggf(std.pm* _Val) => _Val;

    /// <summary>
    /// Empty body: _Ptr and the allocator are left untouched.
    /// </summary>
    internal static unsafe void ggg(std.xd* allocator, std.pm* _Ptr)
    {
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput*
      ggh(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Initialises the slot at _Ptr from source through cof; the allocator is not consulted.
    /// </summary>
    internal static unsafe void ggi(
      std.xn* allocator,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* _Ptr,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.CrossSectionModelViewInput* source)
    {
        cof(_Ptr, source);
    }

    /// <summary>
    /// Copies one double from source into _Ptr; the allocator argument is unused.
    /// </summary>
    internal static unsafe void ggj(std.xq* allocator, double* _Ptr, double* source)
    {
        *_Ptr = *source;
    }

    internal static unsafe BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection*
      ggk(BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _Arg)
    {
        return _Arg;
    }

    /// <summary>
    /// Fills the slot at _Ptr from source using cmp, ignoring the allocator argument.
    /// </summary>
    internal static unsafe void ggl(
      std.xs* allocator,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* _Ptr,
      BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.NtvCrossSection* source)
    {
        cmp(_Ptr, source);
    }
}
