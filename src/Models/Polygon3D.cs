/*
 * Exposes a native polygon as an editable list of linear rings, together with its attributes and
 * geometric operations. The ring array sits at byte offset 72 of the native object. Each ring
 * entry is 12 bytes long, starts with its vertex array and holds an int ring state at offset 8.
 * Scalar attributes are raw fields at fixed offsets, while area, perimeter, containment, clipping
 * and offsetting are computed by native routines. Add with a ring state, UpdateRing and Offset
 * call the native Update afterwards. The plain Add, Insert, Remove and the indexer setter do not.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using BravaZa.GeoCAD.Interfaces;
using BravaZa.GeoCAD.Types;

namespace BravaZa.GeoCAD.Models
{
    public partial class Polygon3D : LinearGeometry, IPolygon3D
    {
        private readonly bool preserveEmptyText;

        /// <summary>
        /// Takes a native polygon pointer and passes it to the base as a geometry pointer.
        /// </summary>
        internal unsafe Polygon3D(GeoCAD.Polygon3D* wrapper) : base((GeoCAD.Geometry*) wrapper)
        {
        }

        /// <summary>
        /// The getter fetches the native string's character pointer through a helper and decodes it
        /// as ANSI. The setter assigns through a native string helper.
        /// </summary>
        public unsafe string Text
        {
            get => Marshal.PtrToStringAnsi((IntPtr) global::Module1.gsl(&((GeoCAD.Polygon3D*) nativeWrapper)->Text));
            set => global::Module1.StringAssign(&((GeoCAD.Polygon3D*) nativeWrapper)->Text, value);
        }

        /// <summary>
        /// Read-only counterpart of Text, decoded the same way from the native Data field.
        /// </summary>
        public unsafe string Data => Marshal.PtrToStringAnsi((IntPtr) global::Module1.gsl(&((GeoCAD.Polygon3D*) nativeWrapper)->Data));

        /// <summary>
        /// Inside an outer ring and outside the holes.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsCoordIn(IVertex2D vertex) =>
            global::Module1.PolygonContains((GeoCAD.Polygon3D*) nativeWrapper, (Types.Vertex2D*) vertex.VertexHandle.ToPointer());

        private IEnumerator<ILinearRing> GetEnumeratorT() => new Internals.Enumerator<ILinearRing>(this);
        public sealed override string DisplayType => "Alan";

        /// <summary>
        /// The polygon's display text reads and writes its Text.
        /// </summary>
        public sealed override string DisplayText
        {
            get => Text;
            set => Text = value;
        }

        public unsafe double Perimeter => NativeMethods.Polygon_GetPerimeter((GeoCAD.Polygon3D*) nativeWrapper);
        /// <summary>
        /// Wraps the address of the 2D vertex stored at offset 140 of the native polygon; nothing
        /// is computed here.
        /// </summary>
        public unsafe IVertex2D Centroid => new Internals.Vertex2D((Types.Vertex2D*)((IntPtr) nativeWrapper + 140));

        /// <summary>
        /// Stored as an int at offset 84 and cast to the enum as is.
        /// </summary>
        public unsafe StrokeDirection StrokeDirection
        {
            get => (StrokeDirection) (*(int*) ((IntPtr) nativeWrapper + 84));
            set => *(int*) ((IntPtr) nativeWrapper + 84) = (int) value;
        }

        public unsafe double Area => NativeMethods.Polygon_GetArea((GeoCAD.Polygon3D*) nativeWrapper);
        /// <summary>
        /// A double at offset 100 that is stored and returned as given, whereas Area is computed
        /// natively on each read.
        /// </summary>
        public unsafe double TapuAlan
        {
            get => *(double*) ((IntPtr) nativeWrapper + 100);
            set => *(double*) ((IntPtr) nativeWrapper + 100) = value;
        }

        /// <summary>
        /// A float at offset 96 of the native polygon.
        /// </summary>
        public unsafe float Elevation
        {
            get => *(float*) ((IntPtr) nativeWrapper + 96);
            set => *(float*) ((IntPtr) nativeWrapper + 96) = value;
        }

        /// <summary>
        /// The native flag reads as true only when it equals 1; the setter writes 1 or 0.
        /// </summary>
        public unsafe bool Filled
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => NativeMethods.Polygon_GetFilled((GeoCAD.Polygon3D*) nativeWrapper) == 1;
            [param: MarshalAs(UnmanagedType.U1)]
            set => NativeMethods.Polygon_SetFilled((GeoCAD.Polygon3D*) nativeWrapper, value ? 1 : 0);
        }

        /// <summary>
        /// Fills the given native list with points that the native side produces from this polygon,
        /// using the tolerance.
        /// </summary>
        public virtual unsafe void GetPoints(INativeList<IPoint3D> list, double tolerance)
        {
            NativeMethods.Polygon_GetPoints((GeoCAD.Polygon3D*) nativeWrapper, (GeoCAD.Geometries*) list.Handle.ToPointer(), tolerance);
        }

        /// <summary>
        /// Runs the native polygon update. Add with a state, UpdateRing and Offset call it
        /// themselves.
        /// </summary>
        public sealed override unsafe void Update()
        {
            NativeMethods.Geometry_Polygon_Update((GeoCAD.Polygon3D*) nativeWrapper);
        }

        IEnumerator<ILinearRing> IEnumerable<ILinearRing>.GetEnumerator()
        {
            return GetEnumeratorT();
        }

        public System.Collections.IEnumerator GetEnumerator()
        {
            return GetEnumeratorT();
        }

        public unsafe int Count => (int) NativeMethods.LinearRingArray_get_Count((LinearRingArray*) ((IntPtr) nativeWrapper + 72));

        public bool IsReadOnly
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get => false;
        }

        /// <summary>
        /// Appends the ring, then writes the state into the int at offset 8 of the last array
        /// element, which is the ring just added, and refreshes the polygon natively.
        /// ClockwiseCorrection later reads that field; a value of 1 there marks a ring expected to
        /// run clockwise.
        /// </summary>
        public unsafe void Add(ILinearRing ring, RingState state)
        {
            NativeMethods.LinearRingArray_Add((LinearRingArray*) ((IntPtr) nativeWrapper + 72),
                (Types.LinearRing*) ring.ArrayHandle.ToPointer());
            *(int*) ((IntPtr) NativeMethods.LinearRingArray_get_LastElement((LinearRingArray*) ((IntPtr) nativeWrapper + 72)) + 8) = (int) state;
            NativeMethods.Geometry_Polygon_Update((GeoCAD.Polygon3D*) nativeWrapper);
        }

        /// <summary>
        /// Only appends: it sets no ring state and does not call Update.
        /// </summary>
        public virtual unsafe void Add(ILinearRing item)
        {
            NativeMethods.LinearRingArray_Add((LinearRingArray*) ((IntPtr) nativeWrapper + 72),
                (Types.LinearRing*) item.ArrayHandle.ToPointer());
        }

        public virtual unsafe void Clear()
        {
            NativeMethods.LinearRingArray_Clear((LinearRingArray*) ((IntPtr) nativeWrapper + 72));
        }

        /// <summary>
        /// Membership is decided by address. The result is true only when the item's handle points
        /// inside this polygon's ring storage, from the data start up to but not including the data
        /// end.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool Contains(ILinearRing item)
        {
            Types.LinearRing* ring = (Types.LinearRing*) item.ArrayHandle.ToPointer();
            return NativeMethods.LinearRingArray_get_DataStart((LinearRingArray*) ((IntPtr) nativeWrapper + 72)) <= ring
                   && NativeMethods.LinearRingArray_get_DataEnd((LinearRingArray*) ((IntPtr) nativeWrapper + 72)) > ring;
        }

        public virtual void CopyTo(ILinearRing[] array, int arrayIndex)
        {
            for (int i = 0; i < Count; i++)
                array[arrayIndex + i] = this[i];
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool Remove(ILinearRing item)
        {
            return
                NativeMethods.LinearRingArray_Remove((LinearRingArray*) ((IntPtr) nativeWrapper + 72),
                    (Types.LinearRing*) item.ArrayHandle.ToPointer());
        }

        /// <summary>
        /// Applies the same address test as Contains, then divides the byte distance from the data
        /// start by the 12-byte entry size; a ring 24 bytes past the start is index 2. A ring
        /// outside the storage gives -1.
        /// </summary>
        public virtual unsafe int IndexOf(ILinearRing item)
        {
            Types.LinearRing* ring = (Types.LinearRing*) item.ArrayHandle.ToPointer();
            if (NativeMethods.LinearRingArray_get_DataStart((LinearRingArray*) ((IntPtr) nativeWrapper + 72)) <=
                ring
                && NativeMethods.LinearRingArray_get_DataEnd((LinearRingArray*) ((IntPtr) nativeWrapper + 72)) >
                ring)
            {
                return
                    (int) (((byte*) ring -
                            (byte*) NativeMethods.LinearRingArray_get_DataStart(
                                (LinearRingArray*) ((IntPtr) nativeWrapper + 72))) / 12);
            }

            return -1;
        }

        public virtual unsafe void Insert(int index, ILinearRing item)
        {
            NativeMethods.LinearRingArray_Insert((LinearRingArray*) ((IntPtr) nativeWrapper + 72), (uint) index,
                (Types.LinearRing*) item.ArrayHandle.ToPointer());
        }

        public virtual unsafe void RemoveAt(int index)
        {
            NativeMethods.LinearRingArray_RemoveAt((LinearRingArray*) ((IntPtr) nativeWrapper + 72), (uint) index);
        }

        /// <summary>
        /// The getter builds a ring wrapper that keeps the polygon pointer and index along with the
        /// native ring pointer. The setter stores the given ring at that index natively.
        /// </summary>
        public unsafe ILinearRing this[int index]
        {
            get => new LinearRing((GeoCAD.Polygon3D*) nativeWrapper, index, NativeMethods.Polygon_get_Ring(
                (GeoCAD.Polygon3D*) nativeWrapper, (uint) index));
            set => NativeMethods.LinearRingArray_Set((LinearRingArray*) ((IntPtr) nativeWrapper + 72), (uint) index,
                (Types.LinearRing*) value.ArrayHandle.ToPointer());
        }

        public sealed override unsafe IGeometry Clone()
        {
            return new Polygon3D(NativeMethods.Polygon_Clone((GeoCAD.Polygon3D*) nativeWrapper));
        }

        /// <summary>
        /// Appends ring.Count - 1 segments per ring, so a five-vertex ring adds segments 0 to 3 and
        /// an empty ring adds none. Returns true only when the list grew beyond its count on entry.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public sealed override bool GetLineSegments(IList<ILineSegment> list)
        {
            int count = list.Count;
            foreach (ILinearRing ring in (IEnumerable<ILinearRing>) this)
            {
                for (int index = 0; index < ring.Count - 1; ++index)
                    list.Add(ring.GetSegment(index));
            }

            return count < list.Count;
        }

        /// <summary>
        /// Collects every ring's segments into a new list and ignores the bool result.
        /// </summary>
        public virtual List<ILineSegment> GetLineSegments()
        {
            List<ILineSegment> list = new List<ILineSegment>();
            GetLineSegments(list);
            return list;
        }

        /// <summary>
        /// Transforms each ring in turn as a sequence of polygon vertices.
        /// </summary>
        public sealed override void Transform(ITransform transform)
        {
            foreach (ILinearRing ring in this)
                transform.Transform<IPolyVertex>(ring);
        }

        /// <summary>
        /// Walks the ring entries 12 bytes at a time and reverses each ring's vertex order in
        /// place; the order of the rings is unchanged.
        /// </summary>
        public virtual unsafe void Reverse()
        {
            Types.LinearRing* ring;
            Types.LinearRing* end;
            for (ring = NativeMethods.LinearRingArray_get_DataStart((LinearRingArray*) ((IntPtr) nativeWrapper + 72)),
                         end = NativeMethods.LinearRingArray_get_DataEnd((LinearRingArray*) ((IntPtr) nativeWrapper + 72));
                (IntPtr) ring != (IntPtr) end;
                ring = (Types.LinearRing*) ((IntPtr) ring + 12))
                NativeMethods.PolyVertexArray_Reverse(NativeMethods.PolyVertexArray_get_DataStart((PolyVertexArray*) ring),
                    NativeMethods.PolyVertexArray_get_DataEnd((PolyVertexArray*) ring));
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual unsafe bool InRing(ILinearRing ring)
        {
            return NativeMethods.Polygon_InRing((GeoCAD.Polygon3D*) nativeWrapper, (Types.LinearRing*) ring.ArrayHandle.ToPointer());
        }

        /// <summary>
        /// Clips natively against a single ring; a null native result is returned as null.
        /// </summary>
        public unsafe IPolygon3D ClipPolygon(ILinearRing ring, ClipOp clipOp, double tolerance)
        {
            GeoCAD.Polygon3D* nativeObjectPtr =
                NativeMethods.Polygon_Clip((GeoCAD.Polygon3D*) nativeWrapper, (Types.LinearRing*) ring.ArrayHandle.ToPointer(), (int) clipOp,
                    tolerance);
            return nativeObjectPtr != null ? new Polygon3D(nativeObjectPtr) : null;
        }

        public unsafe IPolygon3D ClipPolygon(IPolygon3D polygon, ClipOp clipOp, double tolerance)
        {
            GeoCAD.Polygon3D* nativeObjectPtr =
                NativeMethods.Polygon_Clip((GeoCAD.Polygon3D*) nativeWrapper, (GeoCAD.Polygon3D*) polygon.Handle.ToPointer(), (int) clipOp,
                    tolerance);
            return nativeObjectPtr != null ? new Polygon3D(nativeObjectPtr) : null;
        }

        /// <summary>
        /// Same clip as above, with a fixed tolerance of 0.1.
        /// </summary>
        public unsafe IPolygon3D ClipPolygon(IPolygon3D polygon, ClipOp clipOp)
        {
            GeoCAD.Polygon3D* nativeObjectPtr =
                NativeMethods.Polygon_Clip((GeoCAD.Polygon3D*) nativeWrapper, (GeoCAD.Polygon3D*) polygon.Handle.ToPointer(), (int) clipOp,
                    0.1);
            return nativeObjectPtr != null ? new Polygon3D(nativeObjectPtr) : null;
        }

        /// <summary>
        /// Compares each ring's stored state, where 1 means clockwise is expected, with the
        /// orientation computed from its vertices, and reverses every ring that disagrees. A ring
        /// with state 1 whose vertices run counter-clockwise is reversed and makes the result true.
        /// A polygon with no rings returns false. The ring count is re-read on every pass.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool ClockwiseCorrection()
        {
            bool reversed = false;
            GeoCAD.Polygon3D* polygon = (GeoCAD.Polygon3D*) nativeWrapper;
            uint index = 0;
            if (0U < NativeMethods.LinearRingArray_get_Count((LinearRingArray*) ((IntPtr) polygon + 72)))
            {
                do
                {
                    Types.LinearRing* ring = NativeMethods.Polygon_get_Ring(polygon, index);
                    bool clockwise = *(int*) ((IntPtr) ring + 8) == 1;
                    if (clockwise != NativeMethods.PolyVertexArray_IsClockwise(
                            NativeMethods.PolyVertexArray_get_DataStart((PolyVertexArray*) ring),
                            NativeMethods.PolyVertexArray_get_Count((PolyVertexArray*) ring)))
                    {
                        NativeMethods.PolyVertexArray_Reverse(NativeMethods.PolyVertexArray_get_DataStart((PolyVertexArray*) ring),
                            NativeMethods.PolyVertexArray_get_DataEnd((PolyVertexArray*) ring));
                        reversed = true;
                    }
                    ++index;
                } while (index < NativeMethods.LinearRingArray_get_Count((LinearRingArray*) ((IntPtr) polygon + 72)));
            }

            return reversed;
        }

        /// <summary>
        /// The new native polygon is updated before it is wrapped.
        /// </summary>
        public unsafe IPolygon3D Offset(double offset, JoinType joinType, EndType endType)
        {
            GeoCAD.Polygon3D* result = NativeMethods.Polygon_OffsetPolygon((GeoCAD.Polygon3D*) nativeWrapper, offset, (int) joinType, (int) endType);
            NativeMethods.Geometry_Polygon_Update(result);
            return new Polygon3D(result);
        }

        /// <summary>
        /// Rewrites only ring 0. It resizes that ring's vertex array to the input count, then
        /// writes Y at element offset 0, X at 8 and Z at 16 for each vertex, so an empty list
        /// leaves ring 0 empty. Update runs at the end so the native state follows the new
        /// vertices.
        /// </summary>
        public unsafe void UpdateRing(IList<IPolyVertex> ring)
        {
            Types.LinearRing* ringPtr = NativeMethods.Polygon_get_Ring((GeoCAD.Polygon3D*) nativeWrapper, 0U);
            NativeMethods.PolyVertexArray_Set_Size((PolyVertexArray*) ringPtr, (uint) ring.Count);
            int index = 0;
            if (0 < ring.Count)
            {
                do
                {
                    *(double*) ((IntPtr) NativeMethods.PolyVertexArray_GetElement((PolyVertexArray*) ringPtr, index) +
                                0) = ring[index].Y;
                    *(double*) ((IntPtr) NativeMethods.PolyVertexArray_GetElement((PolyVertexArray*) ringPtr, index) +
                                8) = ring[index].X;
                    float z = ring[index].Z;
                    *(float*) ((IntPtr) NativeMethods.PolyVertexArray_GetElement((PolyVertexArray*) ringPtr, index) +
                               16) = z;
                    ++index;
                } while (index < ring.Count);
            }

            this.Update();
        }

        /// <summary>
        /// Passes the tolerance to the native duplicate-vertex routine for this polygon.
        /// </summary>
        public unsafe void ExtractDuplicateVertex(double tolerance)
        {
            NativeMethods.Polygon_ExtractDuplicateVertex((GeoCAD.Polygon3D*) nativeWrapper, tolerance);
        }
    }
}
