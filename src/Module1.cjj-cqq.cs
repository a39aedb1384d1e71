/*
 * Lets managed code create, copy, measure and tear down engine structures through raw pointers and
 * fixed byte offsets, where pointers take 4 bytes. Text blocks are built by cjj or cjo, which put
 * a wide COM string at offset 0 and a second pointer at offset 4; cjk and cjn hand the block to
 * cjq, and cjv frees both strings. Each deleting destructor runs its cleanup first, frees the
 * block with its byte size only when bit 0 of _Flags is set, and returns the pointer. Vector
 * helpers read the begin, end and capacity pointers at offsets 0, 4 and 8. Save callbacks reach a
 * managed ISaveFileAction through a GCHandle that cqo allocates, cqm retargets and cqn frees.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Interfaces;
using SmartObject = BravaZa.GeoCAD.SmartObject;
using SuperelevationOptions = BravaZa.GeoCAD.Modules.RoadDesign.Alignment.SuperelevationOptions;
using BravaZa.GeoCAD.Modules.Halihazir.Delaunay;
using BravaZa.GeoCAD.Modules.RoadDesign;
using BravaZa.GeoCAD.Modules.RoadDesign.Alignment;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.at.__l2;
using BravaZa.GeoCAD.Modules.RoadDesign.CrossSection.ar.__l2;
using BravaZa.GeoCAD.Types;

internal unsafe partial class Module1
{
    /// <summary>
    /// Builds the 12-byte text block for a narrow string: gyc fills the pointer at offset 0, the
    /// pointer at offset 4 starts null and the int at offset 8 starts at 1.
    /// </summary>
    internal static _bstr_t* cjj(_bstr_t* @this, sbyte* s)
    {
        _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
        // Stays false if gyc throws, so the finally block knows to return the half-built block
        // with delete.
        bool constructed = false;
        _bstr_t.Data_t* result;
        try
        {
            if (data != null)
            {
                *(int*)((byte*)data + 4) = 0;
                *(int*)((byte*)data + 8) = 1;
                *(char**)data = gyc(s);
                // The block is assigned to the caller's slot only after construction succeeds, so
                // a failed build leaves no dangling block in it.
                result = data;
            }
            else
            {
                // A null from @new reaches the null check below, which stores the null and raises
                // out of memory.
                result = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                // Runs only when the try block threw, which keeps the 12 bytes from leaking.
                delete(data, 12u);
            }
        }

        *(_bstr_t.Data_t**)@this = result;
        // Raises out of memory after the null is stored, so the slot never keeps an old value.
        if (result == null)
        {
            // E_OUTOFMEMORY
            _com_issue_error(-2147024882);
        }
        return @this;
    }

    /// <summary>
    /// Wide-string form of the constructor above, with the same block layout and the same cleanup
    /// when it fails.
    /// </summary>
    internal static _bstr_t* cjj(_bstr_t* @this, char* s)
    {
        _bstr_t.Data_t* data = (_bstr_t.Data_t*)@new(12u);
        bool constructed = false;
        _bstr_t.Data_t* result;
        try
        {
            if (data != null)
            {
                *(int*)((byte*)data + 4) = 0;
                *(int*)((byte*)data + 8) = 1;
                // SysAllocString returns null for a null source, so a null s gives an empty block,
                // not an error.
                char* wide = SysAllocString(s);
                *(char**)data = wide;
                // Only a null result for a non-null source means allocation failed, and that case
                // is raised as out of memory.
                if (wide == null && s != null)
                {
                    _com_issue_error(-2147024882);
                }
                result = data;
            }
            else
            {
                result = null;
            }
            constructed = true;
        }
        finally
        {
            if (!constructed)
            {
                delete(data, 12u);
            }
        }

        *(_bstr_t.Data_t**)@this = result;
        if (result == null)
        {
            _com_issue_error(-2147024882);
        }
        return @this;
    }

    /// <summary>
    /// Releases the block through cjq and nulls the slot, so a second call finds null and does
    /// nothing.
    /// </summary>
    internal static void cjk(_bstr_t* @this)
    {
        _bstr_t.Data_t* data = *(_bstr_t.Data_t**)@this;
        if (data != null)
        {
            cjq(data);
            *(_bstr_t.Data_t**)@this = null;
        }
    }

    /// <summary>
    /// Same release as cjk: cjq on the block, then the slot is cleared.
    /// </summary>
    internal static void cjn(_bstr_t* @this)
    {
        _bstr_t.Data_t* data = *(_bstr_t.Data_t**)@this;
        if (data != null)
        {
            cjq(data);
            *(_bstr_t.Data_t**)@this = null;
        }
    }

    /// <summary>
    /// Builds the block in place in memory the caller already owns, with the same field values as
    /// cjj.
    /// </summary>
    internal static _bstr_t.Data_t* cjo(_bstr_t.Data_t* @this, sbyte* s)
    {
        *(int*)((byte*)@this + 4) = 0;
        *(int*)((byte*)@this + 8) = 1;
        *(char**)@this = gyc(s);
        return @this;
    }

    internal static _bstr_t.Data_t* cjo(_bstr_t.Data_t* @this, char* s)
    {
        *(int*)((byte*)@this + 4) = 0;
        *(int*)((byte*)@this + 8) = 1;
        // A null source gives a null wide string without an error, as in the constructor.
        char* wide = SysAllocString(s);
        *(char**)@this = wide;
        if (wide == null && s != null)
        {
            _com_issue_error(-2147024882);
        }
        return @this;
    }

    /// <summary>
    /// Frees both strings, and also the 12-byte block only when bit 0 of _Flags is set.
    /// </summary>
    internal static void* cjr(_bstr_t.Data_t* @this, uint _Flags)
    {
        cjv(@this);
        if ((_Flags & 1u) != 0u)
        {
            delete(@this, 12u);
        }
        return @this;
    }

    /// <summary>
    /// Returns the address of the wide-string field, which sits at offset 0 of the block.
    /// </summary>
    internal static char** cjs(_bstr_t.Data_t* @this)
    {
        return (char**)@this;
    }

    internal static void* cjt(uint sz)
    {
        return @new(sz);
    }

    internal static void cju(_bstr_t.Data_t* @this)
    {
        cjv(@this);
    }

    /// <summary>
    /// Frees the strings that the block owns and nulls each field, so repeated calls do nothing
    /// once the fields are empty.
    /// </summary>
    internal static void cjv(_bstr_t.Data_t* @this)
    {
        char* wide = *(char**)@this;
        if (wide != null)
        {
            // The wide string came from SysAllocString, so it must go back through SysFreeString.
            SysFreeString(wide);
            *(char**)@this = null;
        }

        // Offset 4 holds the narrow copy, a separate allocation released through grn.
        sbyte* narrow = *(sbyte**)((byte*)@this + 4);
        if (narrow != null)
        {
            grn(narrow);
            *(sbyte**)((byte*)@this + 4) = null;
        }
    }

    /// <summary>
    /// Copy-constructs a VARIANT from varSrc and raises any failing HRESULT.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static _variant_t* cjw(_variant_t* @this, _variant_t* varSrc)
    {
        // VariantCopy clears the destination before it copies, so the destination must first be a
        // valid empty VARIANT and not raw memory.
        VariantInit((tagVARIANT*)@this);
        int hr = VariantCopy((tagVARIANT*)@this, (tagVARIANT*)varSrc);
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
        return @this;
    }

    /// <summary>
    /// Returns true for any character that isn't whitespace according to isspace.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ckb(cb* @this, int ch)
    {
        return isspace(ch) == 0;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool ckc(cc* @this, int ch)
    {
        return isspace(ch) == 0;
    }

    /// <summary>
    /// Upper-cases a byte with toupper and narrows the result to a signed char.
    /// </summary>
    internal static sbyte cke(ce* @this, byte c)
    {
        return (sbyte)toupper(c);
    }

    /// <summary>
    /// Assigns nine 24-byte string fields one by one, at offsets 0, 24 through 192.
    /// </summary>
    internal static HardwareInfoV2* ckl(HardwareInfoV2* @this, HardwareInfoV2* _Right)
    {
        for (int offset = 0; offset <= 192; offset += 24)
        {
            std.eg* target = (std.eg*)((byte*)@this + offset);
            std.eg* source = (std.eg*)((byte*)_Right + offset);
            // Skips self-assignment, since clearing the target with dqf would also destroy the
            // source.
            if (target != source)
            {
                dqf(target);
                dqo(target, source);
            }
        }
        return @this;
    }

    internal static void* ckm(std.cg* @this, uint _Flags)
    {
        dow(@this);
        if ((_Flags & 1u) != 0u)
        {
            delete(@this, 12u);
        }
        return @this;
    }

    /// <summary>
    /// Reads a native string laid out with inline storage: length at offset 16, capacity at offset
    /// 20.
    /// </summary>
    internal static string ckn(std.@string* text)
    {
        int length = *(int*)((byte*)text + 16);
        sbyte* chars = (sbyte*)text;
        // A capacity of 16 or more means the text lives on the heap behind the pointer at offset
        // 0. A smaller capacity, for example 15 for "abc", means the bytes sit inline at offset 0.
        if (*(uint*)((byte*)text + 20) >= 16u)
        {
            chars = *(sbyte**)text;
        }
        return new string(chars, 0, length, Encoding.UTF8);
    }

    /// <summary>
    /// Zero-initializes the value: five ints, then two doubles at offsets 20 and 28.
    /// </summary>
    internal static LegacyDatumValue* ckp(LegacyDatumValue* @this)
    {
        *(int*)@this = 0;
        *(int*)((byte*)@this + 4) = 0;
        *(int*)((byte*)@this + 8) = 0;
        *(int*)((byte*)@this + 12) = 0;
        *(int*)((byte*)@this + 16) = 0;
        *(double*)((byte*)@this + 20) = 0d;
        *(double*)((byte*)@this + 28) = 0d;
        return @this;
    }

    /// <summary>
    /// Forwards the start of a read, with its size, to the managed object that cxx returns for the
    /// field at offset 4.
    /// </summary>
    internal static void cku(WinIOAction* @this, int size)
    {
        cxx((ok*)((byte*)@this + 4)).BeginRead(size);
    }

    /// <summary>
    /// Reports the read position to the same managed object.
    /// </summary>
    internal static void ckv(WinIOAction* @this, int pos)
    {
        cxx((ok*)((byte*)@this + 4)).Progress(pos);
    }

    /// <summary>
    /// Tells the managed object the read has ended.
    /// </summary>
    internal static void cky(WinIOAction* @this)
    {
        cxx((ok*)((byte*)@this + 4)).EndRead();
    }

    internal static void clc(IOAction* @this)
    {
    }

    /// <summary>
    /// Runs gsi, then frees the 12-byte object only when bit 0 of _Flags is set.
    /// </summary>
    internal static void* clh(LinearRing* @this, uint _Flags)
    {
        gsi(@this);
        if ((_Flags & 1u) != 0u)
        {
            delete(@this, 12u);
        }
        return @this;
    }

    /// <summary>
    /// Appends a string built from value to a vector of 24-byte elements.
    /// </summary>
    internal static std.eg* cli(std.nj* @this, sbyte** value)
    {
        std.eg* last = *(std.eg**)((byte*)@this + 4);
        // The end pointer at offset 4 differs from the capacity pointer at offset 8 when there is
        // room, so clj can build the element in place. When they are equal, ece is handed the end
        // pointer.
        if (last != *(std.eg**)((byte*)@this + 8))
        {
            return clj(@this, value);
        }
        return ece(@this, last, value);
    }

    /// <summary>
    /// Builds the new element at the current end with dfw, then moves the end forward by one
    /// 24-byte element and returns the new element.
    /// </summary>
    internal static std.eg* clj(std.nj* @this, sbyte** value)
    {
        dfw(*(std.eg**)((byte*)@this + 4), *value);
        std.eg* last = *(std.eg**)((byte*)@this + 4);
        *(std.eg**)((byte*)@this + 4) = (std.eg*)((byte*)last + 24);
        return last;
    }

    /// <summary>
    /// Same append pattern for 20-byte Vertex3D elements, made from two doubles and a float.
    /// </summary>
    internal static Vertex3D* clk(std.nt* @this, double* x, double* y, float* z)
    {
        Vertex3D* last = *(Vertex3D**)((byte*)@this + 4);
        if (last != *(Vertex3D**)((byte*)@this + 8))
        {
            return cll(@this, x, y, z);
        }
        // No spare capacity is left, so ece is not used here; ecl gets the end pointer instead.
        return ecl(@this, last, x, y, z);
    }

    /// <summary>
    /// Builds the vertex at the end with gsc, then moves the end forward 20 bytes.
    /// </summary>
    internal static Vertex3D* cll(std.nt* @this, double* x, double* y, float* z)
    {
        gsc(*(Vertex3D**)((byte*)@this + 4), *x, *y, *z);
        Vertex3D* last = *(Vertex3D**)((byte*)@this + 4);
        *(Vertex3D**)((byte*)@this + 4) = (Vertex3D*)((byte*)last + 20);
        return last;
    }

    /// <summary>
    /// Stores the three pointers, not the values, so later reads see the caller's current width,
    /// height and buffer.
    /// </summary>
    internal static os* clo(os* @this, uint* nWidth, uint* nHeight, sbyte** pBuffer)
    {
        *(uint**)@this = nWidth;
        *(uint**)((byte*)@this + 4) = nHeight;
        *(sbyte***)((byte*)@this + 8) = pBuffer;
        return @this;
    }

    /// <summary>
    /// Runs gvj, then frees the 52-byte object when bit 0 of _Flags is set.
    /// </summary>
    internal static void* clx(RasterRing* @this, uint _Flags)
    {
        gvj(@this);
        if ((_Flags & 1u) != 0u)
        {
            delete(@this, 52u);
        }
        return @this;
    }

    internal static dd* cmo(dd* @this, NtvSectionPoint** sections)
    {
        *(NtvSectionPoint***)@this = sections;
        return @this;
    }

    /// <summary>
    /// Copy-assigns a 120-byte frame field by field, matching the layout that cnx builds.
    /// </summary>
    internal static CrossSectionFrame* cmr(CrossSectionFrame* @this, CrossSectionFrame* _Right)
    {
        byte* target = (byte*)@this;
        byte* source = (byte*)_Right;
        *(double*)target = *(double*)source;
        // Each vertex is copied through imq and not as raw bytes; the byte at offset 76 is copied
        // alone.
        imq((Vertex3D*)(target + 8), (Vertex3D*)(source + 8));
        *(double*)(target + 28) = *(double*)(source + 28);
        imq((Vertex3D*)(target + 36), (Vertex3D*)(source + 36));
        imq((Vertex3D*)(target + 56), (Vertex3D*)(source + 56));
        *(target + 76) = *(source + 76);
        imq((Vertex3D*)(target + 80), (Vertex3D*)(source + 80));
        imq((Vertex3D*)(target + 100), (Vertex3D*)(source + 100));
        return @this;
    }

    /// <summary>
    /// Resets the set: dqh on the four string fields, dah on offset 48, the int at 104 set to zero,
    /// and ctt on the section vector at 108.
    /// </summary>
    internal static void cmt(NtvCrossSectionSet* @this)
    {
        dqh((std.eg*)@this, 0u);
        dqh((std.eg*)((byte*)@this + 24), 0u);
        dah((std.fe*)((byte*)@this + 48));
        dqh((std.eg*)((byte*)@this + 56), 0u);
        dqh((std.eg*)((byte*)@this + 80), 0u);
        *(int*)((byte*)@this + 104) = 0;
        ctt((std.ql*)((byte*)@this + 108));
    }

    internal static int cmu(NtvCrossSectionSet* @this)
    {
        // Counts the sections from the vector's begin (108) and end (112) pointers, at 196 bytes
        // per section. For example, a 392-byte span gives 2.
        return (*(int*)((byte*)@this + 112) - *(int*)((byte*)@this + 108)) / 196;
    }

    /// <summary>
    /// Returns the section at index, or null when the index is out of range.
    /// </summary>
    internal static NtvCrossSection* cmv(NtvCrossSectionSet* @this, int index)
    {
        if (index >= 0)
        {
            byte* first = *(byte**)((byte*)@this + 108);
            byte* last = *(byte**)((byte*)@this + 112);
            // A negative index fails the check above and index == count fails this one. With 2
            // sections, index 2 gives null.
            if (index < (int)((last - first) / 196))
            {
                return (NtvCrossSection*)(first + index * 196);
            }
        }
        return null;
    }

    /// <summary>
    /// Appends sec to the section vector at offset 108 through cty.
    /// </summary>
    internal static void cmw(NtvCrossSectionSet* @this, NtvCrossSection* sec)
    {
        cty((std.ql*)((byte*)@this + 108), sec);
    }

    /// <summary>
    /// Orders a section by the double at its offset 0: true when that value is below value.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cmz(dh* @this, NtvCrossSection* s, double value)
    {
        return *(double*)s < value;
    }

    internal static NtvCrossSection* cna(NtvCrossSectionSet* @this, double sta, double tol)
    {
        // cmy gives a negative index when no section matches sta within tol, and that becomes null
        // here.
        int index = cmy(@this, sta, tol);
        if (index >= 0)
        {
            return (NtvCrossSection*)(*(byte**)((byte*)@this + 108) + index * 196);
        }
        return null;
    }

    /// <summary>
    /// Zero-initializes the counters, the two floats, the three doubles and the flag byte at 44.
    /// </summary>
    internal static TinAnalyzeStats* cnf(TinAnalyzeStats* @this)
    {
        *(int*)@this = 0;
        *(int*)((byte*)@this + 4) = 0;
        *(int*)((byte*)@this + 8) = 0;
        *(float*)((byte*)@this + 12) = 0f;
        *(float*)((byte*)@this + 16) = 0f;
        *(double*)((byte*)@this + 20) = 0d;
        *(double*)((byte*)@this + 28) = 0d;
        *(double*)((byte*)@this + 36) = 0d;
        *(sbyte*)((byte*)@this + 44) = 0;
        return @this;
    }

    internal static string cnh(std.eg* value)
    {
        // The bytes are copied out of native memory first and then decoded as UTF-8, the encoding of
        // the engine's strings.
        byte[] bytes = new byte[*(int*)((byte*)value + 16)];
        sbyte* chars = (sbyte*)value;
        // Same inline-or-heap choice as ckn: a capacity of 16 or more at offset 20 means the bytes
        // are behind the pointer.
        if (*(uint*)((byte*)value + 20) >= 16u)
        {
            chars = *(sbyte**)value;
        }
        for (int i = 0; i < bytes.Length; i++)
        {
            bytes[i] = (byte)chars[i];
        }
        return Encoding.UTF8.GetString(bytes);
    }

    /// <summary>
    /// Sets the default options: an int of 0, doubles of 8, 2, 3.5, 1 and 2/3, and the flag at 44
    /// set on.
    /// </summary>
    internal static SuperelevationOptions* cni(SuperelevationOptions* @this)
    {
        *(int*)@this = 0;
        *(double*)((byte*)@this + 4) = 8d;
        *(double*)((byte*)@this + 12) = 2d;
        *(double*)((byte*)@this + 20) = 3.5;
        *(double*)((byte*)@this + 28) = 1d;
        *(double*)((byte*)@this + 36) = 0.6666666666666666;
        *(sbyte*)((byte*)@this + 44) = 1;
        return @this;
    }

    /// <summary>
    /// Sets default generation parameters: five flag bytes at 24 to 27 and 44, and the doubles in
    /// between, from 0 up to 5.
    /// </summary>
    internal static NtvStationGenParams* cno(NtvStationGenParams* @this)
    {
        *(double*)@this = 0d;
        *(double*)((byte*)@this + 8) = 0d;
        *(double*)((byte*)@this + 16) = 5d;
        *(sbyte*)((byte*)@this + 24) = 1;
        *(sbyte*)((byte*)@this + 25) = 1;
        *(sbyte*)((byte*)@this + 26) = 1;
        *(sbyte*)((byte*)@this + 27) = 0;
        *(double*)((byte*)@this + 28) = 5d;
        *(double*)((byte*)@this + 36) = 0d;
        *(sbyte*)((byte*)@this + 44) = 0;
        *(double*)((byte*)@this + 48) = 2d;
        *(double*)((byte*)@this + 56) = 0.01;
        *(double*)((byte*)@this + 64) = 1e-06;
        *(double*)((byte*)@this + 72) = 0d;
        return @this;
    }

    /// <summary>
    /// Sets default build parameters: two doubles of 40, several small tolerances of 0.01, and
    /// flags at 16, 28, 29 and 52.
    /// </summary>
    internal static NtvCrossSectionBuildParams* cnp(NtvCrossSectionBuildParams* @this)
    {
        *(double*)@this = 40d;
        *(double*)((byte*)@this + 8) = 40d;
        *(sbyte*)((byte*)@this + 16) = 1;
        *(double*)((byte*)@this + 20) = 1d;
        *(sbyte*)((byte*)@this + 28) = 0;
        *(sbyte*)((byte*)@this + 29) = 1;
        *(int*)((byte*)@this + 32) = 0;
        *(double*)((byte*)@this + 36) = 0.01;
        *(double*)((byte*)@this + 44) = 0.01;
        *(sbyte*)((byte*)@this + 52) = 1;
        *(double*)((byte*)@this + 56) = 0.01;
        return @this;
    }

    /// <summary>
    /// Builds a 44-byte point: a Vertex2D at 0, a Vertex3D at 16, a flag at 36 and a string at 40.
    /// </summary>
    internal static NtvSectionPoint* cnr(NtvSectionPoint* @this)
    {
        grk((Vertex2D*)@this, 0d, 0d);
        gsc((Vertex3D*)((byte*)@this + 16));
        *(sbyte*)((byte*)@this + 36) = 0;
        // The string at offset 40 is the only member built by a call that the destructors below
        // undo.
        gyg((BravaZa.String*)((byte*)@this + 40));
        return @this;
    }

    /// <summary>
    /// Only the string needs cleanup; the 44-byte block is freed when bit 0 of _Flags is set.
    /// </summary>
    internal static void* cns(NtvSectionPoint* @this, uint _Flags)
    {
        gyh((BravaZa.String*)((byte*)@this + 40));
        if ((_Flags & 1u) != 0u)
        {
            delete(@this, 44u);
        }
        return @this;
    }

    internal static void cnt(NtvSectionPoint* @this)
    {
        gyh((BravaZa.String*)((byte*)@this + 40));
    }

    /// <summary>
    /// Cleans up through cnw, then frees 48 bytes when bit 0 of _Flags is set.
    /// </summary>
    internal static void* cnu(NtvCrossSectionLine* @this, uint _Flags)
    {
        cnw(@this);
        if ((_Flags & 1u) != 0u)
        {
            delete(@this, 48u);
        }
        return @this;
    }

    /// <summary>
    /// Default-builds a frame with every double zero, each vertex built by gsc, and the flag at 76
    /// cleared.
    /// </summary>
    internal static CrossSectionFrame* cnx(CrossSectionFrame* @this)
    {
        *(double*)@this = 0d;
        gsc((Vertex3D*)((byte*)@this + 8));
        *(double*)((byte*)@this + 28) = 0d;
        gsc((Vertex3D*)((byte*)@this + 36));
        gsc((Vertex3D*)((byte*)@this + 56));
        *(sbyte*)((byte*)@this + 76) = 0;
        gsc((Vertex3D*)((byte*)@this + 80));
        gsc((Vertex3D*)((byte*)@this + 100));
        return @this;
    }

    /// <summary>
    /// Cleans up through cob, then frees the 120-byte set when bit 0 of _Flags is set.
    /// </summary>
    internal static void* coa(NtvCrossSectionSet* @this, uint _Flags)
    {
        cob(@this);
        if ((_Flags & 1u) != 0u)
        {
            delete(@this, 120u);
        }
        return @this;
    }

    /// <summary>
    /// Sets the defaults: six zero ints, ten flags that are all on except the one at offset 30,
    /// doubles of 100, 1.5, 2 and 2, and two ints of 3.
    /// </summary>
    internal static AlignmentCadOptions* col(AlignmentCadOptions* @this)
    {
        *(int*)@this = 0;
        *(int*)((byte*)@this + 4) = 0;
        *(int*)((byte*)@this + 8) = 0;
        *(int*)((byte*)@this + 12) = 0;
        *(int*)((byte*)@this + 16) = 0;
        *(int*)((byte*)@this + 20) = 0;
        *(sbyte*)((byte*)@this + 24) = 1;
        *(sbyte*)((byte*)@this + 25) = 1;
        *(sbyte*)((byte*)@this + 26) = 1;
        *(sbyte*)((byte*)@this + 27) = 1;
        *(sbyte*)((byte*)@this + 28) = 1;
        *(sbyte*)((byte*)@this + 29) = 1;
        *(sbyte*)((byte*)@this + 30) = 0;
        *(sbyte*)((byte*)@this + 31) = 1;
        *(sbyte*)((byte*)@this + 32) = 1;
        *(sbyte*)((byte*)@this + 33) = 1;
        *(double*)((byte*)@this + 36) = 100d;
        *(double*)((byte*)@this + 44) = 1.5;
        *(double*)((byte*)@this + 52) = 2d;
        *(double*)((byte*)@this + 60) = 2d;
        *(int*)((byte*)@this + 68) = 3;
        *(int*)((byte*)@this + 72) = 3;
        return @this;
    }

    /// <summary>
    /// Copying form of cli: con builds in place while capacity remains, otherwise edv gets the end
    /// pointer.
    /// </summary>
    internal static std.eg* com(std.nj* @this, std.eg* value)
    {
        std.eg* last = *(std.eg**)((byte*)@this + 4);
        if (last != *(std.eg**)((byte*)@this + 8))
        {
            return con(@this, value);
        }
        return edv(@this, last, value);
    }

    /// <summary>
    /// Cleans up through gvu, then frees 32 bytes when bit 0 of _Flags is set.
    /// </summary>
    internal static void* coo(NtvRoadDesignDataSet* @this, uint _Flags)
    {
        gvu(@this);
        if ((_Flags & 1u) != 0u)
        {
            delete(@this, 32u);
        }
        return @this;
    }

    /// <summary>
    /// Starts a write of size bytes on the managed save action held in the GCHandle at offset 4.
    /// </summary>
    internal static void coq(WinSaveIOAction* @this, int size)
    {
        cql((ov*)((byte*)@this + 4)).BeginWrite(size);
    }

    /// <summary>
    /// Forwards the write position to the save action.
    /// </summary>
    internal static void cor(WinSaveIOAction* @this, int pos)
    {
        cql((ov*)((byte*)@this + 4)).Progress(pos);
    }

    /// <summary>
    /// Tells the managed side about a write error and returns whether writing should go on.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cos(WinSaveIOAction* @this, [MarshalAs(UnmanagedType.U1)] bool failpending_flag, BravaZa.String* errmsg, BravaZa.String* what)
    {
        // Hands the error to the save action; its answer says whether writing goes on.
        string subject = StringValue(what), error = StringValue(errmsg);
        // Puts the subject in front when it is present, for example "Layers: disk full". Otherwise
        // the error text is passed alone.
        return cql((ov*)((byte*)@this + 4)).OnError(string.IsNullOrEmpty(subject) ? error : subject + ": " + error, out bool hide);
    }

    /// <summary>
    /// Tells the save action the write has ended.
    /// </summary>
    internal static void cot(WinSaveIOAction* @this)
    {
        cql((ov*)((byte*)@this + 4)).EndWrite();
    }

    /// <summary>
    /// Cleans up through gyw, then frees the 1780-byte object when bit 0 of _Flags is set.
    /// </summary>
    internal static void* cox(Project* @this, uint _Flags)
    {
        gyw(@this);
        if ((_Flags & 1u) != 0u)
        {
            delete(@this, 1780u);
        }
        return @this;
    }

    /// <summary>
    /// Passes the same address to eet as both of its argument types.
    /// </summary>
    internal static void coy(std.ow* @this)
    {
        eet((std.vt*)@this, (std.xd*)@this);
    }

    /// <summary>
    /// Frees the buffer pointer at offset 8 with the C runtime free, then frees the 12-byte value
    /// when bit 0 of _Flags is set.
    /// </summary>
    internal static void* coz(VariantValue* @this, uint _Flags)
    {
        free(*(void**)((byte*)@this + 8));
        if ((_Flags & 1u) != 0u)
        {
            delete(@this, 12u);
        }
        return @this;
    }

    /// <summary>
    /// Cleans up through cia, then frees 8 bytes when bit 0 of _Flags is set.
    /// </summary>
    internal static void* cpa(GraphicsContext* @this, uint _Flags)
    {
        cia(@this);
        if ((_Flags & 1u) != 0u)
        {
            delete(@this, 8u);
        }
        return @this;
    }

    /// <summary>
    /// Cleans up through hic, then frees the 404-byte renderer when bit 0 of _Flags is set.
    /// </summary>
    internal static void* cpb(GdiplusRenderer* @this, uint _Flags)
    {
        hic(@this);
        if ((_Flags & 1u) != 0u)
        {
            delete(@this, 404u);
        }
        return @this;
    }

    /// <summary>
    /// Cleans up through gsx, then frees 12 bytes when bit 0 of _Flags is set.
    /// </summary>
    internal static void* cpe(TextFilter* @this, uint _Flags)
    {
        gsx(@this);
        if ((_Flags & 1u) != 0u)
        {
            delete(@this, 12u);
        }
        return @this;
    }

    /// <summary>
    /// Gives up ownership: returns the held pointer and nulls the slot, so the caller must free the
    /// object.
    /// </summary>
    internal static SmartObject* cpi(std.oz* @this)
    {
        SmartObject* pointer = *(SmartObject**)@this;
        *(SmartObject**)@this = null;
        return pointer;
    }

    /// <summary>
    /// Returns the held pointer and keeps ownership.
    /// </summary>
    internal static SmartObject* cpj(std.oz* @this)
    {
        return *(SmartObject**)@this;
    }

    internal static SmartObject* cpk(std.oz* @this)
    {
        return *(SmartObject**)@this;
    }

    /// <summary>
    /// Gives up ownership of the feature array in the same way as cpi.
    /// </summary>
    internal static SmartObjectRichTextFeature* cpm(std.pa* @this)
    {
        SmartObjectRichTextFeature* pointer = *(SmartObjectRichTextFeature**)@this;
        *(SmartObjectRichTextFeature**)@this = null;
        return pointer;
    }

    /// <summary>
    /// Indexes into the owned array, whose elements are 16 bytes each, with no bounds check.
    /// </summary>
    internal static SmartObjectRichTextFeature* cpn(std.pa* @this, uint _Idx)
    {
        return (SmartObjectRichTextFeature*)(*(byte**)@this + _Idx * 16u);
    }

    /// <summary>
    /// Releases the owned array if one is set.
    /// </summary>
    internal static void cpo(std.pa* @this)
    {
        SmartObjectRichTextFeature* pointer = *(SmartObjectRichTextFeature**)@this;
        if (pointer != null)
        {
            // Calls cig with flag 3, which includes bit 0, the bit that the deleting destructors
            // here test to free memory.
            cig(pointer, 3u);
        }
    }

    /// <summary>
    /// Gives up ownership of the bitmap and nulls the slot.
    /// </summary>
    internal static Gdiplus.Bitmap* cpp(std.pb* @this)
    {
        Gdiplus.Bitmap* pointer = *(Gdiplus.Bitmap**)@this;
        *(Gdiplus.Bitmap**)@this = null;
        return pointer;
    }

    /// <summary>
    /// True while a bitmap is held.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cpq(std.pb* @this)
    {
        return *(Gdiplus.Bitmap**)@this != null;
    }

    internal static Gdiplus.Bitmap* cpr(std.pb* @this)
    {
        return *(Gdiplus.Bitmap**)@this;
    }

    /// <summary>
    /// Passes the pointer at offset 4 to cei only when it is set.
    /// </summary>
    internal static void cpt(std.ph* @this)
    {
        void* pointer = *(void**)((byte*)@this + 4);
        if (pointer != null)
        {
            cei(pointer);
        }
    }

    internal static std.pl* cpv(std.pl* @this)
    {
        dhp((std.pn*)@this);
        return @this;
    }

    /// <summary>
    /// Returns the address 16 bytes past the head node that the first field points to.
    /// </summary>
    internal static std.pm* cpw(std.pl* @this)
    {
        return (std.pm*)(*(byte**)@this + 16);
    }

    /// <summary>
    /// Zeroes both fields, then stores the pointer that eqk returns at offset 0.
    /// </summary>
    internal static std.ow* cpy(std.ow* @this)
    {
        *(int*)@this = 0;
        *(int*)((byte*)@this + 4) = 0;
        *(void**)@this = eqk((std.xd*)@this);
        return @this;
    }

    internal static void cqb(std.po* @this)
    {
        eet((std.vt*)@this, (std.xd*)@this);
    }

    /// <summary>
    /// Gives up ownership of the polygon and nulls the slot.
    /// </summary>
    internal static Polygon3D* cqc(std.pp* @this)
    {
        Polygon3D* pointer = *(Polygon3D**)@this;
        *(Polygon3D**)@this = null;
        return pointer;
    }

    internal static Polygon3D* cqd(std.pp* @this)
    {
        return *(Polygon3D**)@this;
    }

    /// <summary>
    /// Counts the 4-byte pointer elements between begin and end. For example, a 12-byte span gives
    /// 3.
    /// </summary>
    internal static uint cqe(std.pq* @this)
    {
        return (uint)((*(int*)((byte*)@this + 4) - *(int*)@this) >> 2);
    }

    internal static std.pp* cqf(std.pq* @this)
    {
        return *(std.pp**)((byte*)@this + 4);
    }

    internal static std.pp* cqg(std.pq* @this)
    {
        return *(std.pp**)@this;
    }

    internal static void cqh(std.pq* @this)
    {
        dhv(@this);
    }

    /// <summary>
    /// Two iterators differ when the pointers they hold differ.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cqi(std.ef* @this, std.ef* _Right)
    {
        return *(int*)@this != *(int*)_Right;
    }

    /// <summary>
    /// Advances the iterator by one 4-byte pointer element.
    /// </summary>
    internal static std.ef* cqj(std.ef* @this)
    {
        *(int*)@this = *(int*)@this + 4;
        return @this;
    }

    internal static Layer** cqk(std.ef* @this)
    {
        return *(Layer***)@this;
    }

    /// <summary>
    /// Turns the IntPtr stored in the field back into its GCHandle and casts the target to
    /// ISaveFileAction.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static ISaveFileAction cql(ov* @this)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)@this);
        return (ISaveFileAction)handle.Target;
    }

    /// <summary>
    /// Assigns by changing the target of this field's existing handle, so no new handle is
    /// allocated and none needs freeing.
    /// </summary>
    internal static ov* cqm(ov* @this, ov* _Right)
    {
        ISaveFileAction value = dhw(_Right);
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)@this);
        handle.Target = value;
        return @this;
    }

    /// <summary>
    /// Frees the handle and zeroes the field. It must run once for each handle that cqo allocates.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static void cqn(ov* @this)
    {
        GCHandle handle = GCHandle.FromIntPtr(*(IntPtr*)@this);
        handle.Free();
        *(IntPtr*)@this = IntPtr.Zero;
    }

    /// <summary>
    /// Copies by allocating a second handle to the same target, so each field owns its own handle
    /// and freeing one leaves the other valid.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    internal static ov* cqo(ov* @this, ov* _Right)
    {
        GCHandle source = GCHandle.FromIntPtr(*(IntPtr*)_Right);
        *(IntPtr*)@this = GCHandle.ToIntPtr(GCHandle.Alloc(source.Target));
        return @this;
    }

    /// <summary>
    /// Allocates a handle that keeps _Val reachable until cqn frees it.
    /// </summary>
    internal static ov* cqo(ov* @this, ISaveFileAction _Val)
    {
        *(IntPtr*)@this = GCHandle.ToIntPtr(GCHandle.Alloc(_Val));
        return @this;
    }

    /// <summary>
    /// Allocates a handle with a null target, which cqm can later point at a real action.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static ov* cqo(ov* @this)
    {
        *(IntPtr*)@this = GCHandle.ToIntPtr(GCHandle.Alloc(null));
        return @this;
    }

    /// <summary>
    /// Compares iterators by the int value they hold.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static bool cqq(std.dq* @this, std.dq* _Right)
    {
        return *(int*)@this != *(int*)_Right;
    }
}
