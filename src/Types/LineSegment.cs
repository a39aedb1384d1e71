/*
 * Wraps a native segment record that Module1.@new allocates and Module1.hsh sets up, from either a
 * polygon ring and vertex index or a geometry and index. Queries such as Angle, Perimeter and the
 * slopes pass that native pointer to Module1 calls. First and Last hand out new managed vertex
 * wrappers around the record's endpoint pointers. Setters pass those endpoint pointers to Module1
 * calls and leave the record's own pointers as they are. Dispose sets the pointer to null, so the
 * segment must not be used afterwards.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Internals;
using BravaZa.GeoCAD.Interfaces;

namespace BravaZa.GeoCAD.Types;

/// <summary>
/// Managed view of one native segment record; offsets 4 and 8 hold the ring index and first
/// vertex index, and First and Last point at the two endpoint vertices.
/// </summary>
public class LineSegment : ILineSegment
{
    internal unsafe BravaZa.GeoCAD.LineSegment* nativeWrapper;

    /// <summary>
    /// If Module1.@new returns null, the field is set to null instead of an exception being thrown.
    /// If hsh throws, the block is deleted before the exception is rethrown, so it does not outlive
    /// a failed construction.
    /// </summary>
    internal unsafe LineSegment(Polygon3D* geometry, int ringIndex, int vertexIndex)
    {
        // The size allocated here must match the size passed to delete in the catch block and
        // in ReleaseNative.
        BravaZa.GeoCAD.LineSegment* nativeWrapper = (BravaZa.GeoCAD.LineSegment*)Module1.@new((uint)sizeof(BravaZa.GeoCAD.LineSegment));
        BravaZa.GeoCAD.LineSegment* nativeWrapper2;
        try
        {
            nativeWrapper2 = ((nativeWrapper == null) ? null : Module1.hsh(nativeWrapper, geometry, ringIndex, vertexIndex));
        }
        catch
        {
            Module1.delete(nativeWrapper, (uint)sizeof(BravaZa.GeoCAD.LineSegment));
            throw;
        }
        this.nativeWrapper = nativeWrapper2;
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Uses the same allocation and cleanup pattern as the polygon overload, but hsh receives a
    /// geometry and a single index instead of a ring and a vertex index.
    /// </summary>
    internal unsafe LineSegment(Geometry* geometry, int index)
    {
        BravaZa.GeoCAD.LineSegment* nativeWrapper = (BravaZa.GeoCAD.LineSegment*)Module1.@new((uint)sizeof(BravaZa.GeoCAD.LineSegment));
        BravaZa.GeoCAD.LineSegment* nativeWrapper2;
        try
        {
            nativeWrapper2 = ((nativeWrapper == null) ? null : Module1.hsh(nativeWrapper, geometry, index));
        }
        catch
        {
            Module1.delete(nativeWrapper, (uint)sizeof(BravaZa.GeoCAD.LineSegment));
            throw;
        }
        this.nativeWrapper = nativeWrapper2;
        GC.KeepAlive(this);
    }

    [MethodImpl(MethodImplOptions.NoInlining | MethodImplOptions.NoOptimization)]
    private unsafe void ReleaseNative()
    {
        // Deletes the block with the same size used at allocation, then nulls the field, so Handle
        // returns IntPtr.Zero afterwards.
        Module1.delete(nativeWrapper, (uint)sizeof(BravaZa.GeoCAD.LineSegment));
        nativeWrapper = null;
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Always null, and Index is always -1; the segment reports neither an owner nor a position of
    /// its own.
    /// </summary>
    public IGeometry Parent => null;

    public unsafe int RingIndex
    {
        get
        {
            return *(int*)((byte*)nativeWrapper + 4u);
        }
    }

    public unsafe int FirstVertexIndex
    {
        get
        {
            return *(int*)((byte*)nativeWrapper + 8u);
        }
    }

    /// <summary>
    /// Exposes the raw native record pointer, which is IntPtr.Zero after Dispose.
    /// </summary>
    public unsafe IntPtr Handle
    {
        get
        {
            return new IntPtr(nativeWrapper);
        }
    }

    public int Index => -1;

    public unsafe IVertex3D First
    {
        get
        {
            // Creates a new wrapper on every read, so two reads return distinct objects over the
            // same native vertex.
            return new BravaZa.GeoCAD.Internals.Vertex3D(nativeWrapper->First);
        }
        set
        {
            // The value must expose a VertexHandle that points at a native Vertex3D. That handle
            // and the record's current First pointer are passed to Module1.imq, and the record's
            // pointer itself is not reassigned.
            Module1.imq(nativeWrapper->First, (Vertex3D*)value.VertexHandle.ToPointer());
            GC.KeepAlive(this);
        }
    }

    public unsafe IVertex3D Last
    {
        get
        {
            return new BravaZa.GeoCAD.Internals.Vertex3D(nativeWrapper->Last);
        }
        set
        {
            Module1.imq(nativeWrapper->Last, (Vertex3D*)value.VertexHandle.ToPointer());
            GC.KeepAlive(this);
        }
    }

    public unsafe double Angle
    {
        get
        {
            double result = Module1.hsi(nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe double Perimeter
    {
        get
        {
            double result = Module1.gts(nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
        set
        {
            // The setter passes both endpoints and the new value to Module1.SegmentSetLength,
            // while the getter reports the length through Module1.gts.
            Module1.SegmentSetLength(nativeWrapper->First, nativeWrapper->Last, value);
            GC.KeepAlive(this);
        }
    }

    public unsafe double AngularDistance
    {
        get
        {
            double result = Module1.gtt(nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe double HorizontalSlope
    {
        get
        {
            double result = Module1.gtu(nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe double VerticalSlope
    {
        get
        {
            double result = Module1.gtv(nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
    }

    /// <summary>
    /// Averages the endpoint coordinates and passes the averaged Y first and the averaged X second,
    /// the same order IsPointOnCoord uses; for example endpoints (X 0, Y 0) and (X 4, Y 2) give Y 1
    /// and X 2.
    /// </summary>
    public unsafe IVertex2D Middle =>
        new Models.Vertex2D((nativeWrapper->First->Y + nativeWrapper->Last->Y) / 2, (nativeWrapper->First->X + nativeWrapper->Last->X) / 2);

    /// <summary>
    /// 0 or 1 for a hit on the first or last vertex, the edge code (bits 32-35 set) for a hit between them, -1 for none.
    /// </summary>
    public unsafe long IsPointOnCoord(IVertex2D vertex, double tolerance)
    {
        // Tests the point against the two native endpoints, passing its Y before its X, with the
        // caller's tolerance.
        long result = Module1.SegmentPointOn(nativeWrapper->First, nativeWrapper->Last, vertex.Y, vertex.X, tolerance);
        GC.KeepAlive(this);
        return result;
    }

    public void Reverse()
    {
        // Always throws InvalidOperationException, so no segment can be reversed through this
        // method.
        throw new InvalidOperationException("LineSegment::Reverse");
    }

    /// <summary>
    /// Native memory is released only on an explicit Dispose; there is no finalizer, so an
    /// undisposed segment keeps its native block.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            ReleaseNative();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
