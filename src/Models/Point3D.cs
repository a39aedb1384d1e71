/*
 * Presents a native point record whose No and Kod are native strings at fixed offsets inside the
 * record. They are read as ANSI through gsl and written through StringAssign. No also serves as
 * DisplayText, so it is what ToString shows.
 */
using System;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Models;

public unsafe partial class Point3D : SingleVertexGeometry, IPoint3D
{
    internal Point3D(BravaZa.GeoCAD.Point3D* wrapper) : base((BravaZa.GeoCAD.Geometry*)wrapper)
    {
    }

    public unsafe string No
    {
        get
        {
            // When gym returns true for the No string, the getter returns null instead of
            // marshalling characters; Kod has no such check.
            if (global::Module1.gym((BravaZa.String*)((byte*)nativeWrapper + 92)))
            {
                GC.KeepAlive(this);
                return null;
            }
            IntPtr ptr = (IntPtr)(void*)global::Module1.gsl((BravaZa.String*)((byte*)nativeWrapper + 92));
            string result = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(ptr);
            GC.KeepAlive(this);
            return result;
        }
        set
        {
            global::Module1.StringAssign((BravaZa.String*)((byte*)nativeWrapper + 92), value);
            GC.KeepAlive(this);
        }
    }

    public virtual unsafe string DisplayNo
    {
        get
        {
            // DisplayNo is built by hsd from the whole record rather than read from the No field.
            IntPtr ptr = (IntPtr)(void*)global::Module1.hsd((BravaZa.GeoCAD.Point3D*)nativeWrapper);
            string result = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(ptr);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe string Kod
    {
        get
        {
            IntPtr ptr = (IntPtr)(void*)global::Module1.gsl((BravaZa.String*)((byte*)nativeWrapper + 96));
            string result = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(ptr);
            GC.KeepAlive(this);
            return result;
        }
        set
        {
            global::Module1.StringAssign((BravaZa.String*)((byte*)nativeWrapper + 96), value);
            GC.KeepAlive(this);
        }
    }

    public unsafe float Size
    {
        get
        {
            // Size and StyleWidth both use StyleSize, so setting one changes the other.
            return nativeWrapper->StyleSize;
        }
        set
        {
            nativeWrapper->StyleSize = value;
        }
    }

    public sealed override string DisplayType => "Nokta";

    public sealed override string DisplayText
    {
        get
        {
            return No;
        }
        set
        {
            No = value;
        }
    }

    public sealed override unsafe IGeometry Clone()
    {
        // Wraps whatever pointer hse returns in a new Point3D, separate from this wrapper.
        Point3D result = new Point3D(global::Module1.hse((BravaZa.GeoCAD.Point3D*)nativeWrapper));
        GC.KeepAlive(this);
        return result;
    }

    public sealed override void Transform(ITransform transform)
    {
        // The cast selects the IVertex2D overload of Transform for this point.
        transform.Transform((IVertex2D)this);
    }
}
