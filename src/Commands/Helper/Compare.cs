/*
 * Provides equality comparers for native-backed 3D points and lines. Each comparer reads fields at
 * fixed byte offsets from the object's native handle. Strings are compared with an ordinal
 * comparer, and vertices are compared with Vertex3DN.IsEqual using the shared static Tolerance.
 * Every hash code is 0, so a hashed collection puts all items in one bucket and decides membership
 * by Equals alone.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;
using BravaZa.Shared;

namespace BravaZa.GeoCAD.Commands.Helper;

/// <summary> Helpers to compare objects of the same type.  </summary>
public class GeometryComparer
{
    /// <summary>
    /// Shared by all comparers in this file. Changing it changes the vertex matching of every
    /// instance at once.
    /// </summary>
    public static double Tolerance { get; set; }

    /// <summary>
    /// These public methods satisfy IEqualityComparer&lt;T&gt;.GetHashCode for the derived
    /// comparers. A constant 0 keeps equal items in the same bucket at the cost of linear lookups.
    /// </summary>
    public int GetHashCode(ITriangle3D obj) => 0;

    public int GetHashCode(IText3D obj) => 0;

    public int GetHashCode(IPolygon3D obj) => 0;

    public int GetHashCode(IPolyline3D obj) => 0;

    public int GetHashCode(ILine3D obj) => 0;

    public int GetHashCode(IPoint3D obj) => 0;
}

/// <summary>
/// Equal when the strings at offset 92 of both handles match ordinally.
/// </summary>
public unsafe class Point3DComparerN : GeometryComparer, IEqualityComparer<IPoint3D>
{
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(IPoint3D? x, IPoint3D? y)
    {
        // Both arguments are dereferenced without a null check, so neither may be null.
        var ret = StringN.Ordinal.Compare((String*)((nint)x!.Handle.ToPointer() + 92),
            (String*)((nint)y!.Handle.ToPointer() + 92));
        GC.KeepAlive(this);

        return ret;
    }
}

/// <summary>
/// Equal only when both the strings at offset 92 and those at offset 96 match. The &amp;&amp; skips
/// the second comparison when the first fails.
/// </summary>
public unsafe class Point3DComparerNK : GeometryComparer, IEqualityComparer<IPoint3D>
{
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(IPoint3D? x, IPoint3D? y)
    {
        var ret = (StringN.Ordinal.Compare(
                       (String*)((nint)x!.Handle.ToPointer() + 92),
                       (String*)((nint)y!.Handle.ToPointer() + 92)) &&
                   StringN.Ordinal.Compare(
                       (String*)((nint)x.Handle.ToPointer() + 96),
                       (String*)((nint)y.Handle.ToPointer() + 96)))
            ? (byte)1
            : (byte)0;
        GC.KeepAlive(this);

        return ret != 0;
    }
}

/// <summary>
/// Equal when the strings at offset 96 match.
/// </summary>
public unsafe class Point3DComparerK : GeometryComparer, IEqualityComparer<IPoint3D>
{
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(IPoint3D? x, IPoint3D? y)
    {
        var ret = StringN.Ordinal.Compare((String*)((nint)x!.Handle.ToPointer() + 96),
            (String*)((nint)y!.Handle.ToPointer() + 96));
        GC.KeepAlive(this);

        return ret;
    }
}

/// <summary>
/// Equal when the vertices at offset 72 match within Tolerance.
/// </summary>
public unsafe class Point3DComparerV : GeometryComparer, IEqualityComparer<IPoint3D>
{
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(IPoint3D? x, IPoint3D? y)
    {

        // Only y's handle is checked: a null handle passes a null vertex pointer, and the result
        // then depends on Vertex3DN.IsEqual. x's handle is used as is.
        var ret = Vertex3DN.IsEqual((Vertex3D*)((nint)x!.Handle.ToPointer() + 72),
            y!.Handle.ToPointer() == null ? null : (Vertex3D*)((nint)y.Handle.ToPointer() + 72),
            Tolerance);
        GC.KeepAlive(this);
        return ret;
    }
}

/// <summary>
/// Requires the offset-92 strings and the offset-72 vertices to match. The vertex test runs only
/// after the strings match.
/// </summary>
public unsafe class Point3DComparerVN : GeometryComparer, IEqualityComparer<IPoint3D>
{
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(IPoint3D? x, IPoint3D? y)
    {
        var ret = (StringN.Ordinal.Compare(
                       (String*)((nint)x!.Handle.ToPointer() + 92),
                       (String*)((nint)y!.Handle.ToPointer() + 92)) &&
                   Vertex3DN
                       .IsEqual(
                           (Vertex3D*)((nint)x.Handle.ToPointer() + 72),
                           y.Handle.ToPointer() == null
                               ? null
                               : (Vertex3D*)((nint)y.Handle.ToPointer() + 72),
                           Tolerance))
            ? (byte)1
            : (byte)0;
        GC.KeepAlive(this);

        return ret != 0;
    }
}

/// <summary>
/// Requires the offset-96 strings and the offset-72 vertices to match.
/// </summary>
public unsafe class Point3DComparerVK : GeometryComparer, IEqualityComparer<IPoint3D>
{
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(IPoint3D? x, IPoint3D? y)
    {
        var ret = (StringN.Ordinal.Compare(
                       (String*)((nint)x!.Handle.ToPointer() + 96),
                       (String*)((nint)y!.Handle.ToPointer() + 96)) &&
                   Vertex3DN
                       .IsEqual(
                           (Vertex3D*)((nint)x.Handle.ToPointer() + 72),
                           y.Handle.ToPointer() == null
                               ? null
                               : (Vertex3D*)((nint)y.Handle.ToPointer() + 72),
                           Tolerance))
            ? (byte)1
            : (byte)0;
        GC.KeepAlive(this);

        return ret != 0;
    }
}

/// <summary>
/// Strictest point test: both strings and the vertex must match, checked in that order and stopping
/// at the first mismatch.
/// </summary>
public unsafe class Point3DComparerVNK : GeometryComparer, IEqualityComparer<IPoint3D>
{
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(IPoint3D? x, IPoint3D? y)
    {
        var ret = (StringN.Ordinal.Compare(
                       (String*)((nint)x!.Handle.ToPointer() + 92),
                       (String*)((nint)y!.Handle.ToPointer() + 92)) &&
                   StringN.Ordinal.Compare(
                       (String*)((nint)x!.Handle.ToPointer() + 96),
                       (String*)((nint)y!.Handle.ToPointer() + 96)) &&
                   Vertex3DN.IsEqual(
                       (Vertex3D*)((nint)x.Handle.ToPointer() + 72),
                       y.Handle.ToPointer() == null
                           ? null
                           : (Vertex3D*)((nint)y.Handle.ToPointer() + 72),
                       Tolerance))
            ? (byte)1
            : (byte)0;
        GC.KeepAlive(this);

        return ret != 0;
    }
}

/// <summary>
/// Direction-insensitive line equality. The vertices at offsets 72 and 92 must match either
/// pairwise or crossed, so A→B equals B→A.
/// </summary>
public unsafe class Line3DComparerV : GeometryComparer, IEqualityComparer<ILine3D>
{
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(ILine3D? x, ILine3D? y)
    {
        var l1 = (Line3D*)x!.Handle.ToPointer();
        var l2 = (Line3D*)y!.Handle.ToPointer();
        // Example: for l1 = A→B and l2 = B→A, the first pair fails on A vs B, and the crossed pair
        // matches A with A and B with B, so the result is true.
        var ret =
            (Vertex3DN.IsEqual((Vertex3D*)((nint)l1 + 72),
                 (Vertex3D*)((nint)l2 + 72), Tolerance) &&
             Vertex3DN.IsEqual((Vertex3D*)((nint)l1 + 92),
                 (Vertex3D*)((nint)l2 + 92), Tolerance)) ||
            (Vertex3DN.IsEqual((Vertex3D*)((nint)l1 + 72),
                 (Vertex3D*)((nint)l2 + 92), Tolerance) &&
             Vertex3DN.IsEqual((Vertex3D*)((nint)l1 + 92),
                 (Vertex3D*)((nint)l2 + 72), Tolerance))
                ? (byte)1
                : (byte)0;
        GC.KeepAlive(this);

        return ret != 0;
    }
}

/// <summary>
/// Direction-sensitive line equality: only the same-order pairing is tested, so A→B and B→A compare
/// unequal.
/// </summary>
public unsafe class Line3DComparerVD : GeometryComparer, IEqualityComparer<ILine3D>
{
    [return: MarshalAs(UnmanagedType.U1)]
    public bool Equals(ILine3D? x, ILine3D? y)
    {
        var l1 = (Line3D*)x!.Handle.ToPointer();
        var l2 = (Line3D*)y!.Handle.ToPointer();
        var ret =
            (Vertex3DN.IsEqual((Vertex3D*)((nint)l1 + 72),
                 (Vertex3D*)((nint)l2 + 72), Tolerance) &&
             Vertex3DN.IsEqual((Vertex3D*)((nint)l1 + 92),
                 (Vertex3D*)((nint)l2 + 92), Tolerance))
                ? (byte)1
                : (byte)0;
        GC.KeepAlive(this);

        return ret != 0;
    }
}
