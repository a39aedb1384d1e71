/*
 * Exposes a native vertex ring as a list of IPolyVertex with geometric queries, passing
 * nativeWrapper cast to PolyVertexArray* to Module1 calls for counting, indexing, editing and
 * measuring. Ownership depends on the constructor: only the one that takes a bare ring pointer
 * sets Dispose2Free. Only rings made that way are destroyed and deleted on Dispose; the others
 * just drop their pointer. Rings made with a parent polygon and index hand out LineSegment objects
 * that address themselves through that parent. Clip builds fresh rings through the public
 * constructor and fills them from clipped paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BravaZa.GeoCAD;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Models;

public unsafe partial class LinearRing : ILinearRing, IDisposable
{
    /// <summary>
    /// Set only by the parent constructor and null otherwise, in which case GetSegment and
    /// GetLineSegments pass null on to LineSegment.
    /// </summary>
    internal unsafe BravaZa.GeoCAD.Polygon3D* nativeParent;

    internal int RingIndex;

    internal unsafe Types.LinearRing* nativeWrapper;

    /// <summary>
    /// True only for rings built from a bare pointer; ReleaseNative frees the native ring only when
    /// it is set.
    /// </summary>
    internal bool Dispose2Free;

    public unsafe LinearRing(int vertexCount, RingState state)
    {
        // The block is allocated first and then constructed by gsg. constructed stays false only
        // if gsg throws, and then the finally deletes the raw 12-byte block. A null block skips
        // construction without freeing anything.
        Types.LinearRing* block = (Types.LinearRing*)global::Module1.@new(12u);
        bool constructed = false;
        Types.LinearRing* ring;
        try
        {
            if (block != null)
            {
                ring = global::Module1.gsg(block);
                constructed = true;
            }
            else
            {
                ring = null;
                constructed = true;
            }
        }
        finally
        {
            if (!constructed)
            {
                global::Module1.delete(block, 12u);
            }
        }
        // If the allocation returned null, ring is null and the State write faults here.
        nativeWrapper = ring;
        ring->State = (int)state;
        // grv gets vertexCount only after State is written; Clip passes 0 here and then fills the
        // ring.
        global::Module1.grv((PolyVertexArray*)nativeWrapper, (uint)vertexCount);
        GC.KeepAlive(this);
    }

    internal unsafe LinearRing(Types.LinearRing* wrapper)
    {
        nativeWrapper = wrapper;
        // Taking a bare pointer makes this wrapper the owner, so Dispose will destroy and delete
        // the native ring.
        Dispose2Free = true;
    }

    internal unsafe LinearRing(BravaZa.GeoCAD.Polygon3D* parent, int index, Types.LinearRing* wrapper)
    {
        nativeParent = parent;
        RingIndex = index;
        nativeWrapper = wrapper;
        // A ring reached through a parent polygon is left alone by Dispose, because Dispose2Free
        // is false.
        Dispose2Free = false;
    }

    public virtual IVertex2D Centroid
    {
        get
        {
            // Uses the same allocate-then-construct pattern as the constructor: the 16-byte block
            // is freed only if hmn throws, and the returned pointer is wrapped in a Vertex2D.
            Types.Vertex2D* block = (Types.Vertex2D*)global::Module1.@new(16u);
            bool constructed = false;
            Types.Vertex2D* centroid;
            try
            {
                if (block != null)
                {
                    centroid = global::Module1.hmn((PolyVertexArray*)nativeWrapper, block);
                    constructed = true;
                }
                else
                {
                    centroid = null;
                    constructed = true;
                }
            }
            finally
            {
                if (!constructed)
                {
                    global::Module1.delete(block, 16u);
                }
            }
            Vertex2D result = new Vertex2D(centroid);
            GC.KeepAlive(this);
            return result;
        }
    }

    public virtual bool IsClockWise
    {
        get
        {
            uint count = global::Module1.grp((PolyVertexArray*)nativeWrapper);
            // hps receives the start pointer from grq and the count from grp, the same value Count
            // reports.
            bool result = global::Module1.hps(global::Module1.grq((PolyVertexArray*)nativeWrapper), count);
            GC.KeepAlive(this);
            return result;
        }
    }

    private void ReleaseNative()
    {
        if (Dispose2Free)
        {
            Types.LinearRing* ring = nativeWrapper;
            if (ring != null)
            {
                // gsi runs on the ring before delete releases its 12 bytes, matching the size the
                // public constructor allocates.
                global::Module1.gsi(ring);
                global::Module1.delete(ring, 12u);
            }
        }
        // Cleared whether or not memory was freed, so a second Dispose finds null and frees
        // nothing, and Handle then returns IntPtr.Zero.
        nativeWrapper = null;
        GC.KeepAlive(this);
    }

    public virtual bool IsPointIn(IVertex2D vertex)
    {
        void* pointer = vertex.VertexHandle.ToPointer();
        int count = (int)global::Module1.grp((PolyVertexArray*)nativeWrapper);
        bool result = global::Module1.eby(global::Module1.grq((PolyVertexArray*)nativeWrapper), count, (Types.Vertex2D*)pointer);
        GC.KeepAlive(this);
        return result;
    }

    public virtual bool IsPointOn(IVertex2D vertex, double tolerance, bool onlyVertex)
    {
        void* pointer = vertex.VertexHandle.ToPointer();
        int count = (int)global::Module1.grp((PolyVertexArray*)nativeWrapper);
        // ciz returns -1 when there is no match, so any other result counts as on the ring;
        // onlyVertex goes across as 1 or 0.
        bool found = global::Module1.ciz(global::Module1.grq((PolyVertexArray*)nativeWrapper), count, 24, (Types.Vertex2D*)pointer, tolerance, onlyVertex ? 1 : 0) != -1;
        GC.KeepAlive(this);
        return found;
    }

    public IntPtr Handle
    {
        get
        {
            return (IntPtr)nativeWrapper;
        }
    }

    public double Perimeter
    {
        get
        {
            double result = global::Module1.hmo((PolyVertexArray*)nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
    }

    public double Area
    {
        get
        {
            double result = global::Module1.hmp((PolyVertexArray*)nativeWrapper);
            GC.KeepAlive(this);
            return result;
        }
    }

    public unsafe IPolyVertex First()
    {
        // An empty ring returns null instead of calling hme.
        BravaZa.GeoCAD.Internals.PolyVertex result = ((global::Module1.grp((PolyVertexArray*)nativeWrapper) == 0) ? null : new BravaZa.GeoCAD.Internals.PolyVertex(global::Module1.hme((PolyVertexArray*)nativeWrapper, 0u)));
        GC.KeepAlive(this);
        return result;
    }

    public virtual IPolyVertex Last()
    {
        // With 0 vertices, the unsigned subtraction wraps to uint.MaxValue and the method returns
        // null; with 5 vertices, it wraps vertex 4.
        uint last = global::Module1.grp((PolyVertexArray*)nativeWrapper) - 1;
        BravaZa.GeoCAD.Internals.PolyVertex result = ((last == uint.MaxValue) ? null : new BravaZa.GeoCAD.Internals.PolyVertex(global::Module1.hme((PolyVertexArray*)nativeWrapper, last)));
        GC.KeepAlive(this);
        return result;
    }

    public unsafe RingState State
    {
        get
        {
            return (RingState)nativeWrapper->State;
        }
        set
        {
            nativeWrapper->State = (int)value;
        }
    }

    public virtual void Resize(int size)
    {
        global::Module1.hmm((PolyVertexArray*)nativeWrapper, (uint)size);
        GC.KeepAlive(this);
    }

    public IEnumerator GetEnumerator()
    {
        return GetEnumeratorT();
    }

    private IEnumerator<IPolyVertex> GetEnumeratorT() => new Internals.Enumerator<IPolyVertex>(this);

    IEnumerator<IPolyVertex> IEnumerable<IPolyVertex>.GetEnumerator() => GetEnumeratorT();

    public IExtent Extent
    {
        get
        {
            Types.Extent e = global::Module1.EmptyExtent();
            // Starts from an empty extent and adds each vertex's Y and X in turn; Count is read
            // again on each pass.
            for (int i = 0; i < Count; i++)
                global::Module1.ExtentAdd(&e, global::Module1.hme((PolyVertexArray*)nativeWrapper, (uint)i)->Y, global::Module1.hme((PolyVertexArray*)nativeWrapper, (uint)i)->X);
            GC.KeepAlive(this);
            return new Models.Extent(&e);
        }
    }

    public bool IsPointIn(double y, double x)
    {
        // The wrapper points at a stack local, so it is valid only for the duration of the call
        // below.
        Types.Vertex2D v = new Types.Vertex2D { Y = y, X = x };
        return IsPointIn(new Internals.Vertex2D(&v));
    }

    public bool IsPointOn(double y, double x, double tolerance, bool onlyVertex)
    {
        Types.Vertex2D v = new Types.Vertex2D { Y = y, X = x };
        return IsPointOn(new Internals.Vertex2D(&v), tolerance, onlyVertex);
    }

    public void Add(IVertex3D other)
    {
        Types.PolyVertex v = new Types.PolyVertex { Y = other.Y, X = other.X, Z = other.Z };
        global::Module1.hmj((PolyVertexArray*)nativeWrapper, &v);
        GC.KeepAlive(this);
    }

    public void Add(IVertex2D other)
    {
        // Only Y and X are copied, so the added vertex keeps Z at its default of 0.
        Types.PolyVertex v = new Types.PolyVertex { Y = other.Y, X = other.X };
        global::Module1.hmj((PolyVertexArray*)nativeWrapper, &v);
        GC.KeepAlive(this);
    }

    /// <summary>
    /// The rings that the clip operation of this ring with the other gives, each a new ring that the caller owns.
    /// </summary>
    public ILinearRing[] Clip(ILinearRing ring, ClipOp op, double tolerance)
    {
        // The other ring's ArrayHandle is taken as a native ring pointer; both rings are turned
        // into paths and clipped with op passed as an int.
        var paths = global::Module1.Clip(global::Module1.RingPaths(nativeWrapper), global::Module1.RingPaths((Types.LinearRing*)ring.ArrayHandle), (int)op, tolerance);
        var result = new List<ILinearRing>();
        foreach (var path in paths)
        {
            // A path with fewer than three points encloses no area, so it yields no ring.
            if (path.Count < 3)
                continue;
            var r = new LinearRing(0, RingState.Positive);
            // Every result ring takes the Z of this ring's first vertex, or 0 when this ring is
            // empty; with a first vertex at Z 12.5, all results lie at 12.5.
            global::Module1.RingFromPath(r.nativeWrapper, path, Count > 0 ? global::Module1.hme((PolyVertexArray*)nativeWrapper, 0)->Z : 0f);
            result.Add(r);
        }
        GC.KeepAlive(this);
        return result.ToArray();
    }

    public int Count
    {
        get
        {
            uint count = global::Module1.grp((PolyVertexArray*)nativeWrapper);
            GC.KeepAlive(this);
            return (int)count;
        }
    }

    public bool IsReadOnly => false;

    public virtual void Add(IPolyVertex item)
    {
        void* pointer = item.VertexHandle.ToPointer();
        global::Module1.hmj((PolyVertexArray*)nativeWrapper, (Types.PolyVertex*)pointer);
        GC.KeepAlive(this);
    }

    public virtual void Clear()
    {
        global::Module1.hmm((PolyVertexArray*)nativeWrapper, 0u);
        GC.KeepAlive(this);
    }

    public unsafe bool Contains(IPolyVertex item)
    {
        void* pointer = item.VertexHandle.ToPointer();
        bool result = global::Module1.hmq((PolyVertexArray*)nativeWrapper, (Types.PolyVertex*)pointer);
        GC.KeepAlive(this);
        return result;
    }

    public virtual unsafe void CopyTo(IPolyVertex[] array, int arrayIndex)
    {
        for (int i = 0; i < Count; i++)
        {
            // Writes Count entries from arrayIndex onward, so the array needs at least arrayIndex
            // + Count slots or the array indexer throws IndexOutOfRangeException.
            array[i + arrayIndex] = new BravaZa.GeoCAD.Internals.PolyVertex(global::Module1.hme((PolyVertexArray*)nativeWrapper, (uint)i));
        }
        GC.KeepAlive(this);
    }

    public virtual bool Remove(IPolyVertex item)
    {
        // Removes only the position IndexOf reports; -1 means no match and leaves the ring
        // unchanged.
        int index = IndexOf(item);
        if (index == -1)
        {
            return false;
        }
        global::Module1.hml((PolyVertexArray*)nativeWrapper, (uint)index);
        GC.KeepAlive(this);
        return true;
    }

    public unsafe IPolyVertex this[int index]
    {
        get
        {
            BravaZa.GeoCAD.Internals.PolyVertex result = new BravaZa.GeoCAD.Internals.PolyVertex(global::Module1.hme((PolyVertexArray*)nativeWrapper, (uint)index));
            GC.KeepAlive(this);
            return result;
        }
        set
        {
            void* pointer = value.VertexHandle.ToPointer();
            global::Module1.hmf((PolyVertexArray*)nativeWrapper, (uint)index, (Types.PolyVertex*)pointer);
            GC.KeepAlive(this);
        }
    }

    public unsafe int IndexOf(IPolyVertex item)
    {
        void* pointer = item.VertexHandle.ToPointer();
        int result = global::Module1.hmr((PolyVertexArray*)nativeWrapper, (Types.PolyVertex*)pointer);
        GC.KeepAlive(this);
        return result;
    }

    public virtual void Insert(int index, IPolyVertex item)
    {
        void* pointer = item.VertexHandle.ToPointer();
        global::Module1.hmk((PolyVertexArray*)nativeWrapper, (uint)index, (Types.PolyVertex*)pointer);
        GC.KeepAlive(this);
    }

    public virtual void RemoveAt(int index)
    {
        global::Module1.hml((PolyVertexArray*)nativeWrapper, (uint)index);
        GC.KeepAlive(this);
    }

    public virtual IntPtr ArrayHandle
    {
        get
        {
            return (IntPtr)nativeWrapper;
        }
    }

    public unsafe ILineSegment GetSegment(int index)
    {
        return new BravaZa.GeoCAD.Types.LineSegment(nativeParent, RingIndex, index);
    }

    public void Transform(ITransform transform)
    {
        // Hands the ring itself to the generic Transform with IPolyVertex as the element type.
        transform.Transform<IPolyVertex>(this);
    }

    public bool GetLineSegments(IList<ILineSegment> list)
    {
        // Adds one segment per pair of neighbouring vertices, indexes 0 to count minus 2. Four
        // vertices give segments 0, 1 and 2; zero or one vertex gives none and a false result.
        uint index = 0u;
        if (index + 1 < global::Module1.grp((PolyVertexArray*)nativeWrapper))
        {
            do
            {
                list.Add(new BravaZa.GeoCAD.Types.LineSegment(nativeParent, RingIndex, (int)index));
                index++;
            }
            while (index + 1 < global::Module1.grp((PolyVertexArray*)nativeWrapper));
        }
        bool result = global::Module1.grp((PolyVertexArray*)nativeWrapper) > 1;
        GC.KeepAlive(this);
        return result;
    }

    public unsafe void Reverse()
    {
        // ebz receives the start pointer from grq and the end pointer from hmg.
        Types.PolyVertex* end = global::Module1.hmg((PolyVertexArray*)nativeWrapper);
        global::Module1.ebz(global::Module1.grq((PolyVertexArray*)nativeWrapper), end);
        GC.KeepAlive(this);
    }

    protected virtual void Dispose(bool disposing)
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
