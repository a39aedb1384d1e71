/*
 * Exposes a native polyline helper as a list of 3D vertices together with measurements of it.
 * Every vertex member reaches the same Vertex3DArray at byte offset 24 of nativeWrapper and hands
 * it to a Module1 function, so nothing is cached on the managed side and every read goes to native
 * memory. Vertices passed in are read through their VertexHandle as NativeVertex3D pointers. Reads
 * come back as new wrapper objects, so two reads of one index give two distinct instances. The
 * angle and distance properties pass the whole native helper instead of the array.
 */
using System;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using BravaZa.GeoCAD.Models;
using Vertex3DArray = BravaZa.GeoCAD.Types.Vertex3DArray;
using NativeVertex2D = BravaZa.GeoCAD.Types.Vertex2D;
using NativeVertex3D = BravaZa.GeoCAD.Types.Vertex3D;
using NativeHelperPoly = BravaZa.GeoCAD.HelperPoly;

namespace BravaZa.GeoCAD.Commands;

public partial class HelperPoly : HelperObject, IHelperPolyline
{
    public unsafe HelperPoly(AbstractCommand command) : base(command, HelperKind.Poly, sizeof(NativeHelperPoly)) { }

    public virtual IVertex2D Centroid
    {
        get
        {
            unsafe
            {
                // A 16-byte block is allocated for hlc; if that allocation yields null, hlc is not
                // called and the returned wrapper gets a null pointer.
                NativeVertex2D* vertex = (NativeVertex2D*)global::Module1.@new(16u);
                bool created = false;
                NativeVertex2D* centroid;
                try
                {
                    centroid = vertex != null
                        ? global::Module1.hlc((Vertex3DArray*)((nint)nativeWrapper + 24), vertex)
                        : null;
                    created = true;
                }
                finally
                {
                    // The block is freed here only when hlc throws; on success it is not freed by
                    // this getter.
                    if (!created)
                    {
                        global::Module1.delete(vertex, 16u);
                    }
                }
                return new Models.Vertex2D(centroid);
            }
        }
    }

    public virtual double Perimeter
    {
        get
        {
            unsafe
            {
                Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
                return global::Module1.hld(array);
            }
        }
    }

    public virtual global::System.Collections.IEnumerator GetEnumerator()
    {
        return GetEnumeratorT();
    }

    public int Count
    {
        get
        {
            unsafe
            {
                Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
                uint result = global::Module1.hkt(array);
                // The native count is unsigned, so a value above int.MaxValue would turn negative
                // in this cast.
                return (int)result;
            }
        }
        set
        {
            Resize(value);
        }
    }

    public virtual bool IsReadOnly
    {
        [return: MarshalAs(UnmanagedType.U1)]
        get
        {
            return false;
        }
    }

    /// <summary>
    /// This property and the five after it read straight from the native helper, not from the
    /// vertex array, and each read calls into native code again.
    /// </summary>
    public double LastAngle
    {
        get
        {
            unsafe
            {
                return global::Module1.htj((NativeHelperPoly*)nativeWrapper);
            }
        }
    }

    public double LastDistance
    {
        get
        {
            unsafe
            {
                return global::Module1.htl((NativeHelperPoly*)nativeWrapper);
            }
        }
    }

    public double LastTDistance
    {
        get
        {
            unsafe
            {
                return global::Module1.htk((NativeHelperPoly*)nativeWrapper);
            }
        }
    }

    public double ActiveAngle
    {
        get
        {
            unsafe
            {
                return global::Module1.htg((NativeHelperPoly*)nativeWrapper);
            }
        }
    }

    public double ActiveDistance
    {
        get
        {
            unsafe
            {
                return global::Module1.hth((NativeHelperPoly*)nativeWrapper);
            }
        }
    }

    public double ActiveTDistance
    {
        get
        {
            unsafe
            {
                return global::Module1.hti((NativeHelperPoly*)nativeWrapper);
            }
        }
    }

    public virtual void Add(IVertex2D item)
    {
        unsafe
        {
            // The 2D item is copied by value into the list with Z 0, so later changes to the item do
            // not reach the stored vertex.
            Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
            var p = new NativeVertex3D { Y = item.Y, X = item.X };
            global::Module1.hky(array, p);
        }
    }

    public virtual void Add(IVertex3D item)
    {
        unsafe
        {
            var hn = item.VertexHandle;
            Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
            // Unlike the other members that take an IVertex3D, this one copies the vertex the
            // handle points at, so the list keeps its own value and later changes to the item do
            // not reach it.
            var p = *(NativeVertex3D*) hn.ToPointer();
            global::Module1.hky(array, p);
        }
    }

    public virtual void Clear()
    {
        unsafe
        {
            Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
            global::Module1.hli(array);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool Contains(IVertex3D item)
    {
        unsafe
        {
            // Contains, Remove, IndexOf, Insert and the indexer setter all pass the item's own
            // native pointer, so the item must carry a valid VertexHandle.
            var hn = item.VertexHandle;
            Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
            var vertex = (NativeVertex3D*) hn.ToPointer();
            return global::Module1.hlh(array, vertex);
        }
    }

    public virtual void CopyTo(IVertex3D[] array, int arrayIndex)
    {
        // Count is read again on every pass, and nothing checks the target size. The array must
        // hold Count slots from arrayIndex, or the copy throws IndexOutOfRangeException partway.
        for (var i = 0; i < Count; i++)
        {
            array[arrayIndex + i] = this[i];
        }
    }

    public virtual System.Collections.Generic.IEnumerator<IVertex3D> GetEnumeratorT()
    {
        // The iterator is lazy: Count and each vertex are fetched from native memory as iteration
        // advances, so vertices added or removed mid-loop change what is yielded.
        for (var i = 0; i < Count; i++)
        {
            yield return this[i];
        }
    }

    System.Collections.Generic.IEnumerator<IVertex3D> System.Collections.Generic.IEnumerable<IVertex3D>.GetEnumerator()
    {
        return GetEnumeratorT();
    }

    /// <summary>Set by the first click of a drawing and cleared when it is undone: the polygon is shown while hot.</summary>
    internal bool _isHot
    {
        get => Visible;
        set => Visible = value;
    }

    public virtual void Resize(int newSize)
    {
        unsafe
        {
            Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
            // The int is reinterpreted as uint, so a negative size becomes huge; for example, -1
            // becomes 4294967295.
            uint NewSize = (uint)newSize;
            global::Module1.hlb(array, NewSize);
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public virtual bool Remove(IVertex3D item)
    {
        unsafe
        {
            var hn = item.VertexHandle;
            Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
            var vertex = (NativeVertex3D*) hn.ToPointer();
            return global::Module1.hlf(array, vertex);
        }
    }

    public virtual int IndexOf(IVertex3D item)
    {
        unsafe
        {
            var hn = item.VertexHandle;
            Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
            var vertex = (NativeVertex3D*) hn.ToPointer();
            return global::Module1.hlg(array, vertex);
        }
    }

    public virtual void Insert(int index, IVertex3D item)
    {
        unsafe
        {
            var hn = item.VertexHandle;
            Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
            uint Index = (uint)index;
            var vertex = (NativeVertex3D*) hn.ToPointer();
            global::Module1.hkz(array, Index, vertex);
        }
    }

    public virtual void RemoveAt(int index)
    {
        unsafe
        {
            Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
            // As in Resize, a negative index becomes a large unsigned index.
            uint Index = (uint)index;
            global::Module1.hla(array, Index);
        }
    }

    public IVertex3D this[int index]
    {
        get
        {
            unsafe
            {
                Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
                uint Index = (uint)index;
                var result = global::Module1.hkr(array, Index);
                // The indexer wraps its result in Internals.Vertex3D, while First and Last use
                // Models.Vertex3D.
                return new Internals.Vertex3D(result);
            }
        }
        set
        {
            unsafe
            {
                var hn = value.VertexHandle;
                Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
                uint Index = (uint)index;
                var vertex = (NativeVertex3D*) hn.ToPointer();
                global::Module1.hks(array, Index, vertex);
            }
        }
    }

    public virtual IntPtr ArrayHandle
    {
        get
        {
            unsafe
            {
                var wrapper = nativeWrapper;
                // Returns IntPtr.Zero when there is no native object, instead of adding 24 to a
                // null pointer.
                void* array = wrapper == null ? null : (void*)((nint)wrapper + 24);
                return new IntPtr(array);
            }
        }
    }

    /// <summary>Area de (Polígono Ou Anel)Obtém a área do polígono atual.</summary>
    /// <remarks>A área será diferente de zero somente se o polígono ocupar uma área real, não uma linha. Um polígono que é traçado de modo que cruze a si mesmo formando um V, por exemplo, não terá área.</remarks>
    public virtual double Area
    {
        get
        {
            unsafe
            {
                Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
                return global::Module1.hle(array);
            }
        }
    }

    public virtual IVertex3D First()
    {
        unsafe
        {
            Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
            uint Index = 0;
            // First reads index 0 through the same call as the indexer, while Last uses hkw.
            var result = global::Module1.hkr(array, Index);
            return new Models.Vertex3D(result);
        }
    }

    public virtual IVertex3D Last()
    {
        unsafe
        {
            Vertex3DArray* array = (Vertex3DArray*)((nint)nativeWrapper + 24);
            var result = global::Module1.hkw(array);
            return new Models.Vertex3D(result);
        }
    }

}
