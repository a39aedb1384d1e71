using System;
using System.Collections.Generic;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Internals;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Models
{
    public partial class Curve3D : Geometry, ICurve3D
    {
        public sealed override string DisplayType => "Eğri";

        public virtual unsafe ICurveVertex First()
        {
            // On an empty array, count - 1 wraps to uint.MaxValue, which signals "no vertex". Note
            // that this returns the element at the last index, while Last below returns index 0.
            uint num = NativeMethods.Vertex3DArray_get_Count((Vertex3DArray*) ((IntPtr) nativeWrapper + 112)) - 1U;
            return num != uint.MaxValue
                ? new CurveVertex(
                    NativeMethods.Vertex3DArray_GetAt((Vertex3DArray*) ((IntPtr) nativeWrapper + 112), (int) num))
                : null;
        }

        public virtual unsafe ICurveVertex Last()
        {
            // Returns null when empty; otherwise returns the vertex at index 0.
            return NativeMethods.Vertex3DArray_get_Count((Vertex3DArray*) ((IntPtr) nativeWrapper + 112)) >
                   0U
                ? new CurveVertex(
                    NativeMethods.Vertex3DArray_GetAt((Vertex3DArray*) ((IntPtr) nativeWrapper + 112), 0))
                : null;
        }

        public virtual unsafe float Z
        {
            // The curve's single Z is a float at byte offset 72, separate from the per-vertex
            // data.
            get => *(float*) ((IntPtr) nativeWrapper + 72);
            set => *(float*) ((IntPtr) nativeWrapper + 72) = value;
        }

        public unsafe StrokeDirection StrokeDirection
        {
            // Raw int at byte offset 76; as in Polygon3D, the enum must match the native values.
            get => (StrokeDirection) (*(int*) ((IntPtr) nativeWrapper + 76));
            set => *(int*) ((IntPtr) nativeWrapper + 76) = (int) value;
        }

        /// <summary>
        /// The vertex array is embedded at byte offset 112; all vertex access goes through this
        /// address.
        /// </summary>
        public unsafe double Perimeter => NativeMethods.Curve3D_GetPerimeter((Vertex3DArray*) ((IntPtr) nativeWrapper + 112));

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
            (int) NativeMethods.Vertex3DArray_get_Count((Vertex3DArray*) ((IntPtr) nativeWrapper + 112));

        public virtual bool IsReadOnly
        {
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
            get => false;
        }

        public virtual unsafe void Add(ICurveVertex item)
        {
            // The vertex is copied by value into the array, so later changes to item do not affect
            // the curve.
            NativeMethods.Vertex3DArray_Add((Vertex3DArray*) ((IntPtr) nativeWrapper + 112), 
                *(Types.Vertex3D*) item.VertexHandle.ToPointer());
        }

        public virtual unsafe void Clear()
        {
            NativeMethods.Vertex3DArray_RemoveAll((Vertex3DArray*) ((IntPtr) nativeWrapper + 112));
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual unsafe bool Contains(ICurveVertex item)
        {
            return NativeMethods.Vertex3DArray_Contains((Vertex3DArray*) ((IntPtr) nativeWrapper + 112), 
                (Types.Vertex3D*) item.VertexHandle.ToPointer());
        }

        public virtual void CopyTo(ICurveVertex[] array, int arrayIndex)
        {
        }

        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public virtual bool Remove(ICurveVertex item)
        {
            // Always returns false and removes nothing.
            return false;
        }

        public virtual unsafe int IndexOf(ICurveVertex item)
        {
            return NativeMethods.Vertex3DArray_IndexOf((Vertex3DArray*) ((IntPtr) nativeWrapper + 112), 
                (Types.Vertex3D*) item.VertexHandle.ToPointer());
        }

        public virtual void Insert(int index, ICurveVertex item)
        {
        }

        public virtual unsafe void RemoveAt(int index)
        {
            // A negative index wraps to a large uint; there is no range check here.
            NativeMethods.Vertex3DArray_RemoveAt((Vertex3DArray*) ((IntPtr) nativeWrapper + 112), (uint) index);
        }

        public unsafe ICurveVertex this[int index]
        {
            get => new CurveVertex(
                NativeMethods.Vertex3DArray_GetData((Vertex3DArray*) ((IntPtr) nativeWrapper + 112), 
                    (uint) index));
            // Writes the vertex that value's handle points to into the slot at index.
            set => NativeMethods.Vertex3DArray_SetData((Vertex3DArray*) ((IntPtr) nativeWrapper + 112), 
                (uint) index, (Types.Vertex3D*) value.VertexHandle.ToPointer());
        }

        public sealed override void Transform(ITransform transform)
        {
            transform.Transform<ICurveVertex>((IEnumerable<ICurveVertex>) this);
        }

        public virtual unsafe void Reverse()
        {
            Vertex3DArray* vertexes = (Vertex3DArray*) ((IntPtr) this.nativeWrapper + 112);
            Types.Vertex3D* end = NativeMethods.Vertex3DArray_get_DataEnd(vertexes);
            // The vertices are reversed in place, so First and Last swap their results.
            NativeMethods.Vertex3DArray_Reverse(NativeMethods.Vertex3DArray_get_DataStart(vertexes), end);
        }
    }
}
