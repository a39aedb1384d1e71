/*
 * Static helpers that work on native object layouts through raw pointers and fixed byte offsets:
 * placement allocation, container and iterator stubs, GDI+ wrapper methods, typed variant buffers,
 * and planar geometry math. Most GDI+ wrappers follow one pattern. Each reads the native handle
 * from a fixed slot in the wrapper and calls a flat Gdip function. On a non-Ok result it stores
 * that status in the wrapper's last-status slot and returns it; for images, chq reads and clears
 * that slot. The variant and rich-text feature builders allocate with malloc or strdup, and civ
 * and cif free that memory. The geometry helpers work together: cjb walks polygon rings and calls
 * cja for each edge to build a signed distance.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
    /// <summary>
    /// Placement form: it returns the caller's storage unchanged and allocates nothing, so the
    /// caller must supply memory of at least the object's size.
    /// </summary>
    internal static unsafe void* @new(uint _Size, void* _Where)
    {
        return _Where;
    }

    internal static unsafe std.iw* ccs(std.iw* a)
    {
        return a;
    }

    internal static unsafe void cct(std._Container_base0* a, std._Fake_allocator* A_0)
    {

    }

    internal static unsafe void ccu(std._Container_base0* a)
    {

    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ccx(std.kr* a)
    {
        // True when the first two 32-bit fields, at offsets 0 and 4, hold the same value.
        return *(int*)a == *(int*)((IntPtr)a + 4);
    }

    /// <summary>
    /// Same placement behaviour as the two-argument overload; the extra tag argument only selects
    /// this overload.
    /// </summary>
    internal static unsafe void* @new(uint __unnamed000, void* _Where, ae.__clr_placement_new_t __unnamed002)
    {
        return _Where;
    }

    internal static unsafe void delete(void* A_0, void* A_1, ae.__clr_placement_new_t A_2)
    {

    }

    internal static double abs(double _Xx)
    {
        return Math.Abs(_Xx);
    }

    internal static double ccy()
    {
        // Supplies positive infinity, the same start value cjb uses for its running minimum
        // distance.
        return double.PositiveInfinity;
    }

    internal static unsafe void ccz(std.exception_ptr* a)
    {
        // Releases the exception reference held by the pointer; ccz and cda follow the
        // copy-then-destroy lifetime of an exception_ptr.
        __ExceptionPtrDestroy(a);
    }

    internal static unsafe std.exception_ptr* cda(std.exception_ptr* a, std.exception_ptr* _Rhs)
    {
        // The copy is delegated so the exception reference is shared correctly; the target is
        // returned to allow chaining like an assignment operator.
        __ExceptionPtrCopy(a, _Rhs);
        return a;
    }

    internal static unsafe void cdb(std._Container_base0* a, std._Container_base0* A_0)
    {

    }

    /// <summary>
    /// Copy-constructs an iterator base: the second field (offset 4) is cleared so the new iterator
    /// starts unlinked, and only the first field is taken from the source.
    /// </summary>
    internal static unsafe std._Iterator_base12* cdc(std._Iterator_base12* a, std._Iterator_base12* _Right)
    {
        *(int*)((IntPtr)a + 4) = 0;
        *(int*)a = *(int*)_Right;
        return a;
    }

    /// <summary>
    /// Assignment form: unlike cdc it copies only the first field and leaves the target's second
    /// field as it was.
    /// </summary>
    internal static unsafe std._Iterator_base12* cdd(std._Iterator_base12* a, std._Iterator_base12* _Right)
    {
        *(int*)a = *(int*)_Right;
        return a;
    }

    internal static unsafe std.my* cde(std.my* a, std.my* A_0)
    {
        return a;
    }

    internal static unsafe std.ios_base* ceq(std.ios_base* _Iosbase)
    {
        // Calls gsa with the stream and these two constants, then returns the same stream so calls
        // can be chained.
        gsa(_Iosbase, 2048, 3584);
        return _Iosbase;
    }

    internal static unsafe std.ios_base* cer(std.ios_base* _Iosbase)
    {
        gsa(_Iosbase, 4);
        return _Iosbase;
    }

    internal static double ceu(double x)
    {
        // Converts degrees to radians by multiplying by pi/180; for example, 180 becomes about
        // 3.14159.
        return x * 0.017453292519943295;
    }

    internal static double cev(double x)
    {
        // Inverse of ceu: dividing by pi/180 converts radians back to degrees.
        return x / 0.017453292519943295;
    }

    /// <summary>
    /// Computes meridian arc length from the equator to the given latitude in degrees, using a
    /// series in n = (a - b) / (a + b), where a and b are the ellipsoid's semi-major and semi-minor
    /// axes.
    /// </summary>
    internal static double cew(double latitude, double a, double b)
    {
        double sum = a + b;
        double n = (a - b) / sum;
        double phi = latitude * 0.017453292519943295;
        double n2 = n * n;
        double n3 = n2 * n;
        double n4 = n2 * n2;
        double n5 = n4 * n;

        // The bracketed sum is phi plus sine terms of 2, 4, 6 and 8 times phi, with coefficients
        // that are polynomials in n up to n^5. The result is scaled by (a + b) / 2 times (1 +
        // n^2/4 + n^4/64). At latitude 0 every sine is 0 and phi is 0, so the result is 0.
        return ((Math.Sin(phi * 2.0) * (n3 * 9.0 * 0.0625 - n * 3.0 * 0.5 - n5 * 3.0 * 0.03125) + phi +
                        Math.Sin(phi * 4.0) * (n2 * 15.0 * 0.0625 - n4 * 15.0 * 0.03125) + Math.Sin(phi * 6.0) * (n5 * 105.0 * 0.00390625 - n3 * 35.0 / 48.0) +
                        Math.Sin(phi * 8.0) * (n4 * 315.0 * 0.001953125))
                        *
                        ((n2 * 0.25 + 1.0 + n4 * 0.015625) * (sum * 0.5)));
    }

    internal static unsafe BravaZa.GeoCAD.CrsUnit* cfd(BravaZa.GeoCAD.CrsUnit* a, BravaZa.GeoCAD.CrsUnit* A_0)
    {
        // The self-assignment guard matters: without it, dqf would act on the source before dqo
        // reads from it.
        if (a != A_0)
        {
            dqf((std.eg*)a);
            dqo((std.eg*)a, (std.eg*)A_0);
        }
        *(double*)((IntPtr)a + 24) = *(double*)((IntPtr)A_0 + 24);
        return a;
    }

    internal static unsafe int cfh(BravaZa.GeoCAD.Transform.LLAtoUTM* a, double lon, int sliceIndex)
    {
        // Each slice occupies 88 bytes of center values starting at offset 84; its tolerance is a
        // separate double at offset 260 plus 8 per slice index.
        BravaZa.GeoCAD.Transform.LLAtoUTM* ptr = (BravaZa.GeoCAD.Transform.LLAtoUTM*)((IntPtr)a + sliceIndex * 88 + 84);
        double tolerance = *(double*)((IntPtr)a + sliceIndex * 8 + 260);
        uint count = 0u;
        while (true)
        {
            double center = *(double*)ptr;
            // A center matches when lon lies in [center - tolerance, center + tolerance], bounds
            // included. For example, center 15 and tolerance 3 accept lon 13.5 and return 15.
            if (center - tolerance <= lon && tolerance + center >= lon)
            {
                return (int)trunc(center);
            }

            count++;
            ptr = (BravaZa.GeoCAD.Transform.LLAtoUTM*)((IntPtr)ptr + 8);
            // At most ten centers are checked per slice; if none contains lon, the result is 0.
            if (count >= 10u)
            {
                return 0;
            }
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool cfk(BravaZa.GeoCAD.CrsResolution* a)
    {
        // Shifts the int at offset 512 right by 5 and inverts it, so the result is true only when
        // bit 5 is clear. A value of 0x20 gives false and 0 gives true.
        return (~((int)((uint)(*(int*)((IntPtr)a + 512)) >> 5)) & 1) != 0;
    }

    internal static unsafe void cfm(void* in_pVoid)
    {
        // cfm and cfo both release memory through the GDI+ allocator; they must be paired with
        // GdipAlloc, as used in cfn and chu.
        GdipFree(in_pVoid);
    }

    internal static unsafe void* cfn(uint in_size)
    {
        return GdipAlloc(in_size);
    }

    internal static unsafe void cfo(void* in_pVoid)
    {
        GdipFree(in_pVoid);
    }

    /// <summary>
    /// cfp, cfq, cfr and cfs copy the two 4-byte coordinates field by field and return the target
    /// so the copy can be used as an assignment.
    /// </summary>
    internal static unsafe Gdiplus.SizeF* cfp(Gdiplus.SizeF* a, Gdiplus.SizeF* size)
    {
        *(float*)a = *(float*)size;
        *(float*)((IntPtr)a + 4) = *(float*)((IntPtr)size + 4);
        return a;
    }

    internal static unsafe Gdiplus.Size* cfq(Gdiplus.Size* a, Gdiplus.Size* size)
    {
        *(int*)a = *(int*)size;
        *(int*)((IntPtr)a + 4) = *(int*)((IntPtr)size + 4);
        return a;
    }

    internal static unsafe Gdiplus.PointF* cfr(Gdiplus.PointF* a, Gdiplus.PointF* point)
    {
        *(float*)a = *(float*)point;
        *(float*)((IntPtr)a + 4) = *(float*)((IntPtr)point + 4);
        return a;
    }

    internal static unsafe Gdiplus.PointF* cfr(Gdiplus.PointF* a, float x, float y)
    {
        *(float*)a = x;
        *(float*)((IntPtr)a + 4) = y;
        return a;
    }

    internal static unsafe Gdiplus.Point* cfs(Gdiplus.Point* a, Gdiplus.Point* point)
    {
        *(int*)a = *(int*)point;
        *(int*)((IntPtr)a + 4) = *(int*)((IntPtr)point + 4);
        return a;
    }

    /// <summary>
    /// Sets all four float fields to zero, giving an empty rectangle at the origin.
    /// </summary>
    internal static unsafe Gdiplus.RectF* cft(Gdiplus.RectF* a)
    {
        *(float*)((IntPtr)a + 12) = 0f;
        *(float*)((IntPtr)a + 8) = 0f;
        *(float*)((IntPtr)a + 4) = 0f;
        *(float*)a = 0f;
        return a;
    }

    internal static unsafe Gdiplus.Rect* cfu(Gdiplus.Rect* a, int x, int y, int width, int height)
    {
        *(int*)a = x;
        *(int*)((IntPtr)a + 4) = y;
        *(int*)((IntPtr)a + 8) = width;
        *(int*)((IntPtr)a + 12) = height;
        return a;
    }

    internal static unsafe Gdiplus.Color* cfv(Gdiplus.Color* c, byte a, byte r, byte g, byte b)
    {
        *(int*)c = ((a << 8 | r) << 8 | g) << 8 | b;
        return c;
    }

    internal static unsafe Gdiplus.Color* cfv(Gdiplus.Color* a, uint argb)
    {
        *(int*)a = (int)argb;
        return a;
    }

    internal static unsafe byte cfw(Gdiplus.Color* a)
    {
        // On little-endian memory the byte at offset 3 of the packed ARGB value is alpha; cfx
        // reads the same byte.
        return *(byte*)((IntPtr)a + 3);
    }

    internal static unsafe byte cfx(Gdiplus.Color* a)
    {
        return *(byte*)((IntPtr)a + 3);
    }

    internal static unsafe byte cfy(Gdiplus.Color* a)
    {
        // Reads the 16-bit half at offset 2 and keeps its low byte, which is the red channel; cfz
        // does the same.
        return (byte)(*(ushort*)((IntPtr)a + 2));
    }

    internal static unsafe byte cfz(Gdiplus.Color* a)
    {
        return (byte)(*(ushort*)((IntPtr)a + 2));
    }

    internal static unsafe byte cga(Gdiplus.Color* a)
    {
        // Shifting right by 8 and truncating gives the green channel; cgb does the same.
        return (byte)(*(int*)a >> 8);
    }

    internal static unsafe byte cgb(Gdiplus.Color* a)
    {
        return (byte)(*(int*)a >> 8);
    }

    internal static unsafe byte cgc(Gdiplus.Color* a)
    {
        // The lowest byte of the packed value is blue; cgd does the same.
        return (byte)(*(int*)a);
    }

    internal static unsafe byte cgd(Gdiplus.Color* a)
    {
        return (byte)(*(int*)a);
    }

    internal static unsafe uint cge(Gdiplus.Color* a)
    {
        return (uint)(*(int*)a);
    }

    internal static uint cgf(byte a, byte r, byte g, byte b)
    {
        // Same packing as cfv but returns the value without a Color; cast to uint before shifting
        // so alpha fills the top byte.
        return (((uint)a << 8 | r) << 8 | g) << 8 | b;
    }

    internal static unsafe Gdiplus.Status cgh(Gdiplus.Image* a, Gdiplus.Status status)
    {
        // Only failures are recorded, so the image's last-status slot at offset 8 keeps the first
        // unread error until chq clears it.
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 8) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe void cgk(Gdiplus.Matrix* a)
    {
        // Destroys the native matrix whose handle is stored in the first slot; the wrapper's own
        // memory is not freed here.
        GdipDeleteMatrix(*(int*)a);
    }

    internal static unsafe Gdiplus.Status cgl(Gdiplus.Matrix* a, float angle, Gdiplus.PointF* center, Gdiplus.MatrixOrder order)
    {
        // Rotation about a point is a translate, rotate and translate-back. With prepend order the
        // calls are issued in reverse, so the translation by minus center takes effect first in
        // either branch.
        if (order == Gdiplus.MatrixOrder.MatrixOrderPrepend)
        {
            Gdiplus.Status status = GdipTranslateMatrix(*(int*)a, *(float*)center, *(float*)((IntPtr)center + 4), Gdiplus.MatrixOrder.MatrixOrderPrepend);
            if (status != Gdiplus.Status.Ok)
            {
                *(int*)((IntPtr)a + 4) = (int)status;
            }
            // A failure from an earlier step is recorded in the status slot but does not stop the
            // sequence; only the last translate's status decides the return value.
            Gdiplus.Status status2 = GdipRotateMatrix(*(int*)a, angle, Gdiplus.MatrixOrder.MatrixOrderPrepend);
            if (status2 != Gdiplus.Status.Ok)
            {
                *(int*)((IntPtr)a + 4) = (int)status2;
            }
            Gdiplus.Status status3 = GdipTranslateMatrix(*(int*)a, -*(float*)center, -*(float*)((IntPtr)center + 4), Gdiplus.MatrixOrder.MatrixOrderPrepend);
            if (status3 != Gdiplus.Status.Ok)
            {
                *(int*)((IntPtr)a + 4) = (int)status3;
                return status3;
            }
            return Gdiplus.Status.Ok;
        }
        // For append order the steps run in their natural order: move center to the origin,
        // rotate, then move back.
        Gdiplus.Status status4 = GdipTranslateMatrix(*(int*)a, -*(float*)center, -*(float*)((IntPtr)center + 4), order);
        if (status4 != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 4) = (int)status4;
        }
        Gdiplus.Status status5 = GdipRotateMatrix(*(int*)a, angle, order);
        if (status5 != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 4) = (int)status5;
        }
        Gdiplus.Status status6 = GdipTranslateMatrix(*(int*)a, *(float*)center, *(float*)((IntPtr)center + 4), order);
        if (status6 != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 4) = (int)status6;
            return status6;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe void cgm(Gdiplus.Matrix* a, Gdiplus.Matrix* nativeMatrix)
    {
        *(int*)a = (int)(IntPtr)(void*)nativeMatrix;
    }

    /// <summary>
    /// cgn, cgs, chc and chh record a non-Ok status into their type's status slot and pass it
    /// through, so callers can wrap a Gdip call and return its result directly.
    /// </summary>
    internal static unsafe Gdiplus.Status cgn(Gdiplus.Matrix* a, Gdiplus.Status status)
    {
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 4) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe void cgr(Gdiplus.Brush* a, Gdiplus.GpBrush* nativeBrush)
    {
        *(int*)((IntPtr)a + 4) = (int)(IntPtr)(void*)nativeBrush;
    }

    internal static unsafe Gdiplus.Status cgs(Gdiplus.Brush* a, Gdiplus.Status status)
    {
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 8) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe Gdiplus.Status cgv(Gdiplus.TextureBrush* a, float sx, float sy, Gdiplus.MatrixOrder order)
    {
        // Scales the brush's texture transform by sx and sy; order decides whether the scale
        // applies before or after the existing transform.
        Gdiplus.Status status = GdipScaleTextureTransform(*(int*)((IntPtr)a + 4), sx, sy, order);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 8) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe Gdiplus.Status cgw(Gdiplus.TextureBrush* a, float angle, Gdiplus.MatrixOrder order)
    {
        Gdiplus.Status status = GdipRotateTextureTransform(*(int*)((IntPtr)a + 4), angle, order);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 8) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe Gdiplus.StringFormat* cgz(Gdiplus.StringFormat* a, Gdiplus.StringFormat* source)
    {
        *(int*)a = 0;
        *(int*)((IntPtr)a + 4) = (int)GdipCloneStringFormat(*(int*)source, (Gdiplus.GpStringFormat**)a);
        return a;
    }

    internal static unsafe void chb(Gdiplus.GraphicsPath* a, Gdiplus.GpPath* nativePath)
    {
        *(int*)a = (int)(IntPtr)(void*)nativePath;
    }

    internal static unsafe Gdiplus.Status chc(Gdiplus.GraphicsPath* a, Gdiplus.Status status)
    {
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 4) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe void chd(Gdiplus.Graphics* a)
    {
        // Deletes the native graphics object only; freeing the wrapper is left to cia or cib.
        GdipDeleteGraphics(*(int*)a);
    }

    internal static unsafe Gdiplus.Status che(Gdiplus.Graphics* a, Gdiplus.Matrix* matrix)
    {
        // Replaces the world transform with a copy of the matrix's current values, so later
        // changes to that matrix do not affect the graphics.
        Gdiplus.Status status = GdipSetWorldTransform(*(int*)a, *(int*)matrix);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 4) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe Gdiplus.Status chf(Gdiplus.Graphics* a)
    {
        Gdiplus.Status status = GdipResetWorldTransform(*(int*)a);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 4) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe Gdiplus.Status chg(Gdiplus.Graphics* a, Gdiplus.Color* color)
    {
        // The color's packed ARGB value is passed directly to GDI+ as the fill for the whole
        // drawing surface.
        uint argb = (uint)(*(int*)color);
        Gdiplus.Status status = GdipGraphicsClear(*(int*)a, argb);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 4) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe Gdiplus.Status chh(Gdiplus.Graphics* a, Gdiplus.Status status)
    {
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 4) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe Gdiplus.Status chk(Gdiplus.Image* a, Gdiplus.RectF* srcRect, Gdiplus.Unit* srcUnit)
    {
        // Fills srcRect with the image bounds and srcUnit with the unit they are measured in.
        Gdiplus.Status status = GdipGetImageBounds(*(int*)((IntPtr)a + 4), srcRect, srcUnit);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 8) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe Gdiplus.Status chp(Gdiplus.Image* a, Gdiplus.ColorPalette* palette, int size)
    {
        // size is the palette buffer's byte count, which must fit the image's palette; a buffer
        // that is too small is reported through the returned status.
        Gdiplus.Status status = GdipGetImagePalette(*(int*)((IntPtr)a + 4), palette, size);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 8) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe Gdiplus.Status chq(Gdiplus.Image* a)
    {
        // Reads and resets the last-status slot, so each recorded error is reported once and a
        // second call returns Ok.
        int result = *(int*)((IntPtr)a + 8);
        *(int*)((IntPtr)a + 8) = 0;
        return (Gdiplus.Status)result;
    }

    internal static unsafe void chs(Gdiplus.Image* a, Gdiplus.GpImage* nativeImage)
    {
        *(int*)((IntPtr)a + 4) = (int)(IntPtr)(void*)nativeImage;
    }

    internal static unsafe Gdiplus.Bitmap* chu(char* filename, int useEmbeddedColorManagement)
    {
        // Reserves 16 bytes through the GDI+ allocator for the Bitmap wrapper, which cht then
        // builds in place.
        Gdiplus.Bitmap* ptr = (Gdiplus.Bitmap*)GdipAlloc(16u);
        bool resetTool = false;
        Gdiplus.Bitmap* result;
        try
        {
            if (ptr != null)
            {
                result = cht(ptr, filename, useEmbeddedColorManagement);
                // Setting the flag after construction succeeds keeps the finally block from
                // freeing memory the new Bitmap now owns.
                resetTool = true;
                return result;
            }
            // A null allocation gives a null result instead of an exception.
            result = null;
            resetTool = true;
        }
        finally
        {
            if (!resetTool)
            {
                // Runs only if cht throws: the half-built allocation is released with cfm while
                // the exception keeps propagating.
                ___CxxCallUnwindDelDtor(&cfm, ptr);
            }
        }
        return result;
    }

    internal static unsafe Gdiplus.Bitmap* chv(Gdiplus.Bitmap* a, Gdiplus.RectF* rect, int format)
    {
        // Unpacks the rectangle as x, y, width, height from consecutive floats and forwards them
        // to the overload that takes separate values.
        return chv(a, *(float*)rect, *(float*)((IntPtr)rect + 4), *(float*)((IntPtr)rect + 8), *(float*)((IntPtr)rect + 12), format);
    }

    internal static unsafe Gdiplus.Status chw(Gdiplus.Bitmap* a, Gdiplus.Rect* rect, uint flags, int format, Gdiplus.BitmapData* lockedBitmapData)
    {
        // Locks the given area in the requested pixel format and fills lockedBitmapData with the
        // buffer description; chx must later unlock it with the same data.
        Gdiplus.Status status = GdipBitmapLockBits(*(int*)((IntPtr)a + 4), rect, flags, format, lockedBitmapData);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 8) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    internal static unsafe Gdiplus.Status chx(Gdiplus.Bitmap* a, Gdiplus.BitmapData* lockedBitmapData)
    {
        // Unlocking copies any changes made through the locked buffer back to the bitmap, if the
        // lock allowed writing.
        Gdiplus.Status status = GdipBitmapUnlockBits(*(int*)((IntPtr)a + 4), lockedBitmapData);
        if (status != Gdiplus.Status.Ok)
        {
            *(int*)((IntPtr)a + 8) = (int)status;
            return status;
        }
        return Gdiplus.Status.Ok;
    }

    /// <summary>
    /// Deletes and frees the Graphics only when the owner flag is nonzero, meaning this context
    /// owns it.
    /// </summary>
    internal static unsafe void cia(BravaZa.GeoCAD.GraphicsContext* a)
    {
        if (a->Owns != 0)
        {
            Gdiplus.Graphics* ptr = a->Graphics;
            if (ptr != null)
            {
                // The native graphics must be deleted before its wrapper is freed, because the
                // handle is read from the wrapper.
                GdipDeleteGraphics(ptr->nativeGraphics);
                GdipFree(ptr);
            }
        }
    }

    internal static unsafe void* cib(Gdiplus.Graphics* a, uint A_0)
    {
        // The native object is always deleted; bit 0 of A_0 then asks for the wrapper's memory to
        // be released as well.
        GdipDeleteGraphics(*(int*)a);
        if ((A_0 & 1u) != 0u)
        {
            // Bit 2 selects how the memory is released: the GDI+ allocator when clear, delete with
            // size 8 when set.
            if ((A_0 & 4u) == 0u)
            {
                GdipFree(a);
            }
            else
            {
                delete(a, 8u);
            }
        }
        return a;
    }

    internal static BravaZa.GeoCAD.Types.GeometryLocation cic(BravaZa.GeoCAD.Types.GeometryLocation a, BravaZa.GeoCAD.Types.GeometryLocation b)
    {
        // Combines location flags by bitwise OR; bwk below gives their bitwise AND.
        return a | b;
    }

    internal static BravaZa.GeoCAD.Types.GeometryLocation bwk(BravaZa.GeoCAD.Types.GeometryLocation a, BravaZa.GeoCAD.Types.GeometryLocation b)
    {
        return a & b;
    }

    /// <summary>
    /// Of the six doubles, the first and fifth are set to 1 and the rest to 0, so the transform
    /// leaves coordinates unchanged.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.RasterAffine* cid(BravaZa.GeoCAD.RasterAffine* a)
    {
        *(double*)a = 1.0;
        *(double*)((IntPtr)a + 8) = 0.0;
        *(double*)((IntPtr)a + 16) = 0.0;
        *(double*)((IntPtr)a + 24) = 0.0;
        *(double*)((IntPtr)a + 32) = 1.0;
        *(double*)((IntPtr)a + 40) = 0.0;
        return a;
    }

    internal static unsafe BravaZa.GeoCAD.SmartObjectRichTextFeature* cie(BravaZa.GeoCAD.SmartObjectRichTextFeature* a)
    {
        *(int*)a = 0;
        *(int*)((IntPtr)a + 4) = 2;
        *(long*)((IntPtr)a + 8) = 0;
        return a;
    }

    internal static unsafe BravaZa.GeoCAD.SmartObjectRichTextFeature* cie(BravaZa.GeoCAD.SmartObjectRichTextFeature* a, BravaZa.GeoCAD.SmartObjectRichTextFeature.FeatureName name, ulong val)
    {
        *(int*)a = (int)name;
        *(int*)((IntPtr)a + 4) = 2;
        *(long*)((IntPtr)a + 8) = (long)val;
        return a;
    }

    internal static unsafe BravaZa.GeoCAD.SmartObjectRichTextFeature* cie(BravaZa.GeoCAD.SmartObjectRichTextFeature* a, BravaZa.GeoCAD.SmartObjectRichTextFeature* other)
    {
        *(int*)a = *(int*)other;
        int kind = *(int*)((IntPtr)other + 4);
        *(int*)((IntPtr)a + 4) = kind;
        // Kind 10 stores a string pointer at offset 12, which strdup duplicates so each copy owns
        // its own text and cif can free each one without freeing the other.
        if (kind == 10)
        {
            *(int*)((IntPtr)a + 8) = *(int*)((IntPtr)other + 8);
            *(int*)((IntPtr)a + 12) = (int)strdup(*(int*)((IntPtr)other + 12));
        }
        else
        {
            *(long*)((IntPtr)a + 8) = *(long*)((IntPtr)other + 8);
        }
        return a;
    }

    internal static unsafe void cif(BravaZa.GeoCAD.SmartObjectRichTextFeature* a)
    {
        // Only kind 10 owns heap memory; other kinds need no cleanup, and a null string pointer is
        // skipped.
        if (*(int*)((IntPtr)a + 4) == 10)
        {
            uint text = (uint)(*(int*)((IntPtr)a + 12));
            if (text != 0)
            {
                free(text);
            }
        }
    }

    internal static BravaZa.GeoCAD.Types.LayerFlags bwk(BravaZa.GeoCAD.Types.LayerFlags a, BravaZa.GeoCAD.Types.LayerFlags b)
    {
        // Masks layer flags by bitwise AND on their 16-bit values; for example, 0x0003 AND 0x0006
        // gives 0x0002.
        return (BravaZa.GeoCAD.Types.LayerFlags)((ushort)a & (ushort)b);
    }

    /// <summary>
    /// Every cih overload sets a type tag at offset 0 and a byte size at offset 4, then stores a
    /// pointer at offset 8 to a malloc buffer holding the value. The tags are byte 0, ushort 1,
    /// uint 2, ulong 3, sbyte 4, short 5, int 6, long 7, double 8 and float 9.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.VariantValue* cih(BravaZa.GeoCAD.VariantValue* a, double value)
    {
        *(int*)a = 8;
        *(int*)((IntPtr)a + 4) = 8;
        void* ptr = malloc(8u);
        *(int*)((IntPtr)a + 8) = (int)(IntPtr)ptr;
        *(double*)ptr = value;
        return a;
    }

    internal static unsafe BravaZa.GeoCAD.VariantValue* cih(BravaZa.GeoCAD.VariantValue* a, float value)
    {
        *(int*)a = 9;
        *(int*)((IntPtr)a + 4) = 4;
        void* ptr = malloc(4u);
        *(int*)((IntPtr)a + 8) = (int)(IntPtr)ptr;
        *(float*)ptr = value;
        return a;
    }

    internal static unsafe BravaZa.GeoCAD.VariantValue* cih(BravaZa.GeoCAD.VariantValue* a, byte value)
    {
        *(int*)a = 0;
        *(int*)((IntPtr)a + 4) = 1;
        void* ptr = malloc(1u);
        *(int*)((IntPtr)a + 8) = (int)(IntPtr)ptr;
        *(byte*)ptr = value;
        return a;
    }

    internal static unsafe BravaZa.GeoCAD.VariantValue* cih(BravaZa.GeoCAD.VariantValue* a, ushort value)
    {
        *(int*)a = 1;
        *(int*)((IntPtr)a + 4) = 2;
        void* ptr = malloc(2u);
        *(int*)((IntPtr)a + 8) = (int)(IntPtr)ptr;
        *(ushort*)ptr = value;
        return a;
    }

    internal static unsafe BravaZa.GeoCAD.VariantValue* cih(BravaZa.GeoCAD.VariantValue* a, uint value)
    {
        *(int*)a = 2;
        *(int*)((IntPtr)a + 4) = 4;
        void* ptr = malloc(4u);
        *(int*)((IntPtr)a + 8) = (int)(IntPtr)ptr;
        *(int*)ptr = (int)value;
        return a;
    }

    internal static unsafe BravaZa.GeoCAD.VariantValue* cih(BravaZa.GeoCAD.VariantValue* a, ulong value)
    {
        *(int*)a = 3;
        *(int*)((IntPtr)a + 4) = 8;
        void* ptr = malloc(8u);
        *(int*)((IntPtr)a + 8) = (int)(IntPtr)ptr;
        *(long*)ptr = (long)value;
        return a;
    }

    internal static unsafe BravaZa.GeoCAD.VariantValue* cih(BravaZa.GeoCAD.VariantValue* a, sbyte value)
    {
        *(int*)a = 4;
        *(int*)((IntPtr)a + 4) = 1;
        void* ptr = malloc(1u);
        *(int*)((IntPtr)a + 8) = (int)(IntPtr)ptr;
        *(sbyte*)ptr = value;
        return a;
    }

    internal static unsafe BravaZa.GeoCAD.VariantValue* cih(BravaZa.GeoCAD.VariantValue* a, short value)
    {
        *(int*)a = 5;
        *(int*)((IntPtr)a + 4) = 2;
        void* ptr = malloc(2u);
        *(int*)((IntPtr)a + 8) = (int)(IntPtr)ptr;
        *(short*)ptr = value;
        return a;
    }

    internal static unsafe BravaZa.GeoCAD.VariantValue* cih(BravaZa.GeoCAD.VariantValue* a, int value)
    {
        *(int*)a = 6;
        *(int*)((IntPtr)a + 4) = 4;
        void* ptr = malloc(4u);
        *(int*)((IntPtr)a + 8) = (int)(IntPtr)ptr;
        *(int*)ptr = value;
        return a;
    }

    internal static unsafe BravaZa.GeoCAD.VariantValue* cih(BravaZa.GeoCAD.VariantValue* a, long value)
    {
        *(int*)a = 7;
        *(int*)((IntPtr)a + 4) = 8;
        void* ptr = malloc(8u);
        *(int*)((IntPtr)a + 8) = (int)(IntPtr)ptr;
        *(long*)ptr = value;
        return a;
    }

    /// <summary>
    /// Always uses tag 10, whatever the flag's value; the bool argument only separates this
    /// overload from the plain long one, which uses tag 7.
    /// </summary>
    internal static unsafe BravaZa.GeoCAD.VariantValue* cih(BravaZa.GeoCAD.VariantValue* a, long value, [MarshalAs(UnmanagedType.U1)] bool dateTime)
    {
        *(int*)a = 10;
        *(int*)((IntPtr)a + 4) = 8;
        void* ptr = malloc(8u);
        *(int*)((IntPtr)a + 8) = (int)(IntPtr)ptr;
        *(long*)ptr = value;
        return a;
    }

    internal static unsafe sbyte* cis(BravaZa.GeoCAD.VariantValue* a)
    {
        // Returns the value buffer as bytes, with no copy and no check of the type tag.
        return (sbyte*)(*(int*)((IntPtr)a + 8));
    }

    internal static unsafe uint ciu(BravaZa.GeoCAD.VariantValue* a, byte** @out)
    {
        *(int*)@out = *(int*)((IntPtr)a + 8);
        return (uint)(*(int*)((IntPtr)a + 4));
    }

    internal static unsafe void civ(BravaZa.GeoCAD.VariantValue* a)
    {
        // Frees the malloc buffer created by cih; using the pointer from cis or ciu after this
        // call is invalid.
        free(*(int*)((IntPtr)a + 8));
    }

    internal static unsafe void ciw(std.ob* a)
    {
        ekp((std.ys*)a, (std.yu*)a);
    }

    internal static unsafe double ciy(BravaZa.GeoCAD.Types.Vertex2D* v1, BravaZa.GeoCAD.Types.Vertex2D* v2, BravaZa.GeoCAD.Types.Vertex2D* v3, BravaZa.GeoCAD.Types.Vertex2D* @out)
    {
        double x1 = *(double*)v1;
        double y1 = *(double*)((IntPtr)v1 + 8);
        double x2 = *(double*)v2;
        double y2 = *(double*)((IntPtr)v2 + 8);
        double x3 = *(double*)v3;
        double y3 = *(double*)((IntPtr)v3 + 8);
        double dy13 = y1 - y3;
        double dy32 = y3 - y2;
        double dy21 = y2 - y1;
        double denomX = (dy13 * x2 + dy32 * x1 + dy21 * x3) * 2.0;
        // For collinear points the denominator is 0 and this coordinate is not written, so @out
        // keeps whatever it held before and the radius is measured from that value.
        if (denomX != 0.0)
        {
            *(double*)@out = ((y2 * y2 + x2 * x2) * dy13 + (y1 * y1 + x1 * x1) * dy32 + (y3 * y3 + x3 * x3) * dy21) / denomX;
        }
        double dx13 = x1 - x3;
        double dx32 = x3 - x2;
        double dx21 = x2 - x1;
        double denomY = (dx13 * y2 + dx32 * y1 + dx21 * y3) * 2.0;
        if (denomY != 0.0)
        {
            *(double*)((IntPtr)@out + 8) = ((y2 * y2 + x2 * x2) * dx13 + (y1 * y1 + x1 * x1) * dx32 + (y3 * y3 + x3 * x3) * dx21) / denomY;
        }
        x1 = x1 - *(double*)@out;
        double dy = y1 - *(double*)((IntPtr)@out + 8);
        return Math.Sqrt(dy * dy + x1 * x1);
    }

    /// <summary>
    /// Returns the squared distance in the XY plane, ignoring z, from p to the segment from a to b.
    /// For example, p=(1,1), a=(0,0) and b=(2,0) give t=0.5, nearest point (1,0) and result 1.
    /// </summary>
    internal static unsafe double cja(BravaZa.GeoCAD.Types.Vertex3D* p, BravaZa.GeoCAD.Types.Vertex3D* a, BravaZa.GeoCAD.Types.Vertex3D* b)
    {
        double nearY = *(double*)((IntPtr)a + 8);
        double nearX = *(double*)a;
        double endY = *(double*)((IntPtr)b + 8);
        double dy = endY - nearY;
        double endX = *(double*)b;
        double dx = endX - nearX;
        // A zero-length segment skips projection, so the nearest point stays at a.
        if (dy != 0.0 || dx != 0.0)
        {
            double t = ((*(double*)((IntPtr)p + 8) - nearY) * dy + (*(double*)p - nearX) * dx) / (dx * dx + dy * dy);
            // t is clamped: above 1 uses b, at or below 0 keeps a, and values between them
            // interpolate along the segment.
            if (t > 1.0)
            {
                nearY = endY;
                nearX = endX;
            }
            else if (t > 0.0)
            {
                nearY = t * dy + nearY;
                nearX = t * dx + nearX;
            }
        }
        dy = *(double*)((IntPtr)p + 8) - nearY;
        dx = *(double*)p - nearX;
        return dx * dx + dy * dy;
    }

    /// <summary>
    /// Signed distance from the point to the polygon's nearest edge across all rings: positive when
    /// an even-odd ray test says the point is inside, negative outside. With no rings the result is
    /// negative infinity.
    /// </summary>
    internal static unsafe double cjb(BravaZa.GeoCAD.Types.Vertex3D* point, BravaZa.GeoCAD.Polygon3D* polygon)
    {
        BravaZa.GeoCAD.Types.LinearRing* ptr = (BravaZa.GeoCAD.Types.LinearRing*)hjg((BravaZa.GeoCAD.Types.LinearRingArray*)((IntPtr)polygon + 72));
        BravaZa.GeoCAD.Types.LinearRing* ptr2 = (BravaZa.GeoCAD.Types.LinearRing*)hjh((BravaZa.GeoCAD.Types.LinearRingArray*)((IntPtr)polygon + 72));
        bool flag = false;
        double minDistanceSq = double.PositiveInfinity;
        int sign = -1;
        if (ptr != ptr2)
        {
            do
            {
                uint current = 0u;
                uint count = grp((BravaZa.GeoCAD.Types.PolyVertexArray*)ptr);
                // Starting previous at the last vertex makes the first edge the ring's closing
                // edge, from the last vertex to the first.
                uint previous = count - 1u;
                // An empty ring is skipped; count - 1 wraps around but is never used.
                if (0u < count)
                {
                    do
                    {
                        BravaZa.GeoCAD.Types.PolyVertex* ptr3 = hmi((BravaZa.GeoCAD.Types.PolyVertexArray*)ptr, (int)current);
                        BravaZa.GeoCAD.Types.PolyVertex* ptr4 = hmi((BravaZa.GeoCAD.Types.PolyVertexArray*)ptr, (int)previous);
                        double x1 = *(double*)ptr3;
                        double px = *(double*)point;
                        int firstRight;
                        if (x1 > px)
                        {
                            firstRight = 1;
                        }
                        else
                        {
                            firstRight = 0;
                        }
                        int side1 = firstRight;
                        double x2 = *(double*)ptr4;
                        int secondRight;
                        if (x2 > px)
                        {
                            secondRight = 1;
                        }
                        else
                        {
                            secondRight = 0;
                        }
                        int side2 = secondRight;
                        // An edge counts only when its ends lie on opposite sides of the point's
                        // x, which also keeps x2 - x1 from being zero in the division.
                        if (side1 != side2)
                        {
                            double y1 = *(double*)((IntPtr)ptr3 + 8);
                            // A crossing is counted when the edge's y at the point's x is above
                            // the point, so each toggle counts one crossing of a ray running
                            // upward from the point.
                            if (*(double*)((IntPtr)point + 8) < (*(double*)((IntPtr)ptr4 + 8) - y1) * (px - x1) / (x2 - x1) + y1)
                            {
                                flag = !flag;
                            }
                        }
                        // Every edge is measured, not only crossing ones, so the minimum covers
                        // all rings including holes.
                        double segmentDistanceSq = cja(point, (BravaZa.GeoCAD.Types.Vertex3D*)ptr3, (BravaZa.GeoCAD.Types.Vertex3D*)ptr4);
                        double smaller;
                        if (minDistanceSq < segmentDistanceSq)
                        {
                            smaller = minDistanceSq;
                        }
                        else
                        {
                            smaller = segmentDistanceSq;
                        }
                        minDistanceSq = smaller;
                        previous = current;
                        current++;
                    }
                    while (current < count);
                }
                // Ring entries are 12 bytes apart, between the begin and end pointers from hjg and
                // hjh.
                ptr = (BravaZa.GeoCAD.Types.LinearRing*)((nint)ptr + 12);
            }
            while ((nint)ptr != (nint)ptr2);
            if (flag)
            {
                sign = 1;
            }
        }
        // The root is taken once at the end because cja returns squared distances; an odd number
        // of crossings sets the sign to positive.
        double distance = Math.Sqrt(minDistanceSq) * (double)sign;
        return distance;
    }

    internal static unsafe void* cjc(BravaZa.GeoCAD.Geometries* a, uint A_0)
    {
        // grs runs on the object first; bit 0 of A_0 then releases its 16-byte memory.
        grs(a);
        if ((A_0 & 1u) != 0u)
        {
            delete(a, 16u);
        }
        return a;
    }

    internal static unsafe void cje(std.of* a)
    {
        // Works on the member at offset 80: cyy is called on it before gxe.
        std.of* ptr = (std.of*)((IntPtr)a + 80);
        cyy(ptr);
        gxe((std.ux*)ptr);
    }

    internal static void cji(int hr)
    {
        // Negative HRESULTs are failures and are raised as COM errors by _com_issue_error; zero
        // and positive codes such as S_OK or S_FALSE return normally.
        if (hr < 0)
        {
            _com_issue_error(hr);
        }
    }
}
