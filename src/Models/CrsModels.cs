/*
 * Exposes a native coordinate reference system record through a disposable managed snapshot. Its
 * read-only properties read fields at fixed byte offsets, either from the snapshot record itself
 * or from the records returned by Module1.gsm and Module1.gsp, and pass std::string fields to
 * Module1.ckn to get managed strings. Each CrsSnapshot property tests the native pointer for null
 * first and throws ObjectDisposedException instead of dereferencing it. CrsDatumChoice and
 * CrsCatalogItem read a native record once, in their constructors, and afterwards hold only
 * managed values. DatumTransformParameters goes the other way, writing its seven doubles and its
 * convention into a native struct that the caller supplies.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Transform;

namespace BravaZa.GeoCAD.Models;

public sealed partial class CrsSnapshot : IDisposable
{
    /// <summary>
    /// Points at the native record every property reads from; each property compares it with null
    /// itself before dereferencing it.
    /// </summary>
    private unsafe CrsResolution* native_;

    /// <summary>
    /// Performs the same null test that the properties repeat inline: it throws
    /// ObjectDisposedException for a null pointer and otherwise returns without effect.
    /// </summary>
    private unsafe void Check()
    {
        if ((IntPtr)native_ == IntPtr.Zero)
        {
            throw new ObjectDisposedException("CrsSnapshot");
        }
    }

    /// <summary>
    /// Calls iba, the same call that both branches of Dispose(bool) make.
    /// </summary>
    private void Release()
    {
        iba();
    }

    /// <summary>
    /// True only when IsResolved holds and Module1.gso also returns true; because of the
    /// &amp;&amp;, gso is not called at all for an unresolved record.
    /// </summary>
    public unsafe bool HasGeodeticReference
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            // The flag test reads the int at offset 512, shifts it right by 5, complements it and
            // keeps the low bit, so it is true exactly when bit 5 is clear: Flags 0 gives ~0 & 1 =
            // 1, true; Flags 32 gives ~1 & 1 = 0, false.
            bool result = (~(*(int*)((byte*)native_ + 512) >> 5) & 1) != 0 && Module1.gso((CoordinateReferenceSystem*)native_);
            // Keeps this snapshot reachable until the native call has returned, because after
            // native_ is loaded nothing else in the method refers to this.
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// Applies the same bit-5 test as IsResolved, then requires the first int of the Module1.gsm
    /// record, the value Kind returns, to equal 2; for example Flags 0 with Kind 2 gives true, and
    /// Flags 32 with Kind 2 gives false.
    /// </summary>
    public unsafe bool IsProjected
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            bool result = (~(*(int*)((byte*)native_ + 512) >> 5) & 1) != 0 && *(int*)Module1.gsm((CoordinateReferenceSystem*)native_) == 2;
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// Unlike HasGeodeticReference and IsProjected, this does not look at bit 5 of Flags; it
    /// returns whatever Module1.gsn reports for the record.
    /// </summary>
    public unsafe bool IsDefined
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            bool result = Module1.gsn((CoordinateReferenceSystem*)native_);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// True exactly when bit 5 of Flags is clear; HasGeodeticReference and IsProjected both start
    /// with this same test.
    /// </summary>
    public unsafe bool IsResolved
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            bool result = (~(*(int*)((byte*)native_ + 512) >> 5) & 1) != 0;
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// The raw int at offset 512 of the snapshot record, read directly rather than through
    /// Module1.gsm; its bit 5 drives IsResolved.
    /// </summary>
    public unsafe int Flags
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            return *(int*)((byte*)native_ + 512);
        }
    }

    /// <summary>
    /// The int at offset 0 of the Module1.gsm record; IsProjected compares this value with 2.
    /// </summary>
    public unsafe int Kind
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            int result = *(int*)Module1.gsm((CoordinateReferenceSystem*)native_);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// The CrsProjectionPreset from Module1.hht, returned as its int value; North compares the same
    /// hht result with CrsProjectionPreset.Utm.
    /// </summary>
    public unsafe int Preset
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            CrsProjectionPreset result = Module1.hht((CoordinateReferenceSystem*)native_);
            GC.KeepAlive(this);
            return (int)result;
        }
    }

    /// <summary>
    /// The int at offset 24 of the Module1.gsp record, whose offset 0 holds the std::string that
    /// Authority returns; CrsDatumChoice reads the same relative layout, a string at 0 and a code
    /// at 24.
    /// </summary>
    public unsafe int Code
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            int result = *(int*)((byte*)Module1.gsp((CoordinateReferenceSystem*)native_) + 24);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// The int at offset 76 of the Module1.gsm record. DatumAuthority, DatumCode, DatumName and
    /// DatumDescription sit at 52, 76, 80 and 104, which is offset 52 plus the 0, 24, 28 and 52
    /// that CrsDatumChoice reads from a CrsDatum.
    /// </summary>
    public unsafe int DatumCode
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            int result = *(int*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 76);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// Returned as Module1.hhu computes it, not read from a fixed offset.
    /// </summary>
    public unsafe int Zone
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            int result = Module1.hhu((CoordinateReferenceSystem*)native_);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// Returned as Module1.hhw computes it, not read from a fixed offset.
    /// </summary>
    public unsafe int Slice
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            int result = Module1.hhw((CoordinateReferenceSystem*)native_);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// CentralMeridian, LatitudeOfOrigin, ScaleFactor, FalseEasting and FalseNorthing occupy
    /// consecutive 8-byte slots at offsets 328 through 360 of the Module1.gsm record.
    /// </summary>
    public unsafe double CentralMeridian
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            double result = *(double*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 328);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe double LatitudeOfOrigin
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            double result = *(double*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 336);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe double ScaleFactor
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            double result = *(double*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 344);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe double FalseEasting
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            double result = *(double*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 352);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe double FalseNorthing
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            double result = *(double*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 360);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// The double at offset 212 of the Module1.gsm record, which is 80 bytes past the ellipsoid
    /// block at 132 that SemiMinorAxis passes to Module1.hgf.
    /// </summary>
    public unsafe double SemiMajorAxis
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            double result = *(double*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 212);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// Not stored as a field: Module1.hgf derives it from the ellipsoid block at offset 132 of the
    /// Module1.gsm record. EllipsoidName and EllipsoidDescription sit 28 and 52 bytes into that
    /// same block, at 160 and 184.
    /// </summary>
    public unsafe double SemiMinorAxis
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            double result = Module1.hgf((CrsEllipsoid*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 132));
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// Forwards to the three-argument overload and passes this snapshot's North value as the third
    /// argument; reading North means this throws ObjectDisposedException when the native pointer is
    /// null.
    /// </summary>
    public CrsSnapshot WithProjection(int slice, int centralMeridian)
    {
        return WithProjection(slice, centralMeridian, North);
    }

    /// <summary>
    /// The double at offset 220, right after SemiMajorAxis at 212.
    /// </summary>
    public unsafe double InverseFlattening
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            double result = *(double*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 220);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// The int at offset 324, the 4 bytes just before the projection doubles that start at 328.
    /// </summary>
    public unsafe int AxisOrder
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            int result = *(int*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 324);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// True when the single byte at offset 368 is non-zero; FrameEpoch reads offset 372 whether or
    /// not this flag is set.
    /// </summary>
    public unsafe bool HasFrameEpoch
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            bool result = *(sbyte*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 368) != 0;
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe double FrameEpoch
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            double result = *(double*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 372);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// The std::string at offset 4 of the Module1.gsm record, passed to Module1.ckn to get the
    /// managed string.
    /// </summary>
    public unsafe string Name
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            string result = Module1.ckn((std.@string*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 4));
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// The std::string at offset 0 of the Module1.gsp record, the same record that Code reads at
    /// offset 24.
    /// </summary>
    public unsafe string Authority
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            string result = Module1.ckn((std.@string*)Module1.gsp((CoordinateReferenceSystem*)native_));
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe string DatumAuthority
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            string result = Module1.ckn((std.@string*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 52));
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe string DatumName
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            string result = Module1.ckn((std.@string*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 80));
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe string DatumDescription
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            string result = Module1.ckn((std.@string*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 104));
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe string EllipsoidName
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            string result = Module1.ckn((std.@string*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 160));
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe string EllipsoidDescription
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            string result = Module1.ckn((std.@string*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 184));
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// LinearUnit at offset 292 and AngularUnit at offset 260 both come from the Module1.gsm
    /// record.
    /// </summary>
    public unsafe string LinearUnit
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            string result = Module1.ckn((std.@string*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 292));
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe string AngularUnit
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            string result = Module1.ckn((std.@string*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 260));
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// Unlike the other strings, this is read from the snapshot record itself at offset 516, the 4
    /// bytes right after Flags at 512, and not from Module1.gsm.
    /// </summary>
    public unsafe string Note
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            string result = Module1.ckn((std.@string*)((byte*)native_ + 516));
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// The std::string at offset 380, 8 bytes past FrameEpoch at 372.
    /// </summary>
    public unsafe string DeformationModel
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            string result = Module1.ckn((std.@string*)((byte*)Module1.gsm((CoordinateReferenceSystem*)native_) + 380));
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// False only when Module1.hht returns CrsProjectionPreset.Utm and Module1.hhv returns
    /// non-zero. Every other preset gives true whatever hhv would return, and because of the
    /// &amp;&amp; hhv is not called for those presets.
    /// </summary>
    public unsafe bool North
    {
        [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            if ((IntPtr)native_ == IntPtr.Zero)
            {
                throw new ObjectDisposedException("CrsSnapshot");
            }

            bool result = !(Module1.hht((CoordinateReferenceSystem*)native_) == CrsProjectionPreset.Utm && Module1.hhv((CoordinateReferenceSystem*)native_) != 0);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// Both branches call iba, so a call with disposing false reaches the same native call as an
    /// explicit Dispose.
    /// </summary>
    [HandleProcessCorruptedStateExceptions]
    protected void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            iba();
            return;
        }

        iba();
    }

    /// <summary>
    /// Runs the disposing path and then tells the garbage collector not to run a finalizer for this
    /// instance.
    /// </summary>
    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}

/// <summary>
/// Holds the authority, code, name and description of one native datum record, read once by the
/// internal constructor.
/// </summary>
public sealed class CrsDatumChoice
{
    private string authority_;

    private int code_;

    private string name_;

    private string description_;

    /// <summary>
    /// Reads the CrsDatum record at fixed offsets: a std::string at 0, the int code at 24, and
    /// strings at 28 and 52. The pointer is not stored, so later native changes do not reach this
    /// object.
    /// </summary>
    internal unsafe CrsDatumChoice(CrsDatum* d)
    {
        authority_ = Module1.ckn((std.@string*)d);
        code_ = *(int*)((byte*)d + 24);
        name_ = Module1.ckn((std.@string*)((byte*)d + 28));
        description_ = Module1.ckn((std.@string*)((byte*)d + 52));
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Setters change only the managed fields and never write back to the native record.
    /// </summary>
    public string Authority
    {
        get
        {
            return authority_;
        }
        set
        {
            authority_ = value;
        }
    }

    public int Code
    {
        get
        {
            return code_;
        }
        set
        {
            code_ = value;
        }
    }

    public string Name
    {
        get
        {
            return name_;
        }
        set
        {
            name_ = value;
        }
    }

    public string Description
    {
        get
        {
            return description_;
        }
        set
        {
            description_ = value;
        }
    }

    /// <summary>
    /// Falls back to the name when the description is null, empty or only whitespace; for example
    /// description " " with name "A" returns "A".
    /// </summary>
    public sealed override string ToString()
    {
        return string.IsNullOrWhiteSpace(description_) ? name_ : description_;
    }
}

/// <summary>
/// Holds values read once from a native catalog entry, including its datum fields and projection
/// preset; as with CrsDatumChoice, the native pointer is not kept.
/// </summary>
public sealed class CrsCatalogItem
{
    private string authority_;

    private int code_;

    private string name_;

    private string description_;

    private string datumName_;

    private string datumDescription_;

    private string datumAuthority_;

    private int datumCode_;

    private int preset_;

    /// <summary>
    /// Starts like a CrsDatum, with a string at 0, the code at 24 and strings at 28 and 52. It then
    /// has datum name, description and authority strings at 76, 100 and 124, 24 bytes apart,
    /// followed by two ints at 148 and 152.
    /// </summary>
    internal unsafe CrsCatalogItem(CrsCatalogChoice* c)
    {
        authority_ = Module1.ckn((std.@string*)c);
        code_ = *(int*)((byte*)c + 24);
        name_ = Module1.ckn((std.@string*)((byte*)c + 28));
        description_ = Module1.ckn((std.@string*)((byte*)c + 52));
        datumName_ = Module1.ckn((std.@string*)((byte*)c + 76));
        datumDescription_ = Module1.ckn((std.@string*)((byte*)c + 100));
        datumAuthority_ = Module1.ckn((std.@string*)((byte*)c + 124));
        datumCode_ = *(int*)((byte*)c + 148);
        preset_ = *(int*)((byte*)c + 152);
        GC.KeepAlive(this);
    }

    public string Authority
    {
        get
        {
            return authority_;
        }
        set
        {
            authority_ = value;
        }
    }

    public int Code
    {
        get
        {
            return code_;
        }
        set
        {
            code_ = value;
        }
    }

    public string Name
    {
        get
        {
            return name_;
        }
        set
        {
            name_ = value;
        }
    }

    public string Description
    {
        get
        {
            return description_;
        }
        set
        {
            description_ = value;
        }
    }

    public string DatumName
    {
        get
        {
            return datumName_;
        }
        set
        {
            datumName_ = value;
        }
    }

    public string DatumDescription
    {
        get
        {
            return datumDescription_;
        }
        set
        {
            datumDescription_ = value;
        }
    }

    public string DatumAuthority
    {
        get
        {
            return datumAuthority_;
        }
        set
        {
            datumAuthority_ = value;
        }
    }

    public int DatumCode
    {
        get
        {
            return datumCode_;
        }
        set
        {
            datumCode_ = value;
        }
    }

    /// <summary>
    /// Kept as a plain int, matching the int that CrsSnapshot.Preset returns from a
    /// CrsProjectionPreset.
    /// </summary>
    public int Preset
    {
        get
        {
            return preset_;
        }
        set
        {
            preset_ = value;
        }
    }
}

public static class CoordinateReferenceCatalog
{
    /// <summary>
    /// Calls Module1.hng on every read; nothing is cached on the managed side.
    /// </summary>
    public static uint FullCatalogLoadCount
    {
        get
        {
            return Module1.hng();
        }
    }
}

/// <summary>
/// Seven doubles plus a rotation convention, which NativeValue lays out in the native struct of the
/// same name in the Transform namespace.
/// </summary>
public sealed class DatumTransformParameters
{
    private readonly double tx_;

    private readonly double ty_;

    private readonly double tz_;

    private readonly double rx_;

    private readonly double ry_;

    private readonly double rz_;

    private readonly double scale_;

    private readonly DatumRotationConvention convention_;

    /// <summary>
    /// Fills a struct the caller owns: tx, ty, tz, rx, ry, rz and the scale go to offsets 0 through
    /// 48 in 8-byte steps, then the convention enum as an int at 56. No memory is allocated here.
    /// </summary>
    internal unsafe BravaZa.GeoCAD.Transform.DatumTransformParameters* NativeValue(BravaZa.GeoCAD.Transform.DatumTransformParameters* target)
    {
        *(double*)(void*)target = tx_;
        *(double*)((byte*)target + 8) = ty_;
        *(double*)((byte*)target + 16) = tz_;
        *(double*)((byte*)target + 24) = rx_;
        *(double*)((byte*)target + 32) = ry_;
        *(double*)((byte*)target + 40) = rz_;
        *(double*)((byte*)target + 48) = scale_;
        *(int*)((byte*)target + 56) = (int)convention_;
        // Returns the same pointer that was passed in.
        return target;
    }

    public double TranslationX => tx_;

    public double TranslationY => ty_;

    public double TranslationZ => tz_;

    public double RotationX => rx_;

    public double RotationY => ry_;

    public double RotationZ => rz_;

    /// <summary>
    /// Returns the stored scale term unchanged; NativeValue writes the same value to offset 48
    /// without conversion.
    /// </summary>
    public double ScalePpm => scale_;

    public DatumRotationConvention Convention => convention_;
}
