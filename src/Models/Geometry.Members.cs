/*
 * Adds the editing, query and export members of the managed geometry wrapper, each forwarding to a
 * native routine in Module1 through the shared nativeWrapper pointer. Move, scale, rotate and
 * round change the native geometry in place and, when asked, end with the virtual Update so that
 * subclasses can refresh. Calls that read native state end with GC.KeepAlive(this), which keeps
 * the wrapper reachable until the native call has returned. Most calls pass coordinates Y first,
 * then X.
 */
using System;
using System.Collections.Generic;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Models;

public abstract unsafe partial class Geometry
{
    public ObjectType Type => nativeWrapper->Type;

    public IExtent Extent
    {
        get
        {
            // The native extent comes back by value into a local struct, and the wrapper is built
            // from that local's address.
            Types.Extent e = global::Module1.GeometryExtent(nativeWrapper);
            // Keeps the wrapper from being collected while the native call may still use
            // nativeWrapper.
            GC.KeepAlive(this);
            return new Models.Extent(&e);
        }
    }

    /// <summary>
    /// Virtual so derived geometries can add their own refresh; every transform below with update
    /// set ends here.
    /// </summary>
    public virtual void Update()
    {
        global::Module1.GeometryUpdate(nativeWrapper);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Offsets go northing first (dy), then easting (dx); dz is a float, matching the vertex's Z.
    /// </summary>
    public void Move(double dy, double dx, float dz, bool update)
    {
        global::Module1.GeometryMove(nativeWrapper, dy, dx, dz);
        if (update) Update();
    }

    /// <summary>
    /// A 2D move leaves Z untouched by passing a zero Z offset.
    /// </summary>
    public void Move(double dy, double dx, bool update) => Move(dy, dx, 0f, update);

    /// <summary>
    /// Only this overload carries the vertex's Z into the move.
    /// </summary>
    public void Move(IVertex3D delta, bool update) => Move(delta.Y, delta.X, delta.Z, update);

    public void Move(IVertex2D delta, bool update) => Move(delta.Y, delta.X, 0f, update);

    /// <summary>
    /// Scales about the reference point, passed Y before X; a scale of 1 leaves coordinates where
    /// they are.
    /// </summary>
    public virtual void Scale(IVertex2D @ref, double scale, bool update)
    {
        global::Module1.GeometryScale(nativeWrapper, @ref.Y, @ref.X, scale);
        if (update) Update();
    }

    /// <summary>Angle in grads, clockwise (as bearings grow).</summary>
    public void Rotate(IVertex2D @ref, double angle, bool update)
    {
        // The pivot goes Y before X, with the angle as documented above.
        global::Module1.GeometryRotate(nativeWrapper, @ref.Y, @ref.X, angle);
        if (update) Update();
    }

    public void RoundYX(int precision, bool update)
    {
        // Rounds the coordinates to the given number of digits in the native geometry itself.
        global::Module1.GeometryRound(nativeWrapper, precision);
        if (update) Update();
    }

    /// <summary>
    /// With clone set, the mirror is applied to a copy and the original stays as it was; otherwise
    /// this geometry is mirrored and returned.
    /// </summary>
    public IGeometry Mirror(ILineSegment lseg, bool clone)
    {
        var target = clone ? (Geometry)Clone() : this;
        // The mirror axis is the line through the segment's first and last vertices, read through
        // their native vertex handles.
        global::Module1.GeometryMirror(target.nativeWrapper, (Types.Vertex2D*)lseg.First.VertexHandle, (Types.Vertex2D*)lseg.Last.VertexHandle);
        GC.KeepAlive(this);
        return target;
    }

    /// <summary>
    /// Hands the native long result through unchanged; onlyVertex is passed on to the native test.
    /// </summary>
    public long IsPointOnCoord(IVertex2D vertex, double tolerance, bool onlyVertex)
    {
        long result = global::Module1.GeometryPointOn(nativeWrapper, vertex.Y, vertex.X, tolerance, onlyVertex);
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// Defaults onlyVertex to false.
    /// </summary>
    public long IsPointOnCoord(IVertex2D vertex, double tolerance) => IsPointOnCoord(vertex, tolerance, false);

    public bool VertexIn(IVertex2D vertex)
    {
        bool result = global::Module1.GeometryVertexIn(nativeWrapper, vertex.Y, vertex.X);
        GC.KeepAlive(this);
        return result;
    }

    /// <summary>
    /// The ring is converted into the native form GeometryLocationFor takes, then tested for the
    /// requested relation.
    /// </summary>
    public bool LocationForRing(ILinearRing ring, GeometryLocation location) =>
        global::Module1.GeometryLocationFor(nativeWrapper, global::Module1.RingToNts((Types.LinearRing*)ring.ArrayHandle), location);

    /// <summary>
    /// The extent is turned into a rectangle from its Bottom, Left, Top and Right before the same
    /// relation test.
    /// </summary>
    public bool LocationForExtent(IExtent extent, GeometryLocation location) =>
        global::Module1.GeometryLocationFor(nativeWrapper, global::Module1.ExtentToNts(extent.Bottom, extent.Left, extent.Top, extent.Right), location);

    public bool Intersect(IGeometry geometry, List<IVertex3D> @out)
    {
        var points = global::Module1.GeometryIntersections(nativeWrapper, (BravaZa.GeoCAD.Geometry*)geometry.Handle);
        // Each point becomes a fresh native 20-byte Vertex3D; a NaN Z, as for 2D intersections, is
        // stored as 0.
        foreach (var p in points)
            @out.Add(new Vertex3D(global::Module1.ConstructVertex3D((Types.Vertex3D*)global::Module1.@new(20u), p.X, p.Y, double.IsNaN(p.Z) ? 0f : (float)p.Z)));
        GC.KeepAlive(this);
        return points.Count > 0;
    }

    /// <summary>
    /// The cropped pieces are written into the native list behind list.Handle.
    /// </summary>
    public void CropByRing(ILinearRing ring, INativeList<IGeometry> list)
    {
        global::Module1.GeometryCropByRing(nativeWrapper, (Types.LinearRing*)ring.ArrayHandle, (BravaZa.GeoCAD.Geometries*)list.Handle);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// Pieces are written into the native list; the flags and arc settings go to the native explode
    /// unchanged.
    /// </summary>
    public bool Explode(INativeList<IGeometry> list, int circleArcMethod, double circleArcValue, bool text2GeoFont, bool explodeAgain, bool addToLayer)
    {
        bool result = global::Module1.GeometryExplode(nativeWrapper, (BravaZa.GeoCAD.Geometries*)list.Handle, circleArcMethod, circleArcValue, text2GeoFont, explodeAgain, addToLayer);
        GC.KeepAlive(this);
        return result;
    }

    public byte[] ToWKB()
    {
        byte[] result = global::Module1.GeometryToWkb(nativeWrapper);
        GC.KeepAlive(this);
        return result;
    }

    public byte[] ToBuffer()
    {
        byte[] result = global::Module1.GeometryToBuffer(nativeWrapper);
        GC.KeepAlive(this);
        return result;
    }

    public void AddFileReference(string fileName)
    {
        // Works on the file-reference list held inside the native geometry, by its address.
        global::Module1.FileReferenceAdd(&nativeWrapper->FileReferences, fileName);
        GC.KeepAlive(this);
    }

    public void RemoveFileReference(int index)
    {
        global::Module1.FileReferenceRemoveAt(&nativeWrapper->FileReferences, index);
        GC.KeepAlive(this);
    }

    public bool RemoveFileReference(string fileName)
    {
        // Only the first entry equal to fileName is removed: with references ["a", "b", "a"],
        // removing "a" leaves ["b", "a"].
        int index = Array.IndexOf(FileReferences, fileName);
        if (index >= 0) RemoveFileReference(index);
        return index >= 0;
    }

    /// <summary>The running command whose native record is the given one.</summary>
    private static ICommand CommandOf(void* command)
    {
        // A null record returns null without walking the command list.
        if (command == null) return null;
        // A linear search that matches on the native handle and returns the first command found.
        foreach (var c in HostApplication.CommandManager)
            if ((void*)c.Handle == command) return c;
        return null;
    }

    private void icp()
    {
        // Releases the native geometry, then nulls the pointer so the wrapper no longer holds the
        // released address.
        global::Module1.GeometryRelease(nativeWrapper);
        nativeWrapper = null;
    }
}
