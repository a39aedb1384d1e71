/*
 * Exposes a native curve as an editable list of 3D vertices. The vertex array lives inside the
 * native object at byte offset 112. Every list member passes a pointer to that array into a native
 * routine, so reads and edits act directly on native memory. Z and StrokeDirection read and write
 * raw fields at offsets 72 and 76. Enumeration goes through a shared enumerator built over this
 * list.
 */
using System;
using System.Collections.Generic;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Models
{
    public partial class Curve3D : Geometry, ICurve3D
    {
        /// <summary>
        /// Takes a native curve pointer and hands it to the base as a geometry pointer; the members
        /// below reach curve fields through byte offsets from it.
        /// </summary>
        internal unsafe Curve3D(GeoCAD.Curve3D* wrapper) : base((GeoCAD.Geometry*) wrapper)
        {
        }

        private IEnumerator<ICurveVertex> GetEnumeratorT() => new Internals.Enumerator<ICurveVertex>(this);

        public sealed override string DisplayType => "Eğri";

        /// <summary>
        /// Returns null when the native array holds no vertices; otherwise wraps element 0.
        /// </summary>
        public virtual unsafe ICurveVertex First()
        {
            return NativeMethods.Vertex3DArray_get_Count((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112)) >
                   0U
                ? new Internals.CurveVertex(
                    NativeMethods.Vertex3DArray_GetAt((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112), 0))
                : null;
        }

        public virtual unsafe ICurveVertex Last()
        {
            // On an empty array, count - 1 wraps to uint.MaxValue, which signals "no vertex".
            uint last = NativeMethods.Vertex3DArray_get_Count((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112)) - 1U;
            return last != uint.MaxValue
                ? new Internals.CurveVertex(
                    NativeMethods.Vertex3DArray_GetAt((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112), (int) last))
                : null;
        }

        /// <summary>
        /// Elevation is stored as a 32-bit float in the native curve at offset 72, so writes change
        /// the native object immediately.
        /// </summary>
        public virtual unsafe float Z
        {
            get => *(float*) ((IntPtr) nativeWrapper + 72);
            set => *(float*) ((IntPtr) nativeWrapper + 72) = value;
        }

        /// <summary>
        /// Stored as a plain int at offset 76, so whatever int the native side holds is cast to the
        /// enum as is.
        /// </summary>
        public unsafe StrokeDirection StrokeDirection
        {
            get => (StrokeDirection) (*(int*) ((IntPtr) nativeWrapper + 76));
            set => *(int*) ((IntPtr) nativeWrapper + 76) = (int) value;
        }

        /// <summary>
        /// Computed natively from the vertex array alone, on each read.
        /// </summary>
        public unsafe double Perimeter => NativeMethods.Curve3D_GetPerimeter((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112));

        /// <summary>
        /// The native side creates the copy, and the result wraps that new native pointer.
        /// </summary>
        public override unsafe IGeometry Clone()
        {
            return new Curve3D(NativeMethods.Curve3D_Clone((GeoCAD.Curve3D*) nativeWrapper));
        }

        IEnumerator<ICurveVertex> IEnumerable<ICurveVertex>.GetEnumerator()
        {
            return GetEnumeratorT();
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return GetEnumeratorT();
        }

        public virtual unsafe int Count =>
            (int) NativeMethods.Vertex3DArray_get_Count((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112));

        public virtual bool IsReadOnly
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get => false;
        }

        /// <summary>
        /// Dereferences the item's vertex handle and passes the vertex by value. Contains, IndexOf,
        /// Insert and the indexer setter pass the pointer instead.
        /// </summary>
        public virtual unsafe void Add(ICurveVertex item)
        {
            NativeMethods.Vertex3DArray_Add((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112), 
                *(Types.Vertex3D*) item.VertexHandle.ToPointer());
        }

        public virtual unsafe void Clear()
        {
            NativeMethods.Vertex3DArray_RemoveAll((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112));
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool Contains(ICurveVertex item)
        {
            return NativeMethods.Vertex3DArray_Contains((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112), 
                (Types.Vertex3D*) item.VertexHandle.ToPointer());
        }

        /// <summary>
        /// Reads Count on every pass and writes element i to array[arrayIndex + i]; with arrayIndex
        /// 2 and three vertices it fills slots 2, 3 and 4.
        /// </summary>
        public virtual void CopyTo(ICurveVertex[] array, int arrayIndex)
        {
            for (int i = 0; i < Count; i++)
                array[arrayIndex + i] = this[i];
        }

        /// <summary>
        /// Looks up the vertex with IndexOf and removes by position only when it is found; a result
        /// of -1 leaves the curve unchanged and returns false.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool Remove(ICurveVertex item)
        {
            int index = IndexOf(item);
            if (index >= 0)
                RemoveAt(index);
            return index >= 0;
        }

        public virtual unsafe int IndexOf(ICurveVertex item)
        {
            return NativeMethods.Vertex3DArray_IndexOf((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112), 
                (Types.Vertex3D*) item.VertexHandle.ToPointer());
        }

        public virtual unsafe void Insert(int index, ICurveVertex item)
        {
            Module1.Vertex3DArrayInsert((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112), (uint) index,
                (Types.Vertex3D*) item.VertexHandle.ToPointer());
        }

        public virtual unsafe void RemoveAt(int index)
        {
            NativeMethods.Vertex3DArray_RemoveAt((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112), (uint) index);
        }

        /// <summary>
        /// The getter reads through the native array's data accessor. The setter passes the given
        /// vertex's pointer for the native side to store at that position.
        /// </summary>
        public unsafe ICurveVertex this[int index]
        {
            get => new Internals.CurveVertex(
                NativeMethods.Vertex3DArray_GetData((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112), 
                    (uint) index));
            set => NativeMethods.Vertex3DArray_SetData((Types.Vertex3DArray*) ((IntPtr) nativeWrapper + 112), 
                (uint) index, (Types.Vertex3D*) value.VertexHandle.ToPointer());
        }

        /// <summary>
        /// Hands the curve itself to the transform as a sequence of curve vertices.
        /// </summary>
        public sealed override void Transform(ITransform transform)
        {
            transform.Transform<ICurveVertex>(this);
        }

        /// <summary>
        /// Reverses the vertex order in place between the array's start and end data pointers.
        /// </summary>
        public virtual unsafe void Reverse()
        {
            Types.Vertex3DArray* vertexes = (Types.Vertex3DArray*) ((IntPtr) this.nativeWrapper + 112);
            Types.Vertex3D* end = NativeMethods.Vertex3DArray_get_DataEnd(vertexes);
            NativeMethods.Vertex3DArray_Reverse(NativeMethods.Vertex3DArray_get_DataStart(vertexes), end);
        }
    }
}
